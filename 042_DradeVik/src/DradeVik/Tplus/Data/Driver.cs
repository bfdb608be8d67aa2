/*
 * Maps the t_drivers table to typed objects. DriversTbl is built on a connection plus either a
 * full select, a free condition or a single ix_driver key, and hands out DriverRow objects. Each
 * DriverRow wraps one DataRow and reads or writes a named column through a property. Reads turn
 * null or DBNull into a fixed default through Def, and every DateTime setter clamps values below
 * MINSQLTIME before storing them. NewItem relies on both rules to fill a new row with values the
 * setters accept.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Data
{

	public class DriversTbl : EntityTable<DriverRow> {
		
		/// <summary>
		/// Takes a whole select statement, where the other two constructors take a table name and a
		/// condition.
		/// </summary>
		public DriversTbl(SqlConnection sqlc) : base(sqlc, "select * from t_drivers ", false) {}
		public DriversTbl(SqlConnection sqlc, String cond) : base(sqlc, "t_drivers", cond, null) {}
		/// <summary>
		/// The key is joined into the condition text, so 42 becomes "ix_driver = 42".
		/// </summary>
		public DriversTbl(SqlConnection sqlc, long ix_driver) : this(sqlc, "ix_driver = "+ix_driver) {}
		/// <summary>
		/// Forwards the key to the base lookup and returns its result typed as DriverRow.
		/// </summary>
		public DriverRow FindItem(long ix_driver) {
			return base.FindItem(ix_driver);
		}
		override public DriverRow NewItem() {
			DriverRow val = base.NewItem();
			// Each property is assigned to itself. The getter turns a missing (null or DBNull)
			// value into the type default and the setter writes that back, so numeric columns get
			// 0, bool columns false and date columns MINSQLTIME. For example default(DateTime) is
			// below MINSQLTIME, so a missing Date_b reads as 0001-01-01 and is stored as
			// 1753-01-02. Present values are written back unchanged, except dates earlier than
			// MINSQLTIME, which are raised to it.
			val.Ix_driver = val.Ix_driver;
			val.Id_card = val.Id_card;
			val.Name_card = val.Name_card;
			val.Fname = val.Fname;
			val.Surname = val.Surname;
			val.Date_b = val.Date_b;
			val.Tariffmodel = val.Tariffmodel;
			val.Lang = val.Lang;
			val.Law = val.Law;
			val.Prop0 = val.Prop0;
			val.Prop1 = val.Prop1;
			val.Prop2 = val.Prop2;
			val.Prop3 = val.Prop3;
			val.Prop4 = val.Prop4;
			val.Id_personal = val.Id_personal;
			val.Date_start = val.Date_start;
			val.Date_end = val.Date_end;
			val.Groupid = val.Groupid;
			val.Phone = val.Phone;
			val.Mobile = val.Mobile;
			val.Email = val.Email;
			val.Address1 = val.Address1;
			val.Countrycode = val.Countrycode;
			val.Postalcode = val.Postalcode;
			val.Locality = val.Locality;
			val.Comment = val.Comment;
			val.Is_activ = val.Is_activ;
			val.SelfDriver = val.SelfDriver;
			val.Start_calculation = val.Start_calculation;
			val.Target_time = val.Target_time;
			val.Saldo_intern = val.Saldo_intern;
			val.Saldo_law = val.Saldo_law;
			val.Saldo_vacation = val.Saldo_vacation;
			val.Drvlicnr = val.Drvlicnr;
			// Stamp is a byte array, so a missing value reads as null and null is what the setter
			// receives.
			val.Stamp = val.Stamp;
			val.Id_timamodel = val.Id_timamodel;
			return val;
		}
	}
	

	
	public class DriverRow : EntityRow
	{
		/// <summary>
		/// Keeps only the connection and the row; every setter below changes this in-memory DataRow
		/// and nothing else.
		/// </summary>
		public DriverRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) {}
		
		public long Ix_driver {
			get {
				// Def unboxes with the exact type, so the column must hold a long; a column of
				// another numeric type throws InvalidCastException instead of converting.
				return Def(Row["ix_driver"],(long)0);
			}
			set {
				Row["ix_driver"] = value;
			}
		}
		
		public String Id_card {
			get {
				return Def(Row["id_card"],default(String));
			}
			set {
				Row["id_card"] = value;
			}
		}
		
		public String Name_card {
			get {
				return Def(Row["name_card"],default(String));
			}
			set {
				Row["name_card"] = value;
			}
		}
		
		public String Fname {
			get {
				return Def(Row["fname"],default(String));
			}
			set {
				Row["fname"] = value;
			}
		}
		
		public String Surname {
			get {
				return Def(Row["surname"],default(String));
			}
			set {
				Row["surname"] = value;
			}
		}
		
		public DateTime Date_b {
			get {
				return Def(Row["date_b"],default(DateTime));
			}
			set {
				// Dates go through ToSQLDate, so any value before MINSQLTIME is stored as
				// MINSQLTIME; reading it back returns the clamped value, not the one that was set.
				Row["date_b"] = ToSQLDate(value);
			}
		}
		
		public int Tariffmodel {
			get {
				// Read as int, unlike most numeric columns here, which are long; Def's cast needs
				// that exact type.
				return Def(Row["tariffmodel"], 0);
			}
			set {
				Row["tariffmodel"] = value;
			}
		}
		
		public long Lang {
			get {
				return Def(Row["lang"],(long)0);
			}
			set {
				Row["lang"] = value;
			}
		}
		
		public long Law {
			get {
				return Def(Row["law"],(long)0);
			}
			set {
				Row["law"] = value;
			}
		}
		
		public long Prop0 {
			get {
				return Def(Row["prop0"],(long)0);
			}
			set {
				Row["prop0"] = value;
			}
		}
		
		public long Prop1 {
			get {
				return Def(Row["prop1"],(long)0);
			}
			set {
				Row["prop1"] = value;
			}
		}
		
		public long Prop2 {
			get {
				return Def(Row["prop2"],(long)0);
			}
			set {
				Row["prop2"] = value;
			}
		}
		
		public long Prop3 {
			get {
				return Def(Row["prop3"],(long)0);
			}
			set {
				Row["prop3"] = value;
			}
		}
		
		public long Prop4 {
			get {
				return Def(Row["prop4"],(long)0);
			}
			set {
				Row["prop4"] = value;
			}
		}
		
		public String Id_personal {
			get {
				return Def(Row["id_personal"],default(String));
			}
			set {
				Row["id_personal"] = value;
			}
		}
		
		public DateTime Date_start {
			get {
				return Def(Row["date_start"],default(DateTime));
			}
			set {
				Row["date_start"] = ToSQLDate(value);
			}
		}
		
		public DateTime Date_end {
			get {
				return Def(Row["date_end"],default(DateTime));
			}
			set {
				Row["date_end"] = ToSQLDate(value);
			}
		}
		
		public long Groupid {
			get {
				return Def(Row["groupid"],(long)0);
			}
			set {
				Row["groupid"] = value;
			}
		}
		
		public String Phone {
			get {
				return Def(Row["phone"],default(String));
			}
			set {
				Row["phone"] = value;
			}
		}
		
		public String Mobile {
			get {
				return Def(Row["mobile"],default(String));
			}
			set {
				Row["mobile"] = value;
			}
		}
		
		public String Email {
			get {
				return Def(Row["email"],default(String));
			}
			set {
				Row["email"] = value;
			}
		}
		
		public String Address1 {
			get {
				return Def(Row["address1"],default(String));
			}
			set {
				Row["address1"] = value;
			}
		}
		
		public String Countrycode {
			get {
				return Def(Row["countrycode"],default(String));
			}
			set {
				Row["countrycode"] = value;
			}
		}
		
		public String Postalcode {
			get {
				return Def(Row["postalcode"],default(String));
			}
			set {
				Row["postalcode"] = value;
			}
		}
		
		public String Locality {
			get {
				return Def(Row["locality"],default(String));
			}
			set {
				Row["locality"] = value;
			}
		}
		
		public String Comment {
			get {
				return Def(Row["comment"],default(String));
			}
			set {
				Row["comment"] = value;
			}
		}
		
		public bool Is_activ {
			get {
				return Def(Row["is_activ"],default(bool));
			}
			set {
				Row["is_activ"] = value;
			}
		}
		
		public bool SelfDriver {
			get {
				return Def(Row["selfDriver"],default(bool));
			}
			set {
				Row["selfDriver"] = value;
			}
		}
		
		public DateTime Start_calculation {
			get {
				return Def(Row["start_calculation"],default(DateTime));
			}
			set {
				Row["start_calculation"] = ToSQLDate(value);
			}
		}
		
		public double Target_time {
			get {
				// Target_time and the three saldo columns must hold a double for the same
				// exact-type cast.
				return Def(Row["target_time"],(double)0);
			}
			set {
				Row["target_time"] = value;
			}
		}
		
		public double Saldo_intern {
			get {
				return Def(Row["saldo_intern"],(double)0);
			}
			set {
				Row["saldo_intern"] = value;
			}
		}
		
		public double Saldo_law {
			get {
				return Def(Row["saldo_law"],(double)0);
			}
			set {
				Row["saldo_law"] = value;
			}
		}
		
		public double Saldo_vacation {
			get {
				return Def(Row["saldo_vacation"],(double)0);
			}
			set {
				Row["saldo_vacation"] = value;
			}
		}
		
		public String Drvlicnr {
			get {
				return Def(Row["drvlicnr"],default(String));
			}
			set {
				Row["drvlicnr"] = value;
			}
		}
		
		public byte[] Stamp {
			get {
				return Def(Row["stamp"],default(byte[]));
			}
			set {
				Row["stamp"] = value;
			}
		}
		
		public long Id_timamodel {
			get {
				return Def(Row["id_timamodel"],(long)0);
			}
			set {
				Row["id_timamodel"] = value;
			}
		}
	}
}
