/*
 * Declares four serializable data contracts with no behaviour of their own: a vehicle record, a
 * text/value pair for vehicle types, a vehicle unit with validity dates, and a user-to-group
 * assignment. Every public property is marked DataMember, so DataContractSerializer writes and
 * reads all of them. The nullable dates, ids and enums carry "no value" as null, not as 0 or
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class Vehicle
    {
        [DataMember]
        public long VehicleId { get; set; }
        [DataMember]
        public long GroupId { get; set; }
        [DataMember]
        public bool Active { get; set; }       
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string PlateId { get; set; }
        [DataMember]
        public string ChassisId { get; set; }
        [DataMember]
        public int VehicleType { get; set; }
        [DataMember]
        public int TachographType { get; set; }
        [DataMember]
        public DateTime? FirstUse { get; set; }
        [DataMember]
        public DateTime? LastUse { get; set; }
        [DataMember]
        public DateTime? DateStart { get; set; }
        [DataMember]
        public DateTime? DateEnd { get; set; }
        [DataMember]
        public string TStartUp { get; set; }
        [DataMember]
        public string TStartUpKm { get; set; }
        /// <summary>
        /// Odometer is a double, while TStartUp and TStartUpKm are strings, and nothing here
        /// converts between them.
        /// </summary>
        [DataMember]
        public double Odometer { get; set; }
        [DataMember]
        public string TModel { get; set; }
        [DataMember]
        public string SuperStructure { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string LinkedGroupList { get; set; }
 
        /// <summary>
        /// The three tariff-model properties are int?, while the language and law trios below are
        /// long?, so a value copied from one property of a trio to another must keep that type.
        /// </summary>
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
        public int ReferenceCount { get; set; }

        /// <summary>
        /// The three country properties are nullable, unlike ControlCard.CardIssuingMemberState, so
        /// a vehicle can have no country of establishment at all.
        /// </summary>
        [DataMember]
        public NationNumeric? CountryOfEstablishment { get; set; }

        [DataMember]
        public bool IsVehicleExternal { get; set; }

        [DataMember]
        public NationNumeric? InheritCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? ParentCountryOfEstablishment { get; set; }
    }

    /// <summary>
    /// Value is a UInt16 (0 to 65535), but Vehicle.VehicleType is an int, and nothing here converts
    /// between them.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VehicleType
    {
        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public UInt16 Value { get; set; }
    }

    [Serializable]
    [DataContract]
    public class VehicleUnit
    {
        [DataMember]
        public Int32 VehicleUnitId { get; set; }
        /// <summary>
        /// The Int64 matches the long Vehicle.VehicleId, so a unit can be matched to its vehicle by
        /// this value.
        /// </summary>
        [DataMember]
        public Int64 VehicleId { get; set; }
        [DataMember]
        public string LongName { get; set; }
        [DataMember]
        public DateTime? ValidFrom { get; set; }
        [DataMember]
        public DateTime? ValidUntil { get; set; }
        [DataMember]
        public DateTime? LastCollection { get; set; }
    }

    [Serializable]
    [DataContract]
    public class UserAssignedGroup
    {
        /// <summary>
        /// The Required attributes are checked only by a DataAnnotations validator, not by the
        /// serializer. A long can never be null, so UserId passes the check with any value,
        /// including 0. The three strings fail it when they are null, empty or only whitespace.
        /// </summary>
        [DataMember, System.ComponentModel.DataAnnotations.Required]
        public long UserId { get; set; }

        [DataMember, System.ComponentModel.DataAnnotations.Required]
        public string UserEmail { get; set; }

        [DataMember, System.ComponentModel.DataAnnotations.Required]
        public string GroupName { get; set; }

        [DataMember, System.ComponentModel.DataAnnotations.Required]
        public string NewGroup { get; set; }
    }
}
