namespace Zaltenex.ContextualData.Social
{
    /// <summary>A thumbnail and a full-size link of a Facebook picture.</summary>
    public class FacebookImages
    {
        public string ThumbnailLink { get; set; }
        public int ThumbnailWidth { get; set; }
        public int ThumbnailHeight { get; set; }
        public string PhotoLink { get; set; }
        public int PhotoWidth { get; set; }
        public int PhotoHeight { get; set; }
    }
}
