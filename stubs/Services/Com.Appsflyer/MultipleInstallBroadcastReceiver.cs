// Stand-in for the AppsFlyer Android SDK binding's Com.Appsflyer.MultipleInstallBroadcastReceiver: no
// AppsFlyer server here, so the broadcast's "referrer" (a query string such as
// media_source=facebook&campaign=spring) is itself the install's conversion data, handed to the
// registered conversion listener; af_status is Non-organic with a media_source, else Organic.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Com.Appsflyer
{
    /// <summary>Receives the Play Store's install referrer broadcast, alongside other receivers.</summary>
    public class MultipleInstallBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Console.Error.WriteLine("AppsFlyer: install referrer received");
            string referrer = intent.Extras == null ? null : intent.Extras.GetString("referrer");
            Dictionary<string, string> data = new Dictionary<string, string>();
            foreach (string pair in (referrer ?? "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                data[Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            if (!data.ContainsKey("af_status"))
            {
                data["af_status"] = data.ContainsKey("media_source") ? "Non-organic" : "Organic";
            }
            if (AppsFlyerLib.ConversionListener != null)
            {
                AppsFlyerLib.ConversionListener.OnInstallConversionDataLoaded(data);
            }
        }
    }
}
