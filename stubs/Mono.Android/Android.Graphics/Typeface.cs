// Stand-in for Android.Graphics.Typeface: a font is just its name and style here.
namespace Android.Graphics
{
    /// <summary>A font face (name and style; no glyphs).</summary>
    public class Typeface : Java.Lang.Object
    {
        Typeface(string name, TypefaceStyle style)
        {
            Name = name;
            Style = style;
        }

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public string Name { get; private set; }

        public TypefaceStyle Style { get; private set; }

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface((family ?? Default).Name, style);
        }

        /// <summary>The font at this asset path (fonts are not read: there is no text rendering).</summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path)
        {
            return new Typeface(path, TypefaceStyle.Normal);
        }
    }
}
