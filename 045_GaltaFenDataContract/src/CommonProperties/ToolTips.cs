/*
 * Collects the tooltip data for one driver or vehicle on one day. It holds ready-made text blocks
 * for attestations, notes, control activity and references, plus paid minutes, the day's activity
 * figures, the structured lists behind those texts and the driver card numbers. The class has no
 * constructor, so every list and nested object starts null and a part left unset arrives as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class ToolTips
    {
        [DataMember]
        public Int64 Id { get; set; }

        [DataMember]
        public DriverVehicle TypeofObject { get; set; }

        [DataMember]
        public DateTime OfDay { get; set; }

        [DataMember]
        public String Text { get; set; }

        [DataMember]
        public String AttestationText { get; set; }

        [DataMember]
        public String NoteText { get; set; }

        [DataMember]
        public String ControlActivityText { get; set; }

        [DataMember]
        public String ReferenceText { get; set; }

        [DataMember]
        public Int32 PaidMinutes { get; set; }

        [DataMember]
        public Int32 PaidSaldoMinutes { get; set; }

        [DataMember]
        public DayActivityInfo DayActivityInfo { get; set; }

        [DataMember]
        public List<ControlActivityInfo> ControlActivityInfos { get; set; }

        [DataMember]
        public DriverNotesAndRemarksInfo DriverNotesAndRemarksInfo { get; set; }

        [DataMember]
        public List<DriverAttestationInfo> DriverAttestationInfos { get; set; }

        [DataMember]
        public List<ReferenceInfo> ReferenceInfos { get; set; }

        [DataMember]
        public List<string> DriverCards { get; set; }
    }
}
