using System.IO;
using System.Xml.Serialization;

namespace DradeVik.Tplus.Utils
{
    /// <summary>
    /// Reads and writes one object of type T as an XML file (XmlSerializer).
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        /// <summary>
        /// Reads the object from the file; throws when the file is missing or not readable as T.
        /// </summary>
        public static T Load(string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StreamReader(path))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Writes the object over the file.
        /// </summary>
        public static void Save(T obj, string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StreamWriter(path, false))
            {
                serializer.Serialize(writer, obj);
            }
        }
    }
}
