/*
 * Holds one driver-to-group link, read from a DataRow or a DriverGroup entity, and exposes its ids
 * and a display name. Two constructors build the name with GroupItemSet.GetFullPath from the group
 * id, the user's groups and an open connection; the DataRow-only constructor skips that lookup and
 * leaves the name null.
 */
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Queries;

namespace TachoPlus.SharedControls
{
    public class DriverGroupItem
    {
        private long ixDriverGroup;
        private long driverid;
        private long groupid;
        private string name;
        
        public DriverGroupItem(DataRow row, long[] userGroups, SqlConnection conn)
        {
            // Direct casts need each column to hold a long; DBNull or another type throws
            // InvalidCastException.
            this.ixDriverGroup = (long)row["ix_driver_group"];
            this.driverid = (long)row["driverid"];
            this.groupid = (long)row["groupid"];
            this.name = GroupItemSet.GetFullPath(this.groupid, userGroups, conn);
            // A null path becomes "(null)", so Name is never null after this constructor.
            if (this.name == null)
                this.name = "(null)";
        }

        public DriverGroupItem(DataRow row)
        {
            this.ixDriverGroup = (long)row["ix_driver_group"];
            this.driverid = (long)row["driverid"];
            this.groupid = (long)row["groupid"];
        }

        public DriverGroupItem(DriverGroup driverGroup, long[] userGroups, SqlConnection conn)
        {
            this.ixDriverGroup = driverGroup.IxDriverGroup;
            this.driverid = driverGroup.Driverid;
            this.groupid = driverGroup.Groupid;
            this.name = GroupItemSet.GetFullPath(this.groupid, userGroups, conn);
            if (this.name == null)
                this.name = "(null)";
        }

        public long IxDriverGroup
        {
            get { return this.ixDriverGroup; }
        }

        public long Driverid
        {
            get { return driverid; }
        }

        public long Groupid
        {
            get { return groupid; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string LongName
        {
            // For example, name "Fleet" and index 42 give "Fleet (42)"; a null name gives " (42)".
            get { return this.name + " (" + this.ixDriverGroup + ")"; }
        }
    }
}
