// Part of the plain timeline stand-in: how much of a story a chapter deserves.
using System.Collections.Generic;
using System.Linq;
using Zaltenex.Geographic;

namespace Zaltenex.Storytelling.SpaceTime.TimeDelegation
{
    /// <summary>
    /// A chapter's weight is how varied its moments are: the number of different hours its photos
    /// were taken in (so a burst of shots weighs like one moment).
    /// </summary>
    public class SingleUser_WeightBasedOnVariability
    {
        public double GetWeight(IEnumerable<GeoTimeRecord> chapterRecords)
        {
            return chapterRecords.Select(r => new System.DateTime(r.Time.Year, r.Time.Month, r.Time.Day, r.Time.Hour, 0, 0)).Distinct().Count();
        }
    }
}
