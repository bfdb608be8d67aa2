/*
 * Holds one row of the t_driver_group link table, pairing a driver id and a group id with a short
 * access value, and DBMap attributes name the schema, table and column for each mapped member.
 * IsNew is the inverse of IsNotNull, which only the key constructor or the IsNotNull setter turns
 * on.
 */
using System;
using DradeVik.Data;

namespace DradeVik.Tplus.Entities.Org
{
[Serializable()]
[DBMap("tplus_org","t_driver_group")]
public class DriverGroup : IEntity
{
	#region ------------------------------------- IEntity Member
	private bool _isNotNull;
	public bool IsNew { get { return !IsNotNull; } }
	public bool IsNotNull { get { return _isNotNull; } 
		set { _isNotNull = value; } 
	}
	
	#endregion
	#region ------------------------------------- Constructors
	public DriverGroup ()
	{
		_isNotNull = false;
	}
	public DriverGroup (
		[DBMap("tplus_org","t_driver_group","ix_driver_group")]long pk)
	{ _pk = pk; _isNotNull = true; }
	#endregion
	#region  -------------------------------- DB_Mapping  Properties
	private long _pk = long.MinValue;	
	private short _access;
	private long _driverid;
	private long _groupid;

	[DBMap("tplus_org","t_driver_group","ix_driver_group","PRIMARY, AUTOINCREMENT_0_1")]
	public long IxDriverGroup
	{ 
		get{ return _pk; } 
		// Setting the key leaves IsNotNull as it is, so a row built with the parameterless
		// constructor stays IsNew until IsNotNull is set.
		set{ _pk = value; }
	}

	[DBMap("tplus_org","t_driver_group","access")]
	public short Access
	{ 
		get{ return _access; } set{ _access = value; }
	}

	[DBMap("tplus_org","t_driver_group","driverid","REFERENCES t_drivers#ix_driver")]
	public long Driverid
	{ 
		get{ return _driverid; } set{ _driverid = value; }
	}

	[DBMap("tplus_org","t_driver_group","groupid","REFERENCES t_groups#ix_group")]
	public long Groupid
	{ 
		get{ return _groupid; } set{ _groupid = value; }
	}

		public Version Version
		{
			get { return new Version(1, 0, 0, 1); }
		}


	#endregion	
}
}
