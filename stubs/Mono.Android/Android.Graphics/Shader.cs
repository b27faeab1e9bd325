// Stand-in for Android.Graphics.Shader: records nothing, draws nothing.
namespace Android.Graphics
{
    /// <summary>Base of the shaders a Paint may use.</summary>
    public class Shader : Java.Lang.Object
    {
        /// <summary>How a shader repeats outside its bitmap.</summary>
        public enum TileMode
        {
            Clamp,
            Repeat,
            Mirror
        }
    }
}
