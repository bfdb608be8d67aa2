/*
 * Reads, updates and refreshes rows of t_actuators_ids joined with their actuator, driver and
 * group, and maps each row into an ActuatorsIdentifications object. Every read goes through the
 * full Retrieve overload: it builds SQL with GetSqlRetrieve from a caller-supplied where clause
 * and an optional row limit, then turns each row into an object with Create. GetByIdList and the
 * by-id Retrieve build that where clause from integers. Update writes one object per call with
 * GetUpdateSql and AddValues, whose parameter names must agree. Further helpers fill the last
 * inserted event time from t_events_base, sort identifications by validity start, and fill sparse
 * objects from the database. All commands run on the connection and transaction the caller passes
 * in.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Tplus;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;

namespace Tplus.Server.DBEntities.SqlLoaders
{
    public static class ActuatorsIdentificationsLoaderServer
    {
        public static List<ActuatorsIdentifications> GetByIdList(List<int> idsList, SqlConnection conn, SqlTransaction tran)
        {
            // An empty list returns at once, because joining nothing would produce the invalid
            // clause "in ()".
            if (idsList.Count == 0)
            {
                return new List<ActuatorsIdentifications>();
            }

            // The ids are integers, so the joined text holds only digits, minus signs and commas,
            // e.g. [3, 7] gives "where id in (3,7)"; count 0 leaves the row count unlimited.
            string Ids = string.Join(",", idsList.ConvertAll(x => x.ToString()).ToArray());
            return Retrieve(string.Format("where id in ({0})", Ids), null, 0, conn, tran);
        }

        public static ActuatorsIdentifications Retrieve(int id, SqlConnection conn, SqlTransaction tran)
        {
            // A negative id, like an id with no row, yields a freshly created object instead of
            // null, so callers always get an instance back.
            if (id < 0)
            {
                return ActuatorsIdentifications.CreateDeep();
            }

            // Count 1 adds top(1) to the select, so at most one row is read.
            List<ActuatorsIdentifications> result = Retrieve(string.Format("where id = {0}", id), null, 1, conn, tran);
            if (result.Count < 1)
            {
                return ActuatorsIdentifications.CreateDeep();
            }

            return result[0];
        }

        internal static List<ActuatorsIdentifications> Retrieve(string cond, byte[] identification, int count, SqlConnection conn, SqlTransaction tran)
        {
            return Retrieve(cond, identification, count, null, conn, tran);
        }

        internal static List<ActuatorsIdentifications> Retrieve(string cond, byte[] identification, int count, DateTime? day, SqlConnection conn, SqlTransaction tran)
        {
            var res = new List<ActuatorsIdentifications>();
            using (var cmd = new SqlCommand(GetSqlRetrieve(cond, count), conn, tran))
            {
                cmd.CommandTimeout = 300; //We don't want timeout here. 
                if (identification != null)
                    cmd.Parameters.AddWithValue("@ix_identification", identification);
                if (day.HasValue)
                    cmd.Parameters.AddWithValue("@day", day.Value);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var newAi = Create(reader);
                        res.Add(newAi);
                    }
                }
            }
            return res;
        }

        internal static string GetSqlRetrieve(string cond, int count)
        {
            // A count above zero adds top(n), e.g. count 5 gives "select top(5) actuator"; zero or
            // less adds nothing. cond goes between the joins and the order by, so it must be a
            // where clause or empty, and it may use the aliases actuator, drv and grp.
            // ix_identification is cast to varbinary(30) so that Create can read it as a byte
            // array. The case takes the first branch that matches, so a barred DUMMY row sorts as
            // 6. Ascending type_sort puts other identifications first, then TIME, TACHO, CTIC,
            // barred and DUMMY ones; within a group the latest validuntil comes first. The country
            // is the driver's own value, else the group's default for drivers, else null.
            return @"
                    select "
                        + (count > 0 ? string.Format("top({0})", count) : "") + @" actuator
                        , cast(ix_identification as varbinary(30)) as ix_identification
                        , actuator.atype
                        , t_actuators_ids.id_name
                        , t_actuators_ids.validfrom
                        , t_actuators_ids.validuntil
                        , t_actuators_ids.barredsince
                        , t_actuators_ids.comment
                        , t_actuators_ids.id
                        , t_actuators_ids.lastCollectionDateTime
                        , t_actuators_ids.lastInsertedEventDateTime
                        , t_actuators_ids.manualEventsIgnoredUntil
                        , t_actuators_ids.refcount
                        , t_actuators_ids.disccount
                        , t_actuators_ids.stamp
                        , case when t_actuators_ids.ix_identification like 'DUMMY%' then 6
                                when t_actuators_ids.barredsince < getdate() then 5
                                when t_actuators_ids.ix_identification like 'CTIC%' then 4
                                when t_actuators_ids.ix_identification like 'TACHO%' then 3
                                when t_actuators_ids.ix_identification like 'TIME%' then 1 
                                
                                else 0 end as type_sort

                        , coalesce(drv.country_establishment, grp.country_establishment_drivers) as country_establishment
                    from t_actuators_ids
                    inner join t_actuators actuator on actuator.ix_actuator = t_actuators_ids.actuator
                    left join t_drivers drv on drv.ix_driver = t_actuators_ids.actuator
                    left join t_groups grp on grp.ix_group = drv.groupid
                    " + cond + @" 
                    
                    order by 
                        type_sort, validuntil desc, id_name, ix_identification desc
                ";
        }

        internal static void Update(List<ActuatorsIdentifications> list, SqlConnection conn, SqlTransaction tran)
        {
            // Writes items one at a time in list order; the per-item result is ignored, and an
            // exception stops the loop with the earlier items already written in the transaction.
            foreach (var ai in list)
            {
                Update(ai, conn, tran);
            }
        }

        /// <summary>
        /// Note, ActuatorIdentification objects gets id from database if new and IsNotNull flag set true for objects always. 
        /// We still cannot return whether object was updated or inserted.
        /// </summary>
        internal static bool Update(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran)
        {
            // Only an UPDATE keyed on ai.Id is issued, so IsNotNull becomes true only when a row
            // with that id exists; an id with no row leaves it false.
            using (var cmd = new SqlCommand(GetUpdateSql(ai), conn, tran))
            {
                cmd.CommandTimeout = 300; //We don't want timeout here;
                AddValues(ai, cmd);
                ai.IsNotNull = cmd.ExecuteNonQuery() >= 1;
                return ai.IsNotNull;
            }
        }

        internal static string GetUpdateSql(ActuatorsIdentifications ai)
        {
            // ai.Name must not be null, since StartsWith is called on it; a name beginning with
            // "tmp_" keeps the stored id_name.
            bool IsName_sync = ai.Name.StartsWith("tmp_");
            // A ValidFrom with non-zero milliseconds, e.g. 08:00:00.250, keeps the stored
            // validfrom and validuntil.
            bool IsTimeNull = ai.ValidFrom.Millisecond != 0;

            string updateCmd = @"
                       update t_actuators_ids set  ";

            // Each optional fragment ends in a comma and the fixed part starts at [actuator], so
            // the SET list stays valid whichever fragments are left out. AddValues still adds the
            // parameters of the omitted columns.
            if (!IsName_sync)
                updateCmd += @"
                            [id_name] = @id_name, ";
            if (!IsTimeNull)
                updateCmd += @"
                            [validfrom] = @validfrom,
                            [validuntil] = @validuntil, ";
            // A null Comment keeps the stored comment.
            if (ai.Comment != null)
                updateCmd += @"
                            [comment] = @comment, ";

            updateCmd += @"
                            [actuator] = @actuator
                            ,[ix_identification] = @ix_identification
                            ,[barredsince] = @barredsince
                            ,[refcount] = @refcount
                            ,[disccount] = @disccount
                            ,[lastCollectionDateTime] = @lastCollectionDateTime
                            ,[lastInsertedEventDateTime] = @lastInsertedEventDateTime
                            ,manualEventsIgnoredUntil = @manualEventsIgnoredUntil
                      where [id] = @id;
                    ";
            return updateCmd;
        }

        internal static void LoadUpdateActuatorIdentificationLastInsertedEventDateTime(Dictionary<int, ActuatorsIdentifications> actuatorIdsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            // Only identifications whose LastInsertedEventDateTime is null are refreshed; the
            // others keep their value.
            List<string> actuatorIdsWithNullValue = new List<string>() ;
            foreach (var keyValuePair in actuatorIdsDictionary)
            {
                if (keyValuePair.Value.LastInsertedEventDateTime == null)
                    actuatorIdsWithNullValue.Add(keyValuePair.Value.Id.ToString());
            }

            // Nothing to refresh means no query is sent.
            if (actuatorIdsWithNullValue.Count == 0)
                return;

            // Event subtypes are cast to ushort and written as decimal numbers for the IN list.
            string[] insertedEventDatTypes = Array.ConvertAll(EventBase.InsertedEventSubTypes, x => Convert.ToString((ushort)x));
            string insertedEventDatTypesStr = string.Join(",", insertedEventDatTypes) ?? "";
            string actuatorIdStr = string.Join(",", actuatorIdsWithNullValue.ToArray()) ?? "";
            // The CTE takes the latest edatetime per actuator among inserted event subtypes. The
            // inner join means an identification with no such event keeps a null value in the
            // table. The final SELECT reads back every listed id, whether updated or not.
            var sqlSelect = @"  
                ;WITH lastInsertedEventCTE AS (
	                SELECT actuator_id, MAX(ev.edatetime) as edatetime
	                FROM t_events_base ev
	                WHERE ev.esubtype in (" + insertedEventDatTypesStr + @") 
	                GROUP BY actuator_id
                )
	                UPDATE t_actuators_ids
	                SET lastInsertedEventDateTime = lastInsertedEventCTE.edatetime
	                FROM t_actuators_ids actT
	                INNER JOIN lastInsertedEventCTE ON actT.Id = lastInsertedEventCTE.actuator_id
	                WHERE actT.id = lastInsertedEventCTE.actuator_id
	                and actT.id in (" + actuatorIdStr + @");                

                SELECT id, lastInsertedEventDateTime
                FROM t_actuators_ids
                WHERE id IN (" + actuatorIdStr + @");
            ";

            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.Transaction = tran;
                cmd.CommandText = sqlSelect;
                // The UPDATE returns no result set, so the reader starts on the SELECT's rows.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int id = reader.GetInt32(reader.GetOrdinal("id"));
                        object lastInsertedEventDateTimeObj = reader.GetValue(reader.GetOrdinal("lastInsertedEventDateTime"));
                        DateTime? lastInsertedEventDateTime = EntityRow.Def(lastInsertedEventDateTimeObj, (DateTime?)null);
                        // Looks up by the row id, so each dictionary key must equal its object's
                        // Id or the indexer throws KeyNotFoundException.
                        actuatorIdsDictionary[id].LastInsertedEventDateTime = lastInsertedEventDateTime;
                    }
                }
            }
        }

        internal static void AddValues(ActuatorsIdentifications ai, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@actuator", ai.IxActuator);
            sqlc.Parameters.AddWithValue("@ix_identification", ai.Identification);
            sqlc.Parameters.AddWithValue("@id_name", ai.Name);
            sqlc.Parameters.AddWithValue("@validfrom", ai.ValidFrom);
            sqlc.Parameters.AddWithValue("@validuntil", ai.ValidUntil);
            sqlc.Parameters.AddWithValue("@barredsince", ai.BarredSince);
            sqlc.Parameters.AddWithNullableValue("@comment", ai.Comment);
            sqlc.Parameters.AddWithValue("@refcount", ai.RefCount);
            sqlc.Parameters.AddWithValue("@disccount", ai.DiscCount);
            sqlc.Parameters.AddWithNullableValue("@lastCollectionDateTime", ai.LastCollectionDateTime);
            sqlc.Parameters.AddWithNullableValue("@lastInsertedEventDateTime", ai.LastInsertedEventDateTime);
            sqlc.Parameters.AddWithNullableValue("@manualEventsIgnoredUntil", ai.ManualEventsIgnoredUntil);
            sqlc.Parameters.AddWithValue("@id", ai.Id);
        }

        internal static ActuatorsIdentifications Create(SqlDataReader reader)
        {
            ActuatorsIdentifications ai = ActuatorsIdentifications.CreateDeep();
            // The unboxing casts need exact column types: actuator read as long, atype as short,
            // and refcount, disccount and id as int. Any other type throws InvalidCastException.
            ai.Actuator.IxActuator = (long)reader.GetValue(reader.GetOrdinal("actuator"));
            // Unboxes to short first, then reinterprets as ushort, so a stored -1 becomes 65535
            // before the enum cast.
            ai.Actuator.Type = (ActuatorTypes)(ushort)((short)reader.GetValue(reader.GetOrdinal("atype")));
            ai.Actuator.IsNotNull = true;

            ai.Identification = (byte[])reader.GetValue(reader.GetOrdinal("ix_identification"));
            ai.Name = EntityRow.Def(reader.GetString(reader.GetOrdinal("id_name")), "");
            ai.ValidFrom = (DateTime)reader.GetValue(reader.GetOrdinal("validfrom"));
            ai.ValidUntil = (DateTime)reader.GetValue(reader.GetOrdinal("validuntil"));
            ai.BarredSince = EntityRow.Def<DateTime>(reader.GetValue(reader.GetOrdinal("barredsince")), DateTime.MaxValue);
            ai.Comment = EntityRow.Def(reader.GetString(reader.GetOrdinal("comment")), "");
            // A call with a null buffer returns the field's total length; the array is sized from
            // it and the second call copies the bytes.
            int length = (int)reader.GetBytes(reader.GetOrdinal("stamp"), 0, null, 0, System.Int32.MaxValue);
            ai.StampByte = new byte[length];
            reader.GetBytes(reader.GetOrdinal("stamp"), 0, ai.StampByte, 0, length);
            ai.LastCollectionDateTime = EntityRow.Def<DateTime?>(reader.GetValue(reader.GetOrdinal("lastCollectionDateTime")), null);
            ai.LastInsertedEventDateTime = EntityRow.Def<DateTime?>(reader.GetValue(reader.GetOrdinal("lastInsertedEventDateTime")), null);
            ai.ManualEventsIgnoredUntil = EntityRow.Def<DateTime?>(reader.GetValue(reader.GetOrdinal("manualEventsIgnoredUntil")), null);
            ai.RefCount = (int)reader.GetValue(reader.GetOrdinal("refcount"));
            ai.DiscCount = (int)reader.GetValue(reader.GetOrdinal("disccount"));
            ai.Id = (int)reader.GetValue(reader.GetOrdinal("id"));
            ai.IsNotNull = ai.Id >= 0; //-1: null object, positive value 'real' and -2 temporary candidate record.

            byte? country = EntityRow.Def<byte?>(reader.GetValue(reader.GetOrdinal("country_establishment")), null);
            // A null country from the joined driver or group falls back to the object's Nation.
            if (country != null)
                ai.CountryOfEstablishment = (NationNumeric)((byte)country);
            else
                ai.CountryOfEstablishment = ai.Nation; //if not found
            return ai;
        }

        internal static List<ActuatorsIdentifications> GetOrderedActuatorIdentificationsList(Dictionary<int, ActuatorsIdentifications> actuatorIdentificationsDictionary)
        {
            List<ActuatorsIdentifications> ordactuatorIdentificationsList = new List<ActuatorsIdentifications>();
            foreach (ActuatorsIdentifications actuatorIdentification in actuatorIdentificationsDictionary.Values)
            {
                // Tacho disc and TIMA identifications are left out of the result.
                if (actuatorIdentification.IsTachoDisc || actuatorIdentification.IsTIMA)
                    continue;
                ordactuatorIdentificationsList.Add(actuatorIdentification);
            }
            // List.Sort is not stable, so items that compare as 0 may end up in any order.
            ordactuatorIdentificationsList.Sort(CompareByValidFromAndRenewalReplaceIndexInCard);
            return ordactuatorIdentificationsList;
        }

        private static int CompareByValidFromAndRenewalReplaceIndexInCard(ActuatorsIdentifications x, ActuatorsIdentifications y)
        {
            // The earlier ValidFrom sorts first; card numbers are only looked at when the start
            // times are equal.
            int compareValues = x.ValidFrom.CompareTo(y.ValidFrom);

            if(compareValues == 0) 
            // Very unprobable situation but can happen for testcards from client
            // The Renewal/Replacement index from card is never null: see comment "Index assigned when renewal or replacement detected."
            // Only this way the order of the cards can be verified in case of equal IdentificationFrom in card
            // For hardware approach, the identification from can be manipulated to be before an existing card.
            {
                // On a tie, both CardNumbers must have at least 16 characters. The first 14 are
                // compared ignoring case, and different prefixes stay at 0.
                if(String.Compare(x.CardNumber.Substring(0, 14), y.CardNumber.Substring(0, 14), true) == 0) // Same Cardnumber exept the Renewal/Replace-Index
                {
                    // Index 15 is weighed before index 14. For endings "01" and "10", x[15] '1' is
                    // greater than y[15] '0', so compareValues is 1 and x sorts after y.
                    if ((x.CardNumber[15] < y.CardNumber[15]) || (x.CardNumber[15] == y.CardNumber[15] && x.CardNumber[14] < y.CardNumber[14]))
                        compareValues = -1;
                    else
                        compareValues = 1;
                }
                else
                    compareValues = 0;
            }
            return compareValues;
        }
            
        ///<summary>
        ///In export package its reduced to fields of downloaded data. It's done to lower memory consumption.
        ///</summary>
        internal static void FillEmptyActuatorIdentifications(Dictionary<int, ActuatorsIdentifications> actuatorDictionary, SqlConnection conn, SqlTransaction tran)
        {
            // Collects the dictionary keys so that all rows are loaded in one GetByIdList query.
            var actIds = new List<int>();
            foreach (var actuatorId in actuatorDictionary.Keys)
            {
                actIds.Add(actuatorId);
            }
            var idsInDb = GetByIdList(actIds, conn, tran);

            foreach (var actuatorIdentification in actuatorDictionary.Values)
            {
                // The lookup uses the object's Id rather than its key. Every Id must have a row,
                // since First returns null when none matches.
                ActuatorsIdentifications fromDB = First(idsInDb, actuatorIdentification.Id);
                actuatorIdentification.CopyValuesFromOther(fromDB, fromDB.Id);
                // Assigns the loaded object's Actuator reference, then sets IsNotNull true
                // whatever the Id is.
                actuatorIdentification.Actuator = fromDB.Actuator;
                actuatorIdentification.IsNotNull = true;
            }
        }

        /// <summary>
        /// Linear search that returns the first match or null, so filling n items costs about n
        /// times n comparisons.
        /// </summary>
        private static ActuatorsIdentifications First(List<ActuatorsIdentifications> list, int actuatorId)
        {
            foreach (var ai in list)
            {
                if (ai.Id == actuatorId)
                    return ai;
            }
            return null;
        }
    }
}
