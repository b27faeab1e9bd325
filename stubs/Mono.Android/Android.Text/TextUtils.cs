// Stand-in for Android.Text.TextUtils: only the ellipsis places.
namespace Android.Text
{
    /// <summary>Text helpers.</summary>
    public static class TextUtils
    {
        /// <summary>Where a too-long text is cut.</summary>
        public sealed class TruncateAt
        {
            public static readonly TruncateAt Start = new TruncateAt();
            public static readonly TruncateAt Middle = new TruncateAt();
            public static readonly TruncateAt End = new TruncateAt();
            public static readonly TruncateAt Marquee = new TruncateAt();
        }
    }
}
