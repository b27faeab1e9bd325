// Plain stand-in for the maker's Android play manager: the PlayManager stand-in as is.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zaltenex.AI.SmartAlbums;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.QuavorixSDK.Droid
{
    /// <summary>Builds, plays and saves stories on Android.</summary>
    public class PlayManager_android : PlayManager
    {
        /// <summary>
        /// For a new story, every argument goes unchanged to PlayManager's matching constructor,
        /// which takes the branded theme from settings, turns on AutoSelectStoryDuration and picks
        /// the theme's music; Begin builds the records, clustering and timeline later.
        /// </summary>
        public PlayManager_android(ISynchronizeInvoke uiContext, SmartAlbumsManager smartAlbums, string albumName, DateTime from, DateTime to, string[] photos, StorySettings settings, bool newStory, List<Tuple<double, double>> geoPoints)
            : base(uiContext, smartAlbums, albumName, from, to, photos, settings, newStory, geoPoints)
        {
        }

        /// <summary>
        /// For a saved story, the arguments pass unchanged to PlayManager's constructor; an empty
        /// musicUrl falls back to the theme's track for the settings' length, and a null timeline
        /// or clustering makes Begin rebuild it.
        /// </summary>
        public PlayManager_android(ISynchronizeInvoke uiContext, string brandedTheme, AnimationTemplateTimeline timeline, SpaceTimeClusteringTree_ExecutionManager clustering, SmartAlbumsManager smartAlbums, string albumName, string musicUrl, StorySettings settings, bool calculateTitles, bool editedStory, bool editedMusic)
            : base(uiContext, brandedTheme, timeline, clustering, smartAlbums, albumName, musicUrl, settings, calculateTitles, editedStory, editedMusic)
        {
        }
    }
}
