/*
 * One condition row of a supplement rule, linked by SupplementRulesId and ordered by
 * ConditionOrder. It holds an active flag, minimum time thresholds, an optional value and an
 * optional supplement base type id. It also holds a country code with its own minimum time. Column
 * constants name the storage fields.
 */
using System;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    public class SupplementRulesConditions
    {
        #region Constants

        public const string SupplementRulesIdColumn = "supplement_rules_id";
        public const string ConditionOrderColumn = "condition_order";
        public const string IsActiveColumn = "is_active";
        public const string ActivityMinTimeMinutesColumn = "activity_min_time_minutes";
        public const string ValueColumn = "value";
        public const string SupplementBaseTypesIdColumn = "supplement_base_types_id";
        public const string SupplementMinTimeMinutesColumn = "supplement_min_time_minutes";
        public const string CountryCodeColumn = "country_code";
        public const string CountryMinTimeMinutesColumn = "country_min_time_minutes";

        #endregion


        public int SupplementRulesId { get; set; }
        public int ConditionOrder { get; set; }
        public bool IsActive { get; set; }
        public int ActivityMinTimeMinutes { get; set; }
        /// <summary>
        /// Value and SupplementBaseTypesId are nullable and may be left unset. The minute
        /// thresholds are plain ints that default to 0.
        /// </summary>
        public double? Value { get; set; }
        public int? SupplementBaseTypesId { get; set; }
        public int SupplementMinTimeMinutes { get; set; }
        public string CountryCode { get; set; }
        public int CountryMinTimeMinutes { get; set; }
    }
}
