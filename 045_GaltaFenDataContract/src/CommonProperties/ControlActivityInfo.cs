/*
 * Holds one control activity as a serializable record: the control type, the card number and a
 * download period whose two nullable ends can each be unset on their own.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class ControlActivityInfo
    {
        [DataMember]
        public ControlType ControlType { get; set; }

        [DataMember]
        public String ControlCardNumber { get; set; }

        [DataMember]
        public DateTime? DownloadPeriodBegin { get; set; }

        [DataMember]
        public DateTime? DownloadPeriodEnd { get; set; }
    }
}
