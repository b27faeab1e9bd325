// Plain stand-in for the maker's branded (sponsored) themes: the app sets no loader factory, so
// branded themes stay off.
namespace Zaltenex.QuavorixSDK.BrandedThemes
{
    /// <summary>The branded-theme hook the app configures.</summary>
    public static class BrandedThemes
    {
        /// <summary>Makes the loader of branded settings; null turns branded themes off.</summary>
        public static IBrandedSettingsLoaderFactory BrandedSettingsLoaderFactory { get; set; }
    }
}
