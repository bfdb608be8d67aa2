using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    /// <summary>
    /// Row of a driver's licence categories; the constants name its database columns, and only the
    /// properties marked DataMember go to the client.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DriverLicencecardDriverCategories
    {
        public const string DriverIdColumn = "driver_id";

        public const string LicencecardDriverCategoryNameColumn = "licencecard_driver_category_name";

        public const string IssueDateColumn = "issue_date";

        public const string ExpiringDateColumn = "expiring_date";

        public const string RestrictionsColumn = "restrictions";

        /// <summary>
        /// Unlike the other columns this name is capitalised, so match it exactly when building
        /// queries.
        /// </summary>
        public const string CommentColumn = "Comment";
        /// <summary>
        /// Id kierowcy
        /// </summary>
        [DataMember]
        public Int64 DriverId { get; set; }

        /// <summary>
        /// Nazwa kategorii prawa jazdy
        /// </summary>
        [DataMember]
        public String LicencecardDriverCategoryName { get; set; }

        /// <summary>
        /// Data wydania prawa jazdy
        /// </summary>
        [DataMember]
        public DateTime? IssueDate { get; set; }

        /// <summary>
        /// Data wygaśnięcia prawa jazdy
        /// </summary>
        [DataMember]
        public DateTime? ExpiringDate { get; set; }

        /// <summary>
        /// Ograniczenia
        /// </summary>
        [DataMember]
        public String Restrictions { get; set; }

        /// <summary>
        /// Komentarz
        /// </summary>
        [DataMember]
        public String Comment { get; set; }
    }
}
