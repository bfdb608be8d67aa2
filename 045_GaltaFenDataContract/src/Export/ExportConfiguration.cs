/*
 * Describes one export: output format options, file naming and path, options for driver time
 * activity and driver event data, and the column definitions in ExportColumnsList. Every property
 * is a DataMember, and the snake_case string constants give a matching name for every property
 * except ExportColumnsList. The constructor only creates an empty column list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Export
{
    [Serializable]
    [DataContract]
    public class ExportConfiguration
    {

        /// <summary>
        /// Each constant is the snake_case name paired with the property of the same stem, for
        /// example group_by for GroupBy; the maximum standby constant spells standby where its
        /// property says StandBy.
        /// </summary>
        public const string IdColumn = "id";
        public const string NameColumn = "name";
        public const string IncludeHeaderRowColumn = "include_header_row";
        public const string IsLinePerExportCodeColumn = "is_line_per_export_code";
        public const string IsFixedLengthOutputColumn = "is_fixed_length_output";
        public const string GroupByColumn = "group_by";
        public const string QuoteCharColumn = "quote_char";
        public const string FieldSeparatorColumn = "field_separator";
        public const string DecimalSeparatorColumn = "decimal_separator";
        public const string FileNameTemplateColumn = "file_name_template";
        public const string ExportPathColumn = "export_path";
        public const string DriverTimeActivitiesIsShiftTimesColumn = "driver_time_activities_is_shift_times";
        public const string DriverTimeActivitiesMinimumDailyRestInMinutesColumn = "driver_time_activities_minimum_daily_rest_in_minutes";
        public const string DriverTimeActivitiesMaximumStandByTimeInMinutesColumn = "driver_time_activities_maximum_standby_time_in_minutes";
        public const string DriverTimeActivitiesPauseLessThan15MinAsWorkColumn = "driver_time_activities_pause_less_than_15_min_as_work";
        public const string DriverTimeActivitiesShiftDateSettingColumn = "driver_time_activities_shift_date_setting";
        public const string SkipRowConditionScriptColumn = "skip_row_condition_script";
        public const string SumWorkDriveStandByInDriverEventsColumn = "sum_work_drive_standby_in_driver_events";
        public const string SumEventTypesInDriverEventsColumn = "sum_event_types_in_driver_events";
        public const string GroupConsecutiveSameTypeEventsInDriverEventsColumn = "group_consecutive_same_type_events_in_driver_events";
        public const string OnlyExportDriversWithEntryDatesInTheSelectedRangeColumn = "only_export_drivers_with_entry_dates_in_the_selected_range";
        public const string IgnoreNoCardEventsInDriverEventsColumn = "ignore_nocard_events_in_driver_events";

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string? Name { get; set; }

        [DataMember]
        public bool IncludeHeaderRow { get; set; }

        [DataMember]
        public bool IsLinePerExportCode { get; set; }

        [DataMember]
        public bool IsFixedLengthOutput { get; set; }

        [DataMember]
        public ExportConfigurationGroupBy GroupBy { get; set; }

        /// <summary>
        /// A null quote, field or decimal separator means no value was given; a char cannot hold a
        /// multi-character separator.
        /// </summary>
        [DataMember]
        public char? QuoteChar { get; set; }

        [DataMember]
        public char? FieldSeparator { get; set; }
        
        [DataMember]
        public char? DecimalSeparator { get; set; }

        [DataMember]
        public string? FileNameTemplate { get; set; }

        [DataMember]
        public string? ExportPath { get; set; }

        /// <summary>
        /// These five driver time activity options are nullable, unlike the matching properties of
        /// DriverTimeActivitiesListSettings, whose constructor supplies false, 420, 29, false and
        /// DateIsStartOfShift; null here carries no value of its own.
        /// </summary>
        [DataMember]
        public bool? DriverTimeActivitiesIsShiftTimes { get; set; }

        [DataMember]
        public int? DriverTimeActivitiesMinimumDailyRestInMinutes { get; set; }

        [DataMember]
        public int? DriverTimeActivitiesMaximumStandByTimeInMinutes { get; set; }

        [DataMember]
        public bool? DriverTimeActivitiesPauseLessThan15MinAsWork { get; set; }

        [DataMember]
        public ShiftDateType? DriverTimeActivitiesShiftDateSetting { get; set; }

        [DataMember]
        public string? SkipRowConditionScript { get; set; }

        [DataMember]
        public bool SumWorkDriveStandByInDriverEvents { get; set; }

        /// <summary>
        /// Held as a single string rather than a list; no splitting or parsing of it happens in
        /// this class.
        /// </summary>
        [DataMember]
        public string? SumEventTypesInDriverEvents { get; set; }

        [DataMember]
        public bool GroupConsecutiveSameTypeEventsInDriverEvents { get; set; }

        [DataMember]
        public bool IgnoreNoCardEventsInDriverEvents { get; set; }

        [DataMember]
        public bool OnlyExportDriversWithEntryDatesInTheSelectedRange { get; set; }

        /// <summary>
        /// DataContractSerializer does not run constructors, so a deserialized instance gets this
        /// list only from its payload and holds null if the member is absent.
        /// </summary>
        [DataMember]
        public List<ExportConfigurationColumn> ExportColumnsList { get; set; }

        /// <summary>
        /// Starting with an empty list lets a new configuration take columns through Add without a
        /// null check.
        /// </summary>
        public ExportConfiguration()
        {
            ExportColumnsList = new List<ExportConfigurationColumn>();
        }
    }
}
