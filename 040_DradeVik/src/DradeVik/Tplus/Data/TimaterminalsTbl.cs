/*
 * Queries t_timaterminals as TimaterminalRow items: all rows, rows matching a condition string, or
 * one row by id. Lookup by id and new-row creation go through the base class.
 */
namespace DradeVik.Tplus.Data
{
    using System.Data.SqlClient;

    public class TimaterminalsTbl : EntityTable<TimaterminalRow>
    {
        public TimaterminalsTbl(SqlConnection sqlc) : base(sqlc, "select * from t_timaterminals ", false)
        {
        }

        public TimaterminalsTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_timaterminals", cond, null)
        {
        }

        /// <summary>
        /// Builds the condition "id = &lt;id&gt;" from the number and passes it to the condition
        /// constructor.
        /// </summary>
        public TimaterminalsTbl(SqlConnection sqlc, long id) : this(sqlc, "id = " + id)
        {
        }

        /// <summary>
        /// Passes the id as a one-element key array to the base lookup.
        /// </summary>
        public TimaterminalRow FindItem(long id) => 
            base.FindItem(new object[] { id });

        /// <summary>
        /// Writes each getter's result back through its setter, so every column of the new row is
        /// assigned, including the byte array and language columns.
        /// </summary>
        public override TimaterminalRow NewItem()
        {
            TimaterminalRow row = base.NewItem();
            row.Id = row.Id;
            row.Ix_identification_evntsource_id = row.Ix_identification_evntsource_id;
            row.Name = row.Name;
            row.Name_short = row.Name_short;
            row.Type_terminal = row.Type_terminal;
            row.Ip_adr = row.Ip_adr;
            row.Ip_port = row.Ip_port;
            row.Term_spec_values = row.Term_spec_values;
            row.Term_nr = row.Term_nr;
            row.Term_Lang = row.Term_Lang;
            return row;
        }
    }
}
