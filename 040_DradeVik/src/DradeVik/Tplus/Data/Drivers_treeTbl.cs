/*
 * Reads rows of the view v_drivers_tree as Drivers_treeRow items, either all rows or only those
 * matching a where condition built from driver and user indexes.
 */
using System.Data.SqlClient;

namespace DradeVik.Tplus.Data {
    // 
    //  view v_drivers_tree
    //
    public class Drivers_treeTbl : EntityReadonlyTable<Drivers_treeRow> {

        public Drivers_treeTbl(SqlConnection sqlc) :base(sqlc, " select * from v_drivers_tree") { }

        public Drivers_treeTbl(SqlConnection sqlc, string cond) : base(sqlc, "v_drivers_tree", cond , null) { }

        public Drivers_treeTbl(SqlConnection sqlc, long ix_driver, long ix_user) : this(sqlc, " ix_user = " + ix_user + " and ix_driver = " + ix_driver) { }

        /// <summary>
        /// Also filters on ix_user = 0.
        /// </summary>
        public Drivers_treeTbl(SqlConnection sqlc, long ix_driver) : this(sqlc, ix_driver, 0) { }
    }
}
