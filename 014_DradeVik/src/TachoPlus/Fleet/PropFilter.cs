using System.Data;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Queries;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The filter on the user-defined properties (prop0 ... prop4 of drivers and vehicles, their
	/// names in t_props, their values in t_prop_values, as PropSet loads them): a value chosen per
	/// property, all of them to match. One filter for the program: the archive view and the
	/// supplements dialog each make a PropFilter and see the same choice and state.
	/// </summary>
	public class PropFilter
	{
		private static readonly long[] _values = new long[PropSet.NUSERPROPS];
		private static bool _active;

		/// <summary>
		/// Whether the filter is switched on (and holds a value to filter by).
		/// </summary>
		public bool PropFilterActive
		{
			get { return _active; }
		}

		/// <summary>
		/// The condition on the driver and vehicle rows for 033's sets, active while the filter is.
		/// </summary>
		public FilterCondition ActiveCondition
		{
			get
			{
				string cond = string.Empty;
				for (int i = 0; i < _values.Length; i++)
					if (_values[i] > 0)
						cond += (cond.Length == 0 ? "" : " AND ") + "prop" + i + " = " + _values[i];
				FilterCondition condition = new FilterCondition(_active);
				condition.SqlCondition = cond;
				return condition;
			}
		}

		/// <summary>
		/// Switches the filter on or off; on only when a value is chosen. Returns the new state.
		/// </summary>
		public bool SetState(bool active)
		{
			_active = active && !ActiveCondition.IsFilterEmpty;
			return _active;
		}

		/// <summary>
		/// Lets the user choose a value for each property; on OK the filter is on when a value is
		/// chosen. Returns the state.
		/// </summary>
		public bool EditPopup()
		{
			PropSet props = new PropSet(CustomConfig.DefaultDbConnectionString);
			props.Load();
			using (Form form = new Form())
			{
				form.Text = TextResources.GetText(2102, "Benutzerdefinierte Eigenschaften ...");
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.Width = 360;
				ComboBox[] combos = new ComboBox[_values.Length];
				int y = 10;
				for (int i = 0; i < props.Props.Rows.Count && i < _values.Length; i++)
				{
					DataRow prop = props.Props.Rows[i];
					long key = props.GetKey(prop);
					Label label = new Label();
					label.Text = prop["name"].ToString();
					label.SetBounds(10, y + 3, 130, 20);
					ComboBox combo = new ComboBox();
					combo.DropDownStyle = ComboBoxStyle.DropDownList;
					combo.SetBounds(150, y, 180, 21);
					combo.Items.Add(string.Empty);
					combo.SelectedIndex = 0;
					foreach (DataRow value in props.PropValues.Rows)
					{
						if (!(value["prop"] is long) || (long)value["prop"] != key)
							continue;
						int index = combo.Items.Add(new PropValue((long)value["ix_prop_value"], value["name"].ToString()));
						if (_values[i] == (long)value["ix_prop_value"])
							combo.SelectedIndex = index;
					}
					combos[i] = combo;
					form.Controls.Add(label);
					form.Controls.Add(combo);
					y += 28;
				}
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(170, y + 10, 75, 23);
				Button cancel = new Button();
				cancel.Text = TextResources.GetText(176, "Abbrechen");
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(255, y + 10, 75, 23);
				form.Controls.Add(ok);
				form.Controls.Add(cancel);
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				form.Height = y + 90;
				if (form.ShowDialog() != DialogResult.OK)
					return _active;
				for (int i = 0; i < _values.Length; i++)
				{
					PropValue chosen = combos[i] == null ? null : combos[i].SelectedItem as PropValue;
					_values[i] = chosen == null ? 0 : chosen.Key;
				}
			}
			return SetState(true);
		}

		private class PropValue
		{
			public readonly long Key;
			private readonly string _name;

			public PropValue(long key, string name)
			{
				Key = key;
				_name = name;
			}

			public override string ToString()
			{
				return _name;
			}
		}
	}
}
