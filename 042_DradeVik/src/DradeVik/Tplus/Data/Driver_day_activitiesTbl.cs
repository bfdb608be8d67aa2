/*
 * Maps the t_driver_day_activities table onto typed rows, one row per driver, day and timezone.
 * Each row holds that day's activity totals and the running columns prefixed S_.
 * Driver_day_activitiesTbl loads rows by a raw select, by a condition or by the three-part key,
 * and FindItem looks a loaded row up by that key in the same order. Driver_day_activitieRow wraps
 * a DataRow: every property reads its column through Def with a fallback value and writes the
 * value straight back. The indexed helpers build column names such as report_2 at run time.
 * InitFrom seeds a row from init snapshots and reports what it found as ActionInfoFlag bits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Entities;
namespace DradeVik.Tplus.Data {

/// <summary>
/// Table wrapper whose rows are Driver_day_activitieRow instances; the constructors differ only in
/// the SQL or the condition they hand to EntityTable.
/// </summary>
public class Driver_day_activitiesTbl : EntityTable<Driver_day_activitieRow> {
	/// <summary>
	/// Loads every column of every row; the trailing false is passed unchanged to the EntityTable
	/// constructor.
	/// </summary>
	public Driver_day_activitiesTbl(SqlConnection sqlc) : base(sqlc, "select * from t_driver_day_activities ", false){}

	/// <summary>
	/// Loads only the rows matching cond, a raw SQL condition given to the base together with the
	/// table name.
	/// </summary>
	public Driver_day_activitiesTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_driver_day_activities", cond, null){}

	/// <summary>
	/// Builds the key condition as text, e.g. driverid 7 and timezone 1 give "driverid = 7 AND
	/// day_date = &lt;date literal&gt; AND timezone = 1". The numbers are concatenated as they are
	/// and only the date goes through ToSQLDateString.
	/// </summary>
	public Driver_day_activitiesTbl(SqlConnection sqlc,  long driverid,  DateTime day_date,  int timezone) : this(sqlc, "driverid = " + driverid + " AND day_date = " + EntityRow.ToSQLDateString(day_date) + " AND timezone = " + timezone){}

	/// <summary>
	/// Looks a loaded row up by key; the array order driverid, day_date, timezone must match the
	/// key order the base FindItem expects.
	/// </summary>
	public Driver_day_activitieRow FindItem( long driverid,  DateTime day_date,  int timezone) {
		return FindItem(new object[]{ driverid,  day_date,  timezone});
	}

	/// <summary>
	/// Creates a row through the base, then reads each listed property and assigns the result back
	/// to it. Every getter passes a fallback to Def, so this writes the getter's value, for example
	/// 0 or 0.0, into the column instead of leaving whatever base.NewItem put there. Day_date also
	/// passes through ToSQLDate on the way back. The DriveExternal to S_ShortPauseExternal columns
	/// are not part of this list.
	/// </summary>
	public override Driver_day_activitieRow NewItem() {
		Driver_day_activitieRow rowRes = base.NewItem();
		rowRes.Driverid = rowRes.Driverid;
		rowRes.Day_date = rowRes.Day_date;
		rowRes.Timezone = rowRes.Timezone;
		rowRes.To_stamp = rowRes.To_stamp;
		rowRes.Target = rowRes.Target;
		rowRes.Drive = rowRes.Drive;
		rowRes.Work = rowRes.Work;
		rowRes.Standby = rowRes.Standby;
		rowRes.Vacation = rowRes.Vacation;
		rowRes.Other = rowRes.Other;
		rowRes.Other_law = rowRes.Other_law;
		rowRes.Short_pause = rowRes.Short_pause;
		rowRes.Report_0 = rowRes.Report_0;
		rowRes.Report_1 = rowRes.Report_1;
		rowRes.Report_2 = rowRes.Report_2;
		rowRes.Report_3 = rowRes.Report_3;
		rowRes.Report_4 = rowRes.Report_4;
		rowRes.S_target = rowRes.S_target;
		rowRes.S_drive = rowRes.S_drive;
		rowRes.S_work = rowRes.S_work;
		rowRes.S_short_pause = rowRes.S_short_pause;
		rowRes.S_standby = rowRes.S_standby;
		rowRes.S_other = rowRes.S_other;
		rowRes.S_other_law = rowRes.S_other_law;
		rowRes.S_report_0 = rowRes.S_report_0;
		rowRes.S_report_1 = rowRes.S_report_1;
		rowRes.S_report_2 = rowRes.S_report_2;
		rowRes.S_report_3 = rowRes.S_report_3;
		rowRes.S_report_4 = rowRes.S_report_4;
		rowRes.Saldo = rowRes.Saldo;
		rowRes.Saldo_standby = rowRes.Saldo_standby;
		rowRes.Saldo_vacation = rowRes.Saldo_vacation;
		rowRes.Saldo_law = rowRes.Saldo_law;
		rowRes.Saldo_standby_law = rowRes.Saldo_standby_law;
		rowRes.Allow_week_law = rowRes.Allow_week_law;
		rowRes.Allow_standby_week_law = rowRes.Allow_standby_week_law;
		rowRes.Flag_info = rowRes.Flag_info;
		rowRes.Timapending = rowRes.Timapending;
		rowRes.Timawork = rowRes.Timawork;
		rowRes.Timashortwork = rowRes.Timashortwork;
		rowRes.Timaroule = rowRes.Timaroule;
		rowRes.Timarouleweek = rowRes.Timarouleweek;
		rowRes.S_timawork = rowRes.S_timawork;
		rowRes.S_timashortwork = rowRes.S_timashortwork;
		rowRes.S_timaroule = rowRes.S_timaroule;
		rowRes.S_timarouleweek = rowRes.S_timarouleweek;
		rowRes.Rule_ctr_type = rowRes.Rule_ctr_type;
		rowRes.Rule_ctr_0 = rowRes.Rule_ctr_0;
		rowRes.Rule_ctr_1 = rowRes.Rule_ctr_1;
		rowRes.Rule_ctr_2 = rowRes.Rule_ctr_2;
		rowRes.Rule_ctr_3 = rowRes.Rule_ctr_3;
		rowRes.Rule_ctr_4 = rowRes.Rule_ctr_4;
		rowRes.Rule_ctr_5 = rowRes.Rule_ctr_5;
		rowRes.S_rule_ctr_0 = rowRes.S_rule_ctr_0;
		rowRes.S_rule_ctr_1 = rowRes.S_rule_ctr_1;
		rowRes.S_rule_ctr_2 = rowRes.S_rule_ctr_2;
		rowRes.S_rule_ctr_3 = rowRes.S_rule_ctr_3;
		rowRes.S_rule_ctr_4 = rowRes.S_rule_ctr_4;
		rowRes.S_rule_ctr_5 = rowRes.S_rule_ctr_5;
		rowRes.Distance = rowRes.Distance;
		rowRes.S_distance = rowRes.S_distance;

		return rowRes;
	}

	/// <summary>
	/// Builds the statement as prepend + " from t_driver_day_activities " + append. prepend
	/// supplies the select list and append any where or order clause, e.g. "select driverid, saldo"
	/// and "where timezone = 1".
	/// </summary>
	public Driver_day_activitiesTbl(SqlConnection sqlc, string prepend, string append) : base(sqlc, "" + prepend + " from t_driver_day_activities " + append, false){}
}

/// <summary>
/// Typed view of one DataRow; apart from the cached report-column count, the properties keep no
/// state of their own.
/// </summary>
public  class Driver_day_activitieRow : EntityRow {
	/// <summary>
	/// Cache for ReportColumns; -1 means the columns have not been counted yet.
	/// </summary>
	int _reportColumns = -1;
	
	public Driver_day_activitieRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }

	///<remarks>primary key (<see cref="Driver_day_activitiesTbl"/> indexer, &lt;see cref="FindItem"/> method)</remarks>
	public  long  Driverid {
		get { return Def<long>(Row["driverid"], 0L); }
		set { Row["driverid"] = value; }
	}

	///<remarks>primary key (<see cref="Driver_day_activitiesTbl"/> indexer, &lt;see cref="FindItem"/> method)</remarks>
	public  DateTime  Day_date {
		get { return Def<DateTime>(Row["day_date"], new DateTime()); }
		// The setter converts through ToSQLDate before storing, while the getter returns the
		// column value as stored.
		set { Row["day_date"] = ToSQLDate(value); }
	}

	///<remarks>primary key (<see cref="Driver_day_activitiesTbl"/> indexer, &lt;see cref="FindItem"/> method)</remarks>
	public  int  Timezone {
		get { return Def<int>(Row["timezone"], 0); }
		set { Row["timezone"] = value; }
	}

	public  byte[]  To_stamp {
		// The fallback is null, so callers must expect a null array when the column holds no
		// value.
		get { return Def<byte[]>(Row["to_stamp"], null); }
		set { Row["to_stamp"] = value; }
	}

	public  int  Target {
		get { return Def<int>(Row["target"], 0); }
		set { Row["target"] = value; }
	}

	public  int  Drive {
		get { return Def<int>(Row["drive"], 0); }
		set { Row["drive"] = value; }
	}

    public int DriveExternal
    {
        get { return Def<int>(Row["drive_external"], 0); }
        set { Row["drive_external"] = value; }
    }

    public int S_DriveExternal
    {
        get { return Def<int>(Row["s_drive_external"], 0); }
        set { Row["s_drive_external"] = value; }
    }

	public  int  Work {
		get { return Def<int>(Row["work"], 0); }
		set { Row["work"] = value; }
	}

    public int WorkExternal
    {
        get { return Def<int>(Row["work_external"], 0); }
        set { Row["work_external"] = value; }
    }

    public int S_WorkExternal
    {
        get { return Def<int>(Row["s_work_external"], 0); }
        set { Row["s_work_external"] = value; }
    }

	public  int  Standby {
		get { return Def<int>(Row["standby"], 0); }
		set { Row["standby"] = value; }
	}

    public int StandbyExternal
    {
        get { return Def<int>(Row["standby_external"], 0); }
        set { Row["standby_external"] = value; }
    }

    public int S_StandbyExternal
    {
        get { return Def<int>(Row["s_standby_external"], 0); }
        set { Row["s_standby_external"] = value; }
    }

	public  int  Short_pause {
		get { return Def<int>(Row["short_pause"], 0); }
		set { Row["short_pause"] = value; }
	}

    public int ShortPauseExternal
    {
        get { return Def<int>(Row["short_pause_external"], 0); }
        set { Row["short_pause_external"] = value; }
    }

    public int S_ShortPauseExternal
    {
        get { return Def<int>(Row["s_short_pause_external"], 0); }
        set { Row["s_short_pause_external"] = value; }
    }

	public  int  Vacation {
		get { return Def<int>(Row["vacation"], 0); }
		set { Row["vacation"] = value; }
	}

	public  int  Other {
		get { return Def<int>(Row["other"], 0); }
		set { Row["other"] = value; }
	}

	public  int  Other_law {
		get { return Def<int>(Row["other_law"], 0); }
		set { Row["other_law"] = value; }
	}

	/// <summary>
	/// report_0 to report_4 are the only report columns with named properties; GetReport and the
	/// related helpers reach any report_n the table has.
	/// </summary>
	public  double  Report_0 {
		get { return Def<double>(Row["report_0"], 0.0); }
		set { Row["report_0"] = value; }
	}

	public  double  Report_1 {
		get { return Def<double>(Row["report_1"], 0.0); }
		set { Row["report_1"] = value; }
	}

	public  double  Report_2 {
		get { return Def<double>(Row["report_2"], 0.0); }
		set { Row["report_2"] = value; }
	}

	public  double  Report_3 {
		get { return Def<double>(Row["report_3"], 0.0); }
		set { Row["report_3"] = value; }
	}

	public  double  Report_4 {
		get { return Def<double>(Row["report_4"], 0.0); }
		set { Row["report_4"] = value; }
	}

	public  int  S_target {
		get { return Def<int>(Row["s_target"], 0); }
		set { Row["s_target"] = value; }
	}

	public  int  S_drive {
		get { return Def<int>(Row["s_drive"], 0); }
		set { Row["s_drive"] = value; }
	}

	public  int  S_work {
		get { return Def<int>(Row["s_work"], 0); }
		set { Row["s_work"] = value; }
	}

	public  int  S_short_pause {
		get { return Def<int>(Row["s_short_pause"], 0); }
		set { Row["s_short_pause"] = value; }
	}

	public  int  S_standby {
		get { return Def<int>(Row["s_standby"], 0); }
		set { Row["s_standby"] = value; }
	}

	public  int  S_other {
		get { return Def<int>(Row["s_other"], 0); }
		set { Row["s_other"] = value; }
	}

	public  int  S_other_law {
		get { return Def<int>(Row["s_other_law"], 0); }
		set { Row["s_other_law"] = value; }
	}

	public  double  S_report_0 {
		get { return Def<double>(Row["s_report_0"], 0.0); }
		set { Row["s_report_0"] = value; }
	}

	public  double  S_report_1 {
		get { return Def<double>(Row["s_report_1"], 0.0); }
		set { Row["s_report_1"] = value; }
	}

	public  double  S_report_2 {
		get { return Def<double>(Row["s_report_2"], 0.0); }
		set { Row["s_report_2"] = value; }
	}

	public  double  S_report_3 {
		get { return Def<double>(Row["s_report_3"], 0.0); }
		set { Row["s_report_3"] = value; }
	}

	public  double  S_report_4 {
		get { return Def<double>(Row["s_report_4"], 0.0); }
		set { Row["s_report_4"] = value; }
	}

	public  int  Saldo {
		get { return Def<int>(Row["saldo"], 0); }
		set { Row["saldo"] = value; }
	}

	public  int  Saldo_standby {
		get { return Def<int>(Row["saldo_standby"], 0); }
		set { Row["saldo_standby"] = value; }
	}

	public  int  Saldo_vacation {
		get { return Def<int>(Row["saldo_vacation"], 0); }
		set { Row["saldo_vacation"] = value; }
	}

	public  int  Saldo_law {
		get { return Def<int>(Row["saldo_law"], 0); }
		set { Row["saldo_law"] = value; }
	}

	public  int  Saldo_standby_law {
		get { return Def<int>(Row["saldo_standby_law"], 0); }
		set { Row["saldo_standby_law"] = value; }
	}

	public  int  Allow_week_law {
		get { return Def<int>(Row["allow_week_law"], 0); }
		set { Row["allow_week_law"] = value; }
	}

	public  int  Allow_standby_week_law {
		get { return Def<int>(Row["allow_standby_week_law"], 0); }
		set { Row["allow_standby_week_law"] = value; }
	}

	public  int  Flag_info {
		get { return Def<int>(Row["flag_info"], 0); }
		set { Row["flag_info"] = value; }
	}

	public  byte  Timapending {
		get { return Def<byte>(Row["timapending"], 0); }
		set { Row["timapending"] = value; }
	}

	public  int  Timawork {
		get { return Def<int>(Row["timawork"], 0); }
		set { Row["timawork"] = value; }
	}

	public  int  Timashortwork {
		get { return Def<int>(Row["timashortwork"], 0); }
		set { Row["timashortwork"] = value; }
	}

	public  int  Timaroule {
		get { return Def<int>(Row["timaroule"], 0); }
		set { Row["timaroule"] = value; }
	}

	public  int  Timarouleweek {
		get { return Def<int>(Row["timarouleweek"], 0); }
		set { Row["timarouleweek"] = value; }
	}

	public  int  S_timawork {
		get { return Def<int>(Row["s_timawork"], 0); }
		set { Row["s_timawork"] = value; }
	}

	public  int  S_timashortwork {
		get { return Def<int>(Row["s_timashortwork"], 0); }
		set { Row["s_timashortwork"] = value; }
	}

	public  int  S_timaroule {
		get { return Def<int>(Row["s_timaroule"], 0); }
		set { Row["s_timaroule"] = value; }
	}

	public  int  S_timarouleweek {
		get { return Def<int>(Row["s_timarouleweek"], 0); }
		set { Row["s_timarouleweek"] = value; }
	}

	public  short  Rule_ctr_type {
		get { return Def<short>(Row["rule_ctr_type"], 0); }
		set { Row["rule_ctr_type"] = value; }
	}

	public  int  Rule_ctr_0 {
		get { return Def<int>(Row["rule_ctr_0"], 0); }
		set { Row["rule_ctr_0"] = value; }
	}

	public  int  Rule_ctr_1 {
		get { return Def<int>(Row["rule_ctr_1"], 0); }
		set { Row["rule_ctr_1"] = value; }
	}

	public  int  Rule_ctr_2 {
		get { return Def<int>(Row["rule_ctr_2"], 0); }
		set { Row["rule_ctr_2"] = value; }
	}

	public  int  Rule_ctr_3 {
		get { return Def<int>(Row["rule_ctr_3"], 0); }
		set { Row["rule_ctr_3"] = value; }
	}

	public  int  Rule_ctr_4 {
		get { return Def<int>(Row["rule_ctr_4"], 0); }
		set { Row["rule_ctr_4"] = value; }
	}

	public  int  Rule_ctr_5 {
		get { return Def<int>(Row["rule_ctr_5"], 0); }
		set { Row["rule_ctr_5"] = value; }
	}

	public  int  S_rule_ctr_0 {
		get { return Def<int>(Row["s_rule_ctr_0"], 0); }
		set { Row["s_rule_ctr_0"] = value; }
	}

	public  int  S_rule_ctr_1 {
		get { return Def<int>(Row["s_rule_ctr_1"], 0); }
		set { Row["s_rule_ctr_1"] = value; }
	}

	public  int  S_rule_ctr_2 {
		get { return Def<int>(Row["s_rule_ctr_2"], 0); }
		set { Row["s_rule_ctr_2"] = value; }
	}

	public  int  S_rule_ctr_3 {
		get { return Def<int>(Row["s_rule_ctr_3"], 0); }
		set { Row["s_rule_ctr_3"] = value; }
	}

	public  int  S_rule_ctr_4 {
		get { return Def<int>(Row["s_rule_ctr_4"], 0); }
		set { Row["s_rule_ctr_4"] = value; }
	}

	public  int  S_rule_ctr_5 {
		get { return Def<int>(Row["s_rule_ctr_5"], 0); }
		set { Row["s_rule_ctr_5"] = value; }
	}

	public  int  Distance {
		get { return Def<int>(Row["distance"], 0); }
		set { Row["distance"] = value; }
	}

	public  int  S_distance {
		get { return Def<int>(Row["s_distance"], 0); }
		set { Row["s_distance"] = value; }
	}

    /// <summary>
    /// Exposes Flag_info as ActionInfoFlag bits. Both casts go through uint so the bit pattern is
    /// kept: a flag set with the top bit on is stored as a negative int and reads back as the same
    /// flags.
    /// </summary>
    public ActionInfoFlag Info
    {
        get { return (ActionInfoFlag) ((uint) Flag_info); }
        set { Flag_info = (int)((uint)value); }
    }

    /// <summary>
    /// Scans the init sources and returns flags describing this row's day, skipping sources for
    /// other drivers. Flags accumulate with |= in list order, so several can be set at once. If
    /// more than one same-day source copies values, the last one wins. For a row dated day D: a
    /// DisabledStartCalculation source dated D-1 gives WasStartCalculation and a DisabledFreeze
    /// source dated D-1 gives WasFreezeEnd, and neither copies values. A source dated D with
    /// StartCalculation or Freeze copies its snapshot, and any other type dated D only sets
    /// HasSnapshots.
    /// </summary>
    internal ActionInfoFlag InitFrom(List<DriverDayActivitiesInit> sources)
    {
        var result = ActionInfoFlag.None;

        foreach (var src in sources)
        {
            // Compares against this row's current Driverid, so the row's key must already be set
            // before the call.
            if (src.Driverid != this.Driverid) continue;

            //special case StartCalculation
            //  why this check? Because of problem with created row as result of init on 1.1. (S_target etc. all 0, etc.)
            if (src.InitType == ActionInitTypes.DisabledStartCalculation && src.Day_date == Day_date.AddDays(-1))
            {
                result |= ActionInfoFlag.WasStartCalculation;

                continue;
            }

            //special case Freeze -> WasFreezeEnd
            if (src.InitType == ActionInitTypes.DisabledFreeze && src.Day_date == Day_date.AddDays(-1))
            {
                result |= ActionInfoFlag.WasFreezeEnd;

                continue;
            }

            //normal case
            if (src.Day_date == Day_date)
            {
                // For same-day sources, only the two enabled init types overwrite this row's
                // values; the flag is added before the copy.
                switch (src.InitType)
                {
                    case ActionInitTypes.StartCalculation:
                        result |= ActionInfoFlag.IsStartCalculation;

                        // The copy includes the key columns and Info, while the flags collected in
                        // result are only returned and are not merged into Info here.
                        InitFrom(src);
                        break;

                    case ActionInitTypes.Freeze:
                        result |= ActionInfoFlag.IsFreezeEnd;

                        //IMPORTANT: !!! init other values from src snapshot !!!
                        InitFrom(src);
                        break;

                    default:
                        // Other same-day init types only record that snapshots exist and leave the
                        // row's values unchanged.
                        result |= ActionInfoFlag.HasSnapshots;
                        break;
                }
            }
        }

        // Returns None when no source matched this driver on this day or on the day before.
        return result;
    }

    /// <summary>
    /// Copies one snapshot into this row: the key, To_stamp, Target, the S_ columns, the Saldo and
    /// Allow columns, Info and Timapending. Day totals such as Drive, Work, Report_n and Rule_ctr_n
    /// keep their current values. Of the tima columns without the S_ prefix, only Timarouleweek is
    /// copied.
    /// </summary>
    private void InitFrom(DriverDayActivitiesInit source)
    {
        Driverid                = source.Driverid;
        Day_date                = source.Day_date;
        Timezone                = source.Timezone;

        To_stamp                = source.To_stamp;

        Target                  = source.Target;

        S_target                = source.S_target;
        S_drive                 = source.S_drive;
        S_work                  = source.S_work;
        S_short_pause           = source.S_short_pause;
        S_standby               = source.S_standby;
        S_DriveExternal         = source.S_DriveExternal;
        S_WorkExternal          = source.S_WorkExternal;
        S_ShortPauseExternal    = source.S_ShortPauseExternal;
        S_StandbyExternal       = source.S_StandbyExternal;
        S_other                 = source.S_other;
        S_other_law             = source.S_other_law;
        S_report_0              = source.S_report_0;
        S_report_1              = source.S_report_1;
        S_report_2              = source.S_report_2;
        S_report_3              = source.S_report_3;
        S_report_4              = source.S_report_4;

        Saldo                   = source.Saldo;
        Saldo_standby           = source.Saldo_standby;
        Saldo_vacation          = source.Saldo_vacation;
        Saldo_law               = source.Saldo_law;
        Saldo_standby_law       = source.Saldo_standby_law;
        Allow_week_law          = source.Allow_week_law;
        Allow_standby_week_law  = source.Allow_standby_week_law;

        S_timawork              = source.S_timawork;
        S_timashortwork         = source.S_timashortwork;
        S_timaroule             = source.S_timaroule;
        Timarouleweek           = source.Timarouleweek;
        S_timarouleweek         = source.S_timarouleweek;

        S_rule_ctr_0            = source.S_rule_ctr_0;
        S_rule_ctr_1            = source.S_rule_ctr_1;
        S_rule_ctr_2            = source.S_rule_ctr_2;
        S_rule_ctr_3            = source.S_rule_ctr_3;
        S_rule_ctr_4            = source.S_rule_ctr_4;
        S_rule_ctr_5            = source.S_rule_ctr_5;
      
        // Info writes Flag_info, replacing any flags the row held before.
        Info                    = source.Info;
        Timapending             = source.Timapending;
    }

    /// <summary>
    /// Counts the report columns lazily. Starting from -1, the loop increments first and then tests
    /// whether report_N exists, so it stops at the first missing index. With report_0 to report_4
    /// present the tests pass for 0 to 4 and fail at 5, giving 5; without report_0 the result is 0.
    /// The count is cached per row instance.
    /// </summary>
    public int ReportColumns
    {
        get
        {
            if (_reportColumns < 0)//initial value
            {
                do
                {
                    _reportColumns++;
                }
                while (Row.Table.Columns.Contains("report_" + _reportColumns));
            }
            return _reportColumns;
        }
    }

	/// <summary>
	/// Returns 0.0 for an index at or beyond ReportColumns instead of touching the row; the index
	/// is expected to be non-negative.
	/// </summary>
	public double GetReport(int index)
	{
        if (index >= ReportColumns) return 0.0;

        return Def<double>(Row["report_" + index], 0.0);
	}

	/// <summary>
	/// Uses the same bound as GetReport, counted from the report_ columns, and reads the matching
	/// s_report_ column.
	/// </summary>
	public double GetS_report(int index)
	{
        if (index >= ReportColumns) return 0.0;

        return Def<double>(Row["s_report_" + index], 0.0);
    }

	/// <summary>
	/// Sets the day value and the running value to the same number, e.g. InitReport(2, 1.5) writes
	/// 1.5 to both report_2 and s_report_2. It returns false and writes nothing when the index is
	/// past ReportColumns.
	/// </summary>
	public bool InitReport(int index, double val)
	{
        if (index >= ReportColumns) return false;

        Row["report_" + index] = val;
        Row["s_report_" + index] = val;
        return true;
    }

    /// <summary>
    /// Adds val to the day value and, through AddSaldoReport, to the running value, so both move by
    /// the same amount. For example, report_1 = 2.0, s_report_1 = 10.0 and val 0.5 give 2.5 and
    /// 10.5. It returns false and changes nothing when the index is past ReportColumns.
    /// </summary>
    public bool AddReport(int index, double val)
    {
        if (index >= ReportColumns) return false;

        Row["report_" + index] = GetReport(index) + val;
        AddSaldoReport(index, val);
        return true;
    }

    /// <summary>
    /// Adds only to the running s_report_ column. It has no bound check of its own, so the index
    /// must name an existing column, as AddReport ensures.
    /// </summary>
    public void AddSaldoReport(int index, double val)
    {
        Row["s_report_" + index] = GetS_report(index) + val;
    }

    /// <summary>
    /// Reads rule_ctr_N with fallback 0. Unlike the report helpers there is no bound check, so the
    /// column must exist; indexes 0 to 5 have named properties.
    /// </summary>
    public int GetRuleCtr(int index)
    {
        return Def<int>(Row["rule_ctr_" + index], 0);
    }

    public int GetS_ruleCtr(int index)
    {
        return Def<int>(Row["s_rule_ctr_" + index], 0);
    }

    /// <summary>
    /// Adds val to both the day counter and its running s_rule_ctr_ counter, and returns true
    /// whenever neither write throws.
    /// </summary>
    public bool AddRuleCtr(int index, int val)
    {
        Row["rule_ctr_" + index] = GetRuleCtr(index) + val;
        Row["s_rule_ctr_" + index] = GetS_ruleCtr(index) + val;
        return true;
    }
}
}
