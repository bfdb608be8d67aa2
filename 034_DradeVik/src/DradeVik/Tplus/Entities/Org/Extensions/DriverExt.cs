/*
 * Holds one row of the t_driver_supplement table as a mutable entity. Each property reads and
 * writes one backing field and carries a DBMap attribute naming the schema, table and column. The
 * keyed constructor stores the driver index and marks the instance as not null, which makes IsNew
 * false. The parameterless one leaves IsNew true and the index at -1.
 */
using System;
using DradeVik.Data;
using DradeVik.Tplus;



namespace DradeVik.Tplus.Entities.Org.Extensions
{
	#region Klasse DriverExt

	/// <summary>
	/// Description résumée de DriverExt.
	/// </summary>
	[DBMap ("tplus_org", "t_driver_supplement")]
	[Serializable]
	public class DriverExt : IEntity
	{
		private bool				_isNotNull;
		private DriverExtTypes		_type;
		private SupplementModes		_mode;
		private int					_code;
		private DateTime			_date_d;
		private Varchar20			_value;
		private Varchar50			_remarks;

		public Version Version
		{
			get {	return new Version (1,0,0,0);	}
		}

		public bool IsNew { get { return !IsNotNull; } }
		public bool IsNotNull
		{
			get{	return	_isNotNull;	}
			set{	_isNotNull	= value;	}
		}
		
		/// <summary>
		/// Stays at -1 when the parameterless constructor is used; the keyed constructor and the
		/// IxDriver setter overwrite it.
		/// </summary>
		private long _tplusId	= -1;
		public DriverExt()
		{}

		public DriverExt
		(
			long tplusId
		)
		{
			_tplusId	= tplusId;
			_isNotNull	= true;
		}


		/// <summary>
		/// The fourth argument ties this column to ix_driver of t_drivers.
		/// </summary>
		[DBMap ("tplus_org", "t_driver_supplement", "ix_driver", "REFERENCES t_drivers#ix_driver")]
		public long IxDriver
		{
			get{	return	_tplusId;	}
			set{	_tplusId	= value;	}
		}

		[DBMap ("tplus_org", "t_driver_supplement", "type")]
		public DriverExtTypes Type
		{
			get {return _type;}
			set {_type = value;}
		}

		[DBMap ("tplus_org", "t_driver_supplement", "mode")]
		public SupplementModes Mode
		{
			get {return _mode;}
			set {_mode = value;}
		}

		[DBMap ("tplus_org", "t_driver_supplement", "code")]
		public int Code
		{
			get {return _code;}
			set {_code = value;}
		}

		[DBMap ("tplus_org", "t_driver_supplement", "date_d")]
		public DateTime Date
		{
			get {return _date_d;}
			set {_date_d = value;}
		}

		[DBMap ("tplus_org", "t_driver_supplement", "value")]
		public Varchar20 Value
		{
			get {return _value;}
			set {_value = value;}
		}

		[DBMap ("tplus_org", "t_driver_supplement", "remarks")]
		public Varchar50 Remarks
		{
			get {return _remarks;}
			set {_remarks = value;}
		}
	}
	#endregion
}
