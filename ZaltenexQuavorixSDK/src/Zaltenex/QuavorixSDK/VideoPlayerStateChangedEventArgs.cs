// Part of the plain video player stand-in.
using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>The player's new state.</summary>
    public class VideoPlayerStateChangedEventArgs : EventArgs
    {
        public VideoPlayerStateChangedEventArgs(VideoPlayerState state)
        {
            State = state;
        }

        public VideoPlayerState State { get; private set; }
    }
}
