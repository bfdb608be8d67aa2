/*
 * Loads driving-licence check records into read-only rows, each joined with its driver's entry in
 * v_drivers_tree and the driver's RFID check interval. One constructor runs a fixed query over all
 * checks. The other two build their query through BuildSql, which limits checks to a creation-date
 * window and optionally to a set of drivers, and fills a missing interval or RFID with defaults.
 * DrivingLicensesChecksViewRow exposes each selected column through Def with a typed fallback, and
 * derives the days left until the next check, a display name and the check type text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Data
{
    public class DrivingLicensesChecksViewTbl : EntityReadonlyTable<DrivingLicensesChecksViewRow>
    {
        #region Constructor
        /// <summary>
        /// Unfiltered query over every check. The inner join to t_driving_licenses_RFID drops
        /// checks whose driver has no RFID row, and check_interval and RFID are returned as stored,
        /// so both may be null.
        /// </summary>
        public DrivingLicensesChecksViewTbl(SqlConnection sqlc)
            : base(sqlc, @" select d.*,b.check_interval,a.id,a.date_creation,a.RFID,a.[type],a.remarks from t_driving_licenses_checks a inner join t_driving_licenses_RFID b on a.ix_driver = b.ix_driver
	                inner join v_drivers_tree d on d.ix_driver = a.ix_driver and d.ix_user = 0 and d.link_access = -1")
        {
        }

        /// <summary>
        /// Turns the driver ids into SQL list text with StringUtils.DelimJoinSql and defers to the
        /// string overload, so both filtered constructors share BuildSql.
        /// </summary>
        public DrivingLicensesChecksViewTbl(SqlConnection sqlc, DateTime from, DateTime to, IEnumerable driverIds, CommonProperties.CommonSettings gSettings)
            : this(sqlc, from, to, StringUtils.DelimJoinSql(driverIds), gSettings)
        {
        }

        /// <summary>
        /// driverIds is spliced verbatim into an IN list by BuildSql; null or empty means no driver
        /// filter.
        /// </summary>
        public DrivingLicensesChecksViewTbl(SqlConnection sqlc, DateTime from, DateTime to, string driverIds, CommonProperties.CommonSettings gSettings)
            : base(sqlc, BuildSql(from, to, driverIds, gSettings))
        {
        }

        private static string BuildSql(DateTime from, DateTime to, string driverIds, CommonProperties.CommonSettings gSettings)
        {
            // Unlike the fixed query, the left outer join keeps checks of drivers without an RFID
            // row. Their interval, like a stored 0, becomes placeholder {0}, and a null RFID
            // becomes the one-byte varbinary cast from '-'. The window is half-open: from 1 March
            // 00:00 to 1 April 00:00 takes every check created in March, while one at exactly 1
            // April 00:00 belongs to the next window.
            string sql = @"
			        select d.*
                    ,case when coalesce(b.check_interval,0) = 0 then {0} else b.check_interval end as check_interval
                    ,a.id, a.date_creation
                    ,coalesce(a.RFID,cast('-' as varbinary(50))) as RFID,a.[type],a.remarks 
			        from t_driving_licenses_checks a 
			        left outer join t_driving_licenses_RFID b on a.ix_driver = b.ix_driver
			        inner join v_drivers_tree d on d.ix_driver = a.ix_driver and d.ix_user = 0 and d.link_access = -1
                    where a.[date_creation] >= {1} and a.[date_creation] < {2}
                ";

            // Default interval in days: LicenseMissedDays from the settings, or 28 when gSettings
            // is null.
            string ld = gSettings?.PaneTodo.LicenseMissedDays.ToString() ?? "28";
            // Fills {0} with the default interval, and {1} and {2} with from and to as SQL date
            // literals from EntityRow.ToSQLDateString.
            var ret = string.Format(sql
                                    , ld
                                    , EntityRow.ToSQLDateString(from)
                                    , EntityRow.ToSQLDateString(to));

            // With no ids the query returns checks of every driver that passes the v_drivers_tree
            // join.
            if (driverIds != null && driverIds.Length > 0)
            {
                // Appended after the date condition, so it narrows the same WHERE clause with AND.
                ret += string.Format(@"
                    and a.[ix_driver] in ({0}) ", driverIds);
            };

            return ret;
        }
        #endregion // Constructor
    }

    /// <summary>
    /// Wraps one DataRow of the query; every member is a getter and none writes to Row.
    /// </summary>
    public class DrivingLicensesChecksViewRow : EntityRow
    {
        #region Constructor
        public DrivingLicensesChecksViewRow(SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }
        #endregion // Constructor

        public long Ix_driver
        {
            get { return Def(Row["ix_driver"], (long)0); }
        }

        public string Id_card
        {
            get { return Def(Row["id_card"], (string)null); }
        }

        public string Name_card
        {
            get { return Def(Row["name_card"], (string)null); }
        }

        public string Fname
        {
            get { return Def(Row["fname"], (string)null); }
        }

        public string Surname
        {
            get { return Def(Row["surname"], (string)null); }
        }

        public DateTime Date_b
        {
            get { return Def(Row["date_b"], default(DateTime)); }
        }

        public int Tariffmodel
        {
            get { return Def(Row["tariffmodel"], 0); }
        }

        public long Id_timamodel
        {
            get { return Def(Row["id_timamodel"], (long)0); }
        }

        public long Lang
        {
            get { return Def(Row["lang"], (long)0); }
        }

        public long Law
        {
            get { return Def(Row["law"], (long)0); }
        }

        public long Prop0
        {
            get { return Def(Row["prop0"], (long)0); }
        }

        public long Prop1
        {
            get { return Def(Row["prop1"], (long)0); }
        }

        public long Prop2
        {
            get { return Def(Row["prop2"], (long)0); }
        }

        public long Prop3
        {
            get { return Def(Row["prop3"], (long)0); }
        }

        public long Prop4
        {
            get { return Def(Row["prop4"], (long)0); }
        }

        public string Id_personal
        {
            get { return Def(Row["id_personal"], (string)null); }
        }

        public DateTime Date_start
        {
            get { return Def(Row["date_start"], default(DateTime)); }
        }

        public DateTime Date_end
        {
            get { return Def(Row["date_end"], default(DateTime)); }
        }

        public long Groupid
        {
            get { return Def(Row["groupid"], (long)0); }
        }

        public string Phone
        {
            get { return Def(Row["phone"], (string)null); }
        }

        public string Mobile
        {
            get { return Def(Row["mobile"], (string)null); }
        }

        public string Email
        {
            get { return Def(Row["email"], (string)null); }
        }

        public string Address1
        {
            get { return Def(Row["address1"], (string)null); }
        }

        public string Countrycode
        {
            get { return Def(Row["countrycode"], (string)null); }
        }

        public string Postalcode
        {
            get { return Def(Row["postalcode"], (string)null); }
        }

        public string Locality
        {
            get { return Def(Row["locality"], (string)null); }
        }

        public string Comment
        {
            get { return Def(Row["comment"], (string)null); }
        }

        public bool Is_activ
        {
            get { return Def(Row["is_activ"], false); }
        }

        public bool SelfDriver
        {
            get { return Def(Row["selfDriver"], false); }
        }

        public DateTime Start_calculation
        {
            get { return Def(Row["start_calculation"], default(DateTime)); }
        }

        public double Target_time
        {
            get { return Def(Row["target_time"], (double)0); }
        }

        public double Saldo_intern
        {
            get { return Def(Row["saldo_intern"], (double)0); }
        }

        public double Saldo_law
        {
            get { return Def(Row["saldo_law"], (double)0); }
        }

        public double Saldo_vacation
        {
            get { return Def(Row["saldo_vacation"], (double)0); }
        }

        public string Drvlicnr
        {
            get { return Def(Row["drvlicnr"], (string)null); }
        }

        public byte[] Stamp
        {
            get { return Def(Row["stamp"], (byte[])null); }
        }

        /// <summary>
        /// Both queries join only on d.ix_user = 0 and d.link_access = -1, so rows loaded by this
        /// table carry 0 here and -1 in Link_access.
        /// </summary>
        public long Ix_user
        {
            get { return Def(Row["ix_user"], (long)0); }
        }

        public long Ix_group
        {
            get { return Def(Row["ix_group"], (long)0); }
        }

        public string Fullpath
        {
            get { return Def(Row["fullpath"], (string)null); }
        }

        public string Parentlist
        {
            get { return Def(Row["parentlist"], (string)null); }
        }

        public int Link_access
        {
            get { return Def(Row["link_access"], 0); }
        }

        public byte[] Inh_stamp
        {
            get { return Def(Row["inh_stamp"], (byte[])null); }
        }

        public int Inh_tariffmodel
        {
            get { return Def(Row["inh_tariffmodel"], 0); }
        }

        public long Inh_id_timamodel
        {
            get { return Def(Row["inh_id_timamodel"], (long)0); }
        }

        public long Inh_lang
        {
            get { return Def(Row["inh_lang"], (long)0); }
        }

        public long Inh_law
        {
            get { return Def(Row["inh_law"], (long)0); }
        }

        public long Inh_prop0
        {
            get { return Def(Row["inh_prop0"], (long)0); }
        }

        public long Inh_prop1
        {
            get { return Def(Row["inh_prop1"], (long)0); }
        }

        public long Inh_prop2
        {
            get { return Def(Row["inh_prop2"], (long)0); }
        }

        public long Inh_prop3
        {
            get { return Def(Row["inh_prop3"], (long)0); }
        }

        public long Inh_prop4
        {
            get { return Def(Row["inh_prop4"], (long)0); }
        }

        /// <summary>
        /// With the date-range constructors, a null or 0 interval already arrives replaced by the
        /// default from BuildSql. With the plain constructor it is the stored value, or 0.
        /// </summary>
        public int Check_interval
        {
            get { return Def(Row["check_interval"], 0); }
        }
        public long Id
        {
            get { return Def(Row["id"], (long)0); }
        }
        public DateTime Date_creation
        {
            get { return Def(Row["date_creation"], default(DateTime)); }
        }
        /// <summary>
        /// With the date-range constructors, a check without an RFID holds the one-byte value cast
        /// from '-' instead of null.
        /// </summary>
        public byte[] RFID
        {
            get { return Def(Row["RFID"], (byte[])null); }
        }
        public int Type
        {
            get { return Def(Row["type"], 0); }
        }
        public string Remarks
        {
            get { return Def(Row["remarks"], (string)null); }
        }

        /// <summary>
        /// Interval minus whole days elapsed since creation, comparing local calendar dates so
        /// times of day are ignored. Example: interval 28 and created 10 days before today gives
        /// 18; created 30 days ago gives -2, a check overdue by two days.
        /// </summary>
        public int NextCheckDays
        {
            get { return Check_interval - (int)(DateTime.Now.Date - Date_creation.Date).TotalDays; }
        }
        /// <summary>
        /// Surname, a space, then first name; a null part concatenates as empty, so both null gives
        /// a single space.
        /// </summary>
        public string Name
        {
            get { return Surname + " " + Fname; }
        }

        /// <summary>
        /// Plain cast: a Type value with no matching enum member still yields that number as the
        /// enum.
        /// </summary>
        public Enum_rfid_checks_types CheckType
        {
            get
            {
                return (Enum_rfid_checks_types)Type;
            }
        }

        /// <summary>
        /// Uses the mapping in Driving_licenses_checkRow: known types get their localized text, and
        /// any other value gets the text for unknown.
        /// </summary>
        public string CheckTypeText
        {
            get
            {
                return Driving_licenses_checkRow.GetCheckTypeText(CheckType);
            }
        }
    }
}
