using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DradeVik.Tplus.Queries;
using DradeVik.TPlus.Common.Language;
using TachoPlus.Infringements;
using TachoPlus.Properties;

namespace DradeVik.Tplus.Fleet
{
	/// <summary>
	/// The user-defined properties of the program's database (033's PropSet) and the choice lists
	/// PropControl binds to its combo boxes: the document languages, the legal bases and the values
	/// of each property. Each list shows a name and gives back the id stored in the group, driver
	/// or vehicle (SelectedValue).
	/// </summary>
	public class PropSetBinder : PropSet
	{
		public PropSetBinder()
			: base(MainProperties.ConnectionString)
		{
		}

		/// <summary>The program's languages; the value is the language's id (DbId).</summary>
		public void BindLangValues(ComboBox cb)
		{
			cb.DisplayMember = "Name";
			cb.ValueMember = "DbId";
			cb.DataSource = new List<LangSelection>(LangSelection.DefinedLangs);
		}

		/// <summary>Every legal basis, the ones not licensed locked; the value is the law's id.</summary>
		public void BindLawValues(ComboBox cb)
		{
			cb.DisplayMember = "Name";
			cb.ValueMember = "Id";
			cb.DataSource = LawSelection.LawSelectionsAll(MainProperties.GSetting);
		}

		/// <summary>
		/// The values of the property in row index of Props, by name; the value is the value's id
		/// (ix_prop_value).
		/// </summary>
		public void BindPropValues(ComboBox cb, int index)
		{
			long key = GetKey(Props.Rows[index]);
			cb.DisplayMember = "name";
			cb.ValueMember = "ix_prop_value";
			cb.DataSource = new DataView(PropValues, "prop = " + key, "name", DataViewRowState.CurrentRows);
		}
	}
}
