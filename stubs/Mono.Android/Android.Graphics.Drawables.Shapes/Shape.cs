// Stand-in for Android.Graphics.Drawables.Shapes.Shape: present so that the namespace exists (the
// SDK screens import it); nothing draws shapes.
namespace Android.Graphics.Drawables.Shapes
{
    /// <summary>Base of the drawable shapes.</summary>
    public abstract class Shape : Java.Lang.Object
    {
    }
}
