using Zaltenex.DataMining.SpaceTimeClustering.Clustering;

namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations
{
    /// <summary>The animation a timeline entry plays, made for one node of the clustering tree.</summary>
    public interface IAnimationTemplate
    {
        /// <summary>The cluster the animation shows.</summary>
        ClusterNode ClusterNode { get; }
    }
}
