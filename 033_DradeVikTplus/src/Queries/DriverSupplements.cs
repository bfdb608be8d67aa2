/*
 * Writes, reads and deletes per-day driver supplement rows in t_driver_supplement, using SQL text
 * built with string.Format and sent through a DataStoreService opened from the settings'
 * connection string. The central setFromTo walks a date range one day at a time. For each day it
 * caps the value with the base type's default duration, filters days by an optional weekday map or
 * by weekends, and checks access. It then optionally deletes the day's non-system entries of that
 * category, and either inserts a new row or, when a matching entry already exists, records it in
 * the static ExistingSupplements list. The other setFromTo and setFromToGetInsertedIds overloads
 * derive the base type id with GetIdFromCode and forward to it, with overwrite false unless
 * passed. The delete methods only touch rows with is_system_entry = 0.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using DradeVik.Tplus.CommonProperties;
using Tplus.Server.DBEntities.SqlLoaders;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.Calendar;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Queries
{
    public class DriverSupplements : IDisposable
    {
        /// <summary>
        /// One conflicting day found by setFromTo: its date, the driver's name, the category as an
        /// int, and the long text and value of the first matching row in the current language.
        /// Explanation and Value stay null when no such row is read.
        /// </summary>
        public struct ExistingSupplement
        {
            public DateTime Date;
            public string Driver;
            public int type;
            public string Explanation;
            public string Value;
        } //end ExistingSupplement

        /// <summary>
        /// Built from the same settings as this instance; Dispose sets it to null, so it cannot be
        /// used after disposal.
        /// </summary>
        public DaysSupplements DaysSuppl;

        /// <summary>
        /// Static, so conflicts from every instance and every call pile up in one list until some
        /// instance is disposed. ArrayList stores the structs boxed, so readers must cast items
        /// back to ExistingSupplement.
        /// </summary>
        private static ArrayList _existingSupplements = null;
        private ConnectionAndLangAndUser _settings;
        private DataStoreService _dss;

        public static ArrayList ExistingSupplements
        {
            get
            {
                // Dispose sets the field to null; this recreates an empty list on the next read
                // instead of returning null.
                if (_existingSupplements == null)
                    _existingSupplements = new ArrayList();

                return _existingSupplements;
            }
        }

        private bool _disposed = false;

        public DriverSupplements(ConnectionAndLangAndUser settings)
        {
            _settings = settings;

            _dss = new DataStoreService(settings.ConnectionString, true);

            DaysSuppl = new DaysSupplements(settings);
        } //end ctor

        ~DriverSupplements()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Runs once before the type is first used; the getter separately covers the null left by
        /// Dispose.
        /// </summary>
        static DriverSupplements()
        {
            _existingSupplements = new ArrayList();
        }

        public int GetSupplementCodeWithShortText(string shorttext)
        {
            // Single quotes are doubled and a null text becomes empty, so the text stays inside
            // one N'' literal; for example ab'c becomes N'ab''c'.
            string query = string.Format("SELECT id from t_supplement_base_types where stpShort = N'{0}'", (shorttext ?? string.Empty).Replace("'", "''"));
            using (SqlCommandWrapper comm = _dss.CreateSqlCommandWrapper(query, IsolationLevel.Unspecified)) // no isolation for wait times
            {
                comm.Command.CommandTimeout = 300;
                // ExecuteScalar returns null when no row matches, which gives -1. With several
                // matches the first row's id is used, and a non-int column makes the cast throw.
                object oIndex = comm.Command.ExecuteScalar();
                if (oIndex != null)
                    return (int)oIndex;
            }
            return -1;
        }

        /// <summary>
        /// Returns the ids of the rows actually inserted, in date order. A day adds nothing if it
        /// is skipped by the filters or the access check, if it already has an entry, or if its
        /// insert fails. id picks the base type for both the default-duration lookup and the
        /// basetypeid column, while type, code and mode go straight into the row.
        /// </summary>
        public List<int> setFromTo(long driver, DateTime fromDate, DateTime toDate, SupplementsCategory type, int code, SupplementModes mode, string vValue, string remark, int id, bool overwrite, long userId, WeekDay? dayOfWeekMap = null, bool ignoreExisting = false)
        {
            List<int> insertedIds = new List<int>();
            int counter = 0;
            string sql = "SELECT [stpdefaultvalue] FROM [t_supplement_base_types] where id = " + id;

            object obj;
            using (SqlCommandWrapper comm = _dss.CreateSqlCommandWrapper(sql, IsolationLevel.Unspecified)) // no isolation for wait times
            {
                comm.Command.CommandTimeout = 300;
                obj = comm.Command.ExecuteScalar();
            }

            double duturation = 0;
            double dutwork = 0;

            // Any exception in this block is swallowed, leaving duturation and dutwork at whatever
            // was set before it, which is 0 if nothing was.
            try
            {
                // A NULL default leaves duturation at 0, which turns off the cap below.
                if (obj != DBNull.Value)
                {
                    duturation = (double)obj;
                }

                //convert  value to DecValue : ex "13:30" -> 13.5
                int index = vValue.IndexOf(':');
                if (index > 0)
                {
                    dutwork = Convert.ToInt32(vValue.Substring(0, index));
                    if (index < vValue.Length - 1)
                        dutwork += Convert.ToInt32(vValue.Substring(index + 1)) / 60.0;
                }
                else
                    dutwork = Convert.ToDouble(vValue);
            }
            catch
            {
            }

            // This is computed before the cap can switch mode to FillFull, so it reflects the
            // caller's mode. Days > 1 needs at least two whole days between the dates. Mon–Wed
            // skips weekends, Mon–Tue does not.
            bool doItLightly = ((mode == SupplementModes.FillFull) && ((toDate - fromDate).Days > 1));

            // A positive default duration caps the value. If the value is above it, or parsed to
            // 0, the mode becomes FillFull and the value becomes the default. Example: default 8.0
            // and "13:30" (13.5) gives FillFull "8:00".
            if ((duturation > 0 && dutwork > duturation) || (duturation > 0 && dutwork == 0))
            {
                mode = SupplementModes.FillFull;
                // The h specifier drops whole days, so a default of 25 hours becomes "1:00".
                vValue = TimeSpan.FromHours(duturation).ToString(@"h\:mm");
            }

            using (SqlConnectionWrapper comm = _dss.CreateSqlConnectionWrapper(IsolationLevel.Unspecified)) // no isolation for wait times
            {
                // Both ends are inclusive and compared with their time of day. From Monday 10:00
                // to Wednesday 08:00 visits only Monday and Tuesday, because Wednesday 10:00 is
                // past toDate. The SQL literals use yyyyMMdd, so the time never reaches the
                // database.
                for (DateTime date = fromDate; date <= toDate; date = date.AddDays(1))
                {
                    // A weekday map replaces the weekend rule entirely: Saturdays and Sundays are
                    // kept whenever their flag is set, even when doItLightly is true.
                    if (dayOfWeekMap != null)
                    {
                        if (!dayOfWeekMap.Value.HasFlag(TimeUtils.FromDayOfWeek(date.DayOfWeek)))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (doItLightly && (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday))
                        {
                            continue;
                        }
                    }

                    // Access is checked per day and per base type for this user, on the loop's
                    // shared connection. A refused day is skipped and is not reported in
                    // ExistingSupplements.
                    if (!SupplementBaseTypesLoader.SupplementAccess(comm.Connection, driver, date, userId, id))
                    {
                        continue;
                    }

                    // Removes only non-system entries of this category for the day, and only when
                    // overwrite is set. The DataSet built below is passed to RetrieveCommand with
                    // this statement, and its contents are not read afterwards.
                    sql =
                    string.Format(
                    @"DELETE FROM t_driver_supplement 
                    WHERE ix_driver={0} AND date_d=N'{1:yyyyMMdd}' AND type={2} 
                        and is_system_entry = 0
                    ", driver, date, (int)type);

                    DataSet table = new DataSet();
                    table.Tables.Add("Query2");
                    table.Tables[0].Columns.Add("mode", typeof(int));
                    if (overwrite)
                        _dss.RetrieveCommand(sql, table);

                    // Counts entries whose type, mode and code are all above 0. is_system_entry is
                    // not filtered, so a system entry still counts after the overwrite delete.
                    sql = string.Format(@"SELECT COUNT(*) AS anzahl FROM t_driver_supplement WHERE
							ix_driver = {0}
							AND date_d = N'{1:yyyyMMdd}' 
							AND type = {2}
							AND type > 0
							AND mode > 0
							AND code > 0;", driver, date, (int)type);

                    using (SqlCommand comm2 = new SqlCommand(sql, comm.Connection))
                    {
                        comm2.CommandTimeout = 300;
                        int nbrOfSupplement = (int)comm2.ExecuteScalar();

                        // With ignoreExisting the count is disregarded and the new row is inserted
                        // next to any existing ones.
                        if (nbrOfSupplement > 0 && !ignoreExisting)
                        {
                            ExistingSupplement es = new ExistingSupplement();
                            es.Date = date;

                            //fill the name of the existing driver                            
                            Entities.Actuator actuator = ActuatorsLoader.RetrieveActuatorByPK(driver, comm.Connection);
                            // The driver's name is looked up again for each conflicting day.
                            es.Driver = actuator.Name;
                            es.type = (int)type;

                            // Joins to t_supplement_types in the current language.
                            // CommandBehavior.SingleRow means only the first matching row fills
                            // Explanation and Value, and GetString throws if either column is
                            // NULL.
                            sql =
                            string.Format(
                            @"SELECT stpLText, value
								FROM t_driver_supplement
								JOIN t_supplement_types ON (t_supplement_types.id = t_driver_supplement.basetypeid)
								WHERE type = {0}
									AND lang = @lang
									AND ix_driver = {2}
									AND date_d = '{3}' 
                                    AND is_system_entry = 0 
                                ",
                                (int)type, _settings.CurrentLangCode, driver, date.ToString("yyyyMMdd"));

                            using (SqlCommand comm3 = new SqlCommand(sql, comm.Connection))
                            {
                                comm3.CommandTimeout = 300;
                                comm3.Parameters.AddWithValue("@lang", string.Format("{0}", _settings.CurrentLangCode));
                                using (SqlDataReader dr = comm3.ExecuteReader(CommandBehavior.SingleRow))
                                {
                                    if (dr.Read())
                                    {
                                        es.Explanation = dr.GetString(dr.GetOrdinal("stpLText"));
                                        es.Value = dr.GetString(dr.GetOrdinal("value"));
                                    }
                                }
                            }

                            // Conflicts go only into the static list, so callers read them from
                            // ExistingSupplements, not from the returned ids.
                            ExistingSupplements.Add(es);
                        }
                        else
                        {
                            // One batch inserts the row with OUTPUT INSERTED.ID, so ExecuteScalar
                            // returns the new id. It then deletes that day's empty placeholder
                            // rows: type, code and mode 0 with empty remarks. vValue and remark
                            // must not be null, since Replace runs here outside any try.
                            sql =
                            string.Format(
                            @"
								INSERT t_driver_supplement (ix_driver, date_d, type,code,mode,value,remarks,basetypeid, is_system_entry ) output INSERTED.ID
								VALUES ({5}, N'{6:yyyyMMdd}', {0}, {1}, {2}, N'{3}', N'{4}', {7}, 0);

								DELETE from t_driver_supplement 
								WHERE ix_driver={5} AND date_d=N'{6:yyyyMMdd}' AND type=0 AND code=0 AND mode=0 and remarks = '' and is_system_entry = 0
							",
                                (int)type, code, (int)mode, vValue.Replace("'", "''"), remark.Replace("'", "''"), driver, date, id);
                            // Any failure of the batch is swallowed, and the day is simply missing
                            // from the returned ids.
                            try
                            {
                                using (SqlCommand comm4 = new SqlCommand(sql, comm.Connection))
                                {
                                    insertedIds.Add((int)comm4.ExecuteScalar());
                                }
                                counter++;
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            } //using (SqlConnection conn = _dss.CreateConnection())
            return insertedIds;
        } //end public int setFromTo

        /// <summary>
        /// Codes below 100 are offset by the category's numeric value, so code 5 gives (int)type +
        /// 50. Codes of 100 and above ignore the category, so code 150 gives 1500 for every type.
        /// </summary>
        public static int GetIdFromCode(SupplementsCategory type, int code)
        {
            return code < 100 ? ((int)type) + code * 10 : (code * 10);
        }

        /// <summary>
        /// Overload resolution sends this call to the int-id overload that returns a count, with
        /// overwrite left false.
        /// </summary>
        public int setFromTo(long driver, DateTime fromDate, DateTime toDate, SupplementsCategory type, int code, SupplementModes mode, string vValue, string remark, long userId, WeekDay? dayOfWeekMap = null, bool ignoreExisting = false)
        {
            return setFromTo(driver, fromDate, toDate, type, code, mode, vValue, remark, DriverSupplements.GetIdFromCode(type, code), userId, dayOfWeekMap, ignoreExisting);
        }

        /// <summary>
        /// Derives id from code and forwards to the int-id overload below, which returns the ids
        /// themselves.
        /// </summary>
        public List<int> setFromToGetInsertedIds(long driver, DateTime fromDate, DateTime toDate, SupplementsCategory type, int code, SupplementModes mode, string vValue, string remark, long userId, WeekDay? dayOfWeekMap = null, bool ignoreExisting = false)
        {
            return setFromToGetInsertedIds(driver, fromDate, toDate, type, code, mode, vValue, remark, DriverSupplements.GetIdFromCode(type, code), userId, dayOfWeekMap, ignoreExisting);
        }

        /// <summary>
        /// The count equals the number of rows inserted, because the main overload adds an id only
        /// after a successful insert.
        /// </summary>
        public int setFromTo(long driver, DateTime fromDate, DateTime toDate, SupplementsCategory type, int code, SupplementModes mode, string vValue, string remark, int id, long userId, WeekDay? dayOfWeekMap = null, bool ignoreExisting = false, bool overwrite = false)
        {
            return setFromTo(driver, fromDate, toDate, type, code, mode, vValue, remark, id, overwrite, userId, dayOfWeekMap, ignoreExisting).Count;
        }

        /// <summary>
        /// Always passes overwrite false, so existing entries are reported rather than replaced
        /// unless ignoreExisting is set.
        /// </summary>
        public List<int> setFromToGetInsertedIds(long driver, DateTime fromDate, DateTime toDate, SupplementsCategory type, int code, SupplementModes mode, string vValue, string remark, int id, long userId, WeekDay? dayOfWeekMap = null, bool ignoreExisting = false)
        {
            return setFromTo(driver, fromDate, toDate, type, code, mode, vValue, remark, id, false, userId, dayOfWeekMap, ignoreExisting);
        }

        public void deleteWorkAbsenceCommentFromTo(long driver, DateTime fromDate, DateTime toDate)
        {
            // The three category values are joined into a comma list, which deleteFromTo parses
            // back into integers.
            deleteFromTo(driver, fromDate, toDate,
                    ((int)SupplementsCategory.SupplementWork).ToString("d") + "," + ((int)SupplementsCategory.SupplementAbcence).ToString("d") + "," + ((int)SupplementsCategory.Comment).ToString("d")
                );
        }

        /// <summary>
        /// Deletes nothing when the id belongs to another driver or marks a system entry.
        /// </summary>
        public void DeleteById(long driver, int id)
        {
            string sql =
                    string.Format(@"DELETE FROM t_driver_supplement WHERE ix_driver={0} AND id={1} and is_system_entry = 0"
                , driver, id);
            using (SqlCommandWrapper comm = _dss.CreateSqlCommandWrapper(sql, IsolationLevel.Unspecified)) // no isolation for wait times
            {
                comm.Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// An empty array produces "id in ()", which SQL Server rejects, so at least one id is
        /// required.
        /// </summary>
        public void DeleteByIds(long driver, int[] ids)
        {
            string sql =
                    string.Format(@"DELETE FROM t_driver_supplement WHERE ix_driver={0} AND id in ({1}) and is_system_entry = 0"
                , driver, String.Join(",", ids));
            using (SqlCommandWrapper comm = _dss.CreateSqlCommandWrapper(sql, IsolationLevel.Unspecified)) // no isolation for wait times
            {
                comm.Command.ExecuteNonQuery();
            }
        }


        public void deleteFromTo(long driver, DateTime fromDate, DateTime toDate, string typelist)
        {
            List<string> types = new List<string>();
            // Each part is parsed as an integer and printed again in invariant form, so only
            // numbers reach the IN list; " 3, 4" becomes "3,4". A non-numeric part throws
            // FormatException before anything is deleted.
            foreach (string part in typelist.Split(','))
                types.Add(int.Parse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString("d", CultureInfo.InvariantCulture));
            deleteFromToWithCondition(driver, fromDate, toDate, "AND type in (" + string.Join(",", types) + ")");
        }

        public void deleteFromTo(long driver, DateTime fromDate, DateTime toDate, SupplementsCategory type)
        {
            deleteFromToWithCondition(driver, fromDate, toDate, "AND type = " + ((int)type).ToString("d"));
        }

        private void deleteFromToWithCondition(long driver, DateTime fromDate, DateTime toDate, string condition)
        {
            // Dates are compared by day and both ends are inclusive, so any time of day on toDate
            // is still covered. condition is appended as given and must begin with AND.
            string sql =
            string.Format(@"DELETE FROM t_driver_supplement WHERE ix_driver={0} AND date_d>=N'{1:yyyyMMdd}' AND date_d<=N'{2:yyyyMMdd}' {3} and is_system_entry = 0 "
                , driver, fromDate, toDate, condition);
            using (SqlCommandWrapper comm = _dss.CreateSqlCommandWrapper(sql, IsolationLevel.Unspecified)) // no isolation for wait times
            {
                comm.Command.ExecuteNonQuery();
            }
        }

        #region Dispose

        /// <summary>
        /// Disposing any instance clears the static conflict list for all instances, not just this
        /// one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="disposing"><para><c>true</c> if the 
        /// object is disposed manually, otherwise false.</para></param>       
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Only references are released here; on the finalizer path, where disposing is
                    // false, only the flag is set.
                    DaysSuppl = null;
                    _existingSupplements = null;
                }

                // Note disposing has been done.
                _disposed = true;
            }
        }

        #endregion

    } //end public class DriverSupplements
} //end namespace DradeVik.Tplus.Queries
