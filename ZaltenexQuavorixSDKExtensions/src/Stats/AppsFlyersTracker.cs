/*
 * Reports app statistics to AppsFlyer through the ITracker interface, forwarding only events that
 * pass a fixed allow-list. The constructor registers the dev key, starts tracking for the given
 * context, and builds the list of category and action filters. Send drops anything FilterOut
 * rejects. It copies the label pairs into a Java-typed dictionary and tracks the event under the
 * name category_action. The click-error, screen and dispatch members do nothing.
 */
using System;
using System.Collections.Generic;
using Zaltenex.QuavorixSDK.Stats;
using Com.Appsflyer;

namespace Zaltenex.QuavorixSDK.Extensions.Stats
{
    public class AppsFlyersTracker : ITracker
    {
        private const string AppsFlyerDevKey = "YOUR_APPSFLYER_DEV_KEY";

        /// <summary>
        /// A filter whose Action is null admits every action in its category. ToReportFilters
        /// returns this same list instance, so anything a caller adds to it changes what gets sent.
        /// </summary>
        private List<ITrackerFilter> toReportFilters = new List<ITrackerFilter>();


        public AppsFlyersTracker(Android.Content.Context context)
        {
            AppsFlyerLib.SetAppsFlyerKey(AppsFlyerDevKey);
            AppsFlyerLib.SendTracking(context);

            toReportFilters.Add(new TrackerFilter("App", "FirstTimeUsingApp"));
            toReportFilters.Add(new TrackerFilter("App", "End"));
            toReportFilters.Add(new TrackerFilter("App", "Background"));
            toReportFilters.Add(new TrackerFilter("App", "Foreground"));
            toReportFilters.Add(new TrackerFilter("App", "Terminate"));

            toReportFilters.Add(new TrackerFilter("VideoPlay", null));
            toReportFilters.Add(new TrackerFilter("AutoStory", "Created"));
            toReportFilters.Add(new TrackerFilter("Edit", null));
            toReportFilters.Add(new TrackerFilter("Picker", "Image Selection"));
            toReportFilters.Add(new TrackerFilter("Share", null));
            toReportFilters.Add(new TrackerFilter("Save", null));
        }

        public void Send(string category, string action, Dictionary<string, string> label)
        {
            if (FilterOut(category, action))
            {
                return;
            }

            Dictionary<string, Java.Lang.Object> values = new Dictionary<string, Java.Lang.Object>();
            if(label!=null)
            {
                foreach (var item in label)
                {
                    // Each string value is converted to a Java.Lang.Object. Keys come from a
                    // dictionary, so Add cannot meet a duplicate.
                    values.Add(item.Key, item.Value);
                }
            }
            


            // For example, category "AutoStory" and action "Created" are tracked as
            // "AutoStory_Created". The shared Quavorix.AndroidContext is used here, not the
            // context passed to the constructor.
            AppsFlyerLib.TrackEvent(Quavorix.AndroidContext, string.Format("{0}_{1}", category, action), values);
        }

        public void Send(string category, string action)
        {
            this.Send(category, action, null);
        }

        public void SendBtnClickError(string btn, Exception error)
        {
            
        }

        public void SendScreenEvent(string value)
        {
            
        }

        public void Dispatch()
        {
            
        }

        /// <summary>
        /// Returns true to drop the event. For example, ("Edit", "Crop") matches the filter
        /// ("Edit", null), so the result is false and the event is sent. ("App", "Launch") matches
        /// no filter, so the result is true and the event is dropped. Comparisons are exact and
        /// case-sensitive.
        /// </summary>
        private bool FilterOut(string category, string action)
        {
            foreach (var item in this.toReportFilters)
            {
                if (item.Category == category)
                {
                    if (item.Action == null || item.Action == action)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public List<ITrackerFilter> ToReportFilters
        {
            get
            {
                return this.toReportFilters;
            }
        }

        /// <summary>
        /// Returns a new empty list on each call, so additions to it have no effect.
        /// </summary>
        public List<ITrackerFilter> UserInteractionFilters
        {
            get
            {
                return new List<ITrackerFilter>();
            }
        }
    }
}
