// Part of the plain story-building stand-ins (PlayManager, VideoPlayer).
using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Progress (0..1) of one stage before a story plays.</summary>
    public class BeforePlayProgressChangedEventArgs : EventArgs
    {
        public BeforePlayProgressChangedEventArgs(float progress, ProgressCategory category)
        {
            Progress = progress;
            Category = category;
        }

        public float Progress { get; private set; }

        public ProgressCategory Category { get; private set; }
    }
}
