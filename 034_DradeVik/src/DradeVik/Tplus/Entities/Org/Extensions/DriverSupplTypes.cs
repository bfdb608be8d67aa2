/*
 * Holds one row of t_supplement_types as a mutable entity whose properties each read and write one
 * backing field and carry a DBMap attribute with schema, table and column. The int passed to the
 * keyed constructor becomes Typ and sets IsNotNull, which makes IsNew false. The parameterless
 * constructor leaves every field at its default and IsNew true.
 */
using System;
using DradeVik.Data;
using DradeVik.Tplus;


namespace DradeVik.Tplus.Entities.Org.Extensions
{
	/// <summary>
	/// Description résumée de DriverSupplTypes.
	/// </summary>
	[DBMap ("tplus_org", "t_supplement_types")]
	[Serializable]
	public class DriverSupplTypes : IEntity
	{
		private bool				_isNotNull;
		private int					_stpTyp;
		private int					_stpPosition;
		private Varchar3			_stpLangCode;
		private int					_stpCode;
		private Varchar3			_stpShort;
		private Varchar20			_stpText;
		private Varchar100			_stpExplanation;
		private int					_stpColor;
		private int					_stpAccountFlag;
		private int					_stpLawFlag;
		private float				_stpValue;
		public Version Version
		{
			get
			{
				return new Version (1,0,0,0);
			}
		}

		/// <summary>
		/// IsNew is derived, not stored: it is the negation of IsNotNull, so setting IsNotNull to
		/// false marks the instance as new again.
		/// </summary>
		public bool IsNew { get { return !IsNotNull; } }
		public bool IsNotNull
		{
			get{	
					return	_isNotNull;	
			}
			set
			{	
					_isNotNull	= value;
			}
		}
		
		public DriverSupplTypes()
		{}

		public DriverSupplTypes
		(
			int tplusId
		)
		{
			this._stpTyp	= tplusId;
			this._isNotNull		= true;
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpTyp")]
		public int Typ
		{
			get {return _stpTyp;}
			set {_stpTyp = value;}
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpPosition")]
		public int Position
		{
			get {return _stpPosition;}
			set {_stpPosition = value;}
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpLangCode")]
		public Varchar3 LangCode
		{
			get {return _stpLangCode;}
			set {_stpLangCode = value;}
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpCode")]
		public int Code
		{
			get {return _stpCode;}
			set {_stpCode = value;}
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpShort")]
		public Varchar3 Short
		{
			get {return _stpShort;}
			set {_stpShort = value;}
		}

		/// <summary>
		/// The column is named stpLText, not stpText as the field is; any query must use the
		/// attribute's spelling.
		/// </summary>
		[DBMap ("tplus_org", "t_supplement_types", "stpLText")]
		public Varchar20 Text
		{
			get {return _stpText;}
			set {_stpText = value;}
		}
		
		[DBMap ("tplus_org", "t_supplement_types", "stpExplanation")]
		public Varchar100 Explanation
		{
			get {return _stpExplanation;}
			set {_stpExplanation = value;}
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpColor")]
		public int Color
		{
			get {return _stpColor;}
			set {_stpColor = value;}
		}

		/// <summary>
		/// The column name stpAcountFlag is spelled differently from the property, and the
		/// attribute string is what names the column.
		/// </summary>
		[DBMap ("tplus_org", "t_supplement_types", "stpAcountFlag")]
		public int AccountFlag
		{
			get {return _stpAccountFlag;}
			set {_stpAccountFlag = value;}
		}

		[DBMap ("tplus_org", "t_supplement_types", "stpLawFlag")]
		public int LawFlag
		{
			get {return _stpLawFlag;}
			set {_stpLawFlag = value;}
		}

		/// <summary>
		/// The fourth argument declares a column default of 0.0; the field also starts at 0 in a
		/// new instance.
		/// </summary>
		[DBMap ("tplus_org", "t_supplement_types", "stpValue", "DEFAULT (0.0)")]
		public float Value
		{
			get {return _stpValue;}
			set {_stpValue = value;}
		}

	}
}
