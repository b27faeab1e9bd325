// Part of the plain story-building stand-in (PlayManager).
using System;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>A story built and ready for the player.</summary>
    public class ReadyToPlayEventArgs : EventArgs
    {
        public ReadyToPlayEventArgs(AnimationTemplateTimeline timeline, StorySettings storySettings, bool shouldCalculateTitles)
        {
            Timeline = timeline;
            StorySettings = storySettings;
            ShouldCalculateTitles = shouldCalculateTitles;
        }

        public AnimationTemplateTimeline Timeline { get; private set; }

        public StorySettings StorySettings { get; private set; }

        /// <summary>Whether the player should write the titles (a new timeline has none yet).</summary>
        public bool ShouldCalculateTitles { get; private set; }
    }
}
