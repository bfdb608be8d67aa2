/*
 * Collects the switches for file parsing: whether to cut a file on error, whether to save damaged
 * files, how many Trep2 errors to allow, which errors to ignore, which events to include, and how
 * old vehicles are created. The constructor sets the starting values.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System;

namespace GaltaFen.DataContract.Settings
{
    [Serializable]
    [DataContract]
    public class ParserSettings
    {
        [DataMember]
        public bool CutFileOnError { get; set; }
        [DataMember]
        public bool AllowSavingDamagedFiles { get; set; }
        [DataMember]
        public bool AllowSavingDamagedSFiles { get; set; }
        [DataMember]
        public int NrAllowedErrorsTrep2 { get; set; }
        [DataMember]
        public bool IgnoreErrorTrep4 { get; set; }
        [DataMember]
        public bool IgnoreCardGen2IfParseError { get; set; }
        [DataMember]
        public bool ThrowExceptionIfRequiredNodesAreMissing { get; set; }
        [DataMember]
        public bool IncludeEventsPreviousToGen1Data { get; set; }
        [DataMember]
        public bool IncludeEventsWithoutVehicleUsedEntry { get; set; }
        [DataMember]
        public bool CreateOldVehiclesAsActive { get; set; }
        // Set by the tree viewer (018); no parser code reads it.
        [DataMember]
        public bool ReadOnlyGen1 { get; set; }

        /// <summary>
        /// Sets seven of the eleven members. IgnoreCardGen2IfParseError,
        /// IncludeEventsPreviousToGen1Data, IncludeEventsWithoutVehicleUsedEntry and ReadOnlyGen1
        /// keep the bool default false. Only ThrowExceptionIfRequiredNodesAreMissing and
        /// AllowSavingDamagedSFiles start true. DataContractSerializer skips this constructor, so
        /// members missing from its input stay false or zero.
        /// </summary>
        public ParserSettings()
        {
            this.CutFileOnError = false;
            this.NrAllowedErrorsTrep2 = 0;
            this.IgnoreErrorTrep4 = false;
            this.ThrowExceptionIfRequiredNodesAreMissing = true;
            this.AllowSavingDamagedFiles = false;
            this.AllowSavingDamagedSFiles = true;
            this.CreateOldVehiclesAsActive = false;
        }
    }

}
