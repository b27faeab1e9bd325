// Part of the plain space-time clustering stand-in.
using System.Collections.Generic;
using Zaltenex.Geographic;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>A clustering of photos into a tree of chapters.</summary>
    public interface IClusteringTreeExecutionManager
    {
        ClusterNode BaseNode { get; }

        List<GeoTimeRecord> Records { get; }

        ClusteringBy ClusteringBy { get; }

        bool AtLeastOneNodeClusteringBySpace { get; }

        bool OriginalAtLeastOneNodeClusteringBySpace { get; set; }
    }
}
