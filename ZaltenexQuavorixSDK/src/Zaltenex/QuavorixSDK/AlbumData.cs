using System.Collections.Generic;
using Zaltenex.Geographic;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>One album of the gallery, its photos split into day sections in time order.</summary>
    public class AlbumData
    {
        public AlbumData(string bucketId, string albumName, string albumPath, List<List<GeoTimeRecord>> imgsPerSectionAll, List<List<GeoTimeRecord>> imgsPerSectionGeo)
        {
            BucketId = bucketId;
            AlbumName = albumName;
            AlbumPath = albumPath;
            AlbumImgsPerSectionAll = imgsPerSectionAll;
            AlbumImgsPerSectionGeo = imgsPerSectionGeo;
        }

        /// <summary>The gallery's id of the album's folder.</summary>
        public string BucketId { get; private set; }

        public string AlbumName { get; private set; }

        /// <summary>The album's folder; tells albums apart.</summary>
        public string AlbumPath { get; private set; }

        /// <summary>All the album's photos, one list per day.</summary>
        public List<List<GeoTimeRecord>> AlbumImgsPerSectionAll { get; private set; }

        /// <summary>The album's photos that have a place, one list per day (days without any are left out).</summary>
        public List<List<GeoTimeRecord>> AlbumImgsPerSectionGeo { get; private set; }
    }
}
