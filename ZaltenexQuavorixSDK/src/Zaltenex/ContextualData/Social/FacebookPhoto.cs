/*
 * Describes one Facebook photo: its two dates, author, links and image sizes, tagged people with
 * positions, place and liking users; FacebookData holds an array of them.
 */
using System;

namespace Zaltenex.ContextualData.Social
{
    /// <summary>A photo on Facebook with its people, place and likes.</summary>
    public class FacebookPhoto
    {
        public DateTime BackDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public FacebookUser From { get; set; }
        public string Name { get; set; }
        public string Link { get; set; }
        public FacebookImages Images { get; set; }
        public FacebookTag[] Tags { get; set; }
        public FacebookPlace Place { get; set; }
        public FacebookUser[] Likes { get; set; }
    }
}
