using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// The drivers a user sees in the drivers' tree, as rows and as DriverItems (the instance
    /// side of DriverItemSet, as VehicleItemSet has it for vehicles).
    /// </summary>
    public partial class DriverItemSet
    {
        private DataTable _tblDriver;
        public DataRowCollection Rows => _tblDriver != null ?
                                    _tblDriver.Rows :
                                    new DataTable("empty").Rows;
        public List<DriverItem> DriversItems { get; set; } = new List<DriverItem>();

        public DriverItemSet(long userId, FilterCondition condition, SqlConnection conn)
        {
            LoadDriverSet(condition, false, userId, true, conn);
        }

        public DriverItemSet(long userId, bool includeInactive, FilterCondition condition, SqlConnection conn, bool uniqueDriver = false)
        {
            LoadDriverSet(condition, includeInactive, userId, uniqueDriver, conn);
        }

        internal DriverItemSet(long userId, long driverId, SqlConnection conn)
        {
            var cond = new FilterCondition(true)
            {
                SqlCondition = " ix_driver = " + driverId.ToString()
            };
            LoadDriverSet(cond, true, userId, true, conn);
        }

        private void LoadDriverSet(FilterCondition cond, bool includeInactive, long? userId, bool uniqueDriver, SqlConnection conn)
        {
            using (SqlDataAdapter da = new SqlDataAdapter())
            using (SqlCommand cmd = new SqlCommand(GetSql(cond?.SqlCondition ?? "", includeInactive, userId, uniqueDriver), conn))
            {
                DataSet ds = new DataSet();
                da.SelectCommand = cmd;
                da.SelectCommand.CommandTimeout = 300;
                da.Fill(ds);
                _tblDriver = ds.Tables[0];
                foreach (DataRow driver in this.Rows)
                {
                    DriversItems.Add(new DriverItem(driver));
                }
            }
        }

        /// <summary>
        /// The columns DriverItem reads; with uniqueDriver a driver linked into several groups
        /// comes once, from its own group (the lowest link_access).
        /// </summary>
        private static string GetSql(string cond, bool includeInactive, long? userId, bool uniqueDriver = false)
        {
            if (userId != null) cond = StringUtils.DelimJoin(cond, "ix_user = " + userId.Value, " AND ");
            if (includeInactive == false) cond = StringUtils.DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " AND ");

            string refcount = " coalesce((select SUM(refcount) from t_actuators_ids where actuator = ix_driver),0) ";
            cond = cond.Replace("refcount", refcount);

            System.Text.StringBuilder sa = new System.Text.StringBuilder();

            if (uniqueDriver)
                sa.AppendLine(" select t.*  from ( ");

            sa.AppendLine(@"
				select	
					surname
					, fname
					, ix_driver
					, UniqueId
					, stamp as StampByte
					, is_activ
					, id_personal
					, date_end
					, date_b
					, groupid 
					, groups.parent as GroupParentId
					, groups.name as GroupName
					, fullpath
					, link_access
					, email
					, mobile
					, id_card
					, coalesce(sum(ids.refcount), 0) as refcount
					, coalesce(sum(ids.disccount), 0) as disccount
					, max(ids.lastCollectionDateTime) as lastCollectionDateTime
					, row_number() over (partition by ix_driver order by link_access) as seqnum
				from v_drivers_tree 
				left join (select name,parent,ix_group as g_ix_group from t_groups) groups on groups.g_ix_group = ix_group
				left join t_actuators_ids ids on ids.actuator = ix_driver
				where " + cond + @"
				group by 
					surname
					, fname
					, ix_driver
					, UniqueId
					, stamp
					, is_activ
					, id_personal
					, date_end
					, date_b
					, groupid
					, groups.parent
					, groups.name
					, fullpath
					, link_access
					, email
					, mobile
					, id_card
				");

            if (uniqueDriver)
                sa.AppendLine(" ) t where seqnum = 1 order by t.surname, t.fname ");
            else
                sa.AppendLine("order by surname, fname");

            return sa.ToString();
        }
    }
}
