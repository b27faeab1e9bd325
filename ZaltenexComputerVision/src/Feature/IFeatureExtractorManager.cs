/*
 * Contract that holds access configurations and an Execute returning a list of feature results.
 */
using System.Collections.Generic;

namespace Zaltenex.ComputerVision.Feature
{
	public interface IFeatureExtractorManager
    {
        List<FeatureAccessConfigurations> Configs { get; }

        List<IFeatureResults> Execute();
    }
}
