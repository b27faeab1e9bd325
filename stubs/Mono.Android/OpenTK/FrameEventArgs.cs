// Stand-in for OpenTK's FrameEventArgs: the time since the last frame.
using System;

namespace OpenTK
{
    /// <summary>Arguments of a render or update frame.</summary>
    public class FrameEventArgs : EventArgs
    {
        public FrameEventArgs()
        {
        }

        public FrameEventArgs(double elapsed)
        {
            Time = elapsed;
        }

        /// <summary>Seconds since the previous frame.</summary>
        public double Time { get; private set; }
    }
}
