// Stand-in for Android.Widget.Orientation.
namespace Android.Widget
{
    /// <summary>A LinearLayout's direction.</summary>
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }
}
