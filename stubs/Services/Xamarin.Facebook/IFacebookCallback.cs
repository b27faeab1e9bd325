// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.IFacebookCallback.
using Android.Runtime;

namespace Xamarin.Facebook
{
    /// <summary>Told how a Facebook operation (such as a login) ended.</summary>
    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }
}
