using System;
using System.Collections.Generic;
using Zaltenex.Geographic;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;

namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>One step of a story (title, map, photo chapter...), linked to the steps before and after it.</summary>
    [Serializable]
    public class TemplateAnimationEntry
    {
        public TemplateAnimationEntry(TemplateAnimationType type, IAnimationTemplate animationTemplate)
        {
            TemplateAnimationType = type;
            AnimationTemplate = animationTemplate;
            Photos = new PhotoInformation[0];
        }

        public TemplateAnimationType TemplateAnimationType { get; set; }

        public IAnimationTemplate AnimationTemplate { get; set; }

        public TemplateAnimationEntry NextEntry { get; set; }

        public TemplateAnimationEntry PreviousEntry { get; set; }

        /// <summary>The photos the entry shows (none for titles and maps).</summary>
        public PhotoInformation[] Photos { get; set; }

        public string[] UpperTitle { get; set; }

        public string[] MiddleTitle { get; set; }

        public string[] LowerTitle { get; set; }

        /// <summary>Whether the user wrote the titles.</summary>
        public bool IsUserTitle { get; set; }

        /// <summary>The text layout the titles are drawn with.</summary>
        public int TextTemplateID { get; set; }

        /// <summary>Seconds on screen (for a photo chapter: per photo).</summary>
        public float Duration { get; set; }

        /// <summary>For a map: the photos' places it points at.</summary>
        public IEnumerable<GeoTimeRecord> POIList { get; set; }

        /// <summary>Free data the title maker leaves on the entry (the FieldNames a map was named by).</summary>
        public object Tag { get; set; }

        /// <summary>Whether the entry is a chapter of photos.</summary>
        public bool IsPhotoChapter
        {
            get { return TemplateAnimationType == TemplateAnimationType.PhotosFromSameLocation || TemplateAnimationType == TemplateAnimationType.PhotosFromTimeframe; }
        }

        /// <summary>Whether the entry is a map.</summary>
        public bool IsMap
        {
            get { return TemplateAnimationType == TemplateAnimationType.MapFromTimeframe || TemplateAnimationType == TemplateAnimationType.MapFromLocation; }
        }
    }
}
