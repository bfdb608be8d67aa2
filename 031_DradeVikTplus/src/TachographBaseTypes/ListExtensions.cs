/*
 * Card files keep their records in cyclic buffers with a pointer to the newest record. These
 * helpers put such a list in time order (oldest first, newest last) and drop the unused slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public static class ListExtensions
    {
        /// <summary>
        /// The list rotated so that the record at indexNewest comes last: the records after it (the
        /// older ones of a full buffer) first, then those up to it. With isEmpty, unused slots are
        /// left out afterwards. An index outside the list leaves the order as it is.
        /// </summary>
        public static List<T> ReorderListEndingOnIndex<T>(this List<T> list, int indexNewest, Func<T, bool> isEmpty = null)
        {
            if (list == null)
            {
                return null;
            }
            var result = indexNewest >= 0 && indexNewest < list.Count
                ? list.Skip(indexNewest + 1).Concat(list.Take(indexNewest + 1)).ToList()
                : new List<T>(list);
            return isEmpty == null ? result : result.RemoveEmptyObjects(isEmpty);
        }

        /// <summary>
        /// The list without the records isEmpty marks as unused; the order stays.
        /// </summary>
        public static List<T> RemoveEmptyObjects<T>(this List<T> list, Func<T, bool> isEmpty)
        {
            return list?.Where(record => !isEmpty(record)).ToList();
        }
    }

    public partial class WorkshopCardCalibrationRecord
    {
        /// <summary>
        /// An unused slot of the card's calibration records: purpose 0, which no calibration writes.
        /// </summary>
        public bool IsEmpty => CalibrationPurpose == CalibrationPurpose.Reserved;
    }
}
