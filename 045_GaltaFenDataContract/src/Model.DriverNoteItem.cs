/*
 * Extends DriverNote with a user name, a second pair of start and end dates, two screen positions
 * and a main view flag. The base and derived DataMember fields are serialized together.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.TachoGroups;
using System.Xml.Serialization;


namespace GaltaFen.DataContract
{
    [Serializable()]
    [DataContract]
    public class DriverNoteItem : DriverNote
    {

        /// <summary>
        /// UserName sits beside the inherited LastUserName, and the two are separate values.
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public DateTime StartLimited { get; set; }

        [DataMember]
        public DateTime EndLimited { get; set; }

        [DataMember]
        public int PosX { get; set; }

        [DataMember]
        public int PosY { get; set; }

        [DataMember]
        public int ListPosX { get; set; }

        [DataMember]
        public int ListPosY { get; set; }

        [DataMember]
        public Boolean MainView { get; set; }

    }

}
