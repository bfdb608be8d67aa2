/*
 * Copies one row of summed time categories and one row of balance figures into nullable integer
 * fields, so a caller can carry both results in a single object.
 */
#pragma warning disable

namespace DradeVik.Tplus.Server {
    using System.Data;

    public class DriverSaldoSummaryItem {
        public int? drive;
        public int? work;
        public int? standby;
        public int? vacation;
        public int? other;
        public int? other_law;
        public int? saldo;
        public int? saldo_standby;
        public int? saldo_vacation;
        public int? saldo_law;
        public int? saldo_standby_law;
        public int? allow_week_law;
        public int? allow_standby_week_law;

        /// <summary>
        /// Either row may be null, and its group of fields then stays null. A non-null row must
        /// contain every named column, each holding a boxed int; a database null comes back from
        /// DataRow as DBNull and fails the cast to int?.
        /// </summary>
        public DriverSaldoSummaryItem(
            DataRow sum, DataRow saldi) {
            if (sum != null) {
                drive = (int?)sum["drive"];
                work = (int?)sum["work"];
                standby = (int?)sum["standby"];
                vacation = (int?)sum["vacation"];
                other = (int?)sum["other"];
                other_law = (int?)sum["other_law"];
            }
            // The saldi row fills the balance and weekly allowance fields on its own, apart from
            // sum, so either group can be set while the other stays null.
            if (saldi != null) {
                saldo = (int?)saldi["saldo"];
                saldo_standby = (int?)saldi["saldo_standby"];
                saldo_vacation = (int?)saldi["saldo_vacation"];
                saldo_law = (int?)saldi["saldo_law"];
                saldo_standby_law = (int?)saldi["saldo_standby_law"];
                allow_week_law = (int?)saldi["allow_week_law"];
                allow_standby_week_law = (int?)saldi["allow_standby_week_law"];
            }
        }
    }
}
