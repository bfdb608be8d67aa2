/*
 * Registers an event source identification through the s_insert_eventsource stored procedure and
 * can install that procedure. CreateStoredProcedure has to run on the database before Execute is
 * called. Execute fills a command the caller supplies with parameters, runs the procedure, and
 * writes the returned event source number into the same entity, which it then returns. The
 * procedure reuses the event source already linked to the identification. If there is none, it
 * links the identification to a given source or to a newly numbered one.
 */
using Entities = DradeVik.Tplus.Entities;

using System;
using System.Linq;

namespace DradeVik.Tplus.StoredProcedures
{
    internal static class SpInsertEventsourceLegacy
    {
        private const string SqlExecuteScript = @"
            DECLARE @RC int
            DECLARE @id_out int
            EXECUTE @RC = s_insert_eventsource
               @ix_identification = 'TEST2'
              ,@etype = 0
              ,@ename = 'test'
              ,@hasref = 1
              ,@comment = 'no comment'
              ,@id_out  = @id_out OUTPUT
            select @RC,@id_out
            select * from t_evntsources_ids;select * from t_evntsources;select * from t_evntsources_count
        ";

        /// <summary>
        /// Drops the procedure only when it exists, so installation can be repeated on a fresh
        /// database or on one already set up.
        /// </summary>
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_insert_eventsource')AND type in (N'P', N'PC'))
            DROP PROCEDURE s_insert_eventsource
        ";

        private const string SqlCreateScript = @"
             CREATE PROCEDURE s_insert_eventsource
            @ix_identification varchar(30), -- primary key required
            @ix_eventsource bigint = -1, -- vehicle
            @etype smallint = 0, -- undefined
            @ename nvarchar(max) = null,
            -- @eventsource bigint, fk = @ix_eventsource
            @hasref int = 0, -- no refs (so far)
            @validfrom datetime = '19000101',
            @validuntil datetime = '29990101', -- far far away,
            @comment nvarchar(max) = '',
            @id_out int out -- identity, for upward compatibility returnes -1

			with encryption
            AS
            BEGIN
	            if(@validfrom = '19000101')
		            set @validfrom = getutcdate()
	            -- exists already?
	            declare @eventsource bigint
	            set @eventsource = -1
	            select 
		            @eventsource = eventsource
		            from t_evntsources_ids where ix_identification = @ix_identification
	            select @eventsource

	            if(@eventsource < 0)
	            begin
		            set @eventsource = @ix_eventsource
		            if(@ix_eventsource < 0) -- no known eventsource (vehicle)
		            begin
			            -- get new id
			            set transaction isolation level serializable 
			            begin transaction isolation
				            if not exists(select 1 from t_evntsources_count)
					            insert into t_evntsources_count (ix_eventsource) values (0); 
				            Declare @newtop table(ix_eventsource bigint);
				            update t_evntsources_count set ix_eventsource = coalesce(ix_eventsource,0) + 1
					            output inserted.ix_eventsource into @newtop
				            set @eventsource = (select max(ix_eventsource) from @newtop)
			            commit transaction
			            -- add eventsource
			            Insert into t_evntsources (ix_eventsource, etype, ename)
								            values(@eventsource, @etype, @ename)
		            end
		            -- add eventsource_id
			            Insert into t_evntsources_ids (eventsource,ix_identification,hasref,validfrom,validuntil,[comment])
			                                values(@eventsource,@ix_identification,@hasref,@validfrom,@validuntil,@comment)
	            end
                set @id_out = -1; -- only for 2.10.x.x 
	            -- return (new) eventsource (vehicle)
	            return @eventsource
            END
        ";

        /// <summary>
        /// Expects a command on an open connection with no parameters added yet, because the return
        /// value is read back by index 0. A missing EventSource is first created with the Unknown
        /// type and named by IdentificationStr, since the type and name parameters are read from
        /// it.
        /// </summary>
        internal static Entities.EventSourcesIdentifications Execute(System.Data.SqlClient.SqlCommand cmd, Entities.EventSourcesIdentifications eventSourceId)
        {
            if (eventSourceId.EventSource == null)
            {
                eventSourceId.EventSource = Entities.EventSource.CreateDeep(TachographBaseTypes.Enums.EventSourceTypes.Unknown, eventSourceId.IdentificationStr);
            }
            cmd.CommandText = "s_insert_eventsource";
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // Added first so that Parameters[0] refers to the procedure's return value after
            // execution.
            cmd.Parameters.Add("ret", System.Data.SqlDbType.BigInt).Direction = System.Data.ParameterDirection.ReturnValue;
            cmd.Parameters.AddWithValue("@ix_identification", eventSourceId.Identification);
            // A value of zero or more skips number allocation in the procedure and links the
            // identification to that existing source.
            cmd.Parameters.AddWithValue("@ix_eventsource", eventSourceId.IxEventSource);
            cmd.Parameters.AddWithValue("@etype", (short)eventSourceId.EventSource.Type);
            cmd.Parameters.AddWithValue("@ename", eventSourceId.EventSource.Name);
            cmd.Parameters.AddWithValue("@hasref", eventSourceId.HasRef);
            cmd.Parameters.AddWithValue("@validfrom", eventSourceId.ValidFrom);
            cmd.Parameters.AddWithValue("@validuntil", eventSourceId.ValidUntil);
            cmd.Parameters.AddWithValue("@comment", eventSourceId.Comment);
            cmd.Parameters.Add("@id_out", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;

            cmd.ExecuteNonQuery();

            if (cmd.Parameters[0].Value != null && cmd.Parameters[0].Value != null)
            {
                // The return value is the source number, whether it already existed or was just
                // allocated.
                eventSourceId.EventSource.IxEventSource = (long)cmd.Parameters[0].Value;
                // The procedure shown always sets @id_out to -1, so Id keeps whatever value it
                // had.
                int id = (int)cmd.Parameters["@id_out"].Value;
                if (id >= 0)
                {
                    eventSourceId.Id = id;
                }
                // Set only after a return value came back, marking the entity as filled from the
                // database.
                eventSourceId.IsNotNull = true;
            }

            return eventSourceId;
        }

        /// <summary>
        /// Drops before creating because CREATE PROCEDURE fails when the name already exists. The
        /// two scripts run as separate executions since CREATE PROCEDURE must begin its own batch.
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
