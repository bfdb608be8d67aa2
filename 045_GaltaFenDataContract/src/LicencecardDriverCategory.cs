/*
 * A licence-category record carrying name, description, system flag, icon bytes and sort index,
 * with a column-name constant for each property.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class LicencecardDriverCategory
    {
        public const string NameColumn = "name";
        public const string DescriptionColumn = "description";
        public const string IsSystemColumn = "is_system";
        public const string IconColumn = "icon";
        public const string SortIndexColumn = "sort_index";

        /// <summary>
        /// When data-annotation validation runs, Name must be present and at most 50 characters
        /// long.
        /// </summary>
        [DataMember]
        [StringLength(50)]
        [Required]
        public String Name { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public bool IsSystem { get; set; }

        [DataMember]
        public Byte[] Icon { get; set; }

        [DataMember]
        public Int16 SortIndex { get; set; }
    }
}
