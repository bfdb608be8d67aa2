/*
 * Wraps the creation of database procedures and functions in one static class each, all with the
 * same CreateStoredProcedure(SqlCommand) entry point. Most delegate by object name to the database
 * creator's Procedures.Create or Functions.Create. The two speed-distribution functions also pass
 * the Tplus.SQLServer assembly name. SpChangeInternalStatusOfVehicles instead carries its own drop
 * and create scripts and runs them in order on the given command, overwriting its CommandText.
 */
using System.Data.SqlClient;
using TachoPlus.DbConfigLib.DbCreator.Version2._9._10;

namespace TachoPlus.DbConfigLib.Maintenance.StoredProcedures
{
    // The procedures and functions the upgrader re-creates after its steps (UpgradeDb.UpdateStoredProcedures),
    // beside SpInsertReference. Their definitions are the database creator's (DbCreator.Version2._9._10
    // Procedures and Functions); the tables they use are unchanged by the upgrade steps.

    public static class SpInsertEvent
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Procedures.Create(sqlCmd, "s_insert_event");
    }

    public static class SpInsertEventsource
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Procedures.Create(sqlCmd, "s_insert_eventsource");
    }

    public static class SpInsertDrivingLicensesChecks
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Procedures.Create(sqlCmd, "s_insert_driving_licenses_checks");
    }

    public static class SpInsertDrivingLicensesChecks2
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Procedures.Create(sqlCmd, "s_insert_driving_licenses_checks2");
    }

    public static class SpSpeedPreload
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Procedures.Create(sqlCmd, "s_speed_preload");
    }

    public static class FcSpeedDistribution
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Functions.Create(sqlCmd, "f_speed_distribution", "Tplus.SQLServer");
    }

    public static class FcSpeedDistributionSummary
    {
        public static void CreateStoredProcedure(SqlCommand sqlCmd) => Functions.Create(sqlCmd, "f_speed_distribution_summary", "Tplus.SQLServer");
    }

    /// <summary>
    /// Installs s_change_internal_status_of_vehicles: sets is_vehicle_external (0: the company's own
    /// vehicle, 1: an outside one) of the vehicles whose ix_vehicle numbers the comma-separated
    /// @ix_vehicles lists, stamping last_changed_by/last_changed_on; returns the changed row count.
    /// </summary>
    public static class SpChangeInternalStatusOfVehicles
    {
        /// <summary>
        /// Matches type P or PC, so the drop works whichever kind of procedure holds the name.
        /// Running it first lets the create succeed again, as CREATE PROCEDURE fails on an existing
        /// name.
        /// </summary>
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_change_internal_status_of_vehicles')AND type in (N'P', N'PC'))
            DROP PROCEDURE s_change_internal_status_of_vehicles
        ";

        private const string SqlCreateScript = @"
            CREATE PROCEDURE s_change_internal_status_of_vehicles
            @ix_vehicles varchar(max),
            @is_vehicle_external bit,
            @changed_by bigint = null
            AS
            BEGIN
                SET NOCOUNT ON;
                declare @ids table (ix_vehicle bigint primary key);
                declare @list varchar(max) = @ix_vehicles + ',';
                declare @pos int = charindex(',', @list);
                WHILE @pos > 0
                BEGIN
                    declare @item varchar(30) = ltrim(rtrim(left(@list, @pos - 1)));
                    if (@item <> '' and not exists (select 1 from @ids where ix_vehicle = cast(@item as bigint)))
                        insert into @ids (ix_vehicle) values (cast(@item as bigint));
                    set @list = substring(@list, @pos + 1, len(@list));
                    set @pos = charindex(',', @list);
                END
                update v set is_vehicle_external = @is_vehicle_external, last_changed_by = @changed_by, last_changed_on = getutcdate()
                    from t_vehicles v inner join @ids i on i.ix_vehicle = v.ix_vehicle
                    where v.is_vehicle_external <> @is_vehicle_external;
                return @@ROWCOUNT
            END
        ";

        public static void CreateStoredProcedure(SqlCommand sqlCmd)
        {
            // Drop and create run as separate batches because CREATE PROCEDURE must be the first
            // statement of its batch.
            sqlCmd.CommandText = SqlDropScript;
            sqlCmd.ExecuteNonQuery();
            sqlCmd.CommandText = SqlCreateScript;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
