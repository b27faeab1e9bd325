using System;
using System.Collections.Generic;
using Mixpanel.Android.MpMetrics;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK.Extensions.Stats
{
    /// <summary>
    /// Sends tracker events and screens to Mixpanel, each as one Mixpanel event with the label
    /// map as its properties. Test builds report to a separate Mixpanel project.
    /// </summary>
    public class MixpanelTracker : ITracker
    {
        private const string MixpanelToken = "YOUR_MIXPANEL_TOKEN";
        private const string MixpanelTestToken = "YOUR_MIXPANEL_TEST_TOKEN";
        private const string GcmSenderId = "YOUR_GCM_SENDER_ID";

        public MixpanelTracker(bool testMode)
        {
            MixpanelInstance = MixpanelAPI.GetInstance(Android.App.Application.Context, testMode ? MixpanelTestToken : MixpanelToken);
        }

        /// <summary>
        /// The Mixpanel instance events go to; others (the AppsFlyer conversion listener) add
        /// super properties to it.
        /// </summary>
        public MixpanelAPI MixpanelInstance { get; private set; }

        /// <summary>
        /// Registers this device for Mixpanel push notifications; throws when registration fails.
        /// </summary>
        public void RegisterForPush()
        {
            MixpanelInstance.People.InitPushHandling(GcmSenderId);
        }

        /// <summary>
        /// The event is named "category action", e.g. "Share Facebook".
        /// </summary>
        public void Send(string category, string action, Dictionary<string, string> label)
        {
            Dictionary<string, Java.Lang.Object> properties = new Dictionary<string, Java.Lang.Object>();
            if (label != null)
            {
                foreach (var item in label)
                {
                    properties.Add(item.Key, item.Value);
                }
            }
            MixpanelInstance.TrackMap(category + " " + action, properties);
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
            Dictionary<string, Java.Lang.Object> properties = new Dictionary<string, Java.Lang.Object>();
            properties.Add("Screen", value);
            MixpanelInstance.TrackMap("Screen", properties);
        }

        public void Dispatch()
        {
            MixpanelInstance.Flush();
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
