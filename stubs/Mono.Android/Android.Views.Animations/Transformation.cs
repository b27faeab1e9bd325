// Stand-in for Android.Views.Animations.Transformation: the alpha an animation step sets.
namespace Android.Views.Animations
{
    /// <summary>What one step of an animation does to a view.</summary>
    public class Transformation : Java.Lang.Object
    {
        public float Alpha { get; set; } = 1f;
    }
}
