// Part of the plain video player stand-in.
using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Rendering of a story is about to start.</summary>
    public class BeforeStartRenderingEventArgs : EventArgs
    {
    }
}
