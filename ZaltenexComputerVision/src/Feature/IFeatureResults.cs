/*
 * Pairs a list of extractor results with one FeatureAccessConfigurations value.
 */
using Zaltenex.ComputerVision.Source;
using System.Collections.Generic;

namespace Zaltenex.ComputerVision.Feature
{
    public interface IFeatureResults
    {
        List<IFeatureExtractorResult> ExtractedFeatures { get; }

        FeatureAccessConfigurations FeatureAccessConfigs { get; }
    }
}
