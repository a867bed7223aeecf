/*
 * Drives the launch path end to end against a fake collect endpoint. The static constructor starts
 * an HttpListener on a free loopback port and points GA_COLLECT_URL at it, and a background loop
 * parses each posted body into a NameValueCollection and queues it. Tests call
 * AppManager.LaunchAppEvents or GAManager.SendEvent, then use WaitForHit to poll the queue by
 * event label. One test checks that a second launch adds one to LaunchTimes and keeps the first
 * launch's version, date and UUID; the other checks the launch hit's fields and that an empty GAID
 * sends nothing.
 */
using Common.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Xunit;

// The library keeps its state in statics and one settings file, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// Every launch sends its event, so the hits go to a listener on loopback set up before any test
    /// here runs; these are the only tests that launch, each with the same GAID.
    /// </summary>
    public class LaunchTests
    {
        private const string GAID = "UA-TEST-1";
        /// <summary>
        /// Filled from the listener thread and read from the test thread, and never emptied, so
        /// later lookups also see hits from earlier tests.
        /// </summary>
        private static readonly ConcurrentQueue<NameValueCollection> hits = new ConcurrentQueue<NameValueCollection>();

        static LaunchTests()
        {
            // Port 0 lets the system pick a free port; the probe is stopped so the HttpListener
            // can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Set before any launch, as the tracker reads GA_COLLECT_URL again on every hit.
            Environment.SetEnvironmentVariable("GA_COLLECT_URL", url + "collect");
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        // The form-encoded body parses like a query string, giving fields such as
                        // el and ev by name.
                        hits.Enqueue(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                    }
                    context.Response.Close();
                }
            });
        }

        /// <summary>
        /// Checks up to 100 times, 100 ms apart (about 10 s), for the first hit whose el equals the
        /// label, and gives null if none came.
        /// </summary>
        private static NameValueCollection WaitForHit(string label)
        {
            for (int i = 0; i < 100; i++)
            {
                NameValueCollection hit = hits.FirstOrDefault(h => h["el"] == label);
                if (hit != null)
                {
                    return hit;
                }
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void LaunchCountsUpAndKeepsFirstLaunchFacts()
        {
            AppManager.LaunchAppEvents("9TEST", GAID);
            uint launches = AppSettingsManager.LaunchTimes;
            string origin = AppSettingsManager.OriginVersion;
            string installDate = AppSettingsManager.InstallDate;
            string uuid = AppSettingsManager.UUID;

            AppManager.LaunchAppEvents("9TEST", GAID);

            Assert.Equal(launches + 1, AppSettingsManager.LaunchTimes);
            Assert.Equal(origin, AppSettingsManager.OriginVersion);
            Assert.Equal(installDate, AppSettingsManager.InstallDate);
            Assert.Equal(uuid, AppSettingsManager.UUID);
            Assert.True(Guid.TryParse(uuid, out _));
        }

        [Fact]
        public void LaunchSendsEventAndNothingGoesWithoutGAID()
        {
            AppManager.LaunchAppEvents("9TEST", GAID);
            string launches = AppSettingsManager.LaunchTimes.ToString();

            // The launch event's label is the launch count, which grows with each launch, so it
            // matches this launch's hit and not an earlier one still in the queue.
            NameValueCollection hit = WaitForHit(launches);
            Assert.NotNull(hit);
            Assert.Equal(new[] { "1", GAID, "event", "App", "Launch", "1" },
                new[] { hit["v"], hit["tid"], hit["t"], hit["ec"], hit["ea"], hit["ev"] });
            Assert.Equal(AppSettingsManager.UUID, hit["cid"]);
            Assert.Equal(AppSettingsManager.UUID, hit["cd1"]);
            Assert.Equal("Common Example", hit["an"]);
            Assert.Equal("1.2.3", hit["av"]);

            AppSettingsManager.GAID = "";
            GAManager.SendEvent("Menu", "Open", "Unsent", 1);
            AppSettingsManager.GAID = GAID;
            GAManager.SendEvent("Menu", "Open", "Help", 2);
            Assert.Equal("2", WaitForHit("Help")?["ev"]);
            // Checked only after the Help hit arrived, which gives the earlier Unsent call time to
            // have reached the listener had it been sent.
            Assert.DoesNotContain(hits, h => h["el"] == "Unsent");
        }
    }
}
