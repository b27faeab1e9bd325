using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>An album at a place of the album list (removed, or being sorted again).</summary>
    public class AlbumListEventArgs : EventArgs
    {
        public AlbumListEventArgs(AlbumInfo album, int index)
        {
            Album = album;
            Index = index;
        }

        public AlbumInfo Album { get; private set; }

        /// <summary>The album's index in AlbumsData.</summary>
        public int Index { get; private set; }
    }
}
