/*
 * Saves a driver day-activities init record inside one transaction and returns the summed row
 * counts. For start-driver and start-card init types it first records a start-calculation
 * snapshot. It then retires the driver's current record of that type before inserting the new one.
 * Both the update and the insert run as one batch on the same command and transaction.
 */
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Entities;
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using Tplus.Server.DbMaintenance;

namespace DradeVik.Tplus.Data
{
    internal class DriverDayActivitiesInitLoader : DriverDayActivitiesInitLoaderClr
    {
        public static async Task<int> Store(SqlConnection connection, DriverDayActivitiesInit initValues, CancellationToken ct = default)
        {
            var disabledType = ActionInitTypes.INIT_TYPE_NONE;
            // Only the two start types have a disabled counterpart; any other type keeps
            // INIT_TYPE_NONE and goes straight to the insert.
            if (initValues.InitType == ActionInitTypes.INIT_TYPE_START_DRIVER)
                disabledType = ActionInitTypes.INIT_TYPE_DISABLED_START_DRIVER;
            else if (initValues.InitType == ActionInitTypes.INIT_TYPE_START_CARD)
                disabledType = ActionInitTypes.INIT_TYPE_DISABLED_START_CARD;

            // Moves the driver's existing record of the same type back one day and switches it to
            // the disabled type, so it no longer matches that type and the new insert takes its
            // place.
            var disableCurrent = @"
                    Update [t_driver_day_activities_init] set init_type = @disabled_type, day_date = dateadd(day,-1,day_date)
			            where driverid = @driverid and init_type = @init_type
                ";
            var ret = 0;

            using (var tran = connection.BeginTransaction())
            using (var cmd = new SqlCommand { Connection = connection, Transaction = tran})
            {
                // Starts empty so the insert below can be appended with += whether or not the
                // update was set.
                cmd.CommandText = "";
                if (disabledType != ActionInitTypes.INIT_TYPE_NONE)
                {
                    ret += await SpMaint10SetStartCalculation.Execute(cmd, "select "+initValues.Driverid,initValues.Day_date, ActionModes.SnapshotOnly, null, "snapshot before: " + initValues.Comment, ct);
                    
                    // Clears any parameters the snapshot call may have left on the shared command
                    // before the update's own are added.
                    cmd.Parameters.Clear();
                    cmd.CommandText = disableCurrent;
                    cmd.Parameters.AddWithValue("@driverid", initValues.Driverid);
                    cmd.Parameters.AddWithValue("@init_type",initValues.InitType);
                    cmd.Parameters.AddWithValue("@disabled_type",disabledType);
                }

                initValues.Store_date = DateTime.Now;
                // Appending puts the update ahead of the insert in one batch, so the old record is
                // retired before the new one is written.
                cmd.CommandText += SQLINSERT;
                AddValues(initValues, cmd);

                ret += await cmd.ExecuteNonQueryAsync(ct);

                // Reached only if both calls succeed; an exception leaves the using block
                // uncommitted and the transaction is rolled back on dispose.
                tran.Commit();
            }

            return ret;
        }

    }
}
