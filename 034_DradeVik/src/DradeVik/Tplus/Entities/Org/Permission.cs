/*
 * Holds one row of t_permissions: a key, a user login, a group name and a privilege. Both keyed
 * constructors mark the instance as not null, so IsNew is false. The four-argument one chains to
 * the one-argument one before filling the remaining fields. The parameterless constructor leaves
 * the key at long.MinValue and IsNew true.
 */
using System;
using DradeVik.Data;



namespace DradeVik.Tplus.Entities.Org
{
	/// <summary>
	/// Description résumée de Permissions.
	/// </summary>
	[DBMap ("tplus_org", "t_permissions")]
	[Serializable]
	public class Permission : IEntity
	{
		private bool		_isNotNull;
		private long		_pk			= long.MinValue;
		private char[]		_userLogin;
		private char[]		_groupName;
		private PrivilegeTypes	_permissionsGroupData;

		public bool IsNew { get { return !IsNotNull; } }
		public bool IsNotNull
		{
			get {return _isNotNull;}
			set {_isNotNull = value;}
		}

		public Version Version
		{
			get {return new Version (1,0,0,0);}
		}

		/// <summary>
		/// Assigns the login directly to the field, so the 80-character check in the UserLogin
		/// setter does not run for values passed here.
		/// </summary>
		public Permission
		(
			[DBMap ("tplus_org", "t_permissions", "ix_permission")]
			long pk,
			char[] gname,
			char[] ulogin,
			PrivilegeTypes privilege
		)
			:this (pk)
		{
			_groupName				= gname;
			_userLogin				= ulogin;
			_permissionsGroupData	= privilege;
		}

		
		public Permission
		(
			[DBMap ("tplus_org", "t_permissions", "ix_permission")]
			long pk
		)
		{
			_pk			= pk;
			_isNotNull	= true;
		}

		public Permission()
		{
			_isNotNull = false;
		}

		
		[DBMap ("tplus_org", "t_permissions", "ix_permission", "PRIMARY, AUTOINCREMENT_0_1")]
		public long IxPermission
		{
			get {return _pk;}
			set {_pk = value;}
		}

		
		[DBMap ("tplus_org", "t_permissions", "ulogin")]
		public char[] UserLogin
		{
			get {return _userLogin;}
			set
			{
				// A login of 81 or more chars throws ArgumentException, while exactly 80 is
				// accepted; a null value throws when Length is read.
				if (value.Length > 80) throw new ArgumentException ("Der Loginname des Benutzers überschreitet die maximale Länge von 80 Zeichen");
				_userLogin = value;
			}
		}

		
		[DBMap ("tplus_org", "t_permissions", "gname")]
		public char[] GroupName
		{
			get {return _groupName;}
			set {_groupName = value;}
		}

		
		[DBMap ("tplus_org", "t_permissions", "permission")]
		public PrivilegeTypes Privilege
		{
			get {return _permissionsGroupData;}
			set {_permissionsGroupData = value;}
		}
	}
}
