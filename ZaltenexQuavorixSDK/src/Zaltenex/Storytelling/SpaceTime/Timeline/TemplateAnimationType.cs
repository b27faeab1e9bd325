namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>
    /// What a timeline entry shows. The screens name the same roles in several vocabularies, so
    /// the names of one role share one value.
    /// </summary>
    public enum TemplateAnimationType
    {
        /// <summary>A chapter of photos taken in one place.</summary>
        PhotosFromSameLocation = 0,
        UserDefinedMap = PhotosFromSameLocation,

        /// <summary>A chapter of photos from one span of time.</summary>
        PhotosFromTimeframe = 1,
        Auto = PhotosFromTimeframe,

        /// <summary>A map zooming onto the places of a span of time.</summary>
        MapFromTimeframe = 2,
        Week = MapFromTimeframe,
        ZoomMapPointMap = MapFromTimeframe,
        GEO_LOCATION = MapFromTimeframe,

        /// <summary>A still map of one place.</summary>
        MapFromLocation = 3,
        Day = MapFromLocation,
        StaticMap = MapFromLocation,
        PRELOAD_MAP = MapFromLocation,

        /// <summary>The story's title.</summary>
        FromTimeIntro = 4,
        Intro = FromTimeIntro,
        TITLE_AFTER = FromTimeIntro,

        /// <summary>A calendar page for a span of time.</summary>
        CalendarFromTimeframe = 5,
        Hour = CalendarFromTimeframe,
        CUSTOM = CalendarFromTimeframe,

        /// <summary>The name of a place.</summary>
        LocationFromPlace = 6,
        LABEL_BEFORE = LocationFromPlace,

        /// <summary>A caption over one photo.</summary>
        Label = 7,
        PHOTO_LOWER_THIRD = Label,

        /// <summary>The credits.</summary>
        AUTHOR_CREDITS = 8,

        /// <summary>The end of a chapter.</summary>
        ChapterEnds = 9
    }
}
