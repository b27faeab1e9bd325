using System;

namespace Zaltenex.Core
{
    /// <summary>A value that was read, or the error met while reading it.</summary>
    public class ContentResult<T>
    {
        public ContentResult(T content, Exception error)
        {
            Content = content;
            Error = error;
        }

        public T Content { get; private set; }

        /// <summary>Null when the read succeeded.</summary>
        public Exception Error { get; private set; }
    }
}
