/*
 * Queries the vehicles visible to the current user from v_vehicles_tree and offers static helpers
 * around them. Constructors build a WHERE fragment from a group, a first letter or a free
 * condition and pass it to LoadVehicleSet. That method appends the user restriction and, unless
 * inactive vehicles are requested, an active-or-linked filter, then groups by vehicle so each
 * vehicle yields one row. GetAtoZ and GetFilter turn such queries into letter lists and
 * EntityFilter arrays for selection; the convert pair maps registration numbers between text and
 * bytes; ReadVehicle and SaveVehicle work through DataStoreService.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Description of VehicleSet.
    /// </summary>
    public class VehicleSet
    {
        private DataTable _tblVehicle;

        public VehicleSet(long groupid, bool includeInactive, string condition)
        {
            // Group 0 also matches vehicles without a group. Example: groupid 0 with condition "x"
            // gives "(ix_group = 0 or ix_group is null) AND x"; an empty condition leaves only the
            // group part.
            if (groupid == 0)
            {
                LoadVehicleSet(
                    DelimJoin(
                        "(ix_group = 0 or ix_group is null)",
                        condition,
                        " AND "
                    ),
                    includeInactive);
            }
            else
            {
                LoadVehicleSet(
                    DelimJoin(
                        string.Format("ix_group = {0}", groupid),
                        condition,
                        " AND "
                    ),
                    includeInactive);
            }
        }

        // Conditions: Either a specific letter or '...'.
        public VehicleSet(string firstchar, bool includeInactive)
        {
            // Doubling apostrophes keeps firstchar inside the SQL string literal. Only the label's
            // first character is upper-cased before the comparison; firstchar is compared as
            // given.
            LoadVehicleSet(
                string.Format(
                    " upper(substring(label,1,1)) = '{0}'",
                    firstchar.Replace("'", "''")
                ),
                includeInactive
            );
        }

        public VehicleSet(string firstchar, bool includeInactive, string condition)
        {
            LoadVehicleSet(
                DelimJoin(
                    string.Format(
                        "upper(substring(label,1,1)) = '{0}' ",
                        firstchar.Replace("'", "''")
                    ),
                    condition,
                    " AND "
                ),
                includeInactive
            );
        }

        public VehicleSet(string cond)
        {
            // Inactive vehicles without link access are always excluded for this constructor.
            LoadVehicleSet(cond, false);
        }

        private int LoadVehicleSet(string cond, bool includeInactive)
        {
            // Restrict to only the current user and active vehicles.
            cond = DelimJoin(cond, "ix_user = " + Credential.UserId, " and ");

            if (!includeInactive)
            {
                // Example for user 5 and group 3: "ix_group = 3 and ix_user = 5 and (is_activ = 1
                // OR link_access > -1)".
                cond = DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
            }

            SqlDataAdapter adapter = new SqlDataAdapter();
            DataSet dataSet = new DataSet();

            // Grouping by the vehicle columns collapses the several rows the view can return for
            // one vehicle into one, and link_access becomes the minimum over them. Label and plate
            // are cut to 80 characters both in the select list and in the grouping.
            string stmt = @" 
				select	
					substring(label,1,80) as label, 
					date_end, 
					substring(id_plate,1,80) as id_plate, 
					ix_vehicle, 
					is_activ, 
					-- group_name,  
					min(link_access) as link_access
				from v_vehicles_tree where " + cond + @"
				group by 
					substring(label,1,80),
					date_end, 
					substring(id_plate,1,80),
					ix_vehicle, 
					is_activ 
				";

            adapter.SelectCommand = new SqlCommand(stmt,
                DataStoreService.GetInstance().getSqlConnection());

            adapter.Fill(dataSet);
            _tblVehicle = dataSet.Tables[0];

            return _tblVehicle.Rows.Count;
        }

        /// <summary>
        /// Copy of the rows as an array.
        /// </summary>
        public DataRow[] SortedRows
        {
            get
            {
                // The rows are copied in the order Rows holds them; no sorting is done here.
                DataRow[] rows = new DataRow[this.Rows.Count];
                this.Rows.CopyTo(rows, 0);
                return rows;
            }
        }

        public DataRowCollection Rows
        {
            get
            {
                if (_tblVehicle != null)
                    return _tblVehicle.Rows;
                return new DataTable("empty").Rows;
            }
        }

        public static string[] GetAtoZ(bool includeInactive, string cond)
        {
            // Restrict to only the current user and active vehicles.
            cond = DelimJoin(cond, "ix_user = " + Credential.UserId, " and ");

            if (!includeInactive)
            {
                cond = DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
            }

            // Uses the same user and activity filters as LoadVehicleSet, so the letters match what
            // the first-letter constructors would return.
            string stmt = string.Format("select distinct upper(substring(label,1,1)) as atoz from v_vehicles_tree where {0} order by atoz", cond);

            DataSet ds = new DataSet();
            // The lines below read the table named Query, which is created here with its atoz
            // column before RetrieveCommand is called.
            ds.Tables.Add("Query");
            ds.Tables["Query"].Columns.Add("atoz");
            DataStoreService.GetInstance().RetrieveCommand(stmt, ds);

            string[] stringListe = new string[ds.Tables["Query"].Rows.Count];
            for (int i = 0; i < stringListe.Length; i++)
            {
                // The as cast yields null for any non-string value, such as a DBNull from a null
                // label.
                stringListe[i] = ds.Tables["Query"].Rows[i][0] as string;
            }
            return stringListe;
        }

        public static bool CanAccess(long ix_vehicle)
        {
            // Only the user's link to the vehicle is checked; whether the vehicle is active does
            // not matter.
            string stmt = "select count(*) as n from v_vehicles_tree where ix_user = " +
                 Credential.UserId + " and ix_vehicle = " + ix_vehicle;
            SqlConnection con = DataStoreService.GetInstance().getSqlConnection();
            SqlCommand cmd = new SqlCommand(stmt, con);
            int count_allowed = (int)cmd.ExecuteScalar();
            return count_allowed > 0;
        }

        public static EntityFilter[] GetFilter(string cond, string allName, string cond2)
        {
            // Both conditions are joined with AND before the vehicles are loaded.
            return GetFilter(DelimJoin(cond, cond2, " AND "), allName);
        }

        public static EntityFilter[] GetFilter(string cond, string allName)
        {
            // Loads through VehicleSet(string), so inactive vehicles without link access are left
            // out.
            DataRowCollection rows = new VehicleSet(cond).Rows;
            if (rows.Count == 0)
                return new EntityFilter[]{};

            int addentryLen = 0;
            if (allName != null && allName.Length > 0)
                addentryLen++;

            EntityFilter[] filterlist = new EntityFilter[rows.Count + addentryLen];
            // Example: three vehicles with allName "All" give four entries, key 0 at index 0 and
            // the vehicles at indexes 1 to 3.
            if (addentryLen > 0)
                filterlist[0] = new EntityFilter(0, allName);

            for (int i = 0; i < rows.Count; i++)
            {
                VehicleItem vi = new VehicleItem(rows[i]);
                filterlist[i + addentryLen] = new EntityFilter(vi.IxVehicle, vi.LongName);
            }
            return filterlist;
        }

        public static byte[] convert(string vehicleUnitId)
        {
            if (vehicleUnitId != null && vehicleUnitId.Length > 0)
                return Encoding.GetEncoding("latin1").GetBytes(vehicleUnitId);
            return new byte[] { };
        }

        public static string convert(byte[] vehicleUnitId)
        {
            string idstring = "";

            if (vehicleUnitId != null && vehicleUnitId.Length > 0)
            {
                byte[] shortenedId = new byte[vehicleUnitId.Length];
                for (int i = 0; i < vehicleUnitId.Length; i++)
                    shortenedId[i] = vehicleUnitId[i] > 31 ? vehicleUnitId[i] : Convert.ToByte('?');
                idstring = Encoding.UTF8.GetString(shortenedId);
            }

            return idstring;
        }

        /// <summary>
        /// Read a vehicle from the database.
        /// </summary>
        /// <param name="ixVehicle">
        /// The ix_vehicle in the database.
        /// </param>
        public static Vehicle ReadVehicle(long ixVehicle)
        {
            DataStoreService _dataStoreService = DataStoreService.GetInstance();
            Vehicle _vehicle = _dataStoreService.RetrieveVehicleByPk(ixVehicle);
            return _vehicle;
        }

        /// <summary>
        /// Read a vehicle from the database.
        /// </summary>
        /// <param name="regNbrString">
        /// <see cref="VehicleItem.RegistrationNumber"/>
        /// </param>
        public static Vehicle ReadVehicle(string regNbrString)
        {
            DataStoreService _dataStoreService = DataStoreService.GetInstance();

            // Convert back to an ID.
            byte[] id = convert(regNbrString);

            // The event source is found by its identification bytes, and its key is then used
            // directly as the vehicle primary key.
            EventSource es = _dataStoreService.RetrieveEventSourceByMatric(id);
            Vehicle _vehicle = _dataStoreService.RetrieveVehicleByPk(es.IxEventSource);
            return _vehicle;
        }


        /// <summary>
        /// Save or insert a Vehicle. If vehicle.IsNull then insert.
        /// </summary>
        /// <param name="vehicle">
        /// The Vehicle object to save or insert.
        ///</param>
        public static Vehicle SaveVehicle(Vehicle vehicle)
        {
            // Without the VehicleWrite role an empty Vehicle is returned and nothing is stored.
            if (!Credential.CheckMsg(Credential.Role.VehicleWrite))
                return new Vehicle();

            DataStoreService _dataStoreService = DataStoreService.GetInstance();

            // IsNotNull marks a stored vehicle, which is saved with the flag true; otherwise the
            // vehicle is inserted with the flag false.
            if (vehicle.IsNotNull)
            {
                vehicle = _dataStoreService.StoreVehicle(vehicle, true);
            }
            else
            {
                // A new vehicle without an event source gets the organisation's dummy one, and an
                // event source that is not yet stored is stored first, so the insert refers to a
                // stored event source.
                if (vehicle.EventSource == null)
                    vehicle.EventSource = _dataStoreService.RetrieveEventSourceDummy(MainApp.Organisation);

                if (!vehicle.EventSource.IsNotNull)
                    vehicle.EventSource = _dataStoreService.StoreEventSource(vehicle.EventSource, (MainApp.Organisation));

                vehicle = _dataStoreService.StoreVehicle(vehicle, false);
                // After the insert the vehicle is read back by its new key; when the key is not
                // positive, the store result is returned unchanged.
                if (vehicle.IxVehicle > 0)
                    vehicle = _dataStoreService.RetrieveVehicleByPk(vehicle.IxVehicle);
            }
            return vehicle;
        }

        /// <summary>
        /// Same rule as the helper in VehicleGroupSet: null parts count as empty, and the delimiter
        /// goes only between two non-empty parts.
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
