/*
 * Names the pixel byte orders the library handles, with internal structs whose field order mirrors
 * each layout: four channels with alpha first or last, or three channels without alpha.
 */
namespace Zaltenex.ComputerVision
{
    /// <summary>
    /// ARGB is 0, so it is the value of an unset ColorFormat.
    /// </summary>
    public enum ColorFormat
    {
        ARGB = 0,
        BGRA = 1,
        RGBA = 2,
        RGB = 3,
        BGR = 4
    }

    internal struct ARGB
    {
        public byte A;
        public byte R;
        public byte G;
        public byte B;
    }

    internal struct RGBA
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;
    }

    internal struct BGRA
    {
        public byte B;
        public byte G;
        public byte R;
        public byte A;
    }

    internal struct RGB
    {
        public byte R;
        public byte G;
        public byte B;
    }

    internal struct BGR
    {
        public byte B;
        public byte G;
        public byte R;
    }
}
