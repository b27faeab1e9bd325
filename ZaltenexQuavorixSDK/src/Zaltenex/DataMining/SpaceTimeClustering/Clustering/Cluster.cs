using System;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>A group of photos: which records of the original list it holds and the time they span.</summary>
    [Serializable]
    public class Cluster
    {
        /// <summary>Indexes into the record list the clustering started from.</summary>
        public int[] ClusterRecordsIndexesFromOriginalData { get; set; } = new int[0];

        public DateTime MinDate { get; set; }

        public DateTime MaxDate { get; set; }

        public int RecordCount
        {
            get { return ClusterRecordsIndexesFromOriginalData.Length; }
        }
    }
}
