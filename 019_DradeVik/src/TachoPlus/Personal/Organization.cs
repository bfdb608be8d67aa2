/*
 * Two plain data holders, one for an organisation's contact details and one for a support
 * contract's state, each offering field-by-field equality through IEquatable; they share no state
 * and need no order of calls.
 */
using System;
using System.Linq;

namespace TachoPlus.Personal
{
    class Organization : IEquatable<Organization>
    {
        internal string Name { get; set; }
        internal string SupportTelephone { get; set; }
        internal string FixnetTelephone { get; set; }
        internal string SupportEmail { get; set; }
        internal string Url { get; set; }
        internal string Zip { get; set; }
        internal string Place { get; set; }
        /// <summary>
        /// Compares every field with string inequality, which is ordinal and case-sensitive, so
        /// "Berlin" and "berlin" differ while two null values match; the first differing field
        /// returns false.
        /// </summary>
        public bool Equals(Organization other)
        {
            if (Name != other.Name)
                return false;
            if (SupportTelephone != other.SupportTelephone)
                return false;
            if (FixnetTelephone != other.FixnetTelephone)
                return false;
            if (SupportEmail != other.SupportEmail)
                return false;
            if (Url != other.Url)
                return false;
            if (Zip != other.Zip)
                return false;
            if (Place != other.Place)
                return false;
            return true;

        }

    }
    class SupportContract : IEquatable<SupportContract>
    {
        internal DateTime ContractEnd { get; set; }
        internal bool HideInformation { get; set; }
        internal int Count { get; set; }

        /// <summary>
        /// A new contract starts with the smallest DateTime as its end and its information hidden,
        /// while Count keeps its default of zero.
        /// </summary>
        internal SupportContract()
        {
            ContractEnd = DateTime.MinValue;
            HideInformation = true;
        }

        public bool Equals(SupportContract other)
        {
            // DateTime comparison looks only at ticks and ignores Kind, so equal ticks in UTC and
            // local time count as the same end.
            if (ContractEnd != other.ContractEnd)
                return false;
            if (HideInformation != other.HideInformation)
                return false;
            if (Count != other.Count)
                return false;
            
            return true;
        }
    }

}
