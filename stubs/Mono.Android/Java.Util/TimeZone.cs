// Stand-in for Java.Util.TimeZone, over .NET's TimeZoneInfo with IANA ids; an unknown id gives GMT, as in Java.
using System;

namespace Java.Util
{
    /// <summary>A time zone: its offset from UTC at a given instant, daylight saving included.</summary>
    public class TimeZone : Java.Lang.Object
    {
        readonly TimeZoneInfo zone;

        TimeZone(TimeZoneInfo zone)
        {
            this.zone = zone;
        }

        /// <summary>The zone with this IANA id (e.g. Europe/Lisbon), or GMT when the id is unknown.</summary>
        public static TimeZone GetTimeZone(string id)
        {
            TimeZoneInfo found;
            return new TimeZone(id != null && TimeZoneInfo.TryFindSystemTimeZoneById(id, out found) ? found : TimeZoneInfo.Utc);
        }

        /// <summary>The offset from UTC in milliseconds at the instant date (milliseconds since 1970 UTC).</summary>
        public int GetOffset(long date)
        {
            return (int)zone.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
        }
    }
}
