using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.Core.Threading;
using Zaltenex.Geographic;
using Zaltenex.OpenGL.Extensions.Maps;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Serialization;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>A story: its entries in playing order, each linked to the one before and after it.</summary>
    [Serializable]
    public class AnimationTemplateTimeline
    {
        readonly List<TemplateAnimationEntry> entries = new List<TemplateAnimationEntry>();

        public int Count
        {
            get { return entries.Count; }
        }

        /// <summary>How many photos the story would best show.</summary>
        public int IdealPhotosSelected { get; set; }

        /// <summary>How many photos the story can show at most.</summary>
        public int MaxPhotosSelected { get; set; }

        public TemplateAnimationEntry GetEntry(int index)
        {
            return entries[index];
        }

        /// <summary>Appends an entry and links it to the last one.</summary>
        public void AddEntry(TemplateAnimationEntry entry)
        {
            TemplateAnimationEntry last = entries.Count > 0 ? entries[entries.Count - 1] : null;
            entry.PreviousEntry = last;
            entry.NextEntry = null;
            if (last != null)
            {
                last.NextEntry = entry;
            }
            entries.Add(entry);
        }

        /// <summary>A copy of the story in which every photo chapter shows each photo for the given seconds.</summary>
        public AnimationTemplateTimeline RedefinePhotoDuration(float photoDuration)
        {
            AnimationTemplateTimeline copy = (AnimationTemplateTimeline)SerializationTools.DeSerializeBinarySerializer(SerializationTools.SerializeBinarySerializer(this));
            foreach (TemplateAnimationEntry entry in copy.entries)
            {
                if (entry.IsPhotoChapter)
                {
                    entry.Duration = photoDuration;
                }
            }
            return copy;
        }

        /// <summary>Sets each chosen photo's time to the one its EXIF data gives, where it gives one.</summary>
        public async Task AddPhotoMetaInformation(ImageFeaturesAsyncReader_Android reader, CancellationToken ct, PauseToken pauseToken)
        {
            foreach (TemplateAnimationEntry entry in entries)
            {
                foreach (PhotoInformation photo in entry.Photos)
                {
                    await pauseToken.WaitWhilePausedAsync();
                    ct.ThrowIfCancellationRequested();
                    try
                    {
                        photo.Record.Time = reader.GetExifDateTimeTaken(photo.Record.Name);
                    }
                    catch (FormatException)
                    {
                        // No EXIF date: the photo keeps the time the gallery gave it.
                    }
                }
            }
        }

        /// <summary>Points each map at the photos of the chapters that follow it, up to the next map.</summary>
        public void UpdatePOIsInMapEntries()
        {
            for (int i = 0; i < entries.Count; i++)
            {
                if (!entries[i].IsMap)
                {
                    continue;
                }
                List<GeoTimeRecord> pois = new List<GeoTimeRecord>();
                for (int j = i + 1; j < entries.Count && !entries[j].IsMap; j++)
                {
                    pois.AddRange(entries[j].Photos.Select(p => p.Record).Where(r => r.HasGeography));
                }
                entries[i].POIList = pois;
            }
        }

        /// <summary>
        /// Removes the photo chapters left with no photos, and the maps left with no chapter
        /// after them; true when something was removed.
        /// </summary>
        public bool RemoveTimelineEmptyEntries()
        {
            int before = entries.Count;
            entries.RemoveAll(e => e.IsPhotoChapter && e.Photos.Length == 0);
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                bool chapterFollows = i + 1 < entries.Count && entries[i + 1].IsPhotoChapter;
                if (entries[i].IsMap && !chapterFollows)
                {
                    entries.RemoveAt(i);
                }
            }
            Relink();
            return entries.Count != before;
        }

        /// <summary>The file names of every photo the story shows, in playing order.</summary>
        public List<string> GetAllSelectedPhotos()
        {
            return entries.SelectMany(e => e.Photos).Select(p => p.Record.Name).ToList();
        }

        /// <summary>Turns every map into the name of its place (for stories shown without maps).</summary>
        public AnimationTemplateTimeline ReplaceMaps_By_AlfanumericGeographicReference()
        {
            foreach (TemplateAnimationEntry entry in entries)
            {
                if (entry.IsMap)
                {
                    entry.TemplateAnimationType = TemplateAnimationType.LocationFromPlace;
                }
            }
            return this;
        }

        /// <summary>
        /// After a new clustering: each photo chapter shows those of its cluster's records that
        /// were shown before, when there are any.
        /// </summary>
        public void TryToKeepPreviousSelected(List<string> previouslySelected, List<GeoTimeRecord> records)
        {
            HashSet<string> selected = new HashSet<string>(previouslySelected);
            foreach (TemplateAnimationEntry entry in entries)
            {
                if (!entry.IsPhotoChapter || entry.AnimationTemplate == null)
                {
                    continue;
                }
                PhotoInformation[] kept = entry.AnimationTemplate.ClusterNode.Cluster.ClusterRecordsIndexesFromOriginalData
                    .Where(i => selected.Contains(records[i].Name))
                    .Select(i => new PhotoInformation(records[i], i))
                    .ToArray();
                if (kept.Length > 0)
                {
                    entry.Photos = kept;
                }
            }
        }

        /// <summary>Adds to the reader, in order, one map address (centre and size) per map that has places.</summary>
        public void AddMapUrls(AsyncMapTileReaderAndCompositor reader, int width, int height)
        {
            foreach (TemplateAnimationEntry entry in entries)
            {
                if (entry.IsMap && entry.POIList != null && entry.POIList.Any())
                {
                    double lat = entry.POIList.Average(r => r.Lat);
                    double lon = entry.POIList.Average(r => r.Long);
                    reader.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.######},{1:0.######}/{2}x{3}", lat, lon, width, height));
                }
            }
        }

        void Relink()
        {
            for (int i = 0; i < entries.Count; i++)
            {
                entries[i].PreviousEntry = i > 0 ? entries[i - 1] : null;
                entries[i].NextEntry = i + 1 < entries.Count ? entries[i + 1] : null;
            }
        }
    }
}
