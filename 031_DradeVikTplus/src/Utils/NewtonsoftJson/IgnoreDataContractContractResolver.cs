/*
 * Lets Newtonsoft.Json serialise [DataContract] types by their public members instead of only
 * their [DataMember] members. Newtonsoft picks OptIn for such types, and the resolver turns that
 * back into OptOut. Both CreateProperties and CreateObjectContract apply the same mapping, so the
 * property list and the contract's recorded mode agree. Types that also carry JsonObjectAttribute
 * keep their setting, and TypeExtensions supplies the base-type walk the check needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DradeVik.Tplus.Utils.NewtonsoftJson
{
    /// <summary>
    /// Contract resolver that serializes data contract objects with Newtonsoft.Json as if they had no data contract attribute.
    /// </summary>
    internal class IgnoreDataContractContractResolver : DefaultContractResolver
    {
        internal static MemberSerialization RemoveDataContractAttributeMemberSerialization(System.Type type, MemberSerialization memberSerialization)
        {
            // Only OptIn is changed; OptOut and Fields pass through, as does OptIn on a type with
            // no DataContractAttribute anywhere in its hierarchy.
            if (memberSerialization == MemberSerialization.OptIn)
            {
                //apparently GetCustomAttribute on type (System.RuntimeType) will result in an infinite loop
                //if the type is Nullable<X>.
                type = Nullable.GetUnderlyingType(type) ?? type;
                // find the first data contract attribute on the class (including all inherited classes, apparently DataContractAttribute
                // is not inherited hence the BaseTypesAndSelf extension):
                var dataContractAttribute = type.BaseTypesAndSelf().Select(t => t.GetCustomAttribute<DataContractAttribute>()).FirstOrDefault(a => a != null);
                // if a data contract attribute was found *and* the newtonsoft attribute was *not* found, change the
                // member serialization from OptIn to OptOut:
                var newtonsoftJsonAttribute = type.GetCustomAttribute<JsonObjectAttribute>();
                if (dataContractAttribute != null && newtonsoftJsonAttribute == null)
                {
                    memberSerialization = MemberSerialization.OptOut;
                }
            }

            return memberSerialization;
        }

        protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
        {
            // base.CreateProperties selects members by the mode passed in, so this is where the
            // [DataMember]-only selection is lifted.
            return base.CreateProperties(type, RemoveDataContractAttributeMemberSerialization(type, memberSerialization));
        }

        protected override JsonObjectContract CreateObjectContract(System.Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            contract.MemberSerialization = RemoveDataContractAttributeMemberSerialization(objectType, contract.MemberSerialization);
            return contract;
        }
    }

    public static class TypeExtensions
    {
        /// <summary>
        /// Enumerates the type and its inheritance tree up to the top.
        /// </summary>
        /// <param name="type">The type object to list its BaseTypes, if any</param>
        /// <returns>The BaseTypes in the above order, as IEnumerable of Type
        /// </returns>
        public static IEnumerable<System.Type> BaseTypesAndSelf(this System.Type type)
        {
            // Lazily yields the type itself and then each base type up to object, whose BaseType
            // is null; interfaces are not included, so an interface type yields only itself.
            while (type != null)
            {
                yield return type;
                type = type.BaseType;
            }
        }
    }
}
