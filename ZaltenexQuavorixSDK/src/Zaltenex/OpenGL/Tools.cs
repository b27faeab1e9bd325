// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): drawing records the texture in
// the framebuffer instead of rasterising it.
namespace Zaltenex.OpenGL
{
    /// <summary>Draw helpers.</summary>
    public static class Tools
    {
        /// <summary>Texture coordinates covering the whole texture (u, v per corner).</summary>
        public static float[] GetTextureMapping(Texture texture)
        {
            return new float[] { 1, 0, 1, 1, 0, 1, 0, 0 };
        }

        /// <summary>Draws the texture into the framebuffer's rectangle (recorded only).</summary>
        public static void DrawArrays(Texture texture, OpenGLProgram program, FBO fbo, float[] geometry, float[] mapping, int x, int y, int width, int height, bool blend)
        {
            OpenTK.Graphics.ES20.GL.Viewport(x, y, width, height);
            fbo.LastDrawn = texture;
            fbo.DrawCount++;
        }
    }
}
