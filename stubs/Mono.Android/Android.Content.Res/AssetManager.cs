// Stand-in for Android.Content.Res.AssetManager: assets are the files a part ships under Assets/,
// embedded in its assembly with the logical name "Assets/<path>".
using System;
using System.IO;
using System.Reflection;

namespace Android.Content.Res
{
    /// <summary>Reads the app's assets.</summary>
    public class AssetManager : Java.Lang.Object
    {
        /// <summary>The app's one asset manager.</summary>
        public static AssetManager Instance { get; } = new AssetManager();

        /// <summary>The asset at this path (for example "Fonts/Roboto-Medium.ttf"); FileNotFoundException if none.</summary>
        public Stream Open(string fileName)
        {
            string name = "Assets/" + fileName.TrimStart('/');
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                Stream stream = assembly.GetManifestResourceStream(name);
                if (stream != null)
                {
                    return stream;
                }
            }
            throw new FileNotFoundException("No asset " + fileName, fileName);
        }
    }
}
