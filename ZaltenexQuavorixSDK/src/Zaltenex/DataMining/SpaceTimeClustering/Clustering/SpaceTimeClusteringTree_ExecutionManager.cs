// Plain stand-in for the maker's space-time clustering: photos are grouped by calendar day only
// (a root holding all of them, one child per day, in time order); places never split a chapter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.Core.Threading;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.IO;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>Clusters photos into a tree of chapters, or holds a clustering already made.</summary>
    public class SpaceTimeClusteringTree_ExecutionManager : IClusteringTreeExecutionManager
    {
        readonly ISynchronizeInvoke context;

        /// <summary>Holds a finished tree.</summary>
        public SpaceTimeClusteringTree_ExecutionManager(ClusterNode baseNode, List<GeoTimeRecord> records, ISynchronizeInvoke context)
        {
            BaseNode = baseNode;
            Records = records;
            this.context = context;
        }

        /// <summary>A run to make (by Execute) unless baseNode is given.</summary>
        public SpaceTimeClusteringTree_ExecutionManager(ClusterNode baseNode, ImageFeaturesAsyncReader_Android reader, List<GeoTimeRecord> records, ISynchronizeInvoke context, ClusteringBy clusteringBy, bool alwaysSameClusteringType, bool forceChronology)
            : this(baseNode, records, context)
        {
            ClusteringBy = clusteringBy;
            AlwaysSameClusteringType = alwaysSameClusteringType;
            ForceChronology = forceChronology;
        }

        /// <summary>Holds a clustering handed between screens.</summary>
        public SpaceTimeClusteringTree_ExecutionManager(ProcessedClusterTree tree, ISynchronizeInvoke context)
            : this(tree.BaseNode, tree.Records, context)
        {
            ClusteringBy = tree.ClusteringBy;
            AlwaysSameClusteringType = tree.AlwaysSameClusteringType;
            ForceChronology = tree.ForceChronology;
            AtLeastOneNodeClusteringBySpace = tree.AtLeastOneNodeClusteringBySpace;
            OriginalAtLeastOneNodeClusteringBySpace = tree.OriginalAtLeastOneNodeClusteringBySpace;
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<AsyncClusteringTree_StateChangedEventArgs> AsyncClusteringTree_StateChanged;

        public ClusterNode BaseNode { get; set; }

        public List<GeoTimeRecord> Records { get; set; }

        public ClusteringBy ClusteringBy { get; set; }

        public bool AlwaysSameClusteringType { get; set; }

        public bool ForceChronology { get; set; }

        /// <summary>Always false here: no chapter is split by place.</summary>
        public bool AtLeastOneNodeClusteringBySpace { get; set; }

        public bool OriginalAtLeastOneNodeClusteringBySpace { get; set; }

        /// <summary>
        /// Builds the tree from Records on a worker thread, then reports progress 1 and the
        /// Completed state on the context. With no records BaseNode stays null.
        /// </summary>
        public async Task Execute(CancellationToken ct, PauseToken pauseToken)
        {
            await pauseToken.WaitWhilePausedAsync();
            ClusterNode root = await Task.Run(() => ClusterByDay(Records), ct);
            if (ct.IsCancellationRequested)
            {
                Raise(AsyncClusteringTree_StateChanged, new AsyncClusteringTree_StateChangedEventArgs(ClusteringExecutionState.Canceled));
                return;
            }
            BaseNode = root;
            AtLeastOneNodeClusteringBySpace = false;
            Raise(ProgressChanged, new ProgressChangedEventArgs(1f));
            Raise(AsyncClusteringTree_StateChanged, new AsyncClusteringTree_StateChangedEventArgs(ClusteringExecutionState.Completed));
        }

        /// <summary>A root over all records with one child per calendar day, oldest first.</summary>
        internal static ClusterNode ClusterByDay(List<GeoTimeRecord> records)
        {
            if (records == null || records.Count == 0)
            {
                return null;
            }
            var indexes = Enumerable.Range(0, records.Count).OrderBy(i => records[i].Time).ToList();
            var root = new ClusterNode(NewCluster(records, indexes), null);
            root.ChildSplitRelevance = SplitRelevance.Temporal;
            foreach (var day in indexes.GroupBy(i => records[i].Time.Date))
            {
                new ClusterNode(NewCluster(records, day.ToList()), root);
            }
            return root;
        }

        static Cluster NewCluster(List<GeoTimeRecord> records, List<int> indexes)
        {
            return new Cluster
            {
                ClusterRecordsIndexesFromOriginalData = indexes.ToArray(),
                MinDate = indexes.Min(i => records[i].Time),
                MaxDate = indexes.Max(i => records[i].Time)
            };
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler == null)
            {
                return;
            }
            if (context == null)
            {
                handler(this, args);
            }
            else
            {
                context.BeginInvoke(handler, new object[] { this, args });
            }
        }
    }
}
