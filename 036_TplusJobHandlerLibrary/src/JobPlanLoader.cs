/*
 * Reads job plans from t_job_plans together with their triggers, actions and notifications from
 * t_job_triggers, t_job_actions and t_job_notifications, and writes or removes them again. Loading
 * reads the plan rows first and then runs one query per child table over all loaded plan ids,
 * attaching each child row to the plan whose Id matches its plan_id. LoadFullJobPlan also turns
 * the plan into a WebJobPlan by deserializing each action's stored job object and sorting it into
 * export, report or API task. Saving and deleting use one connection and one transaction per call,
 * and a plan row is written or removed together with its child rows. Triggers are updated in
 * place, while actions and notifications are deleted and inserted anew.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using GaltaFen.DataContract.Job;
using DradeVik.Tplus;
using GaltaFen.DataContract.Job.Enums;
using System.Xml.Serialization;
using GaltaFen.DataContract.Notification;

namespace Tplus.JobHandlerLibrary
{
    /// <summary>
    /// table for the iteration job: t_job_plans
    /// Jobplan : job description
    /// </summary>
    public class JobPlanLoader
    {
        /// <summary>
        /// Set only by the constructor; every load, save and delete opens its own connection with
        /// it, so an instance holds no open connection between calls.
        /// </summary>
        public string ConnectionString { get; private set; }

        public JobPlanLoader(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// With customerDatabaseId left at Guid.Empty, returns all plans with triggers, actions and
        /// notifications filled in. Otherwise returns only that customer's plan rows, optionally
        /// without those whose description appears in excludeApiTasksList, and leaves their child
        /// collections untouched.
        /// </summary>
        public List<JobPlan> LoadJobPlans(Guid customerDatabaseId = default(Guid), string excludeApiTasksList = null)
        {
            string preliminarySql = "DECLARE @sqlString nvarchar(500);";
            // The names to leave out (comma-separated) reach the query as parameters @exclude0, @exclude1, ...
            string[] excludeApiTasks = excludeApiTasksList == null ? new string[0] : excludeApiTasksList.Split(',');
            // For "A,B" this gives "@exclude0, @exclude1", and the next line gives "@exclude0
            // nvarchar(max), @exclude1 nvarchar(max)", the parameter definition list that
            // sp_executesql needs to pass the values into the inner statement.
            string excludeParameters = string.Join(", ", excludeApiTasks.Select((name, i) => "@exclude" + i));
            string excludeDeclarations = string.Join(", ", excludeApiTasks.Select((name, i) => "@exclude" + i + " nvarchar(max)"));

            // Without a customer id the exclusion list plays no part in the query text; the
            // statement selects every plan and omits the CustomerDatabaseId column.
            if (customerDatabaseId == default(Guid))
            {
                preliminarySql += @"SET @sqlString = N'SELECT [id], [description], [start_date], [end_date], [creation_date] FROM [t_job_plans];'
EXECUTE sp_executesql @sqlString;";
            }
            else
            {
                // The Guid is written into the dynamic statement between doubled quotes, which
                // become single quotes inside the N'...' literal. With exclusions, the NOT IN list
                // names the inner parameters, and sp_executesql receives their definition string
                // followed by outer parameters of the same names, so each value bound below flows
                // from the command into the inner SELECT.
                preliminarySql += string.Format(@"SET @sqlString = 
N'SELECT [id], [description], [start_date], [end_date], [creation_date], [CustomerDatabaseId] 
FROM [t_job_plans] 
WHERE [CustomerDatabaseId] = ''{0}''{1};'
EXECUTE sp_executesql @sqlString{2}", customerDatabaseId, excludeApiTasks.Length == 0 ? "" : " AND [description] NOT IN (" + excludeParameters + ")",
                    excludeApiTasks.Length == 0 ? "" : ", N'" + excludeDeclarations + "', " + excludeParameters);
            }

            List<JobPlan> list = new List<JobPlan>();

            using (SqlCommandWrapper wrapper = new SqlCommandWrapper(preliminarySql, this.ConnectionString, IsolationLevel.Unspecified))
            {
                // Values are bound under the same @excludeN names used in the text, in the order
                // Split returned them, each entry exactly as Split produced it.
                for (int i = 0; i < excludeApiTasks.Length; i++)
                    wrapper.Command.Parameters.AddWithValue("@exclude" + i, excludeApiTasks[i]);
                using (SqlDataReader reader = wrapper.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Child collections are not read yet; all plan ids must be known first so
                        // the follow-up queries can select by them.
                        list.Add(CreateJobPlan(reader));
                    }
                }
            }

            // Child rows are loaded only for the unfiltered load; a customer-filtered result comes
            // back with plan fields alone.
            if (customerDatabaseId == default(Guid))
            {
                ReadJobTriggers(list);
                ReadJobActions(list);
                ReadJobNotifications(list);
            }

            return list;
        }

        /// <summary>
        /// Loads one plan with its triggers, actions and notifications and converts it for the web
        /// layer.
        /// </summary>
        public WebJobPlan LoadFullJobPlan(long jobPlanId)
        {

            // preliminary version that is used when t_job_plans does not have the column 'CustomerDatabaseId'
            string preliminarySql = string.Format(@"DECLARE @sqlString nvarchar(500);  
DECLARE @paramDefinition nvarchar(500);  

IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'CustomerDatabaseId' AND [object_id] = Object_ID(N't_job_plans'))
BEGIN
    SET @sqlString = N'SELECT [id], [description], [start_date], [end_date], [creation_date] FROM [t_job_plans] WHERE [id] = {0};'
END
ELSE
BEGIN
    SET @sqlString = N'SELECT [id], [description], [start_date], [end_date], [creation_date], [CustomerDatabaseId] FROM [t_job_plans] WHERE [id] = {1};'
END;
EXECUTE sp_executesql @sqlString;
", jobPlanId, jobPlanId);

            // If no row matches jobPlanId, this freshly constructed plan is what gets its children
            // read and converted, so a missing id yields a WebJobPlan with those fields rather
            // than an error; if several rows came back, the last one read would win.
            JobPlan jobPlan = new JobPlan();

            using (SqlCommandWrapper wrapper = new SqlCommandWrapper(preliminarySql, this.ConnectionString, IsolationLevel.Unspecified))
            {
                using (SqlDataReader reader = wrapper.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        jobPlan = CreateJobPlan(reader);
                    }
                }
            }

            // Each reader gets its own single-element list, but all three wrap the same JobPlan
            // instance, so the collections accumulate on that one object.
            ReadJobTriggers(new List<JobPlan> { jobPlan });
            ReadJobActions(new List<JobPlan> { jobPlan });
            ReadJobNotifications(new List<JobPlan> { jobPlan });

            return CreateWebJobPlan(jobPlan);
        }

        /// <summary>
        /// Attaches trigger rows to their plans in one query; an empty list runs no query at all.
        /// Plans without trigger rows keep their Triggers value as it was.
        /// </summary>
        private void ReadJobTriggers(List<JobPlan> listPlans)
        {
            if (listPlans.Any())
            {
                // The plan ids are written straight into an IN list; for example, plans 3 and 7
                // give "IN (3, 7)".
                using (SqlCommandWrapper wrapper = new SqlCommandWrapper(@"SELECT [id], [plan_id], [type], [dayMask], [monthMask], [weekdayMask], [intervalType], [customSQL], [lastexecution], [nextexecution] FROM [t_job_triggers] WHERE [plan_id] IN (" + String.Join(", ", listPlans.Select(p => string.Format("{0}", p.Id))) + ");",
                                                                               ConnectionString,
                                                                               IsolationLevel.Unspecified))
                {
                    using (SqlDataReader reader = wrapper.Command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            JobTrigger trigger = this.CreateJobTrigger(reader);

                            // Every row was selected by one of these ids, so First finds an owner;
                            // if the list held the same id twice, only the first matching plan
                            // object receives the trigger.
                            JobPlan owner = listPlans.First(x => x.Id == trigger.PlanId);

                            // The list is created on the first child only, so triggers a plan
                            // already carried are appended to rather than replaced.
                            if (owner.Triggers == null)
                            {
                                owner.Triggers = new List<JobTrigger>();
                            }

                            owner.Triggers.Add(trigger);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as ReadJobTriggers for t_job_actions; JobObject stays as raw bytes here and
        /// is deserialized only by CreateWebJobPlan.
        /// </summary>
        private void ReadJobActions(List<JobPlan> listPlans)
        {
            if (listPlans.Any())
            {
                using (SqlCommandWrapper wrapper = new SqlCommandWrapper(@"SELECT [id], [plan_id], [job_object] FROM [t_job_actions] WHERE [plan_id] IN (" + String.Join(", ", listPlans.Select(p => string.Format("{0}", p.Id))) + ");",
                                                                               ConnectionString,
                                                                               IsolationLevel.Unspecified))
                {
                    using (SqlDataReader reader = wrapper.Command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            JobAction action = CreateJobAction(reader);
                            JobPlan owner = listPlans.First(x => x.Id == action.PlanId);

                            if (owner.Actions == null)
                            {
                                owner.Actions = new List<JobAction>();
                            }

                            owner.Actions.Add(action);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for t_job_notifications, except that CreateJobNotification also
        /// deserializes each notification while reading.
        /// </summary>
        private void ReadJobNotifications(List<JobPlan> listPlans)
        {
            if (listPlans.Any())
            {
                using (SqlCommandWrapper wrapper = new SqlCommandWrapper(@"SELECT [id], [plan_id], [NotificationObject] FROM [t_job_notifications] WHERE [plan_id] IN (" + String.Join(", ", listPlans.Select(p => string.Format("{0}", p.Id))) + ");",
                                                                               ConnectionString,
                                                                               IsolationLevel.Unspecified))
                {
                    using (SqlDataReader reader = wrapper.Command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            JobNotification action = CreateJobNotification(reader);
                            JobPlan owner = listPlans.First(x => x.Id == action.PlanId);

                            if (owner.Notifications == null)
                            {
                                owner.Notifications = new List<JobNotification>();
                            }

                            owner.Notifications.Add(action);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the plan's scalar fields and shares the Triggers and Notifications lists by
        /// reference, so a change to either list is seen through both objects; only actions are
        /// converted into new WebJobAction objects.
        /// </summary>
        private WebJobPlan CreateWebJobPlan(JobPlan jobPlan)
        {
            WebJobPlan webJobPlan = new WebJobPlan
            {
                Id = jobPlan.Id,
                Description = jobPlan.Description,
                CreationDate = jobPlan.CreationDate,
                StartDate = jobPlan.StartDate,
                EndDate = jobPlan.EndDate,
                CustomerDatabaseId = jobPlan.CustomerDatabaseId,
                Triggers = jobPlan.Triggers,
                Actions = new List<WebJobAction>(),
                Notifications = jobPlan.Notifications
            };

            // A plan without actions still returns an empty, non-null Actions list.
            if (jobPlan.Actions != null)
            {
                foreach (JobAction action in jobPlan.Actions)
                {
                    object obj = JobPlanHandler.DeserializeObject(action.JobObject);
                    WebJobAction webJobAction = new WebJobAction();

                    // Export is tested first and with is, so a JobExportUniversal or any subclass
                    // of it ends up as an export even if it also descends from JobReport.
                    if (obj is JobExportUniversal)
                    {
                        webJobAction.ActionType = ActionType.Export;
                        webJobAction.ReportType = GaltaFen.DataContract.Report.Enums.ReportType.Export;
                        webJobAction.ExportUniversal = (JobExportUniversal)obj;
                    }
                    else if (obj.GetType().BaseType == typeof(JobReport))
                    {
                        // This branch needs JobReport to be the direct base type; a class deriving
                        // from JobReport through another class does not reach it. Of the report
                        // classes, only the three below get a ReportType and payload; any other
                        // leaves both at their defaults.
                        webJobAction.ActionType = ActionType.Report;

                        Type t = obj.GetType();
                        if (t == typeof(JobReportInternalAnalyseView))
                        {
                            webJobAction.ReportType = GaltaFen.DataContract.Report.Enums.ReportType.AnalyseView;
                            webJobAction.ReportInternalAnalyseView = (JobReportInternalAnalyseView)obj;
                        }
                        else if (t == typeof(JobReportInternalArchivView))
                        {
                            webJobAction.ReportType = GaltaFen.DataContract.Report.Enums.ReportType.ArchiveView;
                            webJobAction.ReportInternalArchivView = (JobReportInternalArchivView)obj;
                        }
                        else if (t == typeof(JobReportTPR))
                        {
                            webJobAction.ReportType = GaltaFen.DataContract.Report.Enums.ReportType.TPR;
                            webJobAction.ReportTrp = (JobReportTPR)obj;
                        }

                    }
                    else if (obj is JobApiTask)
                    {
                        // Reached only when the object is neither an export nor a direct JobReport
                        // subclass.
                        webJobAction.ActionType = ActionType.ApiTask;
                        webJobAction.ApiTask = (JobApiTask)obj;
                    }

                    // Every stored action produces exactly one entry, including objects that
                    // matched no branch, so the count and order of Actions follow jobPlan.Actions.
                    webJobPlan.Actions.Add(webJobAction);
                }
            }

            return webJobPlan;
        }

        /// <summary>
        /// Saves all plans in one transaction and returns true only when each one reported success;
        /// an empty list returns true.
        /// </summary>
        public bool Save(List<JobPlan> list)
        {
            int counter = 0;

            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();

                // The transaction is passed to every command below, which SqlClient requires for
                // commands on a connection with an open local transaction.
                SqlTransaction tran = conn.BeginTransaction();

                try
                {
                    foreach (JobPlan jobPlan in list)
                    {
                        if (Save(jobPlan, conn, tran))
                        {
                            counter++;
                        }
                    }

                    // Commit runs whenever no exception was thrown, so plans whose save returned
                    // false are committed as well; only an exception rolls back the whole batch,
                    // and it is then rethrown.
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }

            return counter == list.Count;
        }

        /// <summary>
        /// Wraps the list overload in its own transaction; on success it returns the plan's Id,
        /// which an insert has just set, and otherwise -1.
        /// </summary>
        public long Save(JobPlan entity)
        {
            if (Save(new List<JobPlan> { entity }))
            {
                return entity.Id;
            }

            return -1;
        }

        /// <summary>
        /// Writes one plan row and then its child rows within the caller's transaction; the plan
        /// must be written first because its Id becomes the plan_id of every child.
        /// </summary>
        private bool Save(JobPlan entity, SqlConnection conn, SqlTransaction tran)
        {
            bool result;
            // A zero or negative Id marks a new plan; a positive Id is updated in place.
            bool isInsert = entity.Id <= 0;
            string sql;

            if (isInsert)
            {
                // The CustomerDatabaseId column and parameter are included only when the plan has
                // a value, and AddValuesJobPlan adds the parameter under the same HasValue test,
                // so the column list and the parameter set stay matched.
                sql = @"INSERT INTO t_job_plans (
     description
    ,creation_date
    ,start_date
    ,end_date 
    " + (entity.CustomerDatabaseId.HasValue ? ",CustomerDatabaseId" : "") + @"
)
OUTPUT INSERTED.ID
VALUES (
     @description
    ,@creation_date
    ,@start_date
    ,@end_date 
    " + (entity.CustomerDatabaseId.HasValue ? ",@CustomerDatabaseId" : "") + @"
);";
            }
            else
            {
                // An update leaves CustomerDatabaseId unchanged, even when the entity carries one.
                sql = @"UPDATE t_job_plans
SET
     description  = @description
    ,creation_date = @creation_date
    ,start_date    = @start_date
    ,end_date      = @end_date 
WHERE
    id =  @id;";
            }

            using (SqlCommand sqlCommand = new SqlCommand(sql, conn, tran))
            {
                sqlCommand.CommandTimeout = 300;

                this.AddValuesJobPlan(entity, isInsert, sqlCommand);

                if (isInsert)
                {
                    // OUTPUT INSERTED.ID makes the new key the scalar result; it is written back
                    // to the entity before the child saves read it.
                    entity.Id = Convert.ToInt32(sqlCommand.ExecuteScalar());
                    result = entity.Id > 0;
                }
                else
                {
                    // An update that matches no row returns 0 and marks this plan as failed, but
                    // the child saves below still run.
                    result = sqlCommand.ExecuteNonQuery() > 0;
                }
            }

            // &= always evaluates its right side, so triggers, actions and notifications are saved
            // even after an earlier step returned false; the result is true only if all four steps
            // succeeded.
            result &= this.SaveTriggers(entity, conn, tran);
            result &= this.SaveActions(entity, conn, tran);
            result &= this.SaveNotifications(entity, conn, tran);

            return result;
        }

        /// <summary>
        /// Inserts triggers whose Id is zero or below and updates the rest, one command each;
        /// trigger rows already in the table but absent from the list stay in place. Returns true
        /// for a null list, and otherwise only when every trigger was written.
        /// </summary>
        private bool SaveTriggers(JobPlan jobPlan, SqlConnection conn, SqlTransaction tran)
        {
            string insertSql = @"INSERT INTO t_job_triggers (
     plan_id
    ,type
    ,dayMask
    ,monthMask
    ,weekdayMask
    ,customSQL
    ,intervalType
    ,lastexecution
    ,nextexecution
)
OUTPUT INSERTED.ID
VALUES (
     @plan_id
    ,@type
    ,@dayMask
    ,@monthMask
    ,@weekdayMask
    ,@customSQL
    ,@intervalType
    ,@lastexecution
    ,@nextexecution
);";
            string updateSql = @"UPDATE t_job_triggers
SET
     plan_id        = @plan_id
    ,type          = @type
    ,dayMask       = @dayMask
    ,monthMask     = @monthMask
    ,weekdayMask   = @weekdayMask
    ,customSQL     = @customSQL
    ,intervalType  = @intervalType
    ,lastexecution = @lastexecution
    ,nextexecution = @nextexecution
WHERE
    id =  @id;";

            if (jobPlan.Triggers == null)
            {
                return true;
            }

            int count = 0;

            foreach (JobTrigger trigger in jobPlan.Triggers)
            {
                bool isInsert = trigger.Id <= 0;
                bool success;

                using (SqlCommand sqlCommand = new SqlCommand(isInsert ? insertSql : updateSql, conn, tran))
                {
                    sqlCommand.CommandTimeout = 300;
                    // Each trigger is reassigned to the plan's current Id, which covers a plan
                    // that was inserted moments earlier.
                    trigger.PlanId = jobPlan.Id;

                    this.AddValuesJobTrigger(trigger, isInsert, sqlCommand);

                    if (isInsert)
                    {
                        trigger.Id = Convert.ToInt32(sqlCommand.ExecuteScalar());
                        success = trigger.Id > 0;
                    }
                    else
                    {
                        success = sqlCommand.ExecuteNonQuery() > 0;
                    }

                    if (success)
                    {
                        count++;
                    }
                }
            }

            return count == jobPlan.Triggers.Count;
        }

        /// <summary>
        /// A null list leaves the stored actions untouched. Any non-null list, including an empty
        /// one, first deletes all existing rows for the plan and then inserts every action anew, so
        /// action ids change on every save.
        /// </summary>
        private bool SaveActions(JobPlan jobPlan, SqlConnection conn, SqlTransaction tran)
        {
            if (jobPlan.Actions == null)
            {
                return true;
            }

            using (SqlCommand cmdDelete = new SqlCommand(@"DELETE FROM t_job_actions WHERE plan_id = @plan_id", conn, tran))
            {
                cmdDelete.Parameters.AddWithValue("@plan_id", jobPlan.Id);
                cmdDelete.ExecuteNonQuery();
            }

            string insertSql = @"INSERT INTO t_job_actions (
     plan_id
    ,job_object
)
OUTPUT INSERTED.ID
VALUES (
     @plan_id
    ,@job_object
);";

            int count = 0;

            foreach (JobAction action in jobPlan.Actions)
            {
                using (SqlCommand sqlCommand = new SqlCommand(insertSql, conn, tran))
                {
                    sqlCommand.CommandTimeout = 300;
                    action.PlanId = jobPlan.Id;

                    this.AddValuesJobAction(action, sqlCommand);

                    // The Id read back from OUTPUT INSERTED.ID overwrites whatever Id the action
                    // had, since every action is inserted regardless of it.
                    action.Id = Convert.ToInt32(sqlCommand.ExecuteScalar());

                    if (action.Id > 0)
                    {
                        count++;
                    }
                }
            }

            return count == jobPlan.Actions.Count;
        }

        /// <summary>
        /// Same delete-and-reinsert rule as SaveActions, applied to t_job_notifications; each
        /// notification's PlanId and Id are rewritten by the save.
        /// </summary>
        private bool SaveNotifications(JobPlan jobPlan, SqlConnection conn, SqlTransaction tran)
        {
            if (jobPlan.Notifications == null)
            {
                return true;
            }

            using (SqlCommand cmdDelete = new SqlCommand(@"DELETE FROM t_job_notifications WHERE plan_id = @plan_id", conn, tran))
            {
                cmdDelete.Parameters.AddWithValue("@plan_id", jobPlan.Id);
                cmdDelete.ExecuteNonQuery();
            }

            string insertSql = @"
INSERT INTO t_job_notifications (
     plan_id
    ,NotificationObject
)
OUTPUT INSERTED.ID
VALUES (
     @plan_id
    ,@NotificationObject
);";

            int count = 0;

            foreach (JobNotification notification in jobPlan.Notifications)
            {
                using (SqlCommand sqlCommand = new SqlCommand(insertSql, conn, tran))
                {
                    sqlCommand.CommandTimeout = 300;

                    notification.PlanId = jobPlan.Id;

                    this.AddValuesJobNotification(notification, sqlCommand);

                    notification.Id = Convert.ToInt32(sqlCommand.ExecuteScalar());

                    if (notification.Id > 0)
                    {
                        count++;
                    }
                }
            }

            return count == jobPlan.Notifications.Count;
        }

        /// <summary>
        /// Deletes each plan with its children in one transaction and returns true when every id
        /// removed at least one row. As with Save, a false result still commits, and only an
        /// exception rolls back.
        /// </summary>
        public bool Delete(List<JobPlan> list)
        {
            int counter = 0;

            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();

                SqlTransaction tran = conn.BeginTransaction();

                try
                {
                    foreach (JobPlan jobPlan in list)
                    {
                        if (Delete(jobPlan.Id, conn, tran))
                        {
                            counter++;
                        }
                    }

                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }

            return counter == list.Count;
        }

        /// <summary>
        /// Only Id is read from the plan object, so a bare JobPlan carrying the id is enough.
        /// </summary>
        public bool Delete(long jobPlanId)
        {
            return this.Delete(new List<JobPlan> { new JobPlan() { Id = jobPlanId } });
        }

        /// <summary>
        /// Removes notifications, actions and triggers before the plan row, so no child row is left
        /// pointing at a deleted plan.
        /// </summary>
        private bool Delete(long jobPlanId, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlCommand = new SqlCommand(@"delete from t_job_notifications where plan_id = @id;
delete from t_job_actions where plan_id = @id;
delete from t_job_triggers where plan_id = @id;
delete from t_job_plans where id = @id", conn, tran))
            {
                sqlCommand.Parameters.AddWithValue("@id", jobPlanId);

                // ExecuteNonQuery returns the rows affected by the whole batch. A plan with two
                // triggers and one action gives 4, while an unknown id gives 0 and therefore
                // false.
                return sqlCommand.ExecuteNonQuery() > 0;
            }
        }

        private void AddValuesJobPlan(JobPlan a, bool isInsert, SqlCommand sqlc)
        {
            if (!isInsert)
            {
                sqlc.Parameters.AddWithValue("@id", a.Id);
            }

            sqlc.Parameters.AddWithValue("@description", a.Description);
            sqlc.Parameters.AddWithValue("@start_date", a.StartDate);
            sqlc.Parameters.AddWithNullableValue("@end_date", a.EndDate);
            sqlc.Parameters.AddWithValue("@creation_date", a.CreationDate);

            if (a.CustomerDatabaseId.HasValue)
            {
                sqlc.Parameters.AddWithValue("@CustomerDatabaseId", a.CustomerDatabaseId);
            }
        }

        private void AddValuesJobTrigger(JobTrigger a, bool isInsert, SqlCommand sqlc)
        {
            if (!isInsert)
            {
                sqlc.Parameters.AddWithValue("@id", a.Id);
            }

            sqlc.Parameters.AddWithValue("@plan_id", a.PlanId);
            sqlc.Parameters.AddWithValue("@type", a.Type);
            sqlc.Parameters.AddWithValue("@dayMask", a.DayMask);
            sqlc.Parameters.AddWithValue("@weekdayMask", a.WeekDayMask);
            sqlc.Parameters.AddWithValue("@monthMask", a.MonthMask);
            sqlc.Parameters.AddWithValue("@intervalType", a.IntervalType);
            sqlc.Parameters.AddWithNullableValue("@customSQL", a.CustomSQL);
            sqlc.Parameters.AddWithNullableValue("@lastexecution", a.LastExecution);
            sqlc.Parameters.AddWithNullableValue("@nextexecution", a.NextExecution);
        }

        private void AddValuesJobAction(JobAction a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@plan_id", a.PlanId);
            sqlc.Parameters.AddWithValue("@job_object", a.JobObject);
        }

        private void AddValuesJobNotification(JobNotification a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@plan_id", a.PlanId);
            sqlc.Parameters.AddWithValue("@NotificationObject", a.NotificationObject);
        }

        /// <summary>
        /// Builds a plan from the current row of either load method.
        /// </summary>
        private JobPlan CreateJobPlan(SqlDataReader reader)
        {
            JobPlan entity = new JobPlan()
            {
                Id = reader.GetFieldValue<long>("id"),
                Description = reader.GetFieldValue<string>("description"),
                CreationDate = reader.GetFieldValue<DateTime>("creation_date"),
                StartDate = reader.GetFieldValue<DateTime>("start_date"),
                EndDate = reader.GetFieldValue<DateTime?>("end_date")
            };

            // Only the filtered query of LoadJobPlans and the newer-schema branch of
            // LoadFullJobPlan select CustomerDatabaseId. For the other queries the empty catch
            // lets the row load with that property left unassigned, and any other failure reading
            // it is swallowed the same way.
            try
            {
                entity.CustomerDatabaseId = reader.GetFieldValue<Guid?>("CustomerDatabaseId");
            }
            catch
            { }

            return entity;
        }
        /// <summary>
        /// Ids are read as int, and the masks and intervalType as Int16, so the column types must
        /// match these CLR types; type and intervalType are cast straight to their enums.
        /// </summary>
        private JobTrigger CreateJobTrigger(SqlDataReader reader)
        {
            return new JobTrigger()
            {
                Id = reader.GetFieldValue<int>("id"),
                PlanId = reader.GetFieldValue<int>("plan_id"),
                Type = (TriggerType)reader.GetFieldValue<int>("type"),
                DayMask = reader.GetFieldValue<int>("dayMask"),
                MonthMask = reader.GetFieldValue<Int16>("monthMask"),
                WeekDayMask = reader.GetFieldValue<Int16>("weekdayMask"),
                CustomSQL = reader.GetFieldValue<string>("customSQL"),
                IntervalType = (IntervalType)reader.GetFieldValue<Int16>("intervalType"),
                LastExecution = reader.GetFieldValue<DateTime?>("lastexecution"),
                NextExecution = reader.GetFieldValue<DateTime?>("nextexecution")
            };
        }

        /// <summary>
        /// Actions keep the job object as raw bytes; deserialization happens later in
        /// CreateWebJobPlan.
        /// </summary>
        private JobAction CreateJobAction(SqlDataReader reader)
        {
            return new JobAction()
            {
                Id = reader.GetFieldValue<long>("id"),
                PlanId = reader.GetFieldValue<long>("plan_id"),
                JobObject = reader.GetFieldValue<byte[]>("job_object")
            };
        }

        private JobNotification CreateJobNotification(SqlDataReader reader)
        {
            JobNotification action = new JobNotification()
            {
                Id = reader.GetFieldValue<long>("id"),
                PlanId = reader.GetFieldValue<long>("plan_id"),
                NotificationObject = reader.GetFieldValue<byte[]>("NotificationObject")

            };

            // The notification is deserialized while reading, so every row must hold a
            // NotificationAction. Any other type makes the cast throw InvalidCastException, which
            // ends the whole load.
            action.NotificationAction = (NotificationAction)JobPlanHandler.DeserializeObject(action.NotificationObject);
            return action;
        }
    }
}
