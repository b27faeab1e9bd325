using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Helpers of the SDK's Android side.</summary>
    public static class Utils_android
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Milliseconds since 1970-01-01 UTC, as Java and Android count time; a local time is converted to UTC first, an unspecified one is taken as UTC.</summary>
        public static long ToUnixTimestamp(this DateTime time)
        {
            return (long)((time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : time) - Epoch).TotalMilliseconds;
        }

        /// <summary>The UTC time of a count of milliseconds since 1970-01-01 UTC.</summary>
        public static DateTime TimeFromUnixTimestamp(long milliseconds)
        {
            return Epoch.AddMilliseconds(milliseconds);
        }
    }
}
