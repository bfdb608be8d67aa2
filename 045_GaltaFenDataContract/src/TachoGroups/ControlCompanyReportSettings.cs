/*
 * Carries two serializable report flags, and both are false unless they are set.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class ControlCompanyReportSettings
    {
        [DataMember]
        public bool ShowCompanyLocksAndFirstInstallations { get; set; }
        [DataMember]
        public bool ShowDownloads { get; set; }
    }
}
