// Part of the stand-in for Android's resource tables: reads the designers' Resource classes
// (Resource.Layout, Resource.Id...) of the loaded parts by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Android.Content.Res
{
    /// <summary>Maps resource ids to names and back through the parts' Resource classes.</summary>
    internal static class ResourceNames
    {
        static readonly Dictionary<string, Type[]> kinds = new Dictionary<string, Type[]>();

        /// <summary>
        /// The name of the field that holds this id in a Resource.&lt;kind&gt; class, looking in the
        /// preferred assembly first, then in every other one; null when none holds it.
        /// </summary>
        public static string Find(string kind, int id, Assembly preferred)
        {
            Assembly found;
            return Find(kind, id, preferred, out found);
        }

        public static string Find(string kind, int id, Assembly preferred, out Assembly found)
        {
            if (preferred != null)
            {
                string name = FindIn(preferred, kind, id);
                if (name != null)
                {
                    found = preferred;
                    return name;
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly == preferred || assembly.IsDynamic)
                {
                    continue;
                }
                string name = FindIn(assembly, kind, id);
                if (name != null)
                {
                    found = assembly;
                    return name;
                }
            }
            found = null;
            return null;
        }

        /// <summary>The value of Resource.&lt;kind&gt;.&lt;name&gt; in this assembly, or null.</summary>
        public static int? Value(Assembly assembly, string kind, string name)
        {
            foreach (Type type in Kinds(assembly, kind))
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
                if (field != null && field.FieldType == typeof(int))
                {
                    return (int)field.GetValue(null);
                }
            }
            return null;
        }

        static string FindIn(Assembly assembly, string kind, int id)
        {
            foreach (Type type in Kinds(assembly, kind))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType == typeof(int) && (int)field.GetValue(null) == id)
                    {
                        return field.Name;
                    }
                }
            }
            return null;
        }

        static Type[] Kinds(Assembly assembly, string kind)
        {
            string key = assembly.FullName + "/" + kind;
            lock (kinds)
            {
                Type[] known;
                if (kinds.TryGetValue(key, out known))
                {
                    return known;
                }
            }
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            Type[] found = Array.FindAll(types, t => t != null && t.Name == kind && t.DeclaringType != null && t.DeclaringType.Name == "Resource");
            lock (kinds)
            {
                kinds[key] = found;
            }
            return found;
        }
    }
}
