// Stand-in for Android.Widget.TextView: keeps its text and text style; setting the text applies
// the input filters and raises TextChanged.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>A view showing text.</summary>
    public class TextView : View
    {
        string text = "";
        IInputFilter[] filters = new IInputFilter[0];

        public TextView(Context context)
            : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>The text; setting it applies the filters and raises TextChanged.</summary>
        public string Text
        {
            get { return text; }
            set
            {
                string typed = value ?? "";
                foreach (IInputFilter filter in filters)
                {
                    typed = filter.Filter(typed, "");
                }
                int before = text.Length;
                text = typed;
                // Here the cursor moves to the end of the new text; Android's setText leaves an
                // EditText's cursor at the start.
                SelectionStart = SelectionEnd = text.Length;
                EventHandler<TextChangedEventArgs> handler = TextChanged;
                if (handler != null)
                {
                    handler(this, new TextChangedEventArgs(text, 0, before, text.Length));
                }
            }
        }

        public Color TextColor { get; private set; } = Color.Black;

        public float TextSize { get; set; } = 14f;

        public Typeface Typeface { get; set; }

        public GravityFlags Gravity { get; set; }

        public int LineHeight { get; set; }

        public int Lines { get; private set; }

        public int MaxLines { get; private set; }

        public bool SingleLine { get; private set; }

        public bool CursorVisible { get; private set; } = true;

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public int SelectionStart { get; protected set; }

        public int SelectionEnd { get; protected set; }

        public Paint Paint { get; } = new Paint();

        public void SetText(string text, BufferType type)
        {
            // type is ignored; Android picks the buffer kind by it.
            Text = text;
        }

        public void SetTextColor(Color color)
        {
            TextColor = color;
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            // unit is ignored; Android converts size to pixels, and TextSize reports pixels.
            TextSize = size;
            Paint.TextSize = size;
        }

        public void SetTypeface(Typeface tf)
        {
            Typeface = tf;
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = Typeface.Create(tf, style);
        }

        public void SetLines(int lines)
        {
            // MaxLines stays; Android's setLines also sets the maximum.
            Lines = lines;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

        public void SetSingleLine(bool singleLine)
        {
            SingleLine = singleLine;
        }

        public void SetCursorVisible(bool visible)
        {
            CursorVisible = visible;
        }

        public void SetFilters(IInputFilter[] filters)
        {
            // null gives no filters; Android throws IllegalArgumentException.
            this.filters = filters ?? new IInputFilter[0];
        }

        /// <summary>How SetText keeps its text.</summary>
        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }
    }
}
