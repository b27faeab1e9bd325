// Stand-in for OpenTK.Graphics.ES20.GetPName: only the names asked for.
namespace OpenTK.Graphics.ES20
{
    /// <summary>Names of GL state that GL.GetInteger reads.</summary>
    public enum GetPName
    {
        Viewport = 2978,
        FramebufferBinding = 36006
    }
}
