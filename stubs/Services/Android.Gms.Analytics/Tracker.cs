// Stand-in for Google Play services' Android.Gms.Analytics.Tracker: keeps its hits and logs one line per call; no network.
using System.Collections.Generic;
using System.Linq;

namespace Android.Gms.Analytics
{
    /// <summary>Sends hits (maps of parameters built by HitBuilders) to Google Analytics.</summary>
    public class Tracker
    {
        public void EnableAdvertisingIdCollection(bool enabled)
        {
            Android.Util.Log.Info("GoogleAnalytics", "EnableAdvertisingIdCollection " + enabled);
        }

        public void SetScreenName(string screenName)
        {
            Android.Util.Log.Info("GoogleAnalytics", "SetScreenName " + screenName);
        }

        public void Send(IDictionary<string, string> hit)
        {
            lock (GoogleAnalytics.Hits)
            {
                GoogleAnalytics.Hits.Add(hit);
            }
            Android.Util.Log.Info("GoogleAnalytics", "Send " + string.Join(", ", hit.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
