namespace GaltaFen.DataContract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The RFID assigned to a driver's licence, with its check interval and Tima badge state.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DriverLicenseRfid
    {
        /// <summary>
        /// Table name in SQL Server
        /// </summary>
        public const string TableName = "t_driving_licenses_RFID";

        /// <summary>
        /// ID column name in SQL Server
        /// </summary>
        public const string IdColumn = "id";

        /// <summary>
        /// Driver ID column name in SQL Server
        /// </summary>
        public const string DriverIdColumn = "ix_driver";

        /// <summary>
        /// Check Interval column name in SQL Server
        /// </summary>
        public const string CheckIntervalColumn = "check_interval";

        /// <summary>
        /// RFID column name in SQL Server
        /// </summary>
        public const string RfidColumn = "RFID";

        /// <summary>
        /// Date Creation column name in SQL Server
        /// </summary>
        public const string DateCreationColumn = "date_creation";

        /// <summary>
        /// Tima Badge column name in SQL Server
        /// </summary>
        public const string TimaBadgeColumn = "tima_badge";

        /// <summary>
        /// Tima Active column name in SQL Server
        /// </summary>
        public const string TimaActiveColumn = "tima_active";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public int CheckInterval { get; set; }

        /// <summary>
        /// Kept off the data contract; clients only see RfidString, so both must be filled for a
        /// round trip.
        /// </summary>
        public byte[] Rfid { get; set; }

        [DataMember]
        public string RfidString { get; set; }

        [DataMember]
        public DateTime DateCreation { get; set; }

        [DataMember]
        public string TimaBadge { get; set; }

        /// <summary>
        /// A byte rather than a bool, matching the tima_active column.
        /// </summary>
        [DataMember]
        public byte TimaActive { get; set; }
    }
}
