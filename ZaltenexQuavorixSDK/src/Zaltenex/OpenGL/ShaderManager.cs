// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): keeps the shader programs by name.
using System.Collections.Generic;

namespace Zaltenex.OpenGL
{
    /// <summary>The shader programs by name, and the active one.</summary>
    public static class ShaderManager
    {
        /// <summary>
        /// Keyed by program name; every read and write in this class takes a lock on this
        /// dictionary.
        /// </summary>
        static readonly Dictionary<string, OpenGLProgram> programs = new Dictionary<string, OpenGLProgram>();

        /// <summary>
        /// Set outside the lock; Remove does not touch it, and only Clear resets it to null.
        /// </summary>
        public static OpenGLProgram Active { get; set; }

        public static int Count
        {
            get
            {
                lock (programs)
                {
                    return programs.Count;
                }
            }
        }

        public static OpenGLProgram GetProgram(string name)
        {
            lock (programs)
            {
                OpenGLProgram program;
                // An unknown name gives null, which RTT_2DAnimations.InitializePrograms uses to
                // decide whether to create its program.
                return programs.TryGetValue(name, out program) ? program : null;
            }
        }

        public static OpenGLProgram CreateProgram(string vertexShader, string fragmentShader, string name)
        {
            var program = new OpenGLProgram(vertexShader, fragmentShader, name);
            lock (programs)
            {
                // The indexer replaces any program already held under the same name instead of
                // throwing.
                programs[name] = program;
            }
            return program;
        }

        public static void Remove(OpenGLProgram program)
        {
            // Null returns early, so Remove(GetProgram(name)) does nothing for a name never
            // registered.
            if (program == null)
            {
                return;
            }
            lock (programs)
            {
                // Removal goes by name, so a newer program created under that name is the one
                // removed.
                programs.Remove(program.Name);
            }
        }

        public static void Clear()
        {
            lock (programs)
            {
                programs.Clear();
            }
            Active = null;
        }
    }
}
