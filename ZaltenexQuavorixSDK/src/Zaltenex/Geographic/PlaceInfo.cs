using System;

namespace Zaltenex.Geographic
{
    /// <summary>The names of the place a photo was taken in.</summary>
    [Serializable]
    public class PlaceInfo
    {
        /// <summary>The town or city; null when unknown.</summary>
        public string Locality { get; set; }
    }
}
