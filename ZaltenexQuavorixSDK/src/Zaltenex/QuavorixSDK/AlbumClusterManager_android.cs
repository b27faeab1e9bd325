using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;
using Android.Provider;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.Stats;
using Media = Android.Provider.MediaStore.Images.Media;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>
    /// Reads the gallery's photos into albums: album 0 holds all photos, then one album per
    /// folder. Each album's photos are split into day sections in time order, and again with only
    /// the photos that have a place. Reading again changes, and reports, only the albums whose
    /// photos changed. Events are raised on the thread that reads the gallery.
    /// </summary>
    public class AlbumClusterManager_android
    {
        /// <summary>The name of album 0, which holds every photo.</summary>
        public const string ALL_PHOTOS = "ALL_PHOTOS";

        readonly ContentResolver resolver;
        readonly object scanLock = new object();
        Task scan;

        public AlbumClusterManager_android(ContentResolver resolver)
        {
            this.resolver = resolver;
            AlbumsData = new List<AlbumData>();
        }

        /// <summary>The albums read so far; album 0 is ALL_PHOTOS once it is ready. New albums are added at the end.</summary>
        public List<AlbumData> AlbumsData { get; private set; }

        /// <summary>An album's sections are ready (first time or after a new reading).</summary>
        public event EventHandler<ClusterReadyEventArgs> AlbumClusterIsReady;

        /// <summary>An album has gone from the gallery and from AlbumsData.</summary>
        public event EventHandler<AlbumListEventArgs> AlbumRemoved;

        /// <summary>An album already in AlbumsData is being sorted again.</summary>
        public event EventHandler<AlbumListEventArgs> AlbumReclustering;

        public event EventHandler<ProgressChangeEventArgs> ProgressChanged;

        /// <summary>Reads the gallery on a background thread, unless a reading is under way; returns that reading.</summary>
        public Task Start()
        {
            lock (scanLock)
            {
                if (scan == null || scan.IsCompleted)
                {
                    scan = Task.Run(() =>
                    {
                        try
                        {
                            Scan();
                        }
                        catch (Exception e)
                        {
                            Analytics.SendError("AlbumClusterManager", e);
                        }
                    });
                }
                return scan;
            }
        }

        void Scan()
        {
            List<Tuple<GeoTimeRecord, string, string>> photos = ReadGallery();
            List<AlbumData> albums = new List<AlbumData>();
            albums.Add(new AlbumData(ALL_PHOTOS, ALL_PHOTOS, ALL_PHOTOS, null, null));
            foreach (var bucket in photos.GroupBy(p => Path.GetDirectoryName(p.Item1.Name)).OrderBy(g => g.First().Item3, StringComparer.CurrentCultureIgnoreCase))
            {
                albums.Add(new AlbumData(bucket.First().Item2, bucket.First().Item3, bucket.Key, null, null));
            }

            List<AlbumData> known;
            lock (AlbumsData)
            {
                known = AlbumsData.ToList();
            }
            foreach (AlbumData gone in known.Where(k => !albums.Any(a => a.AlbumPath == k.AlbumPath)))
            {
                int index;
                lock (AlbumsData)
                {
                    index = AlbumsData.IndexOf(gone);
                    AlbumsData.RemoveAt(index);
                }
                Raise(AlbumRemoved, new AlbumListEventArgs(Info(gone), index));
            }

            foreach (AlbumData album in albums)
            {
                AlbumInfo info = Info(album);
                List<GeoTimeRecord> records = photos.Where(p => album.AlbumPath == ALL_PHOTOS || Path.GetDirectoryName(p.Item1.Name) == album.AlbumPath).Select(p => p.Item1).ToList();
                int index;
                lock (AlbumsData)
                {
                    index = AlbumsData.FindIndex(a => a.AlbumPath == album.AlbumPath);
                    if (index >= 0 && SamePhotos(AlbumsData[index], records))
                    {
                        continue;
                    }
                }
                if (index >= 0)
                {
                    Raise(AlbumReclustering, new AlbumListEventArgs(info, index));
                }
                AlbumData sorted = new AlbumData(album.BucketId, album.AlbumName, album.AlbumPath, ByDay(records, info), ByDay(records.Where(r => r.HasGeography).ToList(), null));
                lock (AlbumsData)
                {
                    index = AlbumsData.FindIndex(a => a.AlbumPath == album.AlbumPath);
                    if (index >= 0)
                    {
                        AlbumsData[index] = sorted;
                    }
                    else
                    {
                        AlbumsData.Add(sorted);
                    }
                }
                Raise(AlbumClusterIsReady, new ClusterReadyEventArgs(info));
            }
        }

        /// <summary>Every photo of the images table, oldest first, with its bucket id and name.</summary>
        List<Tuple<GeoTimeRecord, string, string>> ReadGallery()
        {
            List<Tuple<GeoTimeRecord, string, string>> photos = new List<Tuple<GeoTimeRecord, string, string>>();
            string[] projection = { Media.InterfaceConsts.Id, Media.InterfaceConsts.Data, Media.InterfaceConsts.DateTaken, Media.InterfaceConsts.Latitude, Media.InterfaceConsts.Longitude, Media.InterfaceConsts.BucketId, Media.InterfaceConsts.BucketDisplayName };
            using (ICursor cursor = resolver.Query(Media.ExternalContentUri, projection, null, null, Media.InterfaceConsts.DateTaken + " ASC"))
            {
                while (cursor.MoveToNext())
                {
                    GeoTimeRecord record = new GeoTimeRecord();
                    record.Name = cursor.GetString(1);
                    record.OriginalName = Media.ExternalContentUri + "/" + cursor.GetLong(0);
                    record.Time = DateTimeOffset.FromUnixTimeMilliseconds(cursor.GetLong(2)).LocalDateTime;
                    record.HasGeography = cursor.GetString(3) != null && cursor.GetString(4) != null;
                    if (record.HasGeography)
                    {
                        record.Lat = cursor.GetDouble(3);
                        record.Long = cursor.GetDouble(4);
                    }
                    photos.Add(Tuple.Create(record, cursor.GetString(5), cursor.GetString(6)));
                }
            }
            return photos;
        }

        /// <summary>The records (already in time order) in one list per day; progress is reported per day when info is given.</summary>
        List<List<GeoTimeRecord>> ByDay(List<GeoTimeRecord> records, AlbumInfo info)
        {
            List<List<GeoTimeRecord>> sections = new List<List<GeoTimeRecord>>();
            for (int i = 0; i < records.Count; i++)
            {
                if (sections.Count == 0 || sections[sections.Count - 1][0].Time.Date != records[i].Time.Date)
                {
                    sections.Add(new List<GeoTimeRecord>());
                    if (info != null)
                    {
                        Raise(ProgressChanged, new ProgressChangeEventArgs(info, (float)i / records.Count));
                    }
                }
                sections[sections.Count - 1].Add(records[i]);
            }
            if (info != null)
            {
                Raise(ProgressChanged, new ProgressChangeEventArgs(info, 1f));
            }
            return sections;
        }

        /// <summary>Whether the album already holds these photos, with these times, in this order.</summary>
        static bool SamePhotos(AlbumData album, List<GeoTimeRecord> records)
        {
            List<GeoTimeRecord> known = album.AlbumImgsPerSectionAll.SelectMany(s => s).ToList();
            return known.Count == records.Count && known.Zip(records, (a, b) => a.Name == b.Name && a.Time == b.Time).All(same => same);
        }

        static AlbumInfo Info(AlbumData album)
        {
            return new AlbumInfo(album.BucketId, album.AlbumName, album.AlbumPath);
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
