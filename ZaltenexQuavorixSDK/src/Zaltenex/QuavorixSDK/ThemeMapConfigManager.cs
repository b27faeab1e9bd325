// Plain stand-in for the maker's per-theme map settings: every theme uses the same tile server,
// which is never reached here (no network).
namespace Zaltenex.QuavorixSDK
{
    /// <summary>The map tile server each theme draws its maps from.</summary>
    public class ThemeMapConfigManager
    {
        public string MapBaseUrl { get; set; } = "https://tile.openstreetmap.org/";

        public string MapExtension { get; set; } = ".png";
    }
}
