/*
 * Loads and edits vehicle-to-group link rows in t_vehicle_group. Each constructor runs one select
 * that joins the links to v_base_tree to add the group fullpath, filtered by a WHERE fragment, and
 * keeps the result table for Bind and Rows. Static helpers insert, read, count, clone and delete
 * links through DataStoreService or through direct SQL on its connection. SaveVehicleGroup first
 * queries for an existing vehicle/group pair, so saving a pair that is already stored returns the
 * stored link instead of inserting a second one.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;


namespace DradeVik.Tplus.Data
{
	/// <summary>
	/// Description  for VehicleGroupSet.
	/// </summary>
	public class VehicleGroupSet
	{
		/// <summary>
		/// Stays null only if loading did not complete, which is why Rows checks for it.
		/// </summary>
		private DataTable   _tblVehicleGroup;
		
		public VehicleGroupSet()
		{
			// An empty condition selects every joined link row, because the loader puts "1 = 1" in
			// its place.
			LoadVehicleGroupSet("");
		}

		public VehicleGroupSet(long vehicleid)
		{
			LoadVehicleGroupSet("vehicleid = "+vehicleid);
		}

        public VehicleGroupSet(long vehicleid, long groupid)
		{
			// Example: vehicleid 7 and groupid 3 give the condition "vehicleid = 7 and groupid =
			// 3".
			LoadVehicleGroupSet("vehicleid = "+vehicleid+" and groupid = "+groupid);
		}

		/// <summary>
		/// The text is placed verbatim after "where", so it must be a complete SQL boolean
		/// expression over t_vehicle_group or v_base_tree columns.
		/// </summary>
		public VehicleGroupSet(string cond)
		{
			LoadVehicleGroupSet(cond);
		}


		/// <summary>
		/// Lists show the group path, while the selected value is the link key, not the group id.
		/// </summary>
		public void Bind(ListControl lc)
		{
			lc.DataSource = _tblVehicleGroup;
			lc.DisplayMember = "fullpath";
			lc.ValueMember = "ix_vehicle_group";
		}

		public DataRowCollection Rows
		{
			get
			{
				if (_tblVehicleGroup != null) return _tblVehicleGroup.Rows;
				// Returns the rows of a new empty table, so callers can count or enumerate them
				// without a null check.
				return new DataTable("empty").Rows;
			}
		}

		private int LoadVehicleGroupSet(string cond)
		{
			SqlDataAdapter adapter = new SqlDataAdapter();
			DataSet dataSet = new DataSet();

			// The inner join drops links whose groupid has no row in v_base_tree, so such links
			// are absent from Rows, from VehicleGroupExists and from the duplicate check in
			// SaveVehicleGroup.
			adapter.SelectCommand = new SqlCommand(@"
				select t_vehicle_group.*, v_base_tree.fullpath
					from t_vehicle_group inner join v_base_tree 
					on t_vehicle_group.groupid = v_base_tree.ix_group
					where " + (string.IsNullOrEmpty(cond) ? "1 = 1" : cond), DataStoreService.GetInstance().getSqlConnection());

			adapter.Fill(dataSet);
			// The returned row count is ignored by every constructor.
			_tblVehicleGroup = dataSet.Tables[0];
			return _tblVehicleGroup.Rows.Count;
		}

		/// <summary>
		/// Read a Vehicle Group from the database.
		/// </summary>
		/// <param name="ixVehicleGroup">
		/// The ix_vehicle_group in the database.
		/// </param>
        public static VehicleGroup ReadVehicleGroup(long ixVehicleGroup)
		{
            DataStoreService _dataStoreService = DataStoreService.GetInstance();
            VehicleGroup vehicleGroup = _dataStoreService.RetrieveVehicleGroupByPK(ixVehicleGroup);
            return vehicleGroup;
        }

        public static VehicleGroup AddVehicleGroup(long ixVehicle, long groupid)
        {
            VehicleGroup vehicleGroup = new VehicleGroup();
            vehicleGroup.Vehicleid = ixVehicle;
            vehicleGroup.Groupid = groupid;
            vehicleGroup = SaveVehicleGroup(vehicleGroup);
            return vehicleGroup;

        }

        public static bool VehicleGroupExists(VehicleGroup ug)
        {
            // Existence is judged by the vehicle/group pair only; the link key of ug plays no
            // part.
            VehicleGroupSet vgs = new VehicleGroupSet(ug.Vehicleid, ug.Groupid);
            return vgs.Rows.Count > 0;
        }

        /// <summary>
        /// Save or insert a VehicleGroup. If the VehicleGroup already exists,
        /// the stored VehicleGroup is read and returned.
        /// </summary>
        /// <param name="ug">
        /// The VehicleGroup object to save or insert.
        /// </param>


        public static VehicleGroup SaveVehicleGroup(VehicleGroup ug)
		{
			DataStoreService dataStoreService = DataStoreService.GetInstance();

            // When the pair already has a link, the key of the first matching row is read back
            // through ReadVehicleGroup and ug itself is not written.
            VehicleGroupSet existing = new VehicleGroupSet(ug.Vehicleid, ug.Groupid);
            if (existing.Rows.Count > 0)
                return ReadVehicleGroup(new VehicleGroupItem(existing.Rows[0]).IxVehicleGroup);

            // Reached only when no joined link exists for this vehicle/group pair.
            return dataStoreService.StoreVehicleGroup(ug);
		}

        public static void DeleteVehicleGroup(VehicleGroup vehicleGroup)
		{
			DataStoreService dataStoreService = DataStoreService.GetInstance();
			
            dataStoreService.DeleteVehicleGroup(vehicleGroup);
            
		}


		/// <summary>
		/// Delete a vehicle group by its primary key; (ix_vehicle_group).
		/// </summary>
		/// <returns>
        /// An True is returned when the vehicle group was deleted from database.
		/// </returns>
		public static bool DeleteVehicleGroup(long ix_vehicleGroup)
		{
			DataStoreService dataStoreService = DataStoreService.GetInstance();

			SqlCommand cmd = new SqlCommand(
				string.Format("delete from t_vehicle_group where ix_vehicle_group = {0}", ix_vehicleGroup), 
				dataStoreService.getSqlConnection());

			// Returns true when a row was removed and false when no row has that key.
			return cmd.ExecuteNonQuery() > 0;
		}

        /// <summary>
        /// Removes every link row for the pair; there may be more than one.
        /// </summary>
        public static bool DeleteVehicleGroup(long vehicleid, long groupid)
        {
            DataStoreService dataStoreService = DataStoreService.GetInstance();

            SqlCommand cmd = new SqlCommand(string.Format("delete from t_vehicle_group where vehicleid = {0} and groupid = {1}", vehicleid, groupid),
                 dataStoreService.getSqlConnection());

            return cmd.ExecuteNonQuery() > 0;
        }

        /// <summary>
        /// Clone all VehicleGroups like refVehicleIx to destVehicleIx
        /// </summary>
        public static bool CloneVehicleGroup(long refVehicleIx, long destVehicleIx)
        {
            // Each group of the reference vehicle goes through AddVehicleGroup, so groups the
            // destination already has are read back rather than duplicated.
            VehicleGroupSet vehicleGroups = new VehicleGroupSet(refVehicleIx);
            bool ok = true;
            foreach (DataRow row in vehicleGroups.Rows)
            {
                VehicleGroupItem item = new VehicleGroupItem(row);
                // Because ok is placed after &&, AddVehicleGroup still runs for the remaining rows
                // after a failure. The result is true only when every returned link IsNotNull, and
                // it is true when the reference vehicle has no links.
                ok = (AddVehicleGroup(destVehicleIx,item.Groupid).IsNotNull) && ok;
            }
            return ok;
        }

        /// <summary>
        /// Determine how many vehicles refer to specified group
        /// </summary>
        public static int ReferencedVehicles(long groupid)
        {
            SqlConnection con = DataStoreService.GetInstance().getSqlConnection();
            string qstr = "select count(*) from t_vehicle_group where groupid = " + groupid.ToString();
            SqlCommand cmd = new SqlCommand(qstr, con);
            // SQL Server returns count(*) as int, which matches the cast.
            return (int)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Null parts count as empty, and the delimiter is added only between two non-empty parts;
        /// for example ("a", "", " and ") gives "a".
        /// </summary>
        private static string DelimJoin(string a, string b, string delim)
        {
            if (a == null)
                a = "";
            if (b == null)
                b = "";

            if (a.Length > 0 && b.Length > 0)
                return a + delim + b;

            return a + b;
        }
    }
}
