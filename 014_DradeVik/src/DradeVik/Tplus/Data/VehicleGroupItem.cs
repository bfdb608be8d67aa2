/*
 * Wraps one vehicle-to-group link as a read-only item, built either from a query row or from a
 * VehicleGroup entity. Both constructors copy the link key, the vehicle id and the group id, then
 * resolve the group's display path through GroupSet.GetFullPath. The row constructor finds its
 * columns through the VehicleGroup properties held in the static PropertyInfo fields.
 */
using System.Data;
using System.Reflection;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Data
{
	/// <summary>
	/// Summary description for VehicleGroupItem.
	/// </summary>
	public class VehicleGroupItem
	{
		private long		ixVehicleGroup;
		private long		vehicleid;
		private long		groupid;
        // Groupname
        private string      name;

		public VehicleGroupItem(DataRow row)
		{
			// The static PropertyInfo fields declared below are initialised before the first
			// instance is built, so they are ready here. A DBNull in any of these columns makes
			// the long cast throw InvalidCastException.
			ixVehicleGroup	= (long)row[Util.GetColumnName(IxVehicleGroupProp)];
			vehicleid	= (long)row[Util.GetColumnName(VehicleidProp)];
			groupid	= (long)row[Util.GetColumnName(GroupidProp)];
            name = GroupSet.GetFullPath(groupid);
            // From here on name is never null, so Name and LongName need no null checks.
            if (name == null)
            {
                name = "(null)";
            }
		}

        public VehicleGroupItem(VehicleGroup vehicleGroup)
        {
            ixVehicleGroup = vehicleGroup.IxVehicleGroup;
            vehicleid = vehicleGroup.Vehicleid;
            groupid = vehicleGroup.Groupid;
            name = GroupSet.GetFullPath(groupid);
            if (name == null)
            {
                name = "(null)";
            }
        }

		public long IxVehicleGroup
		{
			get { return ixVehicleGroup; }
		}	
		public long	Vehicleid
		{
			get { return vehicleid; }
		}
		public long	Groupid
		{
			get { return groupid; }
		}	
        public string Name
		{
			get{ return name; }
		}

        public string LongName
		{
			// Example: a path of "Fleet/North" with link key 42 gives "Fleet/North (42)".
			get{ return name + " (" + ixVehicleGroup + ")"; }
		}

        /// <summary>
        /// Looks up the vehicle by vehicleid, not by ixVehicleGroup, the key of the group link row.
        /// </summary>
        public Vehicle ReadVehicle()
        {
			return DataStoreService.GetInstance().RetrieveVehicleByPk(vehicleid);
        }

		private static PropertyInfo IxVehicleGroupProp = typeof(VehicleGroup).GetProperty("IxVehicleGroup");
		private static PropertyInfo VehicleidProp = typeof(VehicleGroup).GetProperty("Vehicleid");
		private static PropertyInfo GroupidProp = typeof(VehicleGroup).GetProperty("Groupid");
	}
}
