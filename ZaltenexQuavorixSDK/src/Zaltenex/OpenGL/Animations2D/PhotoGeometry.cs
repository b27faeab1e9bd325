// Plain stand-in for the maker's 2D animation layer (Zaltenex.OpenGL.Animations2D).
namespace Zaltenex.OpenGL.Animations2D
{
    /// <summary>The quad a photo is drawn on.</summary>
    public static class PhotoGeometry
    {
        /// <summary>Two triangles covering the viewport (x, y per vertex).</summary>
        public static readonly float[] Geometry = new float[] { 1, 1, 1, -1, -1, -1, -1, -1, -1, 1, 1, 1 };
    }
}
