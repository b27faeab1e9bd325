using System.Globalization;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>The culture the app writes dates in: the phone's.</summary>
    public static class QuavorixCulture
    {
        public static CultureInfo GetCulture()
        {
            return CultureInfo.CurrentCulture;
        }
    }
}
