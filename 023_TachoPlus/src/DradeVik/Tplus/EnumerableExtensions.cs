using System;
using System.Collections.Generic;

namespace DradeVik.Tplus
{
    /// <summary> LINQ operators that .NET Framework 4.8 lacks.</summary>
    public static class EnumerableExtensions
    {
        /// <summary> The elements with distinct keys, in order; of equal keys the first element is kept.</summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (seen.Add(keySelector(element)))
                    yield return element;
            }
        }
    }
}
