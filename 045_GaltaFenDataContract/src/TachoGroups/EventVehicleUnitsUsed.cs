/*
 * Records which vehicle unit was used for an event: its manufacturer code, device id and software
 * version. Each value has a column name constant for its storage field.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Unlike the load type and load/unload event classes, this type does not implement
    /// IEventExtension.
    /// </summary>
    [Serializable]
    [DataContract]
    public class EventVehicleUnitsUsed
    {
        #region Constants

        public const string EventIdColumn = "event_id";
        public const string ManufacturerCodeColumn = "manufacturer_code";
        public const string DeviceIdColumn = "device_id";
        public const string VuSoftwareVersionColumn = "vu_software_version";
        

        #endregion


        /// <summary>
        /// DTVA
        /// </summary>
        [DataMember]
        public Int64 EventId { get; set; }

        [DataMember]
        public ManufacturerCode ManufacturerCode { get; set; }

        /// <summary>
        /// Stored as a single byte, so device ids range from 0 to 255.
        /// </summary>
        [DataMember]
        public byte DeviceId { get; set; }

        [DataMember]
        public string VuSoftwareVersion { get; set; }


    }
}
