using System;
using Zaltenex.Data;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>How a story is built and shown: which photos, in what order, with what theme and length.</summary>
    [Serializable]
    public class StorySettings
    {
        public StorySettings(bool geoTaggedOnly, bool forceChronology, bool showDates, bool showMaps, bool useLocations, ThemeName theme, float duration, string brandedTheme)
        {
            GeoTaggedOnly = geoTaggedOnly;
            ForceChronology = forceChronology;
            ShowDates = showDates;
            ShowMaps = showMaps;
            UseLocations = useLocations;
            Theme = theme;
            Duration = duration;
            BrandedTheme = brandedTheme;
        }

        /// <summary>Only photos with a place.</summary>
        public bool GeoTaggedOnly { get; set; }

        /// <summary>Chapters follow time only, never places.</summary>
        public bool ForceChronology { get; set; }

        public bool ShowDates { get; set; }

        public bool ShowMaps { get; set; }

        /// <summary>Place names are used in titles and chapters.</summary>
        public bool UseLocations { get; set; }

        public ThemeName Theme { get; set; }

        /// <summary>The story's length in seconds.</summary>
        public float Duration { get; set; }

        /// <summary>The branded theme's name; empty for none.</summary>
        public string BrandedTheme { get; set; }

        public StorySettings Clone()
        {
            return (StorySettings)MemberwiseClone();
        }
    }
}
