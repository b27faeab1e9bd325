// Plain stand-in for the maker's timeline factory: a story is an intro, one photo chapter per
// child of the template (per day), photos chosen by the selector in the numbers the distribution
// gives, and an end. With several chapters each starts with a calendar page, and with locations on
// a chapter whose photos have places starts with a map of them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.AI.SmartAlbums;
using Zaltenex.Core.Threading;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.Storytelling.SpaceTime.Photo;
using Zaltenex.Storytelling.SpaceTime.TimeDelegation;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>Makes a story's timeline from its clustered photos.</summary>
    public class TimelineFactory
    {
        /// <summary>Seconds of the title at the start.</summary>
        public const float IntroDuration = 3f;

        /// <summary>Seconds each photo would best stay on screen.</summary>
        public const float IdealPhotoDuration = 2.5f;

        /// <summary>Seconds of a chapter's calendar page or map.</summary>
        const float ChapterHeadDuration = 1.5f;

        readonly TimeAndColorHistogramPhotoSelector selector;
        readonly DHondtDistribution distribution;
        readonly SingleUser_WeightBasedOnVariability weighting;

        TimelineFactory(TimeAndColorHistogramPhotoSelector selector, DHondtDistribution distribution, SingleUser_WeightBasedOnVariability weighting)
        {
            this.selector = selector;
            this.distribution = distribution;
            this.weighting = weighting;
        }

        /// <summary>Seconds of the story's ending.</summary>
        public static float StoryEndAnimationDuration
        {
            get { return 2f; }
        }

        /// <summary>A factory; the weighting type must be SingleUser_WeightBasedOnVariability (the one weighting there is).</summary>
        public static TimelineFactory Create(string brandedTheme, TimeAndColorHistogramPhotoSelector selector, DHondtDistribution distribution, Type weighting, SmartAlbumsManager smartAlbums)
        {
            return new TimelineFactory(selector, distribution, (SingleUser_WeightBasedOnVariability)Activator.CreateInstance(weighting));
        }

        /// <summary>
        /// The timeline for the template's clusters of records, lasting about duration. userInfo
        /// (what is known of the user) is not used by this factory; progress, if given, hears
        /// 0..1 as chapters are filled. Cancelling throws TimelineCreationAbortedException.
        /// </summary>
        public async Task<AnimationTemplateTimeline> Create(TextureAnimationTemplate template, bool useLocations, TimeSpan duration, List<GeoTimeRecord> records, object userInfo, ImageFeaturesAsyncReader_Android reader, IProgress<float> progress, CancellationToken ct, PauseToken pauseToken)
        {
            List<TextureAnimationTemplate> chapters = template.Children.Count > 0 ? template.Children : new List<TextureAnimationTemplate> { template };
            bool calendars = chapters.Count > 1;
            float photosTime = Math.Max(IdealPhotoDuration, (float)duration.TotalSeconds - IntroDuration - StoryEndAnimationDuration - (calendars ? chapters.Count * ChapterHeadDuration : 0f));
            int slots = Math.Max(chapters.Count, (int)(photosTime / IdealPhotoDuration));

            var chapterRecords = chapters.Select(c => c.ClusterNode.Cluster.ClusterRecordsIndexesFromOriginalData).ToList();
            double[] weights = chapterRecords.Select(indexes => weighting.GetWeight(indexes.Select(i => records[i]))).ToArray();
            int[] counts = distribution.Distribute(slots, weights, chapterRecords.Select(indexes => indexes.Length).ToArray());

            var timeline = new AnimationTemplateTimeline();
            timeline.IdealPhotosSelected = slots;
            timeline.MaxPhotosSelected = records.Count;
            timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.FromTimeIntro, template) { Duration = IntroDuration });

            var photoEntries = new List<TemplateAnimationEntry>();
            for (int c = 0; c < chapters.Count; c++)
            {
                await pauseToken.WaitWhilePausedAsync();
                if (ct.IsCancellationRequested)
                {
                    throw new TimelineCreationAbortedException();
                }
                List<GeoTimeRecord> chosen = await selector.Select(chapterRecords[c].Select(i => records[i]).ToList(), counts[c], reader, ct);
                if (calendars)
                {
                    timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.CalendarFromTimeframe, chapters[c]) { Duration = ChapterHeadDuration });
                }
                List<GeoTimeRecord> places = chosen.Where(r => r.HasGeography).ToList();
                if (useLocations && places.Count > 0)
                {
                    timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.MapFromTimeframe, chapters[c]) { Duration = ChapterHeadDuration, POIList = places });
                }
                var entry = new TemplateAnimationEntry(TemplateAnimationType.PhotosFromTimeframe, chapters[c]);
                entry.Photos = chosen.Select(r => new PhotoInformation(r, records.IndexOf(r))).ToArray();
                timeline.AddEntry(entry);
                photoEntries.Add(entry);
                if (progress != null)
                {
                    progress.Report((c + 1f) / chapters.Count);
                }
            }

            int photoCount = Math.Max(1, photoEntries.Sum(e => e.Photos.Length));
            foreach (var entry in photoEntries)
            {
                entry.Duration = photosTime / photoCount;
            }
            timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.ChapterEnds, template) { Duration = StoryEndAnimationDuration });
            return timeline;
        }
    }
}
