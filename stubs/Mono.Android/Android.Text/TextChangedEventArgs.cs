// Stand-in for Android.Text.TextChangedEventArgs: what TextView.TextChanged carries.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    /// <summary>The new text and the changed range.</summary>
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; private set; }

        public int Start { get; private set; }

        public int BeforeCount { get; private set; }

        public int AfterCount { get; private set; }
    }
}
