namespace Zaltenex.Data
{
    /// <summary>The story themes, numbered in the order of the music table's first rows.</summary>
    public enum ThemeName
    {
        Matik = 0,
        Blurd = 1,
        Blunote = 2,
        Noir = 3,
        Flip = 4,
        Parallax = 5
    }
}
