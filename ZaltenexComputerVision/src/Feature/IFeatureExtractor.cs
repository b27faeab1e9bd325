/*
 * Contract for a step that turns one data source into a feature result, backed by a cache.
 */
using Zaltenex.ComputerVision.Source;
using Zaltenex.Drawing;

namespace Zaltenex.ComputerVision.Feature
{
    public interface IFeatureExtractor
    {
        IFeatureCache Cache { get; }

        IFeatureExtractorResult Execute(DataSrc imageInfo);
    }
}
