using System;
using Zaltenex.Geographic;

namespace Zaltenex.Storytelling.SpaceTime
{
    /// <summary>A photo chosen for a story, with where it sits in the record list and its titles.</summary>
    [Serializable]
    public class PhotoInformation
    {
        public PhotoInformation(GeoTimeRecord record, int idxInAllRecords)
        {
            Record = record;
            IdxInAllRecords = idxInAllRecords;
        }

        public GeoTimeRecord Record { get; set; }

        /// <summary>The photo's index in the clustering's record list.</summary>
        public int IdxInAllRecords { get; set; }

        public string[] UpperTitle { get; set; }

        public string[] MiddleTitle { get; set; }

        public string[] LowerTitle { get; set; }

        /// <summary>Whether the user wrote the titles (they are then kept as they are).</summary>
        public bool IsUserTitle { get; set; }
    }
}
