// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): the shader sources (never compiled).
namespace Zaltenex.OpenGL
{
    /// <summary>GLSL sources of the 2D programs.</summary>
    public static class Shaders
    {
        public const string Vextex2D = "attribute vec4 position; attribute vec2 uv; varying vec2 vUv; void main() { vUv = uv; gl_Position = position; }";

        public const string SimpleTextureMappingFrag = "precision mediump float; varying vec2 vUv; uniform sampler2D tex; void main() { gl_FragColor = texture2D(tex, vUv); }";

        public const string GrayScaleTextureFrag = "precision mediump float; varying vec2 vUv; uniform sampler2D tex; void main() { vec4 c = texture2D(tex, vUv); float g = dot(c.rgb, vec3(0.299, 0.587, 0.114)); gl_FragColor = vec4(g, g, g, c.a); }";
    }
}
