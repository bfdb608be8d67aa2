/*
 * Reads, inserts and deletes rows of t_driving_licenses_checks for a driver. An instance holds
 * only a connection string, and each public call opens its own SqlConnectionWrapper and passes its
 * connection and transaction down to the private helpers. Reading goes from Get to Retrieve to
 * Create, with Retrieve attaching a display text for each check's type. Writing goes from the
 * public Save to the private Save to AddValues, and the public Save commits only when the insert
 * hands back a positive id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using DradeVik.Resources;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Factories
{
    public class DriverLicenseCheckLoader
    {
        private readonly string _connectionString;

        public DriverLicenseCheckLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The WHERE clause is a constant appended to the base SELECT in Retrieve, while the driver
        /// id travels as a BigInt parameter. A driver with no checks gets an empty list.
        /// </summary>
        public IEnumerable<DriverLicenseCheck> Get(long driverId)
        {
            const string condition = @"
WHERE 
    ix_driver = @driverId";

            #region SQL CONNECTION

            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString))
            {
                return this.Retrieve(sqlWrapper.Connection, sqlWrapper.Transaction, condition,
                    new[] { new SqlParameter("@driverId", SqlDbType.BigInt) { Value = driverId } });
            }

            #endregion
        }

        /// <summary>
        /// Both ids must match, so a checkId that belongs to another driver deletes nothing and the
        /// call returns false. True means at least one row was removed.
        /// </summary>
        public bool Delete(long driverId, long checkId)
        {
            const string sql = "DELETE FROM t_driving_licenses_checks WHERE id = @checkId AND ix_driver = @driverId;";

            #region SQL CONNECTION

            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString))
            {
                using (var command = new SqlCommand(sql, sqlWrapper.Connection, sqlWrapper.Transaction))
                {
                    command.Parameters.Add(new SqlParameter("@checkId", SqlDbType.BigInt) { Value = checkId });
                    command.Parameters.Add(new SqlParameter("@driverId", SqlDbType.BigInt) { Value = driverId });

                    return command.ExecuteNonQuery() > 0;
                }
            }

            #endregion
        }

        /// <summary>
        /// The insert runs in a ReadCommitted transaction. The entity's Id is set by the inner Save
        /// whether or not this call then commits.
        /// </summary>
        public bool Save(DriverLicenseCheck entity)
        {
            #region SQL CONNECTION

            using (var sqlWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (this.Save(entity, sqlWrapper.Connection, sqlWrapper.Transaction))
                {
                    sqlWrapper.CommitAndClose();
                    return true;
                }
                else
                {
                    // A zero or negative id from the insert leads here, and the transaction is
                    // rolled back.
                    sqlWrapper.Transaction.Rollback();
                    return false;
                }
            }

            #endregion
        }

        /// <summary>
        /// condition is concatenated into the SQL text, so any values it needs must arrive as
        /// entries in parameters rather than inline.
        /// </summary>
        private IEnumerable<DriverLicenseCheck> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            var sql = @"
SELECT
     id
    ,ix_driver
    ,date_creation
    ,RFID
    ,type
    ,remarks
FROM
    t_driving_licenses_checks
" + condition + ";"
                ;

            var result = new List<DriverLicenseCheck>();

            #region SQL CONNECTION

            using (var command = new SqlCommand(sql, conn, tran))
            {
                command.CommandTimeout = 60;
                command.Parameters.AddRange(parameters);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var entity = this.Create(reader);
                        string typeText;
                        var checkType = (Enum_rfid_checks_types)entity.Type;
                        // For the assigned_RFID type the text depends on the RFID bytes: a
                        // non-empty array gives the text for a newly assigned RFID, while null or
                        // empty gives the text for a removed one, since comparing a null Length
                        // with 0 is false. Every other type takes its text from
                        // Driving_licenses_checkRow.GetCheckTypeText.
                        if (checkType == Enum_rfid_checks_types.assigned_RFID)
                        {
                            typeText = entity.Rfid?.Length > 0
                                ? TextResources.GetText(4658, "Neue RFID zugewiesen")
                                : TextResources.GetText(7502, "RFID entfernt");
                        }
                        else
                        {
                            typeText = Driving_licenses_checkRow.GetCheckTypeText(checkType);
                        }

                        entity.TypeText = typeText;
                        result.Add(entity);
                    }
                }
            }

            #endregion

            return result;
        }

        /// <summary>
        /// columnNamePrefix is put in front of every column name; the only caller here passes none.
        /// The RFID column is read twice, once as raw bytes and once turned into a hex string for
        /// RfidString.
        /// </summary>
        private DriverLicenseCheck Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            var entity = new DriverLicenseCheck
            {
                Id = reader.GetFieldValue<long>(columnNamePrefix + "id"),
                DriverId = reader.GetFieldValue<long>(columnNamePrefix + "ix_driver"),
                DateCreation = reader.GetFieldValue<DateTime>(columnNamePrefix + "date_creation"),
                Rfid = reader.GetFieldValue<byte[]>(columnNamePrefix + "RFID"),
                RfidString = StringUtils.ByteArrayToHexString(reader.GetFieldValue<byte[]>(columnNamePrefix + "RFID")),
                Type = reader.GetFieldValue<int>(columnNamePrefix + "type"),
                Remarks = reader.GetFieldValue<string>(columnNamePrefix + "remarks"),
            };

            return entity;
        }

        /// <summary>
        /// OUTPUT INSERTED.id makes the new identity the scalar result, which Convert.ToInt64
        /// stores as the entity's Id; success means that Id is above 0.
        /// </summary>
        private bool Save(DriverLicenseCheck entity, SqlConnection conn, SqlTransaction tran)
        {
            bool result;

            const string sql = @"
INSERT INTO t_driving_licenses_checks (
    ix_driver
    ,date_creation
    ,RFID
    ,type
    ,remarks
) OUTPUT INSERTED.id
VALUES (
    @ix_driver
    ,@date_creation
    ,@RFID
    ,@type
    ,@remarks
);"
            ;

            using (var command = new SqlCommand(sql, conn, tran))
            {
                command.CommandTimeout = 300;
                this.AddValues(entity, command);

                entity.Id = Convert.ToInt64(command.ExecuteScalar());
                result = entity.Id > 0;
            }

            return result;
        }

        /// <summary>
        /// RFID is written from RfidString, not from the Rfid byte array, so a caller must set the
        /// hex string for the value to be stored. Blank or whitespace-only RfidString and Remarks
        /// become NULL; remarks is sized as NVarChar(50) and RFID as VarBinary(50).
        /// </summary>
        private void AddValues(DriverLicenseCheck entity, SqlCommand command)
        {
            command.Parameters.Add(new SqlParameter("@ix_driver", SqlDbType.BigInt)).Value = entity.DriverId;
            command.Parameters.Add(new SqlParameter("@date_creation", SqlDbType.DateTime)).Value = entity.DateCreation;
            if (string.IsNullOrWhiteSpace(entity.RfidString))
            {
                command.Parameters.Add(new SqlParameter("@RFID", SqlDbType.VarBinary, 50)).Value = DBNull.Value;
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@RFID", SqlDbType.VarBinary, 50)).Value = StringUtils.HexStringToByteArray(entity.RfidString);
            }
            command.Parameters.Add(new SqlParameter("@type", SqlDbType.Int)).Value = entity.Type;
            if (string.IsNullOrWhiteSpace(entity.Remarks))
            {
                command.Parameters.Add(new SqlParameter("@remarks", SqlDbType.NVarChar, 50)).Value = DBNull.Value;
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@remarks", SqlDbType.NVarChar, 50)).Value = entity.Remarks;
            }
        }
    }
}
