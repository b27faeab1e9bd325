// Stand-in for Android.Graphics.PorterDuff: only the blend-mode names.
namespace Android.Graphics
{
    /// <summary>Porter-Duff blend modes.</summary>
    public class PorterDuff : Java.Lang.Object
    {
        /// <summary>A blend mode.</summary>
        public enum Mode
        {
            Clear,
            Src,
            SrcOver,
            SrcIn,
            SrcAtop,
            Multiply
        }
    }
}
