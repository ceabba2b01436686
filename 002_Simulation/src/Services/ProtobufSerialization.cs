/*
 * Wraps protobuf-net's Serializer to turn an object into a byte array and a byte array back into a
 * T, each through a MemoryStream disposed on return.
 */
using System.IO;
using ProtoBuf;
namespace Services
{
    public static class ProtobufSerialization
    {
        public static byte[] Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] dataStream)
        {
            using (var stream = new MemoryStream(dataStream))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }
    }
}
