/*
 * Loads a read-only report of the driver cards used in given vehicles over a range of days. Rows
 * are grouped by driver, card, vehicle label and event-source identification, and each row counts
 * drive events and the events of type 1 that have the same source, card and timestamp. Each row
 * also carries statistics over the card's t_references periods, including where the last gap
 * between periods starts and ends. The main constructor cleans the vehicle id list, builds the
 * query with BuildSelect, and keeps the database codepage and time-zone display settings. Each
 * data row is wrapped as a MissingVehicleCardDataRow that holds a reference back to the table.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// The table only reads; its rows come from a single grouped query built at construction.
    /// </summary>
    public class MissingVehicleCardDataTbl : EntityReadonlyTable<MissingVehicleCardDataRow>
    {
        /// <summary>
        /// -1 until the connection-string constructor loads the codepage from the database.
        /// </summary>
        internal int DbCodepage = -1;

        /// <summary>
        /// Runs a fixed query that takes no caller values: it keeps vehicles with ix_vehicle below
        /// 50 and joins t_drivers directly, and it leaves DbCodepage at -1, ShowUtc false and
        /// TimeZoneInfo null.
        /// </summary>
        public MissingVehicleCardDataTbl(SqlConnection sqlc) :
            base(sqlc, @"
                     DECLARE @day DATETIME; 
                     DECLARE @day_end DATETIME;  
                     select  @day as dt_from, @day_end as dt_to,  
                     coalesce(cast(d.surname as varchar),'') as surname,     
                     coalesce(cast(d.fname as varchar),'') as fname,     
                     coalesce(cast(d.id_personal as varchar),'') as id_personal, 	
                     d.ix_driver,     
                     ai.ix_identification as cardid,  	
                     cast(v.label as varchar) as label, 	
                     ei.ix_identification, 	count(distinct  ei.eventsource) as vehicles,     
                     count(e.ix_event) as drives, 
                     count(e2.ix_event) as matches,  	
                     min(e.edatetime) as first_drive, 
                     max(e.edatetime) as last_drive,  	
                     (select min(r1.firstdtime) from t_references r1 where  r1.source_id = ai.ix_identification and r1.reftype = 1 and r1.lastdtime > r1.firstdtime and r1.parse_state = 2) as minref, 	
                     ( 		select max(r3.lastdtime) from t_references r3 		where r3.source_id = ai.ix_identification   and r3.reftype = 1 and r3.lastdtime > r3.firstdtime and r3.parse_state = 2 and r3.lastdtime >=  @day  and r3.lastdtime < @day_end  		
                     and not exists (select * from t_references r32 where r32.source_id = r3.source_id  and r32.reftype = 1 and r32.parse_state = 2  						
		                    and r32.lastdtime > r32.firstdtime and r3.lastdtime > r32.firstdtime and r3.lastdtime < r32.lastdtime) 		
                     and exists (select * from t_references r33 where r33.source_id = r3.source_id  and r33.reftype = 1 and r33.parse_state = 2   						
		                    and r33.lastdtime > r33.firstdtime and r3.lastdtime < r33.firstdtime) 	) as lastgapstart,     
                     (	 	
		                    select max(r2.firstdtime) from t_references r2  		
		                    where r2.source_id = ai.ix_identification  and r2.reftype = 1 and r2.lastdtime > r2.firstdtime and r2.parse_state = 2 and r2.firstdtime >= @day and r2.firstdtime < @day_end  		
		                    and not exists (select * from t_references r22 where r22.source_id = r2.source_id and r22.reftype = 1  and r22.parse_state = 2  						
		                    and r22.lastdtime > r22.firstdtime and r2.firstdtime > r22.firstdtime and r2.firstdtime < r22.lastdtime) 		
		                    and exists (select * from t_references r23 where r23.source_id = r2.source_id and r23.reftype = 1 and r23.parse_state = 2  						
		                    and r23.lastdtime > r23.firstdtime and r2.firstdtime > r23.lastdtime) 	) as lastgapend, 	
                     (select max(r4.collection_dtime) from t_references r4 where  r4.source_id = ai.ix_identification and r4.reftype = 1 and r4.lastdtime > r4.firstdtime and r4.parse_state = 2) as maxref  
 
                     from t_vehicles v 	
                     inner join t_evntsources_ids ei on ei.eventsource = v.ix_vehicle 	
                     inner join t_events e on e.eventsource_id = ei.id and e.esubtype & 0xFF18 = 0x0418 and e.etype = 2 	and e.edatetime >=  @day  and e.edatetime < @day_end 	
                     inner join t_actuators_ids ai on ai.id = e.actuator_id 	inner join t_drivers d on d.ix_driver = ai.actuator 	
                     left outer join t_events e2 on e2.eventsource_id = ei.id and e2.etype = 1 and e2.esubtype & 0xFF18 = 0x0418 and e2.edatetime = e.edatetime 
 
                     where 1=1 and v.ix_vehicle < 50 group by cast(d.surname as varchar),cast(d.fname as varchar),cast(d.id_personal as varchar),
	                    d.ix_driver,ai.ix_identification,
	                    cast(v.label as varchar),
	                    ei.ix_identification 
                    order by cast(d.surname as varchar),cast(d.fname as varchar),cast(d.id_personal as varchar),
		                     d.ix_driver,ai.ix_identification,cast(v.label as varchar),ei.ix_identification")
        {
        }

        /// <summary>
        /// Set only by the connection-string constructor and kept for the rows to use.
        /// </summary>
        public bool ShowUtc { get; private set; }
        public TimeZoneInfo TimeZoneInfo { get; private set; }
        /// <summary>
        /// BuildSelect runs in the base-constructor call, before the body loads the codepage and
        /// stores the display settings.
        /// </summary>
        public MissingVehicleCardDataTbl(string connectionString, string vehicleIds, DateTime from, DateTime to, bool showUtc, TimeZoneInfo timeZoneInfo)
            : base(new SqlConnectionWrapper(connectionString).Connection, BuildSelect(vehicleIds, from, to))
        {
            DbCodepage = DssBase.LoadDbCodepage(connectionString);
            ShowUtc = showUtc;
            TimeZoneInfo = timeZoneInfo;
        }

        /// <summary>
        /// Keeps only digits, commas and whitespace, so "12, 7;x" becomes "12, 7" before it is
        /// placed in the IN list; null is returned unchanged and empty input stays empty.
        /// </summary>
        private static string SanitizeIdList(string ids)
        {
            if (ids == null)
                return ids;
            var sb = new StringBuilder();
            foreach (var ch in ids)
            {
                if ((ch >= '0' && ch <= '9') || ch == ',' || char.IsWhiteSpace(ch))
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the report query. Inner joins keep only vehicles that have drive events in the
        /// range whose card resolves to a driver row, and counting e2 through the left join counts
        /// only the events that have a match.
        /// </summary>
        private static string BuildSelect(string vehicleIds, DateTime from, DateTime to)
        {
            // The range covers whole days: from is cut to midnight (inclusive) and to is moved to
            // the next midnight (exclusive). For example, from = day 5 14:00 and to = day 7 09:00
            // give @day = day 5 00:00 and @day_end = day 8 00:00.
            return string.Format(@"
                DECLARE @day DATETIME;
                DECLARE @day_end DATETIME;
                SET @day = {1};
                SET @day_end = {2};

                select   @day as dt_from, @day_end as dt_to,
                    coalesce(cast(d.surname as varchar),'') as surname,
                    coalesce(cast(d.fname as varchar),'') as fname,
                    coalesce(cast(d.id_personal as varchar),'') as id_personal,
                    d.fullpath as driver_fullpath,
                    d.ix_driver,
                    d.is_activ, d.date_start, d.date_end,
                    ai.ix_identification as cardid, 
                    ai.validfrom,
                    ai.validuntil,
	                cast(v.label as varchar) as label,
	                ei.ix_identification,
	                count(distinct  ei.eventsource) as vehicles,
                    count(e.ix_event) as drives, count(e2.ix_event) as matches, 
	                min(e.edatetime) as first_drive, max(e.edatetime) as last_drive,

	                (select min(r1.firstdtime) from t_references r1 where  r1.source_id = ai.ix_identification and r1.reftype = 1 and r1.lastdtime > r1.firstdtime and r1.parse_state = 2) as minref,
	                (
		                select max(r3.lastdtime) from t_references r3
		                where r3.source_id = ai.ix_identification   and r3.reftype = 1 and r3.lastdtime > r3.firstdtime and r3.parse_state = 2 and r3.lastdtime >=  @day  and r3.lastdtime < @day_end 
		                and not exists (select * from t_references r32 where r32.source_id = r3.source_id  and r32.reftype = 1 and r32.parse_state = 2 
			                            and r32.lastdtime > r32.firstdtime and r3.lastdtime > r32.firstdtime and r3.lastdtime < r32.lastdtime)
		                and exists (select * from t_references r33 where r33.source_id = r3.source_id  and r33.reftype = 1 and r33.parse_state = 2  
			                            and r33.lastdtime > r33.firstdtime and r3.lastdtime < r33.firstdtime)
	                ) as lastgapstart,
                    (	
		                select max(r2.firstdtime) from t_references r2 
		                where r2.source_id = ai.ix_identification  and r2.reftype = 1 and r2.lastdtime > r2.firstdtime and r2.parse_state = 2 and r2.firstdtime >= @day and r2.firstdtime < @day_end 
		                and not exists (select * from t_references r22 where r22.source_id = r2.source_id and r22.reftype = 1  and r22.parse_state = 2 
			                            and r22.lastdtime > r22.firstdtime and r2.firstdtime > r22.firstdtime and r2.firstdtime < r22.lastdtime)
		                and exists (select * from t_references r23 where r23.source_id = r2.source_id and r23.reftype = 1 and r23.parse_state = 2 
			                            and r23.lastdtime > r23.firstdtime and r2.firstdtime > r23.lastdtime)
	                ) as lastgapend,
	                (select max(r4.collection_dtime) from t_references r4 where  r4.source_id = ai.ix_identification and r4.reftype = 1 and r4.lastdtime > r4.firstdtime and r4.parse_state = 2) as maxref

                from t_vehicles v
	                inner join t_evntsources_ids ei on ei.eventsource = v.ix_vehicle
	                inner join t_events e on e.eventsource_id = ei.id and e.esubtype & 0xFF18 = 0x0418 and e.etype = 2 and e.edatetime >=  @day  and e.edatetime < @day_end
	                inner join t_actuators_ids ai on ai.id = e.actuator_id
	                inner join v_drivers_tree d on d.ix_driver = ai.actuator and d.ix_user = 0 and d.link_access = -1
	                left outer join t_events e2 on e2.eventsource_id = ei.id and e2.actuator_id = ai.id and e2.etype = 1 and e2.esubtype & 0xFF18 = 0x0418 and e2.edatetime = e.edatetime
                where v.ix_vehicle in ({0})
                group by cast(d.surname as varchar),cast(d.fname as varchar),cast(d.id_personal as varchar),d.fullpath,d.ix_driver,ai.ix_identification,cast(v.label as varchar),ei.ix_identification,d.is_activ, d.date_start, d.date_end,ai.validfrom,ai.validuntil
                order by cast(d.surname as varchar),cast(d.fname as varchar),cast(d.id_personal as varchar),d.fullpath,d.ix_driver,ai.ix_identification,cast(v.label as varchar),ei.ix_identification
            ", SanitizeIdList(vehicleIds), EntityRow.ToSQLDateString(from.Date), EntityRow.ToSQLDateString(to.Date.AddDays(1)));
        }

        /// <summary>
        /// Passes this so each row can reach the table's codepage and display settings.
        /// </summary>
        protected override MissingVehicleCardDataRow Wrap(DataRow r)
        {
            return (r == null) ? null : new MissingVehicleCardDataRow(this, Connection, r);
        }
    }
}
