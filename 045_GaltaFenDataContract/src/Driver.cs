/*
 * Carries a full driver record as a data contract: identity and group, names, licence and personal
 * data, contact details, employment dates, time balances, assigned cards and licence categories.
 * It also holds settings for tariff model, language, law, country of establishment and the Milog
 * values. Several settings appear three times, as an own value and as Inherit and Parent variants
 * of the same type. This class stores them side by side and does not resolve one from another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class Driver
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public long GroupId { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string PersonalId { get; set; }

        [DataMember]
        public string DriversLicense { get; set; }

        [DataMember]
        public string DriversLicenseIssuer { get; set; }

        [DataMember]
        public DateTime? DriversLicenseExpiration { get; set; }

        [DataMember]
        public DateTime? DateStart { get; set; }

        [DataMember]
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// StartCalculation is nullable and independent of DateStart; nothing here keeps it within
        /// DateStart and DateEnd.
        /// </summary>
        [DataMember]
        public DateTime? StartCalculation { get; set; }

        [DataMember]
        public bool SelfDriver { get; set; }

        /// <summary>
        /// TargetTime and the two saldo values are doubles, and this class fixes no unit for them.
        /// </summary>
        [DataMember]
        public double TargetTime { get; set; }

        [DataMember]
        public double SaldoIntern { get; set; }

        [DataMember]
        public double SaldoVacation { get; set; }

        [DataMember]
        public DateTime? DateBirth { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string PostCode { get; set; }

        [DataMember]
        public string Locale { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// LinkedGroupList and GroupList are single strings, not collections, and this class does
        /// not parse them.
        /// </summary>
        [DataMember]
        public string LinkedGroupList { get; set; }

        [DataMember]
        public int? TariffModelId { get; set; }

        [DataMember]
        public long? LanguageId { get; set; }

        [DataMember]
        public long? LawId { get; set; }

        [DataMember]
        public int? InheritTariffModel { get; set; }

        [DataMember]
        public long? InheritLanguage { get; set; }

        [DataMember]
        public long? InheritLaw { get; set; }

        [DataMember]
        public int? ParentTariffModel { get; set; }

        [DataMember]
        public long? ParentLanguage { get; set; }

        [DataMember]
        public long? ParentLaw { get; set; }

        [DataMember]
        public string NameOnCard { get; set; }

        [DataMember]
        public int ReferenceCount { get; set; }

        [DataMember]
        public string IdentityCard { get; set; }

        [DataMember]
        public string NodeType { get; set; }

        /// <summary>
        /// HasNoData is a string rather than a bool.
        /// </summary>
        [DataMember]
        public string HasNoData { get; set; }

        [DataMember]
        public string GroupList { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        /// <summary>
        /// Cards has no initializer, so it is null until set. Each DriverCard carries a DriverId of
        /// its own, which nothing here checks against this one.
        /// </summary>
        [DataMember]
        public List<DriverCard> Cards { get; set; }

        /// <summary>
        /// The own, Inherit and Parent country of establishment are nullable NationNumeric values,
        /// so each can be null independently of the others.
        /// </summary>
        [DataMember]
        public NationNumeric? CountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? InheritCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? ParentCountryOfEstablishment { get; set; }

        /// <summary>
        /// Like Cards, this list is null until set.
        /// </summary>
        [DataMember]
        public List<DriverLicencecardDriverCategories> LicenceCardCategories { get; set; }
        /// <summary>
        /// The Milog values are nullable ints kept in three sets, own, Inherit and Parent, each
        /// with base salary, minimum salary and flags; MilogFlags is a plain int, not an enum.
        /// </summary>
        [DataMember]
		public int? MilogBaseSalaryCent { get; set; }

        [DataMember]
        public int? MilogMinSalaryCent { get; set; }

        [DataMember]
        public int? MilogFlags { get; set; }

        [DataMember]
		public int? InheritMilogBaseSalaryCent { get; set; }

        [DataMember]
        public int? InheritMilogMinSalaryCent { get; set; }

        [DataMember]
        public int? InheritMilogFlags { get; set; }

        [DataMember]
		public int? ParentMilogBaseSalaryCent { get; set; }

        [DataMember]
        public int? ParentMilogMinSalaryCent { get; set; }

        [DataMember]
        public int? ParentMilogFlags { get; set; }
    }
}
