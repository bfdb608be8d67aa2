/*
 * Loads the vehicle unit identifications of one event source with their newest technical data, and
 * builds VehicleUnitItem entries from the rows. The constructors run the query at once, so
 * SortedRows and GetVehicleUnitItems are usable as soon as an instance exists.
 */
using System.Data;
using System.Data.SqlClient;

using DradeVik.Resources;
using DradeVik.Data;

using DradeVik.Tplus.Utils;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.TachographBaseTypes;

namespace DradeVik.Tplus.Queries
{
	/// <summary>
	/// Description for VehicleUnitSet.
	/// </summary>
	public class VehicleUnitSet 
	{
        private DataRow[] sortedRows;
        private CommonSettings _gSettings;

        internal DataRow[] SortedRows => sortedRows;

		public VehicleUnitSet(long ixEventSource, bool isExpert, SqlConnection conn,
            CommonSettings gSettings) : this(ixEventSource, false, isExpert, conn, gSettings)
		{
        }
		public VehicleUnitSet(long ixEventSource, bool onlyWithTechdata, bool isExpert, SqlConnection conn,
            CommonSettings gSettings)
		{
			LoadVehicleUnitSet(string.Format("eventsource = {0}", ixEventSource), onlyWithTechdata, isExpert, conn, gSettings);
        }

		private int LoadVehicleUnitSet(string cond, bool onlyWithTechdata, bool isExpert, SqlConnection conn, CommonSettings gSettings)
		{
            bool showTechdata = gSettings?.Default.ShowTechdata ?? true;
            _gSettings = gSettings;
            var techdataSet = " null";
            // Technical data is fetched only in expert mode, and only when it is required or
            // ShowTechdata allows it; otherwise the column is null.
            if (isExpert && (onlyWithTechdata | showTechdata))
                techdataSet = " ref.techdata ";
            var isMainIdOnly = " outer ";
            // Cross apply drops identifications that have no matching reference, while outer apply
            // keeps them with null data and generation 1.
            if (onlyWithTechdata)
                isMainIdOnly = " cross ";
            var query = $@"
                select eventsource, ix_identification, {techdataSet} as techdata, coalesce(ref.generation, 1) as generation 
                from t_evntsources_ids ids
                {isMainIdOnly} apply (select top 1 source_id, techdata, generation from t_references 
        		        where source_id = ids.ix_identification and reftype = 6 and techdata is not null 
		                order by collection_dtime desc
                    ) ref 
                where {cond} 
                order by ix_identification";
            using (SqlDataAdapter adapter = new SqlDataAdapter(query, conn))
			{
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				// Select with no filter keeps the query's ordering by identification.
				sortedRows = ds.Tables[0].Select();
				return sortedRows.Length;
			}
        }

		public VehicleUnitItem[] GetVehicleUnitItems(int dbCodepage)
		{
			VehicleUnitItem[] items = new VehicleUnitItem[sortedRows.Length];
            for (int i = 0; i < items.Length; i++)
				items[i] = new VehicleUnitItem(sortedRows[i], dbCodepage, _gSettings);
			return items;
		}

		public static string GetTopIdOfMatric(string matric, SqlConnection conn)
		{
			// The pattern matches the id itself or the id plus a dot and exactly two characters;
			// for "ABC", "ABC.01" and "ABC.02" the result is "ABC.02", and with no match it is
			// null.
			var query = $"select max(ix_identification) from t_evntsources_ids where ix_identification = @matric or ix_identification like (@matric + '.__')";
			using(SqlCommand cmd = new SqlCommand(query, conn))
			{
				cmd.CommandTimeout = 300;
				cmd.Parameters.Add("@matric", SqlDbType.VarChar, 30).Value = matric;
				return cmd.ExecuteScalar() as string;
			}
		}

    }
}
