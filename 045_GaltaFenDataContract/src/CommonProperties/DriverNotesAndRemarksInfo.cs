/*
 * Groups a day's driver notes with plain remark strings; both lists start null because the class
 * has no constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class DriverNotesAndRemarksInfo
    {
        [DataMember]
        public List<DriverNote> DriverNoteInfos { get; set; }

        [DataMember]
        public List<String> Remarks { get; set; }
    }
}
