namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>
    /// What a timeline entry shows.
    /// </summary>
    public enum TemplateAnimationType
    {
        /// <summary>A chapter of photos taken in one place.</summary>
        PhotosFromSameLocation = 0,

        /// <summary>A chapter of photos from one span of time.</summary>
        PhotosFromTimeframe = 1,

        /// <summary>A map zooming onto the places of a span of time.</summary>
        MapFromTimeframe = 2,

        /// <summary>A still map of one place.</summary>
        MapFromLocation = 3,

        /// <summary>The story's title.</summary>
        FromTimeIntro = 4,

        /// <summary>A calendar page for a span of time.</summary>
        CalendarFromTimeframe = 5,

        /// <summary>The name of a place.</summary>
        LocationFromPlace = 6,

        /// <summary>A caption over one photo.</summary>
        Label = 7,

        /// <summary>The credits.</summary>
        AUTHOR_CREDITS = 8,

        /// <summary>The end of a chapter.</summary>
        ChapterEnds = 9
    }
}
