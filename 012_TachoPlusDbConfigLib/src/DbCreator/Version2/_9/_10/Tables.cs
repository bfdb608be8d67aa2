/*
 * Builds the base schema on an already open SqlConnection through one SqlCommand that every step
 * shares, each step pointing it at its own SQL. First every batch in sqlScripts runs in array
 * order. Each batch tests sys.objects, and for two tables also sys.indexes, before it creates
 * anything, so existing objects are kept unchanged and a repeated call only adds what is missing.
 * A single probe for t_infri_sets then decides whether the database counts as new. The loader and
 * adapter steps follow in a fixed order, and the steps that rebuild their tables run only when
 * that probe found nothing. A SqlException stops the sequence where it occurs, and the steps
 * already done stay done, since Create itself opens no transaction.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    /// <summary>
    /// Creates tables in the database.
    /// Only tables, no data.
    /// </summary>
    internal class Tables
    {
        /// <summary>
        /// Creates tables in the database.
        /// </summary>
        internal static void Create(SqlConnection sqlConnection)
        {
            // All steps share this one command, which is disposed when Create returns or throws;
            // disposing it leaves the caller's connection open. The connection must already be
            // open, because ExecuteNonQuery and ExecuteScalar throw InvalidOperationException on a
            // closed one. No Transaction is set on the command, so if the caller has begun a
            // SqlTransaction on this connection, the first execute throws rather than running
            // outside it. CommandTimeout stays at the SqlCommand default of 30 seconds for the
            // scripts and the probe, and it is handed on to the loader steps with that value.
            using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
            {
                // The scripts declare no foreign keys and reference no other table, so their order
                // among themselves does not change the result; what matters is that all of them
                // run before the probe and the loader steps. Identity columns start at their
                // seeds: the IDENTITY(100,1) tables hand out 100, 101, 102; t_props, t_prop_values
                // and t_timezones start at 0; t_supplement_base_types uses IDENTITY(1000,10),
                // giving 1000, 1010, 1020. A column of type timestamp is a rowversion that SQL
                // Server sets itself on each insert and update, so inserts must leave it out.
                foreach (string sqlScript in sqlScripts)
                {
                    // Each element is sent as one batch. SqlCommand does not understand the GO
                    // separator of the SQL tools, so a script that creates a table and then an
                    // index, as for t_driver_supplement and t_vu_day_activities, keeps both
                    // statements in one string. CREATE TABLE sits behind IF NOT EXISTS on
                    // sys.objects with type 'U', so an existing user table of that name is kept
                    // exactly as it is, and any columns it lacks are not added here. The index
                    // statements are guarded separately through sys.indexes, outside BEGIN END, so
                    // a rerun that finds the table but not its index creates just the index.
                    sqlCommand.CommandText = sqlScript;
                    // The row count returned here is not used; for these DDL batches it is -1. A
                    // failing batch throws SqlException out of Create, so the later scripts, the
                    // probe and all loader steps do not run. Because every batch is guarded,
                    // calling Create again resumes by skipping the tables already made. Most keys
                    // use IGNORE_DUP_KEY = OFF, where a duplicate insert fails. The t_events_base
                    // primary key and the unique pk_vu_day_activities index use ON, so a duplicate
                    // row there is dropped with a warning and the rest of the insert goes on.
                    sqlCommand.ExecuteNonQuery();
                }
                // The loaders' own table steps for what the scripts above lack (the upgrader starts at 3.1.1 and alters
                // several of these tables), a table's creation before the steps that alter it, by their version names.
                // Stored infringements: sets, weeks, delivered stamps, the store (with the columns of 13_5, Update5 to 7)
                // and s_infri_recalculate_from; Update1/2 give the keys IGNORE_DUP_KEY, Update4 the delivered table by driver.
                // Update1 to 4, the categories' 2_15_22 and the task sync table rebuild what they find, so they run only
                // on a database without these tables yet: a second run keeps its data.
                sqlCommand.CommandText = "SELECT OBJECT_ID(N't_infri_sets')";
                // ExecuteScalar returns the first column of the first row. OBJECT_ID yields SQL
                // NULL when no object of that name exists, and ADO.NET returns that as the
                // DBNull.Value singleton, so this reference comparison works. For example, on an
                // empty database the probe reads NULL and newDatabase is true; on a second call it
                // reads the table's object id, a boxed int, and newDatabase is false. The probe
                // must come before CreateTables, which makes the stored infringement tables; after
                // it, the probe would always find t_infri_sets and skip every rebuild step. With
                // no type argument, any object named t_infri_sets counts as present.
                bool newDatabase = sqlCommand.ExecuteScalar() == DBNull.Value;
                // This step runs on every call, whether the database is new or not, unlike the
                // numbered Update steps it precedes. It receives the same command, so it runs on
                // the caller's connection with the same timeout, and no transaction is set here.
                DradeVik.Tplus.Factories.InfringementBaseLoader.CreateTables(sqlCommand);
                // This one flag covers every guarded step in Create, here and further down, yet it
                // looks only at t_infri_sets. A database that has that table but lacks the
                // category or task sync table still gets false, so those guarded steps are skipped
                // there too. Suppose an earlier call failed after t_infri_sets was made but before
                // this point: the next call finds the table and skips Update1, 2 and 4 as well.
                if (newDatabase)
                {
                    // Update1, 2 and 4 run in ascending order of their names and only directly
                    // after CreateTables on a schema that had no t_infri_sets before this call.
                    DradeVik.Tplus.Factories.InfringementBaseLoader.CreateTablesUpdate1(sqlCommand);
                    DradeVik.Tplus.Factories.InfringementBaseLoader.CreateTablesUpdate2(sqlCommand);
                    DradeVik.Tplus.Factories.InfringementBaseLoader.CreateTablesUpdate4(sqlCommand);
                }
                // Task categories (021) and the drivers' qualification modules and licence categories.
                DradeVik.Tplus.Factories.ScheduleCategoryLoader.CreateTable(sqlCommand);
                // The colour step is not under the flag, so an existing category table passes
                // through it on every call. It sits between CreateTable and the guarded 2_15_22
                // step, which keeps 2_15_16 ahead of 2_15_22.
                DradeVik.Tplus.Factories.ScheduleCategoryLoader.UpdateTableAddColor_2_15_16(sqlCommand);
                // Of the category steps, only this one is guarded. The flag still describes
                // t_infri_sets as it was found before CreateTables, not the category table: a
                // database that had t_infri_sets but got its category table only from CreateTable
                // just now skips this step.
                if (newDatabase)
                    DradeVik.Tplus.Factories.ScheduleCategoryLoader.UpdateTable_2_15_22(sqlCommand);
                // This qualification step and the four after it carry 2_15_22 in their names and
                // run together, ahead of the 2_15_24 change and the 2_15_45 update. None of them
                // is under the flag, so they are called on every run.
                DradeVik.Tplus.Factories.ProfessionalDriverQualificationLoader.UpdateTable_2_15_22(sqlCommand);
                DradeVik.Tplus.Factories.DriverProfessionalDriverQualificationsLoader.CreateTable_2_15_22(sqlCommand);
                DradeVik.Tplus.Factories.DriverProfessionalDriverQualificationsHeaderLoader.CreateTable(sqlCommand);
                DradeVik.Tplus.Factories.LicencecardDriverCategoryLoader.CreateTable_2_15_22(sqlCommand);
                DradeVik.Tplus.Factories.DriverLicencecardDriverCategoriesLoader.CreateTable_2_15_22(sqlCommand);
                // This step follows the CreateTable_2_15_22 call of the same loader, keeping
                // version 2_15_24 after 2_15_22 as the order of the whole group requires.
                DradeVik.Tplus.Factories.DriverLicencecardDriverCategoriesLoader.TableChange_2_15_24(sqlCommand);
                // The highest version of the group runs last: the qualification loader's 2_15_45
                // step comes after its own 2_15_22 step at the head of this group and after every
                // licence category step.
                DradeVik.Tplus.Factories.ProfessionalDriverQualificationLoader.UpdateTable_2_15_45(sqlCommand);
                // distance and s_distance of the day activities.
                DradeVik.Tplus.Server.ClientAdapter.DBUpdate_2_17_05(sqlCommand);
                // The vehicle identification number of the event sources, the task sync settings (the event details'
                // tables come after Constraints' uk_event_ix_event, which their foreign keys reference).
                DradeVik.Tplus.Factories.EventSourcesIdentificationsLoader.TableUpdate(sqlCommand);
                // Like the categories' 2_15_22 step, this one is guarded by the infringement probe
                // rather than by a check of its own table. So it is skipped wherever t_infri_sets
                // existed before this call, whether or not the task sync table is there.
                if (newDatabase)
                    DradeVik.Tplus.Factories.TasksParamsForSyncLoader.CreateTable(sqlCommand);
                // Shifts (with from_date/to_date of the activity details), shift corrections and rests.
                DradeVik.Tplus.Data.DriverDayShiftItemLoader.CreateTable(sqlCommand);
                // The three shift-related steps run unconditionally on every call, in this order:
                // items, then corrections, then rests.
                DradeVik.Tplus.Data.DriverDayShiftCorrectionLoader.CreateTable(sqlCommand);
                DradeVik.Tplus.Data.DriverRestTimeLoader.CreateTable(sqlCommand);
                // The system task categories, whose rows TasksSync takes its reminders' category from: after 2_15_22 (which
                // sets every row to a user category), and after the table steps, as it leaves its @name parameter on the command.
                DradeVik.Tplus.Factories.ScheduleCategoryLoader.CreateSystemCategories(sqlCommand, DradeVik.Tplus.CompilationFlags.IsObrebex);
                // The e-mail templates (023's SendEmailControl), as the upgrader's step 4.0.90 creates them.
                DradeVik.Tplus.Factories.EmailTemplateLoader.CreateTable(sqlCommand);
            }
        }

        /// <summary>
        /// SQL scripts to create tables in database.
        /// </summary>
#pragma warning disable CA1861
        private static readonly string[] sqlScripts = {
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_actuators]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_actuators](
	            [ix_actuator] [bigint] NOT NULL,
	            [atype] [smallint] NULL,
             CONSTRAINT [pk_t_actuators] PRIMARY KEY CLUSTERED 
            (
	            [ix_actuator] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_actuators_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_actuators_count](
	            [ix_actuator] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_actuators_ids]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_actuators_ids](
	            [actuator] [bigint] NOT NULL,
	            [ix_identification] [varchar](30) NOT NULL,
	            [id_name] [nvarchar](max) NULL,
	            [validfrom] [datetime] NOT NULL,
	            [validuntil] [datetime] NOT NULL,
	            [barredsince] [datetime] NULL,
	            [comment] [nvarchar](max) NULL,
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [refcount] [int] NOT NULL DEFAULT(0),
	            [disccount] [int] NOT NULL DEFAULT(0),
	            [lastCollectionDateTime] [datetime] NULL,
             CONSTRAINT [pk_actuators_ids] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_attestations]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_attestations](
	            [ix_attestation] [bigint] IDENTITY(1,1) NOT NULL,
	            [ix_driver] [bigint] NOT NULL,
	            [date_attest] [datetime] NOT NULL,
	            [date_from] [datetime] NOT NULL,
	            [date_to] [datetime] NOT NULL,
	            [type_attest] [int] NOT NULL,
	            [text_15a] [nvarchar](max) NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [ix_attestation] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_company_cards]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_company_cards](
	            [ix_identification] [varchar](30) NOT NULL,
	            [is_activ] [bit] NOT NULL,
	            [number] [varchar](30) NOT NULL,
	            [label] [nvarchar](70) NOT NULL,
	            [name] [varchar](35) NOT NULL,
	            [groupid] [bigint] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [ix_identification] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_db_version]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_db_version](
	            [current_ver] [varchar](25) NOT NULL DEFAULT ('0.0.0.0'),
	            [compatible_ver] [varchar](25) NOT NULL DEFAULT ('0.0.0.0'),
	            [updated] [datetime] NOT NULL DEFAULT (getdate()),
	            [stamp] [timestamp] NOT NULL,
	            [locked] [int] NOT NULL DEFAULT ((0))
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_day_activities]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_day_activities](
	            [driverid] [bigint] NOT NULL,
	            [day_date] [datetime] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [to_stamp] [binary](8) NOT NULL,
	            [target] [int] NOT NULL,
	            [drive] [int] NOT NULL,
	            [work] [int] NOT NULL,
	            [standby] [int] NOT NULL,

				drive_external int NOT NULL DEFAULT(0), 
				work_external int NOT NULL DEFAULT(0), 
				standby_external int NOT NULL DEFAULT(0), 
				short_pause_external int NOT NULL DEFAULT(0), 
				
	            [vacation] [int] NOT NULL,
	            [other] [int] NOT NULL,
	            [other_law] [int] NOT NULL,
	            [short_pause] [int] NOT NULL,
	            [report_0] [float] NOT NULL,
	            [report_1] [float] NOT NULL,
	            [report_2] [float] NOT NULL,
	            [report_3] [float] NOT NULL,
	            [report_4] [float] NOT NULL,
	            [s_target] [int] NOT NULL,
	            [s_drive] [int] NOT NULL,
	            [s_work] [int] NOT NULL,
	            [s_short_pause] [int] NOT NULL,
	            [s_standby] [int] NOT NULL,
				s_drive_external [int] NULL DEFAULT(0),
				s_work_external [int] NULL DEFAULT(0),
				s_standby_external [int] NULL DEFAULT(0),
				s_short_pause_external [int] NULL DEFAULT(0),
	            [s_other] [int] NOT NULL,
	            [s_other_law] [int] NOT NULL,
	            [s_report_0] [float] NOT NULL,
	            [s_report_1] [float] NOT NULL,
	            [s_report_2] [float] NOT NULL,
	            [s_report_3] [float] NOT NULL,
	            [s_report_4] [float] NOT NULL,
	            [saldo] [int] NOT NULL,
	            [saldo_standby] [int] NOT NULL,
	            [saldo_vacation] [int] NOT NULL,
	            [saldo_law] [int] NOT NULL,
	            [saldo_standby_law] [int] NOT NULL,
	            [allow_week_law] [int] NOT NULL,
	            [allow_standby_week_law] [int] NOT NULL,
	            [flag_info] [int] NOT NULL,
	            [timapending] [tinyint] NOT NULL,
	            [timawork] [int] NOT NULL,
	            [timashortwork] [int] NOT NULL,
	            [timaroule] [int] NOT NULL,
	            [s_timawork] [int] NOT NULL,
	            [s_timashortwork] [int] NOT NULL,
	            [s_timaroule] [int] NOT NULL,
	            [timarouleweek] [int] NOT NULL,
	            [s_timarouleweek] [int] NOT NULL,
	            [rule_ctr_type] [smallint] NOT NULL,
	            [rule_ctr_0] [int] NOT NULL,
	            [rule_ctr_1] [int] NOT NULL,
	            [rule_ctr_2] [int] NOT NULL,
	            [rule_ctr_3] [int] NOT NULL,
	            [rule_ctr_4] [int] NOT NULL,
	            [rule_ctr_5] [int] NOT NULL,
	            [s_rule_ctr_0] [int] NOT NULL,
	            [s_rule_ctr_1] [int] NOT NULL,
	            [s_rule_ctr_2] [int] NOT NULL,
	            [s_rule_ctr_3] [int] NOT NULL,
	            [s_rule_ctr_4] [int] NOT NULL,
	            [s_rule_ctr_5] [int] NOT NULL,
             CONSTRAINT [pk_t_driver_day_activities] PRIMARY KEY CLUSTERED 
            (
	            [driverid] ASC,
	            [day_date] ASC,
	            [timezone] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_day_activities_init]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_day_activities_init](
	            [init_type] [tinyint] NOT NULL,
	            [store_date] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
	            [driverid] [bigint] NOT NULL,
	            [day_date] [datetime] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [to_stamp] [binary](8) NOT NULL,
	            [target] [int] NOT NULL,
	            [s_target] [int] NULL,
	            [s_drive] [int] NULL,
	            [s_work] [int] NULL,
	            [s_short_pause] [int] NULL,
	            [s_standby] [int] NULL,

				s_drive_external [int] NULL DEFAULT(0),
				s_work_external [int] NULL DEFAULT(0),
				s_standby_external [int] NULL DEFAULT(0),
				s_short_pause_external [int] NULL DEFAULT(0),

	            [s_other] [int] NULL,
	            [s_other_law] [int] NULL,
	            [s_report_0] [float] NULL,
	            [s_report_1] [float] NULL,
	            [s_report_2] [float] NULL,
	            [s_report_3] [float] NULL,
	            [s_report_4] [float] NULL,
	            [s_timawork] [int] NULL,
	            [s_timashortwork] [int] NULL,
	            [s_timaroule] [int] NULL,
	            [timarouleweek] [int] NOT NULL,
	            [s_timarouleweek] [int] NOT NULL,
	            [s_rule_ctr_0] [int] NOT NULL,
	            [s_rule_ctr_1] [int] NOT NULL,
	            [s_rule_ctr_2] [int] NOT NULL,
	            [s_rule_ctr_3] [int] NOT NULL,
	            [s_rule_ctr_4] [int] NOT NULL,
	            [s_rule_ctr_5] [int] NOT NULL,
	            [timapending] [tinyint] NOT NULL,
	            [flag_info] [int] NOT NULL,
	            [saldo] [int] NULL,
	            [saldo_law] [int] NULL,
	            [saldo_standby] [int] NOT NULL,
	            [saldo_standby_law] [int] NOT NULL,
	            [saldo_vacation] [int] NOT NULL,
	            [allow_week_law] [int] NOT NULL,
	            [allow_standby_week_law] [int] NOT NULL,
	            [comment] [nvarchar](500) NULL,
             CONSTRAINT [pk_t_driver_day_activities_init] PRIMARY KEY CLUSTERED 
            (
	            [driverid] ASC,
	            [day_date] ASC,
	            [timezone] ASC,
	            [init_type] ASC,
	            [store_date] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_day_activity_details]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_day_activity_details](
	            [id_driver] [bigint] NOT NULL,
	            [day_date] [datetime] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [id_event] [bigint] NOT NULL,
	            [id_event_end] [bigint] NOT NULL,
	            [mt_from] [int] NOT NULL,
	            [mt_duration] [int] NOT NULL,
	            [flag_activity] [int] NOT NULL,
				eventsource_id  INT NULL
             CONSTRAINT [pk_driver_day_activity_details] PRIMARY KEY CLUSTERED 
            (
	            [id_driver] ASC,
	            [day_date] ASC,
	            [timezone] ASC,
	            [mt_from] ASC,
	            [flag_activity] ASC,
	            [id_event] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_day_activity_status]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_day_activity_status](
	            [id_driver] [bigint] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [locked] [int] NOT NULL,
	            [progress] [nvarchar](120) NOT NULL,
	            [updated] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
	            [to_stamp] [binary](8) NOT NULL,
             CONSTRAINT [pk_driver_day_activity_status] PRIMARY KEY CLUSTERED 
            (
	            [id_driver] ASC,
	            [timezone] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_day_messages]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_day_messages](
	            [id_driver] [bigint] NOT NULL,
	            [day_date] [datetime] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [id_timaroule] [bigint] NOT NULL,
	            [mt_from] [int] NOT NULL,
	            [mt_to] [int] NOT NULL,
	            [mt_value1] [int] NOT NULL,
	            [mt_value2] [int] NOT NULL,
	            [ack] [datetime] NULL,
             CONSTRAINT [pk_t_driver_day_messages] PRIMARY KEY CLUSTERED 
            (
	            [id_driver] ASC,
	            [day_date] ASC,
	            [timezone] ASC,
	            [id_timaroule] ASC,
	            [mt_from] ASC,
	            [mt_to] ASC,
	            [mt_value1] ASC,
	            [mt_value2] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_group]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_group](
	            [ix_driver_group] [bigint] NOT NULL,
	            [access] [smallint] NULL,
	            [driverid] [bigint] NULL,
	            [groupid] [bigint] NULL,
             CONSTRAINT [pk_t_driver_group] PRIMARY KEY CLUSTERED 
            (
	            [ix_driver_group] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_group_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_group_count](
	            [ix_driver_group] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_notes]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_notes](
	            [id] [int] IDENTITY(100,1) NOT NULL,
	            [driverid] [bigint] NOT NULL,
	            [ntype] [smallint] NOT NULL,
	            [startdate] [datetime] NOT NULL,
	            [enddate] [datetime] NOT NULL,
	            [text] [nvarchar](max) NOT NULL,
	            [userid] [bigint] NOT NULL,
	            [creation_date] [datetime] NOT NULL,
	            [change_date] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_speeds]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_speeds](
	            [id] [int] NOT NULL,
	            [speed] [tinyint] NOT NULL,
	            [seconds] [int] NOT NULL,
             CONSTRAINT [pk_driver_speeds] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC,
	            [speed] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_speeds_loaded]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_speeds_loaded](
	            [id] [int] IDENTITY(100,1) NOT NULL,
	            [actuator] [bigint] NOT NULL,
	            [from_date] [datetime] NOT NULL,
	            [to_date] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_driver_speeds_loaded] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_supplement]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_supplement](
	            [ix_driver] [bigint] NULL,
	            [type] [smallint] NULL,
	            [mode] [smallint] NULL,
	            [code] [int] NULL,
	            [date_d] [datetime] NULL,
	            [value] [nvarchar](20) NULL,
	            [remarks] [nvarchar](50) NULL,
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [basetypeid] [int] NOT NULL,
	            [stamp] [timestamp] NOT NULL
            ) ON [PRIMARY]
            END
            /****** Object:  Index [ix_t_driver_supplement_activity_update]    Script Date: 01.03.2016 13:11:20 ******/
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driver_supplement]') AND name = N'ix_t_driver_supplement_activity_update')
            CREATE CLUSTERED INDEX [ix_t_driver_supplement_activity_update] ON [t_driver_supplement]
            (
	            [ix_driver] ASC,
	            [stamp] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driver_week_activities]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driver_week_activities](
	            [driverid] [bigint] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [wk1970] [int] NOT NULL,
	            [wk1970_swiss] [int] NOT NULL,
	            [to_stamp] [binary](8) NOT NULL,
	            [days] [int] NOT NULL,
	            [days_swiss] [int] NOT NULL,
	            [skip_wdays] [int] NOT NULL,
	            [skip_wdays_swiss] [int] NOT NULL,
	            [mindate] [datetime] NOT NULL,
	            [mindate_swiss] [datetime] NOT NULL,
	            [maxdate] [datetime] NOT NULL,
	            [last_data] [datetime] NOT NULL,
	            [target] [int] NOT NULL,
	            [drive] [int] NOT NULL,
	            [work] [int] NOT NULL,
	            [timawork] [int] NOT NULL,
	            [timaroule] [int] NOT NULL,
	            [standby] [int] NOT NULL,
	            [other] [int] NOT NULL,
	            [other_law] [int] NOT NULL,
	            [vacation] [int] NOT NULL,
	            [short_pause] [int] NOT NULL,
	            [absence_law] [int] NOT NULL,
	            [law_eu_cut] [int] NOT NULL,
	            [law_shortpause_eu_cut] [int] NOT NULL,
	            [law_swiss_cut] [int] NOT NULL,
	            [law_tima_eu_cut] [int] NOT NULL,
	            [law_tima_shortpause_eu_cut] [int] NOT NULL,
	            [law_tima_swiss_cut] [int] NOT NULL,
             CONSTRAINT [pk_driver_week_activity] PRIMARY KEY CLUSTERED 
            (
	            [driverid] ASC,
	            [timezone] ASC,
	            [wk1970] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_drivers]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_drivers](
	            [ix_driver] [bigint] NOT NULL,
	            [id_card] [varchar](30) NULL,
	            [name_card] [nvarchar](max) NULL,
	            [fname] [nvarchar](max) NULL,
	            [surname] [nvarchar](max) NULL,
	            [date_b] [datetime] NULL,
	            [tariffmodel] [int] NULL,
	            [id_timamodel] [bigint] NULL,
	            [lang] [bigint] NULL,
	            [law] [bigint] NULL,
	            [prop0] [bigint] NULL,
	            [prop1] [bigint] NULL,
	            [prop2] [bigint] NULL,
	            [prop3] [bigint] NULL,
	            [prop4] [bigint] NULL,
	            [id_personal] [nvarchar](max) NULL,
	            [date_start] [datetime] NULL,
	            [date_end] [datetime] NULL,
	            [groupid] [bigint] NULL,
	            [phone] [nvarchar](max) NULL,
	            [mobile] [nvarchar](max) NULL,
	            [email] [nvarchar](max) NULL,
	            [address1] [nvarchar](max) NULL,
	            [countrycode] [nvarchar](max) NULL,
	            [postalcode] [nvarchar](max) NULL,
	            [locality] [nvarchar](max) NULL,
	            [comment] [nvarchar](max) NULL,
	            [is_activ] [bit] NULL,
	            [selfDriver] [bit] NULL,
	            [start_calculation] [datetime] NULL,
	            [target_time] [float] NULL,
	            [saldo_intern] [float] NULL,
	            [saldo_law] [float] NULL,
	            [saldo_vacation] [float] NULL,
	            [drvlicnr] [nvarchar](max) NULL,
	            [drvlicissuer] [nvarchar](max) NULL,
	            [drvlicexpiry] [datetime] NULL,
	            [stamp] [timestamp] NOT NULL,
	            [milog_base_salary_cent] [int] NOT NULL,
	            [milog_min_salary_cent] [int] NOT NULL,
	            [milog_flags] [int] NOT NULL,
             CONSTRAINT [pk_t_drivers] PRIMARY KEY CLUSTERED 
            (
	            [ix_driver] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driving_licenses_checks]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driving_licenses_checks](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [ix_driver] [bigint] NOT NULL,
	            [date_creation] [datetime] NOT NULL,
	            [RFID] [varbinary](50) NULL,
	            [type] [int] NOT NULL,
	            [remarks] [nvarchar](50) NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_t_driving_licenses_checks] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_driving_licenses_RFID]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_driving_licenses_RFID](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [ix_driver] [bigint] NOT NULL,
	            [check_interval] [int] NULL,
	            [RFID] [varbinary](50) NOT NULL,
	            [date_creation] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
	            [tima_badge] [varchar](30) NULL,
	            [tima_active] [tinyint] NOT NULL,
             CONSTRAINT [pk_t_driving_licenses_RFID] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_event_comments]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_event_comments](
	            [event_id] [bigint] NOT NULL,
	            [comment] [nvarchar](max) NULL,
             CONSTRAINT [pk_event_comments] PRIMARY KEY CLUSTERED 
            (
	            [event_id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_event_values]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_event_values](
	            [event_id] [bigint] NOT NULL,
	            [value] [nvarchar](max) NULL,
             CONSTRAINT [pk_event_values] PRIMARY KEY CLUSTERED 
            (
	            [event_id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_events_base]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_events_base](
	            [ix_event] [bigint] NOT NULL,
	            [actuator_id] [int] NOT NULL,
	            [edatetime] [datetime] NOT NULL,
	            [eventsource_id] [int] NOT NULL,
	            [etype] [smallint] NOT NULL,
	            [esubtype] [smallint] NOT NULL,
	            [validstate] [smallint] NOT NULL,
	            [reference] [bigint] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_event] PRIMARY KEY CLUSTERED 
            (
	            [actuator_id] ASC,
	            [edatetime] ASC,
	            [eventsource_id] ASC,
	            [etype] ASC,
	            [esubtype] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_events_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_events_count](
	            [ix_event] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_evntsources]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_evntsources](
	            [ix_eventsource] [bigint] NOT NULL,
	            [etype] [smallint] NULL,
	            [ename] [nvarchar](max) NULL,
             CONSTRAINT [pk_t_evntsources] PRIMARY KEY CLUSTERED 
            (
	            [ix_eventsource] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_evntsources_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_evntsources_count](
	            [ix_eventsource] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_evntsources_ids]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_evntsources_ids](
	            [eventsource] [bigint] NOT NULL,
	            [ix_identification] [varchar](30) NOT NULL,
	            [hasref] [int] NULL,
	            [validfrom] [datetime] NOT NULL,
	            [validuntil] [datetime] NOT NULL,
	            [comment] [nvarchar](max) NULL,
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [lastCollectionDateTime] [datetime] NULL,
             CONSTRAINT [pk_evntsources_ids] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_groups]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_groups](
	            [ix_group] [bigint] NOT NULL,
	            [parent] [bigint] NULL,
	            [name] [nvarchar](max) NULL,
	            [tariffmodel] [int] NULL,
	            [id_timamodel] [bigint] NULL,
	            [lang] [bigint] NULL,
	            [law] [bigint] NULL,
	            [prop0] [bigint] NULL,
	            [prop1] [bigint] NULL,
	            [prop2] [bigint] NULL,
	            [prop3] [bigint] NULL,
	            [prop4] [bigint] NULL,
	            [stamp] [timestamp] NOT NULL,
	            [milog_base_salary_cent] [int] NOT NULL DEFAULT ((-1)),
	            [milog_min_salary_cent] [int] NOT NULL DEFAULT ((-1)),
	            [milog_flags] [int] NOT NULL DEFAULT ((0)),
             CONSTRAINT [pk_t_groups] PRIMARY KEY CLUSTERED 
            (
	            [ix_group] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_groups_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_groups_count](
	            [ix_group] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_infringement_report]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_infringement_report](
	            [id] [bigint] IDENTITY(1,1) NOT NULL,
	            [reporttypeid] [int] NOT NULL,
	            [identification] [nvarchar](1000) NOT NULL,
	            [ix_user] [bigint] NOT NULL,
	            [langs_code] [char](3) NOT NULL,
	            [casenumber] [nvarchar](200) NOT NULL,
	            [description] [nvarchar](1000) NULL,
	            [datecreated] [datetime] NOT NULL,
	            [ix_usercreated] [bigint] NOT NULL,
	            [datemodified] [datetime] NOT NULL,
	            [ix_usermodified] [bigint] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_infringement_report_detail]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_infringement_report_detail](
	            [infringementreportid] [bigint] NOT NULL,
	            [line] [int] NOT NULL,
	            [number] [int] NOT NULL,
	            [parentnumber] [int] NULL,
	            [treenodename] [nvarchar](100) NULL,
	            [controlname] [nvarchar](200) NOT NULL,
	            [infriGroupNum] [int] NULL,
	            [excludetext] [bit] NOT NULL CONSTRAINT [DF_t_infringement_report_detail_excludetext]  DEFAULT ((0)),
	            [valuetext] [nvarchar](4000) NULL,
	            [valuetextoptional1] [nvarchar](4000) NULL,
	            [valuetextoptional2] [nvarchar](4000) NULL,
	            [picture] [varbinary](max) NULL,
	            [picturePosition] [nvarchar](100) NULL,
             CONSTRAINT [PK_t_report_police_detail] PRIMARY KEY CLUSTERED 
            (
	            [infringementreportid] ASC,
	            [line] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_infringement_report_type]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_infringement_report_type](
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [name] [nvarchar](80) NOT NULL,
	            [description] [nvarchar](1000) NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_infringement_variables]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_infringement_variables](
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [type] [smallint] NOT NULL,
	            [name] [nvarchar](500) NOT NULL,
	            [description] [nvarchar](4000) NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_job_actions]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_job_actions](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [plan_id] [bigint] NOT NULL,
	            [job_object] [varbinary](max) NOT NULL,
	            [timestamp] [timestamp] NOT NULL,
             CONSTRAINT [PK_t_job_actions] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_job_plans]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_job_plans](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [description] [nvarchar](100) NOT NULL,
	            [creation_date] [datetime] NOT NULL,
	            [timestamp] [timestamp] NOT NULL,
	            [start_date] [datetime] NOT NULL,
	            [end_date] [datetime] NULL,
             CONSTRAINT [PK_t_job_schedules] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_job_triggers]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_job_triggers](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [plan_id] [bigint] NOT NULL,
	            [type] [int] NOT NULL,
	            [dayMask] [int] NULL,
	            [monthMask] [smallint] NULL,
	            [weekdayMask] [smallint] NULL,
	            [customSQL] [nvarchar](max) NULL,
	            [timestamp] [timestamp] NOT NULL,
	            [intervalType] [smallint] NULL,
	            [lastexecution] [datetime] NULL,
	            [nextexecution] [datetime] NULL,
             CONSTRAINT [PK_t_job_triggers] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_jobs]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_jobs](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [creation_date] [datetime] NOT NULL,
	            [timestamp] [timestamp] NOT NULL,
	            [job_object] [varbinary](max) NOT NULL,
	            [comment] [nvarchar](100) NULL,
	            [count_retries] [int] NOT NULL,
	            [type] [int] NOT NULL,
             CONSTRAINT [PK_t_jobs] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_jobs_split]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_jobs_split](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [job_id] [bigint] NOT NULL,
	            [creation_date] [datetime] NOT NULL,
	            [timestamp] [timestamp] NOT NULL,
	            [job_object] [varbinary](max) NOT NULL,
	            [comment] [nvarchar](100) NULL,
	            [count_retries] [int] NOT NULL,
	            [type] [int] NOT NULL,
	            [locked] [bit] NULL,
	            [locked_date] [datetime] NULL,
             CONSTRAINT [PK_t_jobs_split] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_langs]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_langs](
	            [code3] [char](3) NOT NULL,
	            [id] [int] NOT NULL,
	            [label] [nvarchar](50) NOT NULL DEFAULT ('unknown'),
            PRIMARY KEY CLUSTERED 
            (
	            [code3] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_license_monitor]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_license_monitor](
	            [id] [bigint] IDENTITY(1,1) NOT NULL,
	            [start] [datetime] NOT NULL,
	            [host] [nvarchar](125) NOT NULL,
	            [license_type] [int] NOT NULL,
	            [license_number] [int] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_log]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_log](
	            [id] [bigint] IDENTITY(1,1) NOT NULL,
	            [date_log] [datetime] NOT NULL,
	            [usderid] [bigint] NOT NULL,
	            [driverid] [bigint] NOT NULL,
	            [vehicleid] [bigint] NOT NULL,
	            [host] [nvarchar](125) NOT NULL,
	            [win_user] [nvarchar](125) NOT NULL,
	            [enum_type] [smallint] NOT NULL,
	            [subtype] [int] NOT NULL,
	            [date_from] [datetime] NULL,
	            [date_to] [datetime] NULL,
	            [date_ack] [datetime] NULL,
	            [usderid_ack] [bigint] NOT NULL,
	            [host_ack] [nvarchar](125) NOT NULL,
	            [win_user_ack] [nvarchar](125) NOT NULL,
	            [number] [int] NOT NULL,
	            [comment] [nvarchar](3000) NOT NULL,
	            [to_stamp] [binary](8) NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_prop_values]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_prop_values](
	            [ix_prop_value] [bigint] IDENTITY(0,1) NOT NULL,
	            [prop] [bigint] NULL,
	            [name] [nvarchar](50) NULL DEFAULT ('?'),
            PRIMARY KEY CLUSTERED 
            (
	            [ix_prop_value] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_props]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_props](
	            [ix_prop] [bigint] IDENTITY(0,1) NOT NULL,
	            [name] [nvarchar](50) NULL DEFAULT ('?'),
            PRIMARY KEY CLUSTERED 
            (
	            [ix_prop] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_references]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_references](
	            [ix_reference] [bigint] NOT NULL,
	            [reftype] [smallint] NULL,
	            [firstdtime] [datetime] NULL,
	            [lastdtime] [datetime] NULL,
	            [collection_dtime] [datetime] NULL,
	            [validation_dtime] [datetime] NULL,
	            [validation_state] [smallint] NULL,
	            [parse_state] [smallint] NULL,
	            [data] [varbinary](max) NULL,
	            [org] [bigint] NULL,
	            [source_id] [varchar](30) NULL,
	            [initial_group] [bigint] NULL,
	            [techdata] [varbinary](200) NULL,
	            [parse_version] [smallint] NOT NULL,
                generation tinyint  CONSTRAINT [dc_t_references_generation]  DEFAULT (1),
             CONSTRAINT [pk_t_references] PRIMARY KEY CLUSTERED 
            (
	            [ix_reference] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]

            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_references_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_references_count](
	            [ix_reference] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_reportcolumns]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_reportcolumns](
	            [id] [int] NOT NULL,
	            [label] [nvarchar](20) NOT NULL DEFAULT ('-'),
	            [addition_balance] [bit] NOT NULL DEFAULT ((0)),
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_settings]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_settings](
	            [ix_user] [bigint] NOT NULL,
	            [section] [nvarchar](100) NOT NULL,
	            [name] [nvarchar](200) NOT NULL,
	            [stype] [int] NOT NULL,
	            [value] [nvarchar](4000) NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_settings] PRIMARY KEY CLUSTERED 
            (
	            [ix_user] ASC,
	            [section] ASC,
	            [name] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_supplement_base_types]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_supplement_base_types](
	            [id] [int] IDENTITY(1000,10) NOT NULL,
	            [stpTyp] [int] NOT NULL,
	            [stpPosition] [int] NOT NULL DEFAULT ((64000)),
	            [stpColor] [int] NOT NULL DEFAULT ((0)),
	            [stpAcountFlag] [int] NOT NULL DEFAULT ((1)),
	            [stpLawFlag] [int] NOT NULL DEFAULT ((0)),
	            [stpAttest] [int] NOT NULL DEFAULT ((0)),
	            [stpValue] [float] NOT NULL DEFAULT ((0.0)),
	            [stpShort] [nvarchar](3) NOT NULL DEFAULT ('-'),
	            [stpLText] [nvarchar](20) NOT NULL DEFAULT ('-'),
	            [stpExplanation] [nvarchar](100) NOT NULL DEFAULT ('-'),
	            [stpdefaultvalue] [float] NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_supplement_texts]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_supplement_texts](
	            [baseid] [int] NOT NULL,
	            [lang] [char](3) NOT NULL,
	            [stpShort] [nvarchar](3) NOT NULL CONSTRAINT [dc_supplement_texts_stpShort]  DEFAULT ('-'),
	            [stpLText] [nvarchar](20) NOT NULL CONSTRAINT [dc_supplement_texts_stpLText]  DEFAULT ('-'),
	            [stpExplanation] [nvarchar](100) NOT NULL CONSTRAINT [dc_supplement_texts_stpExplanation]  DEFAULT ('-'),
             CONSTRAINT [pk_t_supplement_text] PRIMARY KEY CLUSTERED 
            (
	            [baseid] ASC,
	            [lang] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_supplement_types_old]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_supplement_types_old](
	            [stpTyp] [int] NULL,
	            [stpPosition] [int] NULL,
	            [stpLangCode] [nvarchar](3) NULL,
	            [stpCode] [int] NULL,
	            [stpShort] [nvarchar](3) NULL,
	            [stpLText] [nvarchar](20) NULL,
	            [stpExplanation] [nvarchar](100) NULL,
	            [stpColor] [int] NULL,
	            [stpAcountFlag] [int] NULL,
	            [stpLawFlag] [int] NULL,
	            [stpValue] [float] NULL DEFAULT ((0.0)),
	            [stpAttest] [int] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariff_history]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariff_history](
	            [tariffmodelid] [int] NOT NULL DEFAULT ((-1)),
	            [tariffid] [int] NOT NULL DEFAULT ((-1)),
	            [tariffperiodid] [int] NOT NULL DEFAULT ((-1)),
	            [affectedfrom] [datetime] NOT NULL DEFAULT ('19700101'),
	            [updated] [datetime] NOT NULL DEFAULT (getdate()),
	            [stamp] [timestamp] NOT NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariff_supplements]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariff_supplements](
	            [tariffid] [int] NOT NULL DEFAULT ((0)),
	            [supplid] [int] NOT NULL DEFAULT ((0)),
             CONSTRAINT [pk_t_tariff_supplements] PRIMARY KEY CLUSTERED 
            (
	            [tariffid] ASC,
	            [supplid] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariff_tariffperiods]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariff_tariffperiods](
	            [tariffid] [int] NOT NULL,
	            [tariffperiodid] [int] NOT NULL,
             CONSTRAINT [pk_t_tariff_tariffperiods] PRIMARY KEY CLUSTERED 
            (
	            [tariffid] ASC,
	            [tariffperiodid] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariffmodel_tariffs]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariffmodel_tariffs](
	            [tariffmodelid] [int] NOT NULL DEFAULT ((0)),
	            [tariffid] [int] NOT NULL DEFAULT ((0)),
	            [validfrom] [datetime] NOT NULL DEFAULT ('19700101'),
             CONSTRAINT [pk_t_tariffmodel_tariffs] PRIMARY KEY CLUSTERED 
            (
	            [tariffmodelid] ASC,
	            [validfrom] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariffmodels]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariffmodels](
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [label] [nvarchar](20) NOT NULL DEFAULT ('-'),
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariffperiods]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariffperiods](
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [reportcolumnid] [int] NOT NULL,
	            [label] [nvarchar](30) NOT NULL,
	            [weekdays] [tinyint] NOT NULL,
	            [activity] [tinyint] NOT NULL,
	            [from_minute] [smallint] NOT NULL,
	            [to_minute] [smallint] NOT NULL,
	            [factor] [float] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tariffs]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tariffs](
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [label] [nvarchar](30) NOT NULL DEFAULT ('-'),
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tima_history]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tima_history](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [id_timamodel] [int] NOT NULL,
	            [id_timaweek] [int] NOT NULL DEFAULT ((-1)),
	            [id_timaday] [int] NOT NULL DEFAULT ((-1)),
	            [id_timaroule] [int] NOT NULL DEFAULT ((-1)),
	            [affectedfrom] [datetime] NOT NULL DEFAULT ('19700101'),
	            [updated] [datetime] NOT NULL DEFAULT (getdate()),
	            [stamp] [timestamp] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timadayexceptions]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timadayexceptions](
	            [id_driver] [bigint] NOT NULL,
	            [day] [datetime] NOT NULL,
	            [enum_type] [smallint] NOT NULL,
	            [id_timaday] [bigint] NOT NULL,
	            [updated] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_t_timadayexceptions] PRIMARY KEY CLUSTERED 
            (
	            [id_driver] ASC,
	            [day] ASC,
	            [enum_type] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timadays]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timadays](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [label] [nvarchar](30) NOT NULL DEFAULT ('-'),
	            [enum_type] [smallint] NOT NULL DEFAULT ((0)),
	            [mt_worktarget] [int] NOT NULL DEFAULT ((480)),
	            [firstused] [datetime] NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timamodels]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timamodels](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [label] [nvarchar](30) NOT NULL DEFAULT ('undefined'),
	            [id_driverassigned] [bigint] NOT NULL DEFAULT ((0)),
	            [id_groupassigned] [bigint] NOT NULL DEFAULT ((-1)),
	            [id_terminaldisplay] [bigint] NOT NULL DEFAULT ((1)),
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timarouleexceptions]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timarouleexceptions](
	            [id_driver] [bigint] NOT NULL,
	            [day] [datetime] NOT NULL,
	            [id_timaroule] [bigint] NOT NULL,
	            [flag_actiondisable] [int] NOT NULL,
	            [updated] [datetime] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_t_timarouleexceptions] PRIMARY KEY CLUSTERED 
            (
	            [id_driver] ASC,
	            [day] ASC,
	            [id_timaroule] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timaroules]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timaroules](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [id_timaday] [bigint] NOT NULL DEFAULT ((0)),
	            [label] [nvarchar](30) NOT NULL DEFAULT ('undefined'),
	            [mt_from] [int] NOT NULL DEFAULT ((0)),
	            [mt_to] [int] NOT NULL DEFAULT ((1440)),
	            [mt_limit] [int] NOT NULL DEFAULT ((0)),
	            [enum_type] [smallint] NOT NULL DEFAULT ((0)),
	            [flag_action] [int] NOT NULL DEFAULT ((0)),
	            [actionmultiplier] [float] NOT NULL DEFAULT ((1)),
	            [message] [nvarchar](120) NULL,
	            [idcounter] [int] NOT NULL DEFAULT ((0)),
	            [countermultiplier] [float] NOT NULL DEFAULT ((0)),
	            [firstused] [datetime] NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timaschedules]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timaschedules](
	            [id_timamodel] [bigint] NOT NULL DEFAULT ((1)),
	            [validfrom] [datetime] NOT NULL DEFAULT ('21000101'),
	            [label] [nvarchar](30) NOT NULL DEFAULT ('undefined'),
	            [id_timaweek] [bigint] NOT NULL DEFAULT ((0)),
	            [worktargetmultiplier] [smallint] NOT NULL DEFAULT ((1000)),
	            [enum_timaoverlaphandling] [smallint] NOT NULL DEFAULT ((0)),
	            [flag_minworkactiondisable] [smallint] NOT NULL DEFAULT ((0)),
	            [flag_minpauseactiondisable] [smallint] NOT NULL DEFAULT ((0)),
	            [flag_mindayworkactiondisable] [smallint] NOT NULL DEFAULT ((0)),
	            [flag_maxdayworkactiondisable] [smallint] NOT NULL DEFAULT ((0)),
             CONSTRAINT [pk_t_timaschedules] PRIMARY KEY CLUSTERED 
            (
	            [id_timamodel] ASC,
	            [validfrom] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timaterminalcomm]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timaterminalcomm](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [job_time] [int] NULL,
	            [calc] [bit] NULL,
	            [message] [bit] NULL,
	            [poll] [bit] NULL,
	            [senddate] [bit] NULL,
	            [online_from] [int] NOT NULL,
	            [online_to] [int] NOT NULL,
	            [online_intervall] [int] NOT NULL,
             CONSTRAINT [pk__t_terminalcomm_id] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timaterminaldisplay]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timaterminaldisplay](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [name] [nvarchar](50) NOT NULL,
	            [message] [nvarchar](max) NOT NULL,
	            [type_terminal] [int] NOT NULL DEFAULT ((0)),
             CONSTRAINT [pk_t_timaterminaldisplay] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timaterminals]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timaterminals](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [ix_identification_evntsource_id] [nvarchar](30) NOT NULL,
	            [name] [nvarchar](50) NOT NULL,
	            [name_short] [nvarchar](10) NULL,
	            [type_terminal] [int] NOT NULL,
	            [ip_adr] [varchar](15) NULL,
	            [ip_port] [int] NULL,
	            [term_spec_values] [binary](50) NULL,
	            [term_nr] [int] NULL,
             CONSTRAINT [pk_t_timaterminals] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timaweeks]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timaweeks](
	            [id] [bigint] IDENTITY(100,1) NOT NULL,
	            [label] [nvarchar](30) NOT NULL DEFAULT ('undefined'),
	            [id_timaday] [bigint] NOT NULL DEFAULT ((0)),
	            [id_timaday_mo] [bigint] NOT NULL DEFAULT ((1)),
	            [id_timaday_tu] [bigint] NOT NULL DEFAULT ((1)),
	            [id_timaday_we] [bigint] NOT NULL DEFAULT ((1)),
	            [id_timaday_th] [bigint] NOT NULL DEFAULT ((1)),
	            [id_timaday_fr] [bigint] NOT NULL DEFAULT ((1)),
	            [id_timaday_sa] [bigint] NOT NULL DEFAULT ((2)),
	            [id_timaday_su] [bigint] NOT NULL DEFAULT ((2)),
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_timezones]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_timezones](
	            [ix_timezone] [int] IDENTITY(0,1) NOT NULL,
	            [id] [nvarchar](80) NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [ix_timezone] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tmp_minrecalc]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tmp_minrecalc](
	            [id_driver] [bigint] NOT NULL,
	            [timezone] [int] NOT NULL,
	            [minrecalculate] [datetime] NULL,
             CONSTRAINT [pk_tmp_minrecalc] PRIMARY KEY CLUSTERED 
            (
	            [id_driver] ASC,
	            [timezone] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_tzinfo]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_tzinfo](
	            [timezone] [int] NOT NULL,
	            [tzstart] [datetime] NOT NULL,
	            [utcstart] [datetime] NOT NULL,
	            [shift] [int] NOT NULL,
	            [tzend] [datetime] NOT NULL,
	            [utcend] [datetime] NOT NULL,
	            [nextshift] [int] NOT NULL,
             CONSTRAINT [pk_t_tzinfo] PRIMARY KEY CLUSTERED 
            (
	            [timezone] ASC,
	            [utcstart] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_user_group]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_user_group](
	            [ix_user_group] [bigint] NOT NULL,
	            [userid] [bigint] NULL,
	            [groupid] [bigint] NULL,
             CONSTRAINT [pk_t_user_group] PRIMARY KEY CLUSTERED 
            (
	            [ix_user_group] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_user_group_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_user_group_count](
	            [ix_user_group] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_users]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_users](
	            [ix_user] [bigint] NOT NULL,
	            [ulogin] [nvarchar](80) NULL,
	            [name] [nvarchar](80) NULL,
	            [upwd] [nvarchar](max) NULL,
	            [role] [bigint] NULL,
	            [is_activ] [bit] NULL,
	            [new_group] [bigint] NULL,
	            [new_group_mode] [smallint] NULL,
	            [lastin] [datetime] NULL,
	            [email] [nvarchar](max) NULL,
	            [lastPasswordChange] [datetime] NULL,
             CONSTRAINT [pk_t_users] PRIMARY KEY CLUSTERED 
            (
	            [ix_user] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_users_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_users_count](
	            [ix_user] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vehicle_group]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vehicle_group](
	            [ix_vehicle_group] [bigint] NOT NULL,
	            [access] [smallint] NULL,
	            [vehicleid] [bigint] NULL,
	            [groupid] [bigint] NULL,
             CONSTRAINT [pk_t_vehicle_group] PRIMARY KEY CLUSTERED 
            (
	            [ix_vehicle_group] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vehicle_group_count]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vehicle_group_count](
	            [ix_vehicle_group] [bigint] NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vehicle_supp_types]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vehicle_supp_types](
	            [id] [bigint] IDENTITY(1,1) NOT NULL,
	            [description] [nvarchar](250) NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vehicle_supplement]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vehicle_supplement](
	            [id] [bigint] IDENTITY(1,1) NOT NULL,
	            [ix_driver] [bigint] NULL,
	            [ix_vehicle] [bigint] NOT NULL,
	            [ix_suppltype] [bigint] NOT NULL,
	            [date] [datetime] NOT NULL,
	            [value] [decimal](9, 3) NOT NULL,
	            [odo] [int] NULL,
	            [comment] [nvarchar](max) NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vehicles]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vehicles](
	            [ix_vehicle] [bigint] NOT NULL,
	            [id_chassi] [varchar](30) NULL,
	            [id_fleetnr] [varchar](30) NULL,
	            [id_plate] [varchar](30) NULL,
	            [label] [nvarchar](max) NULL,
	            [odometer] [float] NULL,
	            [groupid] [bigint] NULL,
	            [group_name] [nvarchar](max) NULL,
	            [tachograph_type] [smallint] NULL,
	            [vehicle_type] [smallint] NULL,
	            [is_activ] [bit] NULL,
	            [t_model] [nvarchar](max) NULL,
	            [t_superstructure] [nvarchar](max) NULL,
	            [t_startup] [nvarchar](max) NULL,
	            [t_startupkm] [nvarchar](max) NULL,
	            [firstuse] [datetime] NULL,
	            [lastuse] [datetime] NULL,
	            [comment] [nvarchar](max) NULL,
	            [date_start] [datetime] NULL,
	            [date_end] [datetime] NULL,
	            [tariffmodel] [int] NULL,
	            [lang] [bigint] NULL,
	            [law] [bigint] NULL,
	            [prop0] [bigint] NULL,
	            [prop1] [bigint] NULL,
	            [prop2] [bigint] NULL,
	            [prop3] [bigint] NULL,
	            [prop4] [bigint] NULL,
	            [milog_base_salary_cent] [int] NOT NULL,
	            [milog_min_salary_cent] [int] NOT NULL,
	            [milog_flags] [int] NOT NULL,
             CONSTRAINT [pk_t_vehicles] PRIMARY KEY CLUSTERED 
            (
	            [ix_vehicle] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_versions]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_versions](
	            [tbl_name] [varchar](80) NOT NULL,
	            [tbl_version] [varchar](80) NULL,
             CONSTRAINT [pk_t_versions] PRIMARY KEY CLUSTERED 
            (
	            [tbl_name] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vu_day_activities]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vu_day_activities](
	            [eventsourceid] [varchar](30) NOT NULL,
	            [day_date] [datetime] NOT NULL,
	            [reference] [bigint] NOT NULL,
	            [detail_id] [int] NULL,
	            [odo_start] [int] NULL,
	            [odo_end] [int] NULL,
	            [mt_drive] [int] NULL,
	            [mt_work] [int] NULL,
	            [mt_standby] [int] NULL,
	            [enum_lock] [tinyint] NOT NULL
            ) ON [PRIMARY]
            END
            /****** Object:  Index [pk_vu_day_activities]    Script Date: 01.03.2016 13:11:20 ******/
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_vu_day_activities]') AND name = N'pk_vu_day_activities')
            CREATE UNIQUE CLUSTERED INDEX [pk_vu_day_activities] ON [t_vu_day_activities]
            (
	            [eventsourceid] ASC,
	            [day_date] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_vu_day_activity_details]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_vu_day_activity_details](
	            [id] [int] IDENTITY(100,1) NOT NULL,
	            [eventsourceid] [varchar](30) NOT NULL,
	            [esubtype] [smallint] NOT NULL,
	            [startdate] [datetime] NOT NULL,
	            [enddate] [datetime] NOT NULL,
	            [reference] [bigint] NOT NULL,
	            [edata] [varbinary](200) NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        // The group tree that 013's trigger r_group_insert_delete fills from v_base_tree_loader and its views (v_base_tree,
        // v_groups_tree, v_drivers_tree ...) and 033's group queries read; 013's steps 3.3.7, 3.5.13, 3.5.45 and 4.0.86
        // add its country, last-changed and terminal display columns.
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_base_tree]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_base_tree](
	            [ix_group] [bigint] NOT NULL,
	            [parent] [bigint] NULL,
	            [name] [nvarchar](max) NULL,
	            [tariffmodel] [int] NULL,
	            [id_timamodel] [bigint] NULL,
	            [lang] [bigint] NULL,
	            [law] [bigint] NULL,
	            [prop0] [bigint] NULL,
	            [prop1] [bigint] NULL,
	            [prop2] [bigint] NULL,
	            [prop3] [bigint] NULL,
	            [prop4] [bigint] NULL,
	            [milog_base_salary_cent] [int] NULL,
	            [milog_min_salary_cent] [int] NULL,
	            [milog_flags] [int] NULL,
	            [stamp] [binary](8) NULL,
	            [inh_tariff_stamp] [binary](8) NULL,
	            [inh_tima_stamp] [binary](8) NULL,
	            [inh_tariffmodel] [int] NULL,
	            [inh_id_timamodel] [bigint] NULL,
	            [inh_milog_base_salary_cent] [int] NULL,
	            [inh_milog_min_salary_cent] [int] NULL,
	            [inh_milog_flags] [int] NULL,
	            [inh_lang] [bigint] NULL,
	            [inh_law] [bigint] NULL,
	            [inh_prop0] [bigint] NULL,
	            [inh_prop1] [bigint] NULL,
	            [inh_prop2] [bigint] NULL,
	            [inh_prop3] [bigint] NULL,
	            [inh_prop4] [bigint] NULL,
	            [fullpath] [nvarchar](500) NULL,
	            [parentlist] [varchar](500) NULL,
             CONSTRAINT [pk_t_base_tree] PRIMARY KEY CLUSTERED 
            (
	            [ix_group] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        // A vehicle's missing days (033's VehicleDaySummaryLoader reads them, VehicleItemSet's delete removes them).
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_data_missing]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_data_missing](
	            [eventsourceid_id] [int] NOT NULL,
	            [day] [datetime] NOT NULL,
             CONSTRAINT [pk_t_data_missing] PRIMARY KEY CLUSTERED 
            (
	            [eventsourceid_id] ASC,
	            [day] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        // The drivers' pending recalculations: 013's trigger r_actuators_ids_moved writes them, v_drivers_tree, 042's
        // DriverSaldo and EventLoaderServer read them, 012's maintenance and 033's driver delete remove them.
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_drivers_to_update]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_drivers_to_update](
	            [ix_driver] [bigint] NOT NULL,
	            [id_actuators_ids] [int] NULL,
	            [affectedfrom] [datetime] NULL,
	            [flag_reason] [int] NOT NULL,
	            [updated] [datetime] NOT NULL DEFAULT (getdate()),
	            [stamp] [timestamp] NOT NULL
            ) ON [PRIMARY]
            END
        ",
        // The groups' tariff (1) and time model (2) change stamps that 013's v_base_tree_loader reads, one per reason.
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_groups_to_update]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_groups_to_update](
	            [ix_group] [bigint] NOT NULL,
	            [flag_reason] [int] NOT NULL,
	            [stamp] [timestamp] NOT NULL,
             CONSTRAINT [pk_t_groups_to_update] PRIMARY KEY CLUSTERED 
            (
	            [ix_group] ASC,
	            [flag_reason] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        // The stored job results (033's JobResultSet and MasterDataDetails); 013's steps 3.1.27 to 4.0.15 add the other columns.
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_job_results]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_job_results](
	            [id] [uniqueidentifier] NOT NULL,
	            [creation_date] [datetime] NOT NULL,
	            [comment] [varchar](max) NOT NULL,
	            [result_object] [varbinary](max) NULL,
	            [reportid] [int] NOT NULL,
             CONSTRAINT [pk_t_job_results] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        // The organisation links of drivers and vehicles (t_org_evntsources below); 014's DBReorganisation (the settings'
        // delete buttons) only empties them.
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_org_actuators]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_org_actuators](
	            [actuator] [bigint] NOT NULL
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_org_evntsources]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_org_evntsources](
	            [eventsource] [bigint] NOT NULL
            ) ON [PRIMARY]
            END
        ",
        // The scheduler's tasks and their driver and vehicle links (033's ScheduleItemLoader); is_system is added by
        // the upgrader's step 3.3.10.
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_schedule_item]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_schedule_item](
	            [Id] [int] IDENTITY(1,1) NOT NULL,
	            [Title] [nvarchar](max) NULL,
	            [Description] [nvarchar](max) NULL,
	            [Type] [int] NOT NULL,
	            [Category] [int] NULL,
	            [Additional_emails] [nvarchar](max) NULL,
	            [Is_active] [bit] NOT NULL,
	            [Is_complete] [bit] NOT NULL,
	            [Is_whole_day] [bit] NOT NULL,
	            [Start_datetime] [datetime] NOT NULL,
	            [Stop_datetime] [datetime] NOT NULL,
	            [Ocurrence_stop_datetime] [datetime] NULL,
	            [Occurrence_type] [int] NOT NULL,
	            [Frequency_daily_interval] [int] NULL,
	            [Frequency_week_days] [int] NULL,
	            [Frequency_month_day] [smallint] NULL,
	            [Frequency_Repeat_Every_X_Years] [smallint] NULL,
	            [Last_alarm_execution] [datetime] NULL,
	            [Parent_id] [int] NULL,
	            [Created_userid] [bigint] NULL,
	            [Created_date] [datetime] NULL,
	            [Modified_userid] [bigint] NULL,
	            [Modified_date] [datetime] NULL,
             CONSTRAINT [pk_t_schedule_item] PRIMARY KEY CLUSTERED 
            (
	            [Id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_schedule_item_drivers]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_schedule_item_drivers](
	            [schedule_item_id] [int] NOT NULL,
	            [driver_id] [bigint] NOT NULL,
             CONSTRAINT [pk_t_schedule_item_drivers] PRIMARY KEY CLUSTERED 
            (
	            [schedule_item_id] ASC,
	            [driver_id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[t_schedule_item_vehicles]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [t_schedule_item_vehicles](
	            [schedule_item_id] [int] NOT NULL,
	            [vehicle_id] [bigint] NOT NULL,
             CONSTRAINT [pk_t_schedule_item_vehicles] PRIMARY KEY CLUSTERED 
            (
	            [schedule_item_id] ASC,
	            [vehicle_id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        ",
        // The table registrations that DataRows reads and adds DIRECT_EVENT_DATA to (schema, table name, finish date).
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[o2t_reg]') AND type in (N'U'))
            BEGIN
            CREATE TABLE [o2t_reg](
	            [schema_nb] [int] NOT NULL,
	            [tbl_name] [nvarchar](128) NOT NULL,
	            [fin_dt] [datetime] NULL,
             CONSTRAINT [pk_o2t_reg] PRIMARY KEY CLUSTERED 
            (
	            [schema_nb] ASC,
	            [tbl_name] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            END
        "};
#pragma warning restore CA1861
    }
}
