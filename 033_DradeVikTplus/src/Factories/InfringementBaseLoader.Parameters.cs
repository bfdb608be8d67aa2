/*
 * Copies one infringement's fields onto a command whose parameters are already added. Enums become
 * their short or int codes, TimeSpans become millisecond counts and absent optional members become
 * DBNull. The item's ValuesHash is refreshed first, so the hash written is always computed from
 * the same member values as the other parameters of this call.
 */
using System;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Factories
{
    public static partial class InfringementBaseLoader
    {
        /// <summary>
        /// Sets the values of one infringement on the parameters AddParameters added (the columns
        /// Create reads back). values_hash is the hash of the infringement's data members
        /// (BuildValuesHash), kept on the item too; Store compares it to find unchanged rows.
        /// Durations are stored as whole milliseconds, dates before 1800 as 1800-01-01, the week as
        /// its Monday.
        /// </summary>
        private static void SetParameterValues(InfringementBase infri, SqlCommand sqlc)
        {
            // unchecked makes an out-of-range hash conversion wrap rather than throw
            // OverflowException if the project compiles checked. Storing it on the item before the
            // parameter keeps the item and the row in agreement.
            infri.ValuesHash = unchecked((long)infri.BuildValuesHash());

            // The name indexer throws for a parameter that was not added, so every name here must
            // match one added on the command beforehand.
            sqlc.Parameters["@ib_set_id"].Value = infri.DbSetId;
            sqlc.Parameters["@ib_week_start"].Value = GetInfriWeek(infri.Start);
            sqlc.Parameters["@ib_values_hash"].Value = infri.ValuesHash;
            sqlc.Parameters["@ib_infri_type"].Value = (short)infri.Type;
            sqlc.Parameters["@ib_number"].Value = (int)infri.Number;
            sqlc.Parameters["@ib_infri_start"].Value = ToSqlDate(infri.Start);
            sqlc.Parameters["@ib_infri_end"].Value = ToSqlDate(infri.End);
            // A null text is written as an empty string, not NULL, unlike EventSourceId and
            // MaxRestDuration below.
            sqlc.Parameters["@ib_additional_text"].Value = infri.AdditionalText ?? string.Empty;
            sqlc.Parameters["@ib_kind"].Value = (int)infri.Infrikind;
            sqlc.Parameters["@ib_amount"].Value = infri.InfriAmount;
            sqlc.Parameters["@ib_over_value"].Value = infri.Over;
            // TotalMilliseconds is a double and the cast truncates toward zero. For example, 1.9
            // ms is stored as 1 and -1.9 ms as -1.
            sqlc.Parameters["@ib_overtime"].Value = (long)infri.Overtime.TotalMilliseconds;
            sqlc.Parameters["@ib_overtime2"].Value = (long)infri.Overtime2.TotalMilliseconds;
            sqlc.Parameters["@ib_overtime3"].Value = (long)infri.Overtime3.TotalMilliseconds;
            sqlc.Parameters["@ib_overtime4"].Value = (long)infri.Overtime4.TotalMilliseconds;
            sqlc.Parameters["@ib_big_paus_time"].Value = (long)infri.BigPausTime.TotalMilliseconds;
            sqlc.Parameters["@ib_infri_count"].Value = infri.CountOcurrences;
            sqlc.Parameters["@ib_blind_out"].Value = infri.BlindOut;
            sqlc.Parameters["@ib_injury_value"].Value = (long)infri.InjuryValue.TotalMilliseconds;
            sqlc.Parameters["@ib_careless"].Value = infri.Careless;
            sqlc.Parameters["@ib_exact_point"].Value = ToSqlDate(infri.ExactPoint);
            sqlc.Parameters["@ib_coincidence"].Value = infri.Coincidence;
            sqlc.Parameters["@ib_tebloc"].Value = infri.TEBloc;
            sqlc.Parameters["@ib_tebloc_marc"].Value = infri.TEBlocMarc;
            sqlc.Parameters["@ib_is_highest_fine_in_block"].Value = infri.IsHighestFineInBlock;
            sqlc.Parameters["@ib_severity_class"].Value = (short)infri.SeverityClass;
            sqlc.Parameters["@ib_first_to_stamp"].Value = infri.FirstToStamp;
            sqlc.Parameters["@ib_to_stamp"].Value = infri.ToStamp;
            sqlc.Parameters["@ib_blind_out_override"].Value = infri.BlindOutOverride;
            sqlc.Parameters["@ib_eventsource_id"].Value = (object)infri.EventSourceId ?? DBNull.Value;
            // When there is no value the column gets NULL, whereas the other durations always have
            // one. A 9 hour rest is stored as 32400000.
            sqlc.Parameters["@ib_max_rest_duration"].Value = infri.MaxRestDuration.HasValue
                ? (long)infri.MaxRestDuration.Value.TotalMilliseconds : DBNull.Value;
        }
    }
}
