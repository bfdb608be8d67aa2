/*
 * Persists and loads actuator rows in t_actuators and links each actuator to its identification
 * records through ActuatorsIdentificationsLoader. StoreActuatorsAsync walks the actuators of a
 * scan and calls StoreActuatorAsync for each. StoreActuatorAsync finds an existing actuator by
 * identification bytes, inserts or updates it, then merges the incoming identification's counters
 * and dates into the stored one. The private section at the end holds the plain SQL insert,
 * update, select and delete routines that every public path ends in. Callers supply the connection
 * and the optional transaction, and the class keeps no state of its own.
 */
using DradeVik.Tplus.Entities;
using System;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using TachoPlus.Parser;
using System.Linq;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Stateless helper: every method works only on the connection and transaction passed in, so
    /// several calls can share one transaction.
    /// </summary>
    public static class ActuatorsLoader
    {
        /// <summary>
        /// Public name of the table the statements below read and write.
        /// </summary>
        public const string TableName = "t_actuators";

        /// <summary>
        /// Resolves, saves and returns the database actuator for an incoming actuator, and stores
        /// its merged identification. The name is applied only when it is non-null; a null name
        /// leaves the stored name and validity dates untouched.
        /// </summary>
        internal static async Task<Actuator> StoreActuatorAsync(Actuator actuator, string name, SqlConnection connection, SqlTransaction transaction = null)
        {
            var tmpActuator = actuator;

            // A null identification is rejected before any database access.
            if (actuator.CurrentIdentification.Identification == null || actuator.CurrentIdentification.Identification.Length < 0)
            {
                throw new ArgumentOutOfRangeException("Actuator has no IdentityNumber");
            }

            // An actuator not yet marked as existing is matched by its identification bytes,
            // allowing the last two bytes to differ.
            if (!tmpActuator.IsNotNull)
            {
                tmpActuator = await RetrieveActuatorByBaseIDNumber(actuator.CurrentIdentification.Identification, connection, transaction)
                    .ConfigureAwait(true);
            }

            // With no match the incoming actuator is inserted; otherwise the found one is updated,
            // so its existing index is kept.
            if (!tmpActuator.IsNotNull)
            {
                tmpActuator = Store(actuator, connection, transaction);
            }
            else
            {
                tmpActuator = Store(tmpActuator, connection, transaction);
            }

            // An empty identification is replaced after the store, because the generated value is
            // built from the index the store has just assigned.
            if (actuator.CurrentIdentification.Identification.Length == 0)
            {
                actuator.CurrentIdentification.Identification = System.Text.Encoding.Default.GetBytes("TACHODISCS" + IxIdentificationPrefixes.FormatIxIdentification(tmpActuator.IxActuator));
            }

            // Try to find an ActuatorIdentification for the given IDNumber
            ActuatorsIdentifications existingActuatorIdentity = ActuatorsIdentificationsLoader.Retrieve(actuator.CurrentIdentification.Identification, connection, transaction);
            if (!existingActuatorIdentity.IsNotNull)
            {
                // There is no ActuatorIdentification for this base id number.
                // Probably a new version of the Actuator (Only manufacturer code changed).
                // Because it is a new entity we just reuse the one from the actuator.
                existingActuatorIdentity = actuator.CurrentIdentification;
                // The reused identification must point at the stored actuator's index before it is
                // saved, or it would reference the incoming, possibly unsaved, index.
                existingActuatorIdentity.Actuator.IxActuator = tmpActuator.IxActuator;
            }
            else
            {
                // Validity is taken from the incoming identification only when a name is supplied
                // and the stored record looks provisional: a "tmp_" name, a ValidFrom on or before
                // 1970-01-01, or a ValidFrom with a nonzero millisecond part.
                if (
                    name != null &&
                    (existingActuatorIdentity.Name.StartsWith("tmp_") ||
                    existingActuatorIdentity.ValidFrom <= new DateTime(1970, 1, 1) ||
                    existingActuatorIdentity.ValidFrom.Millisecond != 0
                    ))
                {
                    if (existingActuatorIdentity.Name.StartsWith("tmp_"))
                        existingActuatorIdentity.Name = name;
                    existingActuatorIdentity.ValidFrom = actuator.CurrentIdentification.ValidFrom;
                    existingActuatorIdentity.ValidUntil = actuator.CurrentIdentification.ValidUntil;
                    existingActuatorIdentity.Comment = "Updated from Card" + DateTime.Now.ToShortDateString();
                }

                // Write some statistics to the ActuatorsIdentification
                existingActuatorIdentity.RefCount = existingActuatorIdentity.RefCount + actuator.CurrentIdentification.RefCount;
                // Counts are summed, not replaced: a stored DiscCount of 3 plus an incoming 2 is
                // saved as 5.
                existingActuatorIdentity.DiscCount = existingActuatorIdentity.DiscCount + actuator.CurrentIdentification.DiscCount;
                // The later collection time wins; a null incoming value never clears a stored one.
                if (existingActuatorIdentity.LastCollectionDateTime == null || (actuator.CurrentIdentification.LastCollectionDateTime != null && existingActuatorIdentity.LastCollectionDateTime < actuator.CurrentIdentification.LastCollectionDateTime))
                    existingActuatorIdentity.LastCollectionDateTime = actuator.CurrentIdentification.LastCollectionDateTime;

                // Last settime between current value and value from file
                if (
                    (existingActuatorIdentity.LastInsertedEventDateTime != null
                        && actuator.CurrentIdentification.LastInsertedEventDateTime != null
                        && actuator.CurrentIdentification.LastInsertedEventDateTime.Value.Year < 2106
                        && (existingActuatorIdentity.LastInsertedEventDateTime < actuator.CurrentIdentification.LastInsertedEventDateTime
                            || existingActuatorIdentity.LastInsertedEventDateTime.Value.Year == 2106
                        )
                    )
                )
                    existingActuatorIdentity.LastInsertedEventDateTime = actuator.CurrentIdentification.LastInsertedEventDateTime;

                // Ignore manuel events on actuators are ignored, highest ManualEventsignoredUntil wins
                if (
                    (actuator.CurrentIdentification.ManualEventsIgnoredUntil != null
                        && actuator.CurrentIdentification.ManualEventsIgnoredUntil.Value.Year < 2106
                        && (existingActuatorIdentity.ManualEventsIgnoredUntil == null
                            || existingActuatorIdentity.ManualEventsIgnoredUntil < actuator.CurrentIdentification.ManualEventsIgnoredUntil
                            || existingActuatorIdentity.ManualEventsIgnoredUntil.Value.Year == 2106
                        )
                    )
                )
                    existingActuatorIdentity.ManualEventsIgnoredUntil = actuator.CurrentIdentification.ManualEventsIgnoredUntil;
            }

            // The identification is saved last, and the result returned replaces the actuator's
            // current identification.
            tmpActuator.CurrentIdentification = await ActuatorsIdentificationsLoader.StoreAsync(existingActuatorIdentity, connection, transaction);
            return tmpActuator;
        }


        /// <summary>
        /// Saves every actuator of a scan and copies the resulting database index back onto each
        /// in-memory actuator.
        /// </summary>
        internal static async Task StoreActuatorsAsync(ScanData scanData, Actuator dummyActuator, SqlConnection connection, SqlTransaction transaction)
        {
            if (scanData.ActuatorsDictionary != null)
            {
                foreach (var actuator in scanData.ActuatorsDictionary?.EntitiesDictionary.Values)
                {
                    // Dummy identifications are not stored; they take the index of the shared
                    // dummy actuator passed in.
                    if (actuator.CurrentIdentification.IsThisDummy())
                    {
                        actuator.SetIdFromActuator(dummyActuator);
                        continue;
                    }

                    string actuatorName = null;
                    // Only vehicle unit, file revisor and control card scans pass a name, so only
                    // these may rename temporary identifications or reset their validity.
                    if (scanData.ReferenceData.Type == GaltaFen.DataContract.ReferenceTypes.VehicleUnit || scanData.ReferenceData.Type == GaltaFen.DataContract.ReferenceTypes.FileRevisor || scanData.ReferenceData.Type == GaltaFen.DataContract.ReferenceTypes.ControlCard)
                        actuatorName = actuator.Name;

                    var dbActuator = await StoreActuatorAsync(actuator, actuatorName, connection, transaction).ConfigureAwait(false);
                    actuator.SetIdFromActuator(dbActuator);
                    actuatorName = null;
                }
            }
        }
        /// <summary>
        /// wrapper for StoreActuatorAsync, not good, discouraged
        /// </summary>
        /// <param name="actuator">actuator</param>
        /// <param name="name">actuator name</param>
        /// <param name="connection">conn</param>
        /// <param name="transaction">tran</param>
        public static Actuator StoreActuator(Actuator actuator, string name, SqlConnection connection, SqlTransaction transaction)
        {
            Actuator resultActuator = null;
            // Blocks the caller until StoreActuatorAsync finishes; the callback copies the task
            // result into the local that is returned.
            using (var asynchelper = AsyncBridge.AsyncHelper.Wait)
            {
                asynchelper.Run(StoreActuatorAsync(actuator, name, connection, transaction)
                    , (res) =>
                    {
                        resultActuator = res;
                    }
                );
            }
            return resultActuator;
        }

            

        /// <summary>
        /// Returns the Dummy Actuator used, tries to create it, if it does not exist
        /// </summary>
        /// <param name="connectionString">connectionString</param>
        /// <returns>actuator</returns>
        public static async Task<Actuator> RetrieveActuatorDummySync(string connectionString)
        {
            // Opens a connection of its own, with no transaction, and disposes it once the lookup
            // has been awaited.
            using (var wrapper = new SqlConnectionWrapper(connectionString))
            {
                return await RetrieveActuatorDummy(wrapper.Connection, null); ;
            }
        }

        /// <summary>
        /// Returns the Dummy Actuator used, tries to create it, if it does not exist
        /// </summary>
        /// <param name="connection">sql connection</param>
        /// <param name="transaction">sql transaction</param>
        /// <returns>actuator</returns>
        public static async Task<Actuator> RetrieveActuatorDummy(SqlConnection connection, SqlTransaction transaction)
        {
            // Looks up the dummy by its fixed identification first, so it is created only when no
            // stored row exists yet.
            Actuator dummyActuator = await RetrieveActuatorByIDNumberAsync(ActuatorsIdentifications.DummyIdentitity, connection, transaction);
            if (!dummyActuator.IsNotNull)
            {
                dummyActuator = ActuatorsIdentifications.GetDummyActuator();
                // The new dummy is stored through the blocking wrapper with a null name, so no
                // name or validity change is applied.
                dummyActuator = ActuatorsLoader.StoreActuator(dummyActuator, null, connection, transaction);
            }
            return dummyActuator;
        }

        /// <summary>
        /// Finds an actuator by exact identification, then by identification with the last two
        /// bytes treated as wildcards.
        /// </summary>
        private static async Task<Actuator> RetrieveActuatorByBaseIDNumber(byte[] actuatorIDNumber, SqlConnection connection, IDbTransaction transaction)
        {
            // Fewer than two bytes cannot be masked, so a placeholder with index -1 is returned
            // instead.
            if (actuatorIDNumber == null || actuatorIDNumber.Length < 2)
                return Actuator.CreateDeep(-1);

            var actuator = await RetrieveActuatorByIDNumberAsync(actuatorIDNumber, connection, transaction);
            if (!actuator.IsNotNull)
            {
                // The input is copied so the caller's array keeps its original last two bytes.
                byte[] sqlid = new byte[actuatorIDNumber.Length];
                actuatorIDNumber.CopyTo(sqlid, 0);
                // 0x5f is the underscore, which LIKE matches against any single character; "ABC12"
                // becomes "ABC__" and matches "ABC07".
                sqlid[sqlid.Length - 1] = 0x5f; //_
                sqlid[sqlid.Length - 2] = 0x5f; //_
                ActuatorsIdentifications actuatorid = ActuatorsIdentificationsLoader.Retrieve(sqlid, " where ix_identification like @ix_identification ", connection, transaction);
                if (actuatorid.Actuator.IsNotNull)
                    actuator = actuatorid.Actuator;
            }

            return actuator;
        }


        /// <summary>
        /// Loads the actuator row, then attaches its current identification as a second query.
        /// </summary>
        public static Actuator RetrieveActuatorByPK(long pk, SqlConnection connection, IDbTransaction transaction = null)
        {
            var actuator = Retrieve(pk, connection, transaction);
            actuator.CurrentIdentification = ActuatorsIdentificationsLoader.RetreiveCurrentIdentificationOf(actuator.IxActuator, connection, transaction);
            return actuator;
        }

        public static async Task<Actuator> RetrieveActuatorByPKAsync(long pk, SqlConnection connection, IDbTransaction transaction = null)
        {
            var actuator = await RetrieveAsync(pk, connection, transaction).ConfigureAwait(true);
            actuator.CurrentIdentification =await  ActuatorsIdentificationsLoader.RetreiveCurrentIdentificationOfAsync(actuator.IxActuator, connection, transaction);
            return actuator;
        }


        /// <summary>
        /// Returns a placeholder with index -1 when either the identification or the actuator row
        /// is missing; callers test IsNotNull rather than null.
        /// </summary>
        internal static async Task<Actuator> RetrieveActuatorByIDNumberAsync(byte[] actuatorIDNumber, SqlConnection connection, IDbTransaction transaction)
        {
            // The identification lookup runs synchronously; only the actuator row is read
            // asynchronously.
            ActuatorsIdentifications entity = ActuatorsIdentificationsLoader.Retrieve(actuatorIDNumber, connection, transaction);
            if (entity.IsNotNull)
            {
                var actuator = await RetrieveAsync(entity.IxActuator, connection, transaction).ConfigureAwait(true);
                if (actuator != null && actuator.IsNotNull)
                {
                    // The identification that matched is attached as current, not reloaded.
                    actuator.CurrentIdentification = entity;
                    return actuator;
                }
            }
            return Actuator.CreateDeep(-1);
        }

        /// <summary>
        /// Blocking counterpart of RetrieveActuatorByIDNumberAsync with the same placeholder
        /// result.
        /// </summary>
        public static Actuator RetrieveActuatorByIDNumber(byte[] actuatorIDNumber, SqlConnection connection, IDbTransaction transaction = null)
        {
            ActuatorsIdentifications entity = ActuatorsIdentificationsLoader.Retrieve(actuatorIDNumber, connection, transaction);
            if (entity.IsNotNull)
            {
                var actuator = Retrieve(entity.IxActuator, connection, transaction);
                if (actuator != null && actuator.IsNotNull)
                {
                    actuator.CurrentIdentification = entity;
                    return actuator;
                }
            }
            return Actuator.CreateDeep(-1);
        }

        /// <summary>
        /// Returns the same instance it was given, now carrying its index and IsNotNull flag from
        /// the write.
        /// </summary>
        internal static Actuator Store(Actuator act, SqlConnection connection, SqlTransaction transaction = null)
        {
            InsertOrUpdate(act, connection, transaction);
            return act;
        }

        internal static Actuator Retrieve(long ixActuator, SqlConnection conn, IDbTransaction tran)
        {
            // The cast selects the private SqlTransaction overload; a null transaction passes, any
            // other IDbTransaction type throws InvalidCastException.
            return Retrieve(ixActuator, conn, (SqlTransaction)tran);
        }

        internal static async Task<Actuator> RetrieveAsync(long ixActuator, SqlConnection conn, IDbTransaction tran)
        {
            return await RetrieveAsync(ixActuator, conn, (SqlTransaction)tran).ConfigureAwait(true);
        }

        #region private functions DAL
        private static bool Delete(long ixActuator, SqlConnection conn, SqlTransaction tran)
        {
            // Deletes by primary key only; related identification rows are not touched here.
            using (SqlCommand sqlc = new SqlCommand(@"
                    delete from t_actuators where ix_actuator = @ix_actuator
                    ", conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@ix_actuator", ixActuator);
                // True only when a row was actually removed.
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Maps the current reader row to an actuator; the reader must already be positioned on a
        /// row.
        /// </summary>
        private static Actuator Create(SqlDataReader reader)
        {
            Actuator act = Actuator.CreateDeep(-1);

            // ix_actuator is unboxed straight to long, so the column must hold a 64-bit integer.
            act.IxActuator = (long)reader.GetValue(reader.GetOrdinal("ix_actuator"));
            short? atype = LoaderHelpers.Def<short?>(reader.GetValue(reader.GetOrdinal("atype")), null);
            // A null atype column maps to UndefinedActuator instead of failing the cast.
            act.Type = atype.HasValue ? (Tplus.TachographBaseTypes.Enums.ActuatorTypes)(ushort)atype.Value : Tplus.TachographBaseTypes.Enums.ActuatorTypes.UndefinedActuator;
            // A non-negative index marks the actuator as present in the database.
            act.IsNotNull = (act.IxActuator >= 0);

            return act;
        }

        private static bool InsertOrUpdate(Actuator act, SqlConnection connection, SqlTransaction tran)
        {

            string stmt;
            // A negative index marks a new actuator: one id is allocated and an insert is issued;
            // otherwise the atype column is updated.
            if (act.IxActuator < 0)
            {
                // The id is set on the actuator before the insert, so AddValues writes the
                // allocated value.
                act.IxActuator = LoaderHelpers.AllocateIds(AllocateIdTable.TActuators, 1, connection, tran);
                stmt = "insert into t_actuators ( ix_actuator, atype )  values  ( @ix_actuator,@atype)";
            }
            else
            {
                stmt = @"
                    update t_actuators set atype = @atype where ix_actuator =  @ix_actuator;
                ";
            }
            using (var sqlcw = new SqlCommandWrapper(stmt, connection, tran))
            {
                var sqlc = sqlcw.Command;
                AddValues(act, sqlc);
                // An update that matches no row leaves IsNotNull false.
                act.IsNotNull = (sqlc.ExecuteNonQuery() > 0);
                sqlcw.CommitAndClose();
            }
            return act.IsNotNull;

        }

        /// <summary>
        /// Deletes only actuators that have an index, and marks the instance as absent even when no
        /// row was removed.
        /// </summary>
        public static bool Delete(Actuator act, SqlConnection conn, SqlTransaction tran)
        {
            if (act.IxActuator >= 0)
            {
                var retvalue = Delete(act.IxActuator, conn, tran);
                act.IsNotNull = false;
                return retvalue;
            }

            return false;
        }



        /// <summary>
        /// Returns null for a negative index or a missing row, unlike the ID-number lookups, which
        /// return a placeholder.
        /// </summary>
        private static Actuator Retrieve(long ixActuator, SqlConnection conn, SqlTransaction tran)
        {
            if (ixActuator >= 0)
            {
                using (SqlCommand sqlc = new SqlCommand(@"select ix_actuator, atype from t_actuators where ix_actuator = @ix_actuator", conn, tran))
                {
                    sqlc.CommandTimeout = 300;
                    sqlc.Parameters.Add("@ix_actuator", SqlDbType.Int).Value = ixActuator;
                    // Only the first row is read; ix_actuator is the primary key, so at most one
                    // row is expected.
                    using (SqlDataReader reader = sqlc.ExecuteReader())
                    {
                        if (!reader.Read())
                            return null;

                        return Create(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Asynchronous twin of the private Retrieve with the same null results.
        /// </summary>
        private static async Task<Actuator> RetrieveAsync(long ixActuator, SqlConnection conn, SqlTransaction tran)
        {
            if (ixActuator < 0)
                return null;

            using (var sqlc = new SqlCommand(@"select ix_actuator, atype from t_actuators where ix_actuator = @ix_actuator", conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.Add("@ix_actuator", SqlDbType.Int).Value = ixActuator;
                using (SqlDataReader reader = await sqlc.ExecuteReaderAsync())
                {
                    if (!(await reader.ReadAsync()))
                        return null;

                    return Create(reader);
                }
            }
        }
        /// <summary>
        /// Binds the two columns shared by the insert and update statements; the type enum is
        /// written as a short.
        /// </summary>
        private static void AddValues(Actuator a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@ix_actuator", a.IxActuator);
            sqlc.Parameters.AddWithValue("@atype", (short)a.Type);
        }

        #endregion
    }
}
