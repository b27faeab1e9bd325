// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL).
using System;

namespace Zaltenex.OpenGL
{
    /// <summary>The GL context was lost or could not be made.</summary>
    public class OpenGLContextException : Exception
    {
        public OpenGLContextException(string message) : base(message)
        {
        }
    }
}
