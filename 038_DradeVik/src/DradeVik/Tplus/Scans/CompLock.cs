/*
 * Wraps a company lock record with an id and a lock level that starts as Unknown, and orders
 * wrappers by the record's lock-out time, so sorting a list of them puts them in time order.
 */
using System;
using DradeVik.Tplus.TachographBaseTypes;
using GaltaFen.DataContract.Calendar;

namespace DradeVik.Tplus.Scans
{
    internal class CompLock : IComparable<CompLock>
    {
        internal int Id { get; set; }
        internal VuCompanyLocksRecord Lck { get; set; }
        internal LockLevelTypes LockLevel { get; set; }
        internal CompLock(VuCompanyLocksRecord lck)
        {
            Lck = lck;
            LockLevel = LockLevelTypes.Unknown;
        }

        public int CompareTo(CompLock other)
        {
            return Lck.LockOutTime.CompareTo(other.Lck.LockOutTime);
        }
    }
}
