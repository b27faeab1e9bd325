// Stand-in for the AppsFlyer Android SDK binding's Com.Appsflyer.AppsFlyerLib: there is no AppsFlyer
// here; what it is sent is kept (Launches, Events) and each call writes one log line; the conversion
// listener is kept for the install-referrer receiver.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Com.Appsflyer
{
    /// <summary>AppsFlyer install attribution and in-app event tracking.</summary>
    public class AppsFlyerLib : Java.Lang.Object
    {
        static readonly List<KeyValuePair<string, IDictionary<string, Java.Lang.Object>>> events = new List<KeyValuePair<string, IDictionary<string, Java.Lang.Object>>>();

        /// <summary>The dev key last set.</summary>
        public static string AppsFlyerKey { get; private set; }

        /// <summary>How many launches were reported.</summary>
        public static int Launches { get; private set; }

        /// <summary>The in-app events tracked so far (name, values), oldest first.</summary>
        public static KeyValuePair<string, IDictionary<string, Java.Lang.Object>>[] Events
        {
            get
            {
                lock (events)
                {
                    return events.ToArray();
                }
            }
        }

        public static void SetAppsFlyerKey(string key)
        {
            AppsFlyerKey = key;
            Console.Error.WriteLine("AppsFlyer: SetAppsFlyerKey");
        }

        public static void SendTracking(Context context)
        {
            Launches++;
            Console.Error.WriteLine("AppsFlyer: SendTracking (launch)");
        }

        public static void TrackEvent(Context context, string eventName, IDictionary<string, Java.Lang.Object> eventValues)
        {
            lock (events)
            {
                events.Add(new KeyValuePair<string, IDictionary<string, Java.Lang.Object>>(eventName, eventValues));
            }
            Console.Error.WriteLine("AppsFlyer: TrackEvent " + eventName + " (" + (eventValues == null ? 0 : eventValues.Count) + " values)");
        }

        /// <summary>The listener told the install's conversion data (set by RegisterConversionListener).</summary>
        internal static IAppsFlyerConversionListener ConversionListener { get; private set; }

        public static void RegisterConversionListener(Context context, IAppsFlyerConversionListener conversionDataListener)
        {
            ConversionListener = conversionDataListener;
            Console.Error.WriteLine("AppsFlyer: RegisterConversionListener");
        }
    }
}
