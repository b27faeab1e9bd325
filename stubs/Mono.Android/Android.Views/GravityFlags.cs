// Stand-in for Android.Views.GravityFlags.
using System;

namespace Android.Views
{
    /// <summary>How content is placed inside a view.</summary>
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        Center = 17
    }
}
