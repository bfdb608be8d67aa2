/*
 * Newtonsoft.Json contract resolver that serializes every instance property, public or not, plus
 * every instance field declared anywhere in the type's base chain. Each member is turned into a
 * JsonProperty by the default CreateProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Serialization;
using System.Reflection;
using System.Xml.Serialization;
using System.Collections;

namespace DradeVik.Tplus.Utils.NewtonsoftJson
{
    /// <summary>
    /// see: http://stackoverflow.com/questions/14509177/how-to-include-non-public-members-fields-with-newtonsoft-json-net
    /// 
    /// http://stackoverflow.com/questions/4924692/default-c-sharp-json-serializers-etc-dont-respect-private-setters
    /// </summary>
    class IncludePrivateContractResolver : DefaultContractResolver
    {
        protected override IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
        {

            // memberSerialization is passed through unchanged, so attribute handling inside
            // CreateProperty still applies to each member.
            var p = type.GetProperties(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(po => cc(po, memberSerialization))
                .Union(GetAllFields(type)
                .Select(fi => cc(fi, memberSerialization))).ToList();

            return p;
        }

        /// <summary>
        /// DeclaredOnly is used at each level while walking BaseType up to object, so private
        /// fields of base classes are returned, which a single GetFields call on the derived type
        /// would not give.
        /// </summary>
        private static IEnumerable<FieldInfo> GetAllFields(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>
        /// Lets the LINQ selectors above reach the protected base CreateProperty for both
        /// PropertyInfo and FieldInfo members.
        /// </summary>
        JsonProperty cc(MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            return base.CreateProperty(member, memberSerialization);
        }
    }
}
