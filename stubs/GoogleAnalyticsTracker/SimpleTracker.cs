// Replacement for the GoogleAnalyticsTracker package, which no registry here serves: each tracked
// event is sent as one Measurement Protocol hit to the collect URL set in GA_COLLECT_URL.
using GoogleAnalyticsTracker.Core.TrackerParameters;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace GoogleAnalyticsTracker.Core.TrackerParameters
{
    public class EventTracking
    {
        public string Category { get; set; }
        public string Action { get; set; }
        public string Label { get; set; }
        public long Value { get; set; }
        public string CustomDimension1 { get; set; }
        public string ClientId { get; set; }
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string ApplicationInstallerId { get; set; }
    }
}

namespace GoogleAnalyticsTracker.Simple
{
    /// <summary>
    /// Describes the operating system for a user agent; the hits sent here carry none.
    /// </summary>
    public class SimpleTrackerEnvironment
    {
        public SimpleTrackerEnvironment(string osPlatform, string osVersion, string osVersionString)
        {
        }
    }

    public class SimpleTracker
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly string trackingId;

        public SimpleTracker(string trackingId, SimpleTrackerEnvironment environment)
        {
            this.trackingId = trackingId;
        }

        public Task<HttpResponseMessage> TrackAsync(EventTracking tracking)
        {
            string url = Environment.GetEnvironmentVariable("GA_COLLECT_URL");
            var hit = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["v"] = "1",
                ["tid"] = trackingId,
                ["cid"] = tracking.ClientId,
                ["t"] = "event",
                ["ec"] = tracking.Category,
                ["ea"] = tracking.Action,
                ["el"] = tracking.Label,
                ["ev"] = tracking.Value.ToString(),
                ["cd1"] = tracking.CustomDimension1,
                ["an"] = tracking.ApplicationName,
                ["av"] = tracking.ApplicationVersion,
                ["aid"] = tracking.ApplicationId,
                ["aiid"] = tracking.ApplicationInstallerId,
            });
            return client.PostAsync(string.IsNullOrEmpty(url) ? "https://www.google-analytics.com/collect" : url, hit);
        }
    }
}
