/*
 * Holds the filter for a tacho report request: a date window, a ShowAllFiles switch and an
 * OriginSource value.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachoReportParams
    {
        [DataMember]
        public DateTime DataRangeStart { get; set; }

        [DataMember]
        public DateTime DataRangeEnd { get; set; }

        [DataMember]
        public bool ShowAllFiles { get; set; }

        /// <summary>
        /// A non-nullable enum, so when it is left unset it holds the enum's zero value.
        /// </summary>
        [DataMember]
        public OriginSource OriginSource { get; set; }
    }
}
