/*
 * Describes one schedule entry: a task with title, category, recipient filters, active and
 * complete flags, a start/stop window, and a recurrence pattern (daily interval, week days, month
 * day, yearly step). The string constants name its storage columns. Equality compares the Id
 * together with nearly every field, with start and stop compared by calendar date only. Hashing
 * uses the Id alone once it is positive, and otherwise mixes the same fields that equality
 * compares.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GaltaFen.DataContract
{
  [Serializable]
  public class ScheduleItem : ModelBase
  {
    public const string IdColumn = "Id";
    public const string TitleColumn = "Title";
    public const string DescriptionColumn = "Description";
    public const string TypeColumn = "Type";
    public const string CategoryColumn = "Category";
    public const string Additional_emailsColumn = "Additional_emails";
    public const string Is_activeColumn = "Is_active";
    public const string Is_completeColumn = "Is_complete";
    public const string IsWholeDayColumn = "Is_whole_day";
    public const string Start_datetimeColumn = "Start_datetime";
    public const string Stop_datetimeColumn = "Stop_datetime";
    public const string Ocurrence_stop_datetimeColumn = "Ocurrence_stop_datetime";
    public const string Occurrence_typeColumn = "Occurrence_type";
    public const string Frequency_daily_intervalColumn = "Frequency_daily_interval";
    public const string Frequency_week_daysColumn = "Frequency_week_days";
    public const string Frequency_month_dayColumn = "Frequency_month_day";
    public const string Frequency_Repeat_Every_X_YearsColumn = "Frequency_Repeat_Every_X_Years";
    public const string Last_alarm_executionColumn = "Last_alarm_execution";
    public const string ParentIdColumn = "Parent_id";
    public const string IsSystemColumn = "is_system";
    public const string Created_useridColumn = "Created_userid";
    public const string Created_dateColumn = "Created_date";
    public const string Modified_useridColumn = "Modified_userid";
    public const string Modified_dateColumn = "Modified_date";

    public const string ForeignKeyColumn = "schedule_item_id";
    public int Id { get; set; }
    public int? ParentId { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public ScheduleItemType Type { get; set; }
    /// <summary>
    /// Derived from Category, so it is null whenever no category is set; it cannot be assigned
    /// directly.
    /// </summary>
    public int? CategoryId => Category?.Id;
    public ScheduleCategory Category { get; set; }
    public List<EntityFilter> DriverList { get; set; }
    public List<EntityFilter> VehicleList { get; set; }
    public List<EntityFilter> UserList { get; set; }
    public string AdditionalEmails { get; set; }

    public bool IsActive { get; set; } = true;

    public bool IsSystem { get; set; }
    public bool IsComplete { get; set; }
    public bool IsWholeDay { get; set; }
    public DateTime StartDateTime { get; set; } = DateTime.Now;
    public DateTime StopDateTime { get; set; } = DateTime.Now;
    public DateTime? OcurrenceStopDateTime { get; set; } = DateTime.Now;

    public ScheduleItemOccurrenceType OccurrenceType { get; set; } = ScheduleItemOccurrenceType.Once;
    public int FrequencyDailyInterval { get; set; }

    /// <summary>
    /// Public fields rather than properties, unlike the surrounding members; equality and hashing
    /// still include them.
    /// </summary>
    public WeekDay FrequencyWeekDays;
    public short FrequencyMonthDay;
    public short FrequencyRepeatEveryXYears;

    public DateTime? LastAlarmExecution { get; set; }

    public long CreatedUserId { get; set; }
    public long ModifiedUserId { get; set; }

    public DateTime CreatedDate { get; set; }
    public DateTime ModifiedDate { get; set; }

    /// <summary>
    /// Starts each recipient list empty rather than null, so callers can add entries straight away;
    /// the property initializers have already set IsActive true and both dates to now.
    /// </summary>
    public ScheduleItem()
    {
      DriverList = new List<EntityFilter>();
      VehicleList = new List<EntityFilter>();
      UserList = new List<EntityFilter>();
      Type = ScheduleItemType.Task;
      OccurrenceType = ScheduleItemOccurrenceType.Once;
    }

    /// <summary>
    /// Builds a one-minute window, e.g. start 09:00 gives stop 09:01, and the occurrence stop is
    /// pinned to that same 09:01.
    /// </summary>
    public ScheduleItem(DateTime start) : this()
    {
      StartDateTime = start;
      StopDateTime = start.AddMinutes(1);
      OcurrenceStopDateTime = StopDateTime;
    }

    protected bool Equals(ScheduleItem other)
    {
      // ParentId, OcurrenceStopDateTime time-of-day, audit users/dates and the entity lists are
      // not compared. Text compares ignore case, Category compares by its Id, and start/stop pass
      // through .Date before the second-truncation, so 09:00 and 17:30 on the same day count as
      // equal.
      if (other != null
          && Id == other.Id
          && FrequencyWeekDays == other.FrequencyWeekDays
          && FrequencyMonthDay == other.FrequencyMonthDay
          && FrequencyRepeatEveryXYears == other.FrequencyRepeatEveryXYears
          && String.Equals(Title, other.Title, StringComparison.OrdinalIgnoreCase)
          && String.Equals(Description, other.Description, StringComparison.OrdinalIgnoreCase)
          && Type == other.Type && Equals(Category, other.Category)
          && String.Equals(AdditionalEmails, other.AdditionalEmails, StringComparison.OrdinalIgnoreCase)
          && IsActive == other.IsActive
          && IsComplete == other.IsComplete
          && IsWholeDay == other.IsWholeDay
          && EqualsIgnoreMillis(StartDateTime.Date, other.StartDateTime.Date)
          && EqualsIgnoreMillis(StopDateTime.Date, other.StopDateTime.Date)
          && Nullable.Equals(OcurrenceStopDateTime?.Date, other.OcurrenceStopDateTime?.Date)
          && OccurrenceType == other.OccurrenceType
          && FrequencyDailyInterval == other.FrequencyDailyInterval
          && LastAlarmExecution.Equals(other.LastAlarmExecution)
          )
        return true;

      return false;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ScheduleItem)obj);
    }

    public override int GetHashCode()
    {
      // Equal items always share an Id, so an Id-only hash stays consistent for saved items; Id 0
      // or below falls through to the field mix.
      if (Id > 0)
        return Id.GetHashCode();

      unchecked
      {
        // Each step multiplies by 397 and XORs the next field inside unchecked, so overflow wraps
        // instead of throwing. Strings use the case-insensitive comparer to match the
        // OrdinalIgnoreCase equality, and dates hash by .Date to match the date-only comparison.
        var hashCode = (int)FrequencyWeekDays;
        hashCode = (hashCode * 397) ^ FrequencyMonthDay.GetHashCode();
        hashCode = (hashCode * 397) ^ FrequencyRepeatEveryXYears.GetHashCode();
        hashCode = (hashCode * 397) ^ (Title != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Title) : 0);
        hashCode = (hashCode * 397) ^ (Description != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Description) : 0);
        hashCode = (hashCode * 397) ^ (int)Type;
        hashCode = (hashCode * 397) ^ (Category != null ? Category.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (AdditionalEmails != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(AdditionalEmails) : 0);
        hashCode = (hashCode * 397) ^ IsActive.GetHashCode();
        hashCode = (hashCode * 397) ^ IsWholeDay.GetHashCode();
        hashCode = (hashCode * 397) ^ IsComplete.GetHashCode();
        hashCode = (hashCode * 397) ^ StartDateTime.Date.GetHashCode();
        hashCode = (hashCode * 397) ^ StopDateTime.Date.GetHashCode();
        hashCode = (hashCode * 397) ^ (int)OccurrenceType;
        hashCode = (hashCode * 397) ^ FrequencyDailyInterval;
        hashCode = (hashCode * 397) ^ LastAlarmExecution.GetHashCode();
        return hashCode;
      }
    }

    private static bool EqualsIgnoreMillis(DateTime date, DateTime other)
    {
      // Drops the sub-second ticks, e.g. 10:15:30.750 has a remainder of 7,500,000 ticks and
      // becomes 10:15:30.000, so values differing only below one second compare equal.
      date = date.AddTicks(-(date.Ticks % TimeSpan.TicksPerSecond));
      other = other.AddTicks(-(other.Ticks % TimeSpan.TicksPerSecond));

      return date.Equals(other);
    }
  }
}
