/*
 * Computes sunrise and sunset times for one position on Android, adding the offset of the
 * location's time zone to get local times. The constructor builds a single SunCalculator from the
 * coordinates. Each call looks up the zone named in the location info through Java's time zone
 * data and asks for its offset at the stored time, so daylight saving in effect then is included.
 */
using System;
using Zaltenex.ContextualData.Sun;
using Zaltenex.Geographic;
using Zaltenex.Geographic.Tools;

namespace Zaltenex.QuavorixSDK.Extensions.Contextual
{
    public class SunInformation_Droid : SunInformation
    {
        /// <summary>
        /// Java's TimeZone.getOffset returns milliseconds, and dividing by this gives hours; for
        /// example 19800000 ms becomes 5.5, so half-hour zones keep their fraction.
        /// </summary>
        const double MILLISECS_PER_HOUR = 3600000;

        SunCalculator sunCal;

        public SunInformation_Droid(DateTime time, double latitude, double longitude, LocationInfo info) 
            : base(time, latitude, longitude, info)
        {
            sunCal = new SunCalculator(longitude, latitude, 0d, false);
        }

        public override DateTime GetSunsetInLocalTime()
        {
            Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(this.Info.TimeZoneName);

            double offset = tz.GetOffset(this.Time.ToUnixTimestamp()) / MILLISECS_PER_HOUR;

            // AddHours takes the fractional offset as it is, and a negative offset such as -5
            // moves the result earlier.
            return sunCal.CalculateSunSet(this.Time).AddHours(offset);
        }

        public override DateTime GetSunriseInLocalTime()
        {
            Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(this.Info.TimeZoneName);

            double offset = tz.GetOffset(this.Time.ToUnixTimestamp()) / MILLISECS_PER_HOUR;

            return sunCal.CalculateSunRise(this.Time).AddHours(offset);
        }

        public override DateTime GetSunsetInUTC()
        {
            Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(this.Info.TimeZoneName);

            double offset = tz.GetOffset(this.Time.ToUnixTimestamp()) / MILLISECS_PER_HOUR;

            return sunCal.CalculateSunSet(this.Time);
        }

        public override DateTime GetSunriseInUTC()
        {
            Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(this.Info.TimeZoneName);

            double offset = tz.GetOffset(this.Time.ToUnixTimestamp()) / MILLISECS_PER_HOUR;

            return sunCal.CalculateSunRise(this.Time);
        }

        public override double GetOffsetInHours()
        {
            Java.Util.TimeZone tz = Java.Util.TimeZone.GetTimeZone(this.Info.TimeZoneName);

            // The offset is taken at the stored time, not the current moment, so it can differ
            // between summer and winter dates.
            return tz.GetOffset(this.Time.ToUnixTimestamp()) / MILLISECS_PER_HOUR;
        }
    }
}
