/*
 * Loads one driver's events for one day into an editable table, together with per-day activity
 * figures computed in SQL, and writes edits back through its own insert, update and delete
 * commands. The connection-string constructor builds the select with BuildSelect, opens several
 * computed columns for editing and installs the three commands, which share the parameter set from
 * AddCommandParameters. NewItem and Superimpose take fresh event ids from NewIxEvent, which needs
 * the connection string that only this constructor stores. The update and delete commands also
 * record the user on the event's t_events_modified row.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Data
{
    public class EventsTbl : EntityTable<EventRow>
    {
        #region Constructor	
        /// <summary>
        /// Empty Table
        /// </summary>
        /// 
        /// <param name="sqlc">
        /// An open Connection to the SQL Server Database
        /// </param>
        ///		
        public EventsTbl(SqlConnection sqlc)
            : base(sqlc, @"select * from t_events_base ", false)
        {
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// 
        /// <param name="sqlc">
        /// An open Connection to the SQL Server Database
        /// </param>
        /// 
        /// <param name="cond">
        /// Condition for SQL
        /// </param>
        ///   
        public EventsTbl(SqlConnection sqlc, string cond)
            : base(sqlc, "t_events_base", cond, null)
        {
        }

        /// <summary>
        /// Constructor for a single ID, mainly to attach existing items
        /// to a changed context
        /// </summary>
        /// 
        /// <param name="sqlc">
        /// An open Connection to the SQL Server Database
        /// </param>
        /// 
        /// <param name="ix_event">
        /// ID for the item to select
        /// </param>
        /// 	
        public EventsTbl(SqlConnection sqlc, long ix_event)
            : this(sqlc, "ix_event = " + ix_event)
        {
        }

        /// <summary>
        /// Set only by the connection-string constructor. NewIxEvent opens the id allocator with
        /// it, so NewItem and Superimpose depend on that constructor having been used.
        /// </summary>
        private string _connectionString;

        const string DeleteCommandStr =
       @"
            DELETE FROM [t_event_values] WHERE [event_id] = @ix_event;
            DELETE FROM [t_event_comments] WHERE [event_id] = @ix_event;
            DELETE FROM [t_events_base] WHERE [ix_event] = @ix_event;

            update [t_events_modified] set [modify_user] = @userid, modify_comment = 'TimaCorrection from EventsTbl' 
				where ix_event = @ix_event
            ";

        /// <summary>
        /// Constructor for main query
        /// </summary>                 
        public EventsTbl(string connectionString, long driverid, DateTime day, long userid, int timezone)
            : base(new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection, BuildSelect(driverid, day, userid, timezone), true)
        {

            _connectionString = connectionString;

            // set some columns as writeable
            Table.Columns["mt_from"].ReadOnly = false;
            // Of the columns opened here, only evalue and comment have command parameters. Edits
            // to mt_from, mt_duration_tot, show and deletedmarker stay in memory and are never
            // written back.
            Table.Columns["mt_duration_tot"].ReadOnly = false;
            Table.Columns["show"].ReadOnly = false;
            Table.Columns["deletedmarker"].ReadOnly = false;
            Table.Columns["evalue"].ReadOnly = false;
            Table.Columns["comment"].ReadOnly = false;

            // The adapter runs this for deleted rows, taking @ix_event and @userid from the row's
            // columns.
            DbAdapter.DeleteCommand = new SqlCommand(DeleteCommandStr, Connection);
            AddCommandParameters(DbAdapter.DeleteCommand);
            // CommandTimeout is in seconds, so the select may run for up to ten minutes.
            DbAdapter.SelectCommand.CommandTimeout = 600;

            // Update and insert get the same 600-second limit. Each command receives the full
            // parameter set, even where its SQL uses only part of it.
            DbAdapter.UpdateCommand = new SqlCommand(UpdateCommandStr, Connection);
            AddCommandParameters(DbAdapter.UpdateCommand);
            DbAdapter.UpdateCommand.CommandTimeout = 600;

            DbAdapter.InsertCommand = new SqlCommand(InsertCommandStr, Connection);
            AddCommandParameters(DbAdapter.InsertCommand);
            DbAdapter.InsertCommand.CommandTimeout = 600;
        }
        #endregion // Constructor

        /// <summary>
        /// add superimposed events related to an existing event
        /// </summary>
        /// <param name="refr"></param>
        /// <param name="subtype"></param>
        /// <param name="shiftMinutes"></param>
        /// <returns></returns>
        public EventRow Superimpose(EventRow refr, EventSubtypes subtype, int shiftMinutes)
        {
            // reference event for attributes
            EventRow ne = CloneOrNew(refr);
            // A new id is requested through NewIxEvent and assigned to the row as its key.
            ne.Ix_event = NewIxEvent(_connectionString);

            // Same -1 reference as a fresh NewItem row.
            ne.Reference = -1;
            // Only the in-memory minute offset is shifted; edatetime is not changed here, and
            // mt_from is never written back. Example: a reference at mt_from 480 with shiftMinutes
            // 15 gives 495.
            ne.Mt_from = refr.Mt_from + shiftMinutes; // no delete marker on correction events expected
            ne.EventType = EventTypes.VirtualCAN;
            ne.EventsubType = subtype;
            ne.Eventsourceid = "DUMMY";
            ne.Mt_duration_tot = 0;

            InsertAfter(ne, refr);

            return ne;
        }

        /// <summary>
        /// Return a new table row
        /// </summary>                 
        public override EventRow NewItem()
        {
            EventRow row = base.NewItem();
            // The id is allocated from the database when the row is created, so @ix_event already
            // has a value when the insert command runs.
            row.Ix_event = NewIxEvent(_connectionString);
            row.Actuatorid = "DUMMY";
            row.Eventsourceid = "DUMMY";
            // -1 is written for both the actuator and event source ids and for the reference; the
            // insert command stores these as given.
            row.Actuator_id = -1;
            row.Eventsource_id = -1;
            row.Reference = -1;
            row.Edatetime = row.Edatetime;
            row.Etype = (short)EventTypes.VirtualPredefined;
            row.Esubtype = (short)EventSubtypes.NoOperation;
            // An empty evalue and comment make the insert command skip the t_event_values and
            // t_event_comments rows, since it writes only non-blank text.
            row.Evalue = "";
            row.Comment = "";
            row.Validstate = (short)ValidstateValues.UntestedEvent;
            row.Stamp = row.Stamp;

            return row;

        }

        private static void AddCommandParameters(SqlCommand sqlc)
        {
            sqlc.Parameters.Add("@ix_event", SqlDbType.BigInt, 0, "ix_event");
            sqlc.Parameters.Add("@reference", SqlDbType.BigInt, 0, "reference");
            sqlc.Parameters.Add("@edatetime", SqlDbType.DateTime, 0, "edatetime");
            sqlc.Parameters.Add("@etype", SqlDbType.SmallInt, 0, "etype");
            sqlc.Parameters.Add("@esubtype", SqlDbType.SmallInt, 0, "esubtype");
            sqlc.Parameters.Add("@evalue", SqlDbType.NText, 0, "evalue");
            sqlc.Parameters.Add("@comment", SqlDbType.NText, 0, "comment");
            sqlc.Parameters.Add("@validstate", SqlDbType.SmallInt, 0, "validstate");
            sqlc.Parameters.Add("@actuator_id", SqlDbType.Int, 30, "actuator_id");
            sqlc.Parameters.Add("@eventsource_id", SqlDbType.Int, 30, "eventsource_id");
            sqlc.Parameters.Add("@userid", SqlDbType.Int, 30, "userid");
        }

        /// <summary>
        /// Placeholders: {0} driver, {1} the day as given, {2} and {3} the start of that day and of
        /// the next day converted to UTC, {4} and {5} the CardInsertion and VirtualPredefined
        /// types, {6} the user, {7} and {8} the card insertion and withdrawal subtypes, {9} the
        /// timezone. An event of the driver's actuator is taken if a positive-duration activity
        /// detail row for that driver, day and timezone references it. It is also taken if it lies
        /// in the UTC window with a nonzero subtype and one of those types or subtypes.
        /// </summary>
        private static string BuildSelect(long driver, DateTime day, long userid, int timezone)
        {
            // mt_from counts minutes from {2}. If day is local midnight at UTC+1, {2} is 23:00 UTC
            // of the previous day, and an event at 07:00 UTC gets 480. etype_presort maps etype 2
            // to 0, 6 to 2 and every other etype to 1.
            return string.Format(
           @"
				select e.[ix_event]
					,ai.ix_identification as actuatorid
                    ,ei.ix_identification as eventsourceid
                    ,e.[reference],e.[edatetime],e.[etype],e.[esubtype]
					,(select value from t_event_values v where v.event_id = e.ix_event) as evalue
					,(select comment from t_event_comments c where c.event_id = e.ix_event) as comment
    				,e.[validstate],e.[stamp]
					,datediff(minute, {2}, e.edatetime) as mt_from -- event time minutes from midnight (may be negative or > 1440)
					,(select sum(mt_duration) from t_driver_day_activity_details where timezone = {9} and id_driver = {0} and day_date = {1} and id_event = e.ix_event) as mt_duration
					,(select max(flag_activity) from t_driver_day_activity_details where timezone = {9} and id_driver = {0} and day_date = {1} and id_event = e.ix_event) as flag_activity
					,(select max(flag_activity) from t_driver_day_activity_details where timezone = {9} and id_driver = {0} and day_date = {1} and id_event_end = e.ix_event) as flag_activity_end
                    , case etype when 2 then 0 when 6 then 2 else 1 end as etype_presort
					, 0 as mt_duration_tot -- to be filled by application
					, 1 as show -- for filtering
					, cast(-1 as BIGINT) as deletedmarker
					, e.actuator_id
					, e.eventsource_id
					, {6} as userid
				from t_events_base e
			     inner join t_actuators_ids ai on ai.id = e.actuator_id
			     inner join t_evntsources_ids ei on ei.id = e.eventsource_id
				-- activity reference events:
				where ai.id = e.actuator_id and actuator = {0}
					and ((  
                            exists (select * from t_driver_day_activity_details where timezone = {9} and id_driver = {0} and day_date = {1} and mt_duration > 0 and id_event = e.ix_event)
				         ) or ( 
                            e.edatetime >= {2} and e.edatetime < {3}
							and e.esubtype not in (0) --al exlude none (deleted)
							and (e.etype in ({4},{5}) or e.esubtype in ({7},{8})) 

                         )
                    ) 
				order by edatetime, esubtype desc, etype ", driver, EntityRow.ToSQLDateString(day), EntityRow.ToSQLDateString(day.ToUniversalTime()),
                                                               EntityRow.ToSQLDateString(day.AddDays(1).ToUniversalTime()),
                                                               (short)Telematics.EventTypes.CardInsertion,
                                                               (short)Telematics.EventTypes.VirtualPredefined,
                                                               userid, (short)Telematics.EventSubtypes.CardInsertion, (short)Telematics.EventSubtypes.CardWithdrawal, timezone);
        }

        #region new Id allocation
        // HACK: abusing next/prevId functions for temporaery event Ids
        private long NewIxEvent(string connectionString)
        {
            // A new DataStoreService per call requests one id for AllocateIdTable.TEvents, so
            // every NewItem and Superimpose makes its own database round trip.
            DataStoreService ds = new DataStoreService(connectionString, true);
            return ds.GetNextID(AllocateIdTable.TEvents, 1);
        }
        #endregion

        #region Sql-Statements
        private static string UpdateCommandStr =
    @"
                if exists (
	                select 1 from t_events_base e1 
						where  e1.actuator_id = @actuator_id
                        and e1.eventsource_id = @eventsource_id 
                        and e1.edatetime = @edatetime
		                and e1.etype = @etype
	                    and e1.esubtype = @esubtype
                        and e1.ix_event != @ix_event
	            )
				begin
							DELETE FROM [t_event_values] WHERE [event_id] = @ix_event;
							DELETE FROM [t_event_comments] WHERE [event_id] = @ix_event;
							DELETE FROM [t_events_base] WHERE [ix_event] = @ix_event;
				end                
				else	
				begin
					UPDATE [t_events_base] SET
						[actuator_id] = @actuator_id,
						[eventsource_id] = @eventsource_id,
						[reference] = @reference, 
						[edatetime] = @edatetime, 
						[etype] = @etype, 
						[esubtype] = @esubtype, 
						[validstate] = @validstate 
					WHERE [ix_event] = @ix_event;
    
					if @evalue is not null and datalength(rtrim(cast(@evalue as varchar))) > 0
					begin
						Update [t_event_values] SET [value] = @evalue where [event_id] = @ix_event
						if @@ROWCOUNT = 0
							insert into [t_event_values] ([value], [event_id]) values (@evalue, @ix_event)
					end
					else
						DELETE FROM [t_event_values] WHERE [event_id] = @ix_event;
					if @comment is not null and datalength(rtrim(cast(@comment as varchar))) > 0
					begin
						Update [t_event_comments] SET [comment] = @comment where [event_id] = @ix_event
						if @@ROWCOUNT = 0
							insert into [t_event_comments] ([comment], [event_id]) values (@comment, @ix_event)
					end
					else
						DELETE FROM [t_event_comments] WHERE [event_id] = @ix_event;
				end

                update [t_events_modified] set [modify_user] = @userid, modify_comment = 'TimaCorrection from EventsTbl' 
				where ix_event = @ix_event
                ";

        /// <summary>
        /// Value and comment rows are added only when the base insert affected a row, and only for
        /// non-blank text, using the same blank test as the update. Unlike update and delete,
        /// insert does not touch t_events_modified.
        /// </summary>
        private static string InsertCommandStr =
            @"
                insert into t_events_base (ix_event, actuator_id, edatetime, eventsource_id, etype, esubtype, validstate, reference)
                                values  (@ix_event,@actuator_id,@edatetime,@eventsource_id,@etype,@esubtype,@validstate,@reference);

				if @@ROWCOUNT > 0
				begin
					if @evalue is not null and datalength(rtrim(cast(@evalue as varchar))) > 0
						insert into[t_event_values] ([value], [event_id])
											values (@evalue,  @ix_event)
					if @comment is not null and datalength(rtrim(cast(@comment as varchar))) > 0
							insert into [t_event_comments] ([comment], [event_id])
													values (@comment,  @ix_event)
				end
				";


    }
    #endregion
}
