using System;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.Data;

namespace Zaltenex.ContextualData.Social
{
    /// <summary>Signs the user in to Facebook and reads their profile, photos and posts.</summary>
    public interface IFacebookDataReader
    {
        /// <summary>The signed-in user's profile, or null when sign-in fails or is cancelled.</summary>
        Task<UserInfoDB> GetUserLoginInfo(object caller, CancellationToken ct);

        /// <summary>The user's photos and posts between two dates, or null when sign-in fails or is cancelled.</summary>
        Task<FacebookData> GetFacebookData(DateTime fromDate, DateTime toDate, CancellationToken ct);

        /// <summary>Passes on the host's activity result (the login screen's answer).</summary>
        void SetResult(int requestCode, int resultCode, object data);
    }
}
