/*
 * Describes a user placed in a group, with language, law and tariff settings beside their inherit
 * values, display text, driver and vehicle counts and nested lists of vehicles, drivers and
 * subgroups.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class TachoUser
    {

        [DataMember()]
        public long GroupId { get; set; }

        /// <summary>
        /// Id is a string while UserId is a long, so they are two separate identifiers, and nothing
        /// here derives one from the other.
        /// </summary>
        [DataMember()]
        public string Id { get; set; }
        [DataMember()]
        public bool Active { get; set; }
        [DataMember()]
        public long UserId { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public String FullPath { get; set; }

        [DataMember()]
        public long LanguageId { get; set; }

        [DataMember()]
        public long LawId { get; set; }

        [DataMember()]
        public int TariffModelId { get; set; }

        [DataMember()]
        public int InheritTariffModel { get; set; }

        [DataMember()]
        public long InheritLanguage { get; set; }

        [DataMember()]
        public long InheritLaw { get; set; }

        [DataMember()]
        public string Text { get; set; }

        [DataMember()]
        public long DriverCount { get; set; }

        [DataMember()]
        public string Parent { get; set; }

        [DataMember()]
        public long VehicleCount { get; set; }

        [DataMember()]
        public long? Parentid { get; set; }

        [DataMember()]
        public bool Expanded { get; set; }

        /// <summary>
        /// The three lists stay null unless filled, so readers must check each before iterating.
        /// </summary>
        [DataMember()]
        public List<Vehicle> Vehicles { get; set; }

        [DataMember()]
        public List<Driver> Drivers { get; set; }

        [DataMember()]
        public List<TachoGroup> TachoSubGroups { get; set; }

    }
}
