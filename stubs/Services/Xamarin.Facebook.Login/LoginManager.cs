// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.Login.LoginManager: there is no
// Facebook here; a login request is logged and its result, when passed on, answers "cancelled"
// (see CallbackManagerFactory).
using System;
using System.Collections.Generic;
using Android.App;

namespace Xamarin.Facebook.Login
{
    /// <summary>Logs the user in and out of Facebook.</summary>
    public class LoginManager : Java.Lang.Object
    {
        public static LoginManager Instance { get; } = new LoginManager();

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Console.Error.WriteLine("Facebook login: LogOut");
        }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            ((CallbackManagerFactory.CallbackManager)callbackManager).LoginCallback = callback;
        }

        public void SetLoginBehavior(LoginBehavior loginBehavior)
        {
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            Console.Error.WriteLine("Facebook login: asks " + string.Join(",", permissions) + "; the screen will answer cancelled (request code 64206)");
        }
    }
}
