using System;
using System.Data.Common;
using DradeVik.Data;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Entities.Org
{
	/// <summary>
	/// ein Nutzer im Sinne des Softwareproduktes
	/// dieser Nutzer ist der betreuende Mensch der Software
	/// Dieser Nutzer kommt in der Visualisierungsebene zum Einsatz.
	/// </summary>
	[Serializable]
	public class User : UserBase
	{
		private bool _isNotNull = false;
		public bool IsNew { get { return !IsNotNull; } }

		public bool IsNotNull
		{
			get { return _isNotNull; }
			set { _isNotNull = value; }
		}

		#region initialization

		/// <summary>
		/// long.MinValue marks a user without a database key, and the parameterless constructor
		/// leaves IsNotNull false.
		/// </summary>
		private long _pk = long.MinValue;
		private string _login = "default";
		private string _name = "default";
		private string _password = "";
		private long _role = 0;
		private bool _isActive = true;
		private long _new_group = 1;
        private short _new_group_mode = 0;
		private DateTime _lastLogin = DateTime.MinValue;
		private DateTime _lastPasswordChange = DateTime.MinValue;

		public User()
		{
			this._isNotNull = false;
		}

		public User(long pk)
		{
			this._pk = pk;
			this._isNotNull = true;
		}
		#endregion

		#region table column names
		public const string IxUserColumnName = "ix_user";
		public const string NameColumnName = "name";
		public const string IsActiveColumnName = "is_activ";

		#endregion


		public override long IxUser
		{
			get { return _pk; }
			set { _pk = value; }
		}

		public override string Login
		{
			get { return _login; }
			set
			{
				// Limited to 80 characters. A null value throws NullReferenceException instead of
				// ArgumentException.
				if (value.Length > 80)
					throw new ArgumentException("Der Loginname des Benutzers überschreitet die maximale Länge von 80 Zeichen");
				this._login = value;
			}
		}

		public override string Name
		{
			get { return _name; }
			set
			{
				// Same 80-character limit as Login, and the message names the login as well.
				if (value.Length > 80)
					throw new ArgumentException("Der Loginname des Benutzers überschreitet die maximale Länge von 80 Zeichen");
				this._name = value;
			}
		}

		public override string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		/// <summary>
		/// rollback -> tplus - Kompatibilität bis zur Umstrukturierung der Role Klasse...
		/// </summary>
		public override Credentials.Role UserRole
		{
			// Casts the raw long to the Role enum without checking, so unknown values pass through
			// unchanged.
			get { return (Credentials.Role)this.Role; }
			set { this.Role = (long)value; }
		}

        public bool UserRoleIsElevated { get; set; }

        public long Role
        {
            get { return _role; }
            set { _role = value; }
        }

        public override bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		public long NewGroup
		{
			get { return _new_group; }
			set { _new_group = value; }
		}

        public NewGroupModes NewGroupMode
        {
            get { return (NewGroupModes)_new_group_mode; }
            set { _new_group_mode = (short)value; }
        }

        public short NewGroupModeValue
        {
            get { return _new_group_mode; }
            set { _new_group_mode = value; }  
        }

		public DateTime LastLogin
		{
			get { return _lastLogin; }
			set { _lastLogin = value; }
		}

		public DateTime LastPasswordChange
		{
			get { return _lastPasswordChange; }
			set { _lastPasswordChange = value; }
		}

		public string Email { get; set; }

		// t_users.last_changed_by / last_changed_on (UserLoader); as on Driver.
		public long? LastChangedBy { get; set; }

		public DateTime? LastChangedOn { get; set; }

		public User Clone()
		{
			// The copy starts as new with key -1. Login and name get a tick suffix so they do not
			// collide with the source. Password, group settings and login dates are not copied.
			string suffix = "_clone_" + DateTime.Now.Ticks.ToString();
			return new User
			{
				IxUser = -1,
				Login = this.Login.Substring(0, Math.Min(this.Login.Length, 80 - suffix.Length)) + suffix,
				Name = this.Name.Substring(0, Math.Min(this.Name.Length, 80 - suffix.Length)) + suffix,
                Email = this.Email,
				IsNotNull = false,
				IsActive = this.IsActive,
				Role = this.Role
				};
		}
        /// <summary>
        /// The numeric values are stored as short in _new_group_mode, so existing values must not
        /// be renumbered.
        /// </summary>
        public enum NewGroupModes : short
        {
            // 1. Eintrag: "Gruppen anzeigen und Fahrer ohne Gruppe anzeigen.",
            DEFAULT = 0,
            // 2. Eintrag: "Nur die Fahrer ohne Gruppe anzegien.",
            NOTINGROUP = 1,
            // 3. Eintrag: "Nur die Fahrer, die nicht in \"eigenen\" Gruppen sind, anzeigen.",
            NOTINMYGROUPS = 2,
            // 4. Eintrag: "Über die Auswahl der Gruppen/Fahrer den Start festlegen, die Fahrer ohne Gruppe werden nach den Gruppen angezeigt.",
            LOADEDNONE = 3,
            // 5. Eintrag: "Nichts anzeigen, wenn nicht Fahrer ohne Gruppe ausgewählt sind werden diese an den der Gruppen angehangen.",
            LOADEDNOTINGROUP = 4,
            // 6. Eintrag: "Nur Fahrer ohne Gruppe anzeigen, die nicht in der eigene der ausgewählten Gruppen sind."
            LOADEDNOTINMYGROUPS = 5
        }
    }
}
