// Part of the plain space-time clustering stand-in.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.Core.Threading;
using Zaltenex.Geographic;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>A clustering of photos into a tree of chapters, made by Execute or handed in finished.</summary>
    public interface IClusteringTreeExecutionManager
    {
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        event EventHandler<AsyncClusteringTree_StateChangedEventArgs> AsyncClusteringTree_StateChanged;

        ClusterNode BaseNode { get; }

        List<GeoTimeRecord> Records { get; }

        ClusteringBy ClusteringBy { get; set; }

        bool AlwaysSameClusteringType { get; }

        bool ForceChronology { get; }

        bool AtLeastOneNodeClusteringBySpace { get; set; }

        bool OriginalAtLeastOneNodeClusteringBySpace { get; set; }

        Task Execute(CancellationToken ct, PauseToken pauseToken);
    }
}
