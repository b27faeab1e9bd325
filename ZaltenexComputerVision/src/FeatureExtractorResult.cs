/*
 * Holder for one extractor output plus two flags: whether it came from a cache and whether the
 * cache needs updating. The private setters are assigned only in the constructor.
 */
namespace Zaltenex.ComputerVision
{
    public class FeatureExtractorResult : IFeatureExtractorResult
    {
        public FeatureExtractorResult(object result, bool fromCache, bool requiresCacheUpdate)
        {
            Result = result;
            RequiresCacheUpdate = requiresCacheUpdate;
            FromCache = fromCache;
        }

        public bool FromCache { get; private set; }

        public bool RequiresCacheUpdate { get; private set; }

        public object Result { get; private set; }
    }
}
