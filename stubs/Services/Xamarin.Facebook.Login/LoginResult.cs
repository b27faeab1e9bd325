// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.Login.LoginResult: type only.
namespace Xamarin.Facebook.Login
{
    /// <summary>What a successful login gives.</summary>
    public class LoginResult : Java.Lang.Object
    {
    }
}
