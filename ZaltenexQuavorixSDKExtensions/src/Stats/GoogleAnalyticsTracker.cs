/*
 * Forwards the SDK's tracker calls to one Google Analytics Tracker. The GoogleAnalytics instance
 * is kept as well, because only it can flush queued hits in Dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Analytics;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK.Extensions.Stats
{
    /// <summary>
    /// Sends every tracker event, screen and error to Google Analytics through one tracker
    /// configured by an xml resource.
    /// </summary>
    public class GoogleAnalyticsTracker : ITracker
    {
        private GoogleAnalytics analytics;
        private Tracker tracker;

        public GoogleAnalyticsTracker(int configResId, bool trackAdvertisingId, Android.Content.Context context)
        {
            analytics = GoogleAnalytics.GetInstance(context);
            tracker = analytics.NewTracker(configResId);
            tracker.EnableAdvertisingIdCollection(trackAdvertisingId);
        }

        /// <summary>
        /// The label map becomes the event label, as "key=value" pairs joined by "; ".
        /// </summary>
        public void Send(string category, string action, Dictionary<string, string> label)
        {
            HitBuilders.EventBuilder hit = new HitBuilders.EventBuilder().SetCategory(category).SetAction(action);
            if (label != null)
            {
                // Each pair becomes key=value, joined in the dictionary's enumeration order:
                // {screen: home, mode: auto} gives "screen=home; mode=auto". A null map sends no
                // label at all.
                hit.SetLabel(string.Join("; ", label.Select(p => p.Key + "=" + p.Value)));
            }
            tracker.Send(hit.Build());
        }

        public void Send(string category, string action)
        {
            this.Send(category, action, null);
        }

        public void SendBtnClickError(string btn, Exception error)
        {
            // Sent as a non-fatal exception hit described as "btn: message"; inner exceptions and
            // the stack trace are not part of it.
            tracker.Send(new HitBuilders.ExceptionBuilder().SetDescription(btn + ": " + error.Message).SetFatal(false).Build());
        }

        public void SendScreenEvent(string value)
        {
            // The screen name stays set on the tracker, so later event hits also carry it until
            // another screen is set.
            tracker.SetScreenName(value);
            tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
        }

        public void Dispatch()
        {
            // Sends the hits queued on the device now rather than at the next automatic dispatch.
            analytics.DispatchLocalHits();
        }

        /// <summary>
        /// Null: nothing is filtered out.
        /// </summary>
        public List<ITrackerFilter> ToReportFilters
        {
            get
            {
                return null;
            }
        }

        public List<ITrackerFilter> UserInteractionFilters
        {
            get
            {
                return null;
            }
        }
    }
}
