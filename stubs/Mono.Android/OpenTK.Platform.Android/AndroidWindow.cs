// Stand-in for OpenTK.Platform.Android.AndroidWindow: the game view's window; its Surface is set
// while the view's surface exists.
using System;

namespace OpenTK.Platform.Android
{
    /// <summary>The window of an AndroidGameView.</summary>
    public class AndroidWindow : IWindowInfo
    {
        public IntPtr Handle { get; set; }

        /// <summary>The drawing surface; null before it is created and after it is destroyed.</summary>
        public object Surface { get; set; }

        public void Dispose()
        {
            Surface = null;
        }
    }
}
