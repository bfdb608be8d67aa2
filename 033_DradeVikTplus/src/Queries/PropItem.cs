/*
 * Holds the settings a group, driver or vehicle inherits: tariff and timing model, language, law,
 * five generic properties and salary values with flags. An instance is filled either by copying
 * from an entity object or by reading one row of inh_ columns through Load, from t_base_tree or
 * from a user-scoped tree view. GetLawOfDriver uses the user-scoped load to resolve a driver's
 * law, with a fallback.
 */
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Queries
{
	public class PropItem
	{
		private string _connectionString;
		
		public long Id;
		public long? TimaTerminalDisplayId;

		public static Laws GetLawOfDriver(long driverid, string connectionString, long userId, Laws defaultLaw = default(Laws))
		{
			// Driver ids below 1, and law values below 1 (including the 0 left when no row loads),
			// yield defaultLaw.
			if (driverid >= 1)
			{
				PropItem item = new PropItem(driverid, Source.driver, connectionString, userId);
				if (item.Law >= 1) return (Laws)item.Law;
			}
			return defaultLaw;
		}

		/// <summary>
		/// The member names are spliced into view and column names, so driver reads v_drivers_tree
		/// by ix_driver.
		/// </summary>
		public enum Source { group, driver, vehicle };

		public string FullPath = null;
		public string ParentList = null;
		
		public int Tariffmodel = 0;
		public long Timamodel = 0;
		public long Lang = 0;
		public long Law = 0;
		public long Prop0 = 0;
		public long Prop1 = 0;
		public long Prop2 = 0;
		public long Prop3 = 0;
		public long Prop4 = 0;
		/// <summary>
		/// -1 marks a salary value as unset.
		/// </summary>
		public int MilogBaseSalaryCent = -1;
		public int MilogMinSalaryCent = -1;
		public int MilogFlags = 0;

		public PropItem(string connectionString)
		{
			_connectionString = connectionString;
		}

		public PropItem(Group s, string connectionString)
			: this(connectionString)
		{
			Id = s.IxGroup;
			Tariffmodel = s.Tariffmodel;
			Timamodel = s.Timamodel;
			Lang = s.Lang;
			Law = s.Law;
			Prop0 = s.Prop0;
			Prop1 = s.Prop1;
			Prop2 = s.Prop2;
			Prop3 = s.Prop3;
			Prop4 = s.Prop4;
			MilogBaseSalaryCent = s.MilogBaseSalaryCent;
			MilogMinSalaryCent = s.MilogMinSalaryCent;
			MilogFlags = s.MilogFlags;
			TimaTerminalDisplayId = s.TimaTerminalDisplayId;
		}

		public PropItem(Driver s, string connectionString)
			: this(connectionString)
		{
			Id = s.IxDriver;
			Tariffmodel = s.Tariffmodel;
			Timamodel = s.Timamodel;
			Lang = s.Lang;
			Law = s.Law;
			Prop0 = s.Prop0;
			Prop1 = s.Prop1;
			Prop2 = s.Prop2;
			Prop3 = s.Prop3;
			Prop4 = s.Prop4;
			MilogBaseSalaryCent = s.MilogBaseSalaryCent;
			MilogMinSalaryCent = s.MilogMinSalaryCent;
			MilogFlags = s.MilogFlags;
			TimaTerminalDisplayId = s.TimaTerminalDisplayId;
		}

		public PropItem(Vehicle s, string connectionString)
			: this(connectionString)
		{
			// Timamodel, Lang, Law and TimaTerminalDisplayId are not copied for a vehicle and keep
			// their defaults of 0 or null.
			Id = s.IxVehicle;
			Tariffmodel = s.Tariffmodel;
			Prop0 = s.Prop0;
			Prop1 = s.Prop1;
			Prop2 = s.Prop2;
			Prop3 = s.Prop3;
			Prop4 = s.Prop4;
			MilogBaseSalaryCent = s.MilogBaseSalaryCent;
			MilogMinSalaryCent = s.MilogMinSalaryCent;
			MilogFlags = s.MilogFlags;
		}

		public PropItem(long id, string connectionString)
			: this(connectionString)
		{
			Id = id;
			// Reads t_base_tree by group id, with no user restriction.
			Load(" from t_base_tree where ix_group = " + id);
		}

		public PropItem(long id, Source src, string connectionString, long userId)
			: this(connectionString)
		{
			Id = id;
			// For group 7 and user 3, this yields " from v_groups_tree where ix_group = 7 and
			// ix_user = 3 order by link_access". Load uses only the first row, so the lowest
			// link_access wins.
			Load(string.Format(" from v_{0}s_tree where ix_{0} = {1} and ix_user = {2} order by link_access", src, id, userId));
		}

		private void Load(string cond)
		{
			SqlDataAdapter da = new SqlDataAdapter();
			DataSet ds = new DataSet();

			// cond must begin with " from", because it is appended directly after the column list.
			string sql = @"select fullpath,parentlist,inh_tariffmodel,inh_id_timamodel,inh_lang,inh_law
                            ,inh_prop0,inh_prop1,inh_prop2,inh_prop3,inh_prop4 
                            ,milog_base_salary_cent,milog_min_salary_cent,milog_flags
                            ,inh_milog_base_salary_cent,inh_milog_min_salary_cent,inh_milog_flags" + cond;

			int rows;
			using (SqlConnection conn = new SqlConnection(_connectionString))
			using (da.SelectCommand = new SqlCommand(sql, conn))
			{
				da.SelectCommand.CommandTimeout = 300;
				rows = da.Fill(ds);
			}
			// With no row, every field keeps its previous value.
			if (rows < 1) return;
			DataRow dr = ds.Tables[0].Rows[0];
			// This column is cast directly, so a null would throw InvalidCastException, while the
			// other columns fall back to defaults.
			Tariffmodel = (int)dr["inh_tariffmodel"];
			Timamodel = Get(dr["inh_id_timamodel"]);
			FullPath = dr["fullpath"] as string;
			ParentList = dr["parentlist"] as string;
			Lang = Get(dr["inh_lang"]);
			Law = Get(dr["inh_law"]);
			Prop0 = Get(dr["inh_prop0"]);
			Prop1 = Get(dr["inh_prop1"]);
			Prop2 = Get(dr["inh_prop2"]);
			Prop3 = Get(dr["inh_prop3"]);
			Prop4 = Get(dr["inh_prop4"]);
			// Only the inherited salary columns are used. A null or non-int value gives -1, or 0
			// for the flags.
			MilogBaseSalaryCent = dr["inh_milog_base_salary_cent"] as int? ?? -1;
			MilogMinSalaryCent = dr["inh_milog_min_salary_cent"] as int? ?? -1;
			MilogFlags = dr["inh_milog_flags"] as int? ?? 0;
		}

		private long Get(object ob)
		{
			// Returns the value only when it is a boxed long (a bigint column). Null, DBNull and
			// other numeric types give 0.
			if (ob is long) return (long)ob;
			return 0;
		}
	}
}
