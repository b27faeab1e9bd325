// Stand-in for Android.Content.ActivityFlags.
using System;

namespace Android.Content
{
    /// <summary>How an intent starts its activity.</summary>
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }
}
