/*
 * Stores one event row through the s_insert_event stored procedure and can install that procedure.
 * Execute maps an Event entity onto the procedure's parameters on a command the caller supplies,
 * runs it, and copies the returned event number into the entity's IxEvent. CreateStoredProcedure
 * has to run first so the procedure exists.
 */
using Entities = DradeVik.Tplus.Entities;

using System;
using System.Linq;

namespace DradeVik.Tplus.StoredProcedures
{
    internal static class SpInsertEventLegacy
    {
        private const string SqlExecuteScript = @"
            select * from t_actuators_ids;select * from t_evntsources_ids;select * from t_references
            select * from t_events

            declare @eventid bigint;
            EXECUTE @eventid = s_insert_event
              @actuatorid = 't_635867146217975455'
            --  @actuator_id = 10092
	            ,@eventsourceid = 0x655F446C745465726D5F44454641554C545F5445524D494E414C
            -- ,@eventsource_id = 11437
	            ,@reference = 4
	            ,@etype = 8
	            ,@esubtype = 32513
            select @eventid
            select * from t_actuators_ids;select * from t_evntsources_ids;select * from t_references
            select * from t_events
        ";

        /// <summary>
        /// The drop is conditional, so this step succeeds whether or not the procedure is already
        /// present.
        /// </summary>
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_insert_event')AND type in (N'P', N'PC'))
            DROP PROCEDURE s_insert_event
        ";

        private const string SqlCreateScript = @"
            CREATE PROCEDURE s_insert_event
            @actuatorid varchar(30), -- required
            @eventsourceid varchar(30), --required
            @actuator_id int = -1, -- not used, for upward compatibiliy
            @eventsource_id int = -1, -- not used, for upward compatibiliy
            @reference bigint, -- required
            @edatetime datetime = '19000101',
            @etype smallint = 1, --driver card
            @esubtype smallint = 0, -- none, required
            @validstate smallint = 16, -- signature valid
            @comment nvarchar(max) = '', -- no comment  
            @value nvarchar(max) = '', --no value
            @ix_event bigint = -1 -- identity, set value only if you know what you do

			with encryption
            AS
            BEGIN
	            if(@edatetime = '19000101')
		            set @edatetime = getutcdate()
	            if(@ix_event < 0) -- no known event id
	            begin
		            -- get new id
		            set transaction isolation level serializable 
		            begin transaction isolation
			            if not exists(select 1 from t_events_count)
				            insert into t_events_count (ix_event) values (0); 
			            Declare @newtop table(ix_event bigint);
			            update t_events_count set ix_event = coalesce(ix_event,0) + 1
				            output inserted.ix_event into @newtop
			            set @ix_event = (select max(ix_event) from @newtop)
		            commit transaction
	            end

	            print @actuatorid
	            --store event
	            Insert into t_events (ix_event,actuatorid,edatetime,eventsourceid,etype,esubtype,validstate,reference,evalue,comment)
		            values(@ix_event,@actuatorid,@edatetime,@eventsourceid,@etype,@esubtype,@validstate,@reference,@value,@comment)
	            return @ix_event
            END
        ";

        /// <summary>
        /// The command must carry no earlier parameters, because the return value is read from
        /// index 0.
        /// </summary>
        internal static Entities.Event Execute(System.Data.SqlClient.SqlCommand cmd, Entities.Event evnt)
        {
            cmd.CommandText = "s_insert_event";
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // Added first so that Parameters[0] holds the event number returned by the procedure.
            cmd.Parameters.Add("ret", System.Data.SqlDbType.BigInt).Direction = System.Data.ParameterDirection.ReturnValue;
            cmd.Parameters.AddWithValue("@actuatorid", evnt.ActuatorIdentification);
            cmd.Parameters.AddWithValue("@eventsourceid", evnt.EventSourceIdentification);
            cmd.Parameters.AddWithValue("@reference", evnt.ReferenceId);
            cmd.Parameters.AddWithValue("@edatetime", evnt.DateTime);
            cmd.Parameters.AddWithValue("@etype", (short)evnt.EventType);
            // Casting through ushort to short keeps the low 16 bits for the smallint column, so a
            // subtype of 40000 is sent as -25536.
            cmd.Parameters.AddWithValue("@esubtype", (short)(ushort)evnt.EventSubType);
            cmd.Parameters.AddWithValue("@validstate", evnt.ValidationState);
            cmd.Parameters.AddWithValue("@comment", evnt.Comment);
            cmd.Parameters.AddWithValue("@value", evnt.Value);

            cmd.ExecuteNonQuery();

            if (cmd.Parameters[0].Value != null)
            {
                // The return value is the event number the procedure allocated for this row.
                evnt.IxEvent = (long)cmd.Parameters[0].Value;
                evnt.IsNotNull = true;
            }

            return evnt;
        }

        /// <summary>
        /// Drops and then creates in two separate executions, since CREATE PROCEDURE has to begin
        /// its own batch.
        /// </summary>
        internal static void CreateStoredProcedure(System.Data.SqlClient.SqlCommand sqlCmd)
        {
            // drop procedure
            sqlCmd.CommandText = SqlDropScript;
            sqlCmd.ExecuteNonQuery();

            // create procedure
            sqlCmd.CommandText = SqlCreateScript;
            sqlCmd.ExecuteNonQuery();
        }

    }
}
