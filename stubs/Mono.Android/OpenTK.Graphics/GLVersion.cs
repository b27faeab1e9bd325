// Stand-in for OpenTK.Graphics.GLVersion.
namespace OpenTK.Graphics
{
    /// <summary>OpenGL ES versions a context may use.</summary>
    public enum GLVersion
    {
        ES1 = 1,
        ES2 = 2,
        ES3 = 3
    }
}
