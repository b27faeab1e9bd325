// Stand-in for Android.Media.ExifInterface: reads a photo's EXIF tags with ImageSharp.
using System;
using System.Globalization;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;

namespace Android.Media
{
    /// <summary>The EXIF tags of a JPEG file (read only).</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagDatetime = "DateTime";
        public const string TagDatetimeOriginal = "DateTimeOriginal";

        readonly ExifProfile profile;

        public ExifInterface(string filename)
        {
            var info = SixLabors.ImageSharp.Image.Identify(filename);
            if (info == null)
            {
                throw new Java.IO.IOException("Not an image: " + filename);
            }
            profile = info.Metadata.ExifProfile;
        }

        /// <summary>The tag's text ("yyyy:MM:dd HH:mm:ss" for dates), or null.</summary>
        public string GetAttribute(string tag)
        {
            if (profile == null)
            {
                return null;
            }
            IExifValue<string> value = null;
            // Only these two date tags are read, so any other tag name gives null even when the
            // file has it, unlike Android, which returns every tag it supports.
            if (tag == TagDatetimeOriginal)
            {
                value = profile.GetValue(ExifTag.DateTimeOriginal);
            }
            else if (tag == TagDatetime)
            {
                value = profile.GetValue(ExifTag.DateTime);
            }
            return value == null ? null : value.Value;
        }

        /// <summary>Fills latitude and longitude (degrees) and says whether the photo has them.</summary>
        public bool GetLatLong(float[] output)
        {
            if (profile == null)
            {
                return false;
            }
            var lat = profile.GetValue(ExifTag.GPSLatitude);
            var latRef = profile.GetValue(ExifTag.GPSLatitudeRef);
            var lon = profile.GetValue(ExifTag.GPSLongitude);
            var lonRef = profile.GetValue(ExifTag.GPSLongitudeRef);
            if (lat == null || lon == null || lat.Value == null || lon.Value == null)
            {
                return false;
            }
            // A missing latitude or longitude reference counts as north or east here, whereas
            // Android returns false unless both references are present.
            output[0] = ToDegrees(lat.Value, latRef == null ? "N" : latRef.Value, "S");
            output[1] = ToDegrees(lon.Value, lonRef == null ? "E" : lonRef.Value, "W");
            return true;
        }

        static float ToDegrees(Rational[] dms, string reference, string negative)
        {
            double degrees = 0;
            double unit = 1;
            foreach (var part in dms)
            {
                degrees += part.ToDouble() / unit;
                unit *= 60;
            }
            return (float)(reference == negative ? -degrees : degrees);
        }
    }
}
