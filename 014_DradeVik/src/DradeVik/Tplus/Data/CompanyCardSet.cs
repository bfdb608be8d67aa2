/*
 * Loads card data from the data store and exposes it as rows or as card objects. CardItem wraps
 * one row of actuator identifications and can reassign its card to a driver. CardSet loads those
 * rows, either all of them or the rows for one actuator, and sorts them. CompanyCardSet builds SQL
 * filter text for the company card view; every query is limited to the current user's rows and,
 * unless inactive cards are asked for, to active or linked cards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Reflection;

using DradeVik.Tplus;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Data
{	
	/// <summary>
	///	 class CardItem
	/// </summary>
	public class CardItem
	{
		/// <summary>
		/// Column names come from the ActuatorsIdentifications properties, so the row must come
		/// from a query that selected them, as AddElements does. The unboxing cast to long throws
		/// if the column holds DBNull or any other type.
		/// </summary>
		public CardItem(DataRow row)
		{
			idString	 = Convert.ToString(row[Util.GetColumnName(IdentificationProp)]);
			// Identification holds the UTF-8 bytes of the id string, so id[0] is the code of its
			// first character.
			id			 = System.Text.Encoding.UTF8.GetBytes(idString);
			name		 = Convert.ToString(row[Util.GetColumnName(NameProp)]);
			ixActuator		 = (long) row[Util.GetColumnName(IxActuatorProp)];
		}

		/// <summary>
		/// Registers the three columns that the CardItem constructor reads, so a row loaded with
		/// this rule can be wrapped.
		/// </summary>
		public static void AddElements(SelectionRule selRule)
		{
			selRule.AddElement(IdentificationProp);
			selRule.AddElement(NameProp);
			selRule.AddElement(IxActuatorProp);
		}

		private byte[] id;
		public string IdString { get {return idString;} }
		public byte[] Identification { get {return id;} }
		private string idString;
		
		public string Name {get {return name;}}		
		private string name;

		public long IxActuator {get {return ixActuator;}}		
		private long ixActuator;

		public string LongName
		{
			get 
			{ 
				// Ids with this prefix are returned unchanged. Any other id is shown as its first
				// byte cast to NationNumeric, then the rest of the id, then the name. For example,
				// an id whose first byte is n gives "(<NationNumeric n>)rest name".
				if (idString.StartsWith("TACHODISC"))
					return idString;
				else 
					return String.Format("({0}){1} {2}", ((NationNumeric) id[0]).ToString(), idString.Substring(1), name);
			}
		}
		public bool MoveCardToDriver(long ixDriver)
		{
			// Returns false without touching the store when the user lacks the driver write role.
			if (!Credential.CheckMsg(Credential.Role.DriverWrite))
				return false;
			// Sets this card's actuator column to ixDriver. Single quotes in the id are doubled so
			// the quoted literal stays intact.
			string strSql = "UPDATE {0} SET {1} = {2} WHERE {3} = '{4}'";
			strSql = String.Format(strSql, Util.GetTableName(IdentificationProp),
										   Util.GetColumnName(IxActuatorProp), ixDriver, 
										   Util.GetColumnName(IdentificationProp), idString.Replace("'", "''"));

			return DataStoreService.GetInstance().ExecNonQuerySql(strSql);
		}

		
		// --------------------------------------------------------------------
		
		private static PropertyInfo IdentificationProp = typeof(ActuatorsIdentifications).GetProperty("Identification");
		private static PropertyInfo NameProp = typeof(ActuatorsIdentifications).GetProperty("Name");
		private static PropertyInfo IxActuatorProp = typeof(ActuatorsIdentifications).GetProperty("IxActuator");
	}

	/// <summary>
	///	 class CardSet
	/// </summary>
	public class CardSet
	{
		/// <summary>
		/// Marker value that makes LoadCardSet skip the IxActuator filter and load all cards.
		/// </summary>
		private const long CodeAllActuators = -2L;

		public CardSet()
		{
			LoadCardSet(CodeAllActuators);
		}

		public CardSet(long ixDriver)
		{
			LoadCardSet(ixDriver);
		}

		public DataRow[] SortedRows{ get { return sortedRows;} }
		private DataRow[] sortedRows; 
	
		/// -----------------------------------------------------------------
	
		private int LoadCardSet(long ixActuatorKey)
		{
			ActuatorsIdentifications ident = new ActuatorsIdentifications();
			SelectionRule selRule = new SelectionRule("actIdsList");
			CardItem.AddElements(selRule);
			if (ixActuatorKey != CodeAllActuators)
			{
				PropertyInfo prop = ident.GetType().GetProperty("IxActuator");
				selRule.AddConstraintOnVal(prop, ixActuatorKey, Comparison.EQ);
			}

			DataSet ds = DataStoreService.GetInstance().RetrieveTable(selRule);
			DataTable tbl = ds.Tables[Util.GetTableName(ident.GetType().GetProperty("Identification"))];
			// A null filter keeps all rows. They are sorted by the first column of the loaded
			// table.
			sortedRows = tbl.Select(null, tbl.Columns[0].ColumnName);
			return sortedRows.Length;
		}

		/// -----------------------------------------------------------------
		public CardItem[] GetCardItems()
		{
			// Builds one CardItem per row, in sorted order. An empty set gives an empty array.
			CardItem[] cards = new CardItem[sortedRows.Length];
			for (int i = 0; i < cards.Length; i++)
				cards[i] = new CardItem(sortedRows[i]);
			return cards;
		}
	}

	/// <summary>
	///	 class CompanyCardSet
	/// </summary>
	public class CompanyCardSet
	{
		/// <summary>
		/// Stays null until LoadCompanyCardSet runs. Rows handles the null case.
		/// </summary>
		private DataTable _tblCompanyCard;

		public CompanyCardSet(long groupid, bool includeInactive, string condition)
		{
			// Group 0 also matches rows whose group is null.
			if (groupid == 0)
				LoadCompanyCardSet(DelimJoin("(ix_group = 0 or ix_group is null)", condition, " AND "), includeInactive);
			else
				LoadCompanyCardSet(DelimJoin(String.Format("ix_group = {0}", groupid), condition, " AND "), includeInactive);
		}

		public CompanyCardSet(string firstchar, bool includeInactive, string condition)
		{
			// Matches labels whose first character, in upper case, equals firstchar. Quotes are
			// doubled before the text goes into the literal.
			LoadCompanyCardSet(DelimJoin(String.Format("upper(substring(label,1,1)) = '{0}' ", firstchar.Replace("'", "''")), condition, " AND "), includeInactive);
		}

		public CompanyCardSet(bool includeInactive, string condition)
		{
			LoadCompanyCardSet(condition, includeInactive);
		}

		public static string[] GetAtoZ(bool includeInactive, string cond)
		{
			// Filters are added the same way as in LoadCompanyCardSet, so the letters listed match
			// the cards that set would load.
			cond = DelimJoin(cond, "ix_user = " + Credential.UserId, " and ");

			if (!includeInactive) cond = DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
			
			string sqlcmd = String.Format("select distinct upper(substring(label,1,1)) as atoz from v_company_cards_tree where {0} order by atoz", cond);
			
			DataSet dsCards = new DataSet();
			dsCards.Tables.Add("Query");
			dsCards.Tables[0].Columns.Add("atoz");
			DataStoreService.GetInstance().RetrieveCommand(sqlcmd, dsCards);

			string[] cards = new string[dsCards.Tables[0].Rows.Count];
			// The as cast leaves null for any value that is not a string.
			for (int i = 0; i < cards.Length; ++i) cards[i] = dsCards.Tables[0].Rows[i]["atoz"] as string;

			return cards;
		}
	
		public static DataRowCollection GetReferenceCollectionTimes(string cond)
		{
			// An empty condition returns an empty collection without running a query.
			if (cond.Length == 0) return new DataTable("empty").Rows;
			
			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			DataSet ds = new DataSet();
			// The left outer join keeps cards with no references of type 4. For those cards the
			// reference and time columns are null. For the others, dtimef and dtimel are the
			// earliest and latest collection times.
			string sql = 	"select a.ix_identification, a.label, a.name, a.number, a.groupid, \r\n" + 
							"\t\t\t\t\t\tmax(b.ix_reference) as ix_reference, min(b.collection_dtime) as dtimef, max(b.collection_dtime) as dtimel \r\n" + 
							"\t\t\t\t\t\tfrom v_company_cards_tree a \r\n" + 
							"\t\t\t\t\t\tleft outer join t_references b on a.ix_identification = b.source_id and b.reftype = 4  \r\n" +
							"\t\t\t\t\t\twhere a.is_activ = 1 and a.ix_user = " + Credential.UserId + " and " + cond + 
							" group by a.label, a.name, a.ix_identification, a.number, a.groupid ";			
			dataAdapter.SelectCommand = new SqlCommand(sql, DataStoreService.GetInstance().getSqlConnection());
			dataAdapter.Fill(ds);
			return ds.Tables[0].Rows;
		}
		
		public static DataRowCollection GetAllReferenceCollectionTimes(string cond)
		{
			if (cond.Length == 0) return new DataTable("empty").Rows;
			
			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			DataSet ds = new DataSet();
			// Returns one row per reference, not grouped, ordered by label.
			string sql = 	"select a.ix_identification, a.label, a.name, a.number, a.groupid, \r\n" + 
						"\t\t\t\t\tb.ix_reference, b.collection_dtime, b.validation_dtime \r\n" + 
						"\t\t\t\t\tfrom v_company_cards_tree a \r\n" + 
						"\t\t\t\t\tleft outer join t_references b on a.ix_identification = b.source_id and b.reftype = 4  \r\n" +
						"\t\t\t\t\twhere a.is_activ = 1 and a.ix_user = " + Credential.UserId + " and " + cond + 
						" order by a.label";			
			dataAdapter.SelectCommand = new SqlCommand(sql, DataStoreService.GetInstance().getSqlConnection());
			dataAdapter.Fill(ds);
			return ds.Tables[0].Rows;
		}

		public static bool SaveCompanyCard(CompanyCardItem card)
		{
			SqlCommand cmd = DataStoreService.GetInstance().getSqlConnection().CreateCommand();
			// Uses parameters, so card values are not put into the SQL text. Returns true when at
			// least one row was updated.
			cmd.CommandText = "update t_company_cards set label = @label, groupid = @group, is_activ = @is_activ where ix_identification = @id";
			cmd.Parameters.Add("id", SqlDbType.VarChar, 30).Value = card.IxIdentification;
			cmd.Parameters.Add("label", SqlDbType.VarChar, 30).Value = card.Label;
			cmd.Parameters.Add("group", SqlDbType.BigInt).Value = card.Groupid;
			cmd.Parameters.Add("is_activ", SqlDbType.Bit).Value = card.IsActive;
			return cmd.ExecuteNonQuery() > 0;
		}

		public DataRowCollection Rows 
		{
			get 
			{
				// Returns an empty collection when nothing is loaded, so callers can loop over it
				// safely.
				if (_tblCompanyCard != null)
					return _tblCompanyCard.Rows;

				else
					return new DataTable("empty").Rows;
			}
		}
	
		/// -----------------------------------------------------------------
	
		private int LoadCompanyCardSet(string cond, bool includeInactive)
		{
			// Appends the user filter and, when inactive cards are excluded, the active-or-linked
			// filter. Both are joined with " and ".
			cond = DelimJoin(cond, "ix_user = " + Credential.UserId, " and ");
			if (!includeInactive) cond = DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
			
			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			DataSet dsCards = new DataSet();
			string sql = "select * from v_company_cards_tree where " + cond + "order by label";
			dataAdapter.SelectCommand = new SqlCommand(sql, DataStoreService.GetInstance().getSqlConnection());
			dataAdapter.Fill(dsCards);
			_tblCompanyCard = dsCards.Tables[0];
			return _tblCompanyCard.Rows.Count;
		}
		
		private string GetIds()
		{
			string ids = "";
			// Builds a comma-separated list of quoted ids, for example 'A','B'.
			foreach (DataRow row in Rows)
				ids = DelimJoin(ids, "'" + row["ix_identification"] + "'", ",");
			return ids;
		}

		private static string DelimJoin(string a, string b, string delim)
		{
			// Null counts as empty. The delimiter is used only when both parts are non-empty:
			// ("x", "y", " AND ") gives "x AND y", and ("", "y", " AND ") gives "y".
			if (a == null) 
				a = "";
			
			if (b == null)
				b = "";
			
			if ((a.Length > 0) && (b.Length > 0))
				return a + delim + b;
			
			else
				return a + b;
		}
	}
}
