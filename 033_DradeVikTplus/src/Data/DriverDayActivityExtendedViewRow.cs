/*
 * Wraps one DataRow of a driver day activity view and turns its raw columns into the minute totals
 * and balances used for paid time and law working time. Each column has a typed accessor. Derived
 * properties combine those columns with law settings fetched lazily from the owning
 * DriverDayActivityExtendedViewTbl by the row's Law id, and with table-wide limits such as
 * MaxStandbyPaidSupplement and the shift limits. Day totals count only on rows whose Source is
 * "a", and messages only on "m". Supplement texts and colours come from per-language lists that
 * are built on first use and cached in the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.TPlus.Common;
using DradeVik.TPlus.Common.Language;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Utils;
using TachoPlus.Infringements;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Common;

namespace DradeVik.Tplus.Data
{
	//DataRow Klasse für:  dss_driver_day_activity_extended_view
	public class DriverDayActivityExtendedViewRow : EntityRow
	{
		/// <summary>
		/// Owning table that supplies law settings, limits and supplement data. It is set only by
		/// the three-argument constructor, so any member reading it or LocalLaw needs a row built
		/// that way.
		/// </summary>
		private DriverDayActivityExtendedViewTbl _sourceTbl;
		
		
		/// <summary>
		/// The next four fields are tri-state caches of law flags: -1 means not read yet, 1 true
		/// and 0 false. After the first read, the row stops asking LocalLaw for that flag.
		/// </summary>
		int _standbyIsLawWork = -1;
		int _shortPauseIsSoldWork = -1;
		int _shortPauseIsLawWork = -1;
		int _timaIsWorkLaw = -1;
		/// <summary>
		/// Switches IsWork, PaidWorkingMinutes, PaidSaldoMinutes and PaidPrevSaldoMinutes to their
		/// tima-only branches when true; nothing in this class sets it.
		/// </summary>
		bool _timaOnlyIsPaid = false;
		
		/// <summary>
		/// Cached law settings for this row's Law id, filled on first access by LocalLaw.
		/// </summary>
		LawSettings _localLaw = null;
		


		/// <summary>
		/// Leaves _sourceTbl null, so LocalLaw, the supplement members and anything that uses the
		/// table limits cannot be used on rows built this way.
		/// </summary>
		public DriverDayActivityExtendedViewRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
		{
		}

		#region DefineDataAccessors

		/// <summary>
		/// Every accessor in this region reads one column of the view by name through Def, passing
		/// the type's default as the fallback. Reading a column that is not in the row's table
		/// makes the DataRow indexer throw.
		/// </summary>
		public Int64 Ix_driver { get {return Def<Int64>(Row["ix_driver"], default(Int64)); } }
		public string Name { get {return Def<string>(Row["name"], default(string)); } }
		public string Id_personal { get {return Def<string>(Row["id_personal"], default(string)); } }
		public DateTime Date_b { get {return Def<DateTime>(Row["date_b"], default(DateTime)); } }
		public string Fullpath { get {return Def<string>(Row["fullpath"], default(string)); } }
		public DateTime Date_start { get {return Def<DateTime>(Row["date_start"], default(DateTime)); } }
		public DateTime Date_end { get {return Def<DateTime>(Row["date_end"], default(DateTime)); } }
		public DateTime Start_calculation { get { return Def<DateTime>(Row["start_calculation"], default(DateTime)); } }
		public Int64 Lang { get {return Def<Int64>(Row["lang"], default(Int64)); } }
		public Int64 Law { get {return Def<Int64>(Row["law"], default(Int64)); } }
		public Double Saldo_intern { get {return Def<Double>(Row["saldo_intern"], default(Double)); } }
		public Double Saldo_vacation_intern { get {return Def<Double>(Row["saldo_vacation_intern"], default(Double)); } }
		public string Source { get {return Def<string>(Row["source"], default(string)); } }
		public Int32 Sequence { get {return Def<Int32>(Row["sequence"], default(Int32)); } }
		public string Text { get {return Def<string>(Row["text"], default(string)); } }
		public DateTime Day_date { get {return Def<DateTime>(Row["day_date"], default(DateTime)); } }
		public Int32 Target { get {return Def<Int32>(Row["target"], default(Int32)); } }
        public Int32 Drive { get { return Def<Int32>(Row["drive"], default(Int32)); } }
        public Int32 Work { get {return Def<Int32>(Row["work"], default(Int32)); } }
		public Int32 Standby { get {return Def<Int32>(Row["standby"], default(Int32)); } }
		public Int32 DriveExternal { get {return Def<Int32>(Row["drive_external"], default(Int32)); } }
        public Int32 WorkExternal { get {return Def<Int32>(Row["work_external"], default(Int32)); } }
		public Int32 StandbyExternal { get {return Def<Int32>(Row["standby_external"], default(Int32)); } }
		public Int32 ShortPauseExternal { get {return Def<Int32>(Row["short_pause_external"], default(Int32)); } }
		public Int32 S_DriveExternal { get { return Def<Int32>(Row["s_drive_external"], default(Int32)); } }
		public Int32 S_WorkExternal { get { return Def<Int32>(Row["s_work_external"], default(Int32)); } }
		public Int32 S_StandbyExternal { get { return Def<Int32>(Row["s_standby_external"], default(Int32)); } }
		public Int32 S_ShortPauseExternal { get { return Def<Int32>(Row["s_short_pause_external"], default(Int32)); } }
        public Int32 Vacation { get {return Def<Int32>(Row["vacation"], default(Int32)); } }
		public Int32 Other { get {return Def<Int32>(Row["other"], default(Int32)); } }
		public Int32 Other_law { get {return Def<Int32>(Row["other_law"], default(Int32)); } }
		public Int32 Short_pause { get {return Def<Int32>(Row["short_pause"], default(Int32)); } }
		public Double Report_0 { get { return Def<Double>(Row["report_0"], default(Double)); } }
		public Double Report_1 { get { return Def<Double>(Row["report_1"], default(Double)); } }
		public Double Report_2 { get { return Def<Double>(Row["report_2"], default(Double)); } }
		public Double Report_3 { get { return Def<Double>(Row["report_3"], default(Double)); } }
		public Double Report_4 { get { return Def<Double>(Row["report_4"], default(Double)); } }
		public Double Report_addition_balance { get {return Def<Double>(Row["report_addition_balance"], default(Double)); } }
		public Int32 S_target { get {return Def<Int32>(Row["s_target"], default(Int32)); } }
        public Int32 S_drive { get {return Def<Int32>(Row["s_drive"], default(Int32)); } }
        public Int32 S_work { get {return Def<Int32>(Row["s_work"], default(Int32)); } }
        public Int32 S_short_pause { get {return Def<Int32>(Row["s_short_pause"], default(Int32)); } }
		public Int32 S_standby { get {return Def<Int32>(Row["s_standby"], default(Int32)); } }
		public Int32 S_other { get {return Def<Int32>(Row["s_other"], default(Int32)); } }
		public Int32 S_other_law { get {return Def<Int32>(Row["s_other_law"], default(Int32)); } }
		public Double S_report_0 { get { return Def<Double>(Row["s_report_0"], default(Double)); } }
		public Double S_report_1 { get { return Def<Double>(Row["s_report_1"], default(Double)); } }
		public Double S_report_2 { get { return Def<Double>(Row["s_report_2"], default(Double)); } }
		public Double S_report_3 { get { return Def<Double>(Row["s_report_3"], default(Double)); } }
		public Double S_report_4 { get { return Def<Double>(Row["s_report_4"], default(Double)); } }
		public Int32 Saldo { get { return Def<Int32>(Row["saldo"], default(Int32)); } }
		public Int32 Saldo_standby { get { return Def<Int32>(Row["saldo_standby"], default(Int32)); } }
		public Int32 Saldo_vacation { get { return Def<Int32>(Row["saldo_vacation"], default(Int32)); } }
		public Int32 Saldo_law { get {return Def<Int32>(Row["saldo_law"], default(Int32)); } }
		public Int32 Saldo_standby_law { get {return Def<Int32>(Row["saldo_standby_law"], default(Int32)); } }
		public Double Saldo_report { get {return Def<Double>(Row["saldo_report"], default(Double)); } }
		public Double Saldo_report_standby{ get {return Def<Double>(Row["saldo_report_standby"], default(Double)); } }
		public Int32 Allow_week_law { get { return Def<Int32>(Row["allow_week_law"], default(Int32)); } }
		public Int32 Allow_standby_week_law { get { return Def<Int32>(Row["allow_standby_week_law"], default(Int32)); } }
		public Int32 Flag_info { get {return Def<Int32>(Row["flag_info"], default(Int32)); } }
		public byte Timapending { get { return Def<byte>(Row["timapending"], default(byte)); } }
		public Int32 Timawork { get {return Def<Int32>(Row["timawork"], default(Int32)); } }
		public Int32 Timashortwork { get { return Def<Int32>(Row["timashortwork"], default(Int32)); } }
		public Int32 Timaroule { get {return Def<Int32>(Row["timaroule"], default(Int32)); } }
		public Int32 S_timawork { get {return Def<Int32>(Row["s_timawork"], default(Int32)); } }
		public Int32 S_timashortwork { get { return Def<Int32>(Row["s_timashortwork"], default(Int32)); } }
		public Int32 S_timaroule { get { return Def<Int32>(Row["s_timaroule"], default(Int32)); } }
		public Int32 Flag_info1 { get {return Def<Int32>(Row["flag_info1"], default(Int32)); } }
		public Int64 D_id_event { get {return Def<Int64>(Row["d_id_event"], default(Int64)); } }
		public Int64 D_id_event_end { get {return Def<Int64>(Row["d_id_event_end"], default(Int64)); } }
		public Int32 D_mt_from { get {return Def<Int32>(Row["d_mt_from"], default(Int32)); } }
		public Int32 D_mt_to { get {return Def<Int32>(Row["d_mt_to"], default(Int32)); } }
		public Int32 D_mt_duration { get {return Def<Int32>(Row["d_mt_duration"], default(Int32)); } }
		public Int32 D_flag_activity { get {return Def<Int32>(Row["d_flag_activity"], default(Int32)); } }
		public Int64 M_id_timaroule { get {return Def<Int64>(Row["m_id_timaroule"], default(Int64)); } }
		public Int32 M_mt_from { get {return Def<Int32>(Row["m_mt_from"], default(Int32)); } }
		public Int32 M_mt_to { get {return Def<Int32>(Row["m_mt_to"], default(Int32)); } }
		public Int32 M_mt_duration { get {return Def<Int32>(Row["m_mt_duration"], default(Int32)); } }
		public Int32 M_mt_value1 { get {return Def<Int32>(Row["m_mt_value1"], default(Int32)); } }
		public Int32 M_mt_value2 { get {return Def<Int32>(Row["m_mt_value2"], default(Int32)); } }
		public DateTime M_ack { get {return Def<DateTime>(Row["m_ack"], default(DateTime)); } }
		public Int64 R_id_timaday { get {return Def<Int64>(Row["r_id_timaday"], default(Int64)); } }
		public string R_label { get {return Def<string>(Row["r_label"], default(string)); } }
		public Int32 R_mt_from { get {return Def<Int32>(Row["r_mt_from"], default(Int32)); } }
		public Int32 R_mt_to { get {return Def<Int32>(Row["r_mt_to"], default(Int32)); } }
		public Int32 R_mt_limit { get {return Def<Int32>(Row["r_mt_limit"], default(Int32)); } }
		public Int16 R_enum_type{ get {return Def<Int16>(Row["r_enum_type"], default(Int16)); } }
		public Int32 R_flag_action { get {return Def<Int32>(Row["r_flag_action"], default(Int32)); } }
		public Double R_actionmultiplier { get {return Def<Double>(Row["r_actionmultiplier"], default(Double)); } }
		public string R_message { get {return Def<string>(Row["r_message"], default(string)); } }
		public Int32 R_idcounter { get {return Def<Int32>(Row["r_idcounter"], default(Int32)); } }
		public Double R_countermultiplier { get {return Def<Double>(Row["r_countermultiplier"], default(Double)); } }
		public DateTime R_firstused { get {return Def<DateTime>(Row["r_firstused"], default(DateTime)); } }
		public Int32 S1_id { get {return Def<Int32>(Row["s1_id"], default(Int32)); } }
		public Int32 S1_basetypeid { get {return Def<Int32>(Row["s1_basetypeid"], default(Int32)); } }
		public Int16 S1_mode { get {return Def<Int16>(Row["s1_mode"], default(Int16)); } }
		public Int32 S1_code { get {return Def<Int32>(Row["s1_code"], default(Int32)); } }
		public string S1_value { get {return Def<string>(Row["s1_value"], default(string)); } }
		public Int32 S1_value_minutes { get {return Def<Int32>(Row["s1_value_minutes"], default(Int32)); } }
		public Int32 S2_id { get {return Def<Int32>(Row["s2_id"], default(Int32)); } }
		public Int32 S2_basetypeid { get {return Def<Int32>(Row["s2_basetypeid"], default(Int32)); } }
		public Int16 S2_mode { get {return Def<Int16>(Row["s2_mode"], default(Int16)); } }
		public Int32 S2_code { get {return Def<Int32>(Row["s2_code"], default(Int32)); } }
		public string S2_value { get { return Def<string>(Row["s2_value"], default(string)); } }
		public Int32 S2_value_minutes { get { return Def<Int32>(Row["s2_value_minutes"], default(Int32)); } }
		public Int32 S3_id { get {return Def<Int32>(Row["s3_id"], default(Int32)); } }
		public Int32 S3_basetypeid { get {return Def<Int32>(Row["s3_basetypeid"], default(Int32)); } }
		public Int16 S3_mode { get {return Def<Int16>(Row["s3_mode"], default(Int16)); } }
		public Int32 S3_code { get {return Def<Int32>(Row["s3_code"], default(Int32)); } }
		public string S3_value { get {return Def<string>(Row["s3_value"], default(string)); } }
		public Int32 S3_value_minutes { get {return Def<Int32>(Row["s3_value_minutes"], default(Int32)); } }
		public Int32 Unakmsgs { get { return Def<Int32>(Row["unakmsgs"], default(Int32)); } }
		public Int32 Fuels { get { return Def<Int32>(Row["fuels"], default(Int32)); } }
		public Int32 Attests { get { return Def<Int32>(Row["attests"], default(Int32)); } }
		public string Expenses_summary { get { return Def<string>(Row["expenses_summary"], default(string)); } }
		public Int32 Expenses { get { return Def<Int32>(Row["expenses"], default(Int32)); } }
		public Double Expense_values { get { return Def<Double>(Row["expense_values"], default(Double)); } }
		public Int32 Supplwages { get { return Def<Int32>(Row["supplwages"], default(Int32)); } }
		public Int32 Remarks { get {return Def<Int32>(Row["remarks"], default(Int32)); } }
		public Int32 Notes { get {return Def<Int32>(Row["notes"], default(Int32)); } }

		/// <summary>
		/// The rule counter properties are writable: their setters store straight into the DataRow,
		/// so later reads, and any consumer of the row, see the new value.
		/// </summary>
		public Int16 Rule_ctr_type { get {return Def<Int16>(Row["rule_ctr_type"], default(Int16)); } 
			set {Row["rule_ctr_type"] = value; }
		}
		public Int32 Rule_ctr_0 { get { return Def<Int32>(Row["rule_ctr_0"], default(Int32)); } 
			set {Row["rule_ctr_0"] = value; }
		}
		public Int32 Rule_ctr_1 {get {return Def<Int32>(Row["rule_ctr_1"], default(Int32)); } 
			set {Row["rule_ctr_1"] = value; }
		}
		public Int32 Rule_ctr_2 { get { return Def<Int32>(Row["rule_ctr_2"], default(Int32)); } 
			set {Row["rule_ctr_2"] = value; }
		}
		public Int32 Rule_ctr_3 {get {return Def<Int32>(Row["rule_ctr_3"], default(Int32)); } 
			set {Row["rule_ctr_3"] = value; }
		}
		public Int32 Rule_ctr_4{ get {return Def<Int32>(Row["rule_ctr_4"], default(Int32)); } 
			set {Row["rule_ctr_4"] = value; }
		}
		public Int32 Rule_ctr_5 {get {return Def<Int32>(Row["rule_ctr_5"], default(Int32)); } 
			set {Row["rule_ctr_5"] = value; }
		}

		public Int32 S_rule_ctr_0 {get {return Def<Int32>(Row["s_rule_ctr_0"], default(Int32)); } 
			set {Row["s_rule_ctr_0"] = value; }
		}
		public Int32 S_rule_ctr_1 {get {return Def<Int32>(Row["s_rule_ctr_1"], default(Int32)); } 
			set {Row["s_rule_ctr_1"] = value; }
		}
		public Int32 S_rule_ctr_2 {get {return Def<Int32>(Row["s_rule_ctr_2"], default(Int32)); } 
			set {Row["s_rule_ctr_2"] = value; }
		}
		public Int32 S_rule_ctr_3 {get {return Def<Int32>(Row["s_rule_ctr_3"], default(Int32)); } 
			set {Row["s_rule_ctr_3"] = value; }
		}
		public Int32 S_rule_ctr_4 {get {return Def<Int32>(Row["s_rule_ctr_4"], default(Int32)); } 
			set {Row["s_rule_ctr_4"] = value; }
		}
		public Int32 S_rule_ctr_5 { get { return Def<Int32>(Row["s_rule_ctr_5"], default(Int32)); } 
			set {Row["s_rule_ctr_5"] = value; }
		}

		public DateTime Date_log {get {return Def<DateTime>(Row["date_log"], default(DateTime)); } }
		public string Log_user {get {return Def<string>(Row["log_user"], default(string)); } }
		public string log_win_user {get {return Def<string>(Row["Log_win_user"], default(string)); } }
		/// <summary>
		/// The prev columns hold the balances carried in from before this day. The PrevSaldo
		/// properties further down replace them with start values or zero on start days.
		/// </summary>
		public Int32 S_prev_target {get {return Def<Int32>(Row["s_prev_target"], default(Int32)); } }
		public Int32 S_prev_drive { get { return Def<Int32>(Row["s_prev_drive"], default(Int32)); } }
		public Int32 S_prev_work {get {return Def<Int32>(Row["s_prev_work"], default(Int32)); } }
		public Int32 S_prev_short_pause { get { return Def<Int32>(Row["s_prev_short_pause"], default(Int32)); } }
		public Int32 S_prev_standby {get {return Def<Int32>(Row["s_prev_standby"], default(Int32)); } }
		public Int32 S_prev_other {get {return Def<Int32>(Row["s_prev_other"], default(Int32)); } }
		public Int32 S_prev_other_law {get {return Def<Int32>(Row["s_prev_other_law"], default(Int32)); } }
		public Double S_prev_report_0 { get {return Def<Double>(Row["s_prev_report_0"], default(Double)); } }
		public Double S_prev_report_1 { get {return Def<Double>(Row["s_prev_report_1"], default(Double)); } }
		public Double S_prev_report_2 { get {return Def<Double>(Row["s_prev_report_2"], default(Double)); } }
		public Double S_prev_report_3 { get {return Def<Double>(Row["s_prev_report_3"], default(Double)); } }
		public Double S_prev_report_4 { get {return Def<Double>(Row["s_prev_report_4"], default(Double)); } }
		public Int32 Prev_saldo { get {return Def<Int32>(Row["prev_saldo"], default(Int32)); } }
		public Int32 Prev_saldo_standby { get {return Def<Int32>(Row["prev_saldo_standby"], default(Int32)); } }
		public Double Prev_saldo_report { get {return Def<Double>(Row["prev_saldo_report"], default(Double)); } }
		public Double Prev_saldo_report_standby { get {return Def<Double>(Row["prev_saldo_report_standby"], default(Double)); } }
		public Int32 Prev_saldo_vacation { get {return Def<Int32>(Row["prev_saldo_vacation"], default(Int32)); } }
		public Int32 Prev_saldo_law { get {return Def<Int32>(Row["prev_saldo_law"], default(Int32)); } }
		public Int32 Prev_saldo_standby_law { get { return Def<Int32>(Row["prev_saldo_standby_law"], default(Int32)); } }
		public Int32 S_prev_timawork { get { return Def<Int32>(Row["s_prev_timawork"], default(Int32)); } }
		public Int32 S_prev_timashortwork{ get { return Def<Int32>(Row["s_prev_timashortwork"], default(Int32)); } }
		public Int32 S_prev_timaroule { get {return Def<Int32>(Row["s_prev_timaroule"], default(Int32)); } }

		/// <summary>
		/// Writable like the other rule counters; the setter writes into the underlying DataRow.
		/// </summary>
		public Int32 S_prev_rule_ctr_0{ get { return Def<Int32>(Row["s_prev_rule_ctr_0"], default(Int32)); } 
			set {Row["s_prev_rule_ctr_0"] = value; }
		}
		public Int32 S_prev_rule_ctr_1{get {return Def<Int32>(Row["s_prev_rule_ctr_1"], default(Int32)); } 
			set {Row["s_prev_rule_ctr_1"] = value; }
		}
		public Int32 S_prev_rule_ctr_2 {get {return Def<Int32>(Row["s_prev_rule_ctr_2"], default(Int32)); } 
			set {Row["s_prev_rule_ctr_2"] = value; }
		}
		public Int32 S_prev_rule_ctr_3 {get {return Def<Int32>(Row["s_prev_rule_ctr_3"], default(Int32)); } 
			set {Row["s_prev_rule_ctr_3"] = value; }
		}
		public Int32 S_prev_rule_ctr_4 {get {return Def<Int32>(Row["s_prev_rule_ctr_4"], default(Int32)); } 
			set {Row["s_prev_rule_ctr_4"] = value; }
		}
		public Int32 S_prev_rule_ctr_5 {get {return Def<Int32>(Row["s_prev_rule_ctr_5"], default(Int32)); } 
			set {Row["s_prev_rule_ctr_5"] = value; }
		}

		public string Act_ids_id_name {get {return Def<string>(Row["act_ids_id_name"], default(string)); } }

		public string Termdisp_name {get {return Def<string>(Row["termdisp_name"], default(string)); } }
		public string Termdisp_message {get {return Def<string>(Row["termdisp_message"], default(string)); } }
		public Int32 Termdisp_type_terminal {get {return Def<Int32>(Row["termdisp_type_terminal"], default(Int32)); } }
		public DateTime Shift_start { get {return Def<DateTime>(Row["shift_start"], default(DateTime)); } }
		public DateTime Shift_end {get {return Def<DateTime>(Row["shift_end"], default(DateTime)); } }
		public DateTime Shift_chain {get {return Def<DateTime>(Row["shift_chain"], default(DateTime)); } }
		public Int32 Shift_type {get {return Def<Int32>(Row["shift_type"], default(Int32)); } }
		public Int32 Shift_duration {get {return Def<Int32>(Row["shift_duration"], default(Int32)); } }
		public DateTime End_freeze {get {return Def<DateTime>(Row["end_freeze"], default(DateTime)); } }

		public Int32 Distance {get {return Def<Int32>(Row["distance"], default(Int32)); } }
		public Int32 S_distance {get {return Def<Int32>(Row["s_distance"], default(Int32)); } }
		public Int32 Prev_distance { get { return Def<Int32>(Row["prev_distance"], default(Int32)); } }
		public Int32 S_prev_distance { get { return Def<Int32>(Row["s_prev_distance"], default(Int32)); } }

		#endregion

		/// <summary>
		/// Constructor for rows that need law settings and table limits; it keeps the owning table
		/// for later lazy lookups.
		/// </summary>
		public DriverDayActivityExtendedViewRow(DriverDayActivityExtendedViewTbl sourceTbl,SqlConnection sqlc, DataRow row) : base(sqlc, row)
		{
			_sourceTbl = sourceTbl;
		}

		/// <summary>
		/// Reads a different flag set depending on Source: the Info flags for "a", the Activity
		/// flags for "d". Every other source gives false.
		/// </summary>
		public bool ManualCorrection { 
			get	
			{
				// Checks that the full FromManual bit pattern is present, not just any bit of it.
				if (this.Source == "a")
					return (((int)this.Info & (int)ActionInfoFlag.FromManual) == (int)ActionInfoFlag.FromManual);
				else if (this.Source == "d")
					return (((int)this.Activity & (int)ActivityDetailFlags.ManualCorrection) == (int)ActivityDetailFlags.ManualCorrection);
				else 
					return false;
			} 
		}
		public bool IsNotPaid
		{
			// True when the IsNotPaid bit is set in Flag_info. It zeroes several paid totals and
			// balances below while leaving the law totals untouched.
			get {return (((int)Info & (int)DradeVik.Tplus.Common.Tima.ActionInfoFlag.IsNotPaid) == (int)DradeVik.Tplus.Common.Tima.ActionInfoFlag.IsNotPaid);}
		}
        public ActivityDetailFlags Activity
        {
            get
            { 
                // Reinterprets the raw flag integer as activity flags without checking it, so
                // unknown bits pass through.
                return (ActivityDetailFlags)D_flag_activity;
            }
        }
		
		public ActionInfoFlag Info
		{
			get 
			{
				// Raw Flag_info cast to ActionInfoFlag; used by ManualCorrection, IsNotPaid and
				// DataChanged.
				return (ActionInfoFlag)Flag_info;
			}
		}
		
		//return the type of activity or type of not working time
		//4: full working time
		//3: standby
		//2: drive
		//1: not working time
		public int ActivityGroup
		{
			// The checks run in priority order. A row flagged as both Work and Drive reports 4,
			// because Work is tested first. A row with none of the four flags gives 0.
			get
			{
				if ((Activity & ActivityDetailFlags.Work) == ActivityDetailFlags.Work)
				{
					return 4;
				}
				if ((Activity & ActivityDetailFlags.Standby) == ActivityDetailFlags.Standby)
				{
					return 3;
				}
				if ((Activity & ActivityDetailFlags.Drive) == ActivityDetailFlags.Drive)
				{
					return 2;
				}
				if ((Activity & ActivityDetailFlags.FlagTactSleepTime) == ActivityDetailFlags.FlagTactSleepTime)
				{
					return 1;
				}
				return 0;
			}
		}
		
		//check if the activity is from type working time
		public bool IsWork
		{
			get
			{
				// In tima-only mode only group 4 counts. Otherwise StandbyIsWork decides whether
				// the threshold is above 0 or above 1: with it, group 1 counts too; without it,
				// only drive, standby and work count.
				if (_timaOnlyIsPaid)
				{
					//Tima overlaps only to count full working time
					return (ActivityGroup == 4);
				} else
				{
					// Reads LocalLaw directly on every call instead of through one of the cached
					// flag fields.
					if (LocalLaw.StandbyIsWork)
						return (ActivityGroup > 0);
					else
						return (ActivityGroup > 1);
				}
			}
		}
		
		//return working minutes if the event is from type working time
		public int ActivityWork
		{
			get
			{
				// Uses the detail duration D_mt_duration, not the aggregated Work column. A
				// 45-minute work event gives 45, and a sleep-time event without StandbyIsWork
				// gives 0.
				return (IsWork ? D_mt_duration : 0);
			}
		}
		
		//Standbytime count for law laws (one time to 45 minutes if in combination with short working pauses)
		//TRUE for standby is work as law work
		public bool StandbyIsLawWork
		{
			get
			{
				// The law setting is read once and stored as 1 or 0. Later changes to the
				// LawSettings object therefore do not reach this row.
				if (_standbyIsLawWork == -1)
					_standbyIsLawWork = (LocalLaw.StandbyIsLawWork ? 1 : 0);
				return (_standbyIsLawWork == 1);
			}
		}
		
		//Short pauses count for a paid time
		//TRUE for standby short pauses are work as paid work
		public bool ShortPauseIsSoldWork
		{
			get
			{
				// Same caching pattern as StandbyIsLawWork, for the paid short-pause setting.
				if (_shortPauseIsSoldWork == -1)
					_shortPauseIsSoldWork = (LocalLaw.ShortPauseIsSoldWork ? 1 : 0);
				return (_shortPauseIsSoldWork == 1);
			}
		}
		
		//Short pauses count for a law worktime
		//TRUE for standby short pauses are work as law work
		public bool ShortPauseIsLawWork
		{
			get
			{
				// Same caching pattern, for whether short pauses count as law work.
				if (_shortPauseIsLawWork == -1)
					_shortPauseIsLawWork = (LocalLaw.ShortPauseIsLawWork ? 1 : 0);
				return (_shortPauseIsLawWork == 1);
			}
		}
		
		//Tima registration count for a law worktime
		//TRUE for law work is counted as tima work
		public bool TimaIsWorkLaw
		{
			get
			{
				// Same caching pattern, for whether tima work counts as law work; it selects
				// between WorkMinutes and CardWorkMinutes.
				if (_timaIsWorkLaw == -1)
					_timaIsWorkLaw = (LocalLaw.TimaIsWorkLaw ? 1 : 0);
				return (_timaIsWorkLaw == 1);
			}
		}
		
		//Registrations before the freeze are not permitted to change and only for timing
		public bool IsFrozen
		{
			get
			{
				// The 1970 check treats an empty or default End_freeze as no freeze. With
				// End_freeze on the 10th, a row dated the 9th is frozen and one dated the 10th is
				// not.
				return (End_freeze > new DateTime(1970,1,1) && Day_date < End_freeze);
			}
		}
		
		//access to the actual LawSetting
		//the actual law setting is refershed when the day is initialized
		LawSettings LocalLaw 
		{
			get 
			{ 
				// Looked up once per row through the table's store keyed by Law. The table decides
				// whether rows with the same Law share one LawSettings instance.
				if (_localLaw == null)
					_localLaw = _sourceTbl.LawSettingStoreGetOrAdd(Law);
				return _localLaw;
			}
		}
		
		public string LongName {
			get {
				// Builds "Name [Id_personal]" and adds "  - date" only when Date_end is before
				// 2199-12-31. That date works as the open-ended marker, so drivers without an end
				// date get no suffix.
				string tmp = Name;
				if (Id_personal != "") {
					tmp = tmp + " [" + Id_personal + "]";
				}
				
				if (Date_end < new DateTime(2199, 12, 31)) {
					tmp = tmp + "  - " + Date_end.ToShortDateString();
				}

				return tmp;
			}
		}
		
		public int WorkMinutes
		{
			get
			{
				// Every minute total of this kind returns the column only for Source "a" and 0 for
				// other sources. Sums over mixed rows therefore count only those day rows.
				if (this.Source == "a")
					return Work;
				else
					return 0;
			}
		}
		public int CardWorkMinutes
		{
			get
			{
				// Work minus Timawork: with Work 200 and Timawork 50 this gives 150. It can turn
				// negative if Timawork exceeds Work.
				if (this.Source == "a")
					return Work - this.Timawork;
				else
					return 0;
			}

		}
		public int CardDriveMinutes
		{
			get
			{
				// Drive minutes of "a" rows, and 0 on other rows.
				if (Source == "a")
					return Drive;
				else
					return 0;
			}
		}

		public int CardStandbyMinutes
		{
			get
			{
				// Standby minutes of "a" rows; they are added to law and paid totals only when the
				// matching law flag allows it.
				if (Source == "a")
					return Standby;
				else
					return 0;
			}
		}

		public int CardShortPauseMinutes
		{
			get
			{
				// Short-pause minutes of "a" rows; the law and paid short-pause totals take them
				// over only under their flags.
				if (Source == "a")
					return Short_pause;
				else
					return 0;
			}
		}

		public int LawOtherMinutes
		{
			get
			{
				// Other_law minutes of "a" rows, part of LawMinutes.
				if (Source == "a")
					return Other_law;
				else
					return 0;
			}
		}

		public int PaidOtherMinutes
		{
			get
			{
				// Needs both a paid row and Source "a"; when IsNotPaid is set the Other column is
				// dropped.
				if (!IsNotPaid && Source == "a")
					return Other;
				else
					return 0;
			}
		}

		public int VacationMinutes
		{
			get
			{
				// Vacation minutes of "a" rows; they go into both LawMinutes and PaidMinutes.
				if (Source == "a")
					return Vacation;
				else
					return 0;
			}
		}

		public int TimaWorkMinutes
		{
			get
			{
				// Timawork of "a" rows. It is the only work component of PaidWorkingMinutes in
				// tima-only mode.
				if (Source == "a")
					return Timawork;
				else
					return 0;
			}
		}

		public int TimaOverlapMinutes
		{
			get
			{
				// Always 0, so every sum that adds it is unaffected.
				return 0;
			}
		}

		public int TimaRuleMinutes
		{
			get
			{
				// Timaroule minutes of "a" rows; PaidMinutes adds them on top of the paid working
				// time.
				if (Source == "a")
					return Timaroule;
				else
					return 0;
			}
		}

		public int TimaShortPauseMinutes
		{
			get
			{
				// Timashortwork of "a" rows; short-pause totals add them only when the row also
				// has drive minutes.
				if (Source == "a")
					return Timashortwork;
				else
					return 0;
			}
		}

		public int TargetMinutes
		{
			get
			{
				// Target minutes of "a" rows, and 0 on every other source.
				if (Source == "a")
					return Target;
				else
					return 0;
			}
		}

		public double Report0Minutes
		{
			get
			{
				// The five report totals and the addition balance are doubles, so fractions of a
				// minute survive until a caller rounds them.
				if (Source == "a")
					return Report_0;
				else
					return 0;
			}
		}

		public double Report1Minutes
		{
			get
			{
				if (Source == "a")
					return Report_1;
				else
					return 0;
			}
		}

		public double Report2Minutes
		{
			get
			{
				if (Source == "a")
					return Report_2;
				else
					return 0;
			}
		}

		public double Report3Minutes
		{
			get
			{
				if (Source == "a")
					return Report_3;
				else
					return 0;
			}
		}

		public double Report4Minutes
		{
			get
			{
				// Report_4 for "a" rows, and 0 on every other source.
				if (Source == "a")
					return Report_4;
				else
					return 0;
			}
		}

		public double ReportAdditionBalanceMinutes
		{
			get
			{
				// Kept as a double here; PaidMinutes rounds it away from zero, so 2.5 becomes 3
				// and -2.5 becomes -3.
				if (Source == "a") 
					return Report_addition_balance;
				else
					return 0;
			}
		}

		//minutes of the shortpauses paiod if shortpauses qualits for law working time
		public int LawShortPauseMinutes
		{
			get
			{
				// Stays 0 unless short pauses count as law work. The tima short-pause part is
				// added only when tima work counts for law and the row has drive minutes. Example:
				// card short pause 20, tima short 10, drive 300 gives 30; with drive 0 it gives
				// 20.
				int tmp = 0; 
				if (ShortPauseIsLawWork)
				{
					tmp = CardShortPauseMinutes;
					if (TimaIsWorkLaw && CardDriveMinutes > 0)
					{
						tmp += TimaShortPauseMinutes;
					}
				}
				return tmp;
			}
		}

		//law working time
		//include TimaWork + ShortPause if they are included in working time by this contract
		public int LawWorkMinutes
		{						
			get
			{
				// With TimaIsWorkLaw the full Work column counts, otherwise Work minus Timawork.
				// Example: Work 200, Timawork 50, short pause 20 gives 220 with the flag and 170
				// without it, where the tima short part is also dropped.
				return LawShortPauseMinutes +
				(TimaIsWorkLaw ? this.WorkMinutes : this.CardWorkMinutes);
			}
		}

		//law working time 
		//include also drive and - depends of contract - standbytimes
		public int LawWorkingMinutes
		{
			get
			{
				int tmp;
				// Drive always counts; standby is added only under StandbyIsLawWork. Example: law
				// work 220, drive 300, standby 60 gives 580, or 520 without the flag.
				tmp = LawWorkMinutes + CardDriveMinutes;
				if (StandbyIsLawWork)
					tmp += CardStandbyMinutes;
				return tmp;
			}
		}


		//total pause time calculated to the shifttime (include standbytimes or not, depends of contract)
		public int LawPauseMinutes
		{
			get
			{
				// Always subtracts standby, whatever the contract flags. Example: shift 720, law
				// work 220, drive 300, standby 60 gives a pause of 140.
				return (Shift_duration - (this.LawWorkMinutes + this.CardDriveMinutes + (this.CardStandbyMinutes)));
			}
		}
		
		// Like LawWorkingMinutes, but uses StandbyIsWork, instead of StandbyIsLawWork
		// Reason: The law overhaul in switzerland, effective for drivers driving after 01.09.2017
		// does not use StandbyIsLawWork anymore but only StandbyIsWork
        // Standbytimes count as LawWorkedMinutes and PausedMinutes
		public int LawLegacyWorkingMinutes
        {
            get
            {
                int tmp;
                // Same sum as LawWorkingMinutes, but the standby decision comes from
                // LocalLaw.StandbyIsWork, which is read each time rather than cached.
                tmp = LawWorkMinutes + CardDriveMinutes;
                if (LocalLaw.StandbyIsWork)
                    tmp += CardStandbyMinutes;
                return tmp;
            }
        }
		
		
        //total minutes
        public int LawMinutes
        {
            get
            {
                // Adds law other and vacation minutes to the law working time; all three parts are
                // 0 on rows whose Source is not "a".
                int tmp = LawWorkingMinutes + LawOtherMinutes + VacationMinutes;
                return tmp;
            }
        }
        
		//minutes of the shortpauses paiod if shortpauses qualits for working time
		public int PaidShortPauseMinutes
		{
			get
			{
				// Zero for unpaid rows or when short pauses are not paid work. Unlike the law
				// variant, the tima short-pause part needs only drive minutes and does not depend
				// on TimaIsWorkLaw.
				int tmp = 0; 
				if (!IsNotPaid && ShortPauseIsSoldWork)
				{
					tmp = CardShortPauseMinutes;
					if (CardDriveMinutes > 0)
					{
						tmp += TimaShortPauseMinutes;
					}
				}
				return tmp;
			}
		}

		//Paid working time 
		//include also drive and - depends of contract - standbytimes
		public int PaidWorkingMinutes
		{
			get
			{
				int tmp = 0;
				// An unpaid row yields 0 before any other branch runs.
				if (IsNotPaid)
				{
					tmp = 0;		
				} else if (_timaOnlyIsPaid)
				{
					//working by tolling 
					tmp += TimaWorkMinutes;
					tmp += TimaOverlapMinutes;		
				} else 
				{
					// Normal mode uses the full Work column, so tima work is paid as work here;
					// standby is added only when it counts as work. Example: work 200, drive 300,
					// paid short pause 20, standby 60 gives 520, or 580 with StandbyIsWork.
					tmp += this.WorkMinutes + CardDriveMinutes + PaidShortPauseMinutes;
					if (LocalLaw.StandbyIsWork)
						tmp += CardStandbyMinutes;
				}
				return tmp;
			}
		}

		//total break time calculated to the shifttime (include standbytimes or not, depends of contract)
		public int PauseMinutes
		{
			get
			{
				// When standby is not work, it is subtracted as well so that it does not count as
				// pause. Example: shift 720, paid working 520, standby 60 gives 140; with
				// StandbyIsWork the 60 is already inside the paid working time.
				return (Shift_duration - (PaidWorkingMinutes + (LocalLaw.StandbyIsWork ? 0 : CardStandbyMinutes)));
			}
		}

		//total minutes
		public int PaidMinutes
		{
			get
			{
				// Example: paid working 520, paid other 30, vacation 0, tima rule 15, addition 2.5
				// gives 520+30+0+15+3 = 568; an unpaid row gives 0.
				int tmp = IsNotPaid ? 0 : PaidWorkingMinutes + PaidOtherMinutes + VacationMinutes + TimaRuleMinutes + 
					(int)Math.Round(ReportAdditionBalanceMinutes, 0, MidpointRounding.AwayFromZero);
				return tmp;
			}
		}
		
		//supplement minutes paid standby time
		public int StandbyPaidSupplement
		{
			get
			{
				//standby is fulized
				if (PaidWorkingMinutes >= _sourceTbl.MaxStandbyPaidSupplement || LocalLaw.StandbyIsWork)
					return 0;
				else if (PaidWorkingMinutes + CardStandbyMinutes > _sourceTbl.MaxStandbyPaidSupplement)
					return _sourceTbl.MaxStandbyPaidSupplement - PaidWorkingMinutes; 
				else
					return CardStandbyMinutes;
			}
		}
		
		public int PaidWorkingAndStandbySupplementMinutes 
		{
			// Paid working time plus the capped standby supplement; used together with
			// StandbyMinusStandbySupplementMinutes, which gets the rest of the standby.
			get {return PaidWorkingMinutes + StandbyPaidSupplement;}
		}
		
		public int StandbyMinusStandbySupplementMinutes 
		{
			// The part of card standby that the supplement cap did not cover. With standby 60 and
			// a supplement of 30, this gives 30.
			get {return CardStandbyMinutes - StandbyPaidSupplement;}
		}

		int BaseLawSaldoMinutes
		{
			// Law balance without standby; LawSaldoMinutes chooses between it and the standby
			// variant.
			get {return Saldo_law;}
		}
		public int LawSaldoStandbyMinutes
		{
			get {return Saldo_standby_law;}
		}
		
		int BasePaidSaldoMinutes
		{
			// Zeroed for unpaid rows, which also makes SaldoReportMinutes independent of Saldo on
			// those rows.
			get {return IsNotPaid ? 0 : Saldo;}					
		}

		public int SaldoStandbyPaidMinutes
		{
			// Returns Saldo_standby unchanged; unlike the other paid balances it is not zeroed on
			// unpaid rows.
			get {return Saldo_standby;}
		}
		
		public int SaldoVacationMinutes
		{
			get {return Saldo_vacation;}
		}

		double BasePaidSaldoReportMinutes
		{
			// The report balance used by PaidSaldoMinutes when standby is not work; it is 0 on
			// unpaid rows.
			get {return IsNotPaid ? 0 : Saldo_report;}
		}

		public double SaldoReportStandbyPaidMinutes
		{
			// Standby report balance, 0 on unpaid rows; PaidSaldoMinutes uses it when standby
			// counts as work.
			get {return IsNotPaid ? 0: Saldo_report_standby;}
		}

		public int SaldoCardShortPauseMinutes
		{
			// The Saldo accessors up to SaldoReport4Minutes pass their S_ columns through with no
			// Source or IsNotPaid check.
			get {return this.S_short_pause;}
		}

		public int SaldoLawOtherMinutes
		{
			get {return this.S_other_law;}
		}

		public int SaldoPaidOtherMinutes
		{
			get {return this.S_other;}
		}

		public int SaldoTimaWorkMinutes
		{
			get {return this.S_timawork;}
		}

		public int SaldoTimaRuleMinutes
		{
			get {return this.S_timaroule;}
		}

		public int SaldoTimaOverlapMinutes
		{
			// Always 0, so it adds nothing to PaidSaldoMinutes.
			get {return 0;}
		}

		public double SaldoReport0Minutes
		{
			get {return this.S_report_0;}
		}

		public double SaldoReport1Minutes
		{
			get {return this.S_report_1;}
		}

		public double SaldoReport2Minutes
		{
			get {return this.S_report_2;}
		}

		public double SaldoReport3Minutes
		{
			get {return this.S_report_3;}
		}

		public double SaldoReport4Minutes
		{
			get {return this.S_report_4;}
		}

		public System.Collections.Generic.List<Int32> S1_BasetypeIds{
		    // Reads the column through Def as a list of integers. SupplText joins these ids when
		    // supplements are concatenated.
		    get { return Def<System.Collections.Generic.List<Int32>>(Row["s1_basetypeids"], default(System.Collections.Generic.List<Int32>)); }
		}
		public System.Collections.Generic.List<Int32> S2_BasetypeIds{
		    get { return Def<System.Collections.Generic.List<Int32>>(Row["s2_basetypeids"], default(System.Collections.Generic.List<Int32>)); }
		}
		public System.Collections.Generic.List<Int32> S3_BasetypeIds{
		    get { return Def<System.Collections.Generic.List<Int32>>(Row["s3_basetypeids"], default(System.Collections.Generic.List<Int32>)); }
		}
		public int LawSaldoMinutes
		{
			get 
			{
				int tmp;
				// Starts from the standby or the plain law balance, adds the short-pause balance
				// when short pauses are law work, and removes the tima work balance when tima is
				// not law work. Example: balance 1200, short pause 40, tima 100 gives 1140 with
				// both adjustments.
				if (StandbyIsLawWork)
					tmp = LawSaldoStandbyMinutes;
				else
					tmp = BaseLawSaldoMinutes;
				if (ShortPauseIsLawWork)
				{
					tmp += SaldoCardShortPauseMinutes;
				}
				if (!TimaIsWorkLaw)
				{
					tmp -= SaldoTimaWorkMinutes;
				}
				return tmp;
			}
		}
		
		public int PaidSaldoMinutes
		{
			get
			{
				int tmp;
				// An unpaid row gets 0 before any branch runs.
				if (IsNotPaid)
				{
					tmp = 0;					
				} else if (_timaOnlyIsPaid)
				{
					//working by tolling
					tmp = SaldoTimaWorkMinutes;
					tmp += SaldoTimaOverlapMinutes;					
					// This branch uses the default to-even rounding, so 2.5 becomes 2, while the
					// else branch rounds away from zero and gives 3.
					tmp = tmp + (int)Math.Round(SaldoReportMinutes, 0);
				} else 
				{
					// Chooses the standby or the plain report balance, rounds it away from zero,
					// and adds the short-pause balance when short pauses are paid work.
					if (LocalLaw.StandbyIsWork)
						tmp = (int)Math.Round(SaldoReportStandbyPaidMinutes, 0, MidpointRounding.AwayFromZero);
					else
						tmp = (int)Math.Round(BasePaidSaldoReportMinutes, 0, MidpointRounding.AwayFromZero);
					if (ShortPauseIsSoldWork)
					{
						tmp += SaldoCardShortPauseMinutes;
					}
				}
				return tmp;
			}
		}

		public double SaldoReportMinutes
		{
			// The difference between the report balance and the plain balance. Both are 0 on
			// unpaid rows, so the result is 0 there.
			get {return BasePaidSaldoReportMinutes - BasePaidSaldoMinutes;}
		}
		
		public int ShiftExeed1
		{
			get
			{
				// scheduling correction
				// shift reported as one block but also has been interrupted by the customer
				if ((Shift_end - Shift_start).TotalMinutes - Shift_duration > 60)
				{
					return Shift_duration > _sourceTbl.ShiftExeedLimit1 * 2 ? 1 : 0;
				} else
				{
					// Returns 1 or 0 rather than a bool, so callers can add the results up into
					// counts.
					return Shift_duration > _sourceTbl.ShiftExeedLimit1 ? 1 : 0;
				}
				
			}
		}
		public int ShiftExeed2
		{
			get
			{
				// scheduling correction
				// shift reported as one block but also has been interrupted by the customer
				if ((Shift_end - Shift_start).TotalMinutes - Shift_duration > 60)
				{
					return Shift_duration > _sourceTbl.ShiftExeedLimit2 * 2 ? 1 : 0;
				} else
				{
					return Shift_duration > _sourceTbl.ShiftExeedLimit2 ? 1 : 0;
				}
			}
		}

		public bool IsNewYear
		{
			// True only on 1 January. This compares the full DateTime, so a Day_date with a time
			// part never matches.
			get { return Day_date == new DateTime(Day_date.Year, 1, 1);}
		}
		
		public bool IsStartCalculation
		{
			// Compares with the date part of Start_calculation, while IsLawStart compares full
			// values against Date_start.
			get { return Day_date == Start_calculation.Date;}
		}
		
		public bool IsLawStart
		{
			get { return Day_date == Date_start;}
		}
		
		public bool IsStart
		{
			get 
			{
				// True on either start day; then the S_prev based balances below return 0.
				return (IsStartCalculation || IsLawStart);
			}
		}
		
		int BaseLawPrevSaldoMinutes
		{
			get 
			{
				// Check order: New Year gives 0, then law start gives Saldo_law divided by 60
				// rounded away from zero, otherwise Prev_saldo_law. Example: a law start with
				// Saldo_law 150 gives 2.5, rounded to 3.
				return IsNewYear? 0: IsLawStart ? (int)Math.Round((Saldo_law / 60f), 0, MidpointRounding.AwayFromZero) :  Prev_saldo_law;
			}
		}

		public int LawPrevSaldoStandbyMinutes
		{
			// Same chain as BaseLawPrevSaldoMinutes. It also starts from Saldo_law, not from the
			// standby column, on law start days.
			get { return IsNewYear? 0: IsLawStart ? (int)Math.Round((Saldo_law / 60f), 0, MidpointRounding.AwayFromZero) :  Prev_saldo_standby_law;}
		}
		
		int BasePaidPrevSaldoMinutes
		{
			get 
			{
				// The calculation start is checked first, so a day that is both starts takes
				// Saldo_intern divided by 60, rounded away from zero; 5430 gives 90.5, which
				// becomes 91. A law start alone gives 0, any other day Prev_saldo.
				return IsStartCalculation ? 
				(int)Math.Round(Saldo_intern/60d, 0, MidpointRounding.AwayFromZero) : 
					IsLawStart ? 0 : 
						Prev_saldo;
			}
		}

		public int PrevSaldoStandbyPaidMinutes
		{
			get {
				// Same start handling as BasePaidPrevSaldoMinutes, built on Prev_saldo_standby for
				// ordinary days.
				return IsStartCalculation ? 
				(int)Math.Round(Saldo_intern/60d, 0, MidpointRounding.AwayFromZero) : 
					IsLawStart ? 0 : 
						Prev_saldo_standby;}
		}
		
		public int PrevSaldoVacationMinutes
		{
			// On the calculation start, Saldo_vacation_intern divided by 60 and rounded away from
			// zero; 0 on a law start; otherwise Prev_saldo_vacation.
			get {return IsStartCalculation ? 
				(int)Math.Round(Saldo_vacation_intern/60d, 0, MidpointRounding.AwayFromZero) : 
					IsLawStart ? 0 : 
						Prev_saldo_vacation;}
		}
		
		double BasePaidPrevSaldoReportMinutes
		{
			get 
			{
				// The start value is rounded to a whole number even though the property is a
				// double; only ordinary days keep the fractional Prev_saldo_report.
				return IsStartCalculation ? 
				(int)Math.Round(Saldo_intern/60d, 0, MidpointRounding.AwayFromZero) : 
					IsLawStart ? 0 : 
						Prev_saldo_report;
			}
		}

		public double PrevSaldoReportStandbyPaidMinutes
		{
			get {
				// Same start chain, with Prev_saldo_report_standby on ordinary days.
				return IsStartCalculation ? 
				(int)Math.Round(Saldo_intern/60d, 0, MidpointRounding.AwayFromZero) : 
					IsLawStart ? 0 : 
						Prev_saldo_report_standby;}
		}

		public int PrevSaldoCardShortPauseMinutes
		{
			// The S_prev accessors from here to PrevSaldoReport4Minutes return 0 on any start day,
			// so nothing from before the start is carried in.
			get {return this.IsStart ? 0 : S_prev_short_pause;}
		}
		
		public int PrevSaldoLawOtherMinutes
		{
			get {return this.IsStart ? 0 : S_prev_other_law;}
		}
		
		public int PrevSaldoPaidOtherMinutes
		{
			get {return this.IsStart ? 0 : S_prev_other;}
		}
		
		public int PrevSaldoTimaWorkMinutes
		{
			get {return this.IsStart ? 0 : S_prev_timawork;}
		}
		
		public int PrevSaldoTimaRuleMinutes
		{
			get {return this.IsStart ? 0 : S_prev_timaroule;}
		}

		public int PrevSaldoTimaOverlapMinutes
		{
			// Always 0, matching TimaOverlapMinutes and SaldoTimaOverlapMinutes.
			get {return 0;}
		}
		public double PrevSaldoReport0Minutes
		{
			get {return this.IsStart ? 0 : S_prev_report_0;}
		}
		
		public double PrevSaldoReport1Minutes
		{
			get {return this.IsStart ? 0 : S_prev_report_1;}
		}
		
		public double PrevSaldoReport2Minutes
		{
			get {return this.IsStart ? 0 : S_prev_report_2;}
		}
		
		public double PrevSaldoReport3Minutes
		{
			get {return this.IsStart ? 0 : S_prev_report_3;}
		}
		
		public double PrevSaldoReport4Minutes
		{
			get {return this.IsStart ? 0 : S_prev_report_4;}
		}
		
		public int LawPrevSaldoMinutes
		{
			get 
			{
				int tmp;
				// Mirrors LawSaldoMinutes, but on the previous-balance values with their start-day
				// handling.
				if (StandbyIsLawWork)
					tmp = LawPrevSaldoStandbyMinutes;
				else
					tmp = BaseLawPrevSaldoMinutes;
				if (ShortPauseIsLawWork)
				{
					tmp += PrevSaldoCardShortPauseMinutes;
				}
				if (!TimaIsWorkLaw)
				{
					tmp -= PrevSaldoTimaWorkMinutes;
				}
				return tmp;
			}
		}
		
		public int PaidPrevSaldoMinutes
		{
			get
			{
				int tmp;
				// Mirrors PaidSaldoMinutes but has no IsNotPaid branch, so the carried-in balance
				// is computed even on unpaid rows; this tima-only branch rounds away from zero.
				if (_timaOnlyIsPaid)
				{
					//working by tolling
					tmp = PrevSaldoTimaWorkMinutes;
					tmp += PrevSaldoTimaOverlapMinutes;					
					tmp = tmp +	 (int)Math.Round(PrevSaldoReportMinutes, 0, MidpointRounding.AwayFromZero);
				} else 
				{
					if (LocalLaw.StandbyIsWork)
						tmp = (int)Math.Round(PrevSaldoReportStandbyPaidMinutes, 0, MidpointRounding.AwayFromZero);
					else
						tmp = (int)Math.Round(BasePaidPrevSaldoReportMinutes, 0, MidpointRounding.AwayFromZero);
					if (ShortPauseIsSoldWork)
					{
						tmp += PrevSaldoCardShortPauseMinutes;
					}
				}
				return tmp;
			}
		}
		
		public double PrevSaldoReportMinutes
		{
			// Difference of the two previous base balances; on a calculation start both come from
			// the same Saldo_intern value, so it is 0.
			get {return BasePaidPrevSaldoReportMinutes - BasePaidPrevSaldoMinutes;}
		}
		
		public TimaRouleTypes RuleCounterType
		{
			get 
			{
				// Rule counter type of "a" rows; other sources return 0 cast to the enum.
				if (Source == "a")
					return (TimaRouleTypes)Rule_ctr_type; else
						return 0;
			}
		}

		public bool HasArgNightWork
		{
			get => RuleCounterType == TimaRouleTypes.ArgNightWork;
		}

		public int ArgNightworkMinutes
		{
			// Sum of the first two rule counters of the day. Only HasArgNightWork tells whether
			// they hold night work values.
			get => Rule_ctr_0 + Rule_ctr_1;
		}

		// Minuten in letztem Band
		public int ArgBandNightworkMinutes
		{
			get => Rule_ctr_1;
		}

		// Kalenderjahr
		public int ArgYearNightworkMinutes
		{
			get => S_rule_ctr_0;
		}

		// Anzahl Nachdienste
		public int ArgNightworkDays
		{
			get => S_rule_ctr_2;
		}

		// 1:1 Kompensation
		public int ArgTimeCompensation100OfMinutes
		{
			get => S_rule_ctr_3;
		}

		// Lohnzuschlag 
		public int ArgSalaryCompensationMinutes
		{
			get => S_rule_ctr_4;
		}

		// Lohnzuschlag ab Band
		public int ArgBandTimeSalaryCompensationMinutes
		{
			get => S_rule_ctr_5;
		}

		// Supplement paid wages count

		public int S1MtValue
		{
			// Total minutes of all ';'-separated parts of S1_value, and 0 when the value is null.
			get { return ParseSupplMinutes(this.S1_value); }
		}

		public string S1Short
		{
			// The S1, S2 and S3 text properties differ only in the short/long and driver-language
			// switches given to SupplText; the concatenation mode comes from the table.
			get { return this.SupplText(this.S1_basetypeid, true, false, _sourceTbl.ConcatenateSupplementsString); }
		}

		public string S1Long
		{
			get { return this.SupplText(this.S1_basetypeid, false, false, _sourceTbl.ConcatenateSupplementsString); }
		}
		public string S1ShortDrv
		{
			get { return this.SupplText(this.S1_basetypeid, true, true, _sourceTbl.ConcatenateSupplementsString); }
		}

		public string S1LongDrv
		{
			get { return this.SupplText(this.S1_basetypeid, false, true, _sourceTbl.ConcatenateSupplementsString); }
		}
		
		public System.Drawing.Color S1Color
		{
			get { return this.SupplColor(this.S1_basetypeid); }
		}

		public int S2MtValue
		{
			get { return ParseSupplMinutes(this.S2_value); }
		}
		
		public string S2Short
		{
			get { return this.SupplText(this.S2_basetypeid, true, false, _sourceTbl.ConcatenateSupplementsString); }
		}

		public string S2Long
		{
			get { return this.SupplText(this.S2_basetypeid, false, false, _sourceTbl.ConcatenateSupplementsString); }
		}
		public string S2ShortDrv
		{
			get { return this.SupplText(this.S2_basetypeid, true, true, _sourceTbl.ConcatenateSupplementsString); }
		}

		public string S2LongDrv
		{
			get { return this.SupplText(this.S2_basetypeid, false, true, _sourceTbl.ConcatenateSupplementsString); }
		}

		public System.Drawing.Color S2Color
		{
			get { return this.SupplColor(this.S2_basetypeid); }
		}

		public int S3MtValue
		{
			get { return ParseSupplMinutes(this.S3_value); }
		}
		
		public string S3Short
		{
			get { return this.SupplText(this.S3_basetypeid, true, false, _sourceTbl.ConcatenateSupplementsString); }
		}

		public string S3Long
		{
			get { return this.SupplText(this.S3_basetypeid, false, false, _sourceTbl.ConcatenateSupplementsString); }
		}
		public string S3ShortDrv
		{
			get { return this.SupplText(this.S3_basetypeid, true, true, _sourceTbl.ConcatenateSupplementsString); }
		}
		
		public string S3LongDrv
		{
			get { return this.SupplText(this.S3_basetypeid, false, true, _sourceTbl.ConcatenateSupplementsString); }
		}
		
		public System.Drawing.Color S3Color
		{
			get { return this.SupplColor(this.S3_basetypeid); }
		}
		
		/// <summary>
		/// Parts that ParseMinutes returns null for add 0. If ParseMinutes reads "30;15" as 30 and
		/// 15, the result is 45.
		/// </summary>
		private int ParseSupplMinutes(string str)
		{
			int tmp = 0;
			if(str == null) return tmp;
			foreach(string sStr in str.Split(';'))
			{
				tmp = (tmp + (ParseMinutes(sStr) ?? default(int)));
			}
			return tmp;
		}

		private string SupplText(int baseTypeId, bool shortString, bool driverLanguage, bool concatenateSupplementsString = false)
		{
			// Id 0 means the row has no supplement in this slot, so an empty string is returned
			// before any list is loaded.
			if (baseTypeId == 0) return ""; // no Supplement found
			
			// The driver's language comes from the row's Lang and the UI language from the current
			// resources; the driver list is loaded only when driverLanguage asks for it.
			string drLang = LangSelection.GetLangCode(Lang);
			string lang = DradeVik.Resources.TextResources.CurrentLangCode;
			if (_supplBaseTypes == null)
				LoadSuppl(lang);
			if (!_supplBaseTypes.ContainsKey(lang))
				LoadSuppl(lang);
			if (!_supplBaseTypes.ContainsKey(drLang) && driverLanguage)
				LoadSuppl(drLang);
			
			string tmp = "";
			if (shortString)
			{
			   // In concatenated mode the category of the given id picks which id list to show:
			   // ClockChange shows S1, BreakTime S2 and Custom S3. Zero ids are skipped and the
			   // names are joined with newlines. Any other category leaves the text empty.
			   if (concatenateSupplementsString)
			   {
					//overnight
					if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.ClockChange)
						tmp = string.Join(Environment.NewLine, S1_BasetypeIds.Where(x => x != 0).Select( t => _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == t).ShortName));
					//midday
					else if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.BreakTime)
						tmp = string.Join(Environment.NewLine, S2_BasetypeIds.Where(x => x != 0).Select( t => _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == t).ShortName));
					//custom
					else if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.Custom)
						tmp = string.Join(Environment.NewLine, S3_BasetypeIds.Where(x => x != 0).Select( t => _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == t).ShortName));
			   }
			   else
			   {
					// Enumerable.First throws InvalidOperationException when the id is missing
					// from the language list, so every id must have a text in that language.
					tmp = _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).ShortName;
			   }
			} else
			{
				if (concatenateSupplementsString)
				{
					//overnight
					if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.ClockChange)
						tmp = string.Join(Environment.NewLine, S1_BasetypeIds.Where(x => x != 0).Select( t => _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == t).Text));
					
					//midday
					else if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.BreakTime)
						tmp = string.Join(Environment.NewLine, S2_BasetypeIds.Where(x => x != 0).Select( t => _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == t).Text));
					
					//custom
					else if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.Custom)
						tmp = string.Join(Environment.NewLine, S3_BasetypeIds.Where(x => x != 0).Select( t => _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == t).Text));
			    }
				else
				{
					// Long text for the single id; it throws like the short variant when the id is
					// missing.
					tmp = _supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).Text;
				}
			}

			// Without concatenation, ".." is appended when the value column of the matching slot
			// holds more than one ';'-separated part. This signals that more supplements exist
			// than the name shows.
			if(!concatenateSupplementsString) 
			{
				//overnight
				if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.ClockChange)
				{
					if (S1_value != null && S1_value.Split(';').Length > 1)
						tmp += "..";
				}
				
				//midday
				else if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.BreakTime)
				{
					if (S2_value != null && S2_value.Split(';').Length > 1)
						tmp += "..";
				}

				//custom
				else if (_supplBaseTypes[driverLanguage ? drLang : lang].First(x => x.Id == baseTypeId).TypeId == SupplementsCategory.Custom)
				{
					if (S3_value != null && S3_value.Split(';').Length > 1)
						tmp += "..";
				}
			}
			return tmp;
		}

		/// <summary>
		/// Per-row cache of supplement lists keyed by language code; LoadSuppl fills it and entries
		/// are never removed.
		/// </summary>
		private Dictionary<string, List<SupplementTyp>> _supplBaseTypes = null;
		private System.Drawing.Color SupplColor(int baseTypeId)
		{
			// Takes the colour from whichever language list the dictionary returns first. An
			// unknown id falls back to colour code 0 instead of throwing.
			if (_supplBaseTypes == null)
				LoadSuppl(DradeVik.Resources.TextResources.CurrentLangCode);
			return SupplementTypeUtils.GetSupplementColor(_supplBaseTypes.First().Value.FirstOrDefault(x => x.Id == baseTypeId)?.Color ?? 0);
		}

        private void LoadSuppl(string language)
        {
			// Creates the dictionary on first use. A language already present is not rebuilt, so
			// repeated calls are cheap.
			if (_supplBaseTypes == null)
            {
				_supplBaseTypes = new Dictionary<string, List<SupplementTyp>>();
            }

			if (!_supplBaseTypes.ContainsKey(language))
            {
				// Keeps the text rows of the given language and maps each one to a SupplementTyp.
				// Its category is looked up from the base type list by Baseid, and First throws if
				// that base type is missing.
				_supplBaseTypes.Add(language, SupplTextsTbl.Where(x => x.Lang == language).ToList().Select( x => new SupplementTyp
				{
				 Id = x.Baseid,
				  ShortName = x.StpShort,
				  Text = x.StpLText,
				  TypeId = SupplementBaseTypesList.First(t => t.Id == x.Baseid).TypeId
				}).ToList());
            }
		}

		private Supplement_textsTbl SupplTextsTbl
		{
			// Passes through to the owning table, so all rows of a table read the same supplement
			// texts.
			get => _sourceTbl.SupplTextsTbl;
		}

		private System.Collections.Generic.List<GaltaFen.DataContract.Calendar.SupplementTyp> SupplementBaseTypesList
		{
			// Base type list of the owning table; LoadSuppl takes the supplement category from it.
			get => _sourceTbl.SupplementBaseTypesList;
		}

		public int UnakMessage
		{
			// Counts 1 for a message row whose M_ack is at or before 1900-01-01, which includes an
			// empty acknowledgement; every other row gives 0.
			get {return Source == "m" && M_ack <= new DateTime(1900, 1, 1) ? 1 : 0;}
		}

		/// <summary>
		/// Static, so one formatter serves every row in the process. It must be assigned before
		/// Message is read.
		/// </summary>
		public static Func<string, short, int, int, int, int, int, int, int, string> MessageFormatter { get; set; }

		public string Message 
		{ 
			get 
			{
				// Non-message rows give an empty string. Message rows without a formatter get a
				// fixed error text instead of an exception.
				return Source == "m" ? 
					(MessageFormatter != null) ?
						MessageFormatter(R_message, R_enum_type, M_mt_from, M_mt_to, M_mt_value1, M_mt_value2, R_mt_from, R_mt_to, R_mt_limit)
						: "Error: No Formatter Defined"
					: ""; 
			}
		}
		
		public ActivityDetailFlags Action
		{
			get 
			{
				// Reads R_flag_action through the same activity flag enum as Activity.
				return (ActivityDetailFlags)R_flag_action;
			}
		}

		//dataset manipulated by bof
		public bool DataChanged
		{
			get
			{
				// Returns true when either the event-changed flag or the supplement-changed flag is set.
				return ((Info & ActionInfoFlag.VerifiedDataChanged) != 0);
			}
		}

		public override string ToString()
		{
			// Debug text with driver, day and paid totals; each value is printed both as raw
			// minutes and in TplusConverter's minute format.
			return Ix_driver.ToString() + " " + Name + " " + Day_date.ToShortDateString() + 
				" Paid: " + PaidMinutes + " (" + TplusConverter.FormatMinutes(PaidMinutes) + ")" +
			  " SaldoPaid: " + PaidSaldoMinutes  + " (" + TplusConverter.FormatMinutes(PaidSaldoMinutes) + ")";
		}

	}
}
