// Stand-in for Android.Util.TypedValue: unit conversion.
namespace Android.Util
{
    /// <summary>Converts dimensions to pixels.</summary>
    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip:
                    return value * metrics.Density;
                case ComplexUnitType.Sp:
                    return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt:
                    return value * metrics.DensityDpi / 72f;
                default:
                    return value;
            }
        }
    }
}
