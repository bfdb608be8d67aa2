using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The attestations of activities (certificates of a driver's days without driving: sickness, leave, other work
    /// ...) in t_attestations, one per driver and attestation day. Each call opens its own connection. Written from
    /// 044's AttestationOfActivitiesWrapper and DayToolTipWrapper.
    /// </summary>
    public class AttestationOfActivitiesLoader
    {
        private readonly string _connectionString;

        public AttestationOfActivitiesLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Stores the driver's attestation of attestDate, replacing one stored for that day; the period runs from the
        /// day of dateFrom at the time of timeFrom to the day of dateTo at the time of timeTo. Returns the new row's id.
        /// </summary>
        public long Save(long driverId, DateTime dateFrom, DateTime timeFrom, DateTime dateTo, DateTime timeTo, DateTime attestDate, int type)
        {
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            using (var command = new SqlCommand(@"
                DELETE FROM t_attestations WHERE ix_driver = @driverId AND date_attest = @attestDate;
                INSERT INTO t_attestations (ix_driver, date_attest, date_from, date_to, type_attest)
                OUTPUT inserted.ix_attestation
                VALUES (@driverId, @attestDate, @dateFrom, @dateTo, @type);", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                command.Parameters.AddWithValue("@driverId", driverId);
                command.Parameters.AddWithValue("@attestDate", attestDate);
                command.Parameters.AddWithValue("@dateFrom", dateFrom.Date + timeFrom.TimeOfDay);
                command.Parameters.AddWithValue("@dateTo", dateTo.Date + timeTo.TimeOfDay);
                command.Parameters.AddWithValue("@type", type);
                long id = Convert.ToInt64(command.ExecuteScalar());
                sqlWrapper.CommitAndClose();
                return id;
            }
        }

        /// <summary>
        /// Deletes the driver's attestation of attestDate; false when there was none.
        /// </summary>
        public bool Delete(long driverId, DateTime attestDate)
        {
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString))
            using (var command = new SqlCommand("DELETE FROM t_attestations WHERE ix_driver = @driverId AND date_attest = @attestDate", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                command.Parameters.AddWithValue("@driverId", driverId);
                command.Parameters.AddWithValue("@attestDate", attestDate);
                return command.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// The driver's attestations of the day (attested on it, as the day views count them).
        /// </summary>
        public List<DriverAttestationInfo> RetrieveInfo(long driverId, DateTime day)
        {
            var result = new List<DriverAttestationInfo>();
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString))
            using (var command = new SqlCommand(@"
                SELECT ix_driver, date_attest, date_from, date_to, type_attest, text_15a
                FROM t_attestations WHERE ix_driver = @driverId AND date_attest = @day ORDER BY date_from", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                command.Parameters.AddWithValue("@driverId", driverId);
                command.Parameters.AddWithValue("@day", day.Date);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new DriverAttestationInfo
                        {
                            DriverId = reader.GetFieldValue<long>("ix_driver"),
                            AttestDate = reader.GetFieldValue<DateTime>("date_attest"),
                            FromDate = reader.GetFieldValue<DateTime>("date_from"),
                            ToDate = reader.GetFieldValue<DateTime>("date_to"),
                            AttestType = (AttestTypes)reader.GetFieldValue<int>("type_attest"),
                            Text = reader.GetFieldValue<string>("text_15a", null),
                        });
                    }
                }
            }
            return result;
        }
    }
}
