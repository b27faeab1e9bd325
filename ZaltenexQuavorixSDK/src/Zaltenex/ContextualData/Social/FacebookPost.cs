/*
 * Describes one post of the user's timeline: its date, text fields, tagged and liking users,
 * place, visibility and privacy settings, and images; FacebookData holds an array of them.
 */
using System;

namespace Zaltenex.ContextualData.Social
{
    /// <summary>A post on the user's Facebook timeline.</summary>
    public class FacebookPost
    {
        public DateTime CreatedDate { get; set; }
        public string Name { get; set; }
        public string Story { get; set; }
        /// <summary>The people and pages the story names.</summary>
        public FacebookUser[] StoryTags { get; set; }
        /// <summary>
        /// Type, TimelineVisibiility and Privacy are free strings, not enums, so any value fits.
        /// </summary>
        public string Type { get; set; }
        public string TimelineVisibiility { get; set; }
        public string Message { get; set; }
        public string Link { get; set; }
        public string Privacy { get; set; }
        public FacebookPlace Place { get; set; }
        public FacebookUser[] Likes { get; set; }
        public FacebookImages Images { get; set; }
    }
}
