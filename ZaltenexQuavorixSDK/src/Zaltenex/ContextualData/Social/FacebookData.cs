/*
 * Is what IFacebookDataReader.GetFacebookData returns; it bundles the user's identity and access
 * token with the photos and posts of one date span.
 */
using System;

namespace Zaltenex.ContextualData.Social
{
    /// <summary>A Facebook user's photos and posts between two dates.</summary>
    public class FacebookData
    {
        public string AccessToken { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public FacebookPhoto[] Photos { get; set; }
        public FacebookPost[] Posts { get; set; }
    }
}
