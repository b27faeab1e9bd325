// Plain stand-in for the maker's space-time clustering: photos are grouped by calendar day (a root
// holding all of them, one child per day, in time order); unless clustering by time only, a day whose
// geotagged photos lie more than 50 km apart is split greedily into one child per place.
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

        /// <summary>Whether the last run split a day by place.</summary>
        public bool AtLeastOneNodeClusteringBySpace { get; set; }

        public bool OriginalAtLeastOneNodeClusteringBySpace { get; set; }

        /// <summary>
        /// Builds the tree from Records on a worker thread, then reports progress 1 and the
        /// Completed state on the context. With no records BaseNode stays null.
        /// </summary>
        public async Task Execute(CancellationToken ct, PauseToken pauseToken)
        {
            await pauseToken.WaitWhilePausedAsync();
            bool byTime = ForceChronology || ClusteringBy == ClusteringBy.Time;
            ClusterNode root = await Task.Run(() => ClusterByDay(Records, byTime), ct);
            if (ct.IsCancellationRequested)
            {
                Raise(AsyncClusteringTree_StateChanged, new AsyncClusteringTree_StateChangedEventArgs(ClusteringExecutionState.Canceled));
                return;
            }
            BaseNode = root;
            AtLeastOneNodeClusteringBySpace = root != null && root.ChildSplitRelevance == SplitRelevance.Both;
            Raise(ProgressChanged, new ProgressChangedEventArgs(1f));
            Raise(AsyncClusteringTree_StateChanged, new AsyncClusteringTree_StateChangedEventArgs(ClusteringExecutionState.Completed));
        }

        /// <summary>
        /// A root over all records with one child per calendar day, oldest first; unless byTime, a
        /// day is split by place (ByPlace), and then the root's children split by space and time.
        /// </summary>
        internal static ClusterNode ClusterByDay(List<GeoTimeRecord> records, bool byTime = true)
        {
            if (records == null || records.Count == 0)
            {
                return null;
            }
            var indexes = Enumerable.Range(0, records.Count).OrderBy(i => records[i].Time).ToList();
            var root = new ClusterNode(NewCluster(records, indexes), null);
            root.ChildSplitRelevance = SplitRelevance.No;
            foreach (var day in indexes.GroupBy(i => records[i].Time.Date))
            {
                List<List<int>> places = byTime ? new List<List<int>> { day.ToList() } : ByPlace(records, day);
                if (places.Count > 1)
                {
                    root.ChildSplitRelevance = SplitRelevance.Both;
                }
                foreach (var place in places)
                {
                    new ClusterNode(NewCluster(records, place), root);
                }
            }
            return root;
        }

        /// <summary>
        /// The photos grouped greedily in time order: a geotagged photo joins the first group whose
        /// first geotagged photo is within 50 km (or that has none yet), else starts a group; a photo
        /// with no place joins the last group.
        /// </summary>
        static List<List<int>> ByPlace(List<GeoTimeRecord> records, IEnumerable<int> indexes)
        {
            var groups = new List<List<int>>();
            foreach (int i in indexes)
            {
                List<int> group = !records[i].HasGeography ? groups.LastOrDefault()
                    : groups.FirstOrDefault(g => g.Where(k => records[k].HasGeography).Take(1).All(k => DistanceKm(records[k], records[i]) <= 50));
                if (group == null)
                {
                    group = new List<int>();
                    groups.Add(group);
                }
                group.Add(i);
            }
            return groups;
        }

        /// <summary>Great-circle distance in km.</summary>
        static double DistanceKm(GeoTimeRecord a, GeoTimeRecord b)
        {
            double rad = Math.PI / 180;
            double h = Math.Pow(Math.Sin((b.Lat - a.Lat) * rad / 2), 2) + Math.Cos(a.Lat * rad) * Math.Cos(b.Lat * rad) * Math.Pow(Math.Sin((b.Long - a.Long) * rad / 2), 2);
            return 12742 * Math.Asin(Math.Sqrt(h));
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
