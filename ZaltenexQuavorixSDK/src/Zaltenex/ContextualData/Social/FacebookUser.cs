namespace Zaltenex.ContextualData.Social
{
    /// <summary>A Facebook user or page.</summary>
    public class FacebookUser
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
