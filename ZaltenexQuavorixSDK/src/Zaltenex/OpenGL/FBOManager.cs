// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): keeps the framebuffers in use.
using System.Collections.Generic;

namespace Zaltenex.OpenGL
{
    /// <summary>The framebuffers created and the active one.</summary>
    public static class FBOManager
    {
        static readonly List<FBO> fbos = new List<FBO>();

        public static FBO Active { get; set; }

        public static FBO CreateFBO(int glId)
        {
            var fbo = new FBO(glId);
            lock (fbos)
            {
                fbos.Add(fbo);
            }
            return fbo;
        }

        public static void Remove(FBO fbo)
        {
            lock (fbos)
            {
                fbos.Remove(fbo);
            }
            if (Active == fbo)
            {
                Active = null;
            }
        }
    }
}
