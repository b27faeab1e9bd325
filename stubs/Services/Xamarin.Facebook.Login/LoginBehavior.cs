// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.Login.LoginBehavior.
namespace Xamarin.Facebook.Login
{
    /// <summary>How the login screen is shown.</summary>
    public enum LoginBehavior
    {
        NativeWithFallback = 0,
    }
}
