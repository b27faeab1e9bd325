// Stand-in for the Facebook C# SDK's Facebook.JsonObject: a Graph API answer, read as a dictionary.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook
{
    /// <summary>A JSON object of the Graph API; arrays inside it are IList&lt;object&gt;.</summary>
    public class JsonObject : Dictionary<string, object>
    {
        /// <summary>The object as JSON text.</summary>
        public override string ToString()
        {
            return JsonSerializer.Serialize(this);
        }
    }
}
