/*
 * Reads and writes rows of t_driver_day_activities_init keyed by driver and day, and can read the
 * same row shape from t_driver_day_activities. Each public Read method creates a command and hands
 * it, with its SELECT text, to the private Read, which appends a driver filter and a half-open
 * date filter (plus a timezone filter when one is given), runs the query and turns each row into a
 * DriverDayActivitiesInit through Fill. AddValues binds an entity to the parameters of SQLINSERT
 * for an insert the caller runs. Update2 adds the four external columns when they are missing;
 * both SELECTs and the insert name those columns, so it must have run on a database before they
 * are used.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// All members are static and the class holds no state, so calls share only the connection or
    /// command they are given.
    /// </summary>
    public class DriverDayActivitiesInitLoaderClr
    {
        /// <summary>
        /// The column list from driverid on, in the same order as in both SELECTs below; it starts
        /// with a comma so it can follow the leading columns.
        /// </summary>
        private const string SQLSELECTCOMMON = @"
                  ,[driverid]
                  ,[day_date]
                  ,[timezone]
                  ,[to_stamp]
                  ,[target]
                  ,[s_target]
                  ,[s_drive]
                  ,[s_work]
                  ,[s_short_pause]
                  ,[s_standby]
                  ,[s_other]
                  ,[s_other_law]
                  ,[s_report_0]
                  ,[s_report_1]
                  ,[s_report_2]
                  ,[s_report_3]
                  ,[s_report_4]
                  ,[saldo]
                  ,[saldo_standby]
                  ,[saldo_vacation]
                  ,[saldo_law]
                  ,[saldo_standby_law]
                  ,[allow_week_law]
                  ,[allow_standby_week_law]
                  ,[s_timawork]
                  ,[s_timashortwork]
                  ,[s_timaroule]
                  ,[timarouleweek]
                  ,[s_timarouleweek]
                  ,[s_rule_ctr_0]
                  ,[s_rule_ctr_1]
                  ,[s_rule_ctr_2]
                  ,[s_rule_ctr_3]
                  ,[s_rule_ctr_4]
                  ,[s_rule_ctr_5]
                  ,[timapending]
                  ,[flag_info]
                  ,[comment]
                    
                , s_drive_external
                , s_work_external
                , s_standby_external
                , s_short_pause_external
         ";

        /// <summary>
        /// Column order is fixed because Fill reads by ordinal: init_type, store_date and stamp are
        /// 0 to 2 and the external columns come last at 41 to 44, so adding or moving a column here
        /// means changing the indexes in Fill. There is no WHERE or ORDER BY; Read appends the
        /// filter, and rows come back in whatever order the server chooses.
        /// </summary>
        private static readonly string SQLSELECT = @"
            SELECT [init_type]
                  ,[store_date]
                  ,[stamp]
                 
                  ,[driverid]
                  ,[day_date]
                  ,[timezone]
                  ,[to_stamp]
                  ,[target]
                  ,[s_target]
                  ,[s_drive]
                  ,[s_work]
                  ,[s_short_pause]
                  ,[s_standby]
                  ,[s_other]
                  ,[s_other_law]
                  ,[s_report_0]
                  ,[s_report_1]
                  ,[s_report_2]
                  ,[s_report_3]
                  ,[s_report_4]
                  ,[saldo]
                  ,[saldo_standby]
                  ,[saldo_vacation]
                  ,[saldo_law]
                  ,[saldo_standby_law]
                  ,[allow_week_law]
                  ,[allow_standby_week_law]
                  ,[s_timawork]
                  ,[s_timashortwork]
                  ,[s_timaroule]
                  ,[timarouleweek]
                  ,[s_timarouleweek]
                  ,[s_rule_ctr_0]
                  ,[s_rule_ctr_1]
                  ,[s_rule_ctr_2]
                  ,[s_rule_ctr_3]
                  ,[s_rule_ctr_4]
                  ,[s_rule_ctr_5]
                  ,[timapending]
                  ,[flag_info]
                  ,[comment]
                    
                , s_drive_external
                , s_work_external
                , s_standby_external
                , s_short_pause_external
         
              FROM [t_driver_day_activities_init]
         ";

        private static readonly string SQLSELECTFROMDAYACTIVITY = @"
            SELECT CAST(0 AS tinyint)
                  ,getdate()
                  ,@@dbts
                 
                  ,[driverid]
                  ,[day_date]
                  ,[timezone]
                  ,[to_stamp]
                  ,[target]
                  ,[s_target]
                  ,[s_drive]
                  ,[s_work]
                  ,[s_short_pause]
                  ,[s_standby]
                  ,[s_other]
                  ,[s_other_law]
                  ,[s_report_0]
                  ,[s_report_1]
                  ,[s_report_2]
                  ,[s_report_3]
                  ,[s_report_4]
                  ,[saldo]
                  ,[saldo_standby]
                  ,[saldo_vacation]
                  ,[saldo_law]
                  ,[saldo_standby_law]
                  ,[allow_week_law]
                  ,[allow_standby_week_law]
                  ,[s_timawork]
                  ,[s_timashortwork]
                  ,[s_timaroule]
                  ,[timarouleweek]
                  ,[s_timarouleweek]
                  ,[s_rule_ctr_0]
                  ,[s_rule_ctr_1]
                  ,[s_rule_ctr_2]
                  ,[s_rule_ctr_3]
                  ,[s_rule_ctr_4]
                  ,[s_rule_ctr_5]
                  ,[timapending]
                  ,[flag_info]
                  ,[comment]
                    
                , s_drive_external
                , s_work_external
                , s_standby_external
                , s_short_pause_external
         
              FROM [t_driver_day_activities]
         ";

        /// <summary>
        /// Parameters are bound by name, so their order here, with the external columns in the
        /// middle, need not match Fill; stamp is not inserted, and every parameter named here needs
        /// a value from AddValues or the insert fails.
        /// </summary>
        protected const string SQLINSERT = @"INSERT INTO [t_driver_day_activities_init] (
				  [init_type]
                  ,[store_date]
                  ,[driverid]
                  ,[day_date]
                  ,[timezone]
                  ,[to_stamp]
                  ,[target]
                  ,[s_target]
                  ,[s_drive]
                  ,[s_work]
                  ,[s_short_pause]
                  ,[s_standby]
                  , s_drive_external
                  , s_work_external
                  , s_standby_external
                  , s_short_pause_external
                  ,[s_other]
                  ,[s_other_law]
                  ,[s_report_0]
                  ,[s_report_1]
                  ,[s_report_2]
                  ,[s_report_3]
                  ,[s_report_4]
                  ,[saldo]
                  ,[saldo_standby]
                  ,[saldo_vacation]
                  ,[saldo_law]
                  ,[saldo_standby_law]
                  ,[allow_week_law]
                  ,[allow_standby_week_law]
                  ,[s_timawork]
                  ,[s_timashortwork]
                  ,[s_timaroule]
                  ,[timarouleweek]
                  ,[s_timarouleweek]
                  ,[s_rule_ctr_0]
                  ,[s_rule_ctr_1]
                  ,[s_rule_ctr_2]
                  ,[s_rule_ctr_3]
                  ,[s_rule_ctr_4]
                  ,[s_rule_ctr_5]
                  ,[timapending]
                  ,[flag_info]
                  ,[comment]
         ) VALUES (
				   @init_type
                  ,@store_date
                  ,@driverid
                  ,@day_date
                  ,@timezone
                  ,@to_stamp
                  ,@target
                  ,@s_target
                  ,@s_drive
                  ,@s_work
                  ,@s_short_pause
                  ,@s_standby
                  ,@s_drive_external
                  ,@s_work_external
                  ,@s_standby_external
                  ,@s_short_pause_external
                  ,@s_other
                  ,@s_other_law
                  ,@s_report_0
                  ,@s_report_1
                  ,@s_report_2
                  ,@s_report_3
                  ,@s_report_4
                  ,@saldo
                  ,@saldo_standby
                  ,@saldo_vacation
                  ,@saldo_law
                  ,@saldo_standby_law
                  ,@allow_week_law
                  ,@allow_standby_week_law
                  ,@s_timawork
                  ,@s_timashortwork
                  ,@s_timaroule
                  ,@timarouleweek
                  ,@s_timarouleweek
                  ,@s_rule_ctr_0
                  ,@s_rule_ctr_1
                  ,@s_rule_ctr_2
                  ,@s_rule_ctr_3
                  ,@s_rule_ctr_4
                  ,@s_rule_ctr_5
                  ,@timapending
                  ,@flag_info
                  ,@comment
         );";

        /// <summary>
        /// Maps one reader row by ordinal with direct casts, so every column must be non-NULL and
        /// have the exact CLR type: int columns must be int (not smallint or bigint), the report
        /// columns float (double), init_type and timapending tinyint, stamp and to_stamp binary;
        /// anything else makes the cast throw InvalidCastException.
        /// </summary>
        private static DriverDayActivitiesInit Fill(SqlDataReader dr)
        {
            // flag_info is unboxed as a signed int and reinterpreted as uint, e.g. -2147483648
            // becomes 0x80000000, ActionInfoFlag.DoNotUse, which undoes the cast in AddValues.
            return new DriverDayActivitiesInit
            {
                InitType = (ActionInitTypes)(byte)dr[0],
                Store_date = (DateTime)dr[1],
                Stamp = (byte[])dr[2],

                Driverid = (long)dr[3],
                Day_date = (DateTime)dr[4],
                Timezone = (int)dr[5],
                To_stamp = (byte[])dr[6],
                Target = (int)dr[7],
                S_target = (int)dr[8],
                S_drive = (int)dr[9],
                S_work = (int)dr[10],
                S_short_pause = (int)dr[11],
                S_standby = (int)dr[12],
                S_other = (int)dr[13],
                S_other_law = (int)dr[14],
                S_report_0 = (double)dr[15],
                S_report_1 = (double)dr[16],
                S_report_2 = (double)dr[17],
                S_report_3 = (double)dr[18],
                S_report_4 = (double)dr[19],
                Saldo = (int)dr[20],
                Saldo_standby = (int)dr[21],
                Saldo_vacation = (int)dr[22],
                Saldo_law = (int)dr[23],
                Saldo_standby_law = (int)dr[24],
                Allow_week_law = (int)dr[25],
                Allow_standby_week_law = (int)dr[26],
                S_timawork = (int)dr[27],
                S_timashortwork = (int)dr[28],
                S_timaroule = (int)dr[29],
                Timarouleweek = (int)dr[30],
                S_timarouleweek = (int)dr[31],
                S_rule_ctr_0 = (int)dr[32],
                S_rule_ctr_1 = (int)dr[33],
                S_rule_ctr_2 = (int)dr[34],
                S_rule_ctr_3 = (int)dr[35],
                S_rule_ctr_4 = (int)dr[36],
                S_rule_ctr_5 = (int)dr[37],
                Timapending = (byte)dr[38],
                Info = (ActionInfoFlag)(uint)(int)dr[39],
                Comment = (string)dr[40],

                S_DriveExternal = (int)dr[41],
                S_WorkExternal = (int)dr[42],
                S_StandbyExternal = (int)dr[43],
                S_ShortPauseExternal = (int)dr[44]
            };
        }

        /// <summary>
        /// Returns the init rows of one driver with day_date in [from, to); a negative timezone,
        /// the default -1, matches every timezone. The connection must already be open for
        /// ExecuteReader, and the command is disposed here once the list is built.
        /// </summary>
        public static List<DriverDayActivitiesInit> Read(SqlConnection connection, long idDriver, DateTime from, DateTime to, int timezone = -1)
        {
            using (var command = connection.CreateCommand())
            {
                return Read(command, SQLSELECT, idDriver, from, to, timezone);
            }
        }

        /// <summary>
        /// Same filter and result shape as Read but taken from t_driver_day_activities, so every
        /// row has InitType None, the current server time as Store_date and the database's
        /// last-used rowversion as Stamp.
        /// </summary>
        public static List<DriverDayActivitiesInit> ReadFromDayActivity(SqlConnection connection, long idDriver, DateTime from, DateTime to, int timezone = -1)
        {
            using (var command = connection.CreateCommand())
            {
                return Read(command, SQLSELECTFROMDAYACTIVITY, idDriver, from, to, timezone);
            }
        }

        /// <summary>
        /// Appends the WHERE clause to sql and adds the parameters to the command given, so that
        /// command must be fresh, because parameters are added and never replaced. The range is
        /// half-open: from = day D and to = D + 7 returns the seven days D through D + 6, and to =
        /// from returns nothing. timezone 0 is a real filter value; only negative values drop that
        /// filter.
        /// </summary>
        private static List<DriverDayActivitiesInit> Read(SqlCommand command, string sql, long driverid, DateTime from, DateTime to, int timezone = -1)
        {
            if (timezone >= 0)
            {
                command.CommandText = sql + " where timezone = @timezone and driverid = @driverid and day_date >= @start_date and day_date < @end_date";
                command.Parameters.AddWithValue("@timezone", timezone);
            }
            else
            {
                command.CommandText = sql + " where driverid = @driverid and day_date >= @start_date and day_date < @end_date";
            }

            command.Parameters.AddWithValue("@driverid", driverid);
            command.Parameters.AddWithValue("@start_date", from);
            command.Parameters.AddWithValue("@end_date", to);

            // The reader is read to the end and disposed before returning, so the list holds no
            // open resource; a query that matches no rows gives an empty list, not null.
            using (SqlDataReader dr = command.ExecuteReader())
            {
                var result = new List<DriverDayActivitiesInit>();

                while (dr.Read())
                {
                    result.Add(Fill(dr));
                }

                return result;
            }
        }

        /// <summary>
        /// Binds every parameter of SQLINSERT from the entity; the caller sets CommandText and runs
        /// the command. AddWithValue infers each SQL type from the value, so the byte cast of
        /// InitType and the byte Timapending give tinyint and the report doubles give float.
        /// Comment and To_stamp must be non-null, since SqlClient treats a parameter whose value is
        /// null as not supplied.
        /// </summary>
        protected static void AddValues(DriverDayActivitiesInit d, SqlCommand command)
        {
            command.Parameters.AddWithValue("@init_type", (byte)d.InitType);
            command.Parameters.AddWithValue("@store_date", d.Store_date);
            command.Parameters.AddWithValue("@driverid", d.Driverid);
            command.Parameters.AddWithValue("@day_date", d.Day_date);
            command.Parameters.AddWithValue("@timezone", d.Timezone);
            command.Parameters.AddWithValue("@to_stamp", d.To_stamp);
            command.Parameters.AddWithValue("@target", d.Target);
            command.Parameters.AddWithValue("@s_target", d.S_target);
            command.Parameters.AddWithValue("@s_drive", d.S_drive);
            command.Parameters.AddWithValue("@s_work", d.S_work);
            command.Parameters.AddWithValue("@s_short_pause", d.S_short_pause);
            command.Parameters.AddWithValue("@s_standby", d.S_standby);
            command.Parameters.AddWithValue("@s_drive_external", d.S_DriveExternal);
            command.Parameters.AddWithValue("@s_work_external", d.S_WorkExternal);
            command.Parameters.AddWithValue("@s_standby_external", d.S_StandbyExternal);
            command.Parameters.AddWithValue("@s_short_pause_external", d.S_ShortPauseExternal);
            command.Parameters.AddWithValue("@s_other", d.S_other);
            command.Parameters.AddWithValue("@s_other_law", d.S_other_law);
            command.Parameters.AddWithValue("@s_report_0", d.S_report_0);
            command.Parameters.AddWithValue("@s_report_1", d.S_report_1);
            command.Parameters.AddWithValue("@s_report_2", d.S_report_2);
            command.Parameters.AddWithValue("@s_report_3", d.S_report_3);
            command.Parameters.AddWithValue("@s_report_4", d.S_report_4);
            command.Parameters.AddWithValue("@saldo", d.Saldo);
            command.Parameters.AddWithValue("@saldo_standby", d.Saldo_standby);
            command.Parameters.AddWithValue("@saldo_vacation", d.Saldo_vacation);
            command.Parameters.AddWithValue("@saldo_law", d.Saldo_law);
            command.Parameters.AddWithValue("@saldo_standby_law", d.Saldo_standby_law);
            command.Parameters.AddWithValue("@allow_week_law", d.Allow_week_law);
            command.Parameters.AddWithValue("@allow_standby_week_law", d.Allow_standby_week_law);
            command.Parameters.AddWithValue("@s_timawork", d.S_timawork);
            command.Parameters.AddWithValue("@s_timashortwork", d.S_timashortwork);
            command.Parameters.AddWithValue("@s_timaroule", d.S_timaroule);
            command.Parameters.AddWithValue("@timarouleweek", d.Timarouleweek);
            command.Parameters.AddWithValue("@s_timarouleweek", d.S_timarouleweek);
            command.Parameters.AddWithValue("@s_rule_ctr_0", d.S_rule_ctr_0);
            command.Parameters.AddWithValue("@s_rule_ctr_1", d.S_rule_ctr_1);
            command.Parameters.AddWithValue("@s_rule_ctr_2", d.S_rule_ctr_2);
            command.Parameters.AddWithValue("@s_rule_ctr_3", d.S_rule_ctr_3);
            command.Parameters.AddWithValue("@s_rule_ctr_4", d.S_rule_ctr_4);
            command.Parameters.AddWithValue("@s_rule_ctr_5", d.S_rule_ctr_5);
            command.Parameters.AddWithValue("@timapending", d.Timapending);
            // This relies on the default unchecked context; under checked arithmetic a flag with
            // bit 31 set would throw OverflowException at the int cast.
            command.Parameters.AddWithValue("@flag_info", (int)(uint)d.Info);
            command.Parameters.AddWithValue("@comment", d.Comment);
        }

        /// <summary>
        /// Adds s_drive_external, s_work_external, s_standby_external and s_short_pause_external to
        /// t_driver_day_activities_init as NOT NULL int columns defaulting to 0, so existing rows
        /// get 0. Each column is checked on its own in sys.columns, so running it again, or on a
        /// table that already has some of them, adds only the missing ones. It overwrites the
        /// command's CommandText and needs a command whose connection is open.
        /// </summary>
        public static void Update2(SqlCommand sqlCmd)
        {
            const string zsql = @"
                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 's_drive_external')
                BEGIN
                    ALTER TABLE [t_driver_day_activities_init] 
                        ADD s_drive_external INT 
                        CONSTRAINT DF_s_drive_external DEFAULT (0) NOT NULL ;
                END 

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 's_work_external')
                BEGIN
                    ALTER TABLE [t_driver_day_activities_init] 
                        ADD s_work_external INT 
                        CONSTRAINT DF_s_work_external DEFAULT (0) NOT NULL ;
                END 

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 's_standby_external')
                BEGIN
                    ALTER TABLE [t_driver_day_activities_init] 
                        ADD s_standby_external INT 
                        CONSTRAINT DF_s_standby_external DEFAULT (0) NOT NULL ;
                END 

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 's_short_pause_external')
                BEGIN
                    ALTER TABLE [t_driver_day_activities_init] 
                        ADD s_short_pause_external INT 
                        CONSTRAINT DF_s_short_pause_external DEFAULT (0) NOT NULL ;
                END 

            ;";
            sqlCmd.CommandText = zsql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
