/*
 * Queries t_timaterminalcomm as TimaterminalcommRow items: all rows, rows matching a condition
 * string, or one row by id. Lookup by id goes through the base FindItem.
 */
namespace DradeVik.Tplus.Data
{
    using System.Data.SqlClient;

    public class TimaterminalcommTbl : EntityTable<TimaterminalcommRow>
    {
        public TimaterminalcommTbl(SqlConnection sqlc) : base(sqlc, "select * from t_timaterminalcomm ", false)
        {
        }

        public TimaterminalcommTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_timaterminalcomm", cond, null)
        {
        }

        /// <summary>
        /// Builds the condition "id = &lt;id&gt;" from the number and passes it to the condition
        /// constructor.
        /// </summary>
        public TimaterminalcommTbl(SqlConnection sqlc, long id) : this(sqlc, "id = " + id)
        {
        }

        public TimaterminalcommRow FindItem(long id) => 
            base.FindItem(new object[] { id });

        /// <summary>
        /// Writes each getter's result back through its setter so that every column of the new row
        /// is assigned.
        /// </summary>
        public override TimaterminalcommRow NewItem()
        {
            TimaterminalcommRow row = base.NewItem();
            row.Id = row.Id;
            row.Job_time = row.Job_time;
            row.Calc = row.Calc;
            row.Message = row.Message;
            row.Poll = row.Poll;
            row.Senddate = row.Senddate;
            row.Online_from = row.Online_from;
            row.Online_to = row.Online_to;
            row.Online_intervall = row.Online_intervall;
            return row;
        }
    }
}
