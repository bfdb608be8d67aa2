/*
 * Converts objects to and from text, bytes or files using two serializers. DataContractSerializer
 * handles the XML forms: a gzip-compressed string built through StringUtils, and a plain file.
 * BinaryFormatter handles byte arrays and DeepClone, which round-trips an object through memory to
 * get a separate copy. Each writer must be paired with its own reader. A string from
 * SerializeCompressObject goes only to DeserializeDecompressObject, and bytes from SerializeObject
 * go only to DeserializeObject.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;

namespace DradeVik.Tplus.Utils
{
    public static class DataContractSerializationUtils
    {
        public static string SerializeCompressObject<T>(T objectToSerialize)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                //  Serialize object and store result in memoryStream
                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
                dataContractSerializer.WriteObject(memoryStream, objectToSerialize);

                //  ROW-documentStream to beginning
                memoryStream.Seek(0, SeekOrigin.Begin);

                //  Get result as string
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    // The serializer writes UTF-8 XML by default, and StreamReader decodes it into
                    // a string that is then compressed.
                    string serializedString = streamReader.ReadToEnd();

                    //  return gzip-compressed serializedString
                    return StringUtils.GZipCompress(serializedString);
                }
            }
        }

        public static void SerializeObjectToFile<T>(T objectToSerialize, string fullPathFile)
        {
            DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));

            // FileMode.Create overwrites an existing file or creates a new one, so earlier content
            // is replaced.
            using (FileStream fileStream = File.Open(fullPathFile, FileMode.Create))
                dataContractSerializer.WriteObject(fileStream, objectToSerialize);
        }

        public static T DeserializeObjectFromFile<T>(string fullPathFile)
        {
            DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
            // FileMode.Open throws FileNotFoundException if the file does not exist.
            using (FileStream fileStream = File.Open(fullPathFile, FileMode.Open))
                return (T)dataContractSerializer.ReadObject(fileStream);
        }
        /// <summary>
        /// BinaryFormatter needs every type in obj's object graph to be marked serializable.
        /// Otherwise Serialize throws SerializationException.
        /// </summary>
        public static T DeepClone<T>(this T obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                // The position must go back to 0 so that Deserialize reads from the first byte
                // written, not from the end.
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }


        public static byte[] SerializeObject(object obj)
        {
            // A null input gives null rather than throwing. Passing that null to DeserializeObject
            // throws from the MemoryStream constructor.
            if (obj == null)
                return null;

            using (var memStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memStream, obj);
                return memStream.ToArray();
            }
        }
        
        public static T DeserializeObject<T>(byte[] serializedObject)
        {
            using (var memStream = new MemoryStream(serializedObject))
            {
                var binaryFormatter = new BinaryFormatter();
                return (T)binaryFormatter.Deserialize(memStream);
            }
        }

        public static T DeserializeDecompressObject<T>(string compressedObjectString)
        {
            //  String in byte-Array transformieren und entpacken
            byte[] decompressedSerializedString = StringUtils.GZipDecompressToBytes(compressedObjectString);

            DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
            // XmlDictionaryReaderQuotas.Max lifts the reader's size and depth limits, so large
            // decompressed XML is not rejected by quota checks.
            XmlDictionaryReader dataReader = XmlDictionaryReader.CreateTextReader(decompressedSerializedString, XmlDictionaryReaderQuotas.Max);
            return (T)dataContractSerializer.ReadObject(dataReader);
        }
    }
}
