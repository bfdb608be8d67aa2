/*
 * Keeps download jobs, marked type 1, in the shared t_jobs table as BinaryFormatter blobs and
 * hands them back one at a time. Add serializes a struct_Job_Download and inserts it with a retry
 * count and a comment. Get_next_job, Get_next_failed_job and Get_next_failed_callback each delete
 * and return the earliest-due row within a count_retries band, and the Count methods count rows in
 * the same bands. Every public static goes through Instance, whose static DataStoreService and
 * ConnectionStringToBaseDb supply the database. Errors go to EventLog when one is assigned and are
 * otherwise swallowed, so callers get a default struct, an empty list or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Diagnostics;//Event Log
using System.Data.SqlClient;// SQLCommand
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using GaltaFen.DataContract.Job;

using TachoPlus.Properties;

using DradeVik.Tplus;
using DradeVik.Tplus.Dss;

namespace Tplus.JobHandlerLibrary
{    
    public sealed class Jobs_Download
    {
        /// <summary>
        /// numero maximo de tentativas de um job
        /// </summary>
        private const int max_retries = 5;

        /// <summary>
        ///  este valor proporciona o tempo de espera entre cada retry. 
        /// </summary>
        private const int retry_interval_seconds = 30;//tempo de espera minimo entre cada retry numero de tries

        /// <summary>
        /// por cada retry - espera + 20 segundos
        /// </summary>
        private const int retry_increment_seconds = 20;

        #region Singleton boilerplate
        /// <summary>
        /// Connection to database
        /// </summary>
        public static string ConnectionStringToBaseDb { get; set; } = MainProperties.ConnectionString;
        private static Jobs_Download instance = null;
        /// <summary>
        /// Guards Instance so that concurrent callers never run the check and the construction at
        /// the same time.
        /// </summary>
        private static readonly object padlock = new object();


         EventLog eventLog1;
         /// <summary>
         /// Static, so one DataStoreService is shared by all instances and replaced by every
         /// construction and every internal_get_next_job call.
         /// </summary>
         private static DataStoreService _dataService;
        static bool _DoJob = false;

         /// <summary>
         /// Store event log
         /// </summary>
         public static EventLog EventLog
         {
             get { return Jobs_Download.Instance.eventLog1; }
             set { Jobs_Download.Instance.eventLog1 = value; }
         }

         /// <summary>
         /// Builds the DataStoreService from whatever ConnectionStringToBaseDb holds at this
         /// moment, so the property must be set before first use.
         /// </summary>
         public Jobs_Download()
         {
             //set connection string
             _dataService = new DataStoreService(ConnectionStringToBaseDb);
         }

        /// <summary>
        /// Return current class instance
        /// </summary>
        public static Jobs_Download Instance
        {
            get
            {
                // Every static entry point passes through this lock, including the EventLog getter
                // and setter.
                lock (padlock)
                {
                    if (instance == null)
                        instance = new Jobs_Download();
                       
                    return instance;
                }
            }
        }
        #endregion


        /// <summary>
        /// Add a job into queue with the given count_retries
        /// </summary>
        public static void Add(struct_Job_Download job)
        {
            // Retry count 0 and an empty comment give the job the earliest possible due time, its
            // creation time.
            Jobs_Download.Instance.internal_add(job, 0, "", false);
        }
        public static void Add(struct_Job_Download job, int retries, string comment)
        {
            Jobs_Download.Instance.internal_add(job, retries, comment, false);
        }
        public static void Add(struct_Job_Download job, int retries, string comment, bool disable)
        {
            // With disable true the row gets a creation date 1000 years ahead, so Count never
            // counts it and it sorts after every normal row in Get_next_job.
            Jobs_Download.Instance.internal_add(job,retries,comment,disable);
        }
        void internal_add(struct_Job_Download job)
        {
            internal_add(job, 0, "",false);
        }
        void internal_add(struct_Job_Download job, int retries, string comment, bool disable)
        {
            //get binarry serialized struct      
            MemoryStream Bin = new MemoryStream();
            BinaryFormatter Bf2 = new BinaryFormatter();
            // Simple assembly style records the assembly name without its version, so the blob can
            // be read by a build with a different assembly version.
            Bf2.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            Bf2.Serialize(Bin, job);
            
            //put on database
            try
            {
                string SQLcmd;
                if (disable)
                {
                    SQLcmd = @"INSERT INTO t_jobs([creation_date]
                        ,[comment]
                        ,[job_object]
                        ,[count_retries]
                        ,[type]) 
                        VALUES (dateadd(year,1000,getdate()), @comment, @VarBinary, @intRetries, @type)";
                }
                else
                {
                    SQLcmd = @"INSERT INTO t_jobs([creation_date]
                        ,[comment]
                        ,[job_object]
                        ,[count_retries]
                        ,[type]) 
                        VALUES (getdate(), @comment, @VarBinary, @intRetries, @type)";
                }

                using(SqlCommandWrapper comm = new SqlCommandWrapper(SQLcmd,
                    ConnectionStringToBaseDb, System.Data.IsolationLevel.Unspecified))
                {

                    comm.Command.Parameters.Add("@VarBinary", System.Data.SqlDbType.VarBinary, int.MaxValue);
                    comm.Command.Parameters["@VarBinary"].Value = Bin.ToArray();
                    comm.Command.Parameters.Add("@intRetries", System.Data.SqlDbType.Int, int.MaxValue);
                    comm.Command.Parameters["@intRetries"].Value = retries;
                    comm.Command.Parameters.Add("@type", System.Data.SqlDbType.Int, int.MaxValue);
                    // Type 1 marks download jobs. Every query in this class filters on it, which
                    // keeps report rows in the same table out of reach.
                    comm.Command.Parameters["@type"].Value = 1;
                    comm.Command.Parameters.Add("@comment", System.Data.SqlDbType.VarChar, int.MaxValue);
                    comm.Command.Parameters["@comment"].Value = comment;
                    comm.Command.CommandTimeout=300;
                    comm.Command.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {
                // The error is logged but not rethrown, so the caller does not learn that the job
                // was never queued.
                if (Jobs_Download.EventLog != null)
                {
                    Jobs_Download.EventLog.WriteEntry("Error internal_add : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
            }

            Bin.Close();
           
        }
        /// <summary>
        /// Escrever o job falhado em ficheiro
        /// </summary>
        public static void Add_to_file(struct_Job_Download job, int retries, string comment)
        {
            Jobs_Download.Instance.internal_add_to_file(job, retries, comment);
        }
        void internal_add_to_file(struct_Job_Download job, int retries, string comment)
        {
            if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tplus.JobDispatcher"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tplus.JobDispatcher");                
            }
            // Opened in append mode, so each call adds an entry to the same debug.txt that
            // Jobs_Report also writes. The folder check above guarantees the directory exists.
            using (StreamWriter w1 = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tplus.JobDispatcher\\debug.txt", true))
            {
                // The comment comes first, then the job as XML. The retries argument is not written.
                w1.WriteLine(comment + Environment.NewLine + SerializeToString<struct_Job_Download>(job));
            }
         }

        /// <summary>
        /// Get the job with the lowest value 
        /// </summary>
        public static struct_Job_Download Get_next_job()
        {
            // Normal band: count_retries from 0 to max_retries inclusive. The from and to
            // arguments are not placed into that query.
            return Jobs_Download.Instance.internal_get_next_job(false, 0, 1000);
        }

        /// <summary>
        /// Get the job that failed with the lowest number of retries 
        /// </summary>
        public static struct_Job_Download Get_next_failed_job()
        {
            // Failed band: 5 <= count_retries < 1000.
            return Jobs_Download.Instance.internal_get_next_job(true, max_retries, 1000);
        }

        /// <summary>
        /// Get the job that failed with the lowest number of retries 
        /// </summary>
        public static struct_Job_Download Get_next_failed_callback()
        {
            // Callback band: 1000 <= count_retries < 2147483646.
            return Jobs_Download.Instance.internal_get_next_job(true, 1000, 2147483646);
        }

        /// <summary>
        /// Returns every type 1 row, whatever its count_retries, ordered by due time, without
        /// removing any.
        /// </summary>
        public static List<struct_Job_Download>  View_all_failed_jobs()
        {
            return Jobs_Download.Instance.internal_view_all_failed_jobs();
        }


        /// <summary>
        /// Obter e remover o proximo job da fila
        /// </summary>
        struct_Job_Download internal_get_next_job(bool failed_only, int from_max_tries, int to_max_tries)
        {
            // The default struct is returned alike for an empty band, an empty blob and any
            // database error.
            struct_Job_Download ret_val = new struct_Job_Download();
            MemoryStream Bin = null;
            Int32 int_count_retries = 0;
             // Rebuilt on each call, so a changed ConnectionStringToBaseDb takes effect on the
             // next fetch.
             _dataService = new DataStoreService(ConnectionStringToBaseDb);

            // obter bins no formato MemoryStream
            try
            {
            // Disposing the connection before Commit rolls back the transaction. A job therefore
            // leaves t_jobs only when the commit below succeeds.
            using (SqlConnection sqlConnection = _dataService.GetSqlConnection(retry_interval_seconds))
            {
                //perform read
                //explicit transaction so as to use SQL TABLOCK directive
                SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);

                string sql_cmd;

                if (failed_only)
                {
                    // Deletes the single earliest-due row in the band and returns it through
                    // OUTPUT DELETED.*. TABLOCKX holds an exclusive table lock until commit, so
                    // two workers calling at once get different jobs. Rows whose id is in
                    // t_jobs_split are skipped. The ordering subtracts the band start: with a
                    // start of 5, a row at count_retries 7 created at T sorts as if due at T+40 s.
                    sql_cmd = @"DELETE TEMP WITH (UPDLOCK, TABLOCKX) OUTPUT DELETED.* FROM (SELECT TOP(1) * FROM t_jobs WITH (UPDLOCK, TABLOCKX) WHERE count_retries >={3} AND count_retries < {4} AND type={2} AND creation_date < dateadd(ss,10,creation_date) AND id  NOT in (SELECT job_id FROM t_jobs_split) order by dateadd(ss,((count_retries-{3}) * {1}), creation_date) ASC) TEMP";
                }
                else
                {
                    // Same delete-and-return, ordered by creation_date plus count_retries*20 s. A
                    // new job created at T sorts before a twice-retried job created at T-30 s,
                    // which is due at T+10 s.
                    sql_cmd = @"DELETE TEMP WITH (UPDLOCK, TABLOCKX) OUTPUT DELETED.* FROM (SELECT TOP(1) * FROM t_jobs WITH (UPDLOCK, TABLOCKX) WHERE count_retries <={0} AND type={2} AND creation_date < dateadd(ss,10,creation_date) AND id NOT in (SELECT job_id FROM t_jobs_split) order by dateadd(ss,(count_retries * {1}), creation_date) ASC) TEMP";
                }

                // Placeholders are {0} max_retries, {1} the 20-second increment, {2} type 1, {3}
                // the band start and {4} the band end.
                SqlCommand comm = new SqlCommand(string.Format(sql_cmd,
                max_retries, retry_increment_seconds, 1, from_max_tries, to_max_tries), sqlConnection, sqlTransaction);
                comm.CommandTimeout = 300;//espera for 5 minutes for operation to complete

                // TOP(1) means at most one row comes back.
                using (SqlDataReader rs_result = comm.ExecuteReader())
                {
                    if (rs_result.Read())
                    {

                        Bin = getCellBinary(rs_result, "job_object");
                        Int64 int_id = getCellInteger64(rs_result, "id");
                        int_count_retries = getCellInteger32(rs_result, "count_retries");                        
                    }
                    rs_result.Close();
                }
                // Commit makes the deletion permanent.
                sqlTransaction.Commit();
            }
            }
            catch (Exception ex)
            {
                if (Jobs_Download.EventLog != null)
                {
                    Jobs_Download.EventLog.WriteEntry("Error get next job : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                return ret_val;
            }

            //converter dados para a struct
            if (Bin == null || Bin.Length==0)
            {
                // No row, or a row with an empty blob, means there is nothing to run.
                return ret_val;
            }
            else
            {
                ret_val = (struct_Job_Download)JobPlanHandler.DeserializeObjectInMemoryStream(Bin);
                // The column value replaces the count inside the blob, because the retries passed
                // to Add are stored only in the column.
                ret_val.count_retries = int_count_retries;
            }
            

            return ret_val;
        }

        List<struct_Job_Download> internal_view_all_failed_jobs()
        {
            List<struct_Job_Download> retValueList = new List<struct_Job_Download>();

            try
            {
                // Lists all type 1 rows in the same due-time order as Get_next_job, without
                // locking or deleting them.
                using (SqlCommandWrapper sqlWrapper = new SqlCommandWrapper(String.Format(@"SELECT * FROM t_jobs where   type=1 order by dateadd(ss,(count_retries * {1}), creation_date) ASC",
                    max_retries, retry_increment_seconds, 1),
                    ConnectionStringToBaseDb,System.Data.IsolationLevel.Unspecified))                   
                {
                    sqlWrapper.Command.CommandTimeout = 300;//espera for 5 minutes for operation to complete

                    using (SqlDataReader rs_result = sqlWrapper.Command.ExecuteReader())
                    {
                        // Every row is deserialized. If one throws, the catch returns the rows
                        // gathered so far.
                        while (rs_result.Read())
                        {
                            struct_Job_Download retValue = new struct_Job_Download();

                            MemoryStream Bin = getCellBinary(rs_result, "job_object");
                            Int64 int_id = getCellInteger64(rs_result, "id");
                            int int_count_retries = getCellInteger32(rs_result, "count_retries");

                            retValue = (struct_Job_Download)JobPlanHandler.DeserializeObjectInMemoryStream(Bin);
                            retValue.count_retries = int_count_retries;

                            retValueList.Add(retValue);
                        }
                        rs_result.Close();
                    }
                }
            }


            catch (Exception ex)
            {
                if (Jobs_Download.EventLog != null)
                {
                    Jobs_Download.EventLog.WriteEntry("Error internal_view_all : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                return retValueList;
            }

            return retValueList;
        }

        static void upgradeDB()
        {
            // Adds the type column only if t_jobs lacks it. Rows that already exist get 0, the
            // report type, not 1.
            using (SqlCommandWrapper w = new SqlCommandWrapper(@"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.Columns where TABLE_NAME = N't_jobs' AND COLUMN_NAME= N'type')
                    ALTER TABLE t_jobs ADD [type] [int] NOT NULL default 0;", 
                    ConnectionStringToBaseDb,System.Data.IsolationLevel.Unspecified))                   
              w.Command.ExecuteNonQuery();   

        }

        public static int Count()
        {
            return Jobs_Download.Instance.internal_count(false, 0, 1000);
        }

        public static int Count_failed()
        {
            return Jobs_Download.Instance.internal_count(true, max_retries, 1000);
        }

        public static int Count_failed_callbacks()
        {
            return Jobs_Download.Instance.internal_count(true, 1000, 2147483646);
        }

        public bool exist_new_jobs()
        {
            // Count returns -1 on a database error, which fails the > 0 test, so an error reads as
            // no new jobs.
            if (Jobs_Download.Count() > 0)
            {
                return true;
            }
            return false;
        }

        int internal_count(bool failed_only, int from_max_tries, int to_max_tries)
        {
            int int_rec_count = 0;
            string sql_cmd;

            if (failed_only)
            {
                // Counts rows in the band once they are 30 s past creation_date. count_retries
                // does not shift this delay.
                sql_cmd = string.Format(@"SELECT COUNT(*) FROM t_jobs WHERE count_retries >= {0} AND count_retries < {1} AND type = {2} AND dateadd(ss,{3}, creation_date) < getdate()",
                    from_max_tries, to_max_tries, 1, retry_interval_seconds);
            }
            else
            {
                // Counts only rows that are already due. A row created at T with 2 retries counts
                // once the current time passes T+40 s. Disabled rows, dated 1000 years ahead,
                // never count.
                sql_cmd = string.Format(@"SELECT COUNT(*) FROM t_jobs WHERE dateadd(ss,(count_retries * {0}), creation_date) < getdate() AND count_retries <= {1} AND type={2}",
                retry_increment_seconds, max_retries, 1);
            }

            try
            {
                using (SqlCommandWrapper w = new SqlCommandWrapper(sql_cmd,
                    ConnectionStringToBaseDb, System.Data.IsolationLevel.Unspecified))
                {
                    
                    // COUNT(*) yields a SQL int, so the cast to int holds.
                    int_rec_count = (int)w.Command.ExecuteScalar();
                }
            }
            catch (Exception ex )
            {
                if (Jobs_Download.EventLog != null)
                {
                    Jobs_Download.EventLog.WriteEntry("Error internal_count : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                return -1;
            }
            return int_rec_count;
        }
        /// <summary>
        /// Serializa um objeto
        /// </summary>
        private string SerializeToString<T>(T obj)
        {
            // XmlSerializer needs a public type with a parameterless constructor; otherwise its
            // constructor throws.
            System.IO.StringWriter sw = new System.IO.StringWriter();
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
            ser.Serialize(sw, obj);
            return sw.ToString();
        }

        MemoryStream getCellBinary(SqlDataReader reader, string cellName)
        {
            return new MemoryStream(reader.GetFieldValue<byte[]>(reader.GetOrdinal(cellName)));
        }

        string getCellString(SqlDataReader reader, string cellName)
        {
            // NULL becomes an empty string.
            return !reader.IsDBNull(reader.GetOrdinal(cellName)) 
                ? reader.GetString(reader.GetOrdinal(cellName))
                : "";
        }

        int getCellInteger32(SqlDataReader reader, string cellName)
        {
            // GetInt32 throws on NULL. The id and count_retries columns are read this way.
            return reader.GetInt32(reader.GetOrdinal(cellName));
        }
        Int64 getCellInteger64(SqlDataReader reader, string cellName)
        {
            return reader.GetInt64(reader.GetOrdinal(cellName));
        }

        DateTime getCellDateTime(SqlDataReader reader, string cellName)
        {
            // NULL maps to DateTime.MinValue. Otherwise the SqlDateTime text is parsed back, and
            // both the formatting and the parsing depend on the current culture.
            return !reader.IsDBNull(reader.GetOrdinal(cellName))
                            ? DateTime.Parse(reader.GetSqlDateTime(reader.GetOrdinal(cellName)).ToString())
                            : DateTime.MinValue;
        }

    }
}
