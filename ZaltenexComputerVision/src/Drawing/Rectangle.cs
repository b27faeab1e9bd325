namespace Zaltenex.Drawing
{
    /// <summary>
    /// An integer rectangle: its top-left corner and its size, in pixels.
    /// </summary>
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Right { get { return X + Width; } }

        public int Bottom { get { return Y + Height; } }
    }
}
