/*
 * Loads the supplement type table for the current UI language once, at construction, into an
 * in-memory DataSet, and answers lookups by category and code from it. The constructor queries the
 * configured language first and falls back to "deu" when that query returns no rows. Database
 * errors are swallowed, which leaves an empty table. The getters scan that table linearly and
 * return the first row that matches both category and code, with a default of 0, null or White
 * when nothing matches. GetComboList builds the selection list for one category, headed by a
 * "none" entry with code 0.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DradeVik.Tplus;
using DradeVik.Resources;

namespace DriverSupplement
{
    /// <summary>
    /// Verwaltung der Dokumenten-Typen
    /// </summary>
    public class DriverSupplementTyps
	{
        /// <summary>
        /// Only its first table, "Query", is used; the getters read it and never reload it.
        /// </summary>
        DataSet _dataSet;

        /// <summary>
        /// Verwaltung der Dokumenten-Typen
        /// </summary>
		public DriverSupplementTyps()
		{
			// The language code comes from TextResources.LANGS, indexed by the "lang_idx" setting
			// (default 0), with single quotes doubled so the code stays inside the SQL literal.
			string sql=String.Format("SELECT stpTyp,stpPosition,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue "+
				"FROM t_supplement_types WHERE stpLangCode='{0}' ORDER BY stpTyp,stpPosition",		
				DradeVik.Resources.TextResources.LANGS.GetValue(Settings.GetParam("lang_idx",0)).ToString().Replace("'","''"));
			// At most two passes: the configured language, then "deu". Each pass creates a fresh
			// DataSet with typed columns, so rows from the first attempt never mix with the
			// fallback.
			for(int pass=0;pass<=1;pass++)
			{
				_dataSet=new DataSet();
				_dataSet.Tables.Add("Query");
				_dataSet.Tables[0].Columns.Add("stpTyp",typeof(int));
				_dataSet.Tables[0].Columns.Add("stpPosition",typeof(int));
				_dataSet.Tables[0].Columns.Add("stpCode",typeof(int));
				_dataSet.Tables[0].Columns.Add("stpShort",typeof(string));
				_dataSet.Tables[0].Columns.Add("stpLText",typeof(string));
				_dataSet.Tables[0].Columns.Add("stpExplanation",typeof(string));
				_dataSet.Tables[0].Columns.Add("stpColor",typeof(int));
				_dataSet.Tables[0].Columns.Add("stpAcountFlag",typeof(int));
				_dataSet.Tables[0].Columns.Add("stpLawFlag",typeof(int));
				_dataSet.Tables[0].Columns.Add("stpValue",typeof(double));
				try
				{
					DataStoreService dataStoreService=DataStoreService.GetInstance();
					dataStoreService.RetrieveCommand(sql,_dataSet);
				}
				catch
				{
				}
				// Returns as soon as a pass yields rows. If the fallback is empty too, the loop
				// ends with an empty table and the getters return their defaults.
				if(_dataSet.Tables[0].Rows.Count>0)
				{
					return;//richtige Sprache für Texte
				}
				else
				{				
					sql=String.Format("SELECT stpTyp,stpPosition,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue "+
						"FROM t_supplement_types WHERE stpLangCode='{0}' ORDER BY stpTyp,stpPosition",		
						"deu");
				}
			}
		}

        /// <summary>
        /// Liste für die Combobox
        /// </summary>
        /// <param name="typ">SupplementsCategory</param>
        /// <returns>EntityFilter[]</returns>
        public EntityFilter[] GetComboList(SupplementsCategory typ)
		{
			DataTable _table=_dataSet.Tables[0];
			if(_table.Rows.Count<1)
				return null;

			// Sized for all rows plus the "none" entry, then trimmed: with 5 rows of which 2
			// match, x ends at 2 and a 3-element array is returned.
			EntityFilter[] cbList=new EntityFilter[_table.Rows.Count+1];
			EntityFilter ef=new EntityFilter(0,"< "+TextResources.GetText(186,"keine")+" >");
			int x=0;
			cbList[x]=ef;

			try
			{
				foreach(DataRow row in _table.Rows)
				{
					// Rows with position 0 are left out of the list even when their category
					// matches.
					if(Convert.ToInt32(row["stpTyp"])==(int)typ && (int)row["stpPosition"]!=0)
					{	
						// The label is the long text, two spaces and the short code in
						// parentheses; the entry's value is stpCode.
						cbList[++x]=new EntityFilter(Convert.ToInt32(row["stpCode"]),Convert.ToString(row["stpLText"])+"  ("+Convert.ToString(row["stpShort"])+")");
					}
				}
				EntityFilter[] erg=new EntityFilter[x+1];
				for(int k=0;k<=x;k++)
					erg[k]=cbList[k];
				return erg;
			}
			catch
			{
				// Any conversion failure discards the whole list and returns null, just as an
				// empty table does above.
				return null;
			}
		}

        /// <summary>
        /// Gratisstunden
        /// </summary>
        /// <param name="typ">typ der gesuchten Eigenschaft (vgl. suTp...)</param>
        /// <param name="code">Codeternäre</param>
        /// <returns>0, 1</returns>
        public int GetLawFlag(SupplementsCategory typ,int code)
		{
			DataTable _table=_dataSet.Tables[0];
			for(int i=0;i<_table.Rows.Count;i++)
			{
				DataRow dr=_table.Rows[i];
				// The first matching row wins and later duplicates with the same category and code
				// are ignored; 0 is returned when no row matches.
				if((SupplementsCategory)dr["stpTyp"]==typ && (int)dr["stpCode"]==code)
				{
					return (int)dr["stpLawFlag"];
				}
			}
			return 0;
		}

        /// <summary>
        /// GegenKontoFlag
        /// </summary>
        /// <param name="typ">typ der gesuchten Eigenschaft (vgl. suTp...)</param>
        /// <param name="code">Codeternäre</param>
        /// <returns>0, 1</returns>
		public int GetAcountFalg(SupplementsCategory typ,int code)
		{
			DataTable _table=_dataSet.Tables[0];
			for(int i=0;i<_table.Rows.Count;i++)
			{
				DataRow dr=_table.Rows[i];
				// Same first-match scan as GetLawFlag, reading stpAcountFlag instead.
				if((SupplementsCategory)dr["stpTyp"]==typ && (int)dr["stpCode"]==code)
				{
					return (int)dr["stpAcountFlag"];
				}
			}
			return 0;
		}

        /// <summary>
        /// Beschreibung
        /// </summary>
        /// <param name="typ">suTypDriver, ...</param>
        /// <param name="code">Code</param>
        /// <returns>String</returns>
		public string  GetLText(SupplementsCategory typ,int code)
		{
			DataTable _table=_dataSet.Tables[0];
			for(int i=0;i<_table.Rows.Count;i++)
			{
				DataRow dr=_table.Rows[i];
				// The same scan returns the long text, or null when no row matches.
				if((SupplementsCategory)dr["stpTyp"]==typ && (int)dr["stpCode"]==code)
				{
					return (string)dr["stpLText"];
				}
			}
			return null;
		}

        /// <summary>
        /// Kurzelement (3-stellig)
        /// </summary>
        /// <param name="typ">suTypDriver, ...</param>
        /// <param name="code">Code</param>
        /// <returns>String</returns>
		public string GetShort(SupplementsCategory typ,int code)
		{
			DataTable _table=_dataSet.Tables[0];
			for(int i=0;i<_table.Rows.Count;i++)
			{
				DataRow dr=_table.Rows[i];
				if((SupplementsCategory)dr["stpTyp"]==typ && (int)dr["stpCode"]==code)
				{
					return (string)dr["stpShort"];
				}
			}
			return null;
		}

        /// <summary>
        /// Farbe
        /// </summary>
        /// <param name="typ">suTypDriver, ...</param>
        /// <param name="code">Code</param>
        /// <returns>Color</returns>
		public Color GetColor(SupplementsCategory typ,int code)
		{
			DataTable _table=_dataSet.Tables[0];
			for (int i = 0; i < _table.Rows.Count; i++)
			{
				DataRow dr = _table.Rows[i];
				if ((SupplementsCategory)dr["stpTyp"]==typ && (int)dr["stpCode"]==code)
				{
					// Color codes 1 to 20 map to fixed named colors and any other code gives
					// LightGray, while a missing row gives White.
					switch((int)dr["stpColor"])
					{
						case 1: return Color.Red;
						case 2: return Color.Green;
						case 3: return Color.Blue;
						case 4: return Color.Yellow;
						case 5: return Color.Brown;
						case 6: return Color.Pink;
						case 7: return Color.Violet;
						case 8: return Color.Gray;
						case 9: return Color.Orange;
						case 10: return Color.Olive;
						case 11: return Color.LightGreen;
						case 12: return Color.LightSeaGreen;
						case 13: return Color.Salmon;
						case 14: return Color.SandyBrown;
						case 15: return Color.Silver;
						case 16: return Color.LightYellow;
						case 17: return Color.Lime;
						case 18: return Color.Beige;
                        case 19: return Color.Cyan;
                        case 20: return Color.Tan;
                        default: return Color.LightGray;
					}
				}
			}
			return Color.White;
		}
	}
}
