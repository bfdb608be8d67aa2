using System;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using DradeVik.Tplus.Queries;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The editor of the user-defined properties (settings, "Benutzerdefinierte Eigenschaften"):
	/// the property names (t_props) and their values (t_prop_values) of the database, as PropSet
	/// loads them, edited in place and written back with PropSet.Save on OK.
	/// </summary>
	public class PropView : Form
	{
		private readonly PropSet _props = new PropSet(CustomConfig.DefaultDbConnectionString);
		private readonly DataGridView _gridProps = new DataGridView();
		private readonly DataGridView _gridValues = new DataGridView();

		public PropView()
		{
			Text = TextResources.GetText(2102, "Benutzerdefinierte Eigenschaften ...");
			Width = 600;
			Height = 400;
			_gridProps.Dock = DockStyle.Left;
			_gridProps.Width = 240;
			_gridValues.Dock = DockStyle.Fill;
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Click += new EventHandler(button_ok_Click);
			Controls.Add(_gridValues);
			Controls.Add(_gridProps);
			Controls.Add(ok);
			Load += new EventHandler(PropView_Load);
		}

		private void PropView_Load(object sender, EventArgs e)
		{
			_props.Load();
			_gridProps.DataSource = _props.Props;
			_gridValues.DataSource = _props.PropValues;
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			_props.Save();
			Close();
		}
	}
}
