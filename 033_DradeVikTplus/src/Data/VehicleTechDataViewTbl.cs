/*
 * Reads vehicles that have at least one reftype 6 reference, joined with the vehicle tree and with
 * the newest technical data of that reference type. One constructor runs a fixed query that
 * callers can extend after "where 1=1". The other builds a filtered query for one user scope, an
 * end date and an optional id list, and it loads the database code page. Rows are created by
 * reflection with the owning table passed in.
 */
using System;
using System.Data;
using SqlConnection = System.Data.SqlClient.SqlConnection;
using DradeVik.Tplus.Common;
using System.Drawing.Drawing2D;
using TachoPlus.Parser;
using DradeVik.Tplus.TachographBaseTypes;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Infringements;

namespace DradeVik.Tplus.Data
{
	public class VehicleTechDataViewTbl : EntityReadonlyTable<VehicleTechDataViewRow>
	{
		public VehicleTechDataViewTbl(SqlConnection sqlc) : base(sqlc, @" 
select techdata.techdata, techdata.generation, * 
from t_evntsources_ids ei 
inner join v_vehicles_tree v on v.ix_vehicle = ei.eventsource 
outer apply (select top 1 source_id, techdata, generation 
		from t_references r 
		where r.source_id = ei.ix_identification and reftype = 6 
		order by r.collection_dtime desc) as techdata

where 1=1

") { }

        /// <summary>
        /// Is set only by the filtered constructor; the plain constructor leaves it at 0.
        /// </summary>
        internal int DbCodepage { get; private set; }

        public VehicleTechDataViewTbl(SqlConnection sqlc, string vehicleIds, DateTime from) : base(sqlc, BuildSql(vehicleIds, from))
        {
            DbCodepage = DradeVik.Tplus.Dss.DssBase.LoadDbCodepage(sqlc, null);
        }

        /// <summary>
        /// Drops any part that does not parse as long, so "3, x" becomes "3".
        /// </summary>
        private static string SafeIdList(string ids)
        {
            List<string> parts = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                    parts.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return String.Join(", ", parts);
        }

        /// <summary>
        /// The outer apply picks the newest reference that has non-null techdata; has_vu is always
        /// 1 here because the where clause requires such a reference. A null or empty vehicleIds
        /// leaves out the id filter.
        /// </summary>
        static string BuildSql(string vehicleIds, DateTime from)
        {
            return @"
                select *
                ,case when exists(select * from t_references rd where rd.source_id = ei.ix_identification and rd.reftype = 6) then 1 else 0 end as has_vu
				, ref.collection_dtime
				, ref.techdata
				, ref.generation 
                from t_evntsources_ids ei 
                inner join v_vehicles_tree v on v.ix_vehicle = ei.eventsource
				outer apply (select top 1 techdata, generation, collection_dtime
					from t_references r 
					where r.source_id = ei.ix_identification 
					and reftype = 6 
					and r.techdata is not null 
					order by r.collection_dtime desc) as ref
                where v.ix_user = 0 
				and v.link_access = -1 
                and exists(select * from t_references rd where rd.source_id = ei.ix_identification and rd.reftype = 6)
                " + $" and date_end >= {EntityRow.ToSQLDateString(from)}" +
                (vehicleIds != null && vehicleIds.Length > 0 ? 
                    $" and [ix_vehicle] in ({SafeIdList(vehicleIds)})" : "");
        }

        /// <summary>
        /// Passes this table, its connection and the row to the VehicleTechDataViewRow constructor
        /// through Activator.CreateInstance, and returns null for a null row.
        /// </summary>
        protected override VehicleTechDataViewRow Wrap(DataRow r)
        {
            return r != null ? (VehicleTechDataViewRow)Activator.CreateInstance(typeof(VehicleTechDataViewRow), this, this.Connection, r) : null;
        }
	}
}
