// Part of the plain timeline stand-in.
using System;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>Making a timeline was cancelled.</summary>
    public class TimelineCreationAbortedException : Exception
    {
        public TimelineCreationAbortedException() : base("Timeline creation was cancelled")
        {
        }
    }
}
