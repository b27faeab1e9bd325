// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.FacebookSdk: nothing to start here.
using System;
using Android.Content;

namespace Xamarin.Facebook
{
    /// <summary>The Facebook SDK's start-up.</summary>
    public static class FacebookSdk
    {
        public static void SdkInitialize(Context applicationContext)
        {
            Console.Error.WriteLine("Facebook: SdkInitialize");
        }
    }
}
