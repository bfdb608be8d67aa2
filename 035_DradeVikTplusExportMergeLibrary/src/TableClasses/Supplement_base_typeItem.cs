/*
 * Copies supplement base types and their translated texts from one SQL Server database into
 * another. ReadAll loads the chosen base types from the source connection and attaches each one's
 * text rows. AssignSupplements then runs inside the caller's target transaction and resolves every
 * loaded type to a target id: first by a full match, then by a name-only match, and otherwise by
 * inserting it together with its texts. The result maps source ids to target ids. Fill and AddParm
 * rely on the column and parameter order of the SQL text constants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class Supplement_base_typeItem : DbBaseItem, IComparable<Supplement_base_typeItem>
    {
        #region SQL statements
        /// <summary>
        /// The column order here must match the ordinal indexes that Fill reads (0 = id through 10
        /// = stpExplanation).
        /// </summary>
        public const string SQLSELECT = @"SELECT
             [id]
             ,[stpTyp]
             ,[stpPosition]
             ,[stpColor]
             ,[stpAcountFlag]
             ,[stpLawFlag]
             ,[stpAttest]
             ,[stpValue]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         from t_supplement_base_types";

        public const string SQLINSERT = @"INSERT INTO [t_supplement_base_types] (
             --[id]
             [stpTyp]
             ,[stpPosition]
             ,[stpColor]
             ,[stpAcountFlag]
             ,[stpLawFlag]
             ,[stpAttest]
             ,[stpValue]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         ) VALUES (
             --@id
             @stpTyp
             ,@stpPosition
             ,@stpColor
             ,@stpAcountFlag
             ,@stpLawFlag
             ,@stpAttest
             ,@stpValue
             ,@stpShort
             ,@stpLText
             ,@stpExplanation
         );";
        #endregion

        /// <summary>
        /// Filled by ReadAll and walked by Store, so it must be non-null before Store runs.
        /// </summary>
        public List<Supplement_textItem> SupplementTexts { get; set; }
        
        /// <summary>
        /// Loads the base types whose ids appear in supplTypes, then runs one extra query per type
        /// to load its texts. The connection is closed on return, even if it was open on entry.
        /// </summary>
        internal static List<Supplement_base_typeItem> ReadAll(SqlConnection connection, string supplTypes)
        {
            // Keeps only digits, commas, parentheses, spaces and hyphens. The string is appended
            // directly after "in", so the caller must supply the parentheses, for example "(3,
            // 7)".
            string safeSupplTypes = new string((supplTypes ?? string.Empty).Where(c => char.IsDigit(c) || c == ',' || c == '(' || c == ')' || c == ' ' || c == '-').ToArray());
            string sqlSelect = @"SELECT
             [id]
             ,[stpTyp]
             ,[stpPosition]
             ,[stpColor]
             ,[stpAcountFlag]
             ,[stpLawFlag]
             ,[stpAttest]
             ,[stpValue]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         from t_supplement_base_types where id in " + safeSupplTypes;

            // Opens the connection only when it is closed, so a connection that is already open is
            // reused.
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            List<Supplement_base_typeItem> ret;
            using (SqlCommand command = new SqlCommand(sqlSelect, connection))
            {
                command.CommandTimeout = 7200;
                ret = Read(command);
            }
            foreach (Supplement_base_typeItem stItem in ret)
            {
                stItem.Lg.Info("   Benutzerdefinierte Zusatzzeit {0} {1}(Id: {2})", stItem.StpShort, stItem.StpLText, stItem.Id);
                // The id is an int taken from the row just read, so concatenating it yields a
                // plain numeric literal.
                string sqlSelectTexts = @"SELECT
             [baseid]
             ,[lang]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         from t_supplement_texts where baseid = " + stItem.Id;
                using (SqlCommand command = new SqlCommand(sqlSelectTexts, connection))
                {
                    command.CommandTimeout = 7200;
                    stItem.SupplementTexts = Supplement_textItem.Read(command);
                }
                stItem.Lg.Info("    Zusatzzeit Textübersetzungen: " + stItem.SupplementTexts.Count);
            }
            connection.Close();
            return ret;
        }
        /// <summary>
        /// Returns a map from each source Id to the target id that was found or created. A null
        /// list gives an empty map. Duplicate source Ids make SortedList.Add throw.
        /// </summary>
        internal static SortedList<int,int> AssignSupplements(SqlConnection connection, List<Supplement_base_typeItem> supplementBaseTypes, SqlTransaction tran)
        {
            SortedList<int, int> ret = new SortedList<int, int>();
            if (supplementBaseTypes == null)
                return ret;
            foreach (Supplement_base_typeItem sbtItem in supplementBaseTypes)
            {
                // Lookups run from strictest to loosest, and a new row is inserted only when both
                // return a negative id.
                int matchId = sbtItem.FindFullMatch(connection, tran);
                if (matchId < 0)
                    matchId = sbtItem.FindNameMatch(connection, tran);
                if (matchId < 0)
                    matchId = sbtItem.Store(connection, tran);
                ret.Add(sbtItem.Id, matchId);
            }
            return ret;
        }

        /// <summary>
        /// Inserts this type and then its texts within tran, and returns the new identity.
        /// StpExplanation is changed in place, so a second call would append the import suffix
        /// again.
        /// </summary>
        internal int Store(SqlConnection connection, SqlTransaction tran)
        {
            int ret;
            using (SqlCommand command = new SqlCommand(Supplement_base_typeItem.SQLINSERT + " select @@IDENTITY", connection, tran))
            {
                command.CommandTimeout = 7200;
                // Cuts the text to 84 characters so that the 16-character " Import_yyyyMMdd"
                // suffix gives at most 100. For example, 90 characters become 84 + 16 = 100. A
                // null explanation becomes just the suffix, because concatenation treats null as
                // empty.
                if (StpExplanation != null && StpExplanation.Length > 84)
                    StpExplanation = StpExplanation.Substring(0, 84);
                StpExplanation = StpExplanation + " Import_" + DateTime.Now.ToString("yyyyMMdd");
                AddParm(command);
                // @@IDENTITY comes back as a numeric value, which ADO.NET returns as decimal, so
                // it is unboxed as decimal before converting to int.
                ret = (int)((decimal)command.ExecuteScalar());
            }
            // Id is still the source id here, not the new key in ret.
            Lg.Info("    Zusatzzeittyp {0},{1} (Id {2}) hinzugefügt", StpShort, StpLText, Id);
            foreach (Supplement_textItem stItem in SupplementTexts)
            {
                string sqlInsert = @"INSERT INTO [t_supplement_texts] (
             [baseid]
             ,[lang]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         ) VALUES (
             @baseid
             ,@lang
             ,@stpShort
             ,@stpLText
             ,@stpExplanation
         );";
                // Points each text row at the newly inserted base row before it is written.
                stItem.Baseid = ret;
                using (SqlCommand command = new SqlCommand(sqlInsert, connection, tran))
                {
                    command.CommandTimeout = 7200;
                    stItem.AddParm(command);
                    command.ExecuteNonQuery();
                }
            }
            return ret;
        }
        /// <summary>
        /// Finds an existing row with the same type, account flag, law flag, attest flag, short
        /// text and long text. Position, color, value and explanation are not compared. Returns -1
        /// when none exists, because coalesce replaces the empty subquery result.
        /// </summary>
        private int FindFullMatch(SqlConnection connection, SqlTransaction tran)
        {
            int ret;
            string sqlSelect = @"
            select coalesce( (SELECT top(1) [id]
             from t_supplement_base_types where 
                     [stpTyp]          = @stpTyp
                 --and [stpPosition]     = @stpPosition
                 --and [stpColor]        = @stpColor
                 and [stpAcountFlag]   = @stpAcountFlag
                 and [stpLawFlag]      = @stpLawFlag
                 and [stpAttest]       = @stpAttest
                 --and [stpValue]        = @stpValue
                 and [stpShort]        = @stpShort
                 and [stpLText]        = @stpLText
                 --and [stpExplanation]  = @stpExplanation
            ),-1)";
            using (SqlCommand command = new SqlCommand(sqlSelect, connection, tran))
            {
                command.CommandTimeout = 7200;
                // All parameters are added, including those the commented-out conditions would
                // use. The unused ones are simply not referenced by the query.
                AddParm(command);
                ret = (int)command.ExecuteScalar();
            }
            if (ret > 0)
            {
                Lg.Info("    Zusatzzeittyp {0},{1} (Id {2}) existiert bereits ", StpShort, StpLText, Id);
            }
            return ret;
        }


        /// <summary>
        /// Runs only after FindFullMatch found nothing, so a hit here has the same type and texts
        /// but differs in at least one compared flag. That is why it logs a warning rather than
        /// info.
        /// </summary>
        private int FindNameMatch(SqlConnection connection, SqlTransaction tran)
        {
            int ret;
            string sqlSelect = @"
            select coalesce( (SELECT top(1) [id]
             from t_supplement_base_types where 
                     [stpTyp]          = @stpTyp
                 and [stpShort]        = @stpShort
                 and [stpLText]        = @stpLText
            ),-1)";
            using (SqlCommand command = new SqlCommand(sqlSelect, connection, tran))
            {
                command.CommandTimeout = 7200;
                AddParm(command);
                ret = (int)command.ExecuteScalar();
            }
            if (ret > 0)
            {
                Lg.Warning("    Zusatzzeittyp {0},{1} (Id {2}) existiert bereits, hat aber andere Einstellungen", StpShort, StpLText, Id);
            }
            return ret;
        }

        /// <summary>
        /// Format used in log output: short text, long text and source Id.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SupplementBaseType {0},{1} (Id {2}) ", StpShort, StpLText, Id);
        }

        /// <summary>
        /// Orders by Id only. A null other throws, because other.Id is read directly.
        /// </summary>
        public int CompareTo(Supplement_base_typeItem other)
        {
            return Id.CompareTo(other.Id);
        }
        #region Properties
        public int Id
        {
            get;
            set;
        }
        public int StpTyp
        {
            get;
            set;
        }
        public int StpPosition
        {
            get;
            set;
        }
        public int StpColor
        {
            get;
            set;
        }
        public int StpAcountFlag
        {
            get;
            set;
        }
        public int StpLawFlag
        {
            get;
            set;
        }
        public int StpAttest
        {
            get;
            set;
        }
        public double StpValue
        {
            get;
            set;
        }
        public string StpShort
        {
            get;
            set;
        }
        public string StpLText
        {
            get;
            set;
        }
        public string StpExplanation
        {
            get;
            set;
        }
        #endregion Properties

        #region CommonMethods
        /// <summary>
        /// Reads columns by position, in SQLSELECT order. A NULL column leaves the property at its
        /// default (0, 0.0 or null). The casts require int columns at 0 to 6, a float column at 7
        /// and string columns at 8 to 10.
        /// </summary>
        public Supplement_base_typeItem Fill(SqlDataReader dr)
        {
            if (!dr.IsDBNull(0))
                Id = (int)dr[0];
            if (!dr.IsDBNull(1))
                StpTyp = (int)dr[1];
            if (!dr.IsDBNull(2))
                StpPosition = (int)dr[2];
            if (!dr.IsDBNull(3))
                StpColor = (int)dr[3];
            if (!dr.IsDBNull(4))
                StpAcountFlag = (int)dr[4];
            if (!dr.IsDBNull(5))
                StpLawFlag = (int)dr[5];
            if (!dr.IsDBNull(6))
                StpAttest = (int)dr[6];
            if (!dr.IsDBNull(7))
                StpValue = (double)dr[7];
            if (!dr.IsDBNull(8))
                StpShort = (string)dr[8];
            if (!dr.IsDBNull(9))
                StpLText = (string)dr[9];
            if (!dr.IsDBNull(10))
                StpExplanation = (string)dr[10];
            return this;
        }	    // end of fill

        /// <summary>
        /// Builds one item per result row. The reader is disposed by the using block even if Fill
        /// throws.
        /// </summary>
        public static List<Supplement_base_typeItem> Read(SqlCommand command)
        {
            List<Supplement_base_typeItem> ret = new List<Supplement_base_typeItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    ret.Add(new Supplement_base_typeItem().Fill(dr));
                }
                dr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Binds every column except id. The same parameter set serves SQLINSERT and both match
        /// queries, which reference only some of these names.
        /// </summary>
        public void AddParm(SqlCommand command)
        {
            Addnullable(command, "@stpTyp", StpTyp);
            Addnullable(command, "@stpPosition", StpPosition);
            Addnullable(command, "@stpColor", StpColor);
            Addnullable(command, "@stpAcountFlag", StpAcountFlag);
            Addnullable(command, "@stpLawFlag", StpLawFlag);
            Addnullable(command, "@stpAttest", StpAttest);
            Addnullable(command, "@stpValue", StpValue);
            Addnullable(command, "@stpShort", StpShort);
            Addnullable(command, "@stpLText", StpLText);
            Addnullable(command, "@stpExplanation", StpExplanation);
        }

        #endregion CommonMethods
    }
}
