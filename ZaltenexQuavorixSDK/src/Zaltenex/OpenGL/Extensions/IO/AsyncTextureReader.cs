// Plain stand-in for the maker's asynchronous texture reader: it keeps the list of URLs to read;
// nothing is downloaded (there is no network here).
using System.Collections.Generic;
using System.ComponentModel;

namespace Zaltenex.OpenGL.Extensions.IO
{
    /// <summary>Reads textures from URLs in the background (here: keeps the URLs).</summary>
    public class AsyncTextureReader
    {
        readonly List<string> urls = new List<string>();

        public AsyncTextureReader(ISynchronizeInvoke context)
        {
            Context = context;
        }

        /// <summary>The context the reader's events are raised on.</summary>
        public ISynchronizeInvoke Context { get; private set; }

        /// <summary>Whether events are raised on Context.</summary>
        public bool InvokeEventsOnContext { get; set; }

        /// <summary>The URLs added, in order.</summary>
        public string[] ContentUrl
        {
            get { return urls.ToArray(); }
        }

        public void Add(string url)
        {
            urls.Add(url);
        }
    }
}
