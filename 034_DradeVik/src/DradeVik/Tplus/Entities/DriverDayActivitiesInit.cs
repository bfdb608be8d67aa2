/*
 * Holds the values that initialize one driver-day row: driver and date, time totals, balances,
 * rule counters, stamps and flags. Every member is a settable property, so callers fill it through
 * the short constructor, by setting properties one by one, or both.
 */
using System;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Initializes data for a row in DriverDayActivities
	/// </summary>
	public class DriverDayActivitiesInit
	{
		/// <summary>
		/// Leaves every property at its type default, for callers that set fields afterwards.
		/// </summary>
		public DriverDayActivitiesInit()
		{
			;
		}
		/// <summary>
		/// Sets only identity and balances, and Saldo_standby takes the same value as Saldo. For
		/// example, (7, day, 30) gives Saldo 30, Saldo_standby 30 and Saldo_vacation 0, with every
		/// other number zero and the arrays and Comment null.
		/// </summary>
		public DriverDayActivitiesInit(long driverid, DateTime day_date, int saldo = 0, int saldo_vacation = 0)
		{
			this.Driverid = driverid;
			this.Day_date = day_date;
			this.Saldo = saldo;
			this.Saldo_standby = saldo;
			this.Saldo_vacation = saldo_vacation;
		}
		public ActionInitTypes InitType { get; set; }
		public DateTime Store_date { get; set; }
		public byte[] Stamp { get; set; }
		public long Driverid { get; set; }
		public DateTime Day_date { get; set; }
		public int Timezone { get; set; }
		public byte[] To_stamp { get; set; }
		public int Target { get; set; }
		public int S_target { get; set; }
		public int S_drive { get; set; }
		public int S_work { get; set; }
		public int S_short_pause { get; set; }
		public int S_standby { get; set; }
		public int S_DriveExternal { get; set; }
		public int S_WorkExternal { get; set; }
		public int S_StandbyExternal { get; set; }
		public int S_ShortPauseExternal { get; set; }
		public int S_other { get; set; }
		public int S_other_law { get; set; }
		public double S_report_0 { get; set; }
		public double S_report_1 { get; set; }
		public double S_report_2 { get; set; }
		public double S_report_3 { get; set; }
		public double S_report_4 { get; set; }
		public int Saldo { get; set; }
		public int Saldo_standby { get; set; }
		public int Saldo_vacation { get; set; }
		public int Saldo_law { get; set; }
		public int Saldo_standby_law { get; set; }
		public int Allow_week_law { get; set; }
		public int Allow_standby_week_law { get; set; }
		public int S_timawork { get; set; }
		public int S_timashortwork { get; set; }
		public int S_timaroule { get; set; }
		public int Timarouleweek { get; set; }
		public int S_timarouleweek { get; set; }
		public int S_rule_ctr_0 { get; set; }
		public int S_rule_ctr_1 { get; set; }
		public int S_rule_ctr_2 { get; set; }
		public int S_rule_ctr_3 { get; set; }
		public int S_rule_ctr_4 { get; set; }
		public int S_rule_ctr_5 { get; set; }

		public byte Timapending { get; set; }
		public ActionInfoFlag Info { get; set; }

		public string Comment { get; set; }
	}
}
