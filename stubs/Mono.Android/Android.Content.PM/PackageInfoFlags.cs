// Stand-in for Android.Content.PM.PackageInfoFlags.
using System;

namespace Android.Content.PM
{
    /// <summary>What a package query returns.</summary>
    [Flags]
    public enum PackageInfoFlags
    {
        None = 0,
        Activities = 1,
        MatchDefaultOnly = 65536
    }
}
