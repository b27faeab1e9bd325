// Plain stand-in for the maker's theme animation templates: a template only ties a cluster of the
// tree to its animation (there is no drawing); its children mirror the cluster's children.
using System;
using System.Collections.Generic;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;

namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations
{
    /// <summary>The animation of one cluster, with the templates of its sub-clusters.</summary>
    [Serializable]
    public class TextureAnimationTemplate : IAnimationTemplate
    {
        public TextureAnimationTemplate(ClusterNode clusterNode)
        {
            ClusterNode = clusterNode;
            Children = new List<TextureAnimationTemplate>();
        }

        public ClusterNode ClusterNode { get; private set; }

        public List<TextureAnimationTemplate> Children { get; private set; }
    }
}
