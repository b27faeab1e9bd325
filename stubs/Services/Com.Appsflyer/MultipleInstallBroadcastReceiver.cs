// Stand-in for the AppsFlyer Android SDK binding's Com.Appsflyer.MultipleInstallBroadcastReceiver: the
// install referrer it is given is logged, nothing is sent.
using System;
using Android.Content;

namespace Com.Appsflyer
{
    /// <summary>Receives the Play Store's install referrer broadcast, alongside other receivers.</summary>
    public class MultipleInstallBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Console.Error.WriteLine("AppsFlyer: install referrer received");
        }
    }
}
