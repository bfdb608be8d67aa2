using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities.Collections
{
    /// <summary>
    /// Typed list base of the entity collections (events, vehicles, drivers, actuators). Add and
    /// AddNoDuplicates are virtual so a collection can drop its cached sort state or test
    /// duplicates its own way; everything else is List&lt;T&gt;.
    /// </summary>
    public abstract class EntitiesCollection<T> : List<T>
    {
        protected EntitiesCollection()
            : this((int?)null)
        {
        }

        protected EntitiesCollection(int? capacity)
            : base(capacity ?? 0)
        {
        }

        protected EntitiesCollection(IEnumerable<T> other)
            : base(other ?? new T[0])
        {
        }

        public new virtual void Add(T item)
        {
            base.Add(item);
        }

        /// <summary>
        /// Binary search on a list sorted by the key compare() reads from the items; compare
        /// returns below 0 when the key lies before the item. Gives the index of a matching item,
        /// else the bitwise complement of the index where the key would be inserted, as
        /// List.BinarySearch does.
        /// </summary>
        public int BinarySearch<TKey>(TKey key, Func<TKey, T, int> compare)
        {
            int lo = 0, hi = Count - 1;
            while (lo <= hi)
            {
                int mid = lo + ((hi - lo) >> 1);
                int c = compare(key, this[mid]);
                if (c == 0)
                    return mid;
                if (c < 0)
                    hi = mid - 1;
                else
                    lo = mid + 1;
            }
            return ~lo;
        }

        /// <summary>
        /// Adds the item unless an equal one (Equals) is already in the collection.
        /// </summary>
        public virtual void AddNoDuplicates(T item)
        {
            if (!Contains(item))
                Add(item);
        }
    }
}
