namespace Zaltenex.ContextualData.Social
{
    /// <summary>A person tagged in a photo, at a position in percent of its width and height.</summary>
    public class FacebookTag
    {
        public FacebookUser User { get; set; }
        public double XPos { get; set; }
        public double YPos { get; set; }
    }
}
