// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.CallbackManagerFactory and its
// callback manager. The login screen always answers "cancelled": a login result (request code 64206)
// passed on to the manager, whatever its code and data, reaches the callbacks as OnCancel.
using System;
using Android.Content;

namespace Xamarin.Facebook
{
    /// <summary>Makes callback managers.</summary>
    public class CallbackManagerFactory : Java.Lang.Object
    {
        public static ICallbackManager Create()
        {
            return new CallbackManager();
        }

        /// <summary>Holds the callback registered for the login request code.</summary>
        internal class CallbackManager : Java.Lang.Object, ICallbackManager
        {
            internal const int LoginRequestCode = 64206;

            internal IFacebookCallback LoginCallback;

            public bool OnActivityResult(int requestCode, int resultCode, Intent data)
            {
                if (requestCode != LoginRequestCode || LoginCallback == null)
                {
                    return false;
                }
                Console.Error.WriteLine("Facebook login: result " + resultCode + ", answered cancelled");
                LoginCallback.OnCancel();
                return true;
            }
        }
    }
}
