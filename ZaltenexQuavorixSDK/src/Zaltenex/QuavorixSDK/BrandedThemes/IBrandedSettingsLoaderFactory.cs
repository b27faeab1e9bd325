// Plain stand-in for the maker's branded-theme loader factory contract.
using System.ComponentModel;

namespace Zaltenex.QuavorixSDK.BrandedThemes
{
    /// <summary>Makes a branded settings loader for a rendering context and screen scale.</summary>
    public interface IBrandedSettingsLoaderFactory
    {
        ThemeConfig.IBrandedSettingsLoader Create(ISynchronizeInvoke renderingContext, float scale);
    }
}
