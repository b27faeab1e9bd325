using System;
using SQLite;

namespace Zaltenex.Data
{
    /// <summary>An image downloaded from the web, kept so that it is not downloaded again.</summary>
    [Table("WebImage")]
    public class WebImageDB
    {
        [PrimaryKey]
        public string URL { get; set; }

        /// <summary>The image as JPEG.</summary>
        public byte[] Bitmap { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>When it was stored (UTC).</summary>
        public DateTime Timestamp { get; set; }

        /// <summary>The stored image of this URL; null when there is none.</summary>
        public static WebImageDB GetWebImage(string url)
        {
            return DataBaseManager.Connection.Find<WebImageDB>(url);
        }

        /// <summary>Stores the image, replacing one stored for the same URL.</summary>
        public static void InsertWebImage(WebImageDB image)
        {
            DataBaseManager.Connection.InsertOrReplace(image);
        }
    }
}
