/*
 * Gives a Facebook place's name, city, country and coordinates; photos and posts point to one
 * through Place.
 */
namespace Zaltenex.ContextualData.Social
{
    /// <summary>A place on Facebook.</summary>
    public class FacebookPlace
    {
        public string Name { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
