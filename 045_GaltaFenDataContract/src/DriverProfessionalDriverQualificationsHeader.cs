/*
 * Holds one driver's professional-qualification summary: base, last and next qualification dates,
 * required module count, warning months, registration date and card expiry, each paired with a
 * column-name constant for database mapping. Equals compares every data property except DriverId,
 * so headers for two different drivers with identical values compare equal.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class DriverProfessionalDriverQualificationsHeader
    {
        public const string DriverIdColumn = "driver_id";

        public const string BaseQualificationDateColumn = "base_qualification_date";

        public const string LastQualificationDateColumn = "last_qualification_date";

        public const string NextQualificationDateColumn = "next_qualification_date";

        public const string RequiredModulesNumberColumn = "required_modules_number";

        /// <summary>
        /// The constant's name says "Until" but the column text it holds says "before", so searches
        /// by column name must use the text as written.
        /// </summary>
        public const string WarningMonthsUntilNextRegistrationColumn = "warning_months_before_next_registration";

        public const string NextQualificationRegistrationDateColumn = "next_qualification_registration_date";

        public const String BKFQCardExpirationDateColumn = "bkfq_card_expiration";

        [DataMember]
        public Int64 DriverId { get; set; }

        [DataMember]
        public DateTime? BaseQualificationDate { get; set; }

        [DataMember]
        public DateTime? LastQualificationDate { get; set; }

        [DataMember]
        public DateTime? NextQualificationDate { get; set; }

        [DataMember]
        public Int16 RequiredModulesNumber { get; set; }

        [DataMember]
        public Int16 WarningMonthsUntilNextRegistration { get; set; }

        [DataMember]
        public DateTime? NextQualificationRegistrationDate { get; set; }

        [DataMember]
        public DateTime? BKFQCardExpirationDate { get; set; }

        /// <summary>
        /// Returns false for null or any object that is not this type, because the as-cast then
        /// yields null. Otherwise the nested ifs return true only when all seven compared fields
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var q = obj as DriverProfessionalDriverQualificationsHeader;
            if (q != null)
            {
                // Nullable DateTime Equals treats two nulls as equal and a null against a set date
                // as unequal, so an unset date on both sides still passes.
                if (BaseQualificationDate.Equals(q.BaseQualificationDate))
                    if (LastQualificationDate.Equals(q.LastQualificationDate))
                        if (NextQualificationDate.Equals(q.NextQualificationDate))
                            if (RequiredModulesNumber.Equals(q.RequiredModulesNumber))
                                if (WarningMonthsUntilNextRegistration.Equals(q.WarningMonthsUntilNextRegistration))
                                    if (NextQualificationRegistrationDate.Equals(q.NextQualificationRegistrationDate))
                                        if (BKFQCardExpirationDate.Equals(q.BKFQCardExpirationDate))
                                        {
                                            return true;
                                        }
            }
            return false;
        }
    }
}
