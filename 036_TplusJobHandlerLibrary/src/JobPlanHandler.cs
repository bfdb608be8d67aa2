/*
 * Stores scheduled job plans in three SQL Server tables and reads them back: plans in t_job_plans,
 * their triggers in t_job_triggers, and their actions in t_job_actions as binary-serialized Job
 * objects. Public static members forward to one lazily created instance, and every instance logs
 * through that instance's EventLog. Adding a plan inserts the plan row first, reads back its new
 * id, then inserts triggers and actions under that id one row per command. Readers fill DataSets
 * or rebuild Job lists through BinaryFormatter with a binder that can remap stored type names.
 * Most readers and the execution-time setters log failures and return empty, partial or false
 * results instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DradeVik.Tplus;
using TachoPlus.Properties;
using GaltaFen.DataContract.Job;

namespace Tplus.JobHandlerLibrary
{
    /// <summary>
    /// The static members are the entry points; the private internal_ methods hold the database
    /// work.
    /// </summary>
    public sealed class JobPlanHandler
    {
        /// <summary>
        /// Because the constructor is public, other instances can exist, but their methods still
        /// log through the singleton's log, since they read the static EventLog property.
        /// </summary>
        public JobPlanHandler()
        {
        }

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, even when several threads
        /// ask for it at the same time.
        /// </summary>
        private static readonly Lazy<JobPlanHandler> Lazy = new Lazy<JobPlanHandler>(() => new JobPlanHandler());

        public static JobPlanHandler Instance
        {
            get { return Lazy.Value; }
        }

        /// <summary>
        /// When this is null, errors are not written anywhere; most methods then still throw or
        /// return their default result.
        /// </summary>
        private EventLog _eventLog;

        /// <summary>
        /// Setting this before any other call lets every later failure in this class be written to
        /// the log.
        /// </summary>
        public static EventLog EventLog
        {
            get { return Instance._eventLog; }
            set { Instance._eventLog = value; }
        }

        /// <summary>
        /// Inserts each trigger as a new row under an existing plan id; it does not check that the
        /// plan exists.
        /// </summary>
        public static void Add(List<JobTrigger> triggers, long planId)
        {
            Instance.internal_add(triggers, planId);
        }

        /// <summary>
        /// Serializes each Job and inserts it as an action row under the given plan id.
        /// </summary>
        public static void Add(List<Job> actions, long planId)
        {
            Instance.internal_add(actions, planId);
        }

        /// <summary>
        /// Inserts the plan row, then its triggers and actions under the id the database returns.
        /// </summary>
        public static void Add(JobPlan plan)
        {
            Instance.internal_add(plan);
        }

        /// <summary>
        /// Returns plans, triggers and actions as three related tables.
        /// </summary>
        public static DataSet GetAllPlans()
        {
            return Instance.internal_getAllJobPlans();
        }

        /// <summary>
        /// Returns one joined row per trigger, with its plan's columns repeated on each row.
        /// </summary>
        public static DataSet GetAlltriggers()
        {
            return Instance.internal_getAllJobtriggers();
        }

        /// <summary>
        /// Jobs without a name are given the plan's description as their name.
        /// </summary>
        public static List<Job> GetJobsFromPlan(long planId)
        {
            return Instance.internal_getJobsFromPlan(planId);
        }
        public static List<Job> ViewAllJobs()
        {
            return Instance.internal_viewAllJobs();
        }

        /// <summary>
        /// The three tables are disposed once the save ends, even if it fails, so the caller must
        /// not use them afterwards.
        /// </summary>
        public static void SaveAllPlans(DataTable deletedChildRecords, DataTable newChildRecords, DataTable modifiedChildRecords, string table, string customSql = "")
        {
            Instance.internal_UpdateDataset(deletedChildRecords, newChildRecords, modifiedChildRecords, table, customSql);
         
        }
        
        /// <summary>
        /// The default DateTime is DateTime.MinValue, which clears nextexecution to NULL for all of
        /// the plan's triggers.
        /// </summary>
        public static Boolean SetNextExecutionNowTriggers(long planId, DateTime datetime = new DateTime())
        {
            return Instance.internal_SetNextExecutionNowTrigger(planId, datetime);
        }

        public static bool SetLastExecutionTriggers(long planId, DateTime datetime = new DateTime())
        {
            // DateTime.MinValue, which is also the default argument, is turned into null so that
            // lastexecution is cleared rather than set to year 1.
            return Instance.internal_SetLastExecutionTriggers(planId, datetime == DateTime.MinValue ? null : datetime);
        }

        private void internal_add(List<JobTrigger> triggers, long planId)
        {
            // Each execution runs its own BEGIN/COMMIT, so every trigger is committed separately
            // and a failure on a later trigger leaves the earlier ones in place.
            const string query = @"BEGIN TRANSACTION
    INSERT INTO t_job_triggers([plan_id],[type],[dayMask],[monthMask],[weekdayMask],[customSQL])
OUTPUT INSERTED.ID
VALUES (@DataID, @triggertype, @daymask, @monthmask , @weekdaymask, @customsql);
COMMIT";
            try
            {
                // One command object is reused for every trigger in the list; with an empty list
                // no insert is run.
                using (var dbs = new SqlCommandWrapper(query, MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    foreach (var singletrigger in triggers)
                    {
                        // Clearing the parameters is required because the same names are added
                        // again on each pass, and adding a name twice would give duplicate
                        // parameters.
                        dbs.Command.Parameters.Clear();

                        dbs.Command.Parameters.Add("@DataID", SqlDbType.BigInt);
                        dbs.Command.Parameters["@DataID"].Value = planId;

                        dbs.Command.Parameters.Add("@triggertype", SqlDbType.Int);
                        dbs.Command.Parameters["@triggertype"].Value = singletrigger.Type;

                        dbs.Command.Parameters.Add("@daymask", SqlDbType.Int);
                        dbs.Command.Parameters["@daymask"].Value = singletrigger.DayMask;

                        dbs.Command.Parameters.Add("@monthmask", SqlDbType.SmallInt);
                        dbs.Command.Parameters["@monthmask"].Value = singletrigger.MonthMask;

                        dbs.Command.Parameters.Add("@weekdaymask", SqlDbType.SmallInt);
                        dbs.Command.Parameters["@weekdaymask"].Value = singletrigger.WeekDayMask;

                        dbs.Command.Parameters.Add("@customsql", SqlDbType.VarChar);

                        // A null or empty CustomSQL is stored as an empty string, not as NULL.
                        dbs.Command.Parameters["@customsql"].Value = String.IsNullOrEmpty(singletrigger.CustomSQL) ? "" : singletrigger.CustomSQL;

                        // The timeout is in seconds, so each insert may run for up to five
                        // minutes.
                        dbs.Command.CommandTimeout = 300;
                        // ExecuteScalar returns the id produced by OUTPUT INSERTED.ID, but the
                        // value is not kept.
                        dbs.Command.ExecuteScalar();
                    }
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error internal_add t_job_triggers: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
                // The exception is rethrown after logging, so callers such as the plan insert also
                // see it.
                throw;
            }
        }
        private void internal_add(List<Job> actions, long planId)
        {
            // As with triggers, each action insert commits on its own.
            const string sQuery = @"BEGIN TRANSACTION 
    INSERT INTO t_job_actions ([plan_id],[job_object])
    OUTPUT INSERTED.ID
    VALUES (@DataID, @jobobject);
COMMIT";
            try
            {
                using (var dbs = new SqlCommandWrapper(sQuery, MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    foreach (var job in actions)
                    {
                        dbs.Command.Parameters.Clear();

                        dbs.Command.Parameters.Add("@DataID", SqlDbType.BigInt);
                        dbs.Command.Parameters["@DataID"].Value = planId;
                                              
                        dbs.Command.Parameters.Add("@jobobject", SqlDbType.VarBinary);
                        // The blob has the format that DeserializeObject later reads, with
                        // assembly names written without version.
                        dbs.Command.Parameters["@jobobject"].Value = SerializeObject(job);

                        dbs.Command.CommandTimeout = 300;
                        dbs.Command.ExecuteScalar();
                    }
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error internal_add t_job_triggers: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
                throw;
            }
        }
        private void internal_add(JobPlan plan)
        {
            // OUTPUT INSERTED.ID sends the new plan id back as the first result, and that is the
            // value ExecuteScalar returns.
            const string query = @"BEGIN TRANSACTION
    DECLARE @DataID bigint;
    INSERT INTO t_job_plans ([description],[creation_date],[start_date],[end_date])
    OUTPUT INSERTED.ID
    VALUES (@description, getdate(), @startdate, @enddate);
    SELECT @DataID = scope_identity();
 COMMIT";
            try
            {
                long insertedBikeID;

                using (var dbs = new SqlCommandWrapper(query, MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    
                    dbs.Command.Parameters.Clear();
                   
                    dbs.Command.Parameters.Add("@description", SqlDbType.NVarChar);
                    dbs.Command.Parameters["@description"].Value = plan.Description;
                   
                    dbs.Command.Parameters.Add("@startdate", SqlDbType.DateTime);
                    // StartDate and EndDate are passed as DateTime parameters of SQL type
                    // datetime.
                    dbs.Command.Parameters["@startdate"].Value = plan.StartDate;
                   
                    dbs.Command.Parameters.Add("@enddate", SqlDbType.DateTime);
                    dbs.Command.Parameters["@enddate"].Value = plan.EndDate;
                   
                    dbs.Command.CommandTimeout = 300;
                    // The unboxing cast to long works only if the id column comes back as bigint;
                    // any other numeric type throws InvalidCastException.
                    insertedBikeID = (long)dbs.Command.ExecuteScalar();
                }
            
                // A plan with null Triggers gets no trigger rows.
                if (plan.Triggers != null)
                    internal_add(plan.Triggers, insertedBikeID);
                // Each action's ReportJob is cast to Job and stored; by this point the plan row is
                // already committed, so a failure here leaves a plan without some or all of its
                // children.
                internal_add(plan.Actions.Select(x => (Job)x.ReportJob).ToList(), insertedBikeID);
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error internal_add t_job_plans: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
                // Failures in a child insert are logged twice, once by the child method and once
                // here, before the exception reaches the caller.
                throw;
            }
                 
        }

        private void internal_UpdateDataset(DataTable deletedChildRecords, DataTable newChildRecords, DataTable modifiedChildRecords, string table, string customSql = "")
        {
            // No EventLog logging happens in this method; any failure reaches the caller.
            using (var dbs = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified))
            {
                // The default query selects every column of the table; SqlCommandBuilder generates
                // the delete, insert and update statements from this query's schema, so the table
                // needs a primary key.
                string sQuery = string.Format("SELECT * FROM {0};", table);
                if (!string.IsNullOrEmpty(customSql))
                {
                    // A custom query replaces the default one, and the generated commands follow
                    // its columns and base table.
                    sQuery = customSql;
                }

                var daAdapter = new SqlDataAdapter(sQuery, dbs.Connection);
                var dbBuilder = new SqlCommandBuilder(daAdapter);

                try
                {
                    // Deletes run first, then inserts, then updates, each only if its table was
                    // passed; for example, passing only newChildRecords runs just the INSERT path.
                    if (deletedChildRecords != null)
                    {
                        daAdapter.DeleteCommand = dbBuilder.GetDeleteCommand();
                        daAdapter.Update(deletedChildRecords);
                    }
                    if (newChildRecords != null)
                    {
                        daAdapter.InsertCommand = dbBuilder.GetInsertCommand();
                        daAdapter.Update(newChildRecords);
                    }
                    if (modifiedChildRecords != null)
                    {
                        daAdapter.UpdateCommand = dbBuilder.GetUpdateCommand();
                        daAdapter.Update(modifiedChildRecords);
                    }
                }
                catch (DBConcurrencyException dcx)
                {
                    // Reads the first column of the row that changed or vanished in the database,
                    // then rethrows the original exception.
                    var s = "Concurrency violation\n" + dcx.Row[0];
                    throw;
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // The caller's tables are disposed on every path, success or failure.
                    if (deletedChildRecords != null)
                    {
                        deletedChildRecords.Dispose();
                    }
                    if (newChildRecords != null)
                    {
                        newChildRecords.Dispose();
                    }
                    if (modifiedChildRecords != null)
                    {
                        modifiedChildRecords.Dispose();
                    }
                }
                daAdapter.Dispose();
            }
        }
      
        private bool internal_SetLastExecutionTriggers(long planId, DateTime? datetime = new DateTime?())
        {
            var bReturn = false;

            // Every trigger row of the plan gets the same lastexecution value.
            var sQuery = "UPDATE t_job_triggers SET lastexecution = @lastexecution WHERE plan_id= @planid";

            try
            {
                using (var dbs = new SqlCommandWrapper(sQuery, MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    dbs.Command.Parameters.AddWithNullableValue("@lastexecution", datetime);
                    dbs.Command.Parameters.AddWithValue("@planid", planId);

                    // Returns true when at least one trigger row was updated; a plan with no
                    // triggers gives false.
                    if (dbs.Command.ExecuteNonQuery() > 0)
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only, never thrown, and the method then returns false.
                if (EventLog != null)
                    EventLog.WriteEntry(
                        "Error ResetLastExecution: " + Environment.NewLine + ex.Message + Environment.NewLine +
                        ex.StackTrace, EventLogEntryType.Error);
            }
            return bReturn;
        }

        private bool internal_SetNextExecutionNowTrigger(long planId, DateTime datetime = new DateTime())
        {
            var bReturn = false;
            string sQuery;
            // MinValue, which is also the parameter's default, means clear the column.
            if (datetime.Equals(DateTime.MinValue))
            {
                sQuery = string.Format("UPDATE t_job_triggers SET nextexecution = NULL WHERE plan_id= {0}", planId);
            }
            else
            {
                // The "s" format gives "yyyy-MM-ddTHH:mm:ss" with no time zone, so the DateTime
                // Kind is lost and fractions of a second are dropped.
                sQuery = string.Format("UPDATE t_job_triggers SET nextexecution = '{1}' WHERE plan_id= {0}", planId, datetime.ToString("s"));
            }
            try
            {
                // As in the last-execution setter, any error is logged and the result stays false.
                using (var dbs = new SqlCommandWrapper(sQuery, MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    if (dbs.Command.ExecuteNonQuery() > 0)
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error SetNextExecution: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }
            return bReturn;
        }

        private DataSet internal_getAllJobPlans()
        {
            var daAdapter = new SqlDataAdapter();
            var dsDataset = new DataSet();
            dsDataset.AcceptChanges();

            try
            {
                using (var dbs = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    //TABLE JOBPLANS
                    daAdapter.SelectCommand = new SqlCommand("SELECT id, description,start_date,end_date,creation_date FROM t_job_plans;", dbs.Connection);
                    // FillSchema runs before Fill so the table gets primary keys and column types
                    // from the database, which DataRelation and later SqlCommandBuilder saves
                    // depend on.
                    daAdapter.FillSchema(dsDataset, SchemaType.Source, "t_job_plans");
                 
                    daAdapter.Fill(dsDataset, "t_job_plans");

                    //TABLE JOBTRIGGERS
                    daAdapter.SelectCommand = new SqlCommand("SELECT id, plan_id, type, dayMask, monthMask, weekdaymask, intervaltype, customsql, lastexecution, nextexecution FROM t_job_triggers;", dbs.Connection);
                    daAdapter.FillSchema(dsDataset, SchemaType.Source, "t_job_triggers");
                    // Column lookups by name ignore case here, so "monthmask" finds the monthMask
                    // column; these defaults fill new rows that are added to the table in memory.
                    dsDataset.Tables["t_job_triggers"].Columns["type"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["monthmask"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["daymask"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["weekdaymask"].DefaultValue = 0;
                    // New trigger rows get intervaltype 1 while the other masks start at 0.
                    dsDataset.Tables["t_job_triggers"].Columns["intervaltype"].DefaultValue = 1;
                    
                    daAdapter.Fill(dsDataset, "t_job_triggers");

                    //TABLE JOBS
                    daAdapter.SelectCommand = new SqlCommand("SELECT id, plan_id, job_object FROM t_job_actions;", dbs.Connection);
                    // The job_object column holds the serialized Job bytes; they are not
                    // deserialized here.
                    daAdapter.FillSchema(dsDataset, SchemaType.Source,"t_job_actions");
                    daAdapter.Fill(dsDataset, "t_job_actions");

                    //RELATION
                    var parentColumn = dsDataset.Tables["t_job_plans"].Columns["id"];
                    var childColumn = dsDataset.Tables["t_job_triggers"].Columns["plan_id"];
                    var childColumnActions = dsDataset.Tables["t_job_actions"].Columns["plan_id"];
                    // Creating the relation also adds a foreign-key constraint, so adding it fails
                    // if any trigger or action row has a plan_id with no matching plan.
                    var relation = new DataRelation("relPlanTrigger", parentColumn, childColumn);
                    var relationAction = new DataRelation("relPlanActions", parentColumn, childColumnActions);

                    dsDataset.Relations.Add(relation);
                    dsDataset.Relations.Add(relationAction);
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                {
                    // With a log set, the error is swallowed and the DataSet is returned as far as
                    // it was filled, possibly without some tables or relations.
                    EventLog.WriteEntry("Error getAllJobPlans: " + Environment.NewLine + ex.Message + Environment.NewLine +ex.StackTrace, EventLogEntryType.Error);
                }
                else
                {
                    // Without a log, the exception reaches the caller.
                    throw;
                }
            }
            return dsDataset;
        }
        private DataSet internal_getAllJobtriggers()
        {
            var daAdapter = new SqlDataAdapter();
            var dsDataset = new DataSet();
            dsDataset.AcceptChanges();
            // The inner join drops plans that have no triggers and repeats the plan's columns for
            // each trigger it has.
            var sSql = @"SELECT
    t_job_plans.id, t_job_plans.description, t_job_plans.creation_date, t_job_plans.start_date, t_job_plans.end_date, t_job_triggers.type, 
    t_job_triggers.dayMask, t_job_triggers.monthMask, t_job_triggers.weekdayMask, t_job_triggers.customSQL, t_job_triggers.intervalType
FROM
    t_job_plans 
    INNER JOIN t_job_triggers ON t_job_plans.id = t_job_triggers.plan_id";
            try
            {
                using (var dbs = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                 
                    daAdapter.SelectCommand = new SqlCommand(sSql, dbs.Connection);
                    // The joined result is stored under the name t_job_triggers, so callers find
                    // it by that name even though it also holds plan columns.
                    daAdapter.FillSchema(dsDataset, SchemaType.Source, "t_job_triggers");
                    dsDataset.Tables["t_job_triggers"].Columns["type"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["monthmask"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["daymask"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["weekdaymask"].DefaultValue = 0;
                    dsDataset.Tables["t_job_triggers"].Columns["intervaltype"].DefaultValue = 1;
                  
                    daAdapter.Fill(dsDataset, "t_job_triggers");

                    daAdapter.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors are never rethrown; the caller gets an empty or partly filled DataSet.
                if (EventLog != null)
                    EventLog.WriteEntry("Error getTriggers: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }
            return dsDataset;
        }

        private List<Job> internal_getJobsFromPlan(long planId)
        {
            var daAdapter = new SqlDataAdapter();
            var dsDataset = new DataSet();
            var jobList = new List<Job>();
            // This placeholder stays the fallback name if the description lookup fails.
            string planName = "PlanName";

            var query = string.Format("SELECT description FROM t_job_plans WHERE id = {0}", planId);
            try
            {
                using (var dbs = new SqlCommandWrapper(query, MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    // A missing plan gives null here; a NULL description makes the cast throw,
                    // which is caught below and leaves the placeholder name.
                    planName = (string)dbs.Command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error getJobsFromPlan: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }
    
            // The query has no ORDER BY, so the jobs come back in whatever order the database
            // returns them.
            query = string.Format("SELECT job_object FROM t_job_actions WHERE plan_id = {0}", planId);
            try
            {
                using (var dbs = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    //TABLES JOBS
                    daAdapter.SelectCommand = new SqlCommand(query, dbs.Connection);
                    // With no table name given, the rows go into a table named "Table", read below
                    // as Tables[0].
                    daAdapter.FillSchema(dsDataset, SchemaType.Source);
                   
                    daAdapter.Fill(dsDataset);
                    daAdapter.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error getJobsFromPlan: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }
            // If the query failed, the DataSet has no tables and an empty list is returned.
            if (dsDataset.Tables.Count > 0)
            {
                foreach (DataRow row in dsDataset.Tables[0].Rows)
                {
                    // This is outside any try block, so a NULL job_object or bytes that cannot be
                    // deserialized throw to the caller.
                    var job = (Job)DeserializeObject((byte[])row["job_object"]);
                    // For example, a job stored with an empty name in a plan described as
                    // "Nightly" comes back named "Nightly".
                    if (String.IsNullOrEmpty(job.Name)) job.Name = planName;
                    jobList.Add(job);
                }
            }
            return jobList;
        }
        private List<Job> internal_viewAllJobs()
        {
            var daAdapter = new SqlDataAdapter();
            var dsDataset = new DataSet();
            var jobList = new List<Job>();
            try
            {
                using (var dbs = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    //TABLES JOBS
                    string query = "SELECT job_object FROM t_jobs ";
                    daAdapter.SelectCommand = new SqlCommand(query, dbs.Connection);
                    daAdapter.FillSchema(dsDataset, SchemaType.Source);

                    daAdapter.Fill(dsDataset);
                    daAdapter.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (EventLog != null)
                    EventLog.WriteEntry("Error getJobsFromPlan: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }
            if (dsDataset.Tables.Count > 0)
            {
                foreach (DataRow row in dsDataset.Tables[0].Rows)
                {
                    // As in the per-plan reader, a bad or NULL blob throws to the caller.
                    var job = (Job)DeserializeObject((byte[])row["job_object"]);
                    jobList.Add(job);
                }
            }
            return jobList;
        }

        /// <summary>
        /// Writes obj to memory with BinaryFormatter and returns the bytes; obj's type must be
        /// marked serializable or Serialize throws.
        /// </summary>
        public static byte[] SerializeObject(Object obj)
        {
            //Serializing
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Simple style writes assembly names without version, so blobs can still be read after
            // the assembly version changes.
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            binaryFormatter.Serialize(memStream, obj);

            return memStream.ToArray();
        }

        /// <summary>
        /// De-serializing an object.
        /// </summary>
        /// <param name="byteObj">Byte array containing serialized object.</param>
        /// <returns>Returns De-serialized object.</returns>
        public static object DeserializeObject(byte[] byteObj)
        {
            // The stream wraps the given array directly.
            MemoryStream memoryStream = new MemoryStream(byteObj);
            return DeserializeObjectInMemoryStream(memoryStream);
        }

        public static object DeserializeObjectInMemoryStream(MemoryStream memStream)
        {
            // Rewinding means the stream's earlier position does not matter; the whole stream is
            // read from the start.
            memStream.Position = 0;
            //De-serializing object.
            BinaryFormatter bf = new BinaryFormatter();
            bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            // The binder lets blobs that name types under Tplus.JobHandlerLibrary load into the
            // data-contract types.
            bf.Binder = TypeOnlyBinder.Default; 

            return bf.Deserialize(memStream);

        }
             
        /// <summary>
        /// https://stackoverflow.com/questions/29848104/issue-wcf-serialization-namespace-no-longer-matches
        /// Create a binder to use with the .DeserializeObject() method.
        /// </summary>
        public class TypeOnlyBinder : SerializationBinder
        {
            /// <summary>
            /// The assembly name is ignored; only the type name is used to find the type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A name with no assembly part is looked up in the calling assembly and the core
                // library only.
                Type typeToDeserialize = Type.GetType(typeName);

                if (typeToDeserialize == null)
                {
                    // Only names under this prefix are remapped; any other unresolved name returns
                    // null, which leaves the formatter to resolve the type by its own rules.
                    if (typeName.StartsWith("Tplus.JobHandlerLibrary"))
                    {
                        // Takes everything after the last dot; for example,
                        // "Tplus.JobHandlerLibrary.Job" gives "Job", then
                        // "GaltaFen.DataContract.Job.Job".
                        int index = typeName.LastIndexOf(".") + 1;
                        // This check keeps a name that ends in a dot from producing an empty short
                        // name.
                        if (index < typeName.Length)
                        {
                            typeName = typeName.Substring(index, typeName.Length - index);
                        }
                        // The data contracts are compiled into this assembly, where Type.GetType looks first.
                        typeToDeserialize = Type.GetType("GaltaFen.DataContract.Job." + typeName);
                    }
                }
                
                return typeToDeserialize;
            }

            // Construct the default instance and hold on to it
            static object locker = new object();

            /// <summary>
            /// Created on the first read of Default and shared by all later deserializations.
            /// </summary>
            private static TypeOnlyBinder _default = null;

            public static TypeOnlyBinder Default
            {
                get
                {
                    // Every read takes the lock, so only one instance is ever created even when
                    // threads race.
                    lock (locker)
                    {
                        if (_default == null)
                        {
                            _default = new TypeOnlyBinder();
                        }
                    }

                    return _default;
                }
            }

            /// <summary>
            /// When this binder is used for serialization, every type is written with the
            /// placeholder assembly "NA" and its full name, so reading depends only on the type
            /// name, just as BindToType does.
            /// </summary>
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = "NA";
                typeName = serializedType.FullName;
            }
        }
    }
}
