/*
 * Holds one row of the t_groups table: the key, an optional parent group, the name, several
 * numeric settings, salary amounts in cents, countries of establishment, change tracking and a row
 * stamp. Each mapped property carries a DBMap attribute with schema, table and column, and string
 * constants repeat many of the column names for CSV export. Parent refers back into t_groups, so a
 * group can point at another group. IsNew is the inverse of IsNotNull, which only the key
 * constructor or the IsNotNull setter turns on.
 */
using System;
using System.Linq;
using DradeVik.Data;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities.Org
{
[Serializable()]
[DBMap("tplus_org","t_groups")]
public class Group : IEntity
{
	#region ------------------------------------- IEntity Member
	private bool _isNotNull;
	public bool IsNew { get { return !IsNotNull; } }
	public bool IsNotNull { get { return _isNotNull; } 
		set { _isNotNull = value; } 
	}

		public Version Version
		{
			get { return new Version(1, 0, 0, 2); }
		}
	
	#endregion
	#region ------------------------------------- Constructors
	public Group ()
	{
		_isNotNull = false;
	}
	public Group (
		[DBMap("tplus_org","t_groups","ix_group")]long pk)
	{ 
		_pk = pk; 
		_isNotNull = true; 
	}
	#endregion
	#region  -------------------------------- DB_Mapping
	#region ---------------------------------- Propeties
	private long _pk = long.MinValue;	
	/// <summary>
	/// A new group starts with Parent 0 rather than null and with Name "defaultGroup", and the key
	/// stays long.MinValue until one is given.
	/// </summary>
	private long? _parent = 0;
	private string _name = "defaultGroup";

		#region --------------------------------- CSV-Export Properties
		/// <summary>
		/// These constants repeat the DBMap column names, so renaming a column means changing both
		/// the attribute and the constant.
		/// </summary>
		public const string Ix_GroupColumn = "ix_group";

		public const string ParentColumn = "parent";

		public const string NameColumn = "name";

		public const string TariffmodelColumn = "tariffmodel";

		public const string Id_TimamodelColumn = "id_timamodel";

		public const string LangColumn = "lang";

		public const string LawColumn = "law";

		public const string Prop0Column = "prop0";

		public const string Prop1Column = "prop1";

		public const string Prop2Column = "prop2";

		public const string Prop3Column = "prop3";

		public const string Prop4Column = "prop4";

		public const string StampColumn = "stamp";

		[DBMap("tplus_org", "t_groups", "milog_base_salary_cent")]
		public int MilogBaseSalaryCent { get; set; } = -1;

		public const string Milog_Base_Salary_CentColumn = "milog_base_salary_cent";

		[DBMap("tplus_org", "t_groups", "milog_min_salary_cent")]
		public int MilogMinSalaryCent { get; set; } = -1;

		public const string Milog_Min_Salary_CentColumn = "milog_min_salary_cent";

		[DBMap("tplus_org", "t_groups", "milog_flags")]
		public int MilogFlags { get; set; }

		public const string Milog_FlagsColumn = "milog_flags";

		[DBMap("tplus_org", "t_groups", "country_establishment_drivers")]
		public NationNumeric? CountryOfEstablishmentForDrivers { get; set; }

		public const string Country_Establishment_DriversColumn = "country_establishment_drivers";

		[DBMap("tplus_org", "t_groups", "country_establishment_vehicles")]
		public NationNumeric? CountryOfEstablishmentForVehicles { get; set; }

		public const string Country_Establishment_VehiclesColumn = "country_establishment_vehicles";

		[DBMap("tplus_org", "t_groups", "last_changed_by")]
		public long? LastChangedBy { get; set; }

		[DBMap("tplus_org", "t_groups", "last_changed_on")]
		public DateTime? LastChangedOn { get; set; }

		[DBMap("tplus_org", "t_groups", "timaterminaldisplay_id")]
		public long? TimaTerminalDisplayId { get; set; }

		/// <summary>
		/// StampByte is the mapped column, and Stamp below is only derived from it and carries no
		/// mapping.
		/// </summary>
		[DBMap("tplus_org", "t_groups", "stamp")]
		public byte[] StampByte { get; set; }

		/// <summary>
		/// Reverses the stored bytes and reads the first eight as an Int64 in machine byte order,
		/// so on a little-endian machine the stamp is read as big-endian: bytes 00 00 00 00 00 00
		/// 01 02 give 258. A null StampByte throws from Enumerable.Reverse, and fewer than eight
		/// bytes throw from BitConverter.
		/// </summary>
		public long Stamp => BitConverter.ToInt64(Enumerable.Reverse(StampByte).ToArray(), 0);

		public const string External_IdColumn = "external_id";

		[DBMap("tplus_org", "t_groups", "external_id")]
		public string ExternalId { get; set; }
		#endregion
	#endregion
	#region  -------------------------------- DB_Mapping  Properties
	[DBMap("tplus_org","t_groups","ix_group","PRIMARY, AUTOINCREMENT_0_1")]
	public long IxGroup
	{ 
		get{ return _pk; } 
		set{ _pk = value; }
	}

	[DBMap("tplus_org","t_groups","parent","REFERENCES t_groups#ix_group")]
	public long? Parent
	{ 
		get{ return _parent; } 
		set{ _parent = value; }
	}

	[DBMap("tplus_org","t_groups","name")]
	public string Name
	{ 
		get{ return _name; } set{ _name = value; }
	}


	private int _tariffmodel;
	[DBMap("tplus_org","t_groups","tariffmodel")]
	public int Tariffmodel
	{ 
		get{ return _tariffmodel; } 
		set{ _tariffmodel = value; }
	}

	private long _timamodel;
	[DBMap("tplus_org","t_groups","id_timamodel")]
	public long Timamodel
	{ 
		get{ return _timamodel; } 
		set{ _timamodel = value; }
	}

	private long _lang;
	[DBMap("tplus_org","t_groups","lang")]
	public long Lang
	{ 
		get{ return _lang; } 
		set{ _lang = value; }
	}

	private long _law;
	[DBMap("tplus_org","t_groups","law")]
	public long Law
	{ 
		get{ return _law; } 
		set{ _law = value; }
	}

	private long _prop0;
	[DBMap("tplus_org","t_groups","prop0")]
	public long Prop0
	{ 
		get{ return _prop0; } 
		set{ _prop0 = value; }
	}

	private long _prop1;
	[DBMap("tplus_org","t_groups","prop1")]
	public long Prop1
	{ 
		get{ return _prop1; } 
		set{ _prop1 = value; }
	}

	private long _prop2;
	[DBMap("tplus_org","t_groups","prop2")]
	public long Prop2
	{ 
		get{ return _prop2; } 
		set{ _prop2 = value; }
	}

	private long _prop3;
	[DBMap("tplus_org","t_groups","prop3")]
	public long Prop3
	{ 
		get{ return _prop3; } 
		set{ _prop3 = value; }
	}

	private long _prop4;
	[DBMap("tplus_org","t_groups","prop4")]
	public long Prop4
	{ 
		get{ return _prop4; } set{ _prop4 = value; }
	}

		#endregion	
	#endregion
	}
}
