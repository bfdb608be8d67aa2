namespace DradeVik.Tplus.Data
{
	//
    // Database row wrapper class for the table t_tima_history
    // |id                       BIGINT                              not null                                                                              
    // |id_timamodel             INTEGER                             not null                                                                              
    // |id_timaweek              INTEGER                             not null                                                                              
    // |id_timaday               INTEGER                             not null                                                                              
    // |id_timaroule             INTEGER                             not null                                                                              
    // |affectedfrom             DATETIME                            not null                                                                              
    // |updated                  DATETIME                            not null                                                                              
    // |stamp                    TIMESTAMP                                                                                                                 
    // *ConstraintPK            PK__t_tima_histo__ 
    //
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
	
    /// <summary>
    /// Wraps one t_tima_history row. Every assignment of a model to a week, day and rule is valid
    /// from Affectedfrom onwards.
    /// </summary>
    public class Tima_historyRow : EntityRow
    {
        #region row wrapper constructor
        /// <summary>Create row object from existing data row</summary>
        /// <param name="sqlc">The DB connection to wrap</param>
        /// <param name="row">Row to wrap into the object</param>
        public Tima_historyRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
        {
        }
        #endregion

        public long Id {
            get { return Def<long>(Row["id"], default(long) ); }
            set { Row["id"] = value; }
        }
        /// <summary>
        /// The column types are INTEGER here, so the id is read as int, while TimaweekRow uses long
        /// ids for the same kind of key.
        /// </summary>
        public int Id_timamodel {
            get { return Def<int>(Row["id_timamodel"], default(int) ); }
            set { Row["id_timamodel"] = value; }
        }
        public int Id_timaweek {
            get { return Def<int>(Row["id_timaweek"], default(int) ); }
            set { Row["id_timaweek"] = value; }
        }
        public int Id_timaday {
            get { return Def<int>(Row["id_timaday"], default(int) ); }
            set { Row["id_timaday"] = value; }
        }
        public int Id_timaroule {
            get { return Def<int>(Row["id_timaroule"], default(int) ); }
            set { Row["id_timaroule"] = value; }
        }
        public DateTime Affectedfrom {
            get { return Def<DateTime>(Row["affectedfrom"], default(DateTime) ); }
            // The value is converted with ToSQLDate before it is stored, so the setter may not
            // hold the exact DateTime that was passed in.
            set { Row["affectedfrom"] = ToSQLDate(value); }
        }
        public DateTime Updated {
            get { return Def<DateTime>(Row["updated"], default(DateTime) ); }
            set { Row["updated"] = ToSQLDate(value); }
        }
        /// <summary>
        /// The stamp is a SQL TIMESTAMP (rowversion) column that the server sets itself. It is used
        /// as the lower bound of the change query in Tima_historyTbl.
        /// </summary>
        public byte[] Stamp {
            get { return Def<byte[]>(Row["stamp"], default(byte[]) ); }
            set { Row["stamp"] = value; }
        }
    }
}
