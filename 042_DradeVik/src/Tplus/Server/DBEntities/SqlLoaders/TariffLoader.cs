/*
 * Reads rows of t_tariffmodel_tariffs into TariffModelTariffs objects, optionally limited to one
 * tariff model. The single method builds the SQL text, binds the model id as a parameter only when
 * a filter is used, and maps each row with defaults for NULL columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus;

namespace Tplus.Server.DBEntities.SqlLoaders
{
    public class TariffLoader
    {

        /// <summary>
        /// If the model id is null, the method returns the tariffs of all models. Results are
        /// ordered newest validfrom first.
        /// </summary>
        public static List<TariffModelTariffs> GetTariffsFromModelId(int? tariffmodelid, SqlConnection conn)
        {
            string parameterName = "@tariffModelId";
            // The parameter name goes into the SQL text only when an id is given, and the value is
            // bound under the same check below. The two checks must stay in step, or the query
            // would have a missing or unused parameter.
            string condition = tariffmodelid.HasValue ? " WHERE tariffmodelid = " + parameterName + " " : "";

            string cmdText = @"
				SELECT validfrom, tariffid, tariffmodelid
                FROM t_tariffmodel_tariffs
				" + condition + @"
                ORDER BY validfrom desc ";

            List<TariffModelTariffs> list = new List<TariffModelTariffs>();

            using (var cmd = new SqlCommand(cmdText, conn, null))
            {
                if (tariffmodelid.HasValue)
                {
                    cmd.Parameters.AddWithValue(parameterName, tariffmodelid);
                }
                
                using (SqlDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        TariffModelTariffs tm = new TariffModelTariffs();
                        // A NULL tariffid or tariffmodelid is read as 0.
                        tm.TariffId = rd.GetFieldValue("tariffid", rd.GetInt32, 0);
                        tm.TariffModelId = rd.GetFieldValue("tariffmodelid", rd.GetInt32, 0);
                        // A NULL validfrom is read as DateTime.MinValue.
                        tm.ValidFrom = rd.GetFieldValue("validfrom", rd.GetDateTime, new DateTime());
                        list.Add(tm);
                    }
                }
            }
            return list;
        }


    }
}
