/*
 * Describes one entry of an entity filter: a numeric key, a display value, an optional SQL
 * condition and group placement. Every constructor chains to the two-argument one, which sets the
 * defaults first, so the longer constructors only override fields. Equality uses Key and Type
 * alone, and the extension's Clone rebuilds each entry through the seven-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class EntityFilter
    {
        /// <summary>
        /// Base defaults: no parent group, GroupId -1 and Type Generic. The chained constructors
        /// rely on these and overwrite only the fields they receive.
        /// </summary>
        public EntityFilter(long entityKey, string value)
        {
            GroupParentId = null;
            GroupId = -1;
            Key = entityKey;
            Value = value;
            Type = EntityType.Generic;
        }

        public EntityFilter(long entityKey, string value, EntityType type) : this(entityKey, value)
        {
            Type = type;
        }

        public EntityFilter(long entityKey, string value, string sqlCondition) : this(entityKey, value)
        {
            SqlCondition = sqlCondition;
        }

        public EntityFilter(long entityKey, string value, string sqlCondition, EntityType type) : this(entityKey, value)
        {
            SqlCondition = sqlCondition;
            Type = type;
        }

        public EntityFilter(long entityKey, string value, string sqlCondition, string additionalValue) : this(entityKey, value)
        {
            SqlCondition = sqlCondition;
            AdditionalValue = additionalValue;
        }

        /// <summary>
        /// Full constructor that Clone uses. It still runs the two-argument constructor first, so
        /// its explicit group values replace the -1 and null defaults.
        /// </summary>
        public EntityFilter(long entityKey, long groupId, long? groupParentId, string value, string sqlCondition, string additionalValue, EntityType type) : this(entityKey, value)
        {
            GroupParentId = groupParentId;
            GroupId = groupId;
            SqlCondition = sqlCondition;
            AdditionalValue = additionalValue;
            Type = type;
        }

        public long Key { get; set; }

        public EntityType Type { get; set; }

        public string Value { get; set; }

        public string AdditionalValue { get; set; }

        public string SqlCondition { get; set; }

        public string Email { get; set; }

        public string GroupName { get; set; }

        public long? GroupParentId { get; set; }

        public long GroupId { get; set; }

        public int TariffModelId { get; set; }

        public bool HasChildrenLoaded { get; set; }

        /// <summary>
        /// Concatenation turns a null part into an empty string, so Value "ABC" with a null
        /// AdditionalValue gives "ABC".
        /// </summary>
        public override string ToString()
        {
            return Value + AdditionalValue;
        }

        /// <summary>
        /// Members are powers of two so they can be combined, for example SkipMirrored |
        /// IncludeDownloadDate gives 3.
        /// </summary>
        [Serializable]
        [Flags]
        public enum FilterOptions
        {
            None = 0,
            SkipMirrored = 1,
            IncludeDownloadDate = 2,
            // A name the police edition's vehicle list (023's VehicleFilter) passes that has no counterpart above: a
            // member of its own (the vehicle loaders read no such flag).
            CurrentCardFilter = 4,
        }


        /// <summary>
        /// Two filters with the same Key but different Type are unequal; Value, group and SQL
        /// condition are ignored.
        /// </summary>
        public override bool Equals(object other)
        {
            EntityFilter ef = other as EntityFilter;
            return (ef != null && this.Key == ef.Key && this.Type == ef.Type);
        }

        /// <summary>
        /// Returns false whenever the first argument is not an EntityFilter, including when both
        /// arguments are null.
        /// </summary>
        public static bool EqualsFunc(object o, object o1)
        {
            var ob = o as EntityFilter;
            if (ob != null)
                return ob.Equals(o1);
            else
                return false;
        }
    }



    public static class EntityFilterExtension
    {
        /// <summary>
        /// Builds a new list of new EntityFilter instances and copies HasChildrenLoaded, GroupName
        /// and TariffModelId after construction, so editing a clone leaves the source entries
        /// unchanged.
        /// </summary>
        public static List<EntityFilter> Clone(this List<EntityFilter> entityFilter)
        {
            var entityFilterClone = new List<EntityFilter>();
            foreach (var e in entityFilter)
            {
                var ee = new EntityFilter(e.Key,e.GroupId,e.GroupParentId,e.Value,e.SqlCondition,e.AdditionalValue,e.Type);
                ee.HasChildrenLoaded = e.HasChildrenLoaded;
                ee.GroupName = e.GroupName;
                ee.TariffModelId = e.TariffModelId;

                entityFilterClone.Add(ee);
            }

            return entityFilterClone;
        }
    }
}
