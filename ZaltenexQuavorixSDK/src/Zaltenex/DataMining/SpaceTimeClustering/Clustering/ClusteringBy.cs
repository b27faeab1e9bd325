namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>How photos are grouped: by time only (Time, also named Chronological) or by place and time.</summary>
    public enum ClusteringBy
    {
        Time = 0,
        Chronological = Time,
        SpaceAndTime = 1
    }
}
