/*
 * Groups the outputs of one configuration. FeatureExtractorManager fills ExtractedFeatures in the
 * same order as the configuration's FeaturesToBeExtracted, so index i belongs to extractor i.
 */
using System.Collections.Generic;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public class FeatureResults : IFeatureResults
    {
        private List<IFeatureExtractorResult> extractedFeatures = new List<IFeatureExtractorResult>();

        public FeatureResults(FeatureAccessConfigurations configs)
        {
            FeatureAccessConfigs = configs;
        }

        public FeatureAccessConfigurations FeatureAccessConfigs
        {
            get;
            private set;
        }

        public List<IFeatureExtractorResult> ExtractedFeatures
        {
            get
            {
                return extractedFeatures;
            }
        }
    }
}
