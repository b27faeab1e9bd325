// Stand-in for Android.Text.InputFilterLengthFilter: limits a text's length.
using System;

namespace Android.Text
{
    /// <summary>Keeps a text at most Max characters long.</summary>
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; private set; }

        public string Filter(string typed, string current)
        {
            int room = Math.Max(0, Max - (current ?? "").Length);
            return typed.Length <= room ? typed : typed.Substring(0, room);
        }
    }
}
