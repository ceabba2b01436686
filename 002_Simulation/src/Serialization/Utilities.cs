/*
 * Turns objects into files or streams and back, in two steps each way. Writing first serializes
 * into a MemoryStream with XmlSerializer or BinaryFormatter. It then either compresses that data
 * with BZip2 or GZip behind a 4-byte length prefix, or copies it unchanged into the output stream.
 * Reading reverses the order: decompress or copy into a MemoryStream, rewind it, then deserialize,
 * with binary reading going through SavedTypesBinder. Several helpers close the streams they are
 * handed, so callers should not reuse those streams afterwards.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;

namespace Serialization
{
    public static class Utilities
    {
        #region Public Methods

        #region Serialize and Deserialize Objects Public Methods

        /// <summary>
        /// Returns the XML rewound to the start so it can be read straight away.
        /// </summary>
        public static Stream XMLSerializeData<T>(T obj)
        {
            XmlSerializer XML = new XmlSerializer(typeof(T));

            MemoryStream data = new MemoryStream();

            XML.Serialize(data, obj);

            data.Seek(0, SeekOrigin.Begin);

            return data;
        }

        public static T XMLDeSerializer<T>(Stream data)
        {
            XmlSerializer XML = new XmlSerializer(typeof(T));

            XmlReaderSettings settings = new XmlReaderSettings();
            // A null resolver keeps the reader from fetching external resources, such as DTDs,
            // that the document refers to.
            settings.XmlResolver = null;

            T obj = (T)XML.Deserialize(XmlReader.Create(data, settings));

            data.Close();

            return obj;
        }

        /// <summary>
        /// Unlike the XML version, the returned stream is left positioned at its end; every reader
        /// of it in this class seeks to 0 first.
        /// </summary>
        public static MemoryStream BinarySerializeData<T>(T obj)
        {
            BinaryFormatter binF = new BinaryFormatter();

            MemoryStream data = new MemoryStream();

            binF.Serialize(data, obj);
            data.Flush();

            return data;
        }

        public static void BinarySerializeData<T>(T obj, Stream data)
        {
            BinaryFormatter binF = new BinaryFormatter();

            binF.Serialize(data, obj);
        }

        /// <summary>
        /// Rewinds first, so the stream may be passed at any position; it is closed once the object
        /// has been read.
        /// </summary>
        public static T BinaryDeserialize<T>(Stream data)
        {
            data.Seek(0, SeekOrigin.Begin);

            BinaryFormatter binF = new BinaryFormatter();
            binF.Binder = new SavedTypesBinder(typeof(T).Assembly);

            T obj = (T)binF.Deserialize(data);

            data.Close();

            return obj;
        }

        #endregion

        #region Compression And Decompression Public Methods
        /// <summary>
        /// Output layout is a 4-byte little-endian length of the uncompressed data, followed by the
        /// BZip2 body. For 1000 input bytes, the first four bytes hold 1000, which lets
        /// DecompressBZip2 size its buffer.
        /// </summary>
        public static void CompressBZip2(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);

            byte[] inData = new byte[inStream.Length];

            // One Read call fills the buffer; the int cast limits input to int.MaxValue bytes.
            inStream.Read(inData, 0, (int)inStream.Length);

            BinaryWriter bw = new BinaryWriter(outStream);

            bw.Write(inData.Length);

            using (BZip2OutputStream compressedStream = new BZip2OutputStream(outStream))
            {
                compressedStream.Write(inData, 0, inData.Length);
            }

            // Closing the BinaryWriter also closes outStream, so the caller's stream is closed
            // when this returns.
            bw.Close();
        }

        /// <summary>
        /// Same layout as CompressBZip2, but with a GZip body: length prefix, then compressed
        /// bytes.
        /// </summary>
        public static void CompressGZip(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);
            byte[] InData = new byte[inStream.Length];
            inStream.Read(InData, 0, (int)inStream.Length);

            BinaryWriter bw = new BinaryWriter(outStream);

            bw.Write(InData.Length);

            using (GZipOutputStream compressedStream = new GZipOutputStream(outStream))
            {
                compressedStream.Write(InData, 0, InData.Length);
            }

            bw.Close();
        }

        /// <summary>
        /// Reads the length prefix written by CompressBZip2, then writes that many decompressed
        /// bytes into outStream from its beginning. Closing the BinaryReader closes inStream.
        /// </summary>
        public static void DecompressBZip2(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);
            outStream.Seek(0, SeekOrigin.Begin);

            BinaryReader br = new BinaryReader(inStream);

            int dataSize = br.ReadInt32();
            byte[] outData = new byte[dataSize];

            using (BZip2InputStream decompStream = new BZip2InputStream(inStream))
            {
                decompStream.Read(outData, 0, dataSize);

                outStream.Write(outData, 0, dataSize);
            }

            br.Close();
        }

        /// <summary>
        /// GZip counterpart of DecompressBZip2, expecting the prefix written by CompressGZip.
        /// </summary>
        public static void DecompressGZip(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);
            outStream.Seek(0, SeekOrigin.Begin);

            BinaryReader br = new BinaryReader(inStream);

            int dataSize = br.ReadInt32();
            byte[] outData = new byte[dataSize];

            using (GZipInputStream decompStream = new GZipInputStream(inStream))
            {
                decompStream.Read(outData, 0, dataSize);

                outStream.Write(outData, 0, dataSize);
            }

            br.Close();
        }

        /// <summary>
        /// Copies the whole of inData from its start into outStream, then closes outStream.
        /// </summary>
        public static void WriteStreamToFileStream(Stream inData, Stream outStream)
        {
            byte[] temp = new byte[inData.Length];

            inData.Seek(0, SeekOrigin.Begin);
            inData.Read(temp, 0, (int)inData.Length);

            outStream.Write(temp, 0, temp.Length);
            outStream.Close();
        }

        #endregion

        #region File Helpers Methods

        /// <summary>
        /// Creates or truncates the file and writes through the stream overload.
        /// </summary>
        public static void WriteObjectToFile<T>(T obj,
                                                string filePath,
                                                SerializationType serializationMethod,
                                                CompressionType compressionMethod)
            where T : ISerializable
        {
            using (Stream fileStream = File.Open(filePath, FileMode.Create))
            {
                WriteObjectToFile<T>(obj, fileStream, serializationMethod, compressionMethod);
            }
        }

        /// <summary>
        /// Serializes first, then compresses or copies. If serializationMethod matches no case,
        /// serializedData stays Stream.Null, whose length is 0, so an empty payload is written.
        /// </summary>
        public static void WriteObjectToFile<T>(T obj,
                                                Stream fileStream,
                                                SerializationType serializationMethod,
                                                CompressionType compressionMethod)
            where T : ISerializable
        {
            Stream serializedData = Stream.Null;

            switch (serializationMethod)
            {
                case SerializationType.XML:
                    serializedData = XMLSerializeData<T>(obj);
                    break;
                case SerializationType.Binary:
                    serializedData = BinarySerializeData<T>(obj);
                    break;
            }

            switch (compressionMethod)
            {
                case CompressionType.BZip:
                    CompressBZip2(serializedData, fileStream);
                    break;
                case CompressionType.GZip:
                    CompressGZip(serializedData, fileStream);
                    break;
                case CompressionType.None:
                    WriteStreamToFileStream(serializedData, fileStream);
                    break;
            }
        }

        /// <summary>
        /// Returns null when the file does not exist rather than throwing.
        /// </summary>
        public static T ReadObjectFromFile<T>(string filePath,
                                              SerializationType serializationMethod,
                                              CompressionType compressionMethod) where T : class
        {
            if (File.Exists(filePath))
            {
                using (Stream fileStream = File.OpenRead(filePath))
                {
                    return ReadObjectFromStream<T>(fileStream, serializationMethod, compressionMethod);
                }
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Reverses WriteObjectToFile; the same serialization and compression choices used for
        /// writing must be passed here.
        /// </summary>
        public static T ReadObjectFromStream<T>(Stream fileStream,
                                                SerializationType serializationMethod,
                                                CompressionType compressionMethod) where T : class
        {
            MemoryStream decompressedData = new MemoryStream();

            switch(compressionMethod)
            {
                case CompressionType.BZip:
                    DecompressBZip2(fileStream, decompressedData);
                    break;
                case CompressionType.GZip:
                    DecompressGZip(fileStream, decompressedData);
                    break;
                case CompressionType.None:
                    // Uncompressed data is copied by sizing the MemoryStream to the file length
                    // and reading straight into its internal buffer via GetBuffer.
                    decompressedData.SetLength(fileStream.Length);
                    fileStream.Read(decompressedData.GetBuffer(), 0, (int)fileStream.Length);
                    break;
            }

            // Needed because the decompressors leave the MemoryStream positioned after the bytes
            // they wrote.
            decompressedData.Seek(0, SeekOrigin.Begin);

            T obj = null;

            switch (serializationMethod)
            {
                case SerializationType.XML:
                    obj = XMLDeSerializer<T>(decompressedData);
                    break;
                case SerializationType.Binary:
                    obj = BinaryDeserialize<T>(decompressedData);
                    break;
            }

            decompressedData.Flush();
            decompressedData.Close();
            fileStream.Close();

            return obj;
        }

        #endregion
        #endregion

        // Lets a binary file build only the types of the game and of the read type's assembly, and the core library's
        // primitives, strings, enums, decimals, dates and System.Collections.Generic types, alone, in arrays or as generic
        // arguments, so a changed file can't build any other type.
        sealed class SavedTypesBinder : SerializationBinder
        {
            readonly System.Reflection.Assembly _readAssembly;

            public SavedTypesBinder(System.Reflection.Assembly readAssembly)
            {
                _readAssembly = readAssembly;
            }

            /// <summary>
            /// Passing true to GetType makes an unresolvable name throw here instead of returning
            /// null.
            /// </summary>
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                System.Type type = System.Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsSavedType(type))
                    throw new SerializationException(typeName);
                return type;
            }

            /// <summary>
            /// Checks arrays by their element type, then every generic argument, then the type
            /// itself. For List&lt;int&gt;[], the element List&lt;int&gt; has argument int, a core
            /// primitive, and List&lt;&gt; lives in System.Collections.Generic, so it passes.
            /// Dictionary&lt;string, System.Type&gt; fails, because System.Type is a core type that
            /// is neither primitive nor in that namespace.
            /// </summary>
            bool IsSavedType(System.Type type)
            {
                if (type.IsArray)
                    return IsSavedType(type.GetElementType());
                if (type.IsGenericType && !System.Array.TrueForAll(type.GetGenericArguments(), IsSavedType))
                    return false;
                if (type.Assembly == typeof(object).Assembly)
                    return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(System.DateTime)
                        || type.Namespace == "System.Collections.Generic";
                return type.Assembly == _readAssembly || type.Assembly == typeof(Utilities).Assembly;
            }
        }
    }
}
