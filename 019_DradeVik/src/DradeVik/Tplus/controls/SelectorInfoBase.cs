/*
 * Holds the data for one selector row: a fixed id, a changeable display name, a default check
 * state and whether the row acts as a group header. The shorter constructors chain down to the
 * full one, with defaultChecked defaulting to true and groupHeader to false.
 */
namespace DradeVik.Tplus.controls
{
	/// <summary>
	/// Zusammenfassung für SelectorInfoBase.
	/// </summary>
	public class SelectorInfoBase : ISelectorInfo
	{
		private string _checkBoxId;
		private string _checkBoxName;
		private bool _defaultChecked;
		private bool _groupHeader;

		#region Konstruktoren
		public SelectorInfoBase(string checkBoxId, string checkBoxName)
			: this(checkBoxId, checkBoxName, true) { }
		public SelectorInfoBase(string checkBoxId, string checkBoxName, bool defaultChecked)
			:this(checkBoxId, checkBoxName, defaultChecked, false) { }
		public SelectorInfoBase(string checkBoxId, string checkBoxName, bool defaultChecked, bool groupHeader)
		{
			_checkBoxId = checkBoxId;
			_checkBoxName = checkBoxName;
			_defaultChecked = defaultChecked;
			_groupHeader = groupHeader;
		}
		#endregion
		#region ISelectorInfo Member
		/// <summary>
		/// Read-only after construction. It serves as the key for stored check states and, for
		/// header items, as the group key.
		/// </summary>
		public string CheckBoxId
		{
			get { return _checkBoxId; }
		}

		public string CheckBoxName
		{
			get { return _checkBoxName; }
			set { _checkBoxName = value; }
		}

		public bool DefaultChecked
		{
			get {return _defaultChecked; }
			set { _defaultChecked = value; }
		}

		public bool GroupHeader
		{
			get { return _groupHeader; }
			set { _groupHeader = value; }
		}

		#endregion
	}
}
