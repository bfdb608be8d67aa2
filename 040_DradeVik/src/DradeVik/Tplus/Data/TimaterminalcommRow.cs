/*
 * Wraps a t_timaterminalcomm DataRow keyed by id. Its typed properties hold a job time, four
 * boolean switches and an online window given by from, to and interval values. Getters fall back
 * to 0 or false through Def, and setters write the value straight into the row.
 */
namespace DradeVik.Tplus.Data
{
    using System.Data;
    using System.Data.SqlClient;

    public class TimaterminalcommRow : EntityRow
    {
        public long Id
        {
            get => 
                Def<long>(this.Row["id"], 0L);
            set => 
                this.Row["id"] = value;
        }

        public int Job_time
        {
            get => 
                Def<int>(this.Row["job_time"], 0);
            set => 
                this.Row["job_time"] = value;
        }

        /// <summary>
        /// The four boolean properties here all read with a false default when the column is empty.
        /// </summary>
        public bool Calc
        {
            get => 
                Def<bool>(this.Row["calc"], false);
            set => 
                this.Row["calc"] = value;
        }

        public bool Message
        {
            get => 
                Def<bool>(this.Row["message"], false);
            set => 
                this.Row["message"] = value;
        }

        public bool Poll
        {
            get => 
                Def<bool>(this.Row["poll"], false);
            set => 
                this.Row["poll"] = value;
        }

        public bool Senddate
        {
            get => 
                Def<bool>(this.Row["senddate"], false);
            set => 
                this.Row["senddate"] = value;
        }

        /// <summary>
        /// Online_from, Online_to and Online_intervall are plain ints with no range checks here.
        /// </summary>
        public int Online_from
        {
            get => 
                Def<int>(this.Row["online_from"], 0);
            set => 
                this.Row["online_from"] = value;
        }

        public int Online_to
        {
            get => 
                Def<int>(this.Row["online_to"], 0);
            set => 
                this.Row["online_to"] = value;
        }

        public int Online_intervall
        {
            get => 
                Def<int>(this.Row["online_intervall"], 0);
            set => 
                this.Row["online_intervall"] = value;
        }

        public TimaterminalcommRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
        {
        }
    }
}
