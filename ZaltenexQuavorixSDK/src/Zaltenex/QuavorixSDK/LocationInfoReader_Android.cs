// Plain stand-in for the maker's location reader: the place database (reverse geocoding) is not
// available here, so no place is known and titles fall back to dates.
using System.ComponentModel;
using Android.Content;
using Zaltenex.Geographic;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Looks up what is known of the place at a point.</summary>
    public class LocationInfoReader_Android
    {
        public LocationInfoReader_Android(ISynchronizeInvoke context, Context androidContext)
        {
        }

        /// <summary>The place at this point from the local database; null, since there is none here.</summary>
        public LocationInfo GetLocationInfoFromDB(double lat, double lon)
        {
            return null;
        }
    }
}
