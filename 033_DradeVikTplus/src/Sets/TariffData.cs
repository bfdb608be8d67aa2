/*
 * Reads the report columns straight from the database into a list of TariffDataReportColumn
 * objects, outside any DataSet, with each label resolved for one language.
 */
using DradeVik.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Sets
{
    public class TariffData
    {
        public static List<TariffDataReportColumn> LoadReportColumns(String connectionString, string langCode = null)
        {
            // Only null is replaced with the current resource language. Any other code is sent as
            // given.
            if (langCode == null)
                langCode = DradeVik.Resources.TextResources.CurrentLangCode;
            // A label that is empty or still the generated default, such as Report7, is replaced
            // by the supplement text with baseid 105 + id*10 (id 7 gives 175). Coalesce keeps the
            // stored label when no text exists for that language.
            using(SqlCommandWrapper cmd = new SqlCommandWrapper(@"
                    Select id,
                    coalesce(case when label in ('','Report' + cast(id as varchar)) then stpLText else label end,label) as label,
                    addition_balance
                    from t_reportcolumns
                    left outer join t_supplement_texts on baseid = 105 + id*10 and lang = @lang
                ", connectionString, IsolationLevel.Unspecified))
            {
                cmd.Command.CommandTimeout = 300;
                cmd.Command.Parameters.AddWithValue("@lang", langCode);
                using (SqlDataReader reader = cmd.Command.ExecuteReader())
                {
                    List<TariffDataReportColumn> result = new List<TariffDataReportColumn>();
                    try
                    {
                        int row = 0;
                        while (reader.Read())
                        {
                            // addition_balance is compared through its string form, so only a
                            // value that prints as True sets the flag, and NULL gives false.
                            var col = new TariffDataReportColumn((int)reader["id"], (string)reader["label"], reader["addition_balance"].ToString() == "True");
                            result.Add(col);
                            ++row;
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                    return result;
                }
            }
        }
    }
}
