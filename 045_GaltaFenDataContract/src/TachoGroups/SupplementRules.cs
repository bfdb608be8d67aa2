/*
 * Describes one supplement rule as a flat record. It sets the weekdays and activities the rule
 * covers and its calculation type. It also holds optional shift begin and end conditions, each a
 * minute value with a Comparison operator, an optional time window, pause conditions and
 * exceptions where a pause means no expense. Creation and modification dates are included too.
 * Each property has a column constant naming its storage field, and Conditions holds the rule's
 * SupplementRulesConditions entries. The class is marked only [Serializable] and has no
 * DataContract or DataMember attributes.
 */
using System;
using System.Collections.Generic;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    public class SupplementRules
    {
        #region Constants

        public const string IdColumn = "id";
        public const string SupplementBaseTypesIdColumn = "supplement_base_types_id";
        public const string NameColumn = "name";
        public const string WeekdaysColumn = "weekdays";
        public const string ActivitiesColumn = "activities";
        public const string CalculationTypeColumn = "calculation_type";
        public const string ShiftBeginTimeConditionMinutesColumn = "shift_begin_time_condition_minutes";
        public const string ShiftBeginTimeConditionOperatorColumn = "shift_begin_time_condition_operator";
        public const string ShiftEndTimeConditionMinutesColumn = "shift_end_time_condition_minutes";
        public const string ShiftEndTimeConditionOperatorColumn = "shift_end_time_condition_operator";
        public const string IsWithinTimePeriodColumn = "is_within_time_period";
        public const string PeriodTimeFromMinutesColumn = "period_time_from_minutes";
        public const string PeriodTimeToMinutesColumn = "period_time_to_minutes";
        public const string CommentColumn = "comment";
        public const string DateCreationColumn = "date_creation";
        public const string DateModifiedColumn = "date_modified";
        public const string IsCreateOneExpensePerConditionColumn = "is_create_one_expense_per_condition";
        public const string IsSetInfoInCommentColumn = "is_set_info_in_comment";
        public const string IsPauseConditionActiveColumn = "is_pause_condition_active";
        public const string PauseTotalTimeMinutesColumn = "pause_total_time_minutes";
        public const string PauseTotalTimeOperatorColumn = "pause_total_time_operator";
        public const string PauseMinimumTimeMinutesColumn = "pause_minimum_time_minutes";
        public const string ShortPauseIsWorkColumn = "short_pause_is_work";
        public const string NoExpenseIfPauseBetweenColumn = "no_expense_if_pause_between";
        public const string NoExpenseIfPauseTimeFromMinutesColumn = "no_expense_if_pause_time_from_minutes";
        public const string NoExpenseIfPauseTimeToMinutesColumn = "no_expense_if_pause_time_to_minutes";
        public const string NoExpenseIfPauseTimeMinimumMinutesColumn = "no_expense_if_pause_time_minimum_minutes";
        public const string IncludeActivityTimaWorkColumn = "include_activity_timawork";

        #endregion


        public int Id { get; set; }
        public int SupplementBaseTypesId { get; set; }
        public string Name { get; set; }
        public WeekDay Weekdays { get; set; }
        /// <summary>
        /// Kept as a raw byte rather than an enum type.
        /// </summary>
        public byte Activities { get; set; }
        public SupplementRulesCalculationType CalculationType { get; set; }
        /// <summary>
        /// Nullable, so the begin-time minutes can be left empty. The matching operator is not
        /// nullable and keeps the Comparison default when it is not set. The end-time pair below
        /// follows the same pattern.
        /// </summary>
        public int? ShiftBeginTimeConditionMinutes { get; set; }
        public Comparison ShiftBeginTimeConditionOperator { get; set; }
        public int? ShiftEndTimeConditionMinutes { get; set; }
        public Comparison ShiftEndTimeConditionOperator { get; set; }
        /// <summary>
        /// The window bounds that follow are plain ints, not nullable, so they read 0 when no
        /// window has been set.
        /// </summary>
        public bool IsWithinTimePeriod { get; set; }
        public int PeriodTimeFromMinutes { get; set; }
        public int PeriodTimeToMinutes { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Neither date is nullable, and each defaults to DateTime.MinValue if never assigned.
        /// </summary>
        public DateTime DateCreation { get; set; }
        public DateTime DateModified { get; set; }
        public bool IsCreateOneExpensePerCondition { get; set; }
        public bool IsSetInfoInComment { get; set; }
        /// <summary>
        /// Sits beside the pause total and minimum fields. PauseTotalTimeMinutes is paired with a
        /// Comparison operator in the same way as the shift conditions.
        /// </summary>
        public bool IsPauseConditionActive { get; set; }
        public int PauseTotalTimeMinutes { get; set; }
        public Comparison PauseTotalTimeOperator { get; set; }
        public int PauseMinimumTimeMinutes { get; set; }
        public bool ShortPauseIsWork { get; set; }
        /// <summary>
        /// Sits beside the From, To and Minimum minute fields below. All three are non-nullable
        /// ints that default to 0.
        /// </summary>
        public bool NoExpenseIfPauseBetween { get; set; }
        public int NoExpenseIfPauseTimeFromMinutes { get; set; }
        public int NoExpenseIfPauseTimeToMinutes { get; set; }
        public int NoExpenseIfPauseTimeMinimumMinutes { get; set; }
        public bool IncludeActivityTimaWork { get; set; }
        /// <summary>
        /// Not initialized, so it is null until it is assigned.
        /// </summary>
        public List<SupplementRulesConditions> Conditions { get; set; }
    }
}
