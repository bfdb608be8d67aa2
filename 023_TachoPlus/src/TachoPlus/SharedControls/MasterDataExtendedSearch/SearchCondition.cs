using System;
using System.Collections.Generic;

namespace TachoPlus.SharedControls.MasterDataExtendedSearch
{
    /// <summary> What the extended search looks for.</summary>
    public enum SearchType
    {
        Drivers,
        Vehicles,
        Users,
        Documents
    }

    /// <summary>
    /// A property the extended search can test: its text in the property list, the database column,
    /// and the value type that picks the row's value editor and the SQL built for it.
    /// </summary>
    public interface ISearchCondition
    {
        string PropertyText { get; set; }

        string DBColumn { get; set; }

        Type Type { get; }

        /// <summary> The column holds the value as bytes (card number, plate, chassis number).</summary>
        bool ContainsBytes { get; set; }

        /// <summary> Conditions offered below this one once it has a value (document type properties).</summary>
        List<ISearchCondition> SubConditions { get; set; }

        /// <summary> The operator the parent row must have for this sub-condition to be offered.</summary>
        string SubConditionNeededOperator { get; set; }

        /// <summary> The parent value this sub-condition belongs to; null for any.</summary>
        object SubConditionNeededParentValue { get; set; }
    }

    public class SearchCondition<T> : ISearchCondition
    {
        public string PropertyText { get; set; }

        public string DBColumn { get; set; }

        public Type Type => typeof(T);

        public bool ContainsBytes { get; set; }

        public List<ISearchCondition> SubConditions { get; set; }

        public string SubConditionNeededOperator { get; set; }

        public object SubConditionNeededParentValue { get; set; }

        /// <summary> Turns the entered value into the value compared in SQL; by default the value itself.</summary>
        public Func<T, T> ValueCalcualtion { get; set; } = value => value;

        public override string ToString()
        {
            return PropertyText;
        }
    }
}
