using System;
using System.Collections.Generic;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>A node of the clustering tree: its cluster, its parent and the children it was split into.</summary>
    [Serializable]
    public class ClusterNode
    {
        public ClusterNode(Cluster cluster, ClusterNode parent)
        {
            Cluster = cluster;
            Parent = parent;
            Children = new List<ClusterNode>();
            if (parent != null)
            {
                parent.Children.Add(this);
            }
        }

        public Cluster Cluster { get; private set; }

        /// <summary>Null for the root.</summary>
        public ClusterNode Parent { get; private set; }

        public List<ClusterNode> Children { get; private set; }

        /// <summary>What the split into Children is based on.</summary>
        public SplitRelevance ChildSplitRelevance { get; set; }

        public SplitRelevance GetChildSplitRelevance()
        {
            return ChildSplitRelevance;
        }
    }
}
