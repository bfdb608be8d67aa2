using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Resources;
using Telematics;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Editable table over t_driving_licenses_checks, one row per recorded check.
    /// </summary>
    public class Driving_licenses_checksTbl : EntityTable<Driving_licenses_checkRow>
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
        public Driving_licenses_checksTbl(SqlConnection sqlc)
            : base(sqlc, @"select * from t_driving_licenses_checks ", false)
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
        /// <param name="orderBy">
        /// Conventions for SQL Order
        /// </param>
        public Driving_licenses_checksTbl(SqlConnection sqlc, string cond, string orderBy = null)
            : base(sqlc, "t_driving_licenses_checks", cond, orderBy)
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
        public Driving_licenses_checksTbl(SqlConnection sqlc, long id)
            : this(sqlc, "id = " + id)
        {
        }
        #endregion // Constructor

        /// <summary>
        /// Find an existing <see cref="Driving_licenses_checkRow"/> with a give key
        /// inside the internal <see cref="DataTable"/>
        /// </summary>
        ///
        /// <param name="id">
        /// Unique ID of <see cref="Driving_licenses_checkRow"/>
        /// </param>
        /// 
        /// <returns>
        /// <see cref="Driving_licenses_checkRow"/>
        /// </returns>
        /// 
        public Driving_licenses_checkRow FindItem(long id)
        {
            // The key array must match the table's primary key, here the single id column.
            return base.FindItem(new object[] { id });
        }

        /// <summary>
        /// Return a new table row
        /// </summary>
        public override Driving_licenses_checkRow NewItem()
        {
            // Each property is assigned to itself so the column is written once, which turns
            // DBNull defaults into typed values (0, null, MinValue) before the row is used.
            Driving_licenses_checkRow row = base.NewItem();

            row.Id = row.Id;
            row.Ix_driver = row.Ix_driver;
            row.Date_creation = row.Date_creation;
            row.RFID = row.RFID;
            row.Type = row.Type;
            row.Remarks = row.Remarks;
            row.Stamp = row.Stamp;

            return row;
        }
    }

    /// <summary>
    /// Editable row of a licence check; getters fall back to defaults on DBNull.
    /// </summary>
    public class Driving_licenses_checkRow : EntityRow
    {
        #region Constructor
        public Driving_licenses_checkRow(SqlConnection sqlc, DataRow row)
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

        public DateTime Date_creation
        {
            get { return Def(Row["date_creation"], default(DateTime)); }
            // Stored through ToSQLDate so the value fits what the database column accepts.
            set { Row["date_creation"] = ToSQLDate(value); }
        }

        public byte[] RFID
        {
            get { return Def(Row["RFID"], (byte[])null); }
            set { Row["RFID"] = value; }
        }

        public int Type
        {
            get { return Def(Row["type"], 0); }
            set { Row["type"] = value; }
        }

        public string Remarks
        {
            get { return Def(Row["remarks"], (string)null); }
            set { Row["remarks"] = value; }
        }

        public byte[] Stamp
        {
            get { return Def(Row["stamp"], (byte[])null); }
            set { Row["stamp"] = value; }
        }

        public Enum_rfid_checks_types CheckType
        {
            get
            {
                return (Enum_rfid_checks_types)Type;
            }
            set
            {
                Type = (int)value;
            }
        }

        public string CheckTypeText
        {
            get
            {
                return GetCheckTypeText(CheckType);
            }
        }

        /// <summary>
        /// Shared by this row and the view row so both show the same text for a check type. Each
        /// case has a text id and a German fallback used when no translation is found; any value
        /// not listed gives the unknown text.
        /// </summary>
        public static string GetCheckTypeText(Enum_rfid_checks_types checkType)
        {
            switch (checkType)
            {
                case Enum_rfid_checks_types.assigned_RFID:
                    return TextResources.GetText(4658, "Neue RFID zugewiesen");
                case Enum_rfid_checks_types.checking_from_reader:
                    return TextResources.GetText(4659, "FS-Kontrolle vom Leser");
                case Enum_rfid_checks_types.checking_manually:
                    return TextResources.GetText(4660, "FS-Kontrolle manuell");
                case Enum_rfid_checks_types.checking_from_DLT:
                    return TextResources.GetText(4673, "FS-Kontrolle DLT");
                case Enum_rfid_checks_types.CheckingFromMobile:
                    return TextResources.GetText(6584, "FS-Kontrolle App");
                case Enum_rfid_checks_types.CheckingFromHiepler:
                    return TextResources.GetText(7839, "FS-Kontrolle FSK PRO");
                case Enum_rfid_checks_types.CheckingFromSpedion:
                    return TextResources.GetText(8144, "FS-Kontrolle Spedion");

                default:
                    return TextResources.GetText(4674, "Unbekannt");
            }
        }
    }
}
