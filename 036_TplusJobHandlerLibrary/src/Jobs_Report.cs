/*
 * Keeps report jobs, marked type 0, in the shared t_jobs table and hands them back one at a time,
 * like the download queue but with 3 retries and a 30-second step per retry. Add serializes a
 * struct_Job_Report, or a JobReport internally, with BinaryFormatter and inserts it, rethrowing
 * any database error after logging it. The Get_next methods delete and return the earliest-due row
 * in a count_retries band inside a locked transaction, and the Count methods count the same bands,
 * returning -1 on error. Connections come from the static DataStoreService built in the
 * constructor from ConnectionStringToBaseDb.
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
    public sealed class Jobs_Report
    {
        /// <summary>
        /// numero maximo de tentativas de um job
        /// </summary>
        private const int max_retries = 3;
        /// <summary>
        ///  este valor proporciona o tempo de espera entre cada retry. 
        /// </summary>
        private const int retry_interval_seconds =30;//tempo de espera minimo entre cada retry numero de tries
        #region Singleton boilerplate
        /// <summary>
        /// Connection to database
        /// </summary>
        public static string ConnectionStringToBaseDb { get; set; } = MainProperties.ConnectionString;
        private static Jobs_Report instance = null;
        /// <summary>
        /// Guards Instance so that concurrent callers never run the check and the construction at
        /// the same time.
        /// </summary>
        private static readonly object padlock = new object();


         EventLog eventLog1;
         /// <summary>
         /// Static and shared. Instance builds it again on every access while a connection string
         /// is set, so it reflects the connection string at the last access.
         /// </summary>
         private static DataStoreService _dataService;
         static bool _DoJob = false;

         /// <summary>
         /// Store event log
         /// </summary>
         public static EventLog EventLog
         {
             get { return Jobs_Report.Instance.eventLog1; }
             set { Jobs_Report.Instance.eventLog1 = value; }
         }

         /// <summary>
         /// Builds the DataStoreService from the current ConnectionStringToBaseDb, so the property
         /// must be set before first use.
         /// </summary>
         public Jobs_Report()
         {
             //set connection string
             _dataService = new DataStoreService(ConnectionStringToBaseDb);
         }

        /// <summary>
        /// Return current class instance
        /// </summary>
        public static Jobs_Report Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new Jobs_Report();
                    else if (!String.IsNullOrEmpty(ConnectionStringToBaseDb))
                        _dataService = new DataStoreService(ConnectionStringToBaseDb);
                       
                    return instance;
                }
            }
        }
        #endregion


        /// <summary>
        /// Add a job into queue with the given count_retries
        /// </summary>
        public static void Add(struct_Job_Report job)
        {
            // Retry count 0 and an empty comment give the job the earliest due time, its creation
            // time.
            Jobs_Report.Instance.internal_add(job, 0, "",false);
        }
        public static void Add(struct_Job_Report job, int retries, string comment)
        {
            Jobs_Report.Instance.internal_add(job, retries, comment, false);
        }
        public static void Add(struct_Job_Report job, int retries, string comment, bool disable)
        {
            // With disable true the row is dated 1000 years ahead, so Count never counts it and it
            // sorts after every normal row.
            Jobs_Report.Instance.internal_add(job, retries, comment, disable);
        }
        void internal_add(struct_Job_Report job)
        {
            internal_add(job, 0, "",false);
        }
        void internal_add(struct_Job_Report job, int retries, string comment, bool disable)
        {
            //get binarry serialized struct      
            MemoryStream Bin = new MemoryStream();
            BinaryFormatter Bf2 = new BinaryFormatter();
            // Simple assembly style records the assembly name without its version.
            Bf2.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            SqlConnection SQLconn1=null;
            Bf2.Serialize(Bin, job);
            
            //put on database
            try
            {
                // Each add opens its own connection and disposes it after the insert.
                SQLconn1 = _dataService.GetSqlConnection(15);               

                SqlCommand comm1;
                if (disable)
                {
                    comm1 = new SqlCommand(@"INSERT INTO t_jobs([creation_date]
                ,[comment]
                ,[job_object]
                ,[count_retries]
                ,[type]) 
                VALUES (dateadd(year,1000,getdate()), @comment, @VarBinary, @intRetries, @type)", SQLconn1);
                }
                else
                {
                    comm1 = new SqlCommand(@"INSERT INTO t_jobs([creation_date]
                ,[comment]
                ,[job_object]
                ,[count_retries]
                ,[type]) 
                VALUES (getdate(), @comment, @VarBinary, @intRetries, @type)", SQLconn1);
                }

                comm1.Parameters.Add("@VarBinary", System.Data.SqlDbType.VarBinary, int.MaxValue);
                comm1.Parameters["@VarBinary"].Value = Bin.ToArray();
                comm1.Parameters.Add("@intRetries", System.Data.SqlDbType.Int, int.MaxValue);
                comm1.Parameters["@intRetries"].Value = retries;
                 comm1.Parameters.Add("@type", System.Data.SqlDbType.Int, int.MaxValue);
                // Type 0 marks report jobs. It is also the default that upgradeDB gives rows
                // already in the table.
                comm1.Parameters["@type"].Value = 0;
                comm1.Parameters.Add("@comment", System.Data.SqlDbType.VarChar, int.MaxValue);
                comm1.Parameters["@comment"].Value = comment;
                comm1.CommandTimeout=300;
                comm1.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                if (Jobs_Report.EventLog != null)
                {
                    Jobs_Report.EventLog.WriteEntry("Error internal_add : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                // Unlike the download queue, the error is rethrown after logging, so callers see a
                // failed insert.
                throw;
            }
            finally
            {
                if (SQLconn1 != null)
                {
                    SQLconn1.Dispose();
                }
            }

            Bin.Close();
            
        }
        /// <summary>
        /// Same insert for a JobReport object. The stored blob then holds a JobReport rather than a
        /// struct_Job_Report.
        /// </summary>
        void internal_add(JobReport job, int retries, string comment, bool disable)
        {
            //get binarry serialized struct      
            MemoryStream Bin = new MemoryStream();
            BinaryFormatter Bf2 = new BinaryFormatter();
            Bf2.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            SqlConnection SQLconn1 = null;
            Bf2.Serialize(Bin, job);

            //put on database
            try
            {
                SQLconn1 = _dataService.GetSqlConnection(15);

                SqlCommand comm1;
                if (disable)
                {
                    comm1 = new SqlCommand(@"INSERT INTO t_jobs([creation_date]
                ,[comment]
                ,[job_object]
                ,[count_retries]
                ,[type]) 
                VALUES (dateadd(year,1000,getdate()), @comment, @VarBinary, @intRetries, @type)", SQLconn1);
                }
                else
                {
                    comm1 = new SqlCommand(@"INSERT INTO t_jobs([creation_date]
                    ,[comment]
                    ,[job_object]
                    ,[count_retries]
                    ,[type]) 
                    VALUES (getdate(), @comment, @VarBinary, @intRetries, @type)", SQLconn1);
                }

                comm1.Parameters.Add("@VarBinary", System.Data.SqlDbType.VarBinary, int.MaxValue);
                comm1.Parameters["@VarBinary"].Value = Bin.ToArray();
                comm1.Parameters.Add("@intRetries", System.Data.SqlDbType.Int, int.MaxValue);
                comm1.Parameters["@intRetries"].Value = retries;
                comm1.Parameters.Add("@type", System.Data.SqlDbType.Int, int.MaxValue);
                // Report type, as in the struct overload.
                comm1.Parameters["@type"].Value = 0;
                comm1.Parameters.Add("@comment", System.Data.SqlDbType.VarChar, int.MaxValue);
                comm1.Parameters["@comment"].Value = comment;
                comm1.CommandTimeout = 300;
                comm1.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                if (Jobs_Report.EventLog != null)
                {
                    Jobs_Report.EventLog.WriteEntry("Error internal_add : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                // Rethrown after logging, as in the struct overload.
                throw;
            }
            finally
            {
                if (SQLconn1 != null)
                {
                    SQLconn1.Dispose();
                }
            }

            Bin.Close();
        }

        /// <summary>
        /// Escrever o job falhado em ficheiro
        /// </summary>
        public static void Add_to_file(struct_Job_Report job, int retries, string comment)
        {
            Jobs_Report.Instance.internal_add_to_file(job, retries, comment);
        }
        void internal_add_to_file(struct_Job_Report job, int retries, string comment)
        {
            if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tplus.JobDispatcher"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tplus.JobDispatcher");                
            }
            // Appends to the same debug.txt that Jobs_Download writes, after the folder check
            // above makes sure the directory exists.
            using (StreamWriter w1 = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tplus.JobDispatcher\\debug.txt", true))
            {
                // The comment comes first, then the job as XML. The retries argument is not written.
                w1.WriteLine(comment + Environment.NewLine + SerializeToString<struct_Job_Report>(job));
            }
         }

        /// <summary>
        /// Get the job with the lowest value 
        /// </summary>
        public static struct_Job_Report Get_next_job()
        {
            // Normal band: count_retries from 0 to 3 inclusive. The from and to arguments are not
            // placed into that query.
            return Jobs_Report.Instance.internal_get_next_job(false, 0, 1000);
        }

        /// <summary>
        /// Get the job that failed with the lowest number of retries 
        /// </summary>
        public static struct_Job_Report Get_next_failed_job()
        {
            // Failed band: 3 <= count_retries < 1000.
            return Jobs_Report.Instance.internal_get_next_job(true, max_retries, 1000);
        }

        /// <summary>
        /// View the jobs in the queue
        /// </summary>
        public static List<struct_Job_Download> View_all_failed_jobs()
        {
            // Reads the download jobs (type 1) from t_jobs without removing them and returns them
            // as struct_Job_Download values.
            return Jobs_Report.Instance.internal_view_all_failed_jobs();
        }

        /// <summary>
        /// Get the job that failed with the lowest number of retries 
        /// </summary>
        public static struct_Job_Report Get_next_failed_callback()
        {
            // Callback band: 1000 <= count_retries < 2147483646.
            return Jobs_Report.Instance.internal_get_next_job(true, 1000, 2147483646);
        }

        /// <summary>
        /// Obter e remover o proximo job da fila
        /// </summary>
        struct_Job_Report internal_get_next_job(bool failed_only, int from_max_tries, int to_max_tries)
        {
            // The default struct is returned alike for an empty band, an empty blob and any
            // database error.
            struct_Job_Report ret_val = new struct_Job_Report();
            MemoryStream Bin = null;
            Int32 int_count_retries = 0;

            // obter bins no formato MemoryStream
            try
            {
            // Disposing the connection before Commit rolls back the transaction, so a job leaves
            // t_jobs only when the commit succeeds.
            using (SqlConnection sqlConnection = _dataService.GetSqlConnection(retry_interval_seconds))
            {
                //perform read
                //explicit transaction so as to use SQL TABLOCK directive
                SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
                string sql_cmd;

                if (failed_only)
                {
                    // Deletes and returns the earliest-due row in the band, under a table lock
                    // held until commit, and skips ids listed in t_jobs_split. The band start is
                    // not subtracted in the ordering, so a row at count_retries 5 created at T
                    // sorts as due at T+150 s.
                    sql_cmd = @"DELETE TEMP WITH (UPDLOCK, TABLOCKX) OUTPUT DELETED.* FROM (SELECT TOP(1) * FROM t_jobs WITH (UPDLOCK, TABLOCKX) WHERE count_retries >={3} AND count_retries < {4} AND type={2} AND id  NOT in (SELECT job_id FROM t_jobs_split) order by dateadd(ss,(count_retries * {1}), creation_date) ASC) TEMP";
                }
                else
                {
                    // Same delete-and-return for the normal band. A new job at T sorts before a
                    // once-retried job created at T-20 s, which is due at T+10 s.
                    sql_cmd = @"DELETE TEMP WITH (UPDLOCK, TABLOCKX) OUTPUT DELETED.* FROM (SELECT TOP(1) * FROM t_jobs WITH (UPDLOCK, TABLOCKX) WHERE count_retries <={0} AND type={2} AND id NOT in (SELECT job_id FROM t_jobs_split) order by dateadd(ss,(count_retries * {1}), creation_date) ASC) TEMP";
                }
                
                // Placeholders are {0} max_retries 3, {1} the 30-second step, {2} type 0, {3} the
                // band start and {4} the band end.
                SqlCommand comm = new SqlCommand(string.Format(sql_cmd,
                max_retries, retry_interval_seconds, 0, from_max_tries, to_max_tries), sqlConnection,sqlTransaction);
                comm.CommandTimeout = 300;//espera for 5 minutes for operation to complete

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
                if (Jobs_Report.EventLog != null)
                {
                    Jobs_Report.EventLog.WriteEntry("Error get next job : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                return ret_val;
            }

            //converter dados para a struct
            if (Bin == null || Bin.Length==0)
            {
                // No row, or an empty blob, means there is nothing to run.
                return ret_val;
            }
            else
            {
                ret_val = (struct_Job_Report)JobPlanHandler.DeserializeObjectInMemoryStream(Bin);
                // The column value replaces the count inside the blob, because the retries passed
                // to Add are stored only in the column.
                ret_val.count_retries = int_count_retries;
            }
            

            return ret_val;
        }

        List<struct_Job_Download> internal_view_all_failed_jobs()
        {
             List<struct_Job_Download> retValueList = new List<struct_Job_Download>();

            // obter bins no formato MemoryStream
            try
            {
                using (SqlConnection sqlConnection = _dataService.GetSqlConnection(retry_interval_seconds))
                {
                    //perform read
                    SqlCommand comm = new SqlCommand(String.Format(@"SELECT * FROM t_jobs where type={2} order by dateadd(ss,(count_retries * {1}), creation_date) ASC",
                        max_retries, retry_interval_seconds, 1), sqlConnection);
                    comm.CommandTimeout = 300;//espera for 5 minutes for operation to complete

                    using (SqlDataReader rs_result = comm.ExecuteReader())
                    {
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
                // On error the rows gathered so far are returned after logging.
                if (Jobs_Report.EventLog != null)
                {
                    Jobs_Report.EventLog.WriteEntry("Error internal_view_all : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                return retValueList;
            }

            return retValueList;
        }

        static void upgradeDB()
        {
            // Adds the type column only if t_jobs lacks it. Rows that already exist get 0, which
            // is this class's type.
            using (SqlConnection SQLconn = _dataService.GetSqlConnection(15))
            {
            SqlCommand comm0 = new SqlCommand(@"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.Columns where TABLE_NAME = N't_jobs' AND COLUMN_NAME= N'type')
                    ALTER TABLE t_jobs ADD [type] [int] NOT NULL default 0", SQLconn);
            comm0.ExecuteNonQuery();
            }   
        }

        public static int Count()
        {
            return Jobs_Report.Instance.internal_count(false, 0, 1000);
        }

        public static int Count_failed()
        {
            return Jobs_Report.Instance.internal_count(true, max_retries, 1000);
        }

        public static int Count_failed_callbacks()
        {
            return Jobs_Report.Instance.internal_count(true, 1000, 2147483646);
        }

        public bool exist_new_jobs()
        {
            // Count returns -1 on a database error, which fails the > 0 test, so an error reads as
            // no new jobs.
            if (Jobs_Report.Count() > 0)
            {
                return true;
            }
            return false;
        }

        int internal_count(bool failed_only, int from_max_tries, int to_max_tries)
        {
            int int_rec_count = 0;
            // Disposed both on the error path and after a successful count.
            SqlConnection SQLconn = null;
            try
            {
                SQLconn = _dataService.GetSqlConnection(retry_interval_seconds);

                string sql_cmd;

                if (failed_only)
                {
                    // Counts every row in the band regardless of age, whereas the download count
                    // waits 30 s after creation.
                    sql_cmd = @"SELECT COUNT(*) FROM t_jobs WHERE count_retries >= {3} AND count_retries < {4} AND type = {2}";
                }
                else
                {
                    // Counts only rows already due. A row created at T with 2 retries counts once
                    // the current time passes T+60 s, and disabled rows never count.
                    sql_cmd = @"SELECT COUNT(*) FROM t_jobs WHERE dateadd(ss,(count_retries * {0}), creation_date) < getdate() AND count_retries <= {1} AND type={2}";
                }

                // Placeholders are {0} the 30-second step, {1} max_retries 3, {2} type 0, {3} the
                // band start and {4} the band end.
                SqlCommand comm1 = new SqlCommand(string.Format(sql_cmd,
                retry_interval_seconds, max_retries, 0, from_max_tries, to_max_tries), SQLconn);
                comm1.CommandTimeout = 300;//espera for 5 minutes for operation to complete

                // COUNT(*) yields a SQL int, so the cast to int holds.
                int_rec_count = (int)comm1.ExecuteScalar();
            }
            catch (Exception ex )
            {
                if (SQLconn != null)
                {
                    SQLconn.Dispose();
                }
                if (Jobs_Report.EventLog != null)
                {
                    Jobs_Report.EventLog.WriteEntry("Error internal_count : " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace.ToString(), EventLogEntryType.Error);
                }
                // -1 tells callers the count failed. It is never a real count.
                return -1;
            }

            if (SQLconn != null)
            {
                SQLconn.Dispose();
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
                            ? System.DateTime.Parse(reader.GetSqlDateTime(reader.GetOrdinal(cellName)).ToString())
                            : System.DateTime.MinValue;
        }

    }
}
