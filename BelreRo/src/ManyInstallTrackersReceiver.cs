/*
 * Handles the Play Store install-referrer broadcast by passing the same context and intent on to
 * the AppsFlyer and Mixpanel referrer receivers. One registered receiver therefore feeds both
 * SDKs.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Com.Appsflyer;
using Mixpanel.Android;
using Mixpanel.Android.MpMetrics;

namespace BelreRo
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" })]
    public class ManyInstallTrackersReceiver : BroadcastReceiver
    {
        public ManyInstallTrackersReceiver()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // A fresh instance of each SDK receiver is made for every broadcast, and the AppsFlyer
            // one runs first.
            MultipleInstallBroadcastReceiver appsFlyerTrackingInstance = new MultipleInstallBroadcastReceiver();
            appsFlyerTrackingInstance.OnReceive(context, intent);

            InstallReferrerReceiver mixpanelTrackingInstance = new InstallReferrerReceiver ();
            mixpanelTrackingInstance.OnReceive(context, intent);
        }
    }
}
