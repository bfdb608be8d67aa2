/*
 * Loads the supplement types for one language into an in-memory DataTable once, during
 * construction. Every lookup afterwards scans that table row by row. The load tries the current
 * language code, and if that yields no rows, including when the read throws, it retries with
 * "deu". An exception escapes only when the last attempt itself threw. Lookups return the first
 * matching row in query order (stpTyp, then stpPosition); a miss returns 0, null or Color.White.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using GaltaFen.DataContract.Calendar;

namespace DradeVik.Tplus.Queries
{
    using Utils;

    public class DriverSupplementTyps
    {
        /// <summary>
        /// Created during the load and not used by any lookup afterwards.
        /// </summary>
        private DataStoreService _dss;

        public DataTable Table { get; private set; }

        public string LangCode { get; private set; }

        /// <summary>
        /// Column list only; the language filter and ordering are appended when the query is built.
        /// </summary>
        private string _sql = @"SELECT id,stpAttest,stpTyp,stpPosition,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue FROM t_supplement_types";

        public DriverSupplementTyps(CommonProperties.ConnectionAndLang settings)
        {
            LangCode = settings.CurrentLangCode;
            getDriverSupplementTyps(settings.ConnectionString);
        }


        private void getDriverSupplementTyps(string connectionstring)
        {
            // Single quotes in the language code are doubled before being placed in the N''
            // literal; a null code yields an empty literal, which the fallback then covers.
            string query = _sql + string.Format(" WHERE stpLangCode=N'{0}' ORDER BY stpTyp,stpPosition", LangCode?.Replace("'", "''"));

            _dss = new DataStoreService(connectionstring, true);

            DataSet queryDS = new DataSet();
            // The columns are declared up front with the types that the getters' direct casts
            // expect (int, string, double).
            queryDS.Tables.Add("Query");
            queryDS.Tables[0].Columns.Add("id", typeof(int));
            queryDS.Tables[0].Columns.Add("stpTyp", typeof(int));
            queryDS.Tables[0].Columns.Add("stpPosition", typeof(int));
            queryDS.Tables[0].Columns.Add("stpCode", typeof(int));
            queryDS.Tables[0].Columns.Add("stpShort", typeof(string));
            queryDS.Tables[0].Columns.Add("stpAttest", typeof(int));
            queryDS.Tables[0].Columns.Add("stpLText", typeof(string));
            queryDS.Tables[0].Columns.Add("stpExplanation", typeof(string));
            queryDS.Tables[0].Columns.Add("stpColor", typeof(int));
            queryDS.Tables[0].Columns.Add("stpAcountFlag", typeof(int));
            queryDS.Tables[0].Columns.Add("stpLawFlag", typeof(int));
            queryDS.Tables[0].Columns.Add("stpValue", typeof(double));

            // Table points at the same DataTable the retrieval fills, so the rows loaded below are
            // what every lookup reads.
            Table = queryDS.Tables[0];
            Exception lastError = null;

            // Pass 0 uses the current language and pass 1 uses the fallback; the table holds no
            // rows from pass 0 when pass 1 runs, so results never mix.
            for (var i = 0; i <= 1; i++) /* if language empty use german as default */
            {
                try
                {
                    // A failed read looks like an empty result and moves on to the fallback; a
                    // failed fallback is passed on to the caller.
                    _dss.RetrieveCommand(query, queryDS);
                    // A success clears any earlier error, so a fallback that runs without throwing
                    // but returns no rows leaves an empty table and raises nothing.
                    lastError = null;
                }
                catch (Exception ex)
                {
                    lastError = ex;
                }

                if (queryDS.Tables[0].Rows.Count > 0)
                {
                    return;
                }

                // Also rebuilt after the second pass, where it is no longer used.
                query = string.Format(
                    "SELECT id,stpAttest,stpTyp,stpPosition,stpCode,stpShort,stpLText,stpExplanation, stpColor,stpAcountFlag,stpLawFlag,stpValue FROM t_supplement_types WHERE stpLangCode=N'{0}' ORDER BY stpTyp,stpPosition", "deu");
            }

            if (lastError != null)
            {
                // The last retrieval error is kept as the inner exception.
                throw new DataException("Supplement types could not be loaded.", lastError);
            }
        }


        /// <summary>
        /// Returns every row of one category in stpPosition order; an unknown category yields an
        /// empty list.
        /// </summary>
        public List<SupplementTyp> GetSupplementByType(SupplementsCategory type)
        {
            List<SupplementTyp> lstSupplements = new List<SupplementTyp>();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == type)
                {
                    // A DBNull in any column makes its cast throw, so every mapped column needs a
                    // value.
                    SupplementTyp supplement = 
                        new SupplementTyp
                        {
                            Id = (int)supp["id"],
                            TypeId = (SupplementsCategory)((int)supp["stpTyp"]),
                            Position = (int)supp["stpPosition"],
                            CodeId = (int)supp["stpCode"],
                            LangCode = LangCode,
                            ShortName = (string)supp["stpShort"],
                            Attestation = (int)supp["stpAttest"],
                            Text = (string)supp["stpLText"],
                            Explanation = (string)supp["stpExplanation"],
                            Color = (int)supp["stpColor"],
                            AccountFlag = (int)supp["stpAcountFlag"],
                            LawFlag = (int)supp["stpLawFlag"],
                            Value = (double)supp["stpValue"]
                        };

                    lstSupplements.Add(supplement);
                }
            }
            return lstSupplements;
        }
        /// <summary>
        /// Matches on category alone and returns the account flag of the first row in that
        /// category; no match gives 0.
        /// </summary>
        public int GetSupplementfromType(SupplementsCategory type)
        {
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == type)
                {
                    return (int)supp["stpAcountFlag"];
                }
            }
            return 0;
        }

        /// <summary>
        /// Matches both category and code; a miss returns 0, the same as a stored flag of 0.
        /// </summary>
        public int GetLawFlag(SupplementsCategory typ, int code)
        {
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == typ && (int)supp["stpCode"] == code)
                {
                    return (int)supp["stpLawFlag"];
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as the law flag but reads stpAcountFlag, again with 0 on a miss.
        /// </summary>
        public int GetAcountFalg(SupplementsCategory typ, int code)
        {
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == typ && (int)supp["stpCode"] == code)
                {
                    return (int)supp["stpAcountFlag"];
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the long text of the first row matching category and code, or null when none
        /// match.
        /// </summary>
        public string GetLText(SupplementsCategory typ, int code)
        {
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == typ && (int)supp["stpCode"] == code)
                {
                    return (string)supp["stpLText"];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the short name of the matching row, or null when none match.
        /// </summary>
        public string GetShort(SupplementsCategory typ, int code)
        {
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == typ && (int)supp["stpCode"] == code)
                {
                    return (string)supp["stpShort"];
                }
            }
            return null;
        }

        /// <summary>
        /// Converts the stored colour number through SupplementTypeUtils.GetStpColor; an unmatched
        /// category and code gives White.
        /// </summary>
        public Color GetColor(SupplementsCategory typ, int code)
        {
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow supp = Table.Rows[i];

                if ((SupplementsCategory)supp["stpTyp"] == typ && (int)supp["stpCode"] == code)
                {
                    return SupplementTypeUtils.GetStpColor((int)supp["stpColor"]);
                }
            }
            return Color.White;
        }
    }
}
