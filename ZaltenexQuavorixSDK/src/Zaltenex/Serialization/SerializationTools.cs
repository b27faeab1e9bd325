/*
 * Converts object graphs to byte arrays and back with BinaryFormatter over in-memory streams;
 * bytes from one method are meant for the other.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zaltenex.Serialization
{
    /// <summary>Turns [Serializable] object graphs (cycles included) into bytes and back, with BinaryFormatter.</summary>
    public static class SerializationTools
    {
        public static byte[] SerializeBinarySerializer(object graph)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, graph);
                // ToArray copies the whole buffer whatever the stream's position, so every written
                // byte is returned.
                return stream.ToArray();
            }
        }

        public static object DeSerializeBinarySerializer(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
