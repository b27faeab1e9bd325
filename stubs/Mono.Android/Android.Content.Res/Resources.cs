// Stand-in for Android.Content.Res.Resources: the screen's configuration and metrics; drawables
// have no art here, and strings come from the parts' string tables.
using System;
using System.Reflection;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    /// <summary>The app's resources as seen by the stand-in phone.</summary>
    public class Resources : Java.Lang.Object
    {
        /// <summary>The one set of resources (one screen, one configuration).</summary>
        public static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>A drawable without art.</summary>
        public Drawable GetDrawable(int id)
        {
            return new Drawable();
        }

        /// <summary>
        /// The string whose name the designers' Resource.String gives this id, read from
        /// CommonResources.QuavorixStrings when it has one of that name; else the name itself.
        /// </summary>
        public string GetString(int id)
        {
            string name = ResourceNames.Find("String", id, null);
            if (name == null)
            {
                return null;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type strings = assembly.GetType("CommonResources.QuavorixStrings");
                PropertyInfo property = strings == null ? null : strings.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
                if (property != null)
                {
                    return property.GetValue(null) as string ?? name;
                }
            }
            return name;
        }

        /// <summary>Thrown when a resource id names nothing.</summary>
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message)
                : base(message)
            {
            }
        }
    }
}
