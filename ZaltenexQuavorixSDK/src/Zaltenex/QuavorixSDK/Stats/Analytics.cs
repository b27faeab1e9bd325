using System;
using System.Collections.Generic;

namespace Zaltenex.QuavorixSDK.Stats
{
    /// <summary>The SDK's analytics: hands every event on to each registered tracker.</summary>
    public static class Analytics
    {
        /// <summary>The trackers events go to (Google Analytics, Insights, AppsFlyer, Mixpanel...).</summary>
        public static List<ITracker> Trackers { get; } = new List<ITracker>();

        public static void Send(string category, string action)
        {
            Send(category, action, null);
        }

        public static void Send(string category, string action, Dictionary<string, string> label)
        {
            foreach (ITracker tracker in Snapshot())
            {
                if (Reports(tracker, category, action))
                {
                    tracker.Send(category, action, label);
                }
            }
        }

        /// <summary>Sends an error as the event (category, "Error") with its message and type, plus the given values.</summary>
        public static void SendError(string category, Exception error, Dictionary<string, string> label = null)
        {
            Dictionary<string, string> values = label == null ? new Dictionary<string, string>() : new Dictionary<string, string>(label);
            values["Message"] = error == null ? string.Empty : error.Message;
            values["Type"] = error == null ? string.Empty : error.GetType().FullName;
            Send(category, "Error", values);
        }

        /// <summary>Hands an error raised by a button or screen handler to every tracker.</summary>
        public static void SendBtnClickError(string btn, Exception error)
        {
            foreach (ITracker tracker in Snapshot())
            {
                tracker.SendBtnClickError(btn, error);
            }
        }

        /// <summary>Tells every tracker which screen is showing.</summary>
        public static void SendScreenEvent(string screen)
        {
            foreach (ITracker tracker in Snapshot())
            {
                tracker.SendScreenEvent(screen);
            }
        }

        /// <summary>Where push notification feedback goes; null: not reported.</summary>
        public static IPushFeedback PushFeedback { get; set; }

        /// <summary>Fetches the user's profile; null: nothing is fetched.</summary>
        public static IUserInfoReader UserInfoReader { get; set; }

        /// <summary>The trackers now registered (callers that change Trackers from several threads lock it).</summary>
        static ITracker[] Snapshot()
        {
            lock (Trackers)
            {
                return Trackers.ToArray();
            }
        }

        /// <summary>
        /// True when the tracker's ToReportFilters is null or empty (it takes everything) or one
        /// of its filters has this category and either no action or this action.
        /// </summary>
        static bool Reports(ITracker tracker, string category, string action)
        {
            List<ITrackerFilter> filters = tracker.ToReportFilters;
            if (filters == null || filters.Count == 0)
            {
                return true;
            }
            foreach (ITrackerFilter filter in filters)
            {
                if (filter.Category == category && (filter.Action == null || filter.Action == action))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
