/*
 * Holds options for an infringement advising report. Boolean switches control the address blocks,
 * signatures, driver email, comment field, drivers without infringements and the driver and
 * company fines columns. Two dictionaries keyed by int hold text blocks, and a third marks each
 * LawCategory as selected or not. The constructor starts all three dictionaries empty, and Clone
 * makes a copy that can be edited on its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Infringements;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class InfringementAdvisingReportSettings
    {
        [DataMember] 
        public bool AddressLeft { get; set; }
        [DataMember] 
        public bool AddressRight { get; set; }
        [DataMember]
        public bool SignatureDriver { get; set; }
        [DataMember] 
        public bool ShowEmailOfDriver { get; set; }
        [DataMember]
        public bool SignatureManager { get; set; }
        [DataMember]
        public bool CommentField { get; set; }
        [DataMember]
        public bool ShowDriverWithoutInfringements { get; set; }
        [DataMember]
        public bool ShowDriverFinesColumn { get; set; }
        [DataMember]
        public bool ShowCompanyFinesColumn { get; set; }
        [DataMember]
        public Dictionary<int, string> Text1Lang { get; set; }
        [DataMember]
        public Dictionary<int, string> Text2Lang { get; set; }
        [DataMember]
        public Dictionary<LawCategory, bool> SelectedInfringementCategories { get; set; }

        /// <summary>
        /// Creates every dictionary as empty rather than null, so a new instance accepts additions
        /// right away. DataContractSerializer does not run constructors, so deserialized instances
        /// get their dictionaries only from the serialized data.
        /// </summary>
        public InfringementAdvisingReportSettings()
        {
            Text1Lang = new Dictionary<int, string>();
            Text2Lang = new Dictionary<int, string>();
            SelectedInfringementCategories = new Dictionary<LawCategory, bool>();
        }

        /// <summary>
        /// Copies the flags and builds new dictionaries from the current ones, so adding or
        /// removing entries on the clone leaves the original unchanged. If any source dictionary is
        /// null, the Dictionary copy constructor throws ArgumentNullException.
        /// </summary>
        public InfringementAdvisingReportSettings Clone()
        {
            return new InfringementAdvisingReportSettings
            {
                AddressLeft = this.AddressLeft,
                AddressRight = this.AddressRight,
                SignatureDriver = this.SignatureDriver,
                ShowEmailOfDriver = this.ShowEmailOfDriver,
                SignatureManager = this.SignatureManager,
                CommentField = this.CommentField,
                ShowDriverWithoutInfringements = this.ShowDriverWithoutInfringements,
                ShowDriverFinesColumn = this.ShowDriverFinesColumn,
                ShowCompanyFinesColumn = this.ShowCompanyFinesColumn,
                Text1Lang = new Dictionary<int, string>(Text1Lang),
                Text2Lang = new Dictionary<int, string>(Text2Lang),
                SelectedInfringementCategories = new Dictionary<LawCategory, bool>(SelectedInfringementCategories)
            };
        }
    }
}
