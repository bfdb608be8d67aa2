using System;
using System.Collections;
using System.Collections.Generic;

namespace Tplus.Server
{
    /// <summary>
    /// String helpers of the saldo engine's SQL text.
    /// </summary>
    internal static class ServerStringExtensions
    {
        /// <summary>
        /// string.Format with the invariant culture, so dates and numbers in SQL text do not follow the user's
        /// settings.
        /// </summary>
        internal static string fmt(this string format, params object[] args)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
        }
    }

    /// <summary>
    /// A list of TFrom seen as a list of TTo (an interface or base of TFrom) without copying: reads cast each
    /// item, writes store items that are TFrom (another TTo throws InvalidCastException).
    /// </summary>
    internal class CastedList<TFrom, TTo> : IList<TTo> where TFrom : TTo
    {
        readonly IList<TFrom> _source;

        internal CastedList(IList<TFrom> source)
        {
            _source = source;
        }

        public TTo this[int index]
        {
            get { return _source[index]; }
            set { _source[index] = (TFrom)value; }
        }

        public int Count { get { return _source.Count; } }

        public bool IsReadOnly { get { return _source.IsReadOnly; } }

        public void Add(TTo item) { _source.Add((TFrom)item); }

        public void Clear() { _source.Clear(); }

        public bool Contains(TTo item) { return item is TFrom && _source.Contains((TFrom)item); }

        public void CopyTo(TTo[] array, int arrayIndex)
        {
            for (int i = 0; i < _source.Count; i++)
                array[arrayIndex + i] = _source[i];
        }

        public IEnumerator<TTo> GetEnumerator()
        {
            foreach (TFrom item in _source)
                yield return item;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public int IndexOf(TTo item) { return item is TFrom ? _source.IndexOf((TFrom)item) : -1; }

        public void Insert(int index, TTo item) { _source.Insert(index, (TFrom)item); }

        public bool Remove(TTo item) { return item is TFrom && _source.Remove((TFrom)item); }

        public void RemoveAt(int index) { _source.RemoveAt(index); }
    }

    /// <summary>
    /// The t_driver_supplement.mode of the entries AutomaticExpensesCalculation books (040's copy writes 0 there:
    /// an expense carries its amount in ExpenseValue, not a SupplementModes fill mode).
    /// </summary>
    internal static class SupplementModeEnum
    {
        internal const short Expense = 0;
    }
}
