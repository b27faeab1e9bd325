// Plain stand-in for the maker's branded-theme lookup (a web service asked with the operator,
// country, dates and places): there is no service here, so no branded theme is ever found.
using System;
using System.Collections.Generic;
using Zaltenex.Data;

namespace Zaltenex.QuavorixSDK.BrandedThemes
{
    /// <summary>Finds the sponsored themes on offer for a story.</summary>
    public class BrandedThemeBtnsManager
    {
        /// <summary>The branded themes last known to fit the story; none here.</summary>
        public List<BrandedThemeDB> GetLastKnownBrandedThemes(string currentBrandedTheme, string platform, string simOperator, string simCountryIso, DateTime from, DateTime to, List<Tuple<double, double>> geoPoints)
        {
            return new List<BrandedThemeDB>();
        }
    }
}
