using System;
using Zaltenex.Geographic;

namespace Zaltenex.ContextualData.Sun
{
    /// <summary>Sunrise and sunset on the day of Time at a place, in UTC or in the place's local time.</summary>
    public abstract class SunInformation
    {
        protected SunInformation(DateTime time, double latitude, double longitude, LocationInfo info)
        {
            Time = time;
            Latitude = latitude;
            Longitude = longitude;
            Info = info;
        }

        public DateTime Time { get; private set; }
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        /// <summary>The place; its TimeZoneName gives the local time.</summary>
        public LocationInfo Info { get; private set; }

        public abstract DateTime GetSunriseInUTC();
        public abstract DateTime GetSunsetInUTC();
        public abstract DateTime GetSunriseInLocalTime();
        public abstract DateTime GetSunsetInLocalTime();
        public abstract double GetOffsetInHours();
    }
}
