// Stand-in for OpenTK.Graphics.ES20.ClearBufferMask.
using System;

namespace OpenTK.Graphics.ES20
{
    /// <summary>Buffers GL.Clear clears.</summary>
    [Flags]
    public enum ClearBufferMask
    {
        DepthBufferBit = 256,
        StencilBufferBit = 1024,
        ColorBufferBit = 16384
    }
}
