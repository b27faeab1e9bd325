// Stand-in for Android.Provider.ThumbnailKind: the sizes MediaStore makes thumbnails in.
namespace Android.Provider
{
    /// <summary>Thumbnail size: mini is 512 x 384, micro 96 x 96.</summary>
    public enum ThumbnailKind
    {
        MiniKind = 1,
        FullScreenKind = 2,
        MicroKind = 3,
    }
}
