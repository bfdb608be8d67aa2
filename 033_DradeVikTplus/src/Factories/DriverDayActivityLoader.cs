/*
 * Reads per-day values for one driver from t_driver_day_activities and migrates that table's
 * columns. The two readers each open a command through DssBase and resolve the caller's time zone
 * id to the table's integer timezone index on that command's connection. They then filter by
 * driver, day and that index. Update2 instead works on a command the caller supplies, running two
 * schema batches in sequence: the first adds eight *_external columns, the second drops eight
 * *_internal columns along with their default constraints.
 */
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Server;
using System;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// loader specific for a driver's activities (t_driver_day_activities)
    /// </summary>
    public static class DriverDayActivityLoader
    {
        /// <summary>
        /// Returns the target column for a single day. day is compared with day_date by equality
        /// and is not truncated here, so a value carrying a time of day matches only a row stored
        /// with that same time.
        /// </summary>
        public static int RetreiveTargetMinutes(string connectionString, long driverId, DateTime day, string timeZoneInfoId, bool isTimeZoneUtc = false)
        {
            var sql = @"
                select target from t_driver_day_activities
                    where driverid = @driverid and day_date = @day_date and timezone = @timezone
            ";

            using (var sqlWrapper = new DssBase(connectionString).CreateSqlCommandWrapper(sql))
            {
                // The index lookup runs on the wrapper's own connection before the query executes,
                // so both share one connection; isTimeZoneUtc is forwarded unchanged.
                var timeZoneIndex = ClientAdapter.RetreiveTimeZoneIndex(sqlWrapper.Connection, timeZoneInfoId, isTimeZoneUtc);
                // The timeout is in seconds, so 600 allows ten minutes.
                sqlWrapper.Command.CommandTimeout = 600;
                sqlWrapper.Command.Parameters.AddWithValue("@driverid", driverId);
                sqlWrapper.Command.Parameters.AddWithValue("@day_date", day);
                sqlWrapper.Command.Parameters.AddWithValue("@timezone", timeZoneIndex);

                // ExecuteScalar yields the first column of the first row, or null when no row
                // matches; that value and the fallback 0 are handed to Data.EntityRow.Def to form
                // the int result.
                return Data.EntityRow.Def(sqlWrapper.Command.ExecuteScalar(), 0);
            }
        }

        /// <summary>
        /// Both bounds are inclusive on day_date, unlike the exclusive end used by
        /// DriverDayActivityInfoLoader. The result is -1 when no row in range exists.
        /// </summary>
        public static long RetrieveHighestStampInRange(string connectionString, long driverId, DateTime from, DateTime to, string timeZoneInfoId, bool isTimeZoneUtc = false)
        {
            // to_stamp is cast to bigint inside max, so the maximum is taken over the converted
            // numbers; an aggregate with no matching rows still returns one row holding NULL.
            var sql = @"
                select max(cast(to_stamp as bigint)) as long_to_stamp from t_driver_day_activities
                    where driverid = @driverid and day_date >= @from and day_date <= @to and timezone = @timezone
            ";

            using (var sqlWrapper = new DssBase(connectionString).CreateSqlCommandWrapper(sql))
            {
                var timeZoneIndex = ClientAdapter.RetreiveTimeZoneIndex(sqlWrapper.Connection, timeZoneInfoId, isTimeZoneUtc);
                // -1 is the value handed back for the no-data case below.
                long result = -1;
                sqlWrapper.Command.CommandTimeout = 600;
                sqlWrapper.Command.Parameters.AddWithValue("@driverid", driverId);
                sqlWrapper.Command.Parameters.AddWithValue("@from", from);
                sqlWrapper.Command.Parameters.AddWithValue("@to", to);
                sqlWrapper.Command.Parameters.AddWithValue("@timezone", timeZoneIndex);
                var dbResult = sqlWrapper.Command.ExecuteScalar();

                // The null check covers a command that returns no row at all; DBNull covers max
                // over an empty set, which is how this query reports that nothing matched.
                if (dbResult == null || dbResult is DBNull)
                {
                    return result;
                }
                else
                {
                    // The scalar is round-tripped through its string form, so a max of 12345 comes
                    // back as 12345. If parsing fails, TryParse sets result to 0, and the caller
                    // then sees 0 rather than -1.
                    long.TryParse(dbResult.ToString(), out result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Runs on the caller's command and overwrites its CommandText twice, so it uses whatever
        /// connection and transaction that command carries. Each step checks sys.columns first, so
        /// calling it again on an already migrated table changes nothing.
        /// </summary>
        public static void Update2(SqlCommand sqlCmd)
        {
            // Adds a plain and an s_ prefixed int column for each of drive, work, standby and
            // short_pause. NOT NULL with DEFAULT(0) lets ADD succeed on a table that already has
            // rows, because existing rows are filled with 0. The existence check matches the table
            // by name only, through object_NAME, not by schema.
            var sql = @"
                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'drive_external')
		                ALTER TABLE t_driver_day_activities ADD drive_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_drive_external')
		                ALTER TABLE t_driver_day_activities ADD s_drive_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'work_external')
		                ALTER TABLE t_driver_day_activities ADD work_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_work_external')
		                ALTER TABLE t_driver_day_activities ADD s_work_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'standby_external')
		                ALTER TABLE t_driver_day_activities ADD standby_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_standby_external')
		                ALTER TABLE t_driver_day_activities ADD s_standby_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'short_pause_external')
		                ALTER TABLE t_driver_day_activities ADD short_pause_external int NOT NULL DEFAULT(0)

                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_short_pause_external')
		                ALTER TABLE t_driver_day_activities ADD s_short_pause_external int NOT NULL DEFAULT(0)
            ;";

            sqlCmd.CommandText = sql;
            // The additions run as their own batch and complete before any column is dropped.
            sqlCmd.ExecuteNonQuery();

            // SQL Server refuses to drop a column while a default constraint is bound to it, so
            // each block first looks up that constraint's name in sys.default_constraints and
            // drops it through dynamic EXEC, since ALTER TABLE cannot take the name from a
            // variable. @ConstraintName is reset to NULL after each block because SELECT @var =
            // ... leaves the variable unchanged when no row matches; without the reset, a column
            // with no default would reuse the previous block's name. The last block skips the
            // reset since nothing follows it.
            sql = @"
		        DECLARE @ConstraintName nvarchar(200)
                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'drive_internal')
                BEGIN 
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N'drive_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN drive_internal
                        SET @ConstraintName = NULL
                END

                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_drive_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N's_drive_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN s_drive_internal
                        SET @ConstraintName = NULL
                END

                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'work_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N'work_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN work_internal
                        SET @ConstraintName = NULL
                END

                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_work_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N's_work_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN s_work_internal
                        SET @ConstraintName = NULL
                END

                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'standby_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N'standby_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN standby_internal
                        SET @ConstraintName = NULL
                END


                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_standby_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N's_standby_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN s_standby_internal
                        SET @ConstraintName = NULL
                END

                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 'short_pause_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N'short_pause_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN short_pause_internal
                        SET @ConstraintName = NULL
                END

                if EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities' AND name = 's_short_pause_internal')
                BEGIN
		                SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		                WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_activities')
		                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
								                WHERE NAME = N's_short_pause_internal'
								                AND object_id = OBJECT_ID(N't_driver_day_activities'))
		                IF @ConstraintName IS NOT NULL
			                EXEC('ALTER TABLE t_driver_day_activities DROP CONSTRAINT ' + @ConstraintName)

                        ALTER TABLE t_driver_day_activities DROP COLUMN s_short_pause_internal
                END
            ;";

            sqlCmd.CommandText = sql;
            // Nothing is returned; a failing statement surfaces as an exception from
            // ExecuteNonQuery.
            sqlCmd.ExecuteNonQuery();
        }
    }
}
