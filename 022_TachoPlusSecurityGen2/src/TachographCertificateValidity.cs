/*
 * Holds an effective and expiration date pair, either given directly or derived from a certificate
 * type's attribute.
 */
using DradeVik.Tplus.Utils;

using System;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateValidity
    {
        public DateTimeOffset EffectiveDate
        {
            get;
        }

        public DateTimeOffset ExpirationDate
        {
            get;
        }

        public static TachographCertificateValidity GetInstance(DateTimeOffset effectiveDate,
            DateTimeOffset expirationDate)
        {
            return new TachographCertificateValidity(effectiveDate, expirationDate);
        }

        /// <summary>
        /// Expiry is effectiveDate plus the attribute's Validity in months, keeping the time of day
        /// and offset. AddMonths clamps to the end of the month, so a start on day 31 ends on the
        /// last day of a shorter month.
        /// </summary>
        public static TachographCertificateValidity GetInstance(DateTimeOffset effectiveDate,
            TachographCertificateType type)
        {
            var attr = type.GetAttributeOfType<TachographCertificateTypeAttr>();
            return new TachographCertificateValidity(effectiveDate, effectiveDate.AddMonths(attr.Validity));
        }

        private TachographCertificateValidity(DateTimeOffset effectiveDate, DateTimeOffset expirationDate)
        {
            this.EffectiveDate = effectiveDate;
            this.ExpirationDate = expirationDate;
        }
    }
}
