// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.AccessToken: nobody is signed in
// (CurrentAccessToken is null).
using System.Collections.Generic;

namespace Xamarin.Facebook
{
    /// <summary>The signed-in user's token and the permissions granted with it.</summary>
    public class AccessToken : Java.Lang.Object
    {
        /// <summary>The token of the signed-in user, or null.</summary>
        public static AccessToken CurrentAccessToken { get; set; }

        public string Token { get; private set; }

        public ICollection<string> Permissions { get; private set; }

        public bool IsExpired { get; private set; }
    }
}
