using System;
using System.Collections.Generic;

namespace DradeVik.Tplus
{
    /// <summary>
    /// List helpers the infringement rules use on their working lists (look-aheads, the 4.5 h
    /// periods already used, the digital events in time order).
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// The element at index, or defaultValue (null) outside the list, so a look-ahead or
        /// look-back past either end needs no bounds check.
        /// </summary>
        public static T Get<T>(this IList<T> list, int index, T defaultValue = default(T))
        {
            return index >= 0 && index < list.Count ? list[index] : defaultValue;
        }

        /// <summary> The elements of the list that the other list does not contain (021's schedule lists: the items an edit dialog dropped).</summary>
        public static List<T> GetListOfObjectsNotInList<T>(this List<T> list, List<T> other)
        {
            return list.FindAll(x => !other.Contains(x));
        }

        /// <summary> Removes the last n elements, or all of them when the list has fewer.</summary>
        public static void RemoveLastNElementsOrLess<T>(this List<T> list, int n)
        {
            int count = Math.Min(Math.Max(n, 0), list.Count);
            list.RemoveRange(list.Count - count, count);
        }

        /// <summary>
        /// Inserts item into a list sorted by comparison, after the elements that compare equal,
        /// so the list stays sorted.
        /// </summary>
        public static void InsertIntoSortedList<T>(this List<T> list, T item, Comparison<T> comparison)
        {
            int index = list.Count;
            while (index > 0 && comparison(list[index - 1], item) > 0)
            {
                index--;
            }
            list.Insert(index, item);
        }
    }
}
