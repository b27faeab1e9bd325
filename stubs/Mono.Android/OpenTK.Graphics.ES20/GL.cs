// Stand-in for OpenTK.Graphics.ES20.GL: there is no GPU; the calls only record the state they set,
// which the GL layer and the tests may read.
using System.Drawing;

namespace OpenTK.Graphics.ES20
{
    /// <summary>OpenGL ES 2.0 calls, recorded.</summary>
    public static class GL
    {
        /// <summary>The bound framebuffer (0 is the window's).</summary>
        public static int FramebufferBinding { get; set; }

        /// <summary>The last viewport set: x, y, width, height.</summary>
        public static int[] CurrentViewport { get; private set; } = new int[4];

        public static Color CurrentClearColor { get; private set; }

        /// <summary>How many times GL.Clear was called.</summary>
        public static int ClearCount { get; private set; }

        public static void GetInteger(GetPName pname, out int value)
        {
            switch (pname)
            {
                case GetPName.FramebufferBinding:
                    value = FramebufferBinding;
                    break;
                default:
                    value = 0;
                    break;
            }
        }

        public static void Viewport(int x, int y, int width, int height)
        {
            CurrentViewport = new[] { x, y, width, height };
        }

        public static void ClearColor(Color color)
        {
            CurrentClearColor = color;
        }

        public static void Clear(ClearBufferMask mask)
        {
            ClearCount++;
        }
    }
}
