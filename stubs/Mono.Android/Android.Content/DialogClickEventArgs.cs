// Stand-in for Android.Content.DialogClickEventArgs.
using System;

namespace Android.Content
{
    /// <summary>Which dialog button was pressed.</summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}
