using System;
using System.Collections.Generic;
using Zaltenex.Geographic;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>A finished clustering, kept so that it can be handed between screens and restored.</summary>
    [Serializable]
    public class ProcessedClusterTree
    {
        public ClusterNode BaseNode { get; set; }

        public List<GeoTimeRecord> Records { get; set; }

        public ClusteringBy ClusteringBy { get; set; }

        public bool AlwaysSameClusteringType { get; set; }

        public bool ForceChronology { get; set; }

        public bool AtLeastOneNodeClusteringBySpace { get; set; }

        public bool OriginalAtLeastOneNodeClusteringBySpace { get; set; }
    }
}
