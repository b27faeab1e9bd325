// Stand-in for Android.Util.Log: writes to standard error.
using System;

namespace Android.Util
{
    /// <summary>The Android log.</summary>
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        static int Write(string level, string tag, string msg)
        {
            Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            return 0;
        }
    }
}
