// Plain stand-in for the maker's smart albums: when the gallery's clustering has read all photos,
// each day with enough photos that has no story yet becomes an automatic story in StoryDB (a
// 30-second Flip story of that day, built like a story the user picks), newest days first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Zaltenex.Core.Threading;
using Zaltenex.Data;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.Geographic;
using Zaltenex.OpenGL;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Serialization;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations.Easy;
using Zaltenex.Storytelling.SpaceTime.Photo;
using Zaltenex.Storytelling.SpaceTime.TimeDelegation;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.AI.SmartAlbums
{
    /// <summary>Turns newly clustered days into automatic stories.</summary>
    public class SmartAlbumsManager
    {
        /// <summary>A day needs this many photos to make a story.</summary>
        public const int MinPhotosPerDay = 3;

        /// <summary>At most this many stories are made per reading of the gallery (the newest days).</summary>
        public const int MaxStoriesPerReading = 5;

        const float StoryDuration = 30f;
        const int CoverSize = 320;

        readonly AlbumClusterManager_android clusterManager;
        readonly object making = new object();

        /// <summary>Raised, on a background thread, with the id of each automatic story made.</summary>
        public event EventHandler<int> StoryCreated;

        /// <summary>Makes stories whenever the manager has clustered all the gallery's photos.</summary>
        public SmartAlbumsManager(AlbumClusterManager_android clusterManager)
        {
            this.clusterManager = clusterManager;
            clusterManager.AlbumClusterIsReady += HandleAlbumClusterIsReady;
        }

        void HandleAlbumClusterIsReady(object sender, ClusterReadyEventArgs e)
        {
            if (e.Album.AlbumPath != AlbumClusterManager_android.ALL_PHOTOS)
            {
                return;
            }
            List<List<GeoTimeRecord>> days;
            lock (clusterManager.AlbumsData)
            {
                var allPhotos = clusterManager.AlbumsData.FirstOrDefault(a => a.AlbumPath == AlbumClusterManager_android.ALL_PHOTOS);
                days = allPhotos == null ? new List<List<GeoTimeRecord>>() : allPhotos.AlbumImgsPerSectionAll.ToList();
            }
            Task.Run(() =>
            {
                try
                {
                    CreateStories(days);
                }
                catch (Exception ex)
                {
                    QuavorixSDK.Stats.Analytics.SendError("SmartAlbumsManager", ex);
                }
            });
        }

        /// <summary>Makes a story of each day (a list of one day's records) that has none yet.</summary>
        void CreateStories(List<List<GeoTimeRecord>> days)
        {
            lock (making)
            {
                HashSet<DateTime> told = new HashSet<DateTime>(StoryDB.GetStoriesIDs(true)
                    .Select(StoryDB.GetStory)
                    .Where(s => s != null && s.Records != null)
                    .Select(s => ((List<GeoTimeRecord>)SerializationTools.DeSerializeBinarySerializer(s.Records)).Min(r => r.Time).Date));
                foreach (var day in days.Where(d => d.Count >= MinPhotosPerDay && !told.Contains(d.Min(r => r.Time).Date)).OrderByDescending(d => d[0].Time).Take(MaxStoriesPerReading))
                {
                    CreateStory(day.OrderBy(r => r.Time).ToList());
                }
            }
        }

        /// <summary>Saves the day's story; a day whose first chosen photo cannot be read gets none.</summary>
        void CreateStory(List<GeoTimeRecord> records)
        {
            ClusterNode root = SpaceTimeClusteringTree_ExecutionManager.ClusterByDay(records);
            var template = (TextureAnimationTemplate)new TemplateFactory_Easy(CoverSize, CoverSize, 1f).Create(root, records, string.Empty);
            var reader = new ImageFeaturesAsyncReader_Android(null);
            AnimationTemplateTimeline timeline = TimelineFactory.Create(string.Empty, new TimeAndColorHistogramPhotoSelector(), new DHondtDistribution(), typeof(SingleUser_WeightBasedOnVariability), this)
                .Create(template, false, TimeSpan.FromSeconds(StoryDuration), records, null, reader, null, CancellationToken.None, new PauseTokenSource().Token).Result;
            new TimelineTitleCreation_V1_0(null, false, true, null, reader).WriteTitles(timeline);
            byte[] cover = Cover(timeline.GetAllSelectedPhotos().First());
            if (cover == null)
            {
                return;
            }

            var story = new StoryDB
            {
                IsAuto = true,
                Timestamp = DateTime.Now,
                Title = string.Join(" ", timeline.GetEntry(0).UpperTitle),
                SubTitle = string.Empty,
                CoverImage = cover,
                Timeline = SerializationTools.SerializeBinarySerializer(timeline),
                Records = SerializationTools.SerializeBinarySerializer(records),
                AlbumName = AlbumClusterManager_android.ALL_PHOTOS,
                ShowDates = true,
                Theme = (int)ThemeName.Flip,
                BrandedTheme = string.Empty,
                Duration = StoryDuration
            };
            StoryDB.InsertStory(story);
            StoryCreated?.Invoke(this, story.ID);
        }

        static byte[] Cover(string photoPath)
        {
            Texture cover = new TextureLoader_android(CoverSize, CoverSize).Load(photoPath);
            if (cover == null)
            {
                return null;
            }
            using (var stream = new MemoryStream())
            {
                cover.Bitmap.Compress(Bitmap.CompressFormat.Jpeg, 85, stream);
                cover.Bitmap.Recycle();
                return stream.ToArray();
            }
        }
    }
}
