namespace GaltaFen.DataContract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// One licence check row; the constants name its database table and columns.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DriverLicenseCheck
    {
        /// <summary>
        /// Table name in SQL Server
        /// </summary>
        public const string TableName = "t_driving_licenses_checks";

        /// <summary>
        /// ID column name in SQL Server
        /// </summary>
        public const string IdColumn = "id";

        /// <summary>
        /// Driver ID column name in SQL Server
        /// </summary>
        public const string DriverIdColumn = "ix_driver";

        /// <summary>
        /// Date Creation column name in SQL Server
        /// </summary>
        public const string DateCreationColumn = "date_creation";

        /// <summary>
        /// RFID column name in SQL Server
        /// </summary>
        public const string RfidColumn = "RFID";

        /// <summary>
        /// Check type column name in SQL Server
        /// </summary>
        public const string TypeColumn = "type";

        /// <summary>
        /// Remarks column name in SQL Server
        /// </summary>
        public const string RemarksColumn = "remarks";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public DateTime DateCreation { get; set; }

        /// <summary>
        /// Not a DataMember, so the raw bytes never reach the client; RfidString is what gets sent.
        /// </summary>
        public byte[] Rfid { get; set; }

        [DataMember]
        public string RfidString { get; set; }

        /// <summary>
        /// Stored as a number; TypeText carries its display text next to it.
        /// </summary>
        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string TypeText { get; set; }

        [DataMember]
        public string Remarks { get; set; }
    }
}
