using System;

namespace Zaltenex.Geographic.Tools
{
    /// <summary>
    /// Sunrise and sunset times at a place (the Almanac for Computers algorithm, official zenith 90°50',
    /// about a minute's accuracy). Times are UTC shifted by the given offset in hours (+1 with summer time).
    /// </summary>
    public class SunCalculator
    {
        const double Zenith = 90.833;

        readonly double longitude;
        readonly double latitude;
        readonly double offsetHours;

        public SunCalculator(double longitude, double latitude, double utcOffsetHours, bool useSummerTime)
        {
            this.longitude = longitude;
            this.latitude = latitude;
            offsetHours = utcOffsetHours + (useSummerTime ? 1 : 0);
        }

        /// <summary>Sunrise on date's day.</summary>
        public DateTime CalculateSunRise(DateTime date)
        {
            return Calculate(date, true);
        }

        /// <summary>Sunset on date's day.</summary>
        public DateTime CalculateSunSet(DateTime date)
        {
            return Calculate(date, false);
        }

        DateTime Calculate(DateTime date, bool rising)
        {
            double lngHour = longitude / 15;
            double t = date.DayOfYear + ((rising ? 6 : 18) - lngHour) / 24;
            double meanAnomaly = 0.9856 * t - 3.289;
            double trueLongitude = Normalize(meanAnomaly + 1.916 * Sin(meanAnomaly) + 0.020 * Sin(2 * meanAnomaly) + 282.634, 360);
            double rightAscension = Normalize(Degrees(Math.Atan(0.91764 * Math.Tan(Radians(trueLongitude)))), 360);
            rightAscension += Math.Floor(trueLongitude / 90) * 90 - Math.Floor(rightAscension / 90) * 90;
            rightAscension /= 15;
            double sinDeclination = 0.39782 * Sin(trueLongitude);
            double cosDeclination = Math.Cos(Math.Asin(sinDeclination));
            // Clamped where the sun never rises or never sets that day (polar night, midnight sun).
            double cosHourAngle = Math.Max(-1, Math.Min(1, (Cos(Zenith) - sinDeclination * Sin(latitude)) / (cosDeclination * Cos(latitude))));
            double hourAngle = Degrees(Math.Acos(cosHourAngle));
            hourAngle = (rising ? 360 - hourAngle : hourAngle) / 15;
            double localMeanTime = hourAngle + rightAscension - 0.06571 * t - 6.622;
            double universalTime = Normalize(localMeanTime - lngHour, 24);
            return date.Date.AddHours(universalTime + offsetHours);
        }

        static double Normalize(double value, double range)
        {
            return ((value % range) + range) % range;
        }

        static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        static double Degrees(double radians)
        {
            return radians * 180 / Math.PI;
        }

        static double Sin(double degrees)
        {
            return Math.Sin(Radians(degrees));
        }

        static double Cos(double degrees)
        {
            return Math.Cos(Radians(degrees));
        }
    }
}
