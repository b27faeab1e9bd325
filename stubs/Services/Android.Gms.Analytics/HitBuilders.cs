// Stand-in for Google Play services' Android.Gms.Analytics.HitBuilders: builds the parameter maps of hits.
using System.Collections.Generic;

namespace Android.Gms.Analytics
{
    /// <summary>Builders of event, screen-view and exception hits.</summary>
    public static class HitBuilders
    {
        /// <summary>An event hit: category, action, optional label.</summary>
        public class EventBuilder
        {
            readonly Dictionary<string, string> hit = new Dictionary<string, string> { { "&t", "event" } };

            public EventBuilder SetCategory(string category)
            {
                hit["&ec"] = category;
                return this;
            }

            public EventBuilder SetAction(string action)
            {
                hit["&ea"] = action;
                return this;
            }

            public EventBuilder SetLabel(string label)
            {
                hit["&el"] = label;
                return this;
            }

            public IDictionary<string, string> Build()
            {
                return new Dictionary<string, string>(hit);
            }
        }

        /// <summary>A screen-view hit for the screen set on the tracker.</summary>
        public class ScreenViewBuilder
        {
            public IDictionary<string, string> Build()
            {
                return new Dictionary<string, string> { { "&t", "screenview" } };
            }
        }

        /// <summary>An exception hit: description and whether it was fatal.</summary>
        public class ExceptionBuilder
        {
            readonly Dictionary<string, string> hit = new Dictionary<string, string> { { "&t", "exception" } };

            public ExceptionBuilder SetDescription(string description)
            {
                hit["&exd"] = description;
                return this;
            }

            public ExceptionBuilder SetFatal(bool fatal)
            {
                hit["&exf"] = fatal ? "1" : "0";
                return this;
            }

            public IDictionary<string, string> Build()
            {
                return new Dictionary<string, string>(hit);
            }
        }
    }
}
