/*
 * s_infri_recalculate_from: the first day from which a driver's stored infringements (t_infri_store, per
 * set of driver and law settings hash, stored per whole week in t_infri_set_weeks with the events' stamp
 * they were computed from, to_stamp) are out of date for the range @from_day..@to_day. A week is out of
 * date when it was never stored, or when one of the driver's events from the day before the week to the
 * week's end was inserted or changed (t_events_base.stamp) or deleted (t_events_modified.modify_stamp)
 * after its to_stamp. The result is the start of the first such week, but not before @from_day; when every
 * week is current it is the day after @to_day (nothing to compute). A set not stored yet gives @from_day.
 * InfringementBaseLoader.CreateTables (and the upgrader) create the procedure; RecalculateFrom runs it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.StoredProcedures
{
    internal static class SpInfriRecalculateFrom
    {
        private const string ProcedureName = "s_infri_recalculate_from";

        private const string SqlCreateScript = @"
            CREATE PROCEDURE s_infri_recalculate_from
            @driver_id bigint,
            @settings_hash bigint,
            @from_day datetime,
            @to_day datetime,
            @recalc_from datetime out
            AS
            BEGIN
                SET NOCOUNT ON;
                declare @set_id int = (select id from t_infri_sets where driver_id = @driver_id and settings_hash = @settings_hash);
                set @recalc_from = dateadd(d, 1, @to_day);
                if (@set_id is null)
                begin
                    set @recalc_from = @from_day;
                    return;
                end

                -- Monday of the week of @from_day (independent of DATEFIRST)
                declare @week_start datetime = dateadd(d, -((datediff(d, '19000101', @from_day)) % 7), cast(cast(@from_day as date) as datetime));
                declare @week_stamp binary(8);
                WHILE @week_start <= @to_day
                BEGIN
                    set @week_stamp = (select to_stamp from t_infri_set_weeks where set_id = @set_id and week_start = @week_start);
                    if (@week_stamp is null or @week_stamp = 0x0000000000000000
                        or exists (select 1 from t_events_base e
                                inner join t_actuators_ids ai on ai.id = e.actuator_id
                                where ai.actuator = @driver_id and e.stamp > @week_stamp
                                and e.edatetime >= dateadd(d, -1, @week_start) and e.edatetime < dateadd(d, 7, @week_start))
                        or exists (select 1 from t_events_modified m
                                inner join t_actuators_ids ai on ai.id = m.actuator_id
                                where ai.actuator = @driver_id and m.modify_stamp > @week_stamp
                                and m.edatetime >= dateadd(d, -1, @week_start) and m.edatetime < dateadd(d, 7, @week_start)))
                    begin
                        set @recalc_from = case when @week_start < @from_day then @from_day else @week_start end;
                        return;
                    end
                    set @week_start = dateadd(d, 7, @week_start);
                END
            END
        ";

        /// <summary>
        /// Creates (or replaces) the procedure.
        /// </summary>
        public static void CreateStoredProcedure(SqlCommand command)
        {
            command.CommandType = CommandType.Text;
            command.CommandText = @"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_infri_recalculate_from') AND type in (N'P', N'PC'))
                DROP PROCEDURE s_infri_recalculate_from";
            command.ExecuteNonQuery();
            command.CommandText = SqlCreateScript;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The first day from fromDay on whose stored infringements are out of date; after toDay
        /// when all are current.
        /// </summary>
        public static DateTime Execute(SqlConnection connection, long driverId, ulong settingsHash, DateTime fromDay, DateTime toDay, SqlTransaction transaction)
        {
            using (var command = new SqlCommand(ProcedureName, connection, transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 300;
                command.Parameters.Add("@driver_id", SqlDbType.BigInt).Value = driverId;
                command.Parameters.Add("@settings_hash", SqlDbType.BigInt).Value = (long)settingsHash;
                command.Parameters.Add("@from_day", SqlDbType.DateTime).Value = fromDay;
                command.Parameters.Add("@to_day", SqlDbType.DateTime).Value = toDay;
                SqlParameter recalcFrom = command.Parameters.Add("@recalc_from", SqlDbType.DateTime);
                recalcFrom.Direction = ParameterDirection.Output;
                command.ExecuteNonQuery();
                return (DateTime)recalcFrom.Value;
            }
        }
    }
}
