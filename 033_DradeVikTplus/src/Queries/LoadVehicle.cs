/*
 * Reads a vehicle's header row from v_vehicles_tree and packs it into a DriverHeaderValues. The
 * vehicle label, fleet number, chassis and model fill the name, personal-id, postal-code and
 * locality positions. Inherited salary and flag values fall back to caller defaults when the row
 * has none. Both overloads run on a connection the caller supplies, which must already be open and
 * is not closed here.
 */
using System;
using System.Data.SqlClient;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Queries
{
    public static class LoadVehicle
    {



        /// <summary>
        /// The Milog defaults are used for the minimum salary and the flags. The base-salary
        /// default is fixed at 0, so a vehicle with no inherited base salary gets 0.
        /// </summary>
        public static DriverHeaderValues LoadHeader(long vehicleId, Milog milog, SqlConnection conn)
        {
            return LoadHeader(vehicleId, 0,
                    milog.MilogMinSalaryCentDefault,
                    milog.MilogFlagsDefault,
                    conn);
        }


        public static DriverHeaderValues LoadHeader(long vehicleId, int milogBaseSalaryCentDefault, int milogMinSalaryCentDefault, int milogFlagsDefault, SqlConnection conn)
        {
            // Coalesce turns NULL text into '' and NULL numbers into -1, so the casts below never
            // meet DBNull. The dates may stay NULL and are read with "as DateTime?". Each propvN
            // is the name of property N+1 selected by inh_propN, or '' when there is none.
            // vehicleId is appended as its decimal text.
            string XSQL =
    @"
                select  coalesce(cast([label] as nvarchar(50)),'') as [fname]
                        ,coalesce([id_fleetnr],'') as [id_personal]
                        ,coalesce([id_chassi],'') as [postalcode]
                        ,coalesce([t_model],'') as [locality]
                        ,[date_start] as [date_start]
                        ,[date_end] as [date_end]
                        ,coalesce([inh_milog_base_salary_cent],-1) as [inh_milog_base_salary_cent]
                        ,coalesce([inh_milog_min_salary_cent],-1) as [inh_milog_min_salary_cent]
                        ,coalesce([inh_milog_flags],-1) as [inh_milog_flags]
                        ,coalesce([inh_lang],-1) as [inh_lang]
                        ,coalesce([inh_law],-1) as [inh_law]
                        ,fullpath
                        ,coalesce((select name from t_prop_values pv where pv.prop = 1 and pv.ix_prop_value = d.inh_prop0),'') as propv0
                        ,coalesce((select name from t_prop_values pv where pv.prop = 2 and pv.ix_prop_value = d.inh_prop1),'') as propv1
                        ,coalesce((select name from t_prop_values pv where pv.prop = 3 and pv.ix_prop_value = d.inh_prop2),'') as propv2
                        ,coalesce((select name from t_prop_values pv where pv.prop = 4 and pv.ix_prop_value = d.inh_prop3),'') as propv3
                        ,coalesce((select name from t_prop_values pv where pv.prop = 5 and pv.ix_prop_value = d.inh_prop4),'') as propv4
                        from v_vehicles_tree d WHERE ix_user = 0 and link_access < 0 and ix_vehicle =" + vehicleId;
            using (SqlCommand command = new SqlCommand(XSQL, conn))
            {
                command.CommandTimeout = 300;
                using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                {
                    // Only the first row is used.
                    if (reader.Read())
                    {
                        int milogBaseSalary = (int)reader["inh_milog_base_salary_cent"];
                        // A negative value, including the -1 from coalesce, means no inherited
                        // value, so the caller's default applies.
                        if (milogBaseSalary < 0)
                            milogBaseSalary = milogBaseSalaryCentDefault;
                        int milogMinSalary = (int)reader["inh_milog_min_salary_cent"];
                        if (milogMinSalary < 0)
                            milogMinSalary = milogMinSalaryCentDefault;
                        int milogFlags = (int)reader["inh_milog_flags"];
                        // Flags use <= 0, so a stored 0 also falls back. For example,
                        // inh_milog_flags 0 with a default of 3 gives 3. The salaries keep a
                        // stored 0.
                        if (milogFlags <= 0)
                            milogFlags = milogFlagsDefault;

                        // The (int) and (long) casts unbox, so the salary and flag columns must
                        // arrive as int and inh_lang and inh_law as bigint, or an
                        // InvalidCastException is thrown.
                        return new DriverHeaderValues(vehicleId,
                            (string)reader["fname"],
                            "",
                            (string)reader["id_personal"],
                            "",
                            "",
                            "",
                            (string)reader["postalcode"],
                            (string)reader["locality"],
                            false,
                            null,
                            reader["date_start"] as DateTime?,
                            reader["date_end"] as DateTime?,
                            milogBaseSalary,
                            milogMinSalary,
                            milogFlags,
                            (long)reader["inh_lang"],
                            (long)reader["inh_law"],
                           (string)reader["fullpath"],
                            new [] { (string)reader["propv0"], (string)reader["propv1"], (string)reader["propv2"], (string)reader["propv3"], (string)reader["propv4"]},
                            true);
                    }
                }
            }
            // Reached when no row matches this vehicle under the ix_user and link_access filters.
            return null;

        }



    }
}
