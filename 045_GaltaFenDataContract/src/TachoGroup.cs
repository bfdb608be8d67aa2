/*
 * Models a group in a tree. TachoGroupBase carries the identity and position: id, optional parent
 * id, name, full path and parent list. TachoGroup adds the group's settings. Most settings come as
 * a triple of the group's own value, an Inherit value and a Parent value, all nullable, so each
 * can be absent on its own. Notification groups likewise come as the group's own list and its
 * parent's list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachoGroup : TachoGroupBase
    {
        [DataMember]
        public long UserId { get; set; }

        /// <summary>
        /// Typed int? to match the int Id of TariffModel, while the language and law ids are long?.
        /// </summary>
        [DataMember]
        public int? TariffModelId { get; set; }

        [DataMember]
        public long? LanguageId { get; set; }

        /// <summary>
        /// Language is carried both as an id and as a three-letter ISO code string, and nothing
        /// here keeps the two in step.
        /// </summary>
        [DataMember]
        public string LanguageIso3 { get; set; }

        [DataMember]
        public long? LawId { get; set; }

        /// <summary>
        /// Each Inherit and Parent member repeats the type of the matching own value, so values
        /// move between the three without conversion.
        /// </summary>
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
        public int? MilogBaseSalaryCent { get; set; }

        [DataMember]
        public int? MilogMinSalaryCent { get; set; }

        /// <summary>
        /// A plain int?, not an enum type, so any meaning of its bits is not enforced here.
        /// </summary>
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

        /// <summary>
        /// Null leaves the country unset, which is distinct from every defined NationNumeric value.
        /// </summary>
        [DataMember]
        public NationNumeric? DriverCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? InheritDriverCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? ParentDriverCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? VehicleCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? InheritVehicleCountryOfEstablishment { get; set; }

        [DataMember]
        public NationNumeric? ParentVehicleCountryOfEstablishment { get; set; }

        /// <summary>
        /// Either list may be null as well as empty.
        /// </summary>
        [DataMember]
        public List<NotificationGroup> NotificationGroups { get; set; }

        [DataMember]
        public List<NotificationGroup> ParentNotificationGroups { get; set; }
    }


    [DataContract]
    [Serializable]
    public class TachoGroupBase
    {
        [DataMember]
        public long GroupId { get; set; }

        /// <summary>
        /// Nullable, so a group can be stored with no parent id at all.
        /// </summary>
        [DataMember]
        public long? ParentId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FullPath { get; set; }

        [DataMember]
        public string ParentList { get; set; } //A Parentek között 0 férhet, ha nincs a parent listában a csoport, mert erre szűrünk a Net-es kódban!!
    }
}
