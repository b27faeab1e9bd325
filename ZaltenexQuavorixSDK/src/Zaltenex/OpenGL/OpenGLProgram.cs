// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): a shader program is its sources.
namespace Zaltenex.OpenGL
{
    /// <summary>A linked shader program (name and sources; nothing is compiled).</summary>
    public class OpenGLProgram
    {
        public OpenGLProgram(string vertexShader, string fragmentShader, string name)
        {
            VertexShader = vertexShader;
            FragmentShader = fragmentShader;
            Name = name;
        }

        public string Name { get; private set; }

        public string VertexShader { get; private set; }

        public string FragmentShader { get; private set; }
    }
}
