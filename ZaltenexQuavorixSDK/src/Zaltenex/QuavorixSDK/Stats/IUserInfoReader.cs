using Android.App;

namespace Zaltenex.QuavorixSDK.Stats
{
    /// <summary>Fetches the signed-in user's profile (through a login screen) for the trackers.</summary>
    public interface IUserInfoReader
    {
        /// <summary>Starts fetching from the given screen; false when it could not start.</summary>
        bool FetchUserInfo(Activity activity);

        /// <summary>Hands the login screen's result back to the reader.</summary>
        void SetResult(int requestCode, int resultCode, object data);
    }
}
