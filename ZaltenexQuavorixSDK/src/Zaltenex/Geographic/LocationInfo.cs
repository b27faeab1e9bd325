namespace Zaltenex.Geographic
{
    /// <summary>What is known of a place.</summary>
    public class LocationInfo
    {
        /// <summary>The place's time zone, an IANA id such as Europe/Lisbon.</summary>
        public string TimeZoneName { get; set; }
    }
}
