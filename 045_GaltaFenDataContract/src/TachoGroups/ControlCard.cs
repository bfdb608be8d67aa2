/*
 * Holds one tachograph control card as a data contract: its issuer, its validity dates, the card
 * holder and the control body. A string constant names a column for each property. PoliceName is a
 * read-only display string built from three of those properties.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Describes a tachograph control card
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlCard : ModelBase
    {
        #region Columns
        /// <summary>
        /// The text of each constant is the same as the name of the property it pairs with, so
        /// renaming one without the other breaks that match.
        /// </summary>
        public const string IdColumn = "Id";
        public const string LabelColumn = "Label";
        public const string CardIssuingMemberStateColumn = "CardIssuingMemberState";
        public const string CardNumberColumn = "CardNumber";
        public const string CardIssuingAuthorityNameColumn = "CardIssuingAuthorityName";
        public const string CardIssueDateColumn = "CardIssueDate";
        public const string CardValidityBeginColumn = "CardValidityBegin";
        public const string CardExpiryDateColumn = "CardExpiryDate";
        public const string CardHolderSurnameColumn = "CardHolderSurname";
        public const string CardHolderFirstNameColumn = "CardHolderFirstName";
        public const string ControlBodyNameColumn = "ControlBodyName";
        public const string ControlBodyAddressColumn = "ControlBodyAddress";
        public const string GroupIdColumn = "GroupId";
        #endregion

        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public String Label { get; set; }

        /// <summary>
        /// The property is not nullable, so an unset state reads as the zero value of
        /// NationNumeric.
        /// </summary>
        [DataMember]
        public NationNumeric CardIssuingMemberState { get; set; }

        [DataMember]
        public string CardNumber { get; set; }

        [DataMember]
        public string CardIssuingAuthorityName { get; set; }

        [DataMember]
        public DateTime? CardIssueDate { get; set; }

        [DataMember]
        public DateTime? CardValidityBegin { get; set; }

        [DataMember]
        public DateTime? CardExpiryDate { get; set; }

        [DataMember]
        public string CardHolderSurname { get; set; }

        [DataMember]
        public string CardHolderFirstName { get; set; }

        [DataMember]
        public string ControlBodyName { get; set; }

        [DataMember]
        public string ControlBodyAddress { get; set; }

        [DataMember]
        public long GroupId { get; set; }

        /// <summary>
        /// PoliceName has no DataMember attribute and no setter, so it is never serialized and is
        /// rebuilt on every read.
        /// </summary>
        public String PoliceName
        {
            // Null names become empty strings, but ControlBodyName is concatenated as it is. For
            // example, body "B", surname null and first name "F" give "B ( F)". A null body with
            // surname "S" and first name "F" gives " (S F)".
            get { return ControlBodyName + " (" + (CardHolderSurname ?? "") + " " + (CardHolderFirstName ?? "") + ")"; }
        }
    }
}
