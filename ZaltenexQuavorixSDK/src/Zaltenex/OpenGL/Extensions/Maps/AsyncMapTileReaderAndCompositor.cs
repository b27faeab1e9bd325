// Plain stand-in for the maker's map tile reader: it keeps the map URLs but fetches nothing
// (there is no network here), so map entries show no map.
using System.ComponentModel;
using Zaltenex.OpenGL.Extensions.IO;
using Zaltenex.QuavorixSDK.IO;

namespace Zaltenex.OpenGL.Extensions.Maps
{
    /// <summary>Reads map tiles from a tile server and puts them together into a map texture.</summary>
    public class AsyncMapTileReaderAndCompositor : AsyncTextureReader
    {
        public AsyncMapTileReaderAndCompositor(ISynchronizeInvoke context, int width, int height, int zoomLevels, TextureLoader_android loader, string baseUrl)
            : base(context)
        {
        }

        /// <summary>The tiles' file extension (".png").</summary>
        public string TileImageExtension { get; set; }
    }
}
