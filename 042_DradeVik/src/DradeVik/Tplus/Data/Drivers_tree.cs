/*
 * Read-only mapping for rows of the v_drivers_tree view. Drivers_treeTbl builds its query from a
 * full select or from a condition, including one keyed on both a driver and a user, and yields
 * Drivers_treeRow objects. Each row exposes the same driver columns as DriverRow plus user, group,
 * path, access and inh_ columns. All of them are getters only, with null or DBNull turned into the
 * type default by Def. No setter exists here, so unlike DriverRow no date is clamped and values
 * come out as stored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Data
{

	public class Drivers_treeTbl : EntityReadonlyTable<Drivers_treeRow> {
		
		/// <summary>
		/// Takes a whole select statement, where the other constructors take a view name and a
		/// condition.
		/// </summary>
		public Drivers_treeTbl(SqlConnection sqlc) : base(sqlc, " select * from v_drivers_tree") {}
		public Drivers_treeTbl(SqlConnection sqlc, String cond) : base(sqlc, "v_drivers_tree", cond, null) {}
		/// <summary>
		/// Both keys go into the condition text, user first: driver 5 and user 7 give " ix_user = 7
		/// and ix_driver = 5".
		/// </summary>
		public Drivers_treeTbl(SqlConnection sqlc, long ix_driver, long ix_user) : this(sqlc, " ix_user = " + ix_user + " and ix_driver = " + ix_driver) {}
		/// <summary>
		/// Fixes ix_user at 0, so the condition asks for rows with ix_user = 0 instead of leaving
		/// the user out.
		/// </summary>
		public Drivers_treeTbl(SqlConnection sqlc, long ix_driver) : this(sqlc, ix_driver, 0) {}
		
	}
	

	
	public class Drivers_treeRow : EntityRow
	{
		/// <summary>
		/// Getters only; this type never changes the view row.
		/// </summary>
		public Drivers_treeRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) {}
		
		/// <summary>
		/// As in DriverRow, each getter unboxes with the exact type, so ix_driver must come back as
		/// a long or the read throws InvalidCastException; null and DBNull read as 0.
		/// </summary>
		public long Ix_driver {
			get {
				return Def(Row["ix_driver"],(long)0);
			}
		}
		
		public String Id_card {
			get {
				return Def(Row["id_card"],default(String));
			}
		}
		
		public String Name_card {
			get {
				return Def(Row["name_card"],default(String));
			}
		}
		
		public String Fname {
			get {
				return Def(Row["fname"],default(String));
			}
		}
		
		public String Surname {
			get {
				return Def(Row["surname"],default(String));
			}
		}
		
		/// <summary>
		/// No clamping on read: a stored MINSQLTIME date comes back as that date, and DBNull as
		/// default(DateTime).
		/// </summary>
		public DateTime Date_b {
			get {
				return Def(Row["date_b"],default(DateTime));
			}
		}
		
		public int Tariffmodel {
			get {
				return Def(Row["tariffmodel"], 0);
			}
		}
		
		public long Lang {
			get {
				return Def(Row["lang"],(long)0);
			}
		}
		
		public long Law {
			get {
				return Def(Row["law"],(long)0);
			}
		}
		
		public long Prop0 {
			get {
				return Def(Row["prop0"],(long)0);
			}
		}
		
		public long Prop1 {
			get {
				return Def(Row["prop1"],(long)0);
			}
		}
		
		public long Prop2 {
			get {
				return Def(Row["prop2"],(long)0);
			}
		}
		
		public long Prop3 {
			get {
				return Def(Row["prop3"],(long)0);
			}
		}
		
		public long Prop4 {
			get {
				return Def(Row["prop4"],(long)0);
			}
		}
		
		public String Id_personal {
			get {
				return Def(Row["id_personal"],default(String));
			}
		}
		
		public DateTime Date_start {
			get {
				return Def(Row["date_start"],default(DateTime));
			}
		}
		
		public DateTime Date_end {
			get {
				return Def(Row["date_end"],default(DateTime));
			}
		}
		
		public long Groupid {
			get {
				return Def(Row["groupid"],(long)0);
			}
		}
		
		public String Phone {
			get {
				return Def(Row["phone"],default(String));
			}
		}
		
		public String Mobile {
			get {
				return Def(Row["mobile"],default(String));
			}
		}
		
		public String Email {
			get {
				return Def(Row["email"],default(String));
			}
		}
		
		public String Address1 {
			get {
				return Def(Row["address1"],default(String));
			}
		}
		
		public String Countrycode {
			get {
				return Def(Row["countrycode"],default(String));
			}
		}
		
		public String Postalcode {
			get {
				return Def(Row["postalcode"],default(String));
			}
		}
		
		public String Locality {
			get {
				return Def(Row["locality"],default(String));
			}
		}
		
		public String Comment {
			get {
				return Def(Row["comment"],default(String));
			}
		}
		
		public bool Is_activ {
			get {
				return Def(Row["is_activ"],default(bool));
			}
		}
		
		public bool SelfDriver {
			get {
				return Def(Row["selfDriver"],default(bool));
			}
		}
		
		public DateTime Start_calculation {
			get {
				return Def(Row["start_calculation"],default(DateTime));
			}
		}
		
		public double Target_time {
			get {
				return Def(Row["target_time"],(double)0);
			}
		}
		
		public double Saldo_intern {
			get {
				return Def(Row["saldo_intern"],(double)0);
			}
		}
		
		public double Saldo_law {
			get {
				return Def(Row["saldo_law"],(double)0);
			}
		}
		
		public double Saldo_vacation {
			get {
				return Def(Row["saldo_vacation"],(double)0);
			}
		}
		
		public String Drvlicnr {
			get {
				return Def(Row["drvlicnr"],default(String));
			}
		}
		
		public byte[] Stamp {
			get {
				return Def(Row["stamp"],default(byte[]));
			}
		}
		
		public long Id_timamodel {
			get {
				return Def(Row["id_timamodel"],(long)0);
			}
		}
		
		/// <summary>
		/// The columns from here on exist in this view row and not in DriverRow; they are read the
		/// same way.
		/// </summary>
		public long Ix_user {
			get {
				return Def(Row["ix_user"],(long)0);
			}
		}
		
		public long Ix_group {
			get {
				return Def(Row["ix_group"],(long)0);
			}
		}
		
		public String Fullpath {
			get {
				return Def(Row["fullpath"],default(String));
			}
		}
		
		public String Parentlist {
			get {
				return Def(Row["parentlist"],default(String));
			}
		}
		
		/// <summary>
		/// Read as int, like Tariffmodel and Inh_tariffmodel, and unlike the long key columns.
		/// </summary>
		public int Link_access {
			get {
				return Def(Row["link_access"], 0);
			}
		}
		
		/// <summary>
		/// The inh_ columns repeat Stamp, Tariffmodel, Id_timamodel, Lang, Law and Prop0 to Prop4
		/// with the same types, so a missing one reads as null or 0.
		/// </summary>
		public byte[] Inh_stamp {
			get {
				return Def(Row["inh_stamp"],default(byte[]));
			}
		}
		
		public int Inh_tariffmodel {
			get {
				return Def(Row["inh_tariffmodel"], 0);
			}
		}
		
		public long Inh_id_timamodel {
			get {
				return Def(Row["inh_id_timamodel"],(long)0);
			}
		}
		
		public long Inh_lang {
			get {
				return Def(Row["inh_lang"],(long)0);
			}
		}
		
		public long Inh_law {
			get {
				return Def(Row["inh_law"],(long)0);
			}
		}
		
		public long Inh_prop0 {
			get {
				return Def(Row["inh_prop0"],(long)0);
			}
		}
		
		public long Inh_prop1 {
			get {
				return Def(Row["inh_prop1"],(long)0);
			}
		}
		
		public long Inh_prop2 {
			get {
				return Def(Row["inh_prop2"],(long)0);
			}
		}
		
		public long Inh_prop3 {
			get {
				return Def(Row["inh_prop3"],(long)0);
			}
		}
		
		public long Inh_prop4 {
			get {
				return Def(Row["inh_prop4"],(long)0);
			}
		}
	}
}
