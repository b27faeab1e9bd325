// Plain stand-in for the maker's photo ranking: it counts how often the user picked or dropped a
// photo; nothing reads the ranks yet, so
// only the counts are kept.
using System.Collections.Generic;

namespace Zaltenex.AI
{
    /// <summary>Learns which photos the user likes from their picks in the editor.</summary>
    public class PhotoRanking
    {
        readonly Dictionary<string, int> ranks = new Dictionary<string, int>();

        /// <summary>The ranking in use; null (the default) turns ranking off.</summary>
        public static PhotoRanking Manager { get; set; }

        public void SelectedByUser(string photoPath)
        {
            Add(photoPath, 1);
        }

        public void DeselectedByUser(string photoPath)
        {
            Add(photoPath, -1);
        }

        void Add(string photoPath, int delta)
        {
            lock (ranks)
            {
                int rank;
                ranks.TryGetValue(photoPath, out rank);
                ranks[photoPath] = rank + delta;
            }
        }
    }
}
