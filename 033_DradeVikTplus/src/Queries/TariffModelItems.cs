/*
 * Reads tariff models (id and label) from t_tariffmodels, either all of them or one by id. The
 * caller supplies the connection, which must be open and stays open afterwards. No command timeout
 * is set, so the command's default applies.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Tplus;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Queries
{
    public class TariffModelItems
    {
        /// <summary>
        /// Returns one TariffModel per row, or an empty list when the table is empty. id must be
        /// int and label a non-NULL string, or GetFieldValue throws.
        /// </summary>
        public List<TariffModel> GetTariffModel(SqlConnection sqlConnection)
        {
            string sql = " SELECT [id],[label] FROM [t_tariffmodels]";
            List<TariffModel> tariffModelItems = new List<TariffModel>();
            using (SqlCommand cmd = new SqlCommand(sql, sqlConnection))
            {
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    try
                    {
                        while (reader.Read())
                        {
                            TariffModel tariffModelItem = new TariffModel()
                            {
                                Id = reader.GetFieldValue<int>("id"),
                                Label = reader.GetFieldValue<string>("label").ToString()
                            };
                            tariffModelItems.Add(tariffModelItem);
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            return tariffModelItems;
        }
        /// <summary>
        /// With no matching row, this returns a TariffModel with default values rather than null.
        /// The int id is appended as its decimal text. If several rows matched, the last one read
        /// would win.
        /// </summary>
        public TariffModel GetTariffModelById(SqlConnection sqlConnection, int id)
        {
            string sql = " SELECT [id],[label] FROM [t_tariffmodels] where id = "+id;
            TariffModel tariffModelItem = new TariffModel();
            using (SqlCommand cmd = new SqlCommand(sql, sqlConnection))
            {
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    try
                    {
                        while (reader.Read())
                        {
                            tariffModelItem.Id = reader.GetFieldValue<int>("id");
                            tariffModelItem.Label = reader.GetFieldValue<string>("label").ToString();
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            return tariffModelItem;
        }
    }
}
