// Stand-in for Android.Content.BroadcastReceiver: the phone creates receivers declared with
// [BroadcastReceiver]/[IntentFilter] and calls OnReceive for a matching broadcast.
namespace Android.Content
{
    /// <summary>Receives broadcast intents.</summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }
}
