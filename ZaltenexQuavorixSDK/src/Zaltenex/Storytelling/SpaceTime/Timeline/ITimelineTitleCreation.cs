// Part of the plain title-making stand-in (TimelineTitleCreation_V1_0).
using System;
using Zaltenex.Core.Threading;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>Writes a timeline's titles in the background.</summary>
    public interface ITimelineTitleCreation
    {
        event EventHandler<ExecutionStateChangedEventArgs> ExecutionStateChanged;

        void Start(AnimationTemplateTimeline timeline);
    }
}
