/*
 * Read-only view of an extractor output and its two cache flags.
 */
namespace Zaltenex.ComputerVision
{
    public interface IFeatureExtractorResult
    {
        bool FromCache { get; }

        bool RequiresCacheUpdate { get; }

        object Result { get; }
    }
}
