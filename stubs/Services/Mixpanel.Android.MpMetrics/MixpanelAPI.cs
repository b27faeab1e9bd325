// Stand-in for the mixpanel-android binding's Mixpanel.Android.MpMetrics.MixpanelAPI: no Mixpanel service here;
// it keeps what it is sent and writes one log line per call.
using System;
using System.Collections.Generic;

namespace Mixpanel.Android.MpMetrics
{
    /// <summary>The Mixpanel analytics client: one instance per project token.</summary>
    public class MixpanelAPI : Java.Lang.Object
    {
        static readonly Dictionary<string, MixpanelAPI> instances = new Dictionary<string, MixpanelAPI>();

        MixpanelAPI(string token)
        {
            Token = token;
            SuperProperties = new Dictionary<string, Java.Lang.Object>();
            TrackedEvents = new List<string>();
        }

        /// <summary>The project token the instance was asked for.</summary>
        public string Token { get; }

        /// <summary>The super properties registered so far.</summary>
        public IDictionary<string, Java.Lang.Object> SuperProperties { get; }

        /// <summary>The names of the events tracked so far, in order.</summary>
        public IList<string> TrackedEvents { get; }

        /// <summary>The instance for this token, created on first use.</summary>
        public static MixpanelAPI GetInstance(global::Android.Content.Context context, string token)
        {
            lock (instances)
            {
                MixpanelAPI instance;
                if (!instances.TryGetValue(token ?? string.Empty, out instance))
                {
                    instance = new MixpanelAPI(token);
                    instances[token ?? string.Empty] = instance;
                    Console.WriteLine("[Mixpanel] GetInstance " + token);
                }
                return instance;
            }
        }

        /// <summary>Adds the properties to every later event.</summary>
        public void RegisterSuperPropertiesMap(IDictionary<string, Java.Lang.Object> superProperties)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, Java.Lang.Object> pair in superProperties)
            {
                SuperProperties[pair.Key] = pair.Value;
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Console.WriteLine("[Mixpanel] RegisterSuperPropertiesMap " + string.Join(", ", pairs));
        }

        /// <summary>Records one event.</summary>
        public void Track(string eventName)
        {
            TrackedEvents.Add(eventName);
            Console.WriteLine("[Mixpanel] Track " + eventName);
        }

        /// <summary>Records one event with its properties.</summary>
        public void TrackMap(string eventName, IDictionary<string, Java.Lang.Object> properties)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, Java.Lang.Object> pair in properties)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            TrackedEvents.Add(eventName);
            Console.WriteLine("[Mixpanel] Track " + eventName + " " + string.Join(", ", pairs));
        }

        /// <summary>Would send the queued events now; nothing is queued here.</summary>
        public void Flush()
        {
            Console.WriteLine("[Mixpanel] Flush");
        }

        /// <summary>The people analytics of this instance (push registration).</summary>
        public IPeople People { get; } = new PeopleStandIn();

        /// <summary>Mixpanel people analytics.</summary>
        public interface IPeople
        {
            void InitPushHandling(string senderId);
        }

        class PeopleStandIn : IPeople
        {
            public void InitPushHandling(string senderId)
            {
                Console.WriteLine("[Mixpanel] InitPushHandling " + senderId);
            }
        }
    }
}
