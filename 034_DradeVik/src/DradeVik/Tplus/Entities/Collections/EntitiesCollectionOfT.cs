using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeVik.Tplus.Entities.Collections
{
    /// <summary>
    /// List of entities that the typed collections (events, drivers, vehicles, actuators) derive
    /// from. Add and AddNoDuplicates are virtual so a collection can reset its cached sort state or
    /// apply its own notion of a duplicate.
    /// </summary>
    public class EntitiesCollection<T> : List<T>
    {
        public EntitiesCollection(int? capacity = 0)
            : base(capacity ?? 0)
        {
        }

        /// <summary>
        /// Copies the entities of another list; null gives an empty collection.
        /// </summary>
        public EntitiesCollection(IEnumerable<T> entities)
            : base(entities ?? Enumerable.Empty<T>())
        {
        }

        public new virtual void Add(T entity)
        {
            base.Add(entity);
        }

        /// <summary>
        /// Adds the entity unless an equal one (Equals) is already in the collection.
        /// </summary>
        public virtual void AddNoDuplicates(T entity)
        {
            if (!Contains(entity))
            {
                Add(entity);
            }
        }

        /// <summary>
        /// The entity at index, or null (default) outside the collection, so look-aheads like
        /// Get(i + 1) need no range check.
        /// </summary>
        public T Get(int index)
        {
            return index >= 0 && index < Count ? this[index] : default(T);
        }

        /// <summary>
        /// Binary search over a collection sorted to match compare(key, entity): the index of an
        /// entity comparing equal to key, else the bitwise complement of the index where key would
        /// be inserted (as List.BinarySearch).
        /// </summary>
        public int BinarySearch<TKey>(TKey key, Func<TKey, T, int> compare)
        {
            int lo = 0;
            int hi = Count - 1;
            while (lo <= hi)
            {
                int mid = lo + ((hi - lo) >> 1);
                int order = compare(key, this[mid]);
                if (order == 0)
                    return mid;
                if (order > 0)
                    lo = mid + 1;
                else
                    hi = mid - 1;
            }
            return ~lo;
        }
    }
}
