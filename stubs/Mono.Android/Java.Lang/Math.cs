// Stand-in for Xamarin.Android's Java.Lang.Math: the members called, over System.Math.
namespace Java.Lang
{
    /// <summary>Java's Math helpers.</summary>
    public static class Math
    {
        public static int Min(int a, int b)
        {
            return System.Math.Min(a, b);
        }
    }
}
