// Stand-in for Android.Graphics.Paint: keeps its settings; text is measured at a fixed width per
// character, since there are no fonts here.
using System;

namespace Android.Graphics
{
    /// <summary>Drawing settings (colour, text size, shader).</summary>
    public class Paint : Java.Lang.Object
    {
        /// <summary>Width of one character, as a share of the text size.</summary>
        const float CharWidth = 0.55f;

        public bool AntiAlias { get; set; }

        public float TextSize { get; set; } = 12f;

        public Color Color { get; set; } = Color.Black;

        public Shader Shader { get; private set; }

        public Shader SetShader(Shader shader)
        {
            Shader = shader;
            return shader;
        }

        public float MeasureText(string text)
        {
            return text == null ? 0 : text.Length * TextSize * CharWidth;
        }

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Left = 0;
            bounds.Top = -(int)Math.Ceiling(TextSize);
            bounds.Right = (int)Math.Ceiling((end - start) * TextSize * CharWidth);
            bounds.Bottom = 0;
        }
    }
}
