/*
 * Defines the data contracts for supplement rules and their links. A SupplementRules row describes
 * when a rule applies through weekdays, activities, shift begin and end conditions, a time period
 * and pause conditions. SupplementRulesConditions rows refer to a rule through SupplementRulesId,
 * TariffSupplementRules pairs rules with tariffs, and TariffModelTariffs pairs tariffs with tariff
 * models from a ValidFrom date. Every stored property has a const holding its column name;
 * Conditions is the only property without one, so it is filled apart from the row's own columns
 * and stays null until something assigns it.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.TachoGroups
{
  [Serializable]
  public class SupplementRules
  {
    public const string IdColumn = "id";
    public int Id { get; set; }
    public const string SupplementBaseTypesIdColumn = "supplement_base_types_id";
    public int SupplementBaseTypesId { get; set; }
    public const string NameColumn = "name";
    public string Name { get; set; }
    public const string WeekdaysColumn = "weekdays";
    public WeekDay Weekdays { get; set; }
    public const string ActivitiesColumn = "activities";
    /// <summary>
    /// Activities is a raw byte rather than an ActivityMap, so a value built with
    /// ActivitiesMapUtils needs an explicit cast to be stored here.
    /// </summary>
    public byte Activities { get; set; }
    public const string CalculationTypeColumn = "calculation_type";
    public SupplementRulesCalculationType CalculationType { get; set; }
    public const string ShiftBeginTimeConditionMinutesColumn = "shift_begin_time_condition_minutes";
    /// <summary>
    /// The begin and end shift conditions are each a nullable minute count plus a Comparison; the
    /// operator has no null state, so only the minute count can mark a condition as absent.
    /// </summary>
    public int? ShiftBeginTimeConditionMinutes { get; set; }
    public const string ShiftBeginTimeConditionOperatorColumn = "shift_begin_time_condition_operator";
    public Comparison ShiftBeginTimeConditionOperator { get; set; }
    public const string ShiftEndTimeConditionMinutesColumn = "shift_end_time_condition_minutes";
    public int? ShiftEndTimeConditionMinutes { get; set; }
    public const string ShiftEndTimeConditionOperatorColumn = "shift_end_time_condition_operator";
    public Comparison ShiftEndTimeConditionOperator { get; set; }
    public const string IsWithinTimePeriodColumn = "is_within_time_period";
    /// <summary>
    /// The period bounds are non-nullable ints, so an unset From or To reads as 0.
    /// </summary>
    public bool IsWithinTimePeriod { get; set; }
    public const string PeriodTimeFromMinutesColumn = "period_time_from_minutes";
    public int PeriodTimeFromMinutes { get; set; }
    public const string PeriodTimeToMinutesColumn = "period_time_to_minutes";
    public int PeriodTimeToMinutes { get; set; }
    public const string CommentColumn = "comment";
    public string Comment { get; set; }
    public const string DateCreationColumn = "date_creation";
    public DateTime DateCreation { get; set; }
    public const string DateModifiedColumn = "date_modified";
    public DateTime DateModified { get; set; }
    public const string IsCreateOneExpensePerConditionColumn = "is_create_one_expense_per_condition";
    public bool IsCreateOneExpensePerCondition { get; set; }
    public const string IsSetInfoInCommentColumn = "is_set_info_in_comment";
    public bool IsSetInfoInComment { get; set; }
    public const string IsPauseConditionActiveColumn = "is_pause_condition_active";
    /// <summary>
    /// The pause condition combines a total time with its own Comparison and a minimum time, all
    /// non-nullable, with IsPauseConditionActive as its flag.
    /// </summary>
    public bool IsPauseConditionActive { get; set; }
    public const string PauseTotalTimeMinutesColumn = "pause_total_time_minutes";
    public int PauseTotalTimeMinutes { get; set; }
    public const string PauseTotalTimeOperatorColumn = "pause_total_time_operator";
    public Comparison PauseTotalTimeOperator { get; set; }
    public const string PauseMinimumTimeMinutesColumn = "pause_minimum_time_minutes";
    public int PauseMinimumTimeMinutes { get; set; }
    public const string ShortPauseIsWorkColumn = "short_pause_is_work";
    public bool ShortPauseIsWork { get; set; }
    public const string NoExpenseIfPauseBetweenColumn = "no_expense_if_pause_between";
    /// <summary>
    /// The no-expense-if-pause group repeats the period shape: a flag, a From/To minute range and a
    /// minimum length in minutes.
    /// </summary>
    public bool NoExpenseIfPauseBetween { get; set; }
    public const string NoExpenseIfPauseTimeFromMinutesColumn = "no_expense_if_pause_time_from_minutes";
    public int NoExpenseIfPauseTimeFromMinutes { get; set; }
    public const string NoExpenseIfPauseTimeToMinutesColumn = "no_expense_if_pause_time_to_minutes";
    public int NoExpenseIfPauseTimeToMinutes { get; set; }
    public const string NoExpenseIfPauseTimeMinimumMinutesColumn = "no_expense_if_pause_time_minimum_minutes";
    public int NoExpenseIfPauseTimeMinimumMinutes { get; set; }
    public const string IncludeActivityTimaWorkColumn = "include_activity_timawork";
    public bool IncludeActivityTimaWork { get; set; }
    /// <summary>
    /// Nothing here sorts this list; each entry's ConditionOrder carries its order.
    /// </summary>
    public List<SupplementRulesConditions> Conditions { get; set; }
  }

  // <summary>
  // This object represents the properties and methods of a SupplementRulesConditions.
  // </summary>

  [Serializable]
  public class SupplementRulesConditions
  {
    public const string SupplementRulesIdColumn = "supplement_rules_id";
    /// <summary>
    /// Holds the Id of the SupplementRules row this condition belongs to.
    /// </summary>
    public int SupplementRulesId { get; set; }
    public const string ConditionOrderColumn = "condition_order";
    public int ConditionOrder { get; set; }
    public const string IsActiveColumn = "is_active";
    public bool IsActive { get; set; }
    public const string ActivityMinTimeMinutesColumn = "activity_min_time_minutes";
    public int ActivityMinTimeMinutes { get; set; }
    public const string ValueColumn = "value";
    /// <summary>
    /// Value and SupplementBaseTypesId are nullable here, unlike
    /// SupplementRules.SupplementBaseTypesId, so a condition can leave either unset.
    /// </summary>
    public double? Value { get; set; }
    public const string SupplementBaseTypesIdColumn = "supplement_base_types_id";
    public int? SupplementBaseTypesId { get; set; }
    public const string SupplementMinTimeMinutesColumn = "supplement_min_time_minutes";
    public int SupplementMinTimeMinutes { get; set; }
    public const string CountryCodeColumn = "country_code";
    /// <summary>
    /// CountryCode is a string with its own minimum time, separate from the activity and supplement
    /// minimum times.
    /// </summary>
    public string CountryCode { get; set; }
    public const string CountryMinTimeMinutesColumn = "country_min_time_minutes";
    public int CountryMinTimeMinutes { get; set; }
  }

  // <summary>
  // This object represents the properties and methods of a TariffSupplementRules.
  // </summary>

  [Serializable]
  public class TariffSupplementRules
  {
    /// <summary>
    /// One row per pairing of a tariff and a rule; the class has no key of its own beyond the two
    /// ids.
    /// </summary>
    public const string TariffIdColumn = "tariff_id";
    public int TariffId { get; set; }
    public const string SupplementRulesIdColumn = "supplement_rules_id";
    public int SupplementRulesId { get; set; }
  }

  // <summary>
  // This object represents the properties and methods of a TariffModelTariffs.
  // </summary>

  [Serializable]
  public class TariffModelTariffs
  {
    public const string TariffModelIdColumn = "tariffmodelid";
    public int TariffModelId { get; set; }
    public const string TariffIdColumn = "tariffid";
    public int TariffId { get; set; }
    public const string ValidFromColumn = "validfrom";
    /// <summary>
    /// ValidFrom dates a tariff's assignment to a tariff model, and the class allows several rows
    /// for the same pair with different dates.
    /// </summary>
    public DateTime ValidFrom { get; set; }
  }
}
