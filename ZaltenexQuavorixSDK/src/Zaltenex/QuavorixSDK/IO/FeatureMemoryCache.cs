/*
 * Keeps one feature's results in two separate maps, by photo url and by photo id, guarded by one
 * lock (on the url map) for concurrent extractor threads. A write fills whichever keys it is
 * given, so deleting by url leaves the id entry.
 */
using System.Collections.Generic;
using Zaltenex.ComputerVision;

namespace Zaltenex.QuavorixSDK.IO
{
    /// <summary>
    /// One feature's results in memory, kept by photo url and by photo id for the life of the
    /// process.
    /// </summary>
    internal class FeatureMemoryCache : IFeatureCache
    {
        readonly Dictionary<string, object> byUrl = new Dictionary<string, object>();
        readonly Dictionary<int, object> byId = new Dictionary<int, object>();

        public FeatureMemoryCache(FeatureExtractionType feature)
        {
            // The feature's enum value; for example, ColorHistogram gives 0.
            CacheType = (int)feature;
        }

        public int CacheType { get; private set; }

        public void Write(string url, int photoId, object obj)
        {
            lock (byUrl)
            {
                // A null url or a zero id counts as an unknown key and is skipped.
                if (url != null)
                {
                    byUrl[url] = obj;
                }
                if (photoId != 0)
                {
                    byId[photoId] = obj;
                }
            }
        }

        public object Read(string url)
        {
            object value;
            lock (byUrl)
            {
                // A null url counts as a miss and never reaches TryGetValue, which would throw on
                // a null key.
                return url != null && byUrl.TryGetValue(url, out value) ? value : null;
            }
        }

        public object Read(int photoId)
        {
            object value;
            lock (byUrl)
            {
                return byId.TryGetValue(photoId, out value) ? value : null;
            }
        }

        public void Delete(string url)
        {
            lock (byUrl)
            {
                byUrl.Remove(url);
            }
        }

        public void Delete(int photoId)
        {
            lock (byUrl)
            {
                byId.Remove(photoId);
            }
        }
    }
}
