/*
 * Runs one feature computation over a DataSrc with an optional cache in front of it. Execute first
 * looks for a stored value and calls the subclass's InternalExecute only on a miss. It then writes
 * the value back when the result asks for it, and a null cache turns off both the lookup and the
 * write.
 */
using System;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public abstract class FeatureExtractor : IFeatureExtractor
    {
        private IFeatureCache cache;

        public FeatureExtractor(IFeatureCache cache)
        {
            this.cache = cache;
        }

        /// <summary>
        /// Hook called on a cache hit before the result is built; the base version does nothing.
        /// </summary>
        protected virtual void OnCachedRead(DataSrc imageInfo, object cached)
        {

        }

        public IFeatureExtractorResult Execute(DataSrc imageInfo)
        {
            if (imageInfo == null)
                throw new ArgumentNullException("imageInfo");

            IFeatureExtractorResult result = null;

            if (cache != null)
            {
                object cached;

                // An Id of 0 means no id was assigned, so the lookup falls back to the Url.
                if (imageInfo.Id != 0)
                    cached = cache.Read(imageInfo.Id);
                else
                    cached = cache.Read(imageInfo.Url);

                // A stored null counts as a miss and leads to a fresh computation.
                if (cached != null)
                {
                    OnCachedRead(imageInfo, cached);

                    result = new FeatureExtractorResult(cached, true, false);
                }
            }


            if (result == null)
            {
                bool requiresCacheUpdate = false;
                object feature = InternalExecute(imageInfo, out requiresCacheUpdate);

                result = new FeatureExtractorResult(feature, false, requiresCacheUpdate);
            }

            if (cache != null && result.RequiresCacheUpdate)
            {
                // Both the Url and the Id are passed, matching the two keys the lookup above may
                // use.
                cache.Write(imageInfo.Url, imageInfo.Id, result.Result);
            }

            return result;
        }

        protected abstract object InternalExecute(DataSrc imageInfo, out bool requiresCacheUpdate);

        public IFeatureCache Cache
        {
            get
            {
                return cache;
            }
        }
    }
}
