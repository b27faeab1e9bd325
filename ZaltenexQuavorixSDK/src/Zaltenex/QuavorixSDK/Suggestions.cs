using System;
using System.Collections.Generic;
using System.Globalization;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Ready-made titles the user can pick for an entry: its places' names, then ways of writing its dates.</summary>
    public static class Suggestions
    {
        /// <summary>
        /// The towns of the entry's photos (not for a calendar entry), then its date range, the
        /// weekday (one day) or month (one month), and the year; no repeats.
        /// </summary>
        public static List<string> GetSuggestionsForEntry(List<GeoTimeRecord> pois, TemplateAnimationType type, LocationInfoReader_Android locationReader, DateTime min, DateTime max)
        {
            List<string> suggestions = new List<string>();
            if (pois != null && type != TemplateAnimationType.CalendarFromTimeframe)
            {
                foreach (GeoTimeRecord poi in pois)
                {
                    if (poi.PlaceInfo != null && !string.IsNullOrEmpty(poi.PlaceInfo.Locality))
                    {
                        Add(suggestions, poi.PlaceInfo.Locality);
                    }
                }
            }
            CultureInfo culture = QuavorixCulture.GetCulture();
            Add(suggestions, string.Join(" ", TimelineTitleCreation_V1_0.GetCalendarTimeRangeText(min, max, min, max)));
            if (min.Date == max.Date)
            {
                Add(suggestions, min.ToString("dddd", culture));
            }
            if (min.Year == max.Year && min.Month == max.Month)
            {
                Add(suggestions, min.ToString("MMMM yyyy", culture));
            }
            if (min.Year == max.Year)
            {
                Add(suggestions, min.Year.ToString(culture));
            }
            return suggestions;
        }

        static void Add(List<string> suggestions, string text)
        {
            if (!suggestions.Contains(text))
            {
                suggestions.Add(text);
            }
        }
    }
}
