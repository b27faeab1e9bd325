// Stand-in for Android.Content.Res.ScreenLayout.
using System;

namespace Android.Content.Res
{
    /// <summary>Screen size classes.</summary>
    [Flags]
    public enum ScreenLayout
    {
        SizeUndefined = 0,
        SizeSmall = 1,
        SizeNormal = 2,
        SizeLarge = 3,
        SizeXlarge = 4,
        SizeMask = 15
    }
}
