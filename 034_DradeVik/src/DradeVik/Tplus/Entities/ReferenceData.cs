/*
 * Declares four mapped entities of the tplus schema: organisations, reference data records, and
 * the links of organisations to event sources and to actuators. Each one keeps IsNotNull false
 * when built without a key and true when built with one. Its key is read-only, set only by the
 * keyed constructor. ReferenceData links to an Organisation both by id and by object, and its
 * Organisation setter copies the id across. It turns its raw source bytes into text through
 * ParseSource.
 */
using System;
using System.Text;
using DradeVik.Data;



namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Class for the handling with organisations.
	/// </summary>
	[DBMap ("tplus", "t_organisations")]
	[Serializable]
	public class Organisation : IEntity
	{
		/// <summary>
		/// Readonly and set only by the keyed constructor, so the parameterless one leaves
		/// IxOrganisation at 0.
		/// </summary>
		private readonly long	_orgID;
		private OrgTypes		_type;
		private byte[]			_name;
		private bool			_isNotNull;

		public bool IsNotNull
		{
			get {return _isNotNull;}
			set {_isNotNull = value;}
		}

		public Version Version
		{
			get { return new Version (1,0,0,0);}
		}

		/// <summary>
		/// Instanciert das <c>Organisation</c>-Objekt.
		/// </summary>
		public Organisation()
		{
			_type		= OrgTypes.NoOrganisation;
			_name		= null;
			_isNotNull	= false;
		}

		/// <summary>
		/// Instanciert das <c>Organisation</c>-Objekt.
		/// </summary>
		/// <param name="orgId">Datenbankindex</param>
		public Organisation
		(
			[DBMap ("tplus", "t_organisations", "ix_organisation")]
			long orgId
		)
		{
			_orgID		= orgId;
			_type		= OrgTypes.NoOrganisation;
			_name		= null;
			_isNotNull	= true;
		}

		[DBMap ("tplus", "t_organisations", "ix_organisation", "PRIMARY, AUTOINCREMENT_0_1")]
		public long IxOrganisation
		{
			get {return _orgID;}
		}

		[DBMap ("tplus", "t_organisations", "orgtype")]
		public OrgTypes Type
		{
			get {return _type;}
			set {_type = value;}
		}

		/// <summary>
		/// The name is kept as raw bytes with no encoding applied here; the column option marks it
		/// UNIQUE.
		/// </summary>
		[DBMap ("tplus", "t_organisations", "orgname", "UNIQUE")]
		public byte[] Name
		{
			get {return _name;}
			set {_name = value;}
		}
	}

	/// <summary>
	/// Class providing all fields to handle reference data within the
	/// tplus environment.
	/// </summary>
	[DBMap ("tplus", "t_references")]
	[Serializable()]
	public class ReferenceData : IEntity
	{
		private readonly long	_refID;
		private ReferenceTypes	_type;
		/// <summary>
		/// These initializers matter only for the parameterless constructor, which leaves
		/// FirstDateTime at MinValue and LastDateTime at MaxValue; the keyed constructor overwrites
		/// both with MinValue.
		/// </summary>
		private DateTime	_firstDTime		= DateTime.MinValue;
		private DateTime	_lastDTime		= DateTime.MaxValue;
		private DateTime	_collectionDTime;
		private DateTime	_validationDTime;
		private long		_orgID;
		/// <summary>
		/// Both constructors overwrite this with null, so Data starts out null however the instance
		/// is built.
		/// </summary>
		private object		_data			= new byte[0];
		/// <summary>
		/// Both constructors set this and _userID to long.MinValue, and their columns carry no
		/// REFERENCES option.
		/// </summary>
		private long		_controllerID;
		private long		_userID;
		private Organisation _org;
		private bool		_isNotNull;
		private ValidationStates	_sigValidationState;
		private DBParsedStates		_parseState;
		private byte[]				_src;

		public bool IsNotNull
		{
			get {return _isNotNull;}
			set {_isNotNull = value;}
		}

		public Version Version
		{
			get {return new Version (1,0,0,2);}
		}

		/// <summary>
		/// Instanziert das <c>ReferenceData</c>-Objekt.
		/// </summary>
		public ReferenceData()
		{
			_type				= ReferenceTypes.UndefinedType;
			_collectionDTime	= DateTime.MinValue;
			_validationDTime	= DateTime.MinValue;
			_orgID				= long.MinValue;
			_data				= null;
			_controllerID		= long.MinValue;
			_userID				= long.MinValue;
			// Sets the field, not the Organisation property, so OrganisationId stays long.MinValue
			// while this placeholder Organisation reports id 0.
			_org				= new Organisation();
			_isNotNull			= false;
		}

		/// <summary>
		/// Instanziert das <c>ReferenceData</c>-Objekt.
		/// </summary>
		public ReferenceData
		(
			[DBMap ("tplus", "t_references", "ix_reference")]
			long refId
		)
		{
			_refID				= refId;
			_type				= ReferenceTypes.UndefinedType;
			_firstDTime			= DateTime.MinValue;
			_lastDTime			= DateTime.MinValue;
			_collectionDTime	= DateTime.MinValue;
			_validationDTime	= DateTime.MinValue;
			_orgID				= long.MinValue;
			_data				= null;
			_controllerID		= long.MinValue;
			_userID				= long.MinValue;
			_org				= new Organisation();
			_isNotNull			= true;
		}

		/// <summary>
		/// Read-only like IxOrganisation; the parameterless constructor leaves it at 0.
		/// </summary>
		[DBMap ("tplus", "t_references", "ix_reference", "PRIMARY, AUTOINCREMENT_0_1")]
		public long IxReference
		{
			get {return _refID;}
		}

		[DBMap ("tplus", "t_references", "reftype")]
		public ReferenceTypes Type
		{
			get {return _type;}
			set {_type = value;}
		}

		[DBMap ("tplus", "t_references", "firstdtime")]
		public DateTime FirstDateTime
		{
			get {return _firstDTime;}
			set {_firstDTime = value;}
		}

		[DBMap ("tplus", "t_references", "lastdtime")]
		public DateTime LastDateTime
		{
			get {return _lastDTime;}
			set {_lastDTime = value;}
		}

		[DBMap ("tplus", "t_references", "collection_dtime")]
		public DateTime CollectionDateTime
		{
			get {return _collectionDTime;}
			set {_collectionDTime = value;}
		}

		[DBMap ("tplus", "t_references", "validation_dtime")]
		public DateTime ValidationDateTime
		{
			get {return _validationDTime;}
			set {_validationDTime = value;}
		}

		[DBMap ("tplus", "t_references", "validation_state")]
		public ValidationStates ValidationState
		{
			get {return _sigValidationState;}
			set {_sigValidationState = value;}
		}

		[DBMap ("tplus", "t_references", "parse_state")]
		public DBParsedStates ParseState
		{
			get {return _parseState;}
			set {_parseState = value;}
		}

		[DBMap ("tplus", "t_references", "ruser")]
		public long UserId
		{
			get {return _userID;}
			set {_userID = value;}
		}

		[DBMap ("tplus", "t_references", "controller")]
		public long ControllerId
		{
			get {return _controllerID;}
			set {_controllerID = value;}
		}

		[DBMap ("tplus", "t_references", "data")]
		public object Data
		{
			get {return _data;}
			set {_data = value;}
		}

		[DBMap ("tplus", "t_references", "org", "REFERENCES t_organisations#ix_organisation")]
		public long OrganisationId
		{
			get {return _orgID;}
			set {_orgID = value;}
		}

		/// <summary>
		/// Carries no DBMap attribute; the mapped link is OrganisationId. The setter copies the new
		/// organisation's id into OrganisationId, so assigning null throws. A later OrganisationId
		/// write is not reflected back into this object.
		/// </summary>
		public Organisation Organisation
		{
			get {return _org;}
			set
			{
				_org	= value;
				_orgID	= _org.IxOrganisation;
			}
		}

		[DBMap ("tplus", "t_references", "source_id")]
		public byte[] Source
		{
			get {return _src;}
			set {_src = value;}
		}

		/// <summary>
		/// Accesor for source field
		/// </summary>
		public string SourceStr
		{
			// Recomputed on each read from the current Source and Type; reading it while Source is
			// null throws.
			get {return ParseSource (_src, _type);}
		}

		/// <summary>
		/// Method to parse the source field.
		/// </summary>
		/// <param name="src">Field src</param>
		/// <param name="type">The reference type.</param>
		public static string ParseSource (byte[] src, ReferenceTypes type)
		{
			// Decodes all of src with code page 28591; src must not be null because its Length is
			// read here.
			Encoding	win1252	= Encoding.GetEncoding (28591);
			string		s		= win1252.GetString (src, 0, src.Length);

			// Text that starts with TACHODISC is returned trimmed before the reference type is
			// checked at all.
			if (s.StartsWith ("TACHODISC"))
				return s.Trim();

			// Driver cards always, and vehicle units only when src is shorter than 17 bytes, are
			// rebuilt: the first byte becomes the name of a NationNumeric value and the rest of
			// the bytes follow it.
			if (type == ReferenceTypes.DriverCard ||
				(type == ReferenceTypes.VehicleUnit && src.Length < 17))
			{
				s = ((NationNumeric) src[0]).ToString();
				// A second byte below 23 is skipped along with the first. For the bytes b0, 5,
				// 'A', 'B' the result is the NationNumeric name of b0 followed by AB. For b0, 'A',
				// 'B' the second byte is 23 or more, so it is kept and the result is that name
				// followed by AB as well.
				if (src[1] < 23)
					s += win1252.GetString (src, 2, src.Length-2);
				else
					s += win1252.GetString (src, 1, src.Length-1);
			}
			// Both the decoded string and the rebuilt one lose their leading and trailing
			// whitespace here.
			return s.Trim();
		}



	}



	/// <summary>
	/// Links one organisation to one event source over a validity range. IxKey has no setter, so
	/// only the keyed constructor sets it, and that constructor also sets IsNotNull through the
	/// property.
	/// </summary>
	[DBMap ("tplus", "t_org_evntsources")]
	public class OrganisationsEventSources : IEntity
	{

		#region Felder
		private bool _isNotNull;

		private long _ix_key;
		private long _ix_org;
		private long _ixEventSource;
		/// <summary>
		/// Both bounds start at DateTime.MinValue, and nothing here checks that ValidFrom precedes
		/// ValidUntil.
		/// </summary>
		private DateTime _validFrom;
		private DateTime _validUntil;
		private string _comment;
		#endregion

		#region Eigenschaften

		public bool IsNotNull
		{
			get {return _isNotNull;}
			set {_isNotNull = value;}
		}

		public Version Version
		{
			get {return new Version (1,0,0,0);}
		}

		public OrganisationsEventSources ()
		{}

		public OrganisationsEventSources (long key)
		{
			_ix_key = key;
			IsNotNull = true;
		}

		[DBMap ("tplus", "t_org_evntsources", "ix_org_evntsource", "PRIMARY, AUTOINCREMENT_0_1")]
		public long IxKey
		{
			get {return _ix_key;}
		}

		[DBMap ("tplus", "t_org_evntsources", "organisation", "REFERENCES t_organisations#ix_organisation")]
		public long IxOrganisation
		{
			get {return _ix_org;}
			set {_ix_org = value;}
		}

		[DBMap ("tplus", "t_org_evntsources", "eventsource", "REFERENCES t_evntsources#ix_eventsource")]
		public long IxEventSource
		{
			get {return _ixEventSource;}
			set {_ixEventSource = value;}
		}

		[DBMap ("tplus", "t_org_evntsources", "validfrom")]
		public DateTime ValidFrom
		{
			get {return _validFrom;}
			set {_validFrom = value;}
		}

		[DBMap ("tplus", "t_org_evntsources", "validuntil")]
		public DateTime ValidUntil
		{
			get {return _validUntil;}
			set {_validUntil = value;}
		}

		[DBMap ("tplus", "t_org_evntsources", "comment")]
		public string Comment
		{
			get {return _comment;}
			set {_comment = value;}
		}

		#endregion
	}


	/// <summary>
	/// Class that handles <c>OrganisationsActuators</c> object instances.
	/// </summary>
	[DBMap ("tplus", "t_org_actuators")]
	public class OrganisationsActuators : IEntity
	{
		#region Felder
		private bool _isNotNull;

		private long _ix_key;
		private long _ix_actuator;
		private long _ix_org;
		private DateTime _fromDate;
		private DateTime _toDate;
		private string _comment;
		#endregion

		#region Eigenschaften

		public bool IsNotNull
		{
			get {return _isNotNull;}
			set {_isNotNull = value;}
		}

		public Version Version
		{
			get {return new Version (1,0,0,0);}
		}

		public OrganisationsActuators()
		{}

		/// <summary>
		/// The only way to set IxKey, which has no setter; it also flags the instance as not null.
		/// The parameterless constructor leaves the key at 0.
		/// </summary>
		public OrganisationsActuators (long key)
		{
			_ix_key = key;
			IsNotNull = true;
		}

		[DBMap ("tplus", "t_org_actuators", "ix_org_actuator", "PRIMARY, AUTOINCREMENT_0_1")]
		public long IxKey
		{
			get {return _ix_key;}
		}

		[DBMap ("tplus", "t_org_actuators", "actuator", "REFERENCES t_actuators#ix_actuator")]
		public long IxActuator
		{
			get {return _ix_actuator;}
			set {_ix_actuator = value;}
		}

		[DBMap ("tplus", "t_org_actuators", "organisation", "REFERENCES t_organisations#ix_organisation")]
		public long IxOrganisation
		{
			get {return _ix_org;}
			set {_ix_org = value;}
		}

		[DBMap ("tplus", "t_org_actuators", "validfrom")]
		public DateTime ValidFrom
		{
			get {return _fromDate;}
			set {_fromDate = value;}
		}

		[DBMap ("tplus", "t_org_actuators", "validuntil")]
		public DateTime ValidUntil
		{
			get {return _toDate;}
			set {_toDate = value;}
		}

		[DBMap ("tplus", "t_org_actuators", "comment")]
		public string Comment
		{
			get {return _comment;}
			set {_comment = value;}
		}

		#endregion
	}
}
