using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Rows are keyed by the pair of GroupId and CompanyCardNumber, so the same card can be linked
    /// to several groups.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GroupCompanyCard
    {
        #region Constants

        /// <summary>
        /// The database column for GroupId is named ix_group, not group_id.
        /// </summary>
        public const string GroupIdColumn = "ix_group";
        public const string CompanyCardNumberColumn = "companycard_number";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public GroupCompanyCard()
        {
        }
        /// <summary>
        /// Group ID (primary key)
        /// </summary>
        [DataMember]
        [Key]
        [Required]
        public long GroupId { get; set; }
        /// <summary>
        /// Company card number (primary key)
        /// </summary>
        [DataMember]
        [Key]
        [Required]
        public string CompanyCardNumber { get; set; }
        /// <summary>
        /// Company card holder
        /// </summary>
        [DataMember]
        public string CompanyName{ get; set; }
    }
}
