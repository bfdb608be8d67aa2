/*
 * Saves objects to, and loads them from, a file named after the given path with ".JSON" appended,
 * for test comparisons. Both directions embed .NET type names for every object and use a resolver
 * that includes private members. Serialization skips reference loops, and deserialization replaces
 * collections instead of merging into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Dynamic;
using Newtonsoft.Json.Serialization;
using System.Reflection;
using DradeVik.Tplus.Utils.NewtonsoftJson;
using Newtonsoft.Json.Converters;

namespace DradeVik.Tplus.Utils.NewtonsoftJson
{
    public class NewtonsoftTplus
    {

        /// <summary>
        /// ".JSON" is appended to filePath, so FromJson must be given the same base path; the catch
        /// rethrows unchanged.
        /// </summary>
        public static void ToJson<T>(T item, string filePath)
        {
            JsonSerializer ser = new JsonSerializer();
            // Looping back-references are left out instead of failing, so those links are missing
            // when the file is read back.
            ser.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            // Type names are written for every object so FromJson, which must also use
            // TypeNameHandling.All, can rebuild derived types.
            ser.TypeNameHandling = TypeNameHandling.All;
            ser.Formatting = Formatting.Indented;

            ser.ContractResolver = new UnitTestCompareContractResolver();

            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath + ".JSON"))
                using (JsonWriter jw = new JsonTextWriter(sw))
                {
                    ser.Serialize(jw, item);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static T FromJson<T>(string filePath)
        {

            using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath + ".JSON"))
            {

                JsonSerializerSettings settings = new JsonSerializerSettings()
                {
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    TypeNameHandling = TypeNameHandling.All,
                    ContractResolver = new UnitTestCompareContractResolver(),
                };

                T ret = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(sr.ReadToEnd(), settings);

                return ret;
            }
        }




    }


    /// <summary>
    /// Every member is first made readable, writable and not ignored, overriding ignore markers
    /// applied by the base resolver. Members with JsonUnitTestIgnore are then ignored, and
    /// properties without a setter are made read-only.
    /// </summary>
    class UnitTestCompareContractResolver : IncludePrivateContractResolver
    {
        protected override IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            IList<Newtonsoft.Json.Serialization.JsonProperty> pp = base.CreateProperties(type, memberSerialization);

            foreach (JsonProperty p in pp)
            {
                p.Ignored = false;
                p.Readable = true;
                p.Writable = true;

                if (p.AttributeProvider.GetAttributes(typeof(JsonUnitTestIgnoreAttribute), false)?.Count > 0)
                {
                    p.Ignored = true;
                }

                // The name is looked up as a property on the declaring type; fields give null and
                // stay writable.
                PropertyInfo info = p.DeclaringType.GetProperty(p.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

                if (info != null)
                {
                    if (!info.CanWrite) p.Writable = false;
                }
            };

            return pp;
        }
    }
}
