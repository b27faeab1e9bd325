using System;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
    /// <summary>
    /// Arguments of the event raised when the view is ready to render.
    /// </summary>
    public class ReadyToRenderEventArgs : EventArgs
    {
        /// <summary>
        /// This carries no data. The event itself is the signal.
        /// </summary>
        public ReadyToRenderEventArgs ()
        {
        }
    }
}
