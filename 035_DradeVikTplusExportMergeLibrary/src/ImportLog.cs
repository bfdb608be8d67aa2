/*
 * Records, for each source database and each kind of object (references, drivers, vehicles, driver
 * supplements, driver notes), which local id a source id was mapped to, plus a progress marker in
 * [stored]. Each kind has its own table keyed by (id_source_db, id_source). The static factories
 * set LogTable and look the row up with Fill. The reference, driver and vehicle factories also
 * reserve a local id through LoaderHelpers.AllocateIds and write the row at once on a miss.
 * Callers later advance the marker with Confirm, which rewrites the whole row through Store.
 * GetSourceId must run first, because it creates the tables and yields the id used as id_source_db
 * everywhere else.
 */
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Logger;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    /// <summary>
    /// Only the static factories below create instances, because the constructor is private and
    /// each factory must set LogTable before any query runs.
    /// </summary>
    class ImportLog
    {
        Log Lg;

        /// <summary>
        /// Name of the mapping table; it is concatenated into every SELECT, UPDATE and INSERT text,
        /// so it must be set before Fill or Store.
        /// </summary>
        internal string LogTable { get; private set; }
        internal int Id_source_db { get; set; }
        internal long Id_source { get; set; }
        internal long Id_local { get; set; }
        /// <summary>
        /// Progress marker written to [stored]: -2 after a lookup that found no row, -1 after a
        /// fresh allocation, and afterwards whatever value callers pass to Confirm.
        /// </summary>
        internal int Stored { get; set; }

        private ImportLog()
        {
            Lg = new Log( this );
        }

        /// <summary>
        /// Copies the row for (idSourceDb, idSource) into the properties and returns true when it
        /// exists. On a miss it returns false with Id_local at -1 and Stored at -2, so callers can
        /// tell a miss from a stored row. The table's primary key allows at most one matching row.
        /// </summary>
        private bool Fill(SqlConnection connection, 
            int idSourceDb, long idSource, SqlTransaction tran=null)
        {
            bool rtn = false;
            Id_source_db= idSourceDb;
            Id_source = idSource;
            Id_local = -1;
            Stored = -2;

            string cmdTxt =
                "SELECT [id_source_db],[id_source],[id_local],[stored] from " +
                    LogTable + " where [id_source_db] = " + idSourceDb.ToString() +
                    " and [id_source] = " + idSource.ToString();
            // The connection is opened only if closed and is left open on return, so closing it
            // stays with the caller.
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (SqlCommand stmt = new SqlCommand(cmdTxt, connection, tran))
            {
                using (SqlDataReader r = stmt.ExecuteReader())
                {
                    if (r.Read())
                    {
                        // The casts match the column types created in CreateTables (int, bigint,
                        // bigint, int); a column of another type would throw InvalidCastException.
                        Id_source_db = (int)r[0];
                        Id_source = (long)r[1];
                        Id_local = (long)r[2];
                        Stored = (int)r[3];
                        rtn = true;
                    }
                    r.Close();
                }

            }
            return rtn;
        }


        /// <summary>
        /// Sets all four values and writes them as one row; the Allocate factories use it right
        /// after reserving a new local id.
        /// </summary>
        private void Store(SqlConnection connection,
            int idSourceDb, long idSource, long idLocal, int stored, SqlTransaction tran=null)
        {
            Id_source_db = idSourceDb;
            Id_source = idSource;
            Id_local = idLocal;
            Stored = stored;
            this.Store(connection, tran);
        }

        /// <summary>
        /// Upserts the current property values: the IF EXISTS batch updates id_local and stored of
        /// an existing key row and otherwise inserts one, so repeated calls for a key never add
        /// duplicates. Example: after AllocateVehicle wrote (100, 55, 9001, -1), Confirm with 100
        /// takes the UPDATE branch and the row becomes (100, 55, 9001, 100).
        /// </summary>
        internal void Store( SqlConnection connection, SqlTransaction tran=null)
        {
            string cmdTxt = string.Format(@"
                if exists (SELECT * from {4} where [id_source_db] = {0} and [id_source] = {1})
                    UPDATE {4} SET [id_local] = {2}, [stored] = {3} WHERE [id_source_db] = {0} AND [id_source] = {1}
                else
                    INSERT INTO {4} ([id_source_db],[id_source],[id_local],[stored] ) VALUES ( {0},{1},{2},{3});
            ", Id_source_db, Id_source, Id_local, Stored,
                LogTable);
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            SqlCommand stmt;
            // When a transaction is given, the command must carry it, because SqlClient refuses
            // commands on a connection with a pending local transaction unless they are enlisted
            // in it.
            if (tran == null)
                stmt = new SqlCommand(cmdTxt, connection);
            else
                stmt = new SqlCommand(cmdTxt, connection, tran);
            // Gives the statement up to 7200 seconds instead of the 30-second SqlCommand default.
            stmt.CommandTimeout = 7200;
            stmt.ExecuteNonQuery();
            stmt.Dispose();
        }

        /// <summary>
        /// Returns the source name registered under the id, or null when no row matches, since
        /// ExecuteScalar then yields null and the as-cast keeps it null.
        /// </summary>
        internal string GetSource(SqlConnection connection, long id)
        {
            string cmdTxt = "select source from t_log_import_source where id = @id";
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (SqlCommand stmt = new SqlCommand(cmdTxt, connection))
            {
                stmt.CommandTimeout = 7200;
                stmt.Parameters.AddWithValue("@id", id);
                return stmt.ExecuteScalar() as string;
            }
        }

        /// <summary>
        /// Sets the marker first and then persists the whole row through Store.
        /// </summary>
        internal void Confirm(SqlConnection connection,
            int stored, SqlTransaction tran=null)
        {
            Stored = stored;
            this.Confirm(connection, tran);
        }


        /// <summary>
        /// Persists the current values with the marker unchanged; the effect is the same as Store.
        /// </summary>
        internal void Confirm(SqlConnection connection, SqlTransaction tran=null)
        {
            Store(connection, tran);
        }

        #region Creational methods
        /// <summary>
        /// On a miss, reserves one id in the references range and stores the mapping with Stored =
        /// -1. No transaction is used, so the row is written immediately.
        /// </summary>
        internal static ImportLog AllocateReference(SqlConnection connection, int idSourceDb, long idSource)
        {
            ImportLog rtn = new ImportLog();
            rtn.LogTable = "t_log_import_references";
            if (!rtn.Fill(connection, idSourceDb, idSource))
            {
                long idLocal = LoaderHelpers.AllocateIds(
                    AllocateIdTable.TReferences, 1, connection, null);
                rtn.Store(connection, idSourceDb, idSource, idLocal, -1);
            }
            return rtn;
        }

        /// <summary>
        /// Same pattern as AllocateReference for drivers, taking the new local id from the
        /// actuators range.
        /// </summary>
        internal static ImportLog AllocateDriver(SqlConnection connection, int idSourceDb, long idSource)
        {
            ImportLog rtn = new ImportLog();
            rtn.LogTable = "t_log_import_drivers";
            if (!rtn.Fill(connection, idSourceDb, idSource))
            {
                long idLocal = LoaderHelpers.AllocateIds(
                    AllocateIdTable.TActuators, 1, connection, null);
                rtn.Store(connection, idSourceDb, idSource, idLocal, -1);
            }
            return rtn;
        }

        /// <summary>
        /// Same pattern for vehicles, taking the new local id from the event-sources range.
        /// </summary>
        internal static ImportLog AllocateVehicle(SqlConnection connection, int idSourceDb, long idSource)
        {
            ImportLog rtn = new ImportLog();
            rtn.LogTable = "t_log_import_vehicles";
            if (!rtn.Fill(connection, idSourceDb, idSource))
            {
                long idLocal = LoaderHelpers.AllocateIds(
                    AllocateIdTable.TEvntsources, 1, connection, null);
                rtn.Store(connection, idSourceDb, idSource, idLocal, -1);
            }
            return rtn;
        }

        /// <summary>
        /// Looks up without allocating: on a miss the returned object carries Id_local -1 and
        /// Stored -2, and nothing is written.
        /// </summary>
        internal static ImportLog FindVehicle(SqlConnection connection, int idSourceDb, long idSource, SqlTransaction tran=null)
        {
            ImportLog rtn = new ImportLog();
            rtn.LogTable = "t_log_import_vehicles";
            rtn.Fill(connection, idSourceDb, idSource, tran);
            
            return rtn;
        }
        /// <summary>
        /// Unlike the other Allocate methods, this reserves no local id and writes nothing. On a
        /// miss Id_local stays -1 from Fill and Stored becomes -1, and the row reaches the table
        /// only when the caller calls Confirm or Store.
        /// </summary>
        internal static ImportLog AllocateDriverSupplement(SqlConnection connection,
            int idSourceDb, long idSource, SqlTransaction tran)
        {
            ImportLog rtn = new ImportLog();
            rtn.LogTable = "t_log_import_drivers_supplements";
            if (!rtn.Fill(connection, idSourceDb, idSource, tran))
            {
                rtn.Id_source_db = idSourceDb;
                rtn.Id_source = idSource;
                rtn.Stored = -1;
            }
            return rtn;
        }
        /// <summary>
        /// Same behaviour as AllocateDriverSupplement, for the driver notes table.
        /// </summary>
        internal static ImportLog AllocateDriverNote(SqlConnection connection,
            int idSourceDb, long idSource, SqlTransaction tran)
        {
            ImportLog rtn = new ImportLog();
            rtn.LogTable = "t_log_import_drivers_notes";
            if (!rtn.Fill(connection, idSourceDb, idSource, tran))
            {
                rtn.Id_source_db = idSourceDb;
                rtn.Id_source = idSource;
                rtn.Stored = -1;
            }
            return rtn;
        }
        #endregion

        /// <summary>
        /// Ensures the log tables exist, then inserts the named source or refreshes its
        /// last_import, and returns its identity id. Because of IDENTITY(100,1), the first source
        /// registered in a fresh table gets 100. With clearHistory, all mapping rows of that source
        /// are deleted first, so later Allocate calls reserve fresh local ids.
        /// </summary>
        internal static int GetSourceId(SqlConnection connection, string source, bool clearHistory)
        {
            // CreateTables closes the connection when it finishes, which is why the open check
            // below is still needed.
            CreateTables(connection);
            string delete = "";
            if (clearHistory)
            {
                // This text runs only inside the IF EXISTS branch, so a source registered for the
                // first time has nothing deleted.
                delete = @"
                    delete from t_log_import_drivers_notes where id_source_db = (SELECT id FROM t_log_import_source WHERE source = @source);
                    delete from t_log_import_drivers_supplements where id_source_db = (SELECT id FROM t_log_import_source WHERE source = @source);
                    delete from t_log_import_references where id_source_db = (SELECT id FROM t_log_import_source WHERE source = @source);
                    delete from t_log_import_vehicles where id_source_db = (SELECT id FROM t_log_import_source WHERE source = @source);
                    delete from t_log_import_drivers where id_source_db = (SELECT id FROM t_log_import_source WHERE source = @source);
                ";
            }

            string cmdTxt = string.Format(@"
                IF EXISTS (SELECT 1 FROM t_log_import_source WHERE  source =  @source)
				BEGIN
					{0}
                    UPDATE t_log_import_source SET last_import = getdate() WHERE source = @source
				END
				ELSE
				BEGIN
	                INSERT INTO t_log_import_source (source,last_import) values ( @source, getdate())
                END
                ;
                SELECT [id] FROM t_log_import_source WHERE source = @source
                ;
            ", delete);

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }

            int rtn;
            try
            {
                using (SqlCommand stmt = new SqlCommand(cmdTxt, connection))
                {
                    stmt.CommandTimeout = 7200;
                    stmt.Parameters.AddWithValue("@source", source);
                    // The batch's final SELECT supplies the scalar, and the int cast matches the
                    // identity column type.
                    rtn = (int)stmt.ExecuteScalar();
                }
            }
            finally
            {
                // The connection is closed even when the batch fails, so callers always get it
                // back closed.
                connection.Close();
            }
            return rtn;
        }

        /// <summary>
        /// Creates the source table and the five mapping tables only where missing and leaves
        /// existing ones untouched. Each mapping table has the key (id_source_db, id_source) and a
        /// foreign key to the source id. The returned count comes from ExecuteNonQuery, and
        /// GetSourceId ignores it.
        /// </summary>
        static int CreateTables(SqlConnection connection)
        {
            string cmdTxt = @"
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_log_import_source]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				BEGIN
				CREATE TABLE [t_log_import_source](
    				[id] [int] PRIMARY KEY IDENTITY(100,1) NOT NULL,
					[source] NVARCHAR(200) UNIQUE NOT NULL,
                    [last_import] [DATETIME] NOT NULL
				)
				END
				;
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_log_import_drivers]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				BEGIN
				CREATE TABLE [t_log_import_drivers](
					[id_source_db] [int] CONSTRAINT [fk_log_import_drivers_log_import_source] FOREIGN KEY REFERENCES [t_log_import_source] ([id]) NOT NULL,
					[id_source] [bigint] NOT NULL,
					[id_local] [bigint] NOT NULL,
					[stored] [int]  NOT NULL DEFAULT ((0)),
					CONSTRAINT [pk_log_import_drivers] PRIMARY KEY CLUSTERED ([id_source_db], [id_source])
				)
				END
				;
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_log_import_vehicles]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				BEGIN
				CREATE TABLE [t_log_import_vehicles](
					[id_source_db] [int] CONSTRAINT [fk_log_import_vehicles_log_import_source] FOREIGN KEY REFERENCES [t_log_import_source] ([id]) NOT NULL,
					[id_source] [bigint] NOT NULL,
					[id_local] [bigint] NOT NULL,
					[stored] [int]  NOT NULL DEFAULT ((0)),
					CONSTRAINT [pk_log_import_vehicles] PRIMARY KEY CLUSTERED ([id_source_db], [id_source])
				)
				END
				;
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_log_import_references]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				BEGIN
				CREATE TABLE [t_log_import_references](
					[id_source_db] [int] CONSTRAINT [fk_log_import_references_log_import_source] FOREIGN KEY REFERENCES [t_log_import_source] ([id]) NOT NULL,
					[id_source] [bigint] NOT NULL,
					[id_local] [bigint] NOT NULL,
					[stored] [int]  NOT NULL DEFAULT ((0)),
					CONSTRAINT [pk_log_import_references] PRIMARY KEY CLUSTERED ([id_source_db], [id_source])
				)
				END
				;
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_log_import_drivers_supplements]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				BEGIN
				CREATE TABLE [t_log_import_drivers_supplements](
					[id_source_db] [int] CONSTRAINT [fk_log_import_drivers_supplements_log_import_source] FOREIGN KEY REFERENCES [t_log_import_source] ([id]) NOT NULL,
					[id_source] [bigint] NOT NULL,
					[id_local] [bigint] NOT NULL,
					[stored] [int]  NOT NULL DEFAULT ((0)),
					CONSTRAINT [pk_log_import_drivers_supplements] PRIMARY KEY CLUSTERED ([id_source_db], [id_source])
				)
                END
				;
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_log_import_drivers_notes]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				BEGIN
				CREATE TABLE [t_log_import_drivers_notes](
					[id_source_db] [int] CONSTRAINT [fk_log_import_drivers_notes_log_import_source] FOREIGN KEY REFERENCES [t_log_import_source] ([id]) NOT NULL,
					[id_source] [bigint] NOT NULL,
					[id_local] [bigint] NOT NULL,
					[stored] [int]  NOT NULL DEFAULT ((0)),
					CONSTRAINT [pk_log_import_drivers_notes] PRIMARY KEY CLUSTERED ([id_source_db], [id_source])
				)
                END
                
            ";
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            int rtn;
            try
            {
                using (SqlCommand stmt = new SqlCommand(cmdTxt, connection))
                {
                    stmt.CommandTimeout = 7200;
                    rtn = stmt.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
            return rtn;
        }
    }
}
