using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Resources;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Editable table over t_driving_licenses_RFID, holding a driver's tag and check interval.
    /// </summary>
    public class Driving_licenses_RFIDTbl : EntityTable<Driving_licenses_RFIDRow>
    {
        #region Constructor	
        /// <summary>
        /// Empty Table
        /// </summary>
        /// 
        /// <param name="sqlc">
        /// An open Connection to the SQL Server Database
        /// </param>
        ///		
        public Driving_licenses_RFIDTbl(SqlConnection sqlc)
            : base(sqlc, @"select * from t_driving_licenses_RFID ", false)
        {
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// 
        /// <param name="sqlc">
        /// An open Connection to the SQL Server Database
        /// </param>
        /// 
        /// <param name="cond">
        /// Condition for SQL
        /// </param>
        ///   
        public Driving_licenses_RFIDTbl(SqlConnection sqlc, string cond)
            : base(sqlc, "t_driving_licenses_RFID", cond, "ORDER BY id DESC")
        {
        }

        /// <summary>
        /// Constructor for a single ID, mainly to attach existing items
        /// to a changed context
        /// </summary>
        /// 
        /// <param name="sqlc">
        /// An open Connection to the SQL Server Database
        /// </param>
        /// 
        /// <param name="id">
        /// ID for the item to select
        /// </param>
        /// 	
        public Driving_licenses_RFIDTbl(SqlConnection sqlc, long id)
            : this(sqlc, "id = " + id)
        {
        }
        #endregion // Constructor

        /// <summary>
        /// Find an existing <see cref="Driving_licenses_RFIDRow"/> with a give key
        /// inside the internal <see cref="DataTable"/>
        /// </summary>
        ///
        /// <param name="id">
        /// Unique ID of <see cref="Driving_licenses_RFIDRow"/>
        /// </param>
        /// 
        /// <returns>
        /// <see cref="Driving_licenses_RFIDRow"/>
        /// </returns>
        /// 
        public Driving_licenses_RFIDRow FindItem(long id)
        {
            return base.FindItem(new object[] { id });
        }

        /// <summary>
        /// Return a new table row
        /// </summary>
        public override Driving_licenses_RFIDRow NewItem()
        {
            // Self assignments write each column once, replacing DBNull with the typed default
            // before the row is used.
            Driving_licenses_RFIDRow row = base.NewItem();

            row.Id = row.Id;
            row.Ix_driver = row.Ix_driver;
            row.Check_interval = row.Check_interval;
            row.RFID = row.RFID;
            row.Date_creation = row.Date_creation;
            row.Stamp = row.Stamp;

            return row;
        }
    }

    /// <summary>
    /// Editable RFID assignment row; getters fall back to defaults on DBNull.
    /// </summary>
    public class Driving_licenses_RFIDRow : EntityRow
    {
        #region Constructor
        public Driving_licenses_RFIDRow(SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }
        #endregion // Constructor

        public long Id
        {
            get { return Def(Row["id"], (long)0); }
            set { Row["id"] = value; }
        }

        public long Ix_driver
        {
            get { return Def(Row["ix_driver"], (long)0); }
            set { Row["ix_driver"] = value; }
        }

        public int Check_interval
        {
            // 0 means no interval set; the filtered check view then substitutes the configured
            // default.
            get { return Def(Row["check_interval"], 0); }
            set { Row["check_interval"] = value; }
        }

        public byte[] RFID
        {
            get { return Def(Row["RFID"], (byte[])null); }
            set { Row["RFID"] = value; }
        }

        public DateTime Date_creation
        {
            get { return Def(Row["date_creation"], default(DateTime)); }
            set { Row["date_creation"] = ToSQLDate(value); }
        }

        public byte[] Stamp
        {
            get { return Def(Row["stamp"], (byte[])null); }
            set { Row["stamp"] = value; }
        }

        public string Tima_badge
        {
            get { return Def(Row["tima_badge"], (string)null); }
            set { Row["tima_badge"] = value; }
        }

        public byte Tima_active
        {
            get { return Def(Row["tima_active"], (byte)0); }
            set { Row["tima_active"] = value; }
        }
    }
}
