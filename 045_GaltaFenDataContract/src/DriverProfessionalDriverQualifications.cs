namespace GaltaFen.DataContract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Links a driver to one professional qualification with an optional issue date; the constants
    /// name the database columns.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DriverProfessionalDriverQualifications
    {
        /// <summary>
        /// Id column name in SQL Server
        /// </summary>
        public const string IdColumn = "Id";

        /// <summary>
        /// Driver ID column name in SQL Server
        /// </summary>
        public const string DriverIdColumn = "driver_id";

        /// <summary>
        /// Professional Driver Qualification ID column name in SQL Server
        /// </summary>
        public const string ProfessionalDriverQualificationIdColumn = "professional_driver_qualification_id";

        /// <summary>
        /// Issue Date column name in SQL Server
        /// </summary>
        public const string IssueDateColumn = "issue_date";

        /// <summary>
        /// Comment column name in SQL Server
        /// </summary>
        public const string CommentColumn = "comment";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long DriverId { get; set; }

        /// <summary>
        /// An int, matching ProfessionalDriverQualification.Id, while the other keys are long.
        /// </summary>
        [DataMember]
        public int ProfessionalDriverQualificationId { get; set; }

        [DataMember]
        public DateTime? IssueDate { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
