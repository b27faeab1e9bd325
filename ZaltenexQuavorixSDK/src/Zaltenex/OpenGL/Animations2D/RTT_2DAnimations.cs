// Plain stand-in for the maker's 2D animation layer (Zaltenex.OpenGL.Animations2D): the theme
// programs are only registered by name with the ShaderManager.
namespace Zaltenex.OpenGL.Animations2D
{
    /// <summary>The render-to-texture programs of the 2D theme animations.</summary>
    public static class RTT_2DAnimations
    {
        const string ProgramName = "rtt2DSimple";

        public static bool Initialized { get; private set; }

        public static void InitializePrograms()
        {
            if (ShaderManager.GetProgram(ProgramName) == null)
            {
                ShaderManager.CreateProgram(Shaders.Vextex2D, Shaders.SimpleTextureMappingFrag, ProgramName);
            }
            Initialized = true;
        }

        public static void DestroyPrograms()
        {
            ShaderManager.Remove(ShaderManager.GetProgram(ProgramName));
            Initialized = false;
        }
    }
}
