/*
 * Holds a signed-in user's profile as GetUserLoginInfo returns it; DataBaseManager creates its
 * table, which sqlite-net names after the class since there is no Table attribute.
 */
using System;
using SQLite;

namespace Zaltenex.Data
{
    /// <summary>A signed-in user's profile (Source 1 = Facebook), as stored in the SDK's database.</summary>
    public class UserInfoDB
    {
        [PrimaryKey]
        public string UserInfoId { get; set; }
        /// <summary>
        /// Birthday, Timezone, Updated_time and Verified are kept as text, not parsed into dates,
        /// numbers or flags.
        /// </summary>
        public string Birthday { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Link { get; set; }
        public string EMail { get; set; }
        public string Gender { get; set; }
        public string Locale { get; set; }
        public string Timezone { get; set; }
        public string Updated_time { get; set; }
        public string Verified { get; set; }
        public string PictureUrl { get; set; }
        public bool PictureIsSilhouette { get; set; }
        public string AccessToken { get; set; }
        public int Source { get; set; }
        public string Reserved1 { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
