// Plain stand-in for the maker's story-building pipeline: the photos are read into records (time
// and place from EXIF), clustered by day (and place), made into a timeline (intro, a chapter each, end)
// through the template and timeline stand-ins, and handed to the player; the story is saved in
// StoryDB for real. Progress and errors are raised on the UI context.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Media;
using Zaltenex.AI.SmartAlbums;
using Zaltenex.Core;
using Zaltenex.Core.Threading;
using Zaltenex.Data;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Serialization;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations.Easy;
using Zaltenex.Storytelling.SpaceTime.Photo;
using Zaltenex.Storytelling.SpaceTime.TimeDelegation;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Builds a story from a selection of photos (or holds a saved one) and saves it.</summary>
    public abstract class PlayManager : IDisposable
    {
        /// <summary>The story lengths offered, in seconds, in the order of a track's URLs.</summary>
        static readonly float[] Durations = { 15f, 30f, 60f, 120f };

        readonly ISynchronizeInvoke uiContext;
        readonly SmartAlbumsManager smartAlbums;
        readonly string brandedTheme;
        bool shouldCalculateTitles;
        SpaceTimeClusteringTree_ExecutionManager clustering;
        CancellationTokenSource building;

        /// <summary>A new story from the photos picked between from and to.</summary>
        protected PlayManager(ISynchronizeInvoke uiContext, SmartAlbumsManager smartAlbums, string albumName, DateTime from, DateTime to, string[] photos, StorySettings settings, bool newStory, List<Tuple<double, double>> geoPoints)
        {
            this.uiContext = uiContext;
            this.smartAlbums = smartAlbums;
            brandedTheme = settings.BrandedTheme;
            AlbumName = albumName;
            StartDate = from;
            EndDate = to;
            SelectedPhotos = photos;
            SelectedGeoPoints = geoPoints;
            StorySettings = settings;
            AutoSelectStoryDuration = true;
            shouldCalculateTitles = true;
            MusicPath = ThemeMusic(settings);
        }

        /// <summary>A saved (or restored) story with its timeline and clustering.</summary>
        protected PlayManager(ISynchronizeInvoke uiContext, string brandedTheme, AnimationTemplateTimeline timeline, SpaceTimeClusteringTree_ExecutionManager clustering, SmartAlbumsManager smartAlbums, string albumName, string musicUrl, StorySettings settings, bool calculateTitles, bool editedStory, bool editedMusic)
        {
            this.uiContext = uiContext;
            this.smartAlbums = smartAlbums;
            this.brandedTheme = brandedTheme;
            this.clustering = clustering;
            Timeline = timeline;
            AlbumName = albumName;
            StorySettings = settings;
            shouldCalculateTitles = calculateTitles;
            EditedStory = editedStory;
            EditedMusic = editedMusic;
            MusicPath = string.IsNullOrEmpty(musicUrl) ? ThemeMusic(settings) : musicUrl;
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<BeforePlayProgressChangedEventArgs> ProgressChanged;

        /// <summary>Not raised: Begin hands its result back to the caller, which passes it on.</summary>
        public event EventHandler<ReadyToPlayEventArgs> ReadyToPlay;

        public TextureLoader_android Loader { get; set; }

        public TemplateFactory_Easy TemplateFactory { get; set; }

        /// <summary>Whether a video already made for this story may be shared again as it is.</summary>
        public bool ReuseVideoFile { get; set; }

        /// <summary>Whether a new story may shorten itself to suit few photos.</summary>
        public bool AutoSelectStoryDuration { get; set; }

        public StorySettings StorySettings { get; private set; }

        /// <summary>The story's timeline; null until Begin has built it.</summary>
        public AnimationTemplateTimeline Timeline { get; private set; }

        public IClusteringTreeExecutionManager Clustering
        {
            get { return clustering; }
        }

        public string MusicPath { get; private set; }

        public float Duration
        {
            get { return StorySettings.Duration; }
        }

        public bool EditedStory { get; private set; }

        public bool EditedMusic { get; private set; }

        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        public List<Tuple<double, double>> SelectedGeoPoints { get; private set; }

        public string[] SelectedPhotos { get; private set; }

        public string AlbumName { get; private set; }

        /// <summary>
        /// Builds what the story still lacks (records, clustering, timeline) on worker threads and
        /// returns it for the player; null when stopped or failed (the error is raised).
        /// </summary>
        public async Task<ReadyToPlayEventArgs> Begin(bool savedStory)
        {
            var run = new CancellationTokenSource();
            CancellationTokenSource previous = Interlocked.Exchange(ref building, run);
            if (previous != null)
            {
                previous.Cancel();
            }
            try
            {
                var reader = new ImageFeaturesAsyncReader_Android(uiContext);
                if (clustering == null || clustering.BaseNode == null)
                {
                    List<GeoTimeRecord> records = clustering != null && clustering.Records != null ? clustering.Records : await Task.Run(() => ReadRecords(SelectedPhotos ?? new string[0]), run.Token);
                    if (AutoSelectStoryDuration && records.Count * TimelineFactory.IdealPhotoDuration + TimelineFactory.IntroDuration <= Durations[0])
                    {
                        StorySettings.Duration = Durations[0];
                        MusicPath = EditedMusic ? MusicPath : ThemeMusic(StorySettings);
                    }
                    bool byTime = StorySettings.ForceChronology;
                    var manager = new SpaceTimeClusteringTree_ExecutionManager(null, reader, records, null, byTime ? ClusteringBy.Time : ClusteringBy.SpaceAndTime, true, byTime);
                    await manager.Execute(run.Token, new PauseTokenSource().Token);
                    manager.OriginalAtLeastOneNodeClusteringBySpace = manager.AtLeastOneNodeClusteringBySpace || (clustering != null && clustering.OriginalAtLeastOneNodeClusteringBySpace);
                    clustering = manager;
                    RaiseOnUI(ProgressChanged, new BeforePlayProgressChangedEventArgs(1f, ProgressCategory.Clustering));
                }
                if (clustering.BaseNode == null)
                {
                    throw new UserFriendlyException(CommonResources.QuavorixStrings.NO_PHOTOS_SELECTED);
                }
                if (Timeline == null)
                {
                    var factory = TemplateFactory ?? new TemplateFactory_Easy(Quavorix.ScreenWidthPx, Quavorix.ScreenWidthPx, 1f);
                    var template = (TextureAnimationTemplate)factory.Create(clustering.BaseNode, clustering.Records, brandedTheme);
                    var progress = new Progress<float>(p => RaiseOnUI(ProgressChanged, new BeforePlayProgressChangedEventArgs(p, ProgressCategory.Timeline)));
                    Timeline = await TimelineFactory.Create(brandedTheme, new TimeAndColorHistogramPhotoSelector(), new DHondtDistribution(), typeof(SingleUser_WeightBasedOnVariability), smartAlbums)
                        .Create(template, StorySettings.UseLocations, TimeSpan.FromSeconds(Duration), clustering.Records, null, reader, progress, run.Token, new PauseTokenSource().Token);
                    if (!StorySettings.ShowMaps)
                    {
                        Timeline = Timeline.ReplaceMaps_By_AlfanumericGeographicReference();
                    }
                    shouldCalculateTitles = true;
                }
                if (run.IsCancellationRequested)
                {
                    return null;
                }
                var ready = new ReadyToPlayEventArgs(Timeline, StorySettings, shouldCalculateTitles);
                shouldCalculateTitles = false;
                return ready;
            }
            catch (Exception ex) when (run.IsCancellationRequested || ex is TimelineCreationAbortedException)
            {
                return null;
            }
            catch (Exception ex)
            {
                string message = ex is UserFriendlyException ? ((UserFriendlyException)ex).FriendlyMsg : ex.Message;
                RaiseOnUI(ErrorOccurred, new ErrorOccurredEventArgs("PlayManager", CommonResources.QuavorixStrings.ERROR_PLAY_VIDEO, message, ex, "Building", true));
                return null;
            }
        }

        /// <summary>
        /// One record per photo (a gallery address, as the picker gives, or a file path), in time
        /// order: the gallery's record when the gallery has read the photo, else one made from the
        /// file (a gallery address's file found in the MediaStore table; time and place from EXIF,
        /// else the file's time). Unknown photos are left out.
        /// </summary>
        static List<GeoTimeRecord> ReadRecords(string[] photos)
        {
            var gallery = new Dictionary<string, GeoTimeRecord>();
            if (Quavorix.ClusterMan != null)
            {
                lock (Quavorix.ClusterMan.AlbumsData)
                {
                    var allPhotos = Quavorix.ClusterMan.AlbumsData.FirstOrDefault(a => a.AlbumPath == AlbumClusterManager_android.ALL_PHOTOS && a.AlbumImgsPerSectionAll != null);
                    foreach (GeoTimeRecord known in allPhotos == null ? new GeoTimeRecord[0] : allPhotos.AlbumImgsPerSectionAll.SelectMany(section => section))
                    {
                        gallery[known.Name] = known;
                        if (known.OriginalName != null)
                        {
                            gallery[known.OriginalName] = known;
                        }
                    }
                }
            }

            var reader = new ImageFeaturesAsyncReader_Android(null);
            var records = new List<GeoTimeRecord>();
            foreach (string path in photos)
            {
                GeoTimeRecord record;
                if (gallery.TryGetValue(path, out record))
                {
                    records.Add(record);
                    continue;
                }
                string file = path.StartsWith("content://") ? GalleryFile(path) : path;
                if (file == null || !File.Exists(file))
                {
                    continue;
                }
                record = new GeoTimeRecord { Name = file, OriginalName = file == path ? null : path };
                try
                {
                    record.Time = reader.GetExifDateTimeTaken(file);
                }
                catch (Exception)
                {
                    record.Time = File.GetLastWriteTime(file);
                }
                try
                {
                    float[] latLong = new float[2];
                    if (new ExifInterface(file).GetLatLong(latLong))
                    {
                        record.Lat = latLong[0];
                        record.Long = latLong[1];
                        record.HasGeography = true;
                    }
                }
                catch (Exception)
                {
                    // Not an image ImageSharp can read: the record has no place.
                }
                records.Add(record);
            }
            return records.OrderBy(r => r.Time).ToList();
        }

        /// <summary>The file of a gallery address ("content://media/external/images/media/42") in the MediaStore images table; null when unknown.</summary>
        static string GalleryFile(string address)
        {
            if (Quavorix.AndroidContext == null)
            {
                return null;
            }
            string[] projection = { Android.Provider.MediaStore.Images.Media.InterfaceConsts.Data };
            string id = address.Substring(address.LastIndexOf('/') + 1);
            using (Android.Database.ICursor cursor = Quavorix.AndroidContext.ContentResolver.Query(Android.Provider.MediaStore.Images.Media.ExternalContentUri, projection, Android.Provider.MediaStore.Images.Media.InterfaceConsts.Id + "=?", new[] { id }, null))
            {
                return cursor != null && cursor.MoveToNext() ? cursor.GetString(0) : null;
            }
        }

        /// <summary>Stops building.</summary>
        public void Stop()
        {
            CancellationTokenSource run = building;
            if (run != null)
            {
                run.Cancel();
            }
        }

        /// <summary>
        /// New settings: the theme's music follows the theme (unless the user chose music); a new
        /// length or new chapter rules rebuild the timeline, except that an edited story given only
        /// a new length keeps its chapters and re-times its photos (new chapter rules drop the edits).
        /// </summary>
        public void SettingsChanged(StorySettings settings)
        {
            StorySettings old = StorySettings;
            StorySettings = settings;
            if (!EditedMusic)
            {
                MusicPath = ThemeMusic(settings);
            }
            bool lengthChanged = old.Duration != settings.Duration;
            bool chaptersChanged = old.UseLocations != settings.UseLocations || old.ShowMaps != settings.ShowMaps || old.ForceChronology != settings.ForceChronology || old.ShowDates != settings.ShowDates;
            if (Timeline == null || (!lengthChanged && !chaptersChanged))
            {
                return;
            }
            if (EditedStory && !chaptersChanged)
            {
                int photos = Math.Max(1, Timeline.GetAllSelectedPhotos().Count);
                Timeline = Timeline.RedefinePhotoDuration((settings.Duration - TimelineFactory.IntroDuration - TimelineFactory.StoryEndAnimationDuration) / photos);
            }
            else
            {
                Timeline = null;
                EditedStory = false;
                if (old.ForceChronology != settings.ForceChronology && clustering != null)
                {
                    clustering.BaseNode = null;
                }
            }
        }

        public void MusicWasChanged(string musicPath)
        {
            MusicPath = musicPath;
            EditedMusic = true;
        }

        /// <summary>The user edited the timeline; its titles are kept, and the records may have changed.</summary>
        public void TimelineWasChanged(AnimationTemplateTimeline timeline, bool datasetChanged, List<GeoTimeRecord> records)
        {
            Timeline = timeline;
            EditedStory = true;
            if (datasetChanged && clustering != null)
            {
                clustering.Records = records;
            }
        }

        /// <summary>The user regrouped the photos; the timeline is built again from the new clustering.</summary>
        public void ClusteringWasChanged(SpaceTimeClusteringTree_ExecutionManager newClustering)
        {
            clustering = newClustering;
            Timeline = null;
            EditedStory = true;
        }

        /// <summary>
        /// Saves the story in StoryDB: as a new story when id is not a saved one's, else over it.
        /// The title is the given one, else the intro's; false when there is nothing to save yet.
        /// </summary>
        public bool SaveStory(int id, byte[] cover, string title)
        {
            if (Timeline == null || clustering == null || cover == null)
            {
                return false;
            }
            StoryDB story = StoryDB.GetStory(id);
            bool isNew = story == null;
            if (isNew)
            {
                story = new StoryDB { Timestamp = DateTime.Now };
            }
            string[] introTitle = Timeline.Count > 0 ? Timeline.GetEntry(0).UpperTitle : null;
            story.Title = title ?? (introTitle != null ? string.Join(" ", introTitle) : AlbumName);
            story.SubTitle = AlbumName;
            story.CoverImage = cover;
            story.Timeline = SerializationTools.SerializeBinarySerializer(Timeline);
            story.Records = SerializationTools.SerializeBinarySerializer(clustering.Records);
            story.AlbumName = AlbumName;
            story.MusicUrl = MusicPath;
            story.GeoTaggedOnly = StorySettings.GeoTaggedOnly;
            story.ForceChronology = StorySettings.ForceChronology;
            story.ShowDates = StorySettings.ShowDates;
            story.ShowMaps = StorySettings.ShowMaps;
            story.UseLocations = StorySettings.UseLocations;
            story.Theme = (int)StorySettings.Theme;
            story.BrandedTheme = StorySettings.BrandedTheme;
            story.Duration = StorySettings.Duration;
            story.Seen = true;
            story.Editted = EditedStory;
            story.EditedMusic = EditedMusic;
            if (isNew)
            {
                StoryDB.InsertStory(story);
            }
            else
            {
                StoryDB.UpdateStory(story);
            }
            return true;
        }

        /// <summary>The overall progress (0..1) of a stage's progress: clustering, then the timeline, then preparing.</summary>
        public float ComputeProgress(float progress, ProgressCategory category)
        {
            switch (category)
            {
                case ProgressCategory.Clustering:
                    return 0.3f * progress;
                case ProgressCategory.Timeline:
                    return 0.3f + 0.2f * progress;
                default:
                    return 0.5f + 0.5f * progress;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>The theme's track for the story's length, or null when the music table has none.</summary>
        static string ThemeMusic(StorySettings settings)
        {
            int row = (int)settings.Theme;
            int column = Array.IndexOf(Durations, settings.Duration);
            if (row >= AppConfig.MusicsURLs.Length || column < 0 || column >= AppConfig.MusicsURLs[row].Length)
            {
                return null;
            }
            return AppConfig.MusicsURLs[row][column];
        }

        void RaiseOnUI<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                uiContext.BeginInvoke(handler, new object[] { this, args });
            }
        }
    }
}
