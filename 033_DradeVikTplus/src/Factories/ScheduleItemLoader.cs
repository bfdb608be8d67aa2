using System.Data.SqlClient;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The tasks of the scheduler: t_schedule_item, linked to vehicles by t_schedule_item_vehicles
    /// (schedule_item_id, vehicle_id) and to drivers by t_schedule_item_drivers (schedule_item_id,
    /// driver_id). Only the members that callers in the build use are here.
    /// </summary>
    public partial class ScheduleItemLoader
    {
        /// <summary>
        /// Removes the task links of the vehicles (vehicleIds: a list of ids or a select of ix_vehicle,
        /// as the vehicle deletes pass it) and then those of their tasks that no other vehicle or
        /// driver is linked to.
        /// </summary>
        public static int DeleteAllByVehicleIds(string vehicleIds, SqlConnection conn)
        {
            string sql = string.Format(@"
                DECLARE @scheduleItemIds table(id int)
                INSERT INTO @scheduleItemIds
                SELECT distinct schedule_item_id FROM t_schedule_item_vehicles WHERE vehicle_id in ({0});

                DELETE FROM t_schedule_item_vehicles WHERE vehicle_id in ({0});

                DELETE FROM t_schedule_item
                    WHERE id in (select id from @scheduleItemIds)
                    and not exists (select 1 from t_schedule_item_vehicles v where v.schedule_item_id = t_schedule_item.id)
                    and not exists (select 1 from t_schedule_item_drivers d where d.schedule_item_id = t_schedule_item.id);
            ", vehicleIds);

            using (var command = new SqlCommand(sql, conn))
            {
                command.CommandTimeout = 3600;
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The drivers' side of DeleteAllByVehicleIds (driverIds: a list of ids or a select of ix_driver).
        /// </summary>
        public static int DeleteAllByDriverIds(string driverIds, SqlConnection conn)
        {
            string sql = string.Format(@"
                DECLARE @scheduleItemIds table(id int)
                INSERT INTO @scheduleItemIds
                SELECT distinct schedule_item_id FROM t_schedule_item_drivers WHERE driver_id in ({0});

                DELETE FROM t_schedule_item_drivers WHERE driver_id in ({0});

                DELETE FROM t_schedule_item
                    WHERE id in (select id from @scheduleItemIds)
                    and not exists (select 1 from t_schedule_item_vehicles v where v.schedule_item_id = t_schedule_item.id)
                    and not exists (select 1 from t_schedule_item_drivers d where d.schedule_item_id = t_schedule_item.id);
            ", driverIds);

            using (var command = new SqlCommand(sql, conn))
            {
                command.CommandTimeout = 3600;
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Upgrader step (3.3.10): the system tasks (is_system 1, the reminders TasksSync keeps) apart
        /// from the user's own.
        /// </summary>
        public static void UpdateTable_3_3_10(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_schedule_item') AND name = 'is_system')
                    ALTER TABLE t_schedule_item ADD is_system bit NOT NULL CONSTRAINT DF_t_schedule_item_is_system DEFAULT (0);
            ";
            sqlCmd.ExecuteNonQuery();
        }
    }
}
