/*
 * Holds a snapshot of one vehicle-to-group link, taken from a DataRow or a VehicleGroup entity.
 * Two constructors also resolve a display name through GroupItemSet.GetFullPath with the caller's
 * group list and connection. The row-only constructor reads just the ids.
 */
using System.Data.SqlClient;
using System.Data;
using DradeVik.Commons;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Credentials;

namespace DradeVik.Tplus.Sets
{
    public class VehicleGroupItem
    {
        private long ixVehicleGroup;
        private long vehicleid;
        private long groupid;
        private string name;

        public VehicleGroupItem(DataRow row, long[] userGroups, SqlConnection conn)
        {
            ixVehicleGroup = (long)row["ix_vehicle_group"];
            vehicleid = (long)row["vehicleid"];
            groupid = (long)row["groupid"];
            name = GroupItemSet.GetFullPath(groupid, userGroups, conn);
            // A null path is stored as "(null)", so name stays non-null for this constructor.
            if (name == null) name = "(null)";
        }
        /// <summary>
        /// Leaves name null, so Name returns null and LongName treats it as empty text.
        /// </summary>
        public VehicleGroupItem(DataRow row)
        {
            ixVehicleGroup = (long)row["ix_vehicle_group"];
            vehicleid = (long)row["vehicleid"];
            groupid = (long)row["groupid"];
        }

        internal VehicleGroupItem(VehicleGroup vehicleGroup, long[] userGroups, SqlConnection conn)
        {
            ixVehicleGroup = vehicleGroup.IxVehicleGroup;
            vehicleid = vehicleGroup.Vehicleid;
            groupid = vehicleGroup.Groupid;
            name = GroupItemSet.GetFullPath(groupid, userGroups, conn);
            if (name == null) name = "(null)";
        }

        public long IxVehicleGroup
        {
            get { return ixVehicleGroup; }
        }
        internal long Vehicleid
        {
            get { return vehicleid; }
        }
        internal long Groupid
        {
            get { return groupid; }
        }
        internal string Name
        {
            get { return name; }
        }
        /// <summary>
        /// short name plus ix_vehicle_group used for constructing drop down menus
        /// </summary>
        internal string LongName
        {
            // For example, name "Fleet" and ixVehicleGroup 7 give "Fleet (7)". With a null name
            // the result is " (7)".
            get { return this.name + " (" + ixVehicleGroup.ToString() + ")"; }
        }
    }
}
