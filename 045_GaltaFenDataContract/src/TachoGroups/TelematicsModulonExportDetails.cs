/*
 * Holds the export state for one driver: the last exported date range, when that export ran, and a
 * Timestamp of the last events. Column constants name each storage field.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Tacho;
using GaltaFen.DataContract.Utils;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class TelematicsModulonExportDetails
    {
        #region Constants

        public const string DriverIdColumn = "driver_id";
        public const string LastDateFromColumn = "last_date_from";
        public const string LastDateToColumn = "last_date_to";
        public const string LastExportDateTimeColumn = "last_export_datetime";
        public const string LastEventsStampColumn = "last_events_stamp";

        #endregion
        
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public DateTime LastDateFrom { get; set; }
        
        [DataMember]
        public DateTime LastDateTo { get; set; }

        /// <summary>
        /// This property and LastEventsStamp have no DataMember, so the data contract carries only
        /// DriverId and the date range.
        /// </summary>
        public DateTime LastExportDateTime { get; set; }

        public Timestamp LastEventsStamp { get; set; }
    }
}
