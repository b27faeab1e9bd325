// Plain stand-in for the maker's OpenGL layer (Zaltenex.OpenGL): there is no GPU here; a texture
// is a bitmap in memory.
using Android.Graphics;

namespace Zaltenex.OpenGL
{
    /// <summary>A texture: an id and the bitmap it holds.</summary>
    public class Texture
    {
        static int lastId;

        public Texture(Bitmap bitmap)
        {
            Id = System.Threading.Interlocked.Increment(ref lastId);
            Bitmap = bitmap;
        }

        public int Id { get; private set; }

        public Bitmap Bitmap { get; private set; }
    }
}
