/*
 * Carries the album, an AlbumInfo compared by path, whose day sections are ready to read.
 */
using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>An album's sections are ready.</summary>
    public class ClusterReadyEventArgs : EventArgs
    {
        public ClusterReadyEventArgs(AlbumInfo album)
        {
            Album = album;
        }

        public AlbumInfo Album { get; private set; }
    }
}
