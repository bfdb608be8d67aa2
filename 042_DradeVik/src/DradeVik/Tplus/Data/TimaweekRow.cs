/*
 * Wraps one t_timaweek row and works out which day entry applies to a date. The row holds a
 * general day id in Id_timaday plus one day id for each weekday, and the Retreive methods turn
 * these ids into TimadaysTbl lookups on the row's Connection. Date-based resolution first checks
 * an exception table for the driver and date. It falls back to the week's own ids only when no
 * exception row is found: the weekday column for RetreiveTimaday and the general column for
 * RetreiveTimaDayGlobal.
 */
namespace DradeVik.Tplus.Data
{
	//
    // Database row wrapper class for the table t_timaweek
    // |id                       bigint                              not null                                                                              
    // |label                    nvarchar(50)                        not null                                                                              
    // |id_timaday               bigint                              not null                                                                              
    // |id_timaday_mo            bigint                              not null                                                                              
    // |id_timaday_tu            bigint                              not null                                                                              
    // |id_timaday_we            bigint                              not null                                                                              
    // |id_timaday_th            bigint                              not null                                                                              
    // |id_timaday_fr            bigint                              not null                                                                              
    // |id_timaday_sa            bigint                              not null                                                                              
    // |id_timaday_su            bigint                              not null                                                                              
    // *ConstraintPK            PK__t_timaweek__ 
    //
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using DradeVik.Tplus.Common.Tima;
	
    public class TimaweekRow : EntityRow
    {
        #region row wrapper constructor
        /// <summary>Create row object from existing data row</summary>
        /// <param name="sqlc">The DB connection to wrap</param>
        /// <param name="row">Row to wrap into the object</param>
        public TimaweekRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
        {
        }
        #endregion

        /// <summary>
        /// Each getter passes the type's default as the second argument to Def, and each setter
        /// writes straight into the wrapped DataRow.
        /// </summary>
        public long Id {
            get { return Def<long>(Row["id"], default(long) ); }
            set { Row["id"] = value; }
        }
        public string Label {
            get { return Def<string>(Row["label"], default(string) ); }
            set { Row["label"] = value; }
        }
        public long Id_timaday {
            get { return Def<long>(Row["id_timaday"], default(long) ); }
            set { Row["id_timaday"] = value; }
        }
        public long Id_timaday_mo {
            get { return Def<long>(Row["id_timaday_mo"], default(long) ); }
            set { Row["id_timaday_mo"] = value; }
        }
        public long Id_timaday_tu {
            get { return Def<long>(Row["id_timaday_tu"], default(long) ); }
            set { Row["id_timaday_tu"] = value; }
        }
        public long Id_timaday_we {
            get { return Def<long>(Row["id_timaday_we"], default(long) ); }
            set { Row["id_timaday_we"] = value; }
        }
        public long Id_timaday_th {
            get { return Def<long>(Row["id_timaday_th"], default(long) ); }
            set { Row["id_timaday_th"] = value; }
        }
        public long Id_timaday_fr {
            get { return Def<long>(Row["id_timaday_fr"], default(long) ); }
            set { Row["id_timaday_fr"] = value; }
        }
        public long Id_timaday_sa {
            get { return Def<long>(Row["id_timaday_sa"], default(long) ); }
            set { Row["id_timaday_sa"] = value; }
        }
        public long Id_timaday_su {
            get { return Def<long>(Row["id_timaday_su"], default(long) ); }
            set { Row["id_timaday_su"] = value; }
        }

        /// <summary>
        /// Builds the filter by concatenation, so Id 7 gives "id_timaweek =7", and returns the
        /// table object rather than a single row.
        /// </summary>
        public TimaschedulesTbl RetreiveTimaschedules()
        {
            return new TimaschedulesTbl(Connection, "id_timaweek =" + Id);
        }
        /// <summary>
        /// Picks the weekday column that matches dw and returns the first TimadaysTbl item for that
        /// id; the general Id_timaday column is not used here.
        /// </summary>
        public TimadayRow RetreiveTimaday(DayOfWeek dw)
        {
            switch (dw)
            {
                case DayOfWeek.Friday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_fr).GetFirstItem());
                case DayOfWeek.Monday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_mo).GetFirstItem());
                case DayOfWeek.Saturday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_sa).GetFirstItem());
                case DayOfWeek.Sunday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_su).GetFirstItem());
                case DayOfWeek.Thursday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_th).GetFirstItem());
                case DayOfWeek.Tuesday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_tu).GetFirstItem());
                case DayOfWeek.Wednesday:
                    return (new TimadaysTbl(Connection, id: Id_timaday_we).GetFirstItem());
                // Reached only for a DayOfWeek value outside its seven named members, such as a
                // cast integer, and the caller then gets null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// A Global-type exception for this driver and day wins. Without one, the week's general
        /// Id_timaday is used whatever the weekday, so a Tuesday with no exception looks up
        /// Id_timaday, not Id_timaday_tu.
        /// </summary>
        public TimadayRow RetreiveTimaDayGlobal(long ix_driver, DateTime day)
        {
            TimadayexceptionRow lException = new TimadayexceptionsTbl(Connection, ix_driver, day, TimaDayTypes.Global).GetFirstItem();
            if (lException != null)
                return (new TimadaysTbl(Connection,id:lException.Id_timaday).GetFirstItem());
            else
                return (new TimadaysTbl(Connection, id: Id_timaday).GetFirstItem());
        }

        /// <summary>
        /// Returns the table of DayOfWeek-type exceptions for the driver and day;
        /// RetreiveTimaday(long, DateTime) takes its first item.
        /// </summary>
        public TimadayexceptionsTbl RetreiveTimadayexception(long ix_driver, DateTime day)
        {
            return (new TimadayexceptionsTbl(Connection, ix_driver, day, TimaDayTypes.DayOfWeek));
        }

        /// <summary>
        /// Prefers the first DayOfWeek-type exception for the driver and day, and otherwise falls
        /// back to the weekday column chosen from day.DayOfWeek. Example: a Saturday with no
        /// exception row resolves through Id_timaday_sa.
        /// </summary>
        public TimadayRow RetreiveTimaday(long ix_driver, DateTime day)
        {
            TimadayexceptionRow lException =  RetreiveTimadayexception(ix_driver, day).GetFirstItem();
            if (lException != null)
                return (new TimadaysTbl(Connection, id: lException.Id_timaday).GetFirstItem());
            return RetreiveTimaday(day.DayOfWeek);
        }

    }
}
