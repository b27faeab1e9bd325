// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): a framebuffer records the last
// texture drawn into it.
namespace Zaltenex.OpenGL
{
    /// <summary>A framebuffer object: its GL id and what was drawn last.</summary>
    public class FBO
    {
        public FBO(int glId)
        {
            GlId = glId;
        }

        public int GlId { get; private set; }

        /// <summary>The texture drawn last into this framebuffer, or null.</summary>
        public Texture LastDrawn { get; set; }

        /// <summary>How many draws went into this framebuffer.</summary>
        public int DrawCount { get; set; }
    }
}
