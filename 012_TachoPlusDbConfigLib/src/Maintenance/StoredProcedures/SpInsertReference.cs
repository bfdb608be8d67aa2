/*
 * Installs s_insert_reference, a procedure that adds one row to t_references and returns its
 * ix_reference. When the caller supplies no id, a new one is drawn from the counter table
 * t_references_count.
 */
using System.Data.SqlClient;
using System.Linq;

namespace TachoPlus.DbConfigLib.Maintenance.StoredProcedures
{
    public static class SpInsertReference
    { 
        /// <summary>
        /// Sample call with fixed values that prints the returned id and then lists every row of
        /// t_references.
        /// </summary>
        private const string SqlExecuteScript = @"
            declare @RC bigint
            EXECUTE @RC = [tplus].[s_insert_reference] 
               @reftype = 40
              ,@firstdtime = '20150101'
              ,@lastdtime  = '20150131'
              ,@source_id = 'TEST'
              ,@parse_version = 1
            select @RC
            select * from t_references;
        ";

        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_insert_reference')AND type in (N'P', N'PC'))
            DROP PROCEDURE s_insert_reference
        ";

        private const string SqlCreateScript = @"
            CREATE PROCEDURE s_insert_reference
            @reftype smallint = 1, -- driver card
            @firstdtime datetime = '29990101', -- far far away
            @lastdtime datetime = '19000101',
            @collection_dtime datetime = '19000101',
            @validation_dtime datetime = '19000101',
            @validation_state smallint = 16,
            @parse_state smallint = 2, --parsed
            @data varbinary(max) = null,
            @source_id varchar(30) = null,
            @initial_group bigint = 1,
            @techdata varbinary(200) = null,
            @parse_version smallint = 0, -- unknown
            @ix_reference bigint = -1, -- identity, set value only if you know what you do
            @generation tinyint = 1 -- generation

            with encryption
            AS
            BEGIN
	            if(@lastdtime <= '19700101')
		            set @lastdtime = getutcdate()
	            if(@collection_dtime <= '19700101')
		            set @collection_dtime = getutcdate()
	            if(@validation_dtime <= '19700101')
		            set @validation_dtime = getutcdate()

	            if(@ix_reference < 0)
	            begin
	            set transaction isolation level serializable 
		            begin transaction isolation
			            if not exists(select 1 from t_references_count)
				            insert into t_references_count (ix_reference) values (0); 
			            Declare @newtop table(ix_reference bigint);
			            update t_references_count set ix_reference = coalesce(ix_reference,0) + 1
				            output inserted.ix_reference into @newtop
			            set @ix_reference = (select max(ix_reference) from @newtop)
		            commit transaction
	            end
	            Insert into t_references (ix_reference,reftype,firstdtime,lastdtime,collection_dtime,validation_dtime,validation_state,parse_state,[data],source_id,initial_group,techdata,parse_version,generation)
	            values(@ix_reference,@reftype,@firstdtime,@lastdtime,@collection_dtime,@validation_dtime,@validation_state,@parse_state,@data,@source_id,@initial_group,@techdata,@parse_version,@generation)
	            return @ix_reference
            END
        ";

        /// <summary>
        /// Drop and create run as separate batches because CREATE PROCEDURE must start its own
        /// batch.
        /// </summary>
        public static void CreateStoredProcedure(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = SqlDropScript;
            sqlCmd.ExecuteNonQuery();
            sqlCmd.CommandText = SqlCreateScript;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
