/*
 * Wraps one SqlConnection to run raw SQL text as scalar, non-query or reader calls and to read
 * server facts such as instance name, schema, last full backup and connected users. Every public
 * executor checks the connection state first: if it is already open, it runs there; if not, it
 * opens the connection for that one call and closes it afterwards. Only the reader path hands
 * closing to the returned reader. The optional cancellation token is checked before each command.
 * In the async polling loops it is also checked periodically, and those loops report the loop
 * counter through Progress.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection.Emit;


namespace TachoPlus.DbConfigLib.DbCreator
{
    public class ServerAdapter : IDisposable
    {
        readonly SqlConnection _sqlc;
        /// <summary>
        /// A null token turns off every cancellation check, so commands run until they finish or
        /// time out.
        /// </summary>
        CancellationToken? _ct;

        public Action<string> Progress { get; set; }

        /// <summary>
        /// Uses SQL authentication against the default instance on the local machine, with a fixed
        /// initial catalog.
        /// </summary>
        public ServerAdapter(CancellationToken? ct) :this(new SqlConnection("Server=.;Initial Catalog=db_tplus_devl;User=<user>;Password=<password>; Persist Security Info=True;"), ct)
        {
            
        }

        public ServerAdapter(SqlConnection sqlc, CancellationToken? ct, string connectionString=null)
        {
            _sqlc = sqlc;
            _ct = ct;
            Progress = null;
            ConnectionString = connectionString;
        }

        public SqlConnection Connection { get { return _sqlc; } }

        /// <summary>
        /// Не реализовано
        /// </summary>
        public string ConnectionString { get; set; }

        public void Dispose()
        {
            // A using block around Open() relies on this, so the connection is closed when the
            // block ends.
            _sqlc.Close();
        }

        public ServerAdapter Open()
        {
            // Closing first means calling Open on an already open connection reopens it instead of
            // throwing.
            Close();
            _sqlc.Open();
            return this;
        }

        public ServerAdapter Close()
        {
            _sqlc.Close();
            return this;
        }

        string _serverInstanceName;
        /// <summary>
        /// The value is cached only when it is not null; a NULL result is queried again on the next
        /// access.
        /// </summary>
        public string ServerInstanceName { get { return _serverInstanceName ?? (_serverInstanceName = SqlScalar<string>("select @@SERVERNAME"));  } }

        string _serverName;
        public string Servername { get { return _serverName ?? (_serverName = SqlScalar<string>("SELECT SERVERPROPERTY('MachineName')")); } }

        string _schemaName;
        public string SchemaName { get { return _schemaName ?? (_schemaName = SqlScalar<string>("select SCHEMA_NAME()")); } }

        public string SchemaNameOf(string objectName)
        {
            // The name is matched in sys.objects only, so a null name becomes an empty string and
            // single quotes are doubled. If several schemas hold an object with that name, the
            // scalar takes the first row returned.
            return SqlScalar<string>(string.Format("select s.name from sys.schemas s inner join sys.objects o on o.schema_id = s.schema_id where o.name = N'{0}'", (objectName ?? "").Replace("'", "''")));
        }

        public DateTime? LastBackup()
        {
            // Type 'D' limits the search to full database backups. With no matching row, MAX
            // yields NULL, which SqlScalar turns into a null DateTime?.
            return SqlScalar<DateTime?>("select max(backup_finish_date) from msdb.dbo.backupset where type = 'D' and database_name = DB_NAME()");
        }

        /// <summary>
        /// True if connection is on localhost
        /// </summary>
        public bool IsLocalServer()
        {
            // A null result compares as false, so any failure to match the physical NetBIOS name
            // to the client host reads as not local.
            return SqlScalar<int?>("SELECT case when CAST(SERVERPROPERTY('ComputerNamePhysicalNetBIOS') as nvarchar(128)) = HOST_NAME() then 1 else 0 end as is_local") > 0;
        }

        /// <summary>
        /// Load connected users
        /// </summary>
        /// <param name="dt">datatable, where recordsets will be appended</param>
        public DataTable ConnectedUsers(DataTable dt)
        {
            // The table is cleared before Fill, so rows from earlier calls never pile up even
            // though Fill appends.
            dt.Clear();
            if (_sqlc.State == ConnectionState.Open)
            {
                new SqlDataAdapter(@"
                SELECT rtrim(hostname) as host, rtrim(loginame) as usr, count(*) as connections 
                    FROM sys.sysprocesses WHERE dbid = DB_ID() 
                    GROUP BY hostname,loginame
                    ORDER BY hostname,loginame", _sqlc).Fill(dt);
            }
            else
            { 
                // Open() returns this adapter, so disposing it here closes the connection once the
                // table is filled and leaves the state as it was found.
                using(Open())
                    new SqlDataAdapter(@"
                SELECT rtrim(hostname) as host, rtrim(loginame) as usr, count(*) as connections 
                    FROM sys.sysprocesses WHERE dbid = DB_ID() 
                    GROUP BY hostname,loginame
                    ORDER BY hostname,loginame", _sqlc).Fill(dt);
            }
            return dt;
        }

        public bool TrySetSingleUser(int timeout = 0)
        {
            // A closing bracket in the database name is doubled so that the name stays inside its
            // [ ] delimiters.
            string cmd = "ALTER DATABASE [" + (Connection.Database ?? "").Replace("]", "]]") + "] SET SINGLE_USER";
            // A negative timeout forces other sessions off by rolling back their work. A positive
            // one becomes the command timeout. Zero keeps the default of 36000 seconds.
            if (timeout < 0)
                cmd += " WITH ROLLBACK IMMEDIATE";
            try
            {
                if (timeout > 0) SqlNonQuery(cmd, timeout); else SqlNonQuery(cmd);
                return true;
            }
            catch (SqlException)
            {
                // Only SqlException is turned into false; cancellation and other exceptions still
                // reach the caller.
                return false;
            }
        }

        public T SqlScalarAsync<T>(string commandText, int timeout = 36000, SqlTransaction tran = null)
        {
            return SqlScalar<T>(commandText, timeout, tran, true);
        }

        /// <summary>
        /// Raw sql execution
        /// </summary>
        /// <typeparam name="T">Result type</typeparam>
        /// <param name="commandText">sql command</param>
        /// <param name="timeout">timeout sec</param>
        /// <returns>value or null on dbnull</returns>
        public T SqlScalar<T>(string commandText, int timeout = 36000, SqlTransaction tran = null, bool async = false)
        {
            // With a closed connection, the value is read before the using block disposes this
            // adapter and closes the connection again.
            if (this._sqlc.State == ConnectionState.Open)
                return LocSqlScalar<T>(commandText, timeout, tran, async);
            else
                using (Open())
                    return LocSqlScalar<T>(commandText, timeout, tran, async);
        }

        public int SqlNonQueryAsync(string commandText, int timeout = 36000, SqlTransaction tran = null)
        {
            return SqlNonQuery(commandText, timeout, tran, true);
        }

        /// <summary>
        /// Raw sql execution
        /// </summary>
        /// <param name="commandText">sql command</param>
        /// <param name="timeout">timeout sec</param>
        /// <returns>count of rows</returns>
        public int SqlNonQuery(string commandText, int timeout = 36000, SqlTransaction tran = null, bool async = false)
        {
            if (this._sqlc.State == ConnectionState.Open)
                return LocSqlNonQuery(commandText, timeout, tran, async);
            else using (Open())
                    return LocSqlNonQuery(commandText, timeout, tran, async);
        }

        public SqlDataReader SqlReaderAsync(string commandText, int timeout, SqlTransaction tran = null, CommandBehavior cb=  CommandBehavior.Default)
        {
            return LocSqlReader(commandText, timeout, tran, true, cb);
        }

        public SqlDataReader SqlReader(string commandText, int timeout, SqlTransaction tran = null, bool async = false, CommandBehavior cb = CommandBehavior.Default)
        {
            if (this._sqlc.State == ConnectionState.Open)
                return LocSqlReader(commandText, timeout, tran, async, cb);
            else
            {
                Open();
                // CloseConnection ties the connection's lifetime to the returned reader, because
                // this method cannot close it after returning. If creating the reader fails, the
                // connection is closed here instead.
                try { return LocSqlReader(commandText, timeout, tran, async, cb | CommandBehavior.CloseConnection); }
                catch { Close(); throw; }
            }
        }

        T LocSqlScalar<T>(string commandText, int timeout, SqlTransaction tran, bool async=false)
        {
            object ov;
            if (_ct != null)
                _ct.Value.ThrowIfCancellationRequested();

            var st = new Stopwatch();
            st.Start();

            using (SqlCommand cmd = _sqlc.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.CommandTimeout = timeout;
                if (tran != null) cmd.Transaction = tran;

                if (async)
                {
                    // The async path reads through a SingleRow reader so that it can take part in
                    // the polling cancellation loop. An empty result set gives default(T), just as
                    // DBNull does.
                    using (SqlDataReader sdr = LocSqlReader(commandText, timeout, tran, true, CommandBehavior.SingleRow))
                    {
                        if (sdr.Read())
                            ov = sdr[0];
                        else
                            return default(T);
                    }
                }
                else
                    ov = cmd.ExecuteScalar();
            }
            st.Stop();
            
            if (ov is DBNull) return default(T); 
            // This is a direct unbox, so T must match the returned CLR type exactly. For example,
            // a bigint column read as int throws InvalidCastException.
            return (T)ov;
        }
        
        private SqlDataReader LocSqlReader(string commandText, int timeout, SqlTransaction tran, bool async = false, CommandBehavior cb = CommandBehavior.Default)
        {
            if (_ct != null) _ct.Value.ThrowIfCancellationRequested();

            using (SqlCommand cmd = _sqlc.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.CommandTimeout = timeout;
                if (tran != null) cmd.Transaction = tran;


                SqlDataReader dr;
                if (async)
                {
                    // The begin/end pair is polled instead of awaited, so this method blocks the
                    // calling thread for the whole query.
                    var r = cmd.BeginExecuteReader(cb);
                    int i = 0;
                    while (!r.IsCompleted)
                    {
                        // Sleep grows by 1 ms per pass up to 20 ms. Passes 0 to 19 sleep 190 ms in
                        // total, and each later pass sleeps 20 ms.
                        System.Threading.Thread.Sleep(i < 20 ? i : 20);
                        // The first check falls on pass 49, after about 190 + 30 × 20 = 790 ms.
                        // After that it comes every 50 × 20 = 1000 ms.
                        if (i % 50 == 49) // раз в секунду
                        {
                            if (_ct != null && _ct.Value.IsCancellationRequested)
                            {
                                cmd.Cancel();
                                // The pending call is ended and its reader disposed before the
                                // cancellation exception is thrown. Errors from the cancelled
                                // command are swallowed so the cancellation exception is the one
                                // that surfaces.
                                try { cmd.EndExecuteReader(r).Dispose(); } catch (Exception) { }
                                _ct.Value.ThrowIfCancellationRequested();
                            }
                            // Progress receives the pass counter as text, not a percentage or
                            // elapsed time.
                            if (Progress != null) Progress(i.ToString());
                        }
                        i++;
                    }
                    dr = cmd.EndExecuteReader(r);
                }
                else
                {
                    dr = cmd.ExecuteReader(cb);
                }
                return dr;
            }
            
        }

        private int LocSqlNonQuery(string commandText, int timeout, SqlTransaction tran, bool async = false)
        {
            if (_ct != null) _ct.Value.ThrowIfCancellationRequested();

            Stopwatch st = new Stopwatch(); 
            st.Start();

            int count;

            using (SqlCommand cmd = _sqlc.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.CommandTimeout = timeout;
                if (tran != null) cmd.Transaction = tran;
                if (async)
                {
                    var r = cmd.BeginExecuteNonQuery();
                    int i = 0;
                    while (!r.IsCompleted)
                    {
                        System.Threading.Thread.Sleep(i < 20 ? i : 20);
                        // The first check lands on pass 99, after about 190 + 80 × 20 = 1790 ms.
                        // After that it comes every 100 × 20 = 2000 ms.
                        if (i % 100 == 99) // раз в 2 секунды
                        {
                            if (_ct != null && _ct.Value.IsCancellationRequested)
                            {
                                cmd.Cancel();
                                // The cancelled command must be ended so the connection can be
                                // used again. Its error is discarded in favour of the cancellation
                                // exception.
                                try { cmd.EndExecuteNonQuery(r); } catch (Exception) { }
                                _ct.Value.ThrowIfCancellationRequested();
                            }
                            if (Progress != null) Progress(i.ToString());
                        }
                        i++;
                    }
                    count = cmd.EndExecuteNonQuery(r);
                }
                else
                    count = cmd.ExecuteNonQuery();

            }
            st.Stop();
            // For statements that report no affected rows, such as ALTER DATABASE, ExecuteNonQuery
            // returns -1.
            return count;
        }
    }
}
