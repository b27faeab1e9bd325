// Stand-in for Android.Text.InputTypes.
using System;

namespace Android.Text
{
    /// <summary>Kinds of text input.</summary>
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        TextFlagMultiLine = 131072
    }
}
