/*
 * Loads t_tima_history rows as Tima_historyRow objects: all rows, rows matching a raw condition
 * string, one row by id, or one model's rows newer than a stamp.
 */
namespace DradeVik.Tplus.Data
{
    using System.Data.SqlClient;
    using System.Linq;

    public class Tima_historyTbl : EntityTable<Tima_historyRow>
    {
        #region Basic
        public Tima_historyTbl(SqlConnection sqlc)
            : base(sqlc, "select * from t_tima_history ", false)
        {
        }
        public Tima_historyTbl(SqlConnection sqlc, string cond)
            : base(sqlc, "t_tima_history", cond, null)
        {
        }
        /// <summary>
        /// Builds the condition text directly, so id 42 becomes "id = 42".
        /// </summary>
        public Tima_historyTbl(SqlConnection sqlc, long id) : this(sqlc, "id = "+id)
        {
        }

        public Tima_historyRow FindItem(long id)
        {
             return FindItem(new object[] { id });
        }

        public override Tima_historyRow NewItem()
        {
            Tima_historyRow lDefaults = base.NewItem();
            // Each property is set to the value its own getter returns, which writes that value
            // back through the setter into the new row's column.
            lDefaults.Id = lDefaults.Id;
            lDefaults.Id_timamodel = lDefaults.Id_timamodel;
            lDefaults.Id_timaweek = lDefaults.Id_timaweek;
            lDefaults.Id_timaday = lDefaults.Id_timaday;
            lDefaults.Id_timaroule = lDefaults.Id_timaroule;
            lDefaults.Affectedfrom = lDefaults.Affectedfrom;
            lDefaults.Updated = lDefaults.Updated;
            lDefaults.Stamp = lDefaults.Stamp;
            return lDefaults;
        }
        #endregion


        /// <summary>
        /// Selects one model's rows whose stamp is greater than toStamp, ordered by affectedfrom;
        /// both values are concatenated into the condition text.
        /// </summary>
        internal Tima_historyTbl(SqlConnection sqlc, long Id_timamodel, byte[] toStamp)
            : base(sqlc, "t_tima_history", "id_timamodel = "+Id_timamodel.ToString()+" and stamp > "+EntityRow.ToSQLByteString(toStamp),"order by affectedfrom")
        {
        }
    }
}
