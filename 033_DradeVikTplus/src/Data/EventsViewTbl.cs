/*
 * Loads events for a time window into a read-only table of EventsViewRow. Each event is joined
 * with its reference, its actuator and event source identifications, the matching driver and
 * vehicle tree entries, and the newest log comment covering its time. BuildSql assembles the query
 * text from the window and from optional driver, vehicle, type and subtype filters. The
 * constructor hands that text to the base class, then records the codepage, UTC flag and time zone
 * that rows read back through Wrap. The primary key on ix_event lets FindItem look rows up by id,
 * and the writable log_comment column lets rows store edited comments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Commons;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;


namespace DradeVik.Tplus.Data {


	public class EventsViewTbl : EntityReadonlyTable<EventsViewRow> {

		const string SELECT = @"
			select e.ix_event, a.ix_identification AS actuatorid, s.ix_identification AS eventsourceid, 
			e.actuator_id, e.eventsource_id, e.reference, e.edatetime, e.etype, e.esubtype, COALESCE (val.value, '') as evalue, 
			COALESCE (c.comment, '') AS comment, e.validstate, e.stamp
			-- references
			,r.[ix_reference]
			,r.[reftype] as [r_reftype]
			,r.[firstdtime] as [r_firstdtime]
			,r.[lastdtime] as [r_lastdtime]
			,r.[collection_dtime] as [r_collection_dtime]
			,r.[source_id] as [r_source_id]
			-- driver (sort) values
			,d.[ix_driver]
			,substring( d.[surname],1,80) + ' ' + substring(d.[fname],1,80) as [d_name] 
			,substring(d.[id_personal],1,80) as [d_id_personal] 
			,d.[date_b] as [d_date_b] 
			,d.[fullpath] as [d_fullpath] 
			,d.[date_start] as [d_date_start] 
			,d.[date_end] as [d_date_end] 
			,d.[start_calculation] as [d_start_calculation] 
			,d.[is_activ] as [d_is_activ]
			,d.[inh_lang] as [d_lang]
			,d.[inh_law] as [d_inh_law]
			-- vehicle (sort) values
			,v.[ix_vehicle]
			,v.[id_chassi] as [v_id_chassi]
			,v.[id_plate] as [v_id_plate]
			,v.[label] as [v_label]
			,v.[is_activ] as [v_is_activ]
			,v.[fullpath] as [v_fullpath]
			,v.[inh_lang] as [v_inh_lang]
			,v.[inh_law] as [v_inh_law]
            ,(select top 1 lg.comment from t_log lg where lg.enum_type = 3 and d.ix_driver = lg.driverid and v.ix_vehicle = lg.vehicleid and lg.subtype = e.esubtype
                and lg.date_from <= e.edatetime and lg.date_to >= e.edatetime order by date_log desc) as log_comment

			FROM t_events_base e 
            LEFT JOIN t_event_comments AS c ON c.event_id = e.ix_event
            LEFT JOIN t_event_values AS val ON val.event_id = e.ix_event 

            INNER JOIN t_references r on r.ix_reference = e.reference          
            INNER JOIN t_actuators_ids a on a.id = e.actuator_id
			INNER JOIN t_evntsources_ids s on s.id = e.eventsource_id

            LEFT JOIN v_drivers_base_tree d on d.ix_driver = a.actuator 
            LEFT JOIN v_vehicles_tree v on v.ix_vehicle = s.eventsource and v.ix_user = 0 and v.link_access = -1

        ";

		//var overview for typed dataset only
		public EventsViewTbl( SqlConnection sqlc ) : base( sqlc, @" select e.*  ,r.[ix_reference] ,r.[reftype] as [r_reftype]  ,r.[firstdtime] as [r_firstdtime]  ,r.[lastdtime] as [r_lastdtime]  ,r.[collection_dtime] as [r_collection_dtime]  ,r.[source_id] as [r_source_id]  ,d.[ix_driver]   ,substring( d.[surname] ,1 ,80) + ' ' + substring(d.[fname] ,1 ,80) as [d_name]   ,substring(d.[id_personal] ,1 ,80) as [d_id_personal]   ,d.[date_b] as [d_date_b]   ,d.[fullpath] as [d_fullpath]   ,d.[date_start] as [d_date_start]   ,d.[date_end] as [d_date_end]   ,d.[start_calculation] as [d_start_calculation]   ,d.[is_activ] as [d_is_activ]  ,d.[inh_lang] as [d_lang]  ,d.[inh_law] as [d_inh_law]  ,v.[ix_vehicle]   ,v.[id_chassi] as [v_id_chassi]  ,v.[id_plate] as [v_id_plate]  ,v.[label] as [v_label]  ,v.[is_activ] as [v_is_activ]  ,v.[fullpath] as [v_fullpath]  ,v.[inh_lang] as [v_inh_lang]  ,v.[inh_law] as [v_inh_law] from t_events e inner join t_references r on r.ix_reference = e.reference inner join t_actuators_ids a on a.ix_identification = e.actuatorid left outer join v_drivers_tree d on d.ix_driver = a.actuator and d.ix_user = 0 and d.link_access = -1 inner join t_evntsources_ids s on s.ix_identification = e.eventsourceid left outer join v_vehicles_tree v on v.ix_vehicle = s.eventsource and v.ix_user = 0 and v.link_access = -1 where 1=0" ) {
		}

		//regular do fill
		public EventsViewTbl( SqlConnection connection, DateTime from, DateTime to, string driverIds, string vehicleIds,
				IEnumerable<EventTypes> types, IEnumerable<GaltaFen.DataContract.TachoGroups.EventSubtypes> subtypes, bool includeAllDriverEvents, bool showUtc, TimeZoneInfo timeZoneInfo )
			: base( connection, BuildSql( @from, to, driverIds, vehicleIds, types, subtypes, includeAllDriverEvents ) ) {
			// The codepage is loaded once here and then read by every row when it turns event
			// source ids into text.
			DbCodepage = DssBase.LoadDbCodepage( connection, null );
			ShowUtc = showUtc;
			TimeZoneInfo = timeZoneInfo;
			// FindItem searches on this key. Setting it throws if the loaded rows repeat an
			// ix_event.
			Table.PrimaryKey = new DataColumn[] { Table.Columns["ix_event"] };
            // Cleared so that EventsViewRow.SetLogComment can write the edited comment into the
            // row.
            Table.Columns["log_comment"].ReadOnly = false;
		}

		/// <summary>
		/// Set in the filling constructor and read by rows to decode event source ids.
		/// </summary>
		internal int DbCodepage { get; private set; }

		// bool flag wether to use utc for correct event time display
		public bool ShowUtc { get; private set; }
		/// <summary>
		/// Used together with ShowUtc by rows to turn edatetime into display time.
		/// </summary>
		public TimeZoneInfo TimeZoneInfo { get; private set; }

		/// <summary>
		/// Wraps the id in the key array the base lookup expects. It relies on the primary key set
		/// in the filling constructor.
		/// </summary>
		public new EventsViewRow FindItem( long id ) { return base.FindItem( new object[] { id } ); }


		static string BuildSql( DateTime from, DateTime to, string driverIds, string vehicleIds,
				IEnumerable<EventTypes> types, IEnumerable<GaltaFen.DataContract.TachoGroups.EventSubtypes> subtypes, bool includeAllDriverEvents ) {
			// The window is half open: an event exactly at from is included, and one exactly at to
			// is not. The log_comment subquery takes the latest t_log entry with enum_type 3 for
			// the same driver, vehicle and subtype whose date range contains the event time.
			var sql = @"
			
			select e.ix_event, a.ix_identification AS actuatorid, s.ix_identification AS eventsourceid, 
			e.actuator_id, e.eventsource_id, e.reference, e.edatetime, e.etype, e.esubtype, COALESCE (val.value, '') as evalue, 
			COALESCE (c.comment, '') AS comment, e.validstate, e.stamp
			-- references
			,r.[ix_reference]
			,r.[reftype] as [r_reftype]
			,r.[firstdtime] as [r_firstdtime]
			,r.[lastdtime] as [r_lastdtime]
			,r.[collection_dtime] as [r_collection_dtime]
			,r.[source_id] as [r_source_id]
			-- driver (sort) values
			,d.[ix_driver]
			,substring( d.[surname],1,80) + ' ' + substring(d.[fname],1,80) as [d_name] 
			,substring(d.[id_personal],1,80) as [d_id_personal] 
			,d.[date_b] as [d_date_b] 
			,d.[fullpath] as [d_fullpath] 
			,d.[date_start] as [d_date_start] 
			,d.[date_end] as [d_date_end] 
			,d.[start_calculation] as [d_start_calculation] 
			,d.[is_activ] as [d_is_activ]
			,d.[inh_lang] as [d_lang]
			,d.[inh_law] as [d_inh_law]
			-- vehicle (sort) values
			,v.[ix_vehicle]
			,v.[id_chassi] as [v_id_chassi]
			,v.[id_plate] as [v_id_plate]
			,v.[label] as [v_label]
			,v.[is_activ] as [v_is_activ]
			,v.[fullpath] as [v_fullpath]
			,v.[inh_lang] as [v_inh_lang]
			,v.[inh_law] as [v_inh_law]
            ,(select top 1 lg.comment from t_log lg where lg.enum_type = 3 and d.ix_driver = lg.driverid and v.ix_vehicle = lg.vehicleid and lg.subtype = e.esubtype
                and lg.date_from <= e.edatetime and lg.date_to >= e.edatetime order by date_log desc) as log_comment

			FROM t_events_base e 
            LEFT JOIN t_event_comments AS c ON c.event_id = e.ix_event
            LEFT JOIN t_event_values AS val ON val.event_id = e.ix_event 

            INNER JOIN t_references r on r.ix_reference = e.reference          
            INNER JOIN t_actuators_ids a on a.id = e.actuator_id
			INNER JOIN t_evntsources_ids s on s.id = e.eventsource_id

            LEFT JOIN v_drivers_base_tree d on d.ix_driver = a.actuator 
            LEFT JOIN v_vehicles_tree v on v.ix_vehicle = s.eventsource and v.ix_user = 0 and v.link_access = -1

         
			WHERE [edatetime] >= " + EntityRow.ToSQLDateString( from ) +
			@" and [edatetime] < " + EntityRow.ToSQLDateString( to ) + " ";
			// Driver ids pass through SanitizeIdList before they enter the IN list; a null or
			// empty string adds no driver condition.
			if ( ( driverIds != null ) && ( driverIds.Length > 0 ) ) sql += string.Format( @"and d.[ix_driver] in ({0}) ", SanitizeIdList( driverIds ) );
			//if date_start = DateTime(0001.01.01) the query over all activites within slected period
			if ( !includeAllDriverEvents )
				sql += " and (d.ix_driver IS NULL OR  (e.[edatetime] >= d.[date_start] and e.[edatetime] < DATEADD(second,-1,datediff(dd,0,d.[date_end])))) ";
			// The vehicle filter works the same way, using the vehicle tree's [ix_vehicle] column.
			if ( ( vehicleIds != null ) && ( vehicleIds.Length > 0 ) ) sql += string.Format( @"and [ix_vehicle] in ({0}) ", SanitizeIdList( vehicleIds ) );
			// Only a non-empty joined string adds the IN clause, so an empty type list leaves
			// types unfiltered. Subtypes below follow the same rule.
			var typesString = StringUtils.DelimJoinEnumSql(types);
			if ( typesString.Length > 0 ) sql += string.Format( @"and [etype] in ({0}) ", typesString );
			var subtypesString = StringUtils.DelimJoinEnumSql(subtypes);
			if ( subtypesString.Length > 0 ) sql += string.Format( @"and [esubtype] in ({0}) ", subtypesString );
			// The force order hint makes SQL Server join the tables in the order written, starting
			// from t_events_base.
			sql += @"
                option(force order)";
			return sql;
		}

		// keeps only the characters of a comma separated list of numeric ids
		static string SanitizeIdList( string ids ) {
			// Every character other than digits, commas, spaces and minus signs is dropped: "12,
			// 7;x" becomes "12, 7".
			var sb = new System.Text.StringBuilder( ids.Length );
			foreach ( var ch in ids )
				if ( ( ch >= '0' && ch <= '9' ) || ch == ',' || ch == ' ' || ch == '-' )
					sb.Append( ch );
			return sb.ToString();
		}

		protected override EventsViewRow Wrap( DataRow r ) {
			// Passing this table lets the row reach DbCodepage, ShowUtc and TimeZoneInfo. A null
			// DataRow gives a null wrapper.
			return r != null ? new EventsViewRow( this, Connection, r ) : null;
		}
	}
}
