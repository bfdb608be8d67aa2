/*
 * Reads, writes and deletes rows of t_control_card_activity with ADO.NET, and can create or
 * migrate that table's schema. Get turns optional card, vehicle and date filters into a
 * parameterised WHERE clause and hands it to Retrieve, which maps each row through Create. The
 * Save overloads go from a whole list, run in one ReadCommitted transaction and committed at the
 * end, down to saving one entity at a time. A single entity is inserted when its Id is not
 * positive and updated otherwise, with its parameters filled by AddValues. Inserts rely on the
 * unique index on (ControlCardId, ControlTime) that TableCreate sets up with IGNORE_DUP_KEY, so a
 * repeated entry is skipped instead of raising an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Loads and saves control card activities [t_control_card_activity]
    /// </summary>
    public class ControlCardActivityLoader
    {
        /// <summary>
        /// The _table name
        /// </summary>
        public const string TableName = "t_control_card_activity";
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlCardActivityLoader"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public ControlCardActivityLoader(string connectionString)
        {
            // Get and the list-only Save open their own connection from this string; the other
            // members work on the connection and transaction passed to them.
            ConnectionString = connectionString;
        }


        /// <summary>
        /// Gets the entities.
        /// </summary>
        /// <param name="controlCards"></param>
        /// <param name="vehicleIdentificationList"></param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns></returns>
        public List<ControlCardActivity> Get(List<string> controlCards = null, List<string> vehicleIdentificationList = null, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // The clause starts from an always-true test, so each filter below can append " and
            // ..." without checking whether it is the first one.
            var conditionSb = new StringBuilder();
            conditionSb.Append("where 1 = 1 ");

            // Filter values travel only in these parameters; the SQL text holds nothing but fixed
            // column names and generated parameter names.
            var parameters = new List<SqlParameter>();

            //  apply list of card ids filter
            if (controlCards?.Count > 0)
            {
                // A null list and an empty list both skip this filter, because null?.Count
                // compared with 0 is false. For three cards the loop yields @controlCard0,
                // @controlCard1 and @controlCard2 with one parameter each, giving "ControlCardId
                // in (@controlCard0,@controlCard1,@controlCard2)".
                var names = new List<string>();
                for (var i = 0; i < controlCards.Count; i++)
                {
                    names.Add("@controlCard" + i);
                    // A null element is sent as DBNull; under SQL Server's default ANSI_NULLS
                    // setting it matches no row inside IN.
                    parameters.Add(new SqlParameter("@controlCard" + i, SqlDbType.VarChar) { Value = (object)controlCards[i] ?? DBNull.Value });
                }
                conditionSb.Append(" and ControlCardId in (" + String.Join(",", names) + ")");
            }

            //  apply list of vehicle identification filter
            if (vehicleIdentificationList?.Count > 0)
            {
                // Same scheme as the card filter, with @vehicleId0, @vehicleId1 and so on, so the
                // names never collide with the card parameters.
                var names = new List<string>();
                for (var i = 0; i < vehicleIdentificationList.Count; i++)
                {
                    names.Add("@vehicleId" + i);
                    parameters.Add(new SqlParameter("@vehicleId" + i, SqlDbType.VarChar) { Value = (object)vehicleIdentificationList[i] ?? DBNull.Value });
                }
                conditionSb.Append(" and VehicleIdentificationId in (" + String.Join(",", names) + ")");
            }

            //  apply date from filter
            if (fromDate != null)
            {
                // The lower bound is inclusive.
                conditionSb.Append(" and ControlTime >= @fromDate");
                parameters.Add(new SqlParameter("@fromDate", SqlDbType.DateTime) { Value = fromDate.Value });
            }

            //  apply date to filter
            if (toDate != null)
            {
                conditionSb.Append(" and ControlTime < @toDate");
                // The upper bound covers the whole toDate day by moving it one day forward and
                // comparing with a strict "<". A toDate at 00:00 of day 10 becomes "ControlTime <
                // 00:00 of day 11", which keeps every row on day 10. A toDate that carries a time
                // of day moves the cut-off by that same time.
                parameters.Add(new SqlParameter("@toDate", SqlDbType.DateTime) { Value = toDate.Value.AddDays(1) });
            }

            // Reads run with IsolationLevel.Unspecified and no transaction. The list is read in
            // full inside Retrieve before the wrapper is disposed.
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString, IsolationLevel.Unspecified))
            {
                return Retrieve(sqlWrapper.Connection, null, conditionSb.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// Saves the specified entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <returns>the number of entries saved</returns>
        public int Save(List<ControlCardActivity> entities)
        {
            // All entities share one ReadCommitted transaction. CommitAndClose is reached only
            // when every per-entity save returns without an exception.
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString, IsolationLevel.ReadCommitted))
            {
                var result = Save(entities, sqlWrapper.Connection, sqlWrapper.Transaction);
                sqlWrapper.CommitAndClose();
                return result;
            }
        }

        /// <summary>
        /// Saves the specified entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="conn">The conn.</param>
        /// <param name="tran">The tran.</param>
        /// <returns>the number of entries saved</returns>

        public int Save(List<ControlCardActivity> entities, SqlConnection conn, SqlTransaction tran)
        {
            // Counts entities whose Save returned true. Null entries, inserts dropped as
            // duplicates and updates that match no row are not counted, so five entities with one
            // duplicate give 4.
            var result = 0;
            foreach (var entity in entities)
            {
                if (Save(entity, conn, tran))
                    result++;
            }

            return result;
        }

        /// <summary>
        /// Saves the control card activity
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The tran.</param>
        /// <returns></returns>
        public bool Save(ControlCardActivity entity, SqlConnection conn, SqlTransaction tran)
        {
            // A null entity is reported as not saved instead of throwing.
            if (entity == null)
                return false;

            string sql;
            bool isInsert = false;

            // Id is an identity column, so zero or below means the row is not stored yet. Any
            // positive Id is treated as an existing row and updated.
            if (entity.Id <= 0)
            {
                // OUTPUT INSERTED.id returns the new identity value. When the IGNORE_DUP_KEY
                // unique index drops a repeated (ControlCardId, ControlTime) pair, no row is
                // output and ExecuteScalar yields null.
                sql = $@"--unique index for ControlCardId, ControlTime will ignore the entry 
insert into t_control_card_activity (
    ControlCardId 
    ,VehicleIdentificationId 
    ,CardNumber 
    ,ControlType 
    ,ControlTime 
    ,ControlDownloadPeriodBegin 
    ,ControlDownloadPeriodEnd 
)  output INSERTED.id

values  (
    @ControlCardId
    ,@VehicleIdentificationId
    ,@CardNumber 
    ,@ControlType
    ,@ControlTime
    ,@ControlDownloadPeriodBegin
    ,@ControlDownloadPeriodEnd
);";
                isInsert = true;
            }
            else
            {
                // Every column except Id is overwritten, so the entity must carry all of its
                // values, not only the changed ones.
                sql = $@"update t_control_card_activity 
    set 
    ControlCardId = @ControlCardId
    ,VehicleIdentificationId = @VehicleIdentificationId
    ,CardNumber = @CardNumber
    ,ControlType = @ControlType
    ,ControlTime = @ControlTime
    ,ControlDownloadPeriodBegin = @ControlDownloadPeriodBegin
    ,ControlDownloadPeriodEnd = @ControlDownloadPeriodEnd
where Id = @Id;";
            }

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                // AddValues adds @Id only for updates, because the insert text names no @Id.
                AddValues(entity, sqlc, isInsert);

                if (isInsert)
                {
                    // Convert.ToInt32(null) is 0, so a dropped duplicate leaves entity.Id at 0 and
                    // the method returns false. A later Save of the same entity tries the insert
                    // again.
                    entity.Id = Convert.ToInt32(sqlc.ExecuteScalar());
                    return entity.Id > 0;
                }

                // IsNew is cleared before the update runs, so it is already false even when the
                // update matches no row or throws.
                entity.IsNew = false;
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Retrieves the specified connection.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The transaction.</param>
        /// <param name="condition">The condition.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>the items</returns>
        private static List<ControlCardActivity> Retrieve(SqlConnection conn, SqlTransaction tran,
            string condition, params SqlParameter[] parameters)
        {
            // The condition is appended verbatim after FROM. Callers must pass a clause that
            // starts with "where" and supply every parameter it names.
            string sql = string.Format(@"SELECT 
    t.Id
    ,t.ControlCardId
    ,t.VehicleIdentificationId
    ,t.CardNumber
    ,t.ControlType
    ,t.ControlTime
    ,t.ControlDownloadPeriodBegin
    ,t.ControlDownloadPeriodEnd
FROM t_control_card_activity t
" + condition + @"
");

            var list = new List<ControlCardActivity>();

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;  //  we allow a max timeout of 60 seconds to allow extra time for SQL Azure eventual transient issues
                sqlc.Parameters.AddRange(parameters);
                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var entity = Create(reader);
                        // IsNew is cleared on every loaded row; Save picks insert or update from
                        // Id, not from this flag.
                        entity.IsNew = false;
                        list.Add(entity);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Deletes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The transaction.</param>
        /// <returns>if successful or not</returns>
        public bool Delete(ControlCardActivity item, SqlConnection conn, SqlTransaction tran)
        {
            // Deletes by Id only. item must not be null, and an Id that matches no row yields
            // false.
            string sql = @"delete from t_control_card_activity where Id = @Id";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                var p = new SqlParameter("@Id", SqlDbType.Int) { Value = item.Id };
                sqlc.Parameters.Add(p);
                // IsDeleted records whether a row was actually removed, and that same value is
                // returned.
                item.IsDeleted = sqlc.ExecuteNonQuery() > 0;
                return item.IsDeleted;
            }
        }

        /// <summary>
        /// Bulk copies the specified list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The transaction.</param>
        /// <returns></returns>
        private static async Task BulkInsert(List<ControlCardActivity> list, SqlConnection conn, SqlTransaction tran)
        {
            // An empty list returns at once, without opening a bulk copy.
            if (list.Count > 0)
            {
                using (var bulkCopy = GetSqlBulkCopy(conn, tran))
                {
                    // Each entity becomes one row of an in-memory table whose columns line up with
                    // the mappings in GetSqlBulkCopy.
                    var insertsDataTable = GetInsertsDataTable();
                    foreach (var entity in list)
                    {
                        AddRow(insertsDataTable, entity);
                    }
                    bulkCopy.BulkCopyTimeout = 60;
                    // All rows go to the server in one bulk operation under the caller's
                    // transaction, with the 60-second limit set just above.
                    await bulkCopy.WriteToServerAsync(insertsDataTable);
                    bulkCopy.Close();
                }
            }
        }

        /// <summary>Creates the inserts data table.</summary>
        /// <returns></returns>
        private static DataTable GetInsertsDataTable()
        {
            // Column names and CLR types mirror the table built in TableCreate: string for the
            // varchar columns, byte for the tinyint ControlType and DateTime for the datetime
            // columns.
            var t = new DataTable();
            t.Columns.Add(new DataColumn("Id", typeof(int)));
            t.Columns.Add(new DataColumn("ControlCardId", typeof(string)));
            t.Columns.Add(new DataColumn("VehicleIdentificationId", typeof(string)));
            t.Columns.Add(new DataColumn("CardNumber", typeof(string)));
            t.Columns.Add(new DataColumn("ControlType", typeof(byte)));
            t.Columns.Add(new DataColumn("ControlTime", typeof(DateTime)));
            t.Columns.Add(new DataColumn("ControlDownloadPeriodBegin", typeof(DateTime)));
            t.Columns.Add(new DataColumn("ControlDownloadPeriodEnd", typeof(DateTime)));
            return t;
        }

        /// <summary>Gets the SQL bulk copy.</summary>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The transaction.</param>
        /// <returns></returns>
        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            // CheckConstraints makes the server enforce constraints during the copy, and TableLock
            // holds a table-level lock while it runs. Without KeepIdentity, the Id values mapped
            // below are ignored and the server assigns new identity values.
            var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock, tran)
            {
                DestinationTableName = TableName
            };
            bulkCopy.ColumnMappings.Add("Id", "Id");
            bulkCopy.ColumnMappings.Add("ControlCardId", "ControlCardId");
            bulkCopy.ColumnMappings.Add("VehicleIdentificationId", "VehicleIdentificationId");
            bulkCopy.ColumnMappings.Add("CardNumber", "CardNumber");
            bulkCopy.ColumnMappings.Add("ControlType", "ControlType");
            bulkCopy.ColumnMappings.Add("ControlTime", "ControlTime");
            bulkCopy.ColumnMappings.Add("ControlDownloadPeriodBegin", "ControlDownloadPeriodBegin");
            bulkCopy.ColumnMappings.Add("ControlDownloadPeriodEnd", "ControlDownloadPeriodEnd");
            return bulkCopy;
        }

        /// <summary>Adds the insert row.</summary>
        /// <param name="table"></param>
        /// <param name="entity">The entity.</param>
        private static void AddRow(DataTable table, ControlCardActivity entity)
        {
            // Fields are copied one for one under the same names used by GetInsertsDataTable and
            // the column mappings.
            var row = table.NewRow();
            row["Id"] = entity.Id;
            row["ControlCardId"] = entity.ControlCardId;
            row["VehicleIdentificationId"] = entity.VehicleIdentificationId;
            row["CardNumber"] = entity.CardNumber;
            row["ControlType"] = entity.ControlType;
            row["ControlTime"] = entity.ControlTime;
            row["ControlDownloadPeriodBegin"] = entity.ControlDownloadPeriodBegin;
            row["ControlDownloadPeriodEnd"] = entity.ControlDownloadPeriodEnd;
            table.Rows.Add(row);
        }

        /// <summary>Creates the specified reader.</summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        internal static ControlCardActivity Create(SqlDataReader reader)
        {

            // Each column is read by name with the type TableCreate gives it. ControlType is read
            // as a byte and cast to the enum, so a stored number outside the enum's named values
            // still loads as that number.
            var dto = new ControlCardActivity()
            {
                Id = reader.GetFieldValue<int>("Id")
                ,ControlCardId = reader.GetFieldValue<string>("ControlCardId")
                ,VehicleIdentificationId = reader.GetFieldValue<string>("VehicleIdentificationId")
                ,CardNumber = reader.GetFieldValue<string>("CardNumber")
                ,ControlType = (GaltaFen.DataContract.TachographBaseTypes.Enums.ControlType)reader.GetFieldValue<byte>("ControlType")
                ,ControlTime = reader.GetFieldValue<DateTime>("ControlTime")
                ,ControlDownloadPeriodBegin = reader.GetFieldValue<DateTime>("ControlDownloadPeriodBegin")
                ,ControlDownloadPeriodEnd = reader.GetFieldValue<DateTime>("ControlDownloadPeriodEnd")
            };
            return dto;
        }

        /// <summary>Adds the values.</summary>
        /// <param name="a">a.</param>
        /// <param name="sqlc">The SQL c.</param>
        /// <param name="isInsert">if set to <c>true</c> [is insert].</param>
        private static void AddValues(ControlCardActivity a, SqlCommand sqlc, bool isInsert)
        {
            // @Id is added only for updates; the insert lets the identity column produce Id and
            // names no @Id parameter.
            if (!isInsert)
            {
                sqlc.Parameters.AddWithValue("@Id", a.Id);
            }

            sqlc.Parameters.AddWithValue("@ControlCardId", a.ControlCardId);
            sqlc.Parameters.AddWithValue("@VehicleIdentificationId", a.VehicleIdentificationId);
            sqlc.Parameters.AddWithValue("@CardNumber", a.CardNumber);
            sqlc.Parameters.AddWithValue("@ControlType", a.ControlType);
            sqlc.Parameters.AddWithValue("@ControlTime", a.ControlTime);
            sqlc.Parameters.AddWithValue("@ControlDownloadPeriodBegin", a.ControlDownloadPeriodBegin);
            sqlc.Parameters.AddWithValue("@ControlDownloadPeriodEnd", a.ControlDownloadPeriodEnd);
        }

        /// <summary>
        /// Tables the create.
        /// </summary>
        /// <param name="sqlCmd">The SQL CMD.</param>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            //  CONTROL CARD ACTIVITY TABLE
            var sql = $@"IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_control_card_activity') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
    begin 
        CREATE TABLE [t_control_card_activity](
	        [Id] [int] IDENTITY(1,1) NOT NULL,
	        [ControlCardId] [varchar](30) NOT NULL,
	        [VehicleIdentificationId] [varchar](30) NOT NULL,
	        [CardNumber] [varchar](30) NOT NULL,
	        [ControlType] [tinyint] NOT NULL,
	        [ControlTime] [datetime] NOT NULL,
	        [ControlDownloadPeriodBegin] [datetime] NOT NULL,
	        [ControlDownloadPeriodEnd] [datetime] NOT NULL,
         CONSTRAINT [PK_t_control_card_activity] PRIMARY KEY CLUSTERED 
        (
	        [Id] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY];


        ALTER TABLE [t_control_card_activity]  WITH CHECK ADD  CONSTRAINT [FK_t_control_card_activity_t_control_card_activity] FOREIGN KEY([Id])
        REFERENCES [t_control_card_activity] ([Id]);
        ALTER TABLE [t_control_card_activity] CHECK CONSTRAINT [FK_t_control_card_activity_t_control_card_activity];
    end
else
    IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 't_control_card_activity' AND COLUMN_NAME = 'ControlCardId' AND DATA_TYPE = 'varchar' AND CHARACTER_MAXIMUM_LENGTH = 30)
    BEGIN
        IF EXISTS(SELECT * FROM sys.indexes WHERE name='ix_t_control_card_ControlCardIdControlTime' AND object_id = OBJECT_ID('t_control_card_activity'))
            DROP INDEX [ix_t_control_card_ControlCardIdControlTime] ON [t_control_card_activity]

        ALTER TABLE t_control_card_activity alter column ControlCardId varchar(30) NOT NULL

        CREATE UNIQUE NONCLUSTERED INDEX [ix_t_control_card_ControlCardIdControlTime] ON [t_control_card_activity]
        (
	        [ControlCardId] ASC,
	        [ControlTime] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)
    END;
";
            // The first batch creates the table when it is missing. Otherwise, if ControlCardId is
            // not varchar(30), it drops the unique (ControlCardId, ControlTime) index, changes the
            // column to varchar(30) and rebuilds the index, because SQL Server will not alter a
            // column that an index uses.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // This runs as its own batch so that it also covers a table just created by the first
            // batch, which leaves it without this index. IGNORE_DUP_KEY = ON makes an insert of an
            // existing (ControlCardId, ControlTime) pair get dropped with a warning instead of
            // failing, and the insert path in Save depends on that.
            sql = $@"IF NOT EXISTS(SELECT * FROM sys.indexes WHERE name='ix_t_control_card_ControlCardIdControlTime' AND object_id = OBJECT_ID('t_control_card_activity'))
begin 
    CREATE UNIQUE NONCLUSTERED INDEX [ix_t_control_card_ControlCardIdControlTime] ON [t_control_card_activity]
    (
	    [ControlCardId] ASC,
	    [ControlTime] ASC
    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
end;";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

    }
}
