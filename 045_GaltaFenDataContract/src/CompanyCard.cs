/*
 * Carries a company card record as a data contract: identity, group, label and name, the card
 * number, active flag, validity and issue dates, issuing authority, card generation and
 * last-change stamp. The string constants beside the properties give snake_case column names and
 * two card-number lengths. Nothing in the class ties a constant to a property, so any code that
 * maps columns to properties must be kept in step by hand.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class CompanyCard
    {
        /// <summary>
        /// The two lengths differ by two characters, and the class itself never checks Number
        /// against either of them.
        /// </summary>
        public const int CompanyCardNumberLength = 18;

        public const int CompanyCardNumberLengthWithoutNation = 16;

        public const string Ix_IdentificationColumn = "ix_identification";

        public const string Is_ActivColumn = "is_activ";

        public const string NumberColumn = "number";

        public const string LabelColumn = "label";

        public const string NameColumn = "name";

        public const string GroupIdColumn = "groupid";

        public const string GenerationColumn = "generation";

        public const string ExpirationDateColumn = "expiration_date";

        public const string ValidityBeginColumn = "validity_begin";

        public const string IssueDateColumn = "issue_date";

        public const string IssuingAuthorityNameColumn = "issuing_authority_name";

        public const string LastChangedByColumn = "last_changed_by";

        public const string LastChangedOnColumn = "last_changed_on";

        [DataMember]
        public string CompanyCardId { get; set; }

        [DataMember]
        public long GroupId { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public DateTime? ValidityBegin { get; set; }

        [DataMember]
        public DateTime? IssueDate { get; set; }

        [DataMember]
        public string IssuingAuthorityName { get; set; }

        /// <summary>
        /// DataStructureExtension.IsGen2 reads this value, as Generation.IsGen2().
        /// </summary>
        [DataMember]
		public DataStructureVersion Generation { get; set; }

        [DataMember]
        public long? LastChangedBy { get; set; }

        [DataMember]
        public DateTime? LastChangedOn { get; set; }
    }
}
