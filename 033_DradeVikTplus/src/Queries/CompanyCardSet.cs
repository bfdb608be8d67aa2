using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.Tplus;

namespace DradeVik.Tplus.Queries
{
	public class CompanyCardSet
	{
		/// <summary>
		/// Holds the table filled by LoadCompanyCardSet; it stays null until a constructor's load
		/// has completed.
		/// </summary>
		private DataTable _tblCompanyCard = null;
		/// <summary>
		/// Hands out the rows of a new empty table when nothing is loaded, so callers can iterate
		/// without a null check.
		/// </summary>
		public DataRowCollection Rows { get { if (_tblCompanyCard != null) return _tblCompanyCard.Rows; else return new DataTable("empty").Rows; } }

		public CompanyCardSet(long groupid, bool includeInactive, DradeVik.Tplus.Entities.FilterCondition filtercondition, long userId, string connectionString)
		{
			string condition;
			// Group 0 selects cards whose ix_group is 0 or missing, so ungrouped cards appear
			// under the default group.
			if (groupid == 0)
				condition = Utils.StringUtils.DelimJoin("(ix_group = 0 or ix_group is null)", filtercondition?.SqlCondition ?? "", " AND ");
			else
				condition = Utils.StringUtils.DelimJoin(string.Format("ix_group = {0}", groupid), filtercondition?.SqlCondition ?? "", " AND ");
			LoadCompanyCardSet(condition, includeInactive, userId, connectionString);
		}

		public CompanyCardSet(string firstchar, bool includeInactive, DradeVik.Tplus.Entities.FilterCondition filtercondition, long userId, string connectionString)
		{
			// Compares the upper-cased first character of the label with firstchar; single quotes
			// are doubled inside the N'...' literal, e.g. "O'" becomes "O''".
			LoadCompanyCardSet(Utils.StringUtils.DelimJoin(string.Format("upper(substring(label,1,1)) = N'{0}' ", firstchar.Replace("'", "''")), filtercondition?.SqlCondition ?? "", " AND "), includeInactive, userId, connectionString);
		}

		/// <summary>
		/// Passes the condition unchanged; it must be a valid WHERE fragment for
		/// v_company_cards_tree without the WHERE keyword.
		/// </summary>
		public CompanyCardSet(bool includeInactive, string condition, long userId, string connectionString)
		{
			LoadCompanyCardSet(condition, includeInactive, userId, connectionString);
		}

		public static string[] GetAtoZ(bool includeInactive, DradeVik.Tplus.Entities.FilterCondition filterCondition, long userId, string connectionString)
		{
			string sqlCondition = Utils.StringUtils.DelimJoin(filterCondition?.SqlCondition ?? "", "ix_user = " + userId.ToString(), " and ");
			if (!includeInactive) sqlCondition = Utils.StringUtils.DelimJoin(sqlCondition, "(is_activ = 1 OR link_access > -1)", " and ");
			// Every occurrence of the text refcount in the condition is replaced by the literal 1
			// before it reaches SQL, the same as in LoadCompanyCardSet.
			sqlCondition = sqlCondition.Replace("refcount", "1");
			string query = string.Format("select distinct upper(substring(label,1,1)) as atoz from v_company_cards_tree where {0} order by atoz", sqlCondition);
			var ds = new DataSet();
			ds.Tables.Add("Query");
			ds.Tables[0].Columns.Add("atoz");
			var ds2 = new DataStoreService(connectionString);
			ds2.RetrieveCommand(query, ds);
			var result = new string[ds.Tables[0].Rows.Count];
			for (int i = 0; i < result.Length; i++)
			{
				// A card whose label is null yields DBNull here, and the "as string" cast turns it
				// into a null entry in the result.
				result[i] = ds.Tables[0].Rows[i]["atoz"] as string;
			}
			return result;
		}

		public static DataSet TodoList(string cond, long userId, string connectionString)
		{
			// With no condition the WHERE keyword is added here; a caller-supplied cond is joined
			// as it stands, so it must already begin with "where".
			if (cond == null || cond.Length == 0)
				cond = "where ix_user = " + userId.ToString() + " ";
			else
				cond = Utils.StringUtils.DelimJoin(cond, "ix_user = " + userId.ToString(), " and ");
			SqlDataAdapter adapter = new SqlDataAdapter();
			// Left join keeps cards with no reftype 4 references, giving null event times for
			// them; lastcollection repeats lastevent and the gap columns are always null.
			string query = @"
					select
						a.ix_identification,
						a.label as label1, 
						a.ix_identification as label2,
						min(b.collection_dtime) as firstevent, 
						max(b.collection_dtime) as lastevent, 
						max(b.collection_dtime) as lastcollection,
						null as lastgapend,
						null as lastgapstart
					-- ix_driver,
					from v_company_cards_tree a 
					left outer join t_references b on a.ix_identification = b.source_id and b.reftype = 4  
 			" + cond + @"
					and a.is_activ = 1  
					group by a.label, a.ix_identification
 			";
			DataSet ds1 = new DataSet();
			using (var cn = new SqlConnectionWrapper(connectionString).Connection)
			{
				adapter.SelectCommand = new SqlCommand(query, cn);
				adapter.SelectCommand.CommandTimeout = 300;
				adapter.Fill(ds1);
				return ds1;
			}
		}

		public static DataRowCollection GetReferenceCollectionTimes(string cond, long userId, string connectionString)
		{
			// An empty condition returns no rows without querying; the condition is appended after
			// "and", so it must be a bare boolean expression.
			if (cond.Length == 0)
				return new DataTable("empty").Rows;

			SqlDataAdapter adapter = new SqlDataAdapter();
			// Aggregates per card: the highest ix_reference and the first and last
			// collection_dtime of its reftype 4 references.
			string query = "select a.ix_identification, a.label, a.name, a.number, a.groupid, " +
				"max(b.ix_reference) as ix_reference, min(b.collection_dtime) as dtimef, max(b.collection_dtime) as dtimel " +
				"from v_company_cards_tree a " +
				"left outer join t_references b on a.ix_identification = b.source_id and b.reftype = 4  " +
				"where a.is_activ = 1 and a.ix_user = " + userId.ToString() + " and " + cond +
				" group by a.label, a.name, a.ix_identification, a.number, a.groupid ";
			DataSet ds1 = new DataSet();
			using (var cn = new SqlConnectionWrapper(connectionString).Connection)
			{
				adapter.SelectCommand = new SqlCommand(query, cn);
				adapter.SelectCommand.CommandTimeout = 300;
				adapter.Fill(ds1);
				return ds1.Tables[0].Rows;
			}
		}

		public static DataRowCollection GetAllReferenceCollectionTimes(string cond, long userId, string connectionString)
		{
			if (cond.Length == 0)
				return new DataTable("empty").Rows;

			SqlDataAdapter adapter = new SqlDataAdapter();
			// Unlike GetReferenceCollectionTimes this returns one row per reference, ordered by
			// label; a card without references still gives one row with null reference columns.
			string query = "select a.ix_identification, a.label, a.name, a.number, a.groupid, " +
				"b.ix_reference, b.collection_dtime, b.validation_dtime " +
				"from v_company_cards_tree a " +
				"left outer join t_references b on a.ix_identification = b.source_id and b.reftype = 4  " +
				"where a.is_activ = 1 and a.ix_user = " + userId.ToString() + " and " + cond + " order by a.label";
			DataSet ds1 = new DataSet();
			using (var cn = new SqlConnectionWrapper(connectionString).Connection)
			{
				adapter.SelectCommand = new SqlCommand(query, cn);
				adapter.SelectCommand.CommandTimeout = 300;
				adapter.Fill(ds1);
				return ds1.Tables[0].Rows;
			}
		}

		public static bool SaveCompanyCard(CompanyCardItem card, string connectionString)
		{
			using (var cn = new SqlConnectionWrapper(connectionString).Connection)
			{
				var cmd = cn.CreateCommand();
				cmd.CommandTimeout = 300;
				cmd.CommandText = "update t_company_cards set label = @label, groupid = @group, is_activ = @is_activ where ix_identification = @id";
				cmd.Parameters.Add("id", System.Data.SqlDbType.VarChar, 30).Value = card.IxIdentification;
				cmd.Parameters.Add("label", System.Data.SqlDbType.VarChar, 30).Value = card.Label;
				cmd.Parameters.Add("group", System.Data.SqlDbType.BigInt).Value = card.Groupid;
				cmd.Parameters.Add("is_activ", System.Data.SqlDbType.Bit).Value = card.IsActive;
				// True when at least one row with this ix_identification was updated; an unknown
				// id gives false rather than an exception.
				return (cmd.ExecuteNonQuery() > 0);
			}
		}

		// lädt die Datenkarten in _tblCompanyCard
		private int LoadCompanyCardSet(string cond, bool includeInactive, long userId, string connectionString)
		{
			// The user filter is always added, and unless includeInactive is set only cards that
			// are active or have link_access above -1 remain.
			cond = Utils.StringUtils.DelimJoin(cond, "ix_user = " + userId.ToString(), " and ");
			if (!includeInactive) cond = Utils.StringUtils.DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
			cond = cond.Replace("refcount", "1");
			SqlDataAdapter adapter = new SqlDataAdapter();
			DataSet ds1 = new DataSet();
			string query = "select * from v_company_cards_tree where " + cond + "order by label";
			using (var cn = new SqlConnectionWrapper(connectionString).Connection)
			{
				adapter.SelectCommand = new SqlCommand(query, cn);
				adapter.SelectCommand.CommandTimeout = 300;
				adapter.Fill(ds1);
				// Replaces any previously loaded table; the row count is returned to the caller.
				_tblCompanyCard = ds1.Tables[0];
				return _tblCompanyCard.Rows.Count;
			}
		}
	}
}
