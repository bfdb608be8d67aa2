/*
 * Maps rows of t_driving_licenses_RFID to DriverLicenseRfid objects and back. The two Get
 * overloads, by driver id or by tag bytes, share the private Retrieve. Retrieve takes a fixed
 * WHERE fragment with its typed parameter and returns the row with the highest id. Insert and
 * Update share AddValues for the column parameters and write inside a wrapper opened with
 * ReadCommitted, which is committed only after the statement has run. The tag is kept both as
 * bytes and as hex text, converted through StringUtils in each direction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Reads, inserts, updates and deletes the RFID card of a driver in t_driving_licenses_RFID (one tag per row, the
    /// tag unique). Each public call opens its own connection. Written from 044's RFID and licence check wrappers.
    /// </summary>
    public class DriverLicenseRfidLoader
    {
        private readonly string _connectionString;

        public DriverLicenseRfidLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The driver's newest tag; null when the driver has none.
        /// </summary>
        public DriverLicenseRfid Get(long driverId)
        {
            return Retrieve("ix_driver = @key", new SqlParameter("@key", SqlDbType.BigInt) { Value = driverId });
        }

        /// <summary>
        /// The assignment of a tag; null when no driver has it.
        /// </summary>
        public DriverLicenseRfid Get(byte[] rfid)
        {
            // A null tag returns null before any connection is opened.
            if (rfid == null) return null;
            return Retrieve("RFID = @key", new SqlParameter("@key", SqlDbType.VarBinary, 50) { Value = rfid });
        }

        private DriverLicenseRfid Retrieve(string condition, SqlParameter key)
        {
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString))
            using (var command = new SqlCommand(@"
                SELECT TOP 1 id, ix_driver, check_interval, RFID, date_creation, tima_badge, tima_active
                FROM t_driving_licenses_RFID WHERE " + condition + " ORDER BY id DESC", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                command.Parameters.Add(key);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read()) return null;
                    // The tag column may be null; then both Rfid and RfidString stay null and no
                    // hex conversion is attempted.
                    var rfid = reader.GetFieldValue<byte[]>(DriverLicenseRfid.RfidColumn, null);
                    return new DriverLicenseRfid
                    {
                        Id = reader.GetFieldValue<long>(DriverLicenseRfid.IdColumn),
                        DriverId = reader.GetFieldValue<long>(DriverLicenseRfid.DriverIdColumn),
                        CheckInterval = reader.GetFieldValue<int>(DriverLicenseRfid.CheckIntervalColumn, 0),
                        Rfid = rfid,
                        RfidString = rfid == null ? null : StringUtils.ByteArrayToHexString(rfid),
                        DateCreation = reader.GetFieldValue<DateTime>(DriverLicenseRfid.DateCreationColumn),
                        TimaBadge = reader.GetFieldValue<string>(DriverLicenseRfid.TimaBadgeColumn, null),
                        TimaActive = reader.GetFieldValue<byte>(DriverLicenseRfid.TimaActiveColumn, 0),
                    };
                }
            }
        }

        /// <summary>
        /// Inserts the tag (its Id is set from the identity); a tag given only as hex text is converted. False when no
        /// row was written.
        /// </summary>
        public bool Insert(DriverLicenseRfid entity)
        {
            // When only the hex text is filled in, it is turned into bytes before the insert, so
            // callers may supply either form; when both are set, the bytes are written as they
            // are.
            if (entity.Rfid == null && entity.RfidString != null)
                entity.Rfid = StringUtils.HexStringToByteArray(entity.RfidString);
            // An unset creation date (DateTime.MinValue) is replaced with the current UTC time
            // before the row is written, and the entity keeps that value.
            if (entity.DateCreation == default(DateTime))
                entity.DateCreation = DateTime.UtcNow;
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            using (var command = new SqlCommand(@"
                INSERT INTO t_driving_licenses_RFID (ix_driver, check_interval, RFID, date_creation, tima_badge, tima_active)
                OUTPUT inserted.id
                VALUES (@ix_driver, @check_interval, @RFID, @date_creation, @tima_badge, @tima_active)", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                AddValues(entity, command);
                object id = command.ExecuteScalar();
                // A null scalar means the OUTPUT clause produced no row; the method then returns
                // false without committing and leaves entity.Id unchanged.
                if (id == null) return false;
                entity.Id = Convert.ToInt64(id);
                sqlWrapper.CommitAndClose();
                return true;
            }
        }

        public bool Update(DriverLicenseRfid entity)
        {
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            using (var command = new SqlCommand(@"
                UPDATE t_driving_licenses_RFID SET ix_driver = @ix_driver, check_interval = @check_interval, RFID = @RFID,
                    date_creation = @date_creation, tima_badge = @tima_badge, tima_active = @tima_active
                WHERE id = @id", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                AddValues(entity, command);
                command.Parameters.AddWithValue("@id", entity.Id);
                bool updated = command.ExecuteNonQuery() > 0;
                sqlWrapper.CommitAndClose();
                return updated;
            }
        }

        /// <summary>
        /// Removes the driver's tags; false when the driver had none.
        /// </summary>
        public bool Delete(long driverId)
        {
            // Removes every row of the driver, not only the newest one that Get returns.
            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString))
            using (var command = new SqlCommand("DELETE FROM t_driving_licenses_RFID WHERE ix_driver = @driverId", sqlWrapper.Connection, sqlWrapper.Transaction))
            {
                command.Parameters.AddWithValue("@driverId", driverId);
                return command.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Shared by Insert and Update; the parameter names match both statements. Null bytes and a
        /// null badge are sent as DBNull so the columns get SQL NULL. RFID is typed VarBinary(50)
        /// explicitly, the same as the parameter Retrieve uses for tag lookups.
        /// </summary>
        private static void AddValues(DriverLicenseRfid entity, SqlCommand command)
        {
            command.Parameters.AddWithValue("@ix_driver", entity.DriverId);
            command.Parameters.AddWithValue("@check_interval", entity.CheckInterval);
            command.Parameters.Add("@RFID", SqlDbType.VarBinary, 50).Value = (object)entity.Rfid ?? DBNull.Value;
            command.Parameters.AddWithValue("@date_creation", entity.DateCreation);
            command.Parameters.AddWithValue("@tima_badge", (object)entity.TimaBadge ?? DBNull.Value);
            command.Parameters.AddWithValue("@tima_active", entity.TimaActive);
        }
    }
}
