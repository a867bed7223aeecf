/*
 * Sends analytics events through a single SimpleTracker, doing nothing unless a tracking ID is
 * configured, and posts each event on a background task so the caller does not wait for it.
 */
using GoogleAnalyticsTracker.Core;
using GoogleAnalyticsTracker.Simple;
using System;
using System.Threading.Tasks;

namespace Common.Common
{
    public class GAManager
    {
        /// <summary>
        /// Built once in the static constructor, which runs on the first use of GAManager; if GAID
        /// is empty at that moment it stays null for the rest of the process.
        /// </summary>
        private static SimpleTracker tracker;
        static GAManager()
        {
            if (tracker == null)
            {
                string GoogleTrackingID = AppSettingsManager.GAID;
                if (!string.IsNullOrEmpty(GoogleTrackingID))
                {
                    tracker = new SimpleTracker(GoogleTrackingID, new SimpleTrackerEnvironment("",  "", ""));
                }
            }
        }

        public static void SendEvent(string strCatefory, string strAction, string strLabel, long value)
        {
            // This check uses the current GAID, while the tracker was built from GAID as it was at
            // first use.
            if (!string.IsNullOrEmpty(AppSettingsManager.GAID))
            {
                SendEventInBackground(strCatefory, strAction, strLabel, value);
            }
        }

        private static void SendEventInBackground(string strCatefory, string strAction, string strLabel, long value)
        {

            // The task is started and not awaited, and TrackAsync's task is not awaited inside it,
            // so failures are not seen by the caller.
            Task.Factory.StartNew(() =>
            {
                // The per-install GUID serves as both client ID and first custom dimension, so
                // events from one install group together.
                var trackingData = new GoogleAnalyticsTracker.Core.TrackerParameters.EventTracking
                {
                    Category = strCatefory,
                    Action = strAction,
                    Label = strLabel,
                    Value = value,
                    CustomDimension1 = AppInfoManager.AppUUID(),
                    ClientId = AppInfoManager.AppUUID(),
                    ApplicationId = "",
                    ApplicationName = AppInfoManager.AppName(),
                    ApplicationVersion = AppInfoManager.AppVersion(),
                    ApplicationInstallerId = "",
                };
                tracker.TrackAsync(trackingData);
            }
            );
        }
    }
}
