// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL).
namespace Zaltenex.OpenGL
{
    /// <summary>How a view draws its texture.</summary>
    public enum DrawFilters
    {
        Normal,
        Grayscale
    }
}
