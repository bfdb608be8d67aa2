/*
 * Holds drivers. It finds drivers by the card currently recorded for them, and sorts them with the
 * Driver type's own CompareTo.
 */
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Entities.Collections
{
    public class DriversCollection : EntitiesCollection<Driver>
    {
        public IEnumerable<Driver> FindByCardId(byte[] cardId)
        {
            // Where runs lazily, so the filter is evaluated when the result is enumerated. Changes
            // made to the collection before then show up in the result.
            return this.Where(x => ByteArrayComparer.CompareWithNullCheck(x.CurrentCardID, cardId));
        }

        public class DriverComparer : IComparer<Driver>
        {
            #region IComparer<Driver> Members

            public int Compare(Driver x, Driver y)
            {
                if (x == null || y == null)
                    return -1;

                // A non-null pair falls through to Driver.CompareTo, so the order between drivers
                // is defined there and not in this comparer.
                return x.CompareTo(y);
            }

            #endregion
        }

        public void Sort()
        {
            this.Sort(new DriverComparer());
        }
    }
}
