using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DradeVik.Tplus.Fleet
{
	/// <summary>
	/// Several groups, drivers or vehicles edited at once in one form: their rows (with the columns
	/// of their table) and the controls that edit those columns. A control shows the rows' common
	/// value; where the rows differ it shows none. A column is written only where its control was
	/// edited.
	/// </summary>
	public class MultiProvider
	{
		private readonly DataRow[] _rows;
		private readonly Dictionary<Control, string> _columns = new Dictionary<Control, string>();
		private readonly Dictionary<Control, bool> _multiEdit = new Dictionary<Control, bool>();
		private readonly Dictionary<Control, string> _values = new Dictionary<Control, string>();

		public MultiProvider(params DataRow[] rows)
		{
			_rows = rows;
		}

		/// <summary>More than one row is edited.</summary>
		public bool IsMulti => _rows.Length > 1;

		/// <summary>control edits column; multiEdit: it may be edited for several rows at once.</summary>
		public void AddControl(Control control, string column, bool multiEdit)
		{
			_columns[control] = column;
			_multiEdit[control] = multiEdit;
		}

		/// <summary>
		/// Prepares a control for the rows: with several rows, one not editable for several is
		/// disabled. True when the rows differ in the control's column (the control shows no own
		/// value).
		/// </summary>
		public bool SetControl(Control control)
		{
			string column;
			if (!IsMulti || !_columns.TryGetValue(control, out column))
				return false;
			if (!_multiEdit[control])
				control.Enabled = false;
			object first = _rows[0][column];
			for (int i = 1; i < _rows.Length; i++)
			{
				if (!Equals(_rows[i][column], first))
					return true;
			}
			return false;
		}

		/// <summary>The control was edited to value (as text).</summary>
		public void ControlEdited(Control control, string value)
		{
			_values[control] = value;
		}

		/// <summary>The value the control was edited to, null when it was not edited.</summary>
		public string GetVal(Control control)
		{
			string value;
			return _values.TryGetValue(control, out value) ? value : null;
		}
	}
}
