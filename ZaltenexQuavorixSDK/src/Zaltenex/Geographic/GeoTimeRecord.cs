using System;

namespace Zaltenex.Geographic
{
    /// <summary>One photo of the gallery: its file, when it was taken and, if known, where.</summary>
    [Serializable]
    public class GeoTimeRecord
    {
        /// <summary>The photo's file path.</summary>
        public string Name { get; set; }

        /// <summary>The photo's content address, ending in its MediaStore id ("content://media/external/images/media/42").</summary>
        public string OriginalName { get; set; }

        public DateTime Time { get; set; }

        public double Lat { get; set; }

        public double Long { get; set; }

        /// <summary>Whether Lat and Long hold where the photo was taken.</summary>
        public bool HasGeography { get; set; }

        /// <summary>The place's names, once looked up; null before.</summary>
        public PlaceInfo PlaceInfo { get; set; }
    }
}
