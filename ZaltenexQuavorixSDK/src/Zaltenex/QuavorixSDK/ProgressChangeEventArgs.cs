using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>How far the sorting of an album's photos has got.</summary>
    public class ProgressChangeEventArgs : EventArgs
    {
        public ProgressChangeEventArgs(AlbumInfo album, float percentage)
        {
            Album = album;
            Percentage = percentage;
        }

        public AlbumInfo Album { get; private set; }

        /// <summary>0..1.</summary>
        public float Percentage { get; private set; }
    }
}
