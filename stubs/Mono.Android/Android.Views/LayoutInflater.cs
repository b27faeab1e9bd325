// Stand-in for Android.Views.LayoutInflater: reads a part's layout file, Resources/layout/<Name>.axml,
// embedded in the part's assembly under that logical name. The layout's name is the field of a
// Resource.Layout class that holds the id (the context's assembly first, then the others); each
// element becomes a view (Android's short widget names, or an app view's full type name), and each
// @+id/name gets the value of the same part's Resource.Id.name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    /// <summary>Builds view trees from layout files.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly string[] ShortNamePrefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static int nextId = 0x7f7f0000;

        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>Builds the layout's views; with attachToRoot, adds the tree to root and returns root.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            Assembly assembly;
            string name = ResourceNames.Find("Layout", resource, context.GetType().Assembly, out assembly);
            if (name == null)
            {
                throw new Resources.NotFoundException("No Resource.Layout holds the id " + resource);
            }
            string file = "Resources/layout/" + name + ".axml";
            Stream stream = assembly.GetManifestResourceStream(file);
            if (stream == null)
            {
                throw new Resources.NotFoundException("No layout " + file + " in " + assembly.GetName().Name);
            }
            XElement element;
            using (stream)
            {
                element = XDocument.Load(stream).Root;
            }
            View view = Create(element, root, assembly);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>
        /// Every element becomes a view in this stub, including merge, include, fragment and
        /// requestFocus, which Android's inflater treats as special tags; here they fail in
        /// FindType.
        /// </summary>
        View Create(XElement element, ViewGroup parent, Assembly assembly)
        {
            string name = element.Name.LocalName;
            AttributeSet attrs = new AttributeSet(element);
            View view = null;
            Android.App.Activity activity = context as Android.App.Activity;
            if (activity != null)
            {
                view = activity.OnCreateView(parent, name, context, attrs);
            }
            if (view == null)
            {
                view = Construct(FindType(name), attrs);
            }
            Apply(view, element, parent, assembly);
            ViewGroup group = view as ViewGroup;
            foreach (XElement child in element.Elements())
            {
                if (group == null)
                {
                    throw new InvalidOperationException(name + " cannot hold child views");
                }
                group.AddView(Create(child, group, assembly));
            }
            return view;
        }

        static Type FindType(string name)
        {
            if (name.IndexOf('.') < 0)
            {
                foreach (string prefix in ShortNamePrefixes)
                {
                    Type type = typeof(View).Assembly.GetType(prefix + name);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name, false, true);
                if (type != null && typeof(View).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            throw new InvalidOperationException("No view type " + name);
        }

        View Construct(Type type, IAttributeSet attrs)
        {
            ConstructorInfo withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null)
            {
                return (View)withAttrs.Invoke(new object[] { context, attrs });
            }
            return (View)Activator.CreateInstance(type, context);
        }

        /// <summary>
        /// Only the attributes below are set in this stub, whereas on Android each view reads all
        /// of its own attributes from the attribute set in its constructor.
        /// </summary>
        void Apply(View view, XElement element, ViewGroup parent, Assembly assembly)
        {
            string id = Attr(element, "id");
            if (id != null)
            {
                string idName = id.Substring(id.IndexOf('/') + 1);
                int? value = ResourceNames.Value(assembly, "Id", idName);
                // An id name with no Resource.Id field gets a fresh number, counted up from
                // nextId, in this stub; Android's build gives every @+id a fixed id.
                view.Id = value ?? nextId++;
                view.IdName = idName;
            }
            view.LayoutParameters = LayoutParamsFor(parent, element);
            string visibility = Attr(element, "visibility");
            if (visibility == "invisible")
            {
                view.Visibility = ViewStates.Invisible;
            }
            else if (visibility == "gone")
            {
                view.Visibility = ViewStates.Gone;
            }
            if (Attr(element, "enabled") == "false")
            {
                view.Enabled = false;
            }
            string alpha = Attr(element, "alpha");
            if (alpha != null)
            {
                view.Alpha = float.Parse(alpha, CultureInfo.InvariantCulture);
            }
            string text = Attr(element, "text");
            if (text != null && view is TextView)
            {
                ((TextView)view).Text = text;
            }
            if (Attr(element, "checked") == "true" && view is CompoundButton)
            {
                ((CompoundButton)view).Checked = true;
            }
            if (Attr(element, "orientation") == "vertical" && view is LinearLayout)
            {
                ((LinearLayout)view).Orientation = Orientation.Vertical;
            }
            ProgressBar bar = view as ProgressBar;
            if (bar != null)
            {
                bar.Max = (int)(Size(Attr(element, "max")) ?? bar.Max);
                bar.Progress = (int)(Size(Attr(element, "progress")) ?? 0);
            }
        }

        static ViewGroup.LayoutParams LayoutParamsFor(ViewGroup parent, XElement element)
        {
            int width = (int)(Size(Attr(element, "layout_width")) ?? ViewGroup.LayoutParams.WrapContent);
            int height = (int)(Size(Attr(element, "layout_height")) ?? ViewGroup.LayoutParams.WrapContent);
            ViewGroup.LayoutParams layoutParams = parent == null ? new ViewGroup.MarginLayoutParams(width, height) : parent.CreateLayoutParams(width, height);
            ViewGroup.MarginLayoutParams result = layoutParams as ViewGroup.MarginLayoutParams;
            if (result == null)
            {
                return layoutParams;
            }
            int margin = (int)(Size(Attr(element, "layout_margin")) ?? 0);
            result.SetMargins(
                (int)(Size(Attr(element, "layout_marginLeft")) ?? margin),
                (int)(Size(Attr(element, "layout_marginTop")) ?? margin),
                (int)(Size(Attr(element, "layout_marginRight")) ?? margin),
                (int)(Size(Attr(element, "layout_marginBottom")) ?? margin));
            return result;
        }

        static string Attr(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(AndroidNs + name);
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>A size in pixels: match_parent, wrap_content, or a number in dp, sp or px; null when absent.</summary>
        static float? Size(string value)
        {
            if (value == null)
            {
                return null;
            }
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            if (value == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            float density = Resources.System.DisplayMetrics.Density;
            // Here sp is scaled by Density, unlike Android, which scales sp by ScaledDensity; for
            // example "12sp" with Density 2 gives 24.
            if (value.EndsWith("dp") || value.EndsWith("sp"))
            {
                return float.Parse(value.Substring(0, value.Length - 2), CultureInfo.InvariantCulture) * density;
            }
            if (value.EndsWith("dip"))
            {
                return float.Parse(value.Substring(0, value.Length - 3), CultureInfo.InvariantCulture) * density;
            }
            if (value.EndsWith("px"))
            {
                value = value.Substring(0, value.Length - 2);
            }
            float number;
            // Units that Android accepts but this stub does not handle, such as pt, in or mm, fail
            // to parse here and give null, so the caller's default applies.
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : (float?)null;
        }

        /// <summary>A layout element's attributes, as handed to a view's constructor.</summary>
        sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly List<XAttribute> attributes;

            public AttributeSet(XElement element)
            {
                attributes = new List<XAttribute>(element.Attributes());
            }

            public int AttributeCount
            {
                get { return attributes.Count; }
            }

            public string GetAttributeName(int index)
            {
                return attributes[index].Name.LocalName;
            }

            public string GetAttributeValue(int index)
            {
                return attributes[index].Value;
            }
        }
    }
}
