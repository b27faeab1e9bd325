// Plain stand-in for the maker's branded-theme settings loader contract: no sponsored theme is
// ever found here.
namespace Zaltenex.ThemeConfig
{
    /// <summary>Loads the look and music of a sponsored (branded) theme.</summary>
    public interface IBrandedSettingsLoader
    {
    }
}
