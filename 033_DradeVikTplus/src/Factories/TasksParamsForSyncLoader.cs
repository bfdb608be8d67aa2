/*
 * Persists one TasksParamsForSync record in table t_tasks_params_for_sync, storing its TasksParams
 * object as data-contract-serialized bytes beside a last-run date and an active flag. GetCurrent
 * builds an optional Id filter and hands it to Retrieve, which maps only the first returned row
 * through Create. The public Save looks up the current row first and adopts its Id, so the private
 * Save chooses an update over an insert whenever a row already exists; AddValues fills the
 * parameters for both statements. CreateTable is static and rebuilds the table from scratch on the
 * command it is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Factories;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Holds only a connection string; GetCurrent, Save and Delete each open their own connection,
    /// so an instance carries no other state between calls.
    /// </summary>
    public class TasksParamsForSyncLoader
    {
        /// <summary>
        /// Create reads fields through these column-name constants, while the SQL text elsewhere
        /// spells the same names out literally, so a rename has to touch both.
        /// </summary>
        public const string TableName = "t_tasks_params_for_sync";
        public const string IdColumn = "Id";
        public const string TasksObjectSerializedColumn = "tasks_params_object_serialized";
        public const string DateLastRunColumn = "date_last_run";
        public const string IsActiveColumn = "is_active";
       

        public string ConnectionString { get; private set; }

        public TasksParamsForSyncLoader(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// With no id the query has no WHERE clause and no ORDER BY, so the result is whichever row
        /// the server returns first. With an id it is that row, or null when none matches.
        /// </summary>
        public TasksParamsForSync GetCurrent(int? id = null)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                string condition = null;
                // An empty array rather than null, because Retrieve passes it straight to
                // AddRange.
                SqlParameter[] parameters = new SqlParameter[0];
                if(id.HasValue)
                {
                    condition = " where Id = @Id";
                    parameters = new[] { new SqlParameter("@Id", SqlDbType.Int) { Value = id.Value } };
                }
                conn.Open();
                return Retrieve(conn, null, condition, parameters);
            }
        }

        public bool Save(TasksParamsForSync item)
        {
            using(SqlConnectionWrapper wrapper = new SqlConnectionWrapper(this.ConnectionString, IsolationLevel.ReadCommitted))
            {
                // GetCurrent runs on its own connection, outside the wrapper's transaction.
                // Copying its Id into item turns the save into an update of the existing row, so
                // repeated saves keep rewriting one row instead of adding more. With an empty
                // table, item keeps its own Id.
                var _item = this.GetCurrent();
                if(_item != null)
                    item.Id = _item.Id;
                bool saved = this.Save(item, wrapper.Connection, wrapper.Transaction);
                // Commits even when saved is false, for example when an update matched no rows.
                wrapper.CommitAndClose();
                return saved;
            }
        }

        private bool Save(TasksParamsForSync entity, SqlConnection conn, SqlTransaction tran)
        {
            bool isNew = false;
            string sql;
            // Ids at or below zero mean not yet stored. Identity values start at 1 (see
            // CreateTable), so every stored row has a positive Id.
            if (entity.Id <= 0) // insert
            {
                // OUTPUT INSERTED.id returns the generated identity as a one-cell result, which
                // ExecuteScalar reads back below.
                sql = "insert into t_tasks_params_for_sync (tasks_params_object_serialized, date_last_run, is_active) output INSERTED.id\r\n                        values  (@tasks_params_object_serialized, @date_last_run, @is_active)";
                isNew = true;
            }
            else
            {
                sql = "update t_tasks_params_for_sync set tasks_params_object_serialized = @tasks_params_object_serialized,\r\n                        date_last_run = @date_last_run,\r\n                        is_active = @is_active\r\n                        where Id =  @Id";
            }

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                this.AddValues(entity, sqlc, isNew);
                if (isNew)
                {
                    // The identity is written back onto the entity, so a later Save of the same
                    // object updates instead of inserting again.
                    entity.Id = Convert.ToInt32(sqlc.ExecuteScalar());
                    return entity.Id > 0;
                }
                else
                {
                    entity.IsNew = false;
                    // Zero rows affected, for example when the Id no longer exists, gives false.
                    return (sqlc.ExecuteNonQuery() > 0);
                }
            }
        }

        public bool Delete(TasksParamsForSync item)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                string sql = "delete from t_tasks_params_for_sync where Id = @Id";
                using (SqlCommand command = new SqlCommand(sql, conn))
                {
                    var parameter = new SqlParameter("@Id", SqlDbType.Int)
                    {
                        Value = item.Id
                    };
                    command.Parameters.Add(parameter);
                    // IsDeleted reflects whether a row was actually removed; an unknown Id leaves
                    // it false.
                    item.IsDeleted = command.ExecuteNonQuery() > 0;
                    return item.IsDeleted;
                }
            }
        }

        private TasksParamsForSync Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            // condition is appended verbatim after the table name. A null condition formats as an
            // empty string, which gives an unfiltered select.
            string sql = string.Format(@"
                SELECT Id
                        ,tasks_params_object_serialized
                        ,date_last_run
                        ,is_active
                  FROM t_tasks_params_for_sync {0}
                ", condition);

            TasksParamsForSync tc = null;
            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);

                using (SqlDataReader reader = sqlc.ExecuteReader())
                {
                    // Only the first row is mapped and any further rows are ignored; no rows
                    // leaves tc null.
                    if (reader.Read())
                        tc = this.Create(reader);
                }
            }

            return tc;
        }

        private void AddValues(TasksParamsForSync obj, SqlCommand sqlc, bool isInsert)
        {
            // The insert text has no @Id parameter, so it is bound only for updates.
            if(!isInsert)
                sqlc.Parameters.AddWithValue("@Id", obj.Id);

            // TasksParamsObj is stored as data-contract-serialized bytes; Create reverses this
            // with DeserializeObject<TasksParams>.
            byte[] data = DataContractSerializationUtils.SerializeObject(obj.TasksParamsObj);
            sqlc.Parameters.AddWithNullableValue("@tasks_params_object_serialized", data, SqlDbType.VarBinary);
            sqlc.Parameters.AddWithNullableValue("@date_last_run", obj.DateLastRun);
            sqlc.Parameters.AddWithNullableValue("@is_active", obj.IsActive);

        }

        private  TasksParamsForSync Create(SqlDataReader reader)
        {
            TasksParamsForSync obj = new TasksParamsForSync();
            
            obj.Id = reader.GetFieldValue<int>(IdColumn);

            byte[] serialized = reader.GetFieldValue<byte[]>(TasksObjectSerializedColumn);
            obj.TasksParamsObj = DataContractSerializationUtils.DeserializeObject<TasksParams>(serialized);
            // date_last_run is the only nullable column in the table definition, so it alone is
            // read as DateTime?.
            obj.DateLastRun = reader.GetFieldValue<DateTime?>(DateLastRunColumn);
            obj.IsActive = reader.GetFieldValue<bool>(IsActiveColumn);
            return obj;
        }

        public static void CreateTable(SqlCommand sqlCmd)
        {
            // The first block drops any existing table, so once the drop succeeds the NOT EXISTS
            // check passes and every call loses all stored rows. is_active defaults to 1 when an
            // insert omits it.
            string sql = string.Format(@"
                    IF EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_tasks_params_for_sync') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin 
                        drop table t_tasks_params_for_sync
                    end

                    IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_tasks_params_for_sync') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                        CREATE TABLE [t_tasks_params_for_sync](
	                        [Id] [int] IDENTITY(1,1) NOT NULL,
	                        [tasks_params_object_serialized] [varbinary](max) NOT NULL,
	                        [date_last_run] [datetime] NULL,
	                        [is_active] [bit] NOT NULL,
                            CONSTRAINT [PK_t_tasks_params] PRIMARY KEY CLUSTERED 
                        (
	                        [Id] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];

                        ALTER TABLE [t_tasks_params_for_sync] ADD  CONSTRAINT [DF_t_tasks_params_is_active]  DEFAULT ((1)) FOR [is_active];
                    end
                    ");
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
