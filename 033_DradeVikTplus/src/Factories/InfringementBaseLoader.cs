using Newtonsoft.Json;
using DradeVik.Commons;
using DradeVik.Data;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.StoredProcedures;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using TachoPlus.Infringements;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Factories
{
    public static partial class InfringementBaseLoader
    {
        /// <summary>
        /// names of the tables to be used for keeping and retrieving the infris, this may come from a temporary table as well
        /// </summary>
        const string TableName = "t_infri_store";

        /// <summary>
        /// This can run more than once, because it checks whether the column exists first. Existing
        /// rows get severity_class 0.
        /// </summary>
        public static void UpdateTables_13_5(SqlCommand sqlCmd)
        {
            var sqlScript = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_infri_store') AND name = 'severity_class')
                begin
                    alter table t_infri_store add severity_class smallint not null default 0;
                end;
			";

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateTables(SqlCommand sqlCmd)
        {
            // If the table t_infri_set_days exists, the whole set of tables is dropped and then
            // built again below. Store rows are dropped before week rows, and week rows before
            // sets, because of the foreign keys between them.
            var sqlScript = @"
                IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_infri_set_days') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				begin
                    drop procedure s_infri_recalculate_from
					drop table t_infri_store; 
					drop table t_infri_set_days; 
					drop table t_infri_sets
				end

                IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_infri_sets') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                BEGIN
	                create table t_infri_sets (
		                id int identity(100,1) constraint pk_infri_sets unique,
                        driver_id bigint not null constraint fk_infri_sets_drivers foreign key references t_drivers(ix_driver) on delete cascade,
		                settings_hash bigint not null,
						infri_version int not null,
                        constraint pk_infri_set primary key(driver_id, settings_hash),
	                )
                END

                IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_infri_set_weeks') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                BEGIN
	                create table t_infri_set_weeks (
	                    set_id int NOT NULL constraint fk_infri_sets_infri_set_days foreign key references t_infri_sets(id) on delete cascade,
		                week_start datetime not null,
		                last_use datetime not null default getdate(),
                        first_to_stamp binary(8) not null,
                        to_stamp binary(8) not null,                        
                        constraint pk_infri_set_days primary key(set_id,week_start),
	                )
                END

                IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_infri_delivered') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                BEGIN
	                create table t_infri_delivered (
	                    set_id int NOT NULL constraint fk_infri_sets_infri_delivered_set_id foreign key references t_infri_sets(id) on delete cascade,
	                    output_nr int NOT NULL,
	                    to_stamp binary(8) NOT NULL,
                        stamp timestamp NOT NULL,
                        CONSTRAINT [pk_t_infri_delivered] PRIMARY KEY CLUSTERED (set_id ASC, output_nr ASC),
	                )
                END
            ";
            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();

            // The store table is built from BuildTableFields, so the columns and keys of a new
            // database match those of the temp tables used by Store.
            sqlScript = string.Format(@"
                IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'{0}') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                    {1}
            ", TableName, BuildTableFields(TableName, false));

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();

            // t_t_infri_delivered -> CreateTablesUpdate3()

            SpInfriRecalculateFrom.CreateStoredProcedure(sqlCmd);
        }

        public static void CreateTablesUpdate1(SqlCommand sqlCmd)
        {
            // Foreign keys are dropped before the keys they reference, and added again only after
            // those keys are recreated. The keys are recreated with IGNORE_DUP_KEY = ON.
            var sqlScript = @"                

                IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_infri_delivered') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                BEGIN
	                create table t_infri_delivered (
	                    set_id int NOT NULL constraint fk_infri_sets_infri_delivered_set_id foreign key references t_infri_sets(id) on delete cascade,
	                    output_nr int NOT NULL,
	                    to_stamp binary(8) NOT NULL,
                        stamp timestamp NOT NULL,
                        CONSTRAINT [pk_t_infri_delivered] PRIMARY KEY CLUSTERED (set_id ASC, output_nr ASC),
	                )
                END

                --delete
                if exists(
                SELECT *  FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_NAME ='fk_infri_sets_infri_delivered_set_id')
                    ALTER TABLE [t_infri_delivered] DROP CONSTRAINT [fk_infri_sets_infri_delivered_set_id];

                if exists(
                SELECT *  FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_NAME ='fk_infri_sets_infri_set_days')
                    ALTER TABLE [t_infri_set_weeks] DROP CONSTRAINT [fk_infri_sets_infri_set_days];

                if exists(
                SELECT *  FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_NAME ='fk_infri_store_infri_set_weeks')
                    ALTER TABLE [t_infri_store] DROP CONSTRAINT [fk_infri_store_infri_set_weeks];

                if exists(
                SELECT *  FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME ='pk_infri_set_days')
                    ALTER TABLE [t_infri_set_weeks] DROP CONSTRAINT [pk_infri_set_days];

                if exists(
                SELECT *  FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME ='pk_infri_set')
                    ALTER TABLE [t_infri_sets] DROP CONSTRAINT [pk_infri_set];

                if exists(
                SELECT *  FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME ='pk_t_infri_delivered')
                    ALTER TABLE [t_infri_delivered] DROP CONSTRAINT [pk_t_infri_delivered];               

                --create
                ALTER TABLE[t_infri_sets] ADD  CONSTRAINT [pk_infri_set] PRIMARY KEY CLUSTERED 
                (
	                [driver_id] ASC,
	                [settings_hash] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];
                

                ALTER TABLE [t_infri_set_weeks] ADD  CONSTRAINT [pk_infri_set_days] PRIMARY KEY CLUSTERED 
                (
	                [set_id] ASC,
	                [week_start] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];

                ALTER TABLE [t_infri_delivered] ADD  CONSTRAINT [pk_t_infri_delivered] PRIMARY KEY CLUSTERED 
                (
	                [set_id] ASC,
	                [output_nr] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];
                
               
                ALTER TABLE [t_infri_set_weeks]  WITH CHECK ADD  CONSTRAINT [fk_infri_sets_infri_set_days] FOREIGN KEY([set_id])
                REFERENCES [t_infri_sets] ([id])
                ON DELETE CASCADE;

                ALTER TABLE [t_infri_set_weeks] CHECK CONSTRAINT [fk_infri_sets_infri_set_days];

                ALTER TABLE [t_infri_delivered]  WITH CHECK ADD  CONSTRAINT [fk_infri_sets_infri_delivered_set_id] FOREIGN KEY([set_id])
	                REFERENCES [t_infri_sets] ([id])
                ON DELETE CASCADE;

                ALTER TABLE [t_infri_delivered] CHECK CONSTRAINT [fk_infri_sets_infri_delivered_set_id];


                ALTER TABLE [t_infri_store]  WITH CHECK ADD  CONSTRAINT [fk_infri_store_infri_set_weeks] FOREIGN KEY([set_id], [week_start])
                REFERENCES [t_infri_set_weeks] ([set_id], [week_start])
                ON DELETE CASCADE;

                ALTER TABLE [t_infri_store] CHECK CONSTRAINT [fk_infri_store_infri_set_weeks];

            ";

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateTablesUpdate2(SqlCommand sqlCmd)
        {
            // The store key is (set_id, infri_start, infri_type, number). Store matches rows on
            // these same four columns, and with IGNORE_DUP_KEY on a duplicate insert is skipped
            // instead of failing.
            var sqlScript = @" 
            if exists(
               SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME = 'pk_infri_store')
                    ALTER TABLE[t_infri_store] DROP CONSTRAINT[pk_infri_store];

             ALTER TABLE [t_infri_store] ADD  CONSTRAINT [pk_infri_store] PRIMARY KEY CLUSTERED 
                (
	                [set_id] ASC,
	                [infri_start] ASC,
	                [infri_type] ASC,
	                [number] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];

            ";

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateTablesUpdate3(SqlCommand sqlCmd)
        {
            var sqlScript = @"IF NOT EXISTS(SELECT * 
                          FROM   sys.columns
                          WHERE  object_id = OBJECT_ID(N't_infri_delivered') 
                                 AND name = 'start_limit')
                            BEGIN
                            ALTER TABLE t_infri_delivered
                            ADD start_limit datetime NULL;
                            END";

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }


        public static void CreateTablesUpdate4(SqlCommand sqlCmd)
        {
            // This drops the table unconditionally, so all delivered stamps are lost. The new
            // table is keyed by driver and output instead of by set, and has no cascade delete.
            var sqlScript = @"DROP TABLE t_infri_delivered;";
            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();

            sqlScript = @"CREATE TABLE [t_infri_delivered](
	                        [driver_id] [bigint] NOT NULL,
	                        [output_nr] [int] NOT NULL,
	                        [to_stamp] [binary](8) NOT NULL,
	                        [stamp] [timestamp] NOT NULL,
	                        [start_limit] [datetime] NULL,
                             CONSTRAINT [PK_t_infri_delivered] PRIMARY KEY CLUSTERED 
                            (
	                            [driver_id] ASC,
	                            [output_nr] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY];

                            ALTER TABLE [t_infri_delivered]  WITH CHECK ADD  CONSTRAINT [FK_t_infri_delivered_t_drivers] FOREIGN KEY([driver_id])
                            REFERENCES [t_drivers] ([ix_driver]);
                            ALTER TABLE [t_infri_delivered] CHECK CONSTRAINT [FK_t_infri_delivered_t_drivers];";
            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateTablesUpdate5(SqlCommand sqlCmd)
        {
            // The column is added as nullable in a batch of its own, because the next batch refers
            // to it by name and that can only be compiled once the column exists.
            sqlCmd.CommandText = @"
                IF NOT EXISTS(SELECT * FROM sys.columns WHERE  object_id = OBJECT_ID(N't_infri_store') AND name = 'blind_out_override')
                BEGIN
                    alter table t_infri_store add blind_out_override bit null
                END
            ";

            sqlCmd.ExecuteNonQuery();

            // Existing rows are filled from blind_out first. Only then can the column be made not
            // null.
            sqlCmd.CommandText = @"
                update t_infri_store set blind_out_override = blind_out where blind_out_override is null
                alter table t_infri_store alter column blind_out_override bit not null
            ";
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateTablesUpdate6(SqlCommand sqlCmd)
        {
            // The foreign key needs the table t_evntsources_ids to exist.
            string sqlScript = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_infri_store') AND name = 'eventsource_id')
                BEGIN
                    ALTER TABLE t_infri_store ADD eventsource_id INT NULL;

                    ALTER TABLE [t_infri_store]  WITH CHECK ADD  CONSTRAINT [FK_t_infri_store_t_eventsourceid] 
	                FOREIGN KEY([eventsource_id])
                    REFERENCES [t_evntsources_ids] ([id]);
                END;
			";

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateTablesUpdate7(SqlCommand sqlCmd)
        {
            string sqlScript = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_infri_store') AND name = 'max_rest_duration')
                BEGIN
                    ALTER TABLE t_infri_store ADD max_rest_duration BIGINT NULL;
                END;
			";

            sqlCmd.CommandText = sqlScript;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Saves one calculation run for a driver and settings set. The set row is looked up or
        /// created by StoreSet in its own committed transaction before this transaction starts, so
        /// it stays even if the later steps fail. The weeks, rows and overrides are then written
        /// together and committed only at the end.
        /// </summary>
        public static int Store(IEnumerable<InfringementBase> infris, long driverId, ulong settingsHash, int infriVersion, DateTime from, DateTime to, long toStamp, bool retreiveBlindOutOverride, SqlConnection conn)
        {
            int nn = -1;
            int setId = StoreSet(driverId, settingsHash, infriVersion, conn);
            using (var tran = conn.BeginTransaction())
            {
                nn = Store(infris, setId, from, to, toStamp, conn, tran);

                // This must run after the inner Store, in the same transaction, so it reads the
                // rows just written. The inner Store also sets DbSetId on every item, and this
                // lookup depends on it.
                if (retreiveBlindOutOverride)
                {
                    RetreiveBlindOutOverrides(infris, conn, tran);
                }

                tran.Commit();
            }

            return nn;
        }

        /// <summary>
        /// Replaces the stored results for whole weeks in the range with the given list. A row
        /// whose key and values_hash are unchanged keeps its first_to_stamp and gets the new
        /// to_stamp. A row in the range that is not matched this run is deleted. A new or changed
        /// row is inserted with first_to_stamp = to_stamp = toStamp. Returns the number of new or
        /// changed rows.
        /// </summary>
        private static int Store(IEnumerable<InfringementBase> infris, int setId, DateTime from, DateTime to, long toStamp, SqlConnection conn, SqlTransaction tran)
        {
            // Only whole weeks are written. fromWeek and toWeek are week starts, and the week loop
            // and the stale-row delete below both run from fromWeek up to and including toWeek.
            DateTime fromWeek = GetNextFullInfriWeek(from);
            DateTime toWeek = GetPreviousFullInfriWeek(to);

            // Adds a t_infri_set_weeks row for each missing week. These rows must exist before the
            // store rows are inserted, because t_infri_store has a foreign key on (set_id,
            // week_start). A new week row starts with to_stamp 0, and the final update sets it.
            string sqlcmd = @"DECLARE @week_start datetime
                set @week_start = @from_week
                WHILE @week_start <= @to_week
                BEGIN
                    if not exists(select 1 from t_infri_set_weeks where set_id = @set_id and week_start = @week_start)
                    insert into t_infri_set_weeks
                                (set_id, week_start, last_use, first_to_stamp, to_stamp)
                        values(@set_id, @week_start, getdate(), @to_stamp, 0)
                    set @week_start = DATEADD(week, 1, @week_start)
                END";
            using (var cmd = new SqlCommand(sqlcmd, conn, tran))
            {
                cmd.CommandTimeout = 300;
                cmd.CommandText = sqlcmd;

                cmd.Parameters.AddWithValue("@from_week", fromWeek);
                cmd.Parameters.AddWithValue("@to_week", toWeek);
                cmd.Parameters.AddWithValue("@to_stamp", toStamp);
                cmd.Parameters.AddWithValue("@set_id", setId);

                cmd.ExecuteScalar();
            }

            // The tick suffix gives each call its own temp table name. A # table is scoped to the
            // session and is dropped when the connection closes.
            string tableName = "#temp_infri_store_" + DateTime.Now.Ticks.ToString();
            // The temp table is created with ignore_dup_key on, so when the list holds duplicates
            // on (set_id, infri_start, infri_type, number) only the first is kept and the rest are
            // dropped without an error.
            CreateOrTruncateTable(tableName, conn, tran, true);

            // The list is materialized once. StoreToTable and the loop below both change these
            // same objects, and a lazy sequence could yield new objects on the second pass.
            IList<InfringementBase> infrisList = infris as IList<InfringementBase> ?? infris.ToList();

            // toWeek.AddDays(7) is an exclusive end, so infringements that start anywhere in the
            // last whole week are included. Items that start before fromWeek or at or after that
            // end are skipped and never stored.
            StoreToTable(infrisList, setId, fromWeek, toWeek.AddDays(7), toStamp, tableName, conn, tran);

            // Finds the stored rows that are identical to the new ones, meaning the same key and
            // the same values_hash. Their first_to_stamp has to be carried over. The parameters
            // added below are not used by this text.
            sqlcmd = @"select a.*
                      ,cast(a.first_to_stamp as bigint) as long_first_to_stamp
                      ,cast(a.to_stamp as bigint) as long_to_stamp 
                       from t_infri_store a
                    inner join " + tableName + @" b on 
                    b.set_id = a.set_id and b.infri_start = a.infri_start and b.infri_type = a.infri_type and b.number = a.number
                    where b.values_hash = a.values_hash";

            List<InfringementBase> alreadyStoredInfris;

            using (var cmd = new SqlCommand(sqlcmd, conn, tran))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@set_id", setId);
                cmd.Parameters.AddWithValue("@from_week", fromWeek);
                cmd.Parameters.AddWithValue("@to_week", toWeek);
                cmd.Parameters.AddWithValue("@to_stamp", toStamp);

                using (var reader = cmd.ExecuteReader())
                {
                    alreadyStoredInfris = new List<InfringementBase>();
                    while (reader.Read())
                    {
                        alreadyStoredInfris.Add(Create<InfringementBase>(reader));
                    }

                    // StoreToTable has set FirstToStamp to the current toStamp. For an unchanged
                    // infringement the in-memory value is reset to the first stamp already in the
                    // database, so the caller sees the same value the delivery filter will later
                    // compare against.
                    foreach (var infri in infrisList)
                    {
                        infri.DbSetId = setId;
                        foreach (var existingInfri in alreadyStoredInfris.Where(existingInfri => existingInfri.CompareTo(infri) == 0))
                        {
                            infri.FirstToStamp = existingInfri.FirstToStamp;
                        }
                    }

                }
            }

            int rowsUpdated = 0;

            // The order of these statements matters. Matching rows must get the new to_stamp
            // before the delete. Otherwise the delete (to_stamp < @to_stamp) would also remove
            // every unchanged row. Rows with a changed values_hash keep the old stamp and are
            // therefore deleted and then inserted again.
            sqlcmd = string.Format(@"
                -- update stamp of already existing infringements
                update a set a.to_stamp = b.to_stamp 
                        , a.severity_class = b.severity_class --filter
                    from t_infri_store a
                    inner join {0} b on 
                    b.set_id = a.set_id and b.infri_start = a.infri_start and b.infri_type = a.infri_type and b.number = a.number
                    where b.values_hash = a.values_hash
                
                -- remove changed or cleared infringements (TODO mark as deleted?)
                delete from a from t_infri_store a
                    where a.set_id = @set_id and a.week_start >= @from_week and a.week_start <= @to_week and a.to_stamp < @to_stamp               

                -- remove already existing infringements from source
                delete from a from {0} a
                    where exists (select 1 from t_infri_store b where 
                    b.set_id = a.set_id and b.infri_start = a.infri_start and b.infri_type = a.infri_type and b.number = a.number and b.values_hash = a.values_hash)

                -- insert new or changed infringements
                insert into t_infri_store (
                         set_id, week_start, values_hash, infri_type, number, infri_start, infri_end, additional_text, kind, amount
                        , over_value, overtime, overtime2, overtime3, overtime4, big_paus_time, infri_count, blind_out
                        , injury_value, careless, exact_point, coincidence
                        , tebloc, tebloc_marc, is_highest_fine_in_block
                        , severity_class
                        , first_to_stamp, to_stamp
                        , blind_out_override
                        , eventsource_id
                        , max_rest_duration

                     ) select
                         set_id, week_start, values_hash, infri_type, number, infri_start, infri_end, additional_text, kind, amount
                        , over_value, overtime, overtime2, overtime3, overtime4, big_paus_time, infri_count, blind_out
                        , injury_value, careless, exact_point, coincidence
                        , tebloc, tebloc_marc, is_highest_fine_in_block
                        , severity_class
                        , first_to_stamp, to_stamp
                        , blind_out_override
                        , eventsource_id
                        , max_rest_duration
                    from {0};
                select count(*) from {0}
                
                -- mark as saved
                update t_infri_set_weeks set last_use = getdate(), to_stamp = @to_stamp
                    where set_id = @set_id and week_start >= @from_week and week_start <= @to_week
            ", tableName);

            using (var cmd = new SqlCommand(sqlcmd, conn, tran))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@set_id", setId);
                cmd.Parameters.AddWithValue("@from_week", fromWeek);
                cmd.Parameters.AddWithValue("@to_week", toWeek);
                cmd.Parameters.AddWithValue("@to_stamp", toStamp);

                rowsUpdated = (int)cmd.ExecuteScalar();
            }

            return rowsUpdated;

        }

        /// <summary>
        /// Returns the id of the (driver, settings hash) set and creates the set on first use. -1
        /// marks "not found" while the statement runs. Identity ids start at 100, so -1 never
        /// clashes with a real id. infri_version is written only when the set is created and is
        /// never updated.
        /// </summary>
        private static int StoreSet(long driverId, ulong settingsHash, int infriVersion, SqlConnection conn)
        {
            int dbSetId;
            string sqlcmd = @"
                DECLARE @set_id int;
                set @set_id = coalesce((select id from t_infri_sets 
                            where settings_hash = @settings_hash and driver_id = @driver_id),-1)
                if(@set_id = -1)
                BEGIN
                    insert into t_infri_sets (settings_hash,driver_id, infri_version)
                        values (@settings_hash,@driver_id, @infri_version)
                    set @set_id = coalesce((select id from t_infri_sets 
                            where settings_hash = @settings_hash and driver_id = @driver_id),-1)
                END                
                select @set_id
            ";

            // RepeatableRead plus the primary key on (driver_id, settings_hash) keeps two callers
            // from creating the same set twice.
            using (var c = new SqlCommandWrapper(sqlcmd, conn, level: IsolationLevel.RepeatableRead))
            {
                var cmd = c.Command;
                cmd.CommandTimeout = 300;
                cmd.CommandText = sqlcmd;

                // The ulong hash is stored bit for bit in a signed bigint. For example
                // 18446744073709551615 becomes -1. Every reader must apply the same (long) cast,
                // or its lookups will miss.
                cmd.Parameters.AddWithValue("@settings_hash", (long)settingsHash);
                cmd.Parameters.AddWithValue("@driver_id", driverId);
                cmd.Parameters.AddWithValue("@infri_version", infriVersion);

                dbSetId = (int)cmd.ExecuteScalar();
                c.CommitAndClose();
            }

            return dbSetId;
        }

        /// <summary>
        /// Loads the saved manual hide flag for each infringement. One command is reused for all
        /// items, so its parameters are cleared on every call.
        /// </summary>
        private static int RetreiveBlindOutOverrides(IEnumerable<InfringementBase> infris, SqlConnection conn, SqlTransaction tran)
        {
            int result = 0;
            using (var cmd = conn.CreateCommand())
            {
                cmd.Transaction = tran;
                foreach (var infri in infris)
                {
                    result += RetreiveBlindOutOverride(infri, cmd, tran);
                }

                return result;
            }
        }

        private static int RetreiveBlindOutOverride(InfringementBase infri, SqlCommand command, SqlTransaction tran)
        {
            // Every item gets the write-back hook, even when no stored override exists.
            infri.PersistOverrideFunction = UpdateBlindOutOverride;
            // When no stored row is found, the override defaults to the calculated BlindOut.
            infri.BlindOutOverride = infri.BlindOut;

            var cmdText = @"
                select blind_out_override from t_infri_store
                        where set_id = @set_id
                        and infri_type = @infri_type    
                        and number = @number
                        and infri_start = @infri_start
            ";
            command.CommandTimeout = 300;
            command.CommandText = cmdText;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@set_id", infri.DbSetId);
            command.Parameters.AddWithValue("@infri_type", infri.Type);
            command.Parameters.AddWithValue("@number", infri.Number);
            command.Parameters.AddWithValue("@infri_start", infri.Start);
            var retreivedStoreVale = command.ExecuteScalar();

            // A missing row gives null, so only a returned bit value replaces the default. The
            // return value counts the items that found a stored override.
            if (retreivedStoreVale is bool)
            {
                infri.BlindOutOverride = (bool)retreivedStoreVale;
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Write-back hook for a changed hide flag. The connection must be a SqlConnection, or the
        /// cast throws. It opens its own transaction, and SqlConnection does not allow a second
        /// transaction while another one is open on it. Returns the affected row count, which is 0
        /// when the row has since been replaced.
        /// </summary>
        private static int UpdateBlindOutOverride(InfringementBase infri, IDbConnection conn)
        {
            int rows = -1;
            using (var tran = ((SqlConnection)conn).BeginTransaction())
            {
                using (var command = ((SqlConnection)conn).CreateCommand())
                {
                    command.Transaction = tran;

                    var cmdText = @"
                update t_infri_store set blind_out_override = @blind_out_override
                        where set_id = @set_id
                        and infri_type = @infri_type    
                        and number = @number
                        and infri_start = @infri_start
                ";
                    command.CommandText = cmdText;
                    command.CommandTimeout = 300;

                    command.Parameters.AddWithValue("@set_id", infri.DbSetId);
                    command.Parameters.AddWithValue("@infri_type", infri.Type);
                    command.Parameters.AddWithValue("@number", infri.Number);
                    command.Parameters.AddWithValue("@infri_start", infri.Start);
                    command.Parameters.AddWithValue("@blind_out_override", infri.BlindOutOverride);

                    rows = command.ExecuteNonQuery();

                    tran.Commit();
                }
            }

            return rows;
        }

        /// <summary>
        /// Delegates to the stored procedure created in CreateTables, and returns the date limit
        /// that the procedure reports.
        /// </summary>
        public static DateTime RecalculateFrom(long driverId, ulong settingsHash, DateTime fromDay, DateTime toDay, SqlConnection conn)
        {
            var canRecalcLimit = SpInfriRecalculateFrom.Execute(conn, driverId, settingsHash, fromDay, toDay, null);

            return canRecalcLimit;
        }

        /// <summary>
        /// Counts stored infringements per calendar day. The end is exclusive at infrisTo.Date + 1
        /// day, so a range from Monday 14:00 to Wednesday 09:00 covers Monday 00:00 up to Thursday
        /// 00:00.
        /// </summary>
        public static List<KeyValuePair<DateTime, int>> GetDaysListWithDriverInfringements(long driverId, ulong? settingsHash, DateTime infrisFrom, DateTime infrisTo, SqlConnection conn, SqlTransaction tran)
        {
            // With no settings hash, one of the driver's sets is taken by top 1 with no order by,
            // so which set is used is not fixed.
            string driverSettingsFilter = settingsHash.HasValue
                    ? @" where  [set_id] in (select id from t_infri_sets s where s.driver_id = @driver_id and s.settings_hash = @settings_hash) "
                    : @" where set_id in (select top 1 id from t_infri_sets s where s.driver_id = @driver_id) ";

            // DATEADD(dd, 0, DATEDIFF(dd, 0, x)) cuts the time part off, so for example 10:30 and
            // 23:59 on the same day fall into one group.
            var sqlcmd = @"                
                        select DATEADD(dd, 0, DATEDIFF(dd, 0, infri_start)) as infri_start , count(*) as count

                        from t_infri_store
                        " + driverSettingsFilter + @"
                        
                        and infri_start >= @infri_start
                        and infri_start < @infri_end

                        group by DATEADD(dd, 0, DATEDIFF(dd, 0, infri_start))
                        ";

            var result = new List<KeyValuePair<DateTime, int>>();
            using (var cmd = new SqlCommand(sqlcmd, conn, tran))
            {
                cmd.Parameters.AddWithValue("@driver_id", driverId);
                if (settingsHash.HasValue)
                    cmd.Parameters.AddWithValue("@settings_hash", (long)settingsHash.Value);
                cmd.Parameters.AddWithValue("@infri_start", infrisFrom.Date);
                cmd.Parameters.AddWithValue("@infri_end", infrisTo.Date.AddDays(1));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DateTime infriStart = reader.GetFieldValue("infri_start", DateTime.MinValue).Date;
                        int count = reader.GetFieldValue("count", 0);
                        result.Add(new KeyValuePair<DateTime, int>(infriStart, count));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a table variable that maps each law number to the settings hash its results are
        /// stored under. Law 0 maps to the default law settings. The hashes are numbers and are
        /// written into the SQL as literals.
        /// </summary>
        private static StringBuilder CrateCurrentLawHashTableScript(CommonSettings settings)
        {
            var defaultLawSettings = new LawSettings(settings, -1L);
            long defaultSettingsHash = (long)defaultLawSettings.SettingsHash;
            var sqlLaws = new StringBuilder($@"
                declare @law_hashes table(law int primary key, settings_hash bigint)
                    insert into @law_hashes(law, settings_hash) values (0,{defaultSettingsHash})");

            // Laws.None is skipped, so no law_hashes row is added for it.
            foreach (Laws law in Enum.GetValues(typeof(Laws)))
            {
                if (law == Laws.None)
                {
                    continue;
                }

                var lawSettings = new LawSettings(settings, law, false);
                long settingsHash = (long)lawSettings.SettingsHash;
                sqlLaws.Append($@"
                    insert into @law_hashes(law, settings_hash) values ({(int)law},{settingsHash})");
            }

            return sqlLaws;
        }

        /// <summary>
        /// Per-driver, per-day counts grouped by law, article number and severity. Only results
        /// stored under the hash of the driver's current law settings are counted, so results
        /// calculated with other settings are not included.
        /// </summary>
        public static List<InfractionSummary> RetreiveInfractionSummary(CommonProperties.CommonProperties properties, string drivers, DateTime infrisFrom, DateTime infrisTo, CancellationToken cancellationToken)
        {
            var sqllaws = CrateCurrentLawHashTableScript(properties.GSettings);
            // Cancellation is checked before the query, and then before each row. A cancelled call
            // returns the rows read so far, not an error.
            if (cancellationToken.IsCancellationRequested)
            {
                return new List<InfractionSummary>();
            }

            // Only entries that parse as long are kept and written back as plain digits, because
            // this list is placed directly into the SQL text. Blank and non-numeric entries are
            // dropped.
            var driverIds = string.Join(",", (drivers ?? string.Empty)
                .Split(',')
                .Select(id => long.TryParse(id.Trim(), out long parsedId) ? parsedId.ToString() : null)
                .Where(id => id != null));
            if (driverIds.Length == 0)
            {
                return new List<InfractionSummary>();
            }

            // The with (nolock) hints read without shared locks, so a summary can include rows
            // from a Store that has not yet committed.
            sqllaws.Append($@"
                select ix_driver, inh_law
		                ,DATEFROMPARTS(YEAR(i.infri_start),MONTH(i.infri_start),DAY(i.infri_start)) as day_date
		                , i.number, i.severity_class
		                , count(*) as n
                from v_drivers_tree d with (nolock)
                inner join @law_hashes lh on lh.law = d.inh_law
                inner join t_infri_sets s with (nolock) on s.driver_id = d.ix_driver and s.settings_hash = lh.settings_hash
                inner join t_infri_store i with (nolock) on i.set_id = s.id

                where d.ix_user = 0 and link_access < 0
                    and i.infri_start >= d.date_start
                    and cast(i.infri_start as date) <= d.date_end

                    and i.infri_type <> {(int)InfringementType.Dummy} --13
                    
                    -- exclude as in InfringementPersisi.LoadDriverDayInfringements() InfringementBaseLoader.Retreive...
                    and i.number <> 16
                    
                    -- limit to summary types (!reportMode)
                    and i.infri_type in (
                        {(int)InfringementType.Driving},
                        {(int)InfringementType.WorkLaw},
                        {(int)InfringementType.Break},
                        {(int)InfringementType.DailyRest}
                    )
	                
                    and d.ix_driver in ({driverIds})
                    and i.infri_start >= @infri_start
                    and i.infri_start < @infri_end

                group by d.ix_driver
		                , DATEFROMPARTS(YEAR(i.infri_start),MONTH(i.infri_start),DAY(i.infri_start))
		                , d.inh_law, i.number, i.severity_class
                order by ix_driver, day_date, inh_law, number, severity_class
            ");
            // Used in place of any inherited law below 1.
            int defaultLaw = (int)LawSettings.GetDefaultLaw(properties.GSettings);
            var result = new List<InfractionSummary>();

            using (var cw = new SqlCommandWrapper(sqllaws.ToString(), properties.ConnectionString, IsolationLevel.Unspecified))
            {
                cw.Command.CommandTimeout = 300;
                cw.Command.Parameters.AddWithValue("@infri_start", infrisFrom.Date);
                cw.Command.Parameters.AddWithValue("@infri_end", infrisTo.Date.AddDays(1));
                using (SqlDataReader reader = cw.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return result;
                        }

                        // inh_law is read as a long, and checked makes a value outside the int
                        // range throw rather than wrap.
                        int law = checked((int)(long)reader.GetValue(reader.GetOrdinal("inh_law")));
                        if (law < 1) // database is upgraded without a price so values are passed as -1 not neccessary 
                            law = defaultLaw;

                        var infringementSummary = new InfractionSummary();
                        infringementSummary.DriverId = (long)reader.GetValue(reader.GetOrdinal("ix_driver"));
                        infringementSummary.DayDate = (DateTime)reader.GetValue(reader.GetOrdinal("day_date"));
                        infringementSummary.LawNumber = law;
                        infringementSummary.ArticleNumber = (int)reader.GetValue(reader.GetOrdinal("number"));
                        // severity_class is a smallint. A null reads as 0, and the value is
                        // widened to int.
                        infringementSummary.SeverityIndex = reader.GetFieldValue("severity_class", (short)0);

                        infringementSummary.SeverityClass = ((InfringementSeverity)reader.GetFieldValue("severity_class", (short)0)).ToString();
                        infringementSummary.Count = (int)reader.GetValue(reader.GetOrdinal("n"));

                        infringementSummary.LawCategory = InfractionTexts.GetLawCategory((InfringementNumber)infringementSummary.ArticleNumber);
                        infringementSummary.LawArticle = InfractionTexts.GetLawArticle((Laws)infringementSummary.LawNumber, (InfringementNumber)infringementSummary.ArticleNumber);

                        result.Add(infringementSummary);
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Loads the stored infringements of one set, ordered by start. A from date up to
        /// 1970-01-01 and a to date from 2100-01-01 on mean "no bound". The week_start bounds are
        /// whole weeks, and filterByExactDates narrows them to days, with the end exclusive at
        /// infrisTo.Date + 1 day.
        /// </summary>
        public static List<T> Retreive<T>(long driverId, ulong settingsHash, DateTime infrisFrom, DateTime infrisTo, BlindOutMode blindOut, string excludeNumbers, bool filterByExactDates, SqlConnection conn, SqlTransaction tran, bool filterOutDummyInfringements = false) where T : InfringementBase, new()
        {
            var sqlcmd = @"
                select [set_id]
                      ,[week_start]
                      ,[values_hash]
                      ,[infri_type]
                      ,[number]
                      ,[infri_start]
                      ,[infri_end]
                      ,[additional_text]
                      ,[kind]
                      ,[amount]
                      ,[over_value]
                      ,[overtime]
                      ,[overtime2]
                      ,[overtime3]
                      ,[overtime4]
                      ,[big_paus_time]
                      ,[infri_count]
                      ,[blind_out]
                      ,[injury_value]
                      ,[careless]
                      ,[exact_point]
                      ,[coincidence]
                      ,[tebloc]
                      ,[tebloc_marc]
                      ,[is_highest_fine_in_block]
                      ,cast(first_to_stamp as bigint) as long_first_to_stamp
                      ,cast(to_stamp as bigint) as long_to_stamp
                      ,severity_class
                      ,blind_out_override
                      ,eventsource_id
                      ,max_rest_duration
                from t_infri_store
                where  [set_id] in (select id from t_infri_sets s where s.driver_id = @driver_id and s.settings_hash = @settings_hash)
            ";


            var retList = new List<T>();
            using (var cmd = new SqlCommand(sqlcmd, conn, tran))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driver_id", driverId);
                cmd.Parameters.AddWithValue("@settings_hash", (long)settingsHash);



                if (filterOutDummyInfringements)
                {
                    // The filter clauses are appended to cmd.CommandText, which already holds the
                    // base select. Appending to sqlcmd would have no effect after the command is
                    // built.
                    cmd.CommandText += " and infri_type <> @exclude_infri_type";
                    cmd.Parameters.AddWithValue("@exclude_infri_type", InfringementType.Dummy);
                }

                if (infrisFrom > new DateTime(1970, 1, 1))
                {
                    cmd.CommandText += " and week_start >= @ib_infri_start";
                    // The week of infrisFrom is used, so without exact dates the whole first and
                    // last week are returned.
                    cmd.Parameters.AddWithValue("@ib_infri_start", GetInfriWeek(infrisFrom));

                    if (filterByExactDates)
                    {
                        cmd.CommandText += " and infri_start >= @infri_start";
                        cmd.Parameters.AddWithValue("@infri_start", infrisFrom.Date);
                    }
                }

                if (infrisTo < new DateTime(2100, 1, 1))
                {
                    cmd.CommandText += " and week_start <= @ib_infri_end";
                    cmd.Parameters.AddWithValue("@ib_infri_end", GetInfriWeek(infrisTo));

                    if (filterByExactDates)
                    {
                        cmd.CommandText += " and infri_start < @infri_end";
                        cmd.Parameters.AddWithValue("@infri_end", infrisTo.Date.AddDays(1));
                    }
                }

                // ShowAll adds no condition. The other two modes hide rows by the manual override
                // or by the calculated flag.
                if (blindOut == BlindOutMode.FromBlindOutOverride)
                    cmd.CommandText += " and blind_out_override = 0";
                else if (blindOut == BlindOutMode.FromBlindOutBase)
                    cmd.CommandText += " and blind_out = 0";

                if (!string.IsNullOrWhiteSpace(excludeNumbers))
                {
                    // Each number becomes its own parameter, so the caller's text never enters the
                    // SQL. Empty items, such as those from "3,,5", are dropped, and if nothing
                    // remains no clause is added.
                    var excludeList = excludeNumbers.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0).ToList();
                    var excludeParams = new List<string>();
                    for (int i = 0; i < excludeList.Count; i++)
                    {
                        excludeParams.Add("@exclude_Numbers" + i);
                        cmd.Parameters.AddWithValue(excludeParams[i], excludeList[i]);
                    }

                    if (excludeParams.Count > 0)
                        cmd.CommandText += " and number not in (" + string.Join(",", excludeParams) + ")";
                }

                cmd.CommandText += " order by infri_start";

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        retList.Add(Create<T>(reader));
                }
            }

            // This is called with the transaction that was passed in.
            LoadEventSourcesForInfri(retList, conn, tran);

            return retList;
        }

        /// <summary>
        /// Fills EventSourceIdObj with a single lookup for all distinct ids. An item whose id is
        /// not found gets null.
        /// </summary>
        private static void LoadEventSourcesForInfri<T>(IEnumerable<T> list, SqlConnection conn, SqlTransaction tran) where T : InfringementBase
        {

            var distinctEvSourceList = list.Where(x => x.EventSourceId.HasValue)
                                        .Select(x => x.EventSourceId.Value)
                                        .Distinct();

            if (distinctEvSourceList.Any())
            {
                var evSourcesIdentifications = EventSourcesIdentificationsLoader.GetByIdList(distinctEvSourceList, conn, tran, false);


                foreach (var item in list)
                {
                    if (item.EventSourceId.HasValue)
                        item.EventSourceIdObj = evSourcesIdentifications.FirstOrDefault(x => x.Id == item.EventSourceId.Value);
                }
            }
        }

        /// <summary>
        /// If table is #temp_ is create or truncated 
        /// else is created with references and indexes - for sets and weeks what are no linked with other tables
        /// </summary>        
        private static int CreateOrTruncateTable(string tableName, SqlConnection conn, SqlTransaction tran, bool ignoreDuplicateKey)
        {
            // An existing table is emptied and kept, so a fresh definition from BuildTableFields
            // applies only when the table does not exist yet.
            var cmd = string.Format(@"
                IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'{0}') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                    truncate table {0}
                ELSE
                    {1}
            ", tableName, BuildTableFields(tableName, ignoreDuplicateKey));

            using (var sqlc = new SqlCommand(cmd, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                return sqlc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the items that start in [from, to) into tableName with one prepared insert. Each
        /// stored item is stamped in memory with the set id and with toStamp as both first and
        /// current stamp. Returns the number of rows inserted, and rows dropped as duplicate keys
        /// are not counted.
        /// </summary>
        private static int StoreToTable(IEnumerable<InfringementBase> infris, int dbSetId, DateTime from, DateTime to, long toStamp, string tableName, SqlConnection conn, SqlTransaction tran)
        {
            int stored = 0;

            var cmd = string.Format(@"
                insert into {0} (
                         set_id,    week_start,    values_hash,    infri_type,    number,    infri_start,    infri_end,    additional_text,    
                         kind,    amount,    over_value,    overtime, overtime2,    overtime3,    overtime4,    big_paus_time,    infri_count,
                         blind_out,    injury_value,    careless,    exact_point,    coincidence,
                         tebloc,    tebloc_marc,    is_highest_fine_in_block,
                         severity_class,
                         first_to_stamp,   to_stamp, 
                         blind_out_override, 
                         eventsource_id, 
                         max_rest_duration
                ) values (
                     @ib_set_id,@ib_week_start, @ib_values_hash,@ib_infri_type,@ib_number,@ib_infri_start,@ib_infri_end,@ib_additional_text,
                     @ib_kind,@ib_amount,@ib_over_value,@ib_overtime,@ib_overtime2,@ib_overtime3,@ib_overtime4,@ib_big_paus_time,@ib_infri_count,
                     @ib_blind_out,@ib_injury_value,@ib_careless,@ib_exact_point,@ib_coincidence,
                     @ib_tebloc,@ib_tebloc_marc,@ib_is_highest_fine_in_block,
                     @ib_severity_class,
                     @ib_first_to_stamp,@ib_to_stamp,
                     @ib_blind_out_override, 
                     @ib_eventsource_id, 
                     @ib_max_rest_duration
                )
            ", tableName);

            using (var sqlc = new SqlCommand(cmd, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddParameters(sqlc);
                // Prepare needs every parameter to have a type and, for variable-length types, a
                // size, and AddParameters sets both.
                sqlc.Prepare();

                foreach (var infri in infris)
                {
                    if (infri.Start < from || infri.Start >= to)
                    {
                        continue;
                    }

                    infri.DbSetId = dbSetId;
                    infri.ToStamp = toStamp;
                    infri.FirstToStamp = toStamp;
                    SetParameterValues(infri, sqlc);

                    stored += sqlc.ExecuteNonQuery();
                }
            }

            return stored;
        }

        /// <summary>
        /// Returns the items not yet delivered to the output: those first stored after the
        /// delivered stamp, and, when a start limit is set, those that also start after it. With no
        /// delivered row the stamp is 0, so every item with FirstToStamp &gt; 0 is returned.
        /// </summary>
        public static IEnumerable<InfringementBase> FilterAlreadyDeliveredInfris(IEnumerable<InfringementBase> infris, long driverId, ulong settingsHash, int infriVersion, int outputNr, SqlConnection conn)
        {
            // This ensures the set exists. Its id is not used by the filter.
            var dbSetId = StoreSet(driverId, settingsHash, infriVersion, conn);

            Tuple<long, DateTime?> lastDeliveredValue;

            using (var tran = conn.BeginTransaction())
            {
                lastDeliveredValue = RetrieveAlreadyDeliveredStamp(driverId, outputNr, conn, tran);
                tran.Commit();
            }

            IList<InfringementBase> infrisList = infris as IList<InfringementBase> ?? infris.ToList();
            var list = infrisList.Where(infri => (lastDeliveredValue.Item2.HasValue)
            ? infri.FirstToStamp > lastDeliveredValue.Item1 && infri.Start > lastDeliveredValue.Item2.Value
                : infri.FirstToStamp > lastDeliveredValue.Item1).ToList();

            return list;
        }

        /// <summary>
        /// Reads the last delivered stamp and start limit for one driver and output. The key is
        /// (driver_id, output_nr), so there is at most one row. With no row the result is (0,
        /// null).
        /// </summary>
        internal static Tuple<long, DateTime?> RetrieveAlreadyDeliveredStamp(long driverId, int outputNr, SqlConnection conn, SqlTransaction tran)
        {
            Tuple<long, DateTime?> lastDeliveredValue = new Tuple<long, DateTime?>(0, null);
            string sqlcmd = @"
                Select *, cast(to_stamp as bigint) as long_to_stamp from [t_infri_delivered] 
                where driver_id = @ib_driver_id AND output_nr = @ib_output_nr";
            using (var cmd = new SqlCommand(sqlcmd, conn, tran))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.Add("@ib_driver_id", SqlDbType.BigInt);
                cmd.Parameters.Add("@ib_output_nr", SqlDbType.Int);
                cmd.Prepare();
                cmd.Parameters[0].Value = driverId;
                cmd.Parameters[1].Value = outputNr;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        long toStamp = 0;
                        DateTime? start_limit = null;
                        toStamp = reader.GetFieldValue("long_to_stamp", 0L);
                        start_limit = reader.GetFieldValue<DateTime?>("start_limit", null);
                        lastDeliveredValue = new Tuple<long, DateTime?>(toStamp, start_limit);
                    }
                }
            }

            return lastDeliveredValue;
        }

        /// <summary>
        /// Only for reports - check if day has target values so we do not add infri when no target exists
        /// </summary>
        public static bool HasTargetValues(long driverId, DateTime fromDay, DateTime toDay, string connectionString)
        {
            // Both day bounds are inclusive, and the result is true when any activity row exists
            // in that range.
            var sqlcmd = @"
                 select case when exists(select 1 from t_driver_day_activities
	                where driverid = @driverid and day_date >= @day_from and  day_date <= @day_to)
                    then 1 else 0 end";

            using (var cw = new SqlCommandWrapper(sqlcmd, connectionString, IsolationLevel.Unspecified))
            {
                cw.Command.Parameters.AddWithValue("@driverid", driverId);
                cw.Command.Parameters.AddWithValue("@day_from", fromDay);
                cw.Command.Parameters.AddWithValue("@day_to", toDay);

                return (int)cw.Command.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Records toStamp as delivered for the driver and output, inserting the row or updating
        /// it. start_limit is not written here, so an existing value stays. RepeatableRead keeps
        /// the exists check and the write together.
        /// </summary>
        public static int StoreAlreadyDelivered(long driverId, ulong settingsHash, int infriVersion, int outputNr, long toStamp, SqlConnection conn)
        {
            int dbSetId = StoreSet(driverId, settingsHash, infriVersion, conn);
            int rowsUpdated = 0;

            string sqlcmd = @"
                If not exists(select * from t_infri_delivered where driver_id = @ib_driver_id AND output_nr = @ib_output_nr)
                    BEGIN
                    insert into [t_infri_delivered] (
                             driver_id, output_nr, to_stamp
                    ) values ( @ib_driver_id, @ib_output_nr, @ib_to_stamp)
                    END
                ELSE
                    BEGIN
                     update [t_infri_delivered] SET to_stamp = @ib_to_stamp
                     WHERE driver_id = @ib_driver_id AND output_nr= @ib_output_nr
                    END
                ";

            using (var c = new SqlCommandWrapper(sqlcmd, conn, level: IsolationLevel.RepeatableRead))
            {
                var cmd = c.Command;
                cmd.CommandTimeout = 300;
                cmd.Parameters.Add("@ib_driver_id", SqlDbType.BigInt);
                cmd.Parameters.Add("@ib_output_nr", SqlDbType.Int);
                cmd.Parameters.Add("@ib_to_stamp", SqlDbType.BigInt);
                cmd.Prepare();
                cmd.Parameters[0].Value = driverId;
                cmd.Parameters[1].Value = outputNr;
                cmd.Parameters[2].Value = toStamp;

                rowsUpdated += cmd.ExecuteNonQuery();

                c.CommitAndClose();
            }

            return rowsUpdated;
        }

        /// <summary>
        /// The casts must match the column types exactly, for example bigint to long, int to int,
        /// bit to bool and real to float. A change to a column type breaks them with an
        /// InvalidCastException. The stamp columns are binary(8), so the query must provide the
        /// long_ casts.
        /// </summary>
        private static T Create<T>(SqlDataReader reader) where T : InfringementBase, new()
        {
            var infri = new T();
            infri.DbSetId = (int)reader.GetValue(reader.GetOrdinal("set_id"));
            infri.ValuesHash = (long)reader.GetValue(reader.GetOrdinal("values_hash"));
            infri.Type = (InfringementType)reader.GetValue(reader.GetOrdinal("infri_type"));
            infri.Number = (InfringementNumber)reader.GetFieldValue("number", 0);
            infri.Start = (DateTime)reader.GetValue(reader.GetOrdinal("infri_start"));
            infri.End = (DateTime)reader.GetValue(reader.GetOrdinal("infri_end"));
            infri.AdditionalText = (string)reader.GetValue(reader.GetOrdinal("additional_text"));
            infri.Infrikind = (InfringementKind)reader.GetValue(reader.GetOrdinal("kind"));
            infri.InfriAmount = (double)reader.GetValue(reader.GetOrdinal("amount"));
            infri.Over = (float)reader.GetValue(reader.GetOrdinal("over_value"));
            // Durations are stored as whole milliseconds. For example 5400000 becomes 1 h 30 min.
            infri.Overtime = TimeSpan.FromMilliseconds((long)reader.GetValue(reader.GetOrdinal("overtime")));
            infri.Overtime2 = TimeSpan.FromMilliseconds((long)reader.GetValue(reader.GetOrdinal("overtime2")));
            infri.Overtime3 = TimeSpan.FromMilliseconds((long)reader.GetValue(reader.GetOrdinal("overtime3")));
            infri.Overtime4 = TimeSpan.FromMilliseconds((long)reader.GetValue(reader.GetOrdinal("overtime4")));
            infri.BigPausTime = TimeSpan.FromMilliseconds((long)reader.GetValue(reader.GetOrdinal("big_paus_time")));
            infri.CountOcurrences = (int)reader.GetValue(reader.GetOrdinal("infri_count"));
            infri.BlindOut = (bool)reader.GetValue(reader.GetOrdinal("blind_out"));
            infri.InjuryValue = TimeSpan.FromMilliseconds((long)reader.GetValue(reader.GetOrdinal("injury_value")));
            infri.Careless = (bool)reader.GetValue(reader.GetOrdinal("careless"));
            infri.ExactPoint = (DateTime)reader.GetValue(reader.GetOrdinal("exact_point"));
            infri.Coincidence = (bool)reader.GetValue(reader.GetOrdinal("coincidence"));
            infri.TEBloc = (int)reader.GetValue(reader.GetOrdinal("tebloc"));
            infri.TEBlocMarc = (bool)reader.GetValue(reader.GetOrdinal("tebloc_marc"));
            infri.IsHighestFineInBlock = (bool)reader.GetValue(reader.GetOrdinal("is_highest_fine_in_block"));
            infri.FirstToStamp = (long)reader.GetValue(reader.GetOrdinal("long_first_to_stamp"));
            infri.ToStamp = (long)reader.GetValue(reader.GetOrdinal("long_to_stamp"));
            infri.SeverityClass = (InfringementSeverity)(int)reader.GetFieldValue("severity_class", (short)0);
            infri.BlindOutOverride = (bool)reader.GetValue(reader.GetOrdinal("blind_out_override"));
            infri.PersistOverrideFunction = UpdateBlindOutOverride;
            infri.EventSourceId = reader.GetFieldValue<int?>("eventsource_id", null);

            var maxRestDurationMs = reader.GetFieldValue<long?>("max_rest_duration", null);

            infri.MaxRestDuration = maxRestDurationMs == null ? null : TimeSpan.FromMilliseconds(maxRestDurationMs.Value);

            return infri;
        }

        private static void AddParameters(SqlCommand sqlc)
        {
            sqlc.Parameters.Add("@ib_set_id", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_week_start", SqlDbType.DateTime);
            sqlc.Parameters.Add("@ib_values_hash", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_infri_type", SqlDbType.SmallInt);
            sqlc.Parameters.Add("@ib_number", SqlDbType.Int);
            sqlc.Parameters.Add("@ib_infri_start", SqlDbType.DateTime);
            sqlc.Parameters.Add("@ib_infri_end", SqlDbType.DateTime);
            sqlc.Parameters.Add("@ib_additional_text", SqlDbType.NVarChar, -1);
            sqlc.Parameters.Add("@ib_kind", SqlDbType.Int);
            sqlc.Parameters.Add("@ib_amount", SqlDbType.Float);
            sqlc.Parameters.Add("@ib_over_value", SqlDbType.Real);
            sqlc.Parameters.Add("@ib_overtime", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_overtime2", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_overtime3", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_overtime4", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_big_paus_time", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_infri_count", SqlDbType.Int);
            sqlc.Parameters.Add("@ib_blind_out", SqlDbType.Bit);
            sqlc.Parameters.Add("@ib_injury_value", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_careless", SqlDbType.Bit);
            sqlc.Parameters.Add("@ib_exact_point", SqlDbType.DateTime);
            sqlc.Parameters.Add("@ib_coincidence", SqlDbType.Bit);
            sqlc.Parameters.Add("@ib_tebloc", SqlDbType.Int);
            sqlc.Parameters.Add("@ib_tebloc_marc", SqlDbType.Bit);
            sqlc.Parameters.Add("@ib_is_highest_fine_in_block", SqlDbType.Bit);
            sqlc.Parameters.Add("@ib_severity_class", SqlDbType.SmallInt);
            sqlc.Parameters.Add("@ib_first_to_stamp", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_to_stamp", SqlDbType.BigInt);
            sqlc.Parameters.Add("@ib_blind_out_override", SqlDbType.Bit);
            sqlc.Parameters.Add("@ib_eventsource_id", SqlDbType.Int);
            sqlc.Parameters.Add("@ib_max_rest_duration", SqlDbType.BigInt);
        }

        private static readonly DateTime SqlMinDate = new DateTime(1800, 1, 1);
        private static DateTime ToSqlDate(DateTime date)
        {
            return date < SqlMinDate ? SqlMinDate : date;
        }




        /// <summary>
        /// Returns the Monday 00:00 of the date's week. DayOfWeek is 0 for Sunday, so Sunday moves
        /// back 6 days, and Wednesday (3) moves back 1 - 3 = -2 days.
        /// </summary>
        private static DateTime GetInfriWeek(DateTime day_date)
        {
            int v = (int)day_date.DayOfWeek;
            day_date = day_date.Date.AddDays(v == 0 ? -6 : 1 - v);
            return day_date;
        }

        private static DateTime GetNextFullInfriWeek(DateTime dayDate)
        {
            return (dayDate).GetPrevious(DayOfWeek.Monday);
        }

        private static DateTime GetPreviousFullInfriWeek(DateTime dayDate)
        {
            return (dayDate).GetPreviousExclusive(DayOfWeek.Monday);
        }

        /// <summary>
        /// Builds the create table statement. A name that starts with # is a session temp table and
        /// gets only the primary key. Any other name also gets foreign keys, and Substring(2) drops
        /// the first two characters for the constraint names, so "t_infri_store" gives
        /// pk_infri_store, which is the name CreateTablesUpdate2 drops and recreates.
        /// </summary>
        private static string BuildTableFields(string tableName, bool ignoreDuplicateKey)
        {
            bool isTemporaryTable = tableName.StartsWith("#");
            string keyFields = "";
            if (!isTemporaryTable)
            {
                // _db tables are actual data with references, indexes and mechanizm to recalculate infris
                keyFields = $@"
                    constraint fk_{tableName.Substring(2)}_infri_sets foreign key(set_id) references t_infri_sets(id),
                    constraint fk_{tableName.Substring(2)}_infri_set_weeks foreign key(set_id, week_start) references t_infri_set_weeks(set_id, week_start) on delete cascade,
                    constraint pk_{tableName.Substring(2)} primary key(set_id, infri_start, infri_type, number) ";
            }
            else
                keyFields = "primary key(set_id, infri_start, infri_type, number) ";

            // With ignore_dup_key on, inserting a duplicate key skips that row with a warning
            // instead of failing the whole statement.
            if (ignoreDuplicateKey)
                keyFields += " with (ignore_dup_key = on)";

            return $@"
            create table {tableName} (
	            set_id int NOT NULL,
		        week_start datetime not null,
	            values_hash bigint NOT NULL,
	            infri_type int NOT NULL,
	            infri_start datetime NOT NULL,
	            number int NOT NULL,
                infri_end datetime NOT NULL,
                additional_text nvarchar(max) NULL,
                kind int not null,
	            amount float NULL,
	            over_value real NOT NULL,
	            overtime bigint NOT NULL,
	            overtime2 bigint NOT NULL,
	            overtime3 bigint NOT NULL,
	            overtime4 bigint NOT NULL,
	            big_paus_time bigint NOT NULL,
	            infri_count int NOT NULL,
                blind_out bit not null,
				injury_value bigint not null default 0,
				careless bit not null default 0,
				exact_point datetime not null default 0,
				coincidence bit not null default 0,
				tebloc int not null default 0,
				tebloc_marc bit not null default 0,
				is_highest_fine_in_block bit not null default 0,
                severity_class smallint not null default 0,
                first_to_stamp binary(8) not null,
                to_stamp binary(8) not null,
                blind_out_override bit not null default 0,
                eventsource_id int null,
                max_rest_duration bigint null,
                {keyFields}
            )
            ";
        }

        /// <summary>
        /// How to load the infringements out off DB for driver 
        /// </summary>
        public enum BlindOutMode
        {
            FromBlindOutOverride,
            FromBlindOutBase,
            ShowAll,
            // No mode chosen (InfringementPersist's default): Retreive filters only the two FromBlindOut modes, so it shows all as well.
            Undefined
        }
    }
}
