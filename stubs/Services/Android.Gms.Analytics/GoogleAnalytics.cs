// Stand-in for Google Play services' Android.Gms.Analytics.GoogleAnalytics: hands out trackers; no network.
using System.Collections.Generic;

namespace Android.Gms.Analytics
{
    /// <summary>The Google Analytics instance of the app.</summary>
    public class GoogleAnalytics
    {
        static GoogleAnalytics instance;

        /// <summary>Every hit sent by any tracker, oldest first.</summary>
        public static readonly List<IDictionary<string, string>> Hits = new List<IDictionary<string, string>>();

        public static GoogleAnalytics GetInstance(Android.Content.Context context)
        {
            if (instance == null)
            {
                instance = new GoogleAnalytics();
            }
            return instance;
        }

        /// <summary>A tracker configured by the given xml resource.</summary>
        public Tracker NewTracker(int configResId)
        {
            Android.Util.Log.Info("GoogleAnalytics", "NewTracker " + configResId);
            return new Tracker();
        }

        public void DispatchLocalHits()
        {
            Android.Util.Log.Info("GoogleAnalytics", "DispatchLocalHits " + Hits.Count);
        }
    }
}
