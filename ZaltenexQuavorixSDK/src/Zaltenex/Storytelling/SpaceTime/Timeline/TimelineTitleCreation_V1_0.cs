// Plain stand-in for the maker's title writer: titles come from dates (the place database is not
// available here, so no place names are found); the intro and calendar pages get their date range,
// each photo chapter its own (and each photo its time of day), and maps the coordinates of their
// places.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Zaltenex.Core;
using Zaltenex.Core.Threading;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.IO;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>Writes the titles of a timeline's entries and photos.</summary>
    public class TimelineTitleCreation_V1_0 : ITimelineTitleCreation
    {
        readonly ISynchronizeInvoke context;
        readonly bool showDates;

        public TimelineTitleCreation_V1_0(ISynchronizeInvoke context, bool useLocations, bool showDates, LocationInfoReader_Android locationReader, ImageFeaturesAsyncReader_Android featuresReader)
        {
            this.context = context;
            this.showDates = showDates;
        }

        /// <summary>Raised (synchronously) by GetPhotoTitle with the title it made.</summary>
        public static event EventHandler<GotPhotoTitleEventArgs> GotPhotoTitle;

        public event EventHandler<ExecutionStateChangedEventArgs> ExecutionStateChanged;

        /// <summary>The timeline being titled.</summary>
        public AnimationTemplateTimeline Timeline { get; private set; }

        /// <summary>
        /// Titles the timeline on a worker thread, then raises ExecutionStateChanged (Completed)
        /// on the context. Titles the user wrote are kept; without showDates chapters get none.
        /// </summary>
        public void Start(AnimationTemplateTimeline timeline)
        {
            Timeline = timeline;
            Task.Run(() =>
            {
                WriteTitles(timeline);
                var handler = ExecutionStateChanged;
                var args = new ExecutionStateChangedEventArgs(AsyncExecutionState.Completed);
                if (handler != null)
                {
                    if (context == null)
                    {
                        handler(this, args);
                    }
                    else
                    {
                        context.BeginInvoke(handler, new object[] { this, args });
                    }
                }
            });
        }

        /// <summary>Writes the titles now, on the calling thread.</summary>
        internal void WriteTitles(AnimationTemplateTimeline timeline)
        {
            for (int i = 0; i < timeline.Count; i++)
            {
                TemplateAnimationEntry entry = timeline.GetEntry(i);
                if (entry.IsUserTitle || entry.AnimationTemplate == null)
                {
                    continue;
                }
                var cluster = entry.AnimationTemplate.ClusterNode.Cluster;
                if (entry.TemplateAnimationType == TemplateAnimationType.FromTimeIntro || entry.TemplateAnimationType == TemplateAnimationType.CalendarFromTimeframe)
                {
                    entry.UpperTitle = GetCalendarTimeRangeText(cluster.MinDate, cluster.MaxDate, cluster.MinDate, cluster.MaxDate);
                }
                else if ((entry.IsMap || entry.TemplateAnimationType == TemplateAnimationType.LocationFromPlace) && entry.POIList != null && entry.POIList.Any())
                {
                    // No place names here: the place is written as its mean latitude and longitude.
                    entry.MiddleTitle = new[] { string.Format(CultureInfo.InvariantCulture, "{0:0.00}, {1:0.00}", entry.POIList.Average(r => r.Lat), entry.POIList.Average(r => r.Long)) };
                }
                else if (entry.IsPhotoChapter && showDates && entry.Photos.Length > 0)
                {
                    PhotoInformation first, last;
                    GetFirstAndLastSelectedPhotos(entry, out first, out last);
                    entry.UpperTitle = GetCalendarTimeRangeText(cluster.MinDate, cluster.MaxDate, first.Record.Time, last.Record.Time);
                    // As the photo editor titles a photo: on the scale of the whole story's span.
                    var root = entry.AnimationTemplate.ClusterNode;
                    while (root.Parent != null)
                    {
                        root = root.Parent;
                    }
                    TimeScale scale = GetTimeScale(root.Cluster.MaxDate - root.Cluster.MinDate);
                    bool showTime = ShowTimeInPhotoSlideShow(entry);
                    foreach (PhotoInformation photo in entry.Photos.Where(p => !p.IsUserTitle))
                    {
                        photo.MiddleTitle = new[] { PhotoTitle(photo, scale, showTime) };
                    }
                }
            }
        }

        /// <summary>The scale a span of time is written in.</summary>
        public static TimeScale GetTimeScale(TimeSpan span)
        {
            if (span < TimeSpan.FromDays(1))
            {
                return TimeScale.ShortTime;
            }
            if (span < TimeSpan.FromDays(7))
            {
                return TimeScale.Day;
            }
            if (span < TimeSpan.FromDays(31))
            {
                return TimeScale.Week;
            }
            return span < TimeSpan.FromDays(365) ? TimeScale.Month : TimeScale.Year;
        }

        /// <summary>Whether photos of this entry show their time: when its chapter lies within one day.</summary>
        public static bool ShowTimeInPhotoSlideShow(TemplateAnimationEntry entry)
        {
            var cluster = entry.AnimationTemplate.ClusterNode.Cluster;
            return cluster.MinDate.Date == cluster.MaxDate.Date;
        }

        /// <summary>The nearest map before the entry, or null.</summary>
        public static TemplateAnimationEntry GetPreviousMapInTimeline(TemplateAnimationEntry entry)
        {
            for (var previous = entry.PreviousEntry; previous != null; previous = previous.PreviousEntry)
            {
                if (previous.IsMap)
                {
                    return previous;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes a photo's title (its time of day when showTime and the scale is short, else its
        /// date) and raises GotPhotoTitle with it.
        /// </summary>
        public static void GetPhotoTitle(PhotoInformation photoInfo, bool useLocations, LocationInfoReader_Android locationReader, ImageFeaturesAsyncReader_Android featuresReader, TimeScale timeScale, bool showTime, FieldNames mapLevel)
        {
            string title = PhotoTitle(photoInfo, timeScale, showTime);
            var handler = GotPhotoTitle;
            if (handler != null)
            {
                handler(null, new GotPhotoTitleEventArgs(photoInfo, title));
            }
        }

        static string PhotoTitle(PhotoInformation photoInfo, TimeScale timeScale, bool showTime)
        {
            CultureInfo culture = QuavorixCulture.GetCulture();
            DateTime time = photoInfo.Record.Time;
            return showTime && timeScale == TimeScale.ShortTime ? time.ToString("t", culture) : time.ToString("MMM d", culture).ToUpper(culture);
        }

        /// <summary>The entry's earliest and latest photos (by time).</summary>
        public static void GetFirstAndLastSelectedPhotos(TemplateAnimationEntry entry, out PhotoInformation first, out PhotoInformation last)
        {
            var photos = entry.Photos.OrderBy(p => p.Record.Time).ToList();
            first = photos.FirstOrDefault();
            last = photos.LastOrDefault();
        }

        /// <summary>
        /// The dates from the first to the last photo, as words to join with spaces ("MAR", "3",
        /// "-", "5", "2015"). Within one day of the cluster the hours are added ("10:00", "-",
        /// "14:00").
        /// </summary>
        public static string[] GetCalendarTimeRangeText(DateTime clusterMin, DateTime clusterMax, DateTime first, DateTime last)
        {
            CultureInfo culture = QuavorixCulture.GetCulture();
            Func<DateTime, string> month = d => d.ToString("MMM", culture).ToUpper(culture).TrimEnd('.');
            string year = last.Year.ToString(culture);
            if (first.Date == last.Date)
            {
                if (clusterMin.Date == clusterMax.Date && first != last)
                {
                    return new[] { month(first), first.Day.ToString(culture), year, first.ToString("t", culture), "-", last.ToString("t", culture) };
                }
                return new[] { month(first), first.Day.ToString(culture), year };
            }
            if (first.Year != last.Year)
            {
                return new[] { month(first), first.Day.ToString(culture), first.Year.ToString(culture), "-", month(last), last.Day.ToString(culture), year };
            }
            if (first.Month != last.Month)
            {
                return new[] { month(first), first.Day.ToString(culture), "-", month(last), last.Day.ToString(culture), year };
            }
            return new[] { month(first), first.Day.ToString(culture), "-", last.Day.ToString(culture), year };
        }

        /// <summary>
        /// The name the places share; no place names are known here, so it is empty and the field
        /// is NoNames.
        /// </summary>
        public static string GetLocationCommonName(int maxDistance, ContentResult<LocationInfo>[] locations, ref FieldNames fieldNames)
        {
            fieldNames = FieldNames.NoNames;
            return string.Empty;
        }
    }
}
