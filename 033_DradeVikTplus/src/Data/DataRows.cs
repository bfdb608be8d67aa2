/*
 * Wraps database rows about vehicle days as typed, read-only properties and builds the query that
 * summarises each vehicle's days. VehicleDayActivitieRow exposes the columns of a day-activity row
 * and turns its event source ids and event payload into tachograph record types.
 * VehicleDaySummaryTbl takes a comma-separated vehicle id list and a date range, cleans the ids,
 * and runs one SQL batch when it is constructed. That batch gathers flags from several tables into
 * a table variable and merges them into one row per vehicle and day. VehicleDaySummaryRow then
 * decodes the merged bit flags into boolean properties.
 */
using System;
using System.Data;
using DradeVik.Tplus.Common;
using SqlConnection = System.Data.SqlClient.SqlConnection;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using System.Text;
using Common = DradeVik.Tplus.Common;
using TachographBaseTypes = DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Common.Tima;
using Enums = DradeVik.Tplus.TachographBaseTypes.Enums;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
using System.Collections.Generic;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using TachoPlus.Infringements;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Dss;
using TachoPlus.Parser;

namespace DradeVik.Tplus.Data
{
	/* Locks and activities */

	public class VehicleDayActivitieRow : EntityRow
	{
		public VehicleDayActivitieRow(SqlConnection  sqlc, DataRow row) : base(sqlc, row)
		{

		}

		public long Vehicleid { get { return Def(Row["vehicleid"],  0L); } }
		public string Eventsourceid { get { return Def(Row["eventsourceid"],  (string)null); } }
		public DateTime Day_date { get { return Def(Row["day_date"],  new DateTime()); } }
		public long Reference { get { return Def(Row["reference"],  0L); } }
		public int Detail_id { get { return Def(Row["detail_id"],  0); } }
		public int Odo_start { get { return Def(Row["odo_start"],  0); } }
		public int Odo_end { get { return Def(Row["odo_end"],  0); } }
		public int Mt_drive { get { return Def(Row["mt_drive"],  0); } }
		public int Mt_work { get { return Def(Row["mt_work"],  0); } }
		public int Mt_standby { get { return Def(Row["mt_standby"],  0); } }
		public byte Enum_lock { get { return Def(Row["enum_lock"],  (byte)0); } }
		public string Source_id { get { return Def(Row["source_id"],  (string)null); } }
		public DateTime Collection_dtime { get { return Def(Row["collection_dtime"],  new DateTime()); } }
		public string Deventsourceid { get { return Def(Row["deventsourceid"],  (string)null); } }
		public Int16 Esubtype { get { return Def(Row["esubtype"],  (Int16)0); } }
		public DateTime Startdate { get { return Def(Row["startdate"],  new DateTime()); } }
		public DateTime Enddate { get { return Def(Row["enddate"],  new DateTime()); } }
		public long Dreference { get { return Def(Row["dreference"],  0L); } }
		public byte[] Edata { get { return Def(Row["edata"],  (byte[])null); } }
		public byte Generation { get { return Def(Row["generation"],  (byte)0); } }

		/// <summary>
		/// Converts Eventsourceid to ASCII bytes and parses them as a registration identification;
		/// Encoding.ASCII.GetBytes throws on a null string, so a null column value cannot be
		/// decoded here.
		/// </summary>
		public VehicleRegistrationIdentification Eventsource
		{
			get
			{
				return new VehicleRegistrationIdentification(new BsBufferItem(System.Text.Encoding.ASCII.GetBytes(Eventsourceid)));
			}
		}
		public VehicleRegistrationIdentification DetailEventsource
		{
			get
			{
				return new VehicleRegistrationIdentification(new BsBufferItem(System.Text.Encoding.ASCII.GetBytes(Deventsourceid)));
			}
		}
		/// <summary>
		/// Returns a lock record only for company lock-in or lock-out events that carry a payload;
		/// Generation is cast to DataStructureVersion to choose the record layout, and every other
		/// subtype yields null.
		/// </summary>
		public VuCompanyLocksRecord LockInfo
		{
			get
			{
				if (this.Edata != null && (this.Subtype == EventSubtypes.VuCompanyLockIn ||
					this.Subtype == EventSubtypes.VuCompanyLockOut))
					return new VuCompanyLocksRecord(new BsBufferItem(this.Edata), (TachographBaseTypes.Enums.DataStructureVersion)Generation);
				else
					return null;
			}
		}

		/// <summary>
		/// Only previous-vehicle-info events have their payload parsed as a registration
		/// identification; other subtypes, or a missing payload, yield null.
		/// </summary>
		public VehicleRegistrationIdentification PreviosEventsource
		{
			get
			{
				if (this.Edata != null && this.Subtype == EventSubtypes.VuPreviousVehicleInfo)
					return new VehicleRegistrationIdentification(new BsBufferItem(this.Edata));
				else
					return null;
			}
		}
		public LockLevelTypes Lock { get { return (LockLevelTypes)Enum_lock; } }
		public EventSubtypes Subtype { get { return (EventSubtypes)Esubtype; } }
		/// <summary>
		/// Negative odometer values are clamped to 0 before the uint cast, so -5 gives 0 instead of
		/// wrapping to 4294967291.
		/// </summary>
		public uint OdoEnd { get { return (uint)(Odo_end > 0 ? Odo_end : 0); } }
		public uint OdoStart { get { return (uint)(Odo_start > 0 ? Odo_start : 0); } }

	}


	/// <summary>
	/// The first constructor returns an empty result that carries only the summary column layout,
	/// the second filters t_evntsources_ids by a condition, and the third runs the full day
	/// summary.
	/// </summary>
	public class VehicleDaySummaryTbl : EntityReadonlyTable<VehicleDaySummaryRow>
	{

		/// <summary>
		/// Empty one to get structure
		/// </summary>
		/// <param name="sqlc">SQL connection</param>
		public VehicleDaySummaryTbl(SqlConnection sqlc)
			: base(sqlc, " select eventsource as ix_vehicle, getdate() as date_d, 512 as flag_action, 512 as flag_activity, 512 as fuel  from t_evntsources_ids where eventsource = -1")
		{ }

		public VehicleDaySummaryTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_evntsources_ids", cond, "") { }

		/// <summary>
		/// Starts from an empty DataTable, attaches an adapter for the generated batch, raises the
		/// timeout to 600 seconds and loads at once, so the query runs during construction.
		/// </summary>
		public VehicleDaySummaryTbl(SqlConnection sqlc, string vehicles, DateTime start, DateTime end, bool showUtc) : base(new DataTable())
		{
			
			base.DbAdapter = new System.Data.SqlClient.SqlDataAdapter(BuildSQL(vehicles, start, end, showUtc), sqlc);
			DbAdapter.SelectCommand.CommandTimeout = 600; // set this very big, because this query can take a lot of time when number of vehicles is big
			Load();
		}

		/// <summary>
		/// Keeps only comma-separated parts that parse as long and rewrites them in invariant
		/// culture, so " 12,abc, 7" becomes "12, 7" and only digits reach the IN lists; null or
		/// empty input gives an empty string.
		/// </summary>
		private static string SafeIdList(string ids)
		{
			List<string> parts = new List<string>();
			foreach (string part in (ids ?? "").Split(','))
			{
				long id;
				if (long.TryParse(part.Trim(), out id))
					parts.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			return String.Join(", ", parts);
		}

		private static string BuildSQL(string vehicles, DateTime start,  DateTime end, bool showUtc)
		{
			vehicles = SafeIdList(vehicles);

			// @days holds one row per reported day: the local day start plus its UTC bounds, which
			// the reference and event inserts join against.
			var sql = $@"
					DECLARE @days table (
                        date_d DATETIME UNIQUE,
                        utc_from DATETIME PRIMARY KEY,
                        utc_to DATETIME UNIQUE);";

			List<string> lines = new List<string>();
			// Adds one row per day from start up to but not including end, so start on the 1st and
			// end on the 3rd gives two days; each bound goes through ToUtctime with showUtc, and
			// the dates are written in sortable "s" format.
			for (DateTime date = start; date < end; date = date.AddDays(1))
			{
				DateTime utc_from = date.ToUtctime(showUtc);
				DateTime utc_to = date.AddDays(1).ToUtctime(showUtc);
				lines.Add($"('{date:s}', '{utc_from:s}', '{utc_to:s}')");
			}

			sql += "INSERT INTO @days (date_d, utc_from, utc_to) VALUES " + String.Join(", ", lines) + ";";


			// Each insert fills only its own columns and puts neutral values in the rest: 0 for
			// flags, fuel and odometers, and 255 for enum_lock. Reference rows of reftype 6 set
			// flag_action: parse_state gives 0x40, 0x00 or 0x80; 0x100 is added when a download
			// starts inside the day, and 0x200 when one ends before the day ends. In event rows,
			// esubtype masked with 0x0498 gives 1, 2 or 4 for standby, work or drive. Etype 3
			// gives 16, etype 6 gives 32, and two subtypes give 8, matching ActivityInfo. Activity
			// and supplement rows compare whole yyyyMMdd days with no UTC shift.
			sql += $@" 
				declare @status table 
				(
					ix_vehicle bigint,
					date_d datetime,
					flag_action int,
					flag_activity int,
					control_activity_text nvarchar(max),
					fuel int,
                    enum_lock tinyint,
                    odo_start int,
                    odo_end int
    			)

				insert into @status
				select a.eventsource as ix_vehicle
					,d.date_d
					,case coalesce(max(parse_state),0) when 2 then 0x40 when 0 then 0x00 else 0x80 end 
						+ case when max(firstdtime) >= d.utc_from then 0x100 else 0 end
						+ case when min(r.lastdtime) < d.utc_to then 0x200 else 0 end as flag_action
					,0 as flag_activity
					,null as control_activity_text
					,0 as fuel
                    ,cast(255 as tinyint) as enum_lock
                    ,0 as odo_start
                    ,0 as odo_end
				from @days d
					inner join t_references r on r.lastdtime >= d.utc_from and r.firstdtime < d.utc_to
					inner join t_evntsources_ids a on a.ix_identification = r.source_id
				where reftype = 6 
				and a.eventsource in ({vehicles})
				group by a.eventsource,d.date_d,d.utc_from,d.utc_to
					
				insert into @status
				select a.eventsource as ix_vehicle
					,da.day_date as date_d
					,0 as flag_action
					,0 as flag_activity
					,null as control_activity_text
					,0 as fuel
                    ,enum_lock
                    ,odo_start
                    ,odo_end
				from t_vu_day_activities da	inner join t_evntsources_ids a on a.ix_identification = da.eventsourceid
				where da.day_date >= N'{start:yyyyMMdd}' and da.day_date < N'{end:yyyyMMdd}'
						and a.eventsource in ({vehicles})

                insert into @status
				select a.eventsource as ix_vehicle
					,d.date_d
					,0 as flag_action
					,cast(coalesce(
							max(case (esubtype & 0x0498) when 0x0408 then 1 else 0 end) |
							max(case (esubtype & 0x0498) when 0x0410 then 2 else 0 end) | 
							max(case (esubtype & 0x0498) when 0x0418 then 4 else 0 end) |
							max(case when (etype = 3 and esubtype != 0) then 16 else 0 end) |
							max(case when (etype = 6 and esubtype != 0) then 32 else 0 end) |
							max(case esubtype when 0x7F01 then 2 else 0 end) |
							max(case esubtype when 0x0800 then 8 else 0 end) |
							max(case esubtype when 0x4801 then 8 else 0 end)
						,0) as varbinary) as flag_activity
					,max(case when [etype] in (2,1) and [esubtype] in (2048,18433) then evalue else '' end) as control_activity_text
					,0 as fuel
                    ,255 as enum_lock
                    ,0 as odo_start
                    ,0 as odo_end
			    from @days d
				    inner join t_events e on e.edatetime >= d.utc_from and e.edatetime < d.utc_to
				    inner join t_evntsources_ids a on a.id = e.eventsource_id
				where a.eventsource in ({vehicles})
				group by a.eventsource, d.date_d
				
				insert into @status
				select s.ix_vehicle
					,cast(convert(VARCHAR(20),s.[date],112) as DATETIME) as date_d
					,0 as flag_action
					,0 as flag_activity
					,null as control_activity_text
					,max(case ix_suppltype when 1 then 1 else 0 end) as fuel
                    ,255 as enum_lock
                    ,0 as odo_start
                    ,0 as odo_end
				from t_vehicle_supplement s
				where s.[date] >= N'{start:yyyyMMdd}' and s.[date] < N'{end:yyyyMMdd}' 
					and s.ix_vehicle in ({vehicles})
				group by  s.ix_vehicle, s.[date]

				select ix_vehicle, date_d
					,max(flag_action)as flag_action, max(flag_activity) as flag_activity
                    ,max(control_activity_text) as control_activity_text
					,max(fuel) as fuel, min(enum_lock) as enum_lock
                    ,max(odo_start) as odo_start, max(odo_end) as odo_end
				from @status
				group by  ix_vehicle, date_d
				order by  ix_vehicle, date_d
			";

			// The final select in the batch groups @status by vehicle and day. max recovers each
			// flag because only one insert sets it non-zero, and min on enum_lock lets a real lock
			// level beat the 255 placeholders.
			return sql;

		}
	}

	/// <summary>
	/// The columns match the final select of VehicleDaySummaryTbl's batch, or the structure-only
	/// query.
	/// </summary>
	public class VehicleDaySummaryRow : EntityRow
	{
		public VehicleDaySummaryRow(SqlConnection  sqlc, DataRow row) : base(sqlc, row)
		{

		}

		public long Ix_vehicle { get { return Def(Row["ix_vehicle"],  0L); } }
		public DateTime Date_d { get { return Def(Row["date_d"],  new DateTime()); } }
		public int Flag_action { get { return Def(Row["flag_action"],  0); } }
		public int Flag_activity { get { return Def(Row["flag_activity"],  0); } }
		public string Control_activity_text { get { return Def(Row["control_activity_text"],  (string)null); } }
		public int Fuel { get { return Def(Row["fuel"],  0); } }
		public byte Enum_lock { get { return Def(Row["enum_lock"],  (byte)0); } }
		public int Odo_start { get { return Def(Row["odo_start"],  0); } }
		public int Odo_end { get { return Def(Row["odo_end"],  0); } }

		/// <summary>
		/// Holds the bit sum from the reference insert; for example, 0x80 + 0x200 = 0x280 when
		/// parse_state is neither 0 nor 2 and a download ended before the day ended.
		/// </summary>
		public ActionInfoFlag ActionInfo { get { return (ActionInfoFlag)(uint)(Flag_action); } }

		public ActivityInfo Activity { get { return (ActivityInfo)(Flag_activity); } }

		/// <summary>Activity flags of a vehicle day</summary>
		public enum ActivityInfo
		{
			/// <summary>
			/// The bit values match the flag_activity values assigned in the SQL batch, so a day
			/// with work and drive has the value 6.
			/// </summary>
			None = 0,
			/// <summary>Standby</summary>
			Standby = (1 << 0),
			/// <summary>Work</summary>
			Work = (1 << 1),
			/// <summary>Drive</summary>
			Drive = (1 << 2),
			/// <summary>Control activity</summary>
			ControlActivity = (1 << 3),
			/// <summary>Activity from disc</summary>
			FromDisc = (1 << 4),
			/// <summary>Activity from manual entry</summary>
			FromManual = (1 << 5)
		}

		/// <summary>
		/// Is 255 when the day had no activity row, because no lower value replaced the placeholder
		/// in the min.
		/// </summary>
		public LockLevelTypes Lock{ get { return (LockLevelTypes)Enum_lock; } }
		/// <summary>
		/// Only the exact Locked level (the unit in company lock mode) counts; other lock levels return false.
		/// </summary>
		public bool IsCompanyLocked { get { return Lock == LockLevelTypes.Locked; } }
		public bool HasDrive { get{ return (Activity &  ActivityInfo.Drive) ==  ActivityInfo.Drive; } }
		public bool HasStandby { get { return (Activity &  ActivityInfo.Standby) ==  ActivityInfo.Standby; } }
		public bool HasWork { get{ return (Activity &  ActivityInfo.Work) ==  ActivityInfo.Work; } }
		public bool HasControlActivity { get { return (Activity &  ActivityInfo.ControlActivity) ==  ActivityInfo.ControlActivity; } }
		public bool TachoDisc { get{ return (Activity &  ActivityInfo.FromDisc) ==  ActivityInfo.FromDisc; } }
		public bool Manual { get { return (Activity &  ActivityInfo.FromManual) ==  ActivityInfo.FromManual; } }
		/// <summary>
		/// True when the supplement table held an entry of type 1 for that vehicle and day.
		/// </summary>
		public bool HasFuel { get { return Fuel > 0; } }
	}
}
