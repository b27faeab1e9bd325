// Stand-in for Xamarin.Android's Android.Runtime.JNINativeWrapper: no Java calls back here.
using System;

namespace Android.Runtime
{
    /// <summary>Wraps the delegates Java would call back through.</summary>
    public static class JNINativeWrapper
    {
        /// <summary>Gives the delegate back as it is: nothing calls it from Java.</summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}
