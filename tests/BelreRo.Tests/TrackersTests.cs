/*
 * Registers three trackers in the shared Analytics list, sends one event through it, and checks
 * what each tracker recorded. A second test drives a Google Analytics tracker directly with an
 * error, a screen view and an event with no label. Assertions use Contains on snapshots because
 * the recorded hits are shared with other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Analytics;
using Xunit;
using Zaltenex.QuavorixSDK.Extensions.Stats;
using Zaltenex.QuavorixSDK.Stats;

namespace BelreRo.Tests
{
    /// <summary>The trackers BelreRo.OnCreate registers: Google Analytics, Insights and Mixpanel.</summary>
    public class TrackersTests
    {
        /// <summary>
        /// Returns null for a missing key, so an assertion can check that a hit field is absent.
        /// </summary>
        static string Hit(IDictionary<string, string> hit, string key)
        {
            string value;
            return hit.TryGetValue(key, out value) ? value : null;
        }

        [Fact]
        public void AnEventReachesGoogleAnalyticsInsightsAndMixpanel()
        {
            MixpanelTracker mixpanel = new MixpanelTracker(true);
            ITracker[] trackers = { new GoogleAnalyticsTracker(0x7f050000, false, null), new InsightsTracker(), mixpanel };
            // The tracker list is shared global state, so both adding and removing trackers take
            // its lock.
            lock (Analytics.Trackers)
            {
                Analytics.Trackers.AddRange(trackers);
            }
            try
            {
                Analytics.Send("Picker", "Image Selection", new Dictionary<string, string> { { "Count", "3" }, { "MODE", "TimeFrame" } });
            }
            finally
            {
                // Removing the trackers in finally keeps them from receiving other tests' events,
                // even if Send throws.
                lock (Analytics.Trackers)
                {
                    Analytics.Trackers.RemoveAll(t => trackers.Contains(t));
                }
            }

            // Google Analytics gets the parameters as one label of "key=value" pairs joined by ";
            // ", here "Count=3; MODE=TimeFrame".
            Assert.Contains(GoogleAnalytics.Hits.ToArray(), h => Hit(h, "&ec") == "Picker" && Hit(h, "&ea") == "Image Selection" && Hit(h, "&el") == "Count=3; MODE=TimeFrame");
            Assert.Contains("Track Picker/Image Selection Count=3, MODE=TimeFrame", Xamarin.Insights.Sent.ToArray());
            Assert.Contains("Picker Image Selection", mixpanel.MixpanelInstance.TrackedEvents.ToArray());
        }

        [Fact]
        public void ErrorsAndScreensGoToGoogleAnalyticsAsTheirOwnHits()
        {
            GoogleAnalyticsTracker tracker = new GoogleAnalyticsTracker(0x7f050000, false, null);

            tracker.SendBtnClickError("btnNextTracker", new InvalidOperationException("no photos"));
            tracker.SendScreenEvent("BelreRo.MyStoriesTrackerScreen");
            tracker.Send("App", "NoLabelTracker");

            IDictionary<string, string>[] hits = GoogleAnalytics.Hits.ToArray();
            // The exception hit's "&exd" field joins the control name and the exception message
            // with ": ".
            Assert.Contains(hits, h => Hit(h, "&t") == "exception" && Hit(h, "&exd") == "btnNextTracker: no photos" && Hit(h, "&exf") == "0");
            Assert.Contains(hits, h => Hit(h, "&t") == "screenview");
            Assert.Contains(hits, h => Hit(h, "&ea") == "NoLabelTracker" && Hit(h, "&el") == null);
        }
    }
}
