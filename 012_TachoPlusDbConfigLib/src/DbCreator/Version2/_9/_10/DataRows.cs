/*
 * Seeds reference rows into an existing database over one open connection. Insert runs the fixed
 * registration script, then one language insert per defined language, then supplement base type
 * 15, then tariff 0, all through Execute. Each statement first checks whether its row exists, so
 * running Insert again adds nothing.
 */
using System.Data;
using System.Data.SqlClient;
using DradeVik.TPlus.Common.Language;
using GaltaFen.DataContract.Calendar;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    internal class DataRows
    {
        /// <summary>
        /// The schema 81 row is added only if a VEHICLE_USAGE row exists for schema 81 or for 501
        /// to 799, and no DIRECT_EVENT_DATA row exists for 81. DISTINCT keeps the insert to a
        /// single row even when several schemas match.
        /// </summary>
        private static readonly string[] sqlScripts = {
            @"INSERT INTO o2t_reg(schema_nb,tbl_name,fin_dt)
SELECT DISTINCT 81,N'DIRECT_EVENT_DATA',NULL
FROM o2t_reg
WHERE (schema_nb =81 OR (schema_nb BETWEEN 501 AND 799)) AND tbl_name=N'VEHICLE_USAGE' AND NOT EXISTS(SELECT schema_nb,tbl_name FROM o2t_reg WHERE schema_nb=81 AND tbl_name = N'DIRECT_EVENT_DATA')"
       };

        /// <summary>
        /// The rows the upgrade's steps (013 UpgradeDb) write against: the languages of the supplement
        /// texts (3.1.29, 4.0.81), the correction base type 15 that 4.0.81 copies to 45, and the default
        /// tariff 0 it links 45 to. Each is added only when missing.
        /// </summary>
        private const string langScript = @"IF NOT EXISTS (SELECT * FROM t_langs WHERE code3 = @code OR id = @id)
INSERT INTO t_langs (code3, id, label) VALUES (@code, @id, @label)";

        /// <summary>
        /// IDENTITY_INSERT is switched on only around the insert, so the fixed id can be written
        /// into the identity column.
        /// </summary>
        private const string supplementBaseTypeScript = @"IF NOT EXISTS (SELECT * FROM t_supplement_base_types WHERE id = @id)
BEGIN
SET IDENTITY_INSERT t_supplement_base_types ON
INSERT INTO t_supplement_base_types (id, stpTyp, stpShort, stpLText, stpExplanation) VALUES (@id, @typ, @short, @ltext, @explanation)
SET IDENTITY_INSERT t_supplement_base_types OFF
END";

        private const string tariffScript = @"IF NOT EXISTS (SELECT * FROM t_tariffs WHERE id = @id)
BEGIN
SET IDENTITY_INSERT t_tariffs ON
INSERT INTO t_tariffs (id, label) VALUES (@id, @label)
SET IDENTITY_INSERT t_tariffs OFF
END";

        internal static void Insert(SqlConnection sqlConnection)
        {
            using (var cmd = sqlConnection.CreateCommand())
            {
                foreach (var script in sqlScripts)
                {
                    Execute(cmd, script);
                }
                foreach (var lang in LangSelection.DefinedLangs)
                {
                    // A language is skipped if either its code or its id is already present, so a
                    // row that clashes on only one of them leaves the table unchanged.
                    Execute(cmd, langScript, new SqlParameter("@code", lang.Code), new SqlParameter("@id", lang.DbId), new SqlParameter("@label", lang.Name));
                }
                Execute(cmd, supplementBaseTypeScript, new SqlParameter("@id", SqlDbType.Int) { Value = 15 },
                    new SqlParameter("@typ", SqlDbType.Int) { Value = (int)SupplementsCategory.SupplementCorrection },
                    new SqlParameter("@short", "AK"), new SqlParameter("@ltext", "Arbeitszeit-Korr."),
                    new SqlParameter("@explanation", "Saldokorrektur durch Änderung der Arbeitszeit"));
                Execute(cmd, tariffScript, new SqlParameter("@id", SqlDbType.Int) { Value = 0 }, new SqlParameter("@label", "Standard"));
            }
        }

        private static void Execute(SqlCommand cmd, string script, params SqlParameter[] parameters)
        {
            cmd.CommandText = script;
            // The command is shared, so without Clear the previous statement's parameters would
            // stay attached.
            cmd.Parameters.Clear();
            cmd.Parameters.AddRange(parameters);
            // Disposing the transaction without a commit rolls back the statement if
            // ExecuteNonQuery throws.
            using (cmd.Transaction = cmd.Connection.BeginTransaction())
            {
                cmd.ExecuteNonQuery();
                cmd.Transaction.Commit();
            }
        }
    }
}
