using System;
using SQLite;

namespace Zaltenex.Data
{
    /// <summary>A sponsor's theme: a button, the theme it is based on and when it may be offered.</summary>
    [Table("BrandedTheme")]
    public class BrandedThemeDB
    {
        [PrimaryKey]
        public string ObjectID { get; set; }

        public string Name { get; set; }

        public string ButtonImageUrl { get; set; }

        /// <summary>The theme it is based on, by name ("matik" ... "parallax").</summary>
        public string MainTheme { get; set; }

        /// <summary>UTC.</summary>
        public DateTime StartsAt { get; set; }

        /// <summary>UTC.</summary>
        public DateTime EndsAt { get; set; }

        /// <summary>Place among the theme buttons; negative ones come before the standard themes.</summary>
        public int Order { get; set; }
    }
}
