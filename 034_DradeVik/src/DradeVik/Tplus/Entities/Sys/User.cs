/*
 * Holds one row of the t_users_sys table: a key, a unique login name kept as a char array, a
 * password string and the last login time, each mapped to its column by DBMap. A new instance
 * starts with placeholder login and password values and a last login of DateTime.MinValue. IsNew
 * stays true until the key constructor or IsNotNull marks the user as stored.
 */
using System;
using DradeVik.Data;

namespace DradeVik.Tplus.Entities.Sys
{
	[Serializable()]
	[DBMap("tplus_sys", "t_users_sys")]
	public class User : IEntity, IUser
	{
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		private bool _isNotNull;
		public bool IsNew { get { return !IsNotNull; } }
		public bool IsNotNull { get { return _isNotNull; } set { _isNotNull = value; } }

		public Version Version
		{
			get { return new Version(1, 0, 0, 0); }
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		private long _pk = long.MinValue;
		private char[] _login = "default".ToCharArray();
		private string _password = "password";
		private DateTime _lastLogin = DateTime.MinValue;

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public User()
		{
			_isNotNull = false;
		}
		public User([DBMap("tplus_sys", "t_users_sys", "ix_user")]long pk)
		{
			_pk = pk; 
			_isNotNull = true;
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		[DBMap("tplus_sys", "t_users_sys", "ix_user", "PRIMARY, AUTOINCREMENT_0_1")]
		public long IxUser
		{
			get { return _pk; }
			set { _pk = value; }
		}

		[DBMap("tplus_sys", "t_users_sys", "ulogin", "UNIQUE")]
		public char[] Login
		{
			// The getter hands out the stored array itself, so changing its elements changes the
			// login without the length check.
			get { return _login; }
			set 
			{
				// Logins of up to 80 characters are accepted, and 81 or more throw
				// ArgumentException before the field changes; a null value throws on Length.
				if (value.Length > 80)
				{
					throw new ArgumentException(
						"Der Loginname des Benutzers überschreitet die maximale Länge von 80 Zeichen");
				}
				_login = value; 
			}
		}

		[DBMap("tplus_sys", "t_users_sys", "upwd")]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		[DBMap("tplus_sys", "t_users_sys", "lastin")]
		public DateTime LastLogin
		{
			get { return _lastLogin; }
			set { _lastLogin = value; }
		}
	}
}
