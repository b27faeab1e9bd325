// Stand-in for the mixpanel-android binding's Mixpanel.Android.MpMetrics.InstallReferrerReceiver: no Mixpanel
// service here; it keeps the broadcast it is sent and writes one log line.
using System;
using global::Android.Content;

namespace Mixpanel.Android.MpMetrics
{
    /// <summary>Receives the install-referrer broadcast for Mixpanel.</summary>
    public class InstallReferrerReceiver : BroadcastReceiver
    {
        /// <summary>The last broadcast received, or null.</summary>
        public Intent LastIntent { get; private set; }

        public override void OnReceive(Context context, Intent intent)
        {
            LastIntent = intent;
            Console.WriteLine("[Mixpanel] InstallReferrerReceiver.OnReceive " + (intent == null ? "(no intent)" : intent.Action));
        }
    }
}
