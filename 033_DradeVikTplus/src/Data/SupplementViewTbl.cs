/*
 * Reads driver supplement entries together with driver data, group path and the supplement-type
 * texts for the current language, as read-only rows. The default constructor runs a query with
 * "where 1=0", which returns the columns but no rows. The filtering constructor adds a date range,
 * an optional driver list and an optional type exclusion through BuildSql.
 * RetrieveHighestStampInRange reads the largest stamp on its own command. SupplementViewRow
 * exposes the columns and derives category labels and a summed numeric value from the
 * ';'-separated Value text.
 */
using System;
using System.Data;
using System.Data.SqlClient;



namespace DradeVik.Tplus.Data
{
    using Resources = DradeVik.Resources; // TextResources (004), not this assembly's DradeVik.Tplus.Resources
    public class SupplementViewTbl : EntityReadonlyTable<SupplementViewRow>
    {
        public SupplementViewTbl(SqlConnection sqlc)
            : base(sqlc, " select d.ix_driver, cast(d.fname as varchar(30)) as firstname, cast(d.surname as varchar(30)) as lastname" +
                "	,d.id_personal, d.date_b,d.fullpath" +
                " ,d.parentlist, s.date_d, s.id, s.type, s.basetypeid, s.value" +
                ",s.remarks, st.stpShort, st.stpLText, st.stpValue, st.stpDefaultvalue, s.code, s.is_system_entry, s.mode" +
                " from v_drivers_tree d " +
                    "	left outer join t_driver_supplement s on s.ix_driver = d.ix_driver " +
                    "left outer join t_supplement_types st on st.id = s.basetypeid" +
                                " where 1=0")
        {
        }

        /// <summary>
        /// Both date bounds are inclusive on s.date_d. The driver filter is added only for a
        /// non-empty id string. Rows whose driver has no matching group row drop out, because WHERE
        /// b.ix_user=0 sees NULL for them. Type texts are joined only for the current language
        /// code, and stamp is cast to bigint.
        /// </summary>
        private static string BuildSql(DateTime from, DateTime to, string driverIds, bool excludepublic)
        {


            string drivers_string = "";
            if (driverIds != null && driverIds.Length > 0)
            {
                drivers_string = $" and d.ix_driver in ({ToIdList(driverIds)}) ";
            }

            string excludepublic_string = "";
            if (excludepublic)
            {
                // The interpolated constant gives the text " and not s.type = 0 ".
                excludepublic_string = $" and not s.type = {0} ";
            }

            string sql = 
                    $@"
                SELECT d.ix_driver
                    ,cast(d.fname as varchar(30)) as firstname, cast(d.surname as varchar(30)) as lastname
	                ,d.id_personal, d.date_b, b.fullpath, b.parentlist
	                ,s.date_d, s.id, s.type, s.basetypeid, s.value
                    ,s.remarks, st.stpShort, st.stpLText, st.stpValue, st.stpdefaultvalue, cast(s.stamp as bigint) as stamp, s.code, s.is_system_entry, s.mode
					FROM t_driver_supplement s 
                    INNER join t_drivers d ON s.ix_driver = d.ix_driver  
                        AND s.date_d >= {EntityRow.ToSQLDateString(from)} AND s.date_d <= {EntityRow.ToSQLDateString(to)} 
                    LEFT JOIN v_groups_tree AS b ON d.groupid = b.ix_group
                    LEFT OUTER JOIN t_supplement_types st ON st.id =  s.basetypeid AND st.lang = N'{Resources.TextResources.CurrentLangCode}'
                    WHERE b.ix_user=0 {drivers_string} {excludepublic_string}
                    ORDER BY fullpath,lastname,firstname,date_d
                ";

            return sql;
        }

        /// <summary>
        /// Same normalisation as elsewhere: " 4, 9,," becomes "4,9", and a non-integer entry
        /// throws. Its only caller passes a non-empty string, so there is no null check here.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] parts = ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }

        public SupplementViewTbl(SqlConnection sqlc, string drivers, DateTime from, DateTime to, bool excludepublic = true)
            : base(sqlc, BuildSql(from, to, drivers, excludepublic))
        {
        }

        /// <summary>
        /// Returns the largest stamp across t_driver_supplement, or -1 when the table gives NULL or
        /// no value. The SQL casts the value to bigint, so the (long) unboxing matches the type.
        /// </summary>
        public static long RetrieveHighestStampInRange(SqlConnection conn)
        {
            long result = -1;

            string commandText =
                    $@"
				select  cast(max(stamp) as bigint) as stamp
				from t_driver_supplement";

            // Uses a new DssBase built from the connection string, not the passed connection
            // object.
            var dss = new DradeVik.Tplus.Dss.DssBase(conn.ConnectionString);

            using ( var cmd = dss.CreateSqlCommandWrapper(commandText, IsolationLevel.Unspecified))
            {
                // The timeout is 600 seconds, which allows a long scan of MAX over the whole
                // table.
                cmd.Command.CommandTimeout = 600;
                var obj = cmd.Command.ExecuteScalar();
                if( obj == null || obj.GetType() == typeof(DBNull))
                {
                    return result;
                }
                return (long)obj;
            }
        }
    }


    public class SupplementViewRow : EntityRow
    {
        public SupplementViewRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
        {
        }




        public long Ix_driver
        {
            get { return Def(Row["ix_driver"], (long)0); }
        }
        public string Firstname
        {
            get { return Def(Row["firstname"], (string)null); }
        }
        public string Lastname
        {
            get { return Def(Row["lastname"], (string)null); }
        }
        public string Id_personal
        {
            get { return Def(Row["id_personal"], (string)null); }
        }
        public System.DateTime Date_b
        {
            get { return Def(Row["date_b"], System.DateTime.MinValue); }
        }
        public string Fullpath
        {
            get { return Def(Row["fullpath"], (string)null); }
        }
        public string Parentlist
        {
            get { return Def(Row["parentlist"], (string)null); }
        }
        public System.DateTime Date_d
        {
            get { return Def(Row["date_d"], System.DateTime.MinValue); }
        }
        public int Id
        {
            get { return Def(Row["id"], 0); }
        }
        public short Type
        {
            get { return Def(Row["type"], (short)0); }
        }
        public int Basetypeid
        {
            get { return Def(Row["basetypeid"], 0); }
        }
        public string Value
        {
            get { return Def(Row["value"], (string)null); }
        }
        public string Remarks
        {
            get { return Def(Row["remarks"], (string)null); }
        }
        public string StpShort
        {
            get { return Def(Row["stpShort"], (string)null); }
        }
        public string StpLText
        {
            get { return Def(Row["stpLText"], (string)null); }
        }
        public double StpValue
        {
            get { return Def(Row["stpValue"], (double)0); }
        }
        public double StpDefaultValue
        {
            get { return Def(Row["stpdefaultvalue"], (double)0); }
        }
        public Int64 Stamp
        {
            get => Def(Row["stamp"], (Int64)0);
        }

        public Int32 Code
        {
            get => Def(Row["code"], 0);
        }

        public Boolean IsSystemEntry
        {
            get => Def(Row["is_system_entry"], false);
        }

        public Int16 Mode
        {
            get => Def(Row["mode"], (Int16)0);
        }

        public GaltaFen.DataContract.Calendar.SupplementsCategory Category
        {
            // Casts the raw Type; a value with no named member still casts without error.
            get => (GaltaFen.DataContract.Calendar.SupplementsCategory)Type;
        }

        public string CategoryLabel
        {
            get => ToCategoryLabel((GaltaFen.DataContract.Calendar.SupplementsCategory)Type);
        }

        public string ResultTypeLabel
        {
            get => ToResultTypeLabel((GaltaFen.DataContract.Calendar.SupplementsCategory)Type);
        }

        /// <summary>
        /// Expense and wage entries are summed as decimal amounts. Every other category is summed
        /// as minutes.
        /// </summary>
        public double NumValue
        {
            get
            {
                if (Category == GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementExpence
                    || Category == GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementWage)
                    return SupplementViewRow.ParseSupplExpenses(Value);

                else
                    return SupplementViewRow.ParseSupplMinutes(Value);
            }
        }

        /// <summary>
        /// Splits on ';' and adds each part's parsed value. A part that StringToDouble returns as
        /// null adds 0, and null input gives 0.
        /// </summary>
        public static double ParseSupplExpenses(string str)
        {
            double result = 0;

            if (str == null)
            {
                return result;
            }

            string[] timeVars = str.Split(';');

            foreach (string item in timeVars)
            {
                result += StringToDouble(item, false) ?? 0;
            }

            return result;
        }

        /// <summary>
        /// Splits on ';' and adds each part's minutes from ParseMinutes. A null part result adds 0,
        /// and null input gives 0.
        /// </summary>
        public static int ParseSupplMinutes(string str)
        {
            int result = 0;

            if (str == null)
            {
                return result;
            }

            string[] timeVars = str.Split(';');

            foreach (var item in timeVars)
            {
                result += ParseMinutes(item) ?? 0;
            }

            return result;
        }

        /// <summary>
        /// Both money categories share text 6137. Every other category, including undefined values,
        /// gets 6138.
        /// </summary>
        public static string ToResultTypeLabel(GaltaFen.DataContract.Calendar.SupplementsCategory category)
        {
            switch (category)
            {
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementExpence:
                    return Resources.TextResources.GetText(6137, "Beträge");
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementWage:
                    return Resources.TextResources.GetText(6137, "Beträge");

                default:
                    return Resources.TextResources.GetText(6138, "Zeiten");
            }
        }

        public static string ToCategoryLabel(GaltaFen.DataContract.Calendar.SupplementsCategory category)
        {
            switch (category)
            {
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementInternal: { return Resources.TextResources.GetText(4130, "Intern"); }
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementWork: { return Resources.TextResources.GetText(2638, "Zusatzarbeit"); }
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementAbcence: { return Resources.TextResources.GetText(2338, "Abwesenheit"); }
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementExpence: { return Resources.TextResources.GetText(2639, "Spesen"); }
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementCorrection: { return Resources.TextResources.GetText(6053, "Korrekturen"); }
                case GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementWage: { return Resources.TextResources.GetText(6391, "Lohnzuschläge"); }

                // Any category outside the six named ones falls back to text 6054.
                default:
                    return Resources.TextResources.GetText(6054, "Nicht Definiert");
            }
        }
    }


}
