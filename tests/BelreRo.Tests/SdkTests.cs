/*
 * Exercises SDK code directly, without a phone. It covers the picker's selection rules in
 * single-photo and time-frame modes, the fan-out of analytics events to registered trackers and
 * their filters, story rows in the database, a binary round trip of a linked timeline, and the
 * split of a folder of EXIF-tagged photos into albums with day sections. Several tests touch
 * static state (PickerSelection, Analytics.Trackers, DataBaseManager.DatabasePath), so each one
 * resets or restores what it changes. WritePhoto builds the small tagged JPEGs that the other test
 * classes also use for their galleries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;
using Zaltenex.Data;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.Serialization;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Media = Android.Provider.MediaStore.Images.Media;

namespace BelreRo.Tests
{
    /// <summary>The SDK core: photo selection, analytics fan-out, story storage, serialization, gallery albums.</summary>
    public class SdkTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance, since xUnit creates a new instance for each test. Dispose
        /// removes the folder with everything written inside it.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "sdk-gallery-" + Guid.NewGuid());

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SingleModeTogglesAPhoto()
        {
            // Section sizes: sections 0 and 1 hold four photos each, and section 2 holds two.
            List<int> rows = new List<int> { 4, 4, 2 };
            // PickerSelection is static, so its selection and mode are reset before each use.
            PickerSelection.Clear();
            PickerSelection.SinglePhotoSelectMode = true;

            PickerSelection.ItemClicked(1, 2, rows);
            // The second click is on an earlier photo. The expected first section and index are
            // those of that earlier photo, not of the first click.
            PickerSelection.ItemClicked(0, 3, rows);
            Assert.Equal(CellLayout.SingleSelectInside, PickerSelection.GetCellLayout(1, 2));
            Assert.Equal(Tuple.Create(0, 3), Tuple.Create(PickerSelection.FirstSection, PickerSelection.FirstIndex));

            // In single mode, a click on a photo that is already selected deselects it, leaving
            // only the other one.
            PickerSelection.ItemClicked(1, 2, rows);
            Assert.Equal(CellLayout.Normal, PickerSelection.GetCellLayout(1, 2));
            Assert.Equal(new[] { Tuple.Create(0, 3) }, PickerSelection.SelectedIndexes);
        }

        [Fact]
        public void TimeFrameModeTakesFirstAndLastAndFillsTheRange()
        {
            List<int> rows = new List<int> { 4, 4, 2 };
            PickerSelection.Clear();
            PickerSelection.SinglePhotoSelectMode = false;

            // A later photo is clicked before an earlier one. After the second click the selection
            // is ordered, with the first at section 0 and the last at section 2.
            PickerSelection.ItemClicked(2, 1, rows);
            Assert.True(PickerSelection.HasFirst);
            Assert.False(PickerSelection.HasLast);
            PickerSelection.ItemClicked(0, 2, rows);

            Assert.True(PickerSelection.HasLast);
            Assert.Equal(0, PickerSelection.FirstSection);
            Assert.Equal(2, PickerSelection.LastSection);
            // Worked count: section 0 from index 2 to its end gives two photos, section 1 gives
            // all four, and section 2 gives indexes 0 and 1. That makes eight.
            Assert.Equal(2 + 4 + 2, PickerSelection.SelectedIndexes.Count);
            Assert.Equal(CellLayout.TimeFrameStart, PickerSelection.GetCellLayout(0, 2));
            Assert.Equal(CellLayout.TimeFrame, PickerSelection.GetCellLayout(1, 0));
            Assert.Equal(CellLayout.TimeFrameEnd, PickerSelection.GetCellLayout(2, 1));
            // Index 1 of section 0 lies before the start, so it stays outside the frame.
            Assert.Equal(CellLayout.NotInTimeFrame, PickerSelection.GetCellLayout(0, 1));
        }

        [Fact]
        public void AnalyticsReachesEveryTrackerAndHonoursItsFilters()
        {
            // One tracker has no filters. The other has two: one for the SdkShare category with a
            // null action, and one for SdkApp with the End action.
            RecordingTracker all = new RecordingTracker(null);
            RecordingTracker filtered = new RecordingTracker(new List<ITrackerFilter> { new TrackerFilter("SdkShare", null), new TrackerFilter("SdkApp", "End") });
            // Analytics.Trackers is shared static state. It is changed under a lock on the list
            // itself, and the trackers are removed in finally so later tests don't receive these
            // events.
            lock (Analytics.Trackers)
            {
                Analytics.Trackers.Add(all);
                Analytics.Trackers.Add(filtered);
            }
            try
            {
                Analytics.Send("SdkShare", "CameraRoll");
                Analytics.Send("SdkApp", "Start");
                Analytics.SendError("SdkApp", new InvalidOperationException("boom"));
            }
            finally
            {
                lock (Analytics.Trackers)
                {
                    Analytics.Trackers.Remove(all);
                    Analytics.Trackers.Remove(filtered);
                }
            }

            Assert.Equal(new[] { "SdkShare/CameraRoll", "SdkApp/Start", "SdkApp/Error" }, all.Events);
            // The filtered tracker should get only the SdkShare event. The filter with a null
            // action lets that whole category through, while SdkApp passes only for End, so Start
            // and Error are dropped.
            Assert.Equal(new[] { "SdkShare/CameraRoll" }, filtered.Events);
        }

        [Fact]
        public void AStoryIsSavedReadBackMarkedSeenAndDeleted()
        {
            // A fresh database file for each run. The path is static, so it is set back to null
            // and the file is deleted in finally.
            string database = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid() + ".db3");
            DataBaseManager.DatabasePath = database;
            try
            {
                int id = StoryDB.InsertStory(new StoryDB { Title = "Lisbon", Duration = 30f, Theme = (int)ThemeName.Flip, Timeline = new byte[] { 1, 2, 3 }, Timestamp = DateTime.UtcNow });

                StoryDB story = StoryDB.GetStory(id);
                Assert.Equal("Lisbon", story.Title);
                Assert.Equal(new byte[] { 1, 2, 3 }, story.Timeline);
                Assert.Contains(id, StoryDB.GetStoriesIDs(false));
                // A new story starts unseen, and UpdateStory writes the Seen change back.
                Assert.False(StoryDB.GetStorySeen(id));

                story.Seen = true;
                StoryDB.UpdateStory(story);
                Assert.True(StoryDB.GetStorySeen(id));

                StoryDB.DeleteStory(id);
                Assert.Null(StoryDB.GetStory(id));
            }
            finally
            {
                DataBaseManager.DatabasePath = null;
                File.Delete(database);
            }
        }

        [Fact]
        public void ATimelineRoundTripsWithItsLinkedEntries()
        {
            // The root cluster refers to record 0, the index of the single photo added below. The
            // chapter's node takes root as its parent.
            ClusterNode root = new ClusterNode(new Cluster { ClusterRecordsIndexesFromOriginalData = new[] { 0 } }, null);
            AnimationTemplateTimeline timeline = new AnimationTemplateTimeline();
            timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.FromTimeIntro, new Template { ClusterNode = root }));
            TemplateAnimationEntry chapter = new TemplateAnimationEntry(TemplateAnimationType.PhotosFromTimeframe, new Template { ClusterNode = new ClusterNode(new Cluster(), root) });
            chapter.Photos = new[] { new PhotoInformation(new GeoTimeRecord { Name = "/photos/a.jpg", Time = new DateTime(2024, 5, 1) }, 0) };
            timeline.AddEntry(chapter);

            // Binary serialization keeps object identity inside the graph. That lets the asserts
            // below use Assert.Same to check that the links between entries, and the shared parent
            // node, come back as the same objects.
            AnimationTemplateTimeline copy = (AnimationTemplateTimeline)SerializationTools.DeSerializeBinarySerializer(SerializationTools.SerializeBinarySerializer(timeline));

            Assert.Equal(2, copy.Count);
            Assert.Same(copy.GetEntry(1), copy.GetEntry(0).NextEntry);
            Assert.Same(copy.GetEntry(0), copy.GetEntry(1).PreviousEntry);
            Assert.Same(copy.GetEntry(0).AnimationTemplate.ClusterNode, copy.GetEntry(1).AnimationTemplate.ClusterNode.Parent);
            Assert.Equal(new List<string> { "/photos/a.jpg" }, copy.GetAllSelectedPhotos());
        }

        [Fact]
        public void AFolderOfPhotosBecomesAlbumsWithDaySections()
        {
            // Trip has two photos on one day and a third two days later; Home has one photo on the
            // day between. Only photos 1 and 3 carry GPS.
            WritePhoto(Path.Combine(folder, "Trip", "1.jpg"), "2024:05:01 10:00:00", true);
            WritePhoto(Path.Combine(folder, "Trip", "2.jpg"), "2024:05:01 18:00:00", false);
            WritePhoto(Path.Combine(folder, "Trip", "3.jpg"), "2024:05:03 09:00:00", true);
            WritePhoto(Path.Combine(folder, "Home", "4.jpg"), "2024:05:02 12:00:00", false);
            // Loads the folder's photos as the gallery that the manager then reads.
            Media.LoadPhotoFolder(folder);
            AlbumClusterManager_android manager = new AlbumClusterManager_android(new ContentResolver());
            List<string> ready = new List<string>();
            // Album names are recorded in the order the ready event fires, to compare with the
            // final album order.
            manager.AlbumClusterIsReady += (sender, e) => ready.Add(e.Album.AlbumName);

            Assert.True(manager.Start().Wait(10000));

            Assert.Equal(new[] { AlbumClusterManager_android.ALL_PHOTOS, "Home", "Trip" }, manager.AlbumsData.Select(a => a.AlbumName));
            Assert.Equal(ready, manager.AlbumsData.Select(a => a.AlbumName));
            AlbumData all = manager.AlbumsData[0];
            // All photos has one section per day, in date order: Trip's first two photos, then
            // Home's single photo, then Trip's third.
            Assert.Equal(new[] { 2, 1, 1 }, all.AlbumImgsPerSectionAll.Select(s => s.Count));
            AlbumData trip = manager.AlbumsData[2];
            Assert.Equal(new[] { "1.jpg", "2.jpg" }, trip.AlbumImgsPerSectionAll[0].Select(r => Path.GetFileName(r.Name)));
            // Geo sections keep only photos with GPS, so Trip's geo sections hold just 1 and 3.
            Assert.Equal(new[] { "1.jpg", "3.jpg" }, trip.AlbumImgsPerSectionGeo.SelectMany(s => s).Select(r => Path.GetFileName(r.Name)));
            // WritePhoto writes 38° 42' N and 9° 30' W. That gives 38 + 42/60 = 38.7, and the W
            // reference turns 9 + 30/60 into a longitude of -9.5.
            Assert.Equal(38.7, trip.AlbumImgsPerSectionGeo[0][0].Lat, 3);
            Assert.Equal(-9.5, trip.AlbumImgsPerSectionGeo[0][0].Long, 3);
            // Home's only photo has no GPS, so its geo sections are empty.
            Assert.Empty(manager.AlbumsData[1].AlbumImgsPerSectionGeo);
        }

        [Fact]
        public void ReadingTheGalleryAgainReportsOnlyWhatChanged()
        {
            WritePhoto(Path.Combine(folder, "Trip", "1.jpg"), "2024:05:01 10:00:00", true);
            WritePhoto(Path.Combine(folder, "Home", "2.jpg"), "2024:05:02 12:00:00", false);
            Media.LoadPhotoFolder(folder);
            AlbumClusterManager_android manager = new AlbumClusterManager_android(new ContentResolver());
            Assert.True(manager.Start().Wait(10000));
            List<string> events = new List<string>();
            // Handlers are attached after the first read, so only events from the second read are
            // recorded.
            manager.AlbumClusterIsReady += (sender, e) => events.Add("ready " + e.Album.AlbumName);
            manager.AlbumRemoved += (sender, e) => events.Add("removed " + e.Album.AlbumName + " " + e.Index);

            Directory.Delete(Path.Combine(folder, "Home"), true);
            WritePhoto(Path.Combine(folder, "Beach", "3.jpg"), "2024:05:04 12:00:00", false);
            Media.LoadPhotoFolder(folder);
            Assert.True(manager.Start().Wait(10000));

            // Expected: Home removed at its index 1, All photos rebuilt, and the new Beach album
            // reported. Trip is unchanged and raises no event.
            Assert.Equal(new[] { "removed Home 1", "ready " + AlbumClusterManager_android.ALL_PHOTOS, "ready Beach" }, events);
            // The new album is added after the albums that remain.
            Assert.Equal(new[] { AlbumClusterManager_android.ALL_PHOTOS, "Trip", "Beach" }, manager.AlbumsData.Select(a => a.AlbumName));
        }

        /// <summary>A tiny JPEG with its EXIF date (and GPS), blank or of one colour.</summary>
        internal static void WritePhoto(string path, string taken, bool gps, Rgba32? colour = null, uint latitude = 38)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Image<Rgba32> image = colour == null ? new Image<Rgba32>(8, 8) : new Image<Rgba32>(8, 8, colour.Value))
            {
                ExifProfile exif = new ExifProfile();
                // DateTimeOriginal takes the EXIF text form year:month:day hour:minute:second,
                // which callers pass in as it is.
                exif.SetValue(ExifTag.DateTimeOriginal, taken);
                if (gps)
                {
                    // The latitude argument sets only the degrees, and minutes are always 42. The
                    // written latitude is therefore latitude + 0.7, which is 38.7 by default.
                    exif.SetValue(ExifTag.GPSLatitude, new[] { new Rational(latitude, 1), new Rational(42, 1), new Rational(0, 1) });
                    exif.SetValue(ExifTag.GPSLatitudeRef, "N");
                    exif.SetValue(ExifTag.GPSLongitude, new[] { new Rational(9, 1), new Rational(30, 1), new Rational(0, 1) });
                    // The W reference marks the longitude as west, so it reads back as negative.
                    exif.SetValue(ExifTag.GPSLongitudeRef, "W");
                }
                image.Metadata.ExifProfile = exif;
                image.SaveAsJpeg(path);
            }
        }

        /// <summary>
        /// The attribute is needed because the binary serializer walks each template together with
        /// the entry that holds it.
        /// </summary>
        [Serializable]
        class Template : IAnimationTemplate
        {
            public ClusterNode ClusterNode { get; set; }
        }

        class RecordingTracker : ITracker
        {
            public RecordingTracker(List<ITrackerFilter> filters)
            {
                ToReportFilters = filters;
            }

            public List<string> Events { get; } = new List<string>();

            /// <summary>
            /// Holds the filter list given to the constructor; a null list means no filtering, as
            /// the unfiltered tracker shows.
            /// </summary>
            public List<ITrackerFilter> ToReportFilters { get; private set; }

            public List<ITrackerFilter> UserInteractionFilters
            {
                get { return null; }
            }

            public void Send(string category, string action, Dictionary<string, string> label)
            {
                // Only categories starting with Sdk are kept, so events that other code sends
                // through the shared tracker list don't end up in Events.
                if (category.StartsWith("Sdk"))
                {
                    Events.Add(category + "/" + action);
                }
            }

            public void Send(string category, string action)
            {
                Send(category, action, null);
            }

            public void SendBtnClickError(string btn, Exception error)
            {
            }

            public void SendScreenEvent(string value)
            {
            }

            public void Dispatch()
            {
            }
        }
    }
}
