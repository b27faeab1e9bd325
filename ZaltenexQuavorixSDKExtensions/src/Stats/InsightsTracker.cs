using System;
using System.Collections.Generic;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK.Extensions.Stats
{
    /// <summary>
    /// Sends tracker events and screens to Xamarin Insights as tracked events ("category/action")
    /// and errors as reports. Insights must be initialized first (BelreRo.OnCreate does it).
    /// </summary>
    public class InsightsTracker : ITracker
    {
        public void Send(string category, string action, Dictionary<string, string> label)
        {
            Xamarin.Insights.Track(category + "/" + action, label);
        }

        public void Send(string category, string action)
        {
            this.Send(category, action, null);
        }

        public void SendBtnClickError(string btn, Exception error)
        {
            Xamarin.Insights.Report(new Exception(btn, error));
        }

        public void SendScreenEvent(string value)
        {
            Xamarin.Insights.Track("Screen/" + value, null);
        }

        public void Dispatch()
        {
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
