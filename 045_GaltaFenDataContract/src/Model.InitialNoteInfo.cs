/*
 * Carries a list of DriverNote templates and the last selected NoteTypes value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class InitialNoteInfo
    {

        [DataMember]
        public List<DriverNote> Templates { get; set; }

        [DataMember]
        public NoteTypes LastSelectedType { get; set; }
    }
}
