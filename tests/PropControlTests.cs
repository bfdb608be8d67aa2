using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Fleet;
using DradeVik.Tplus.Queries;
using GaltaFen.DataContract.Infringements;
using TachoPlus.Infringements;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 023's PropControl: a driver's tariff model, document language, legal basis and user properties, each its own
    /// or inherited from the group. Its lists and the group's values come from the database (none here).
    /// </summary>
    [Collection("WinForms")]
    public class PropControlTests
    {
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3";

        private static T Get<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

        /// <summary>
        /// The control on a shown form, filled for the driver as InitForm and FillForm go on after their queries, with
        /// what the database would give: no tariff model, five user properties (t_props), two values of the first
        /// (t_prop_values), and the group's values.
        /// </summary>
        private static PropControl Filled(Form form, Driver driver, PropItem group)
        {
            var control = new PropControl { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            form.Show();
            var binder = new PropSetBinder();
            var data = MainWindow.Get<DataSet>(binder, "_dataSet");
            var values = data.Tables.Add("t_prop_values");
            values.Columns.Add("ix_prop_value", typeof(long));
            values.Columns.Add("prop", typeof(long));
            values.Columns.Add("name", typeof(string));
            values.Rows.Add(11L, 1L, "Frühschicht");
            values.Rows.Add(12L, 1L, "Spätschicht");
            var props = data.Tables.Add("t_props");
            props.Columns.Add("ix_prop", typeof(long));
            props.Columns.Add("name", typeof(string));
            for (long i = 1; i <= 5; i++)
                props.Rows.Add(i, i == 1 ? "Schicht" : "Eigenschaft " + i);
            Get<Label>(control, "label_Tariffmodel").Enabled = false;
            MainWindow.Set(control, "_propSet", binder);
            MainWindow.Set(control, "_prop", new PropItem(NoServer));
            MainWindow.Set(control, "_parentProp", new PropItem(NoServer));
            binder.BindLangValues(Get<ComboBox>(control, "comboBox_Lang"));
            binder.BindLawValues(Get<ComboBox>(control, "comboBox_Law"));
            for (int i = 0; i < 5; i++)
                MainWindow.Call(control, "InitProp", Get<Label>(control, "label_Prop" + i), Get<ComboBox>(control, "comboBox_Prop" + i), Get<CheckBox>(control, "checkBox_Prop" + i), i);
            MainWindow.Set(control, "_prop", new PropItem(driver, NoServer));
            MainWindow.Set(control, "_parentProp", group);
            MainWindow.Call(control, "Fill");
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void AUserPropertyChosenAndTheLanguageLeftToTheGroupAreWrittenIntoTheDriver()
        {
            string saved = MainProperties.ConnectionString;
            MainProperties.ConnectionString = NoServer;
            try
            {
                using (var form = new Form { Width = 440, Height = 380 })
                {
                    var driver = new Driver { IxDriver = 7, SurName = "Muster", FirstName = "Max", Lang = 2, Law = 0, Prop0 = 0 };

                    // The driver's dialog fills the control from the driver and his group: the tariff models come first,
                    // from the database.
                    Assert.ThrowsAny<SqlException>(() => new PropControl().FillForm(driver, 3));

                    // The group: German, AETR 2010, the first property's first value.
                    var control = Filled(form, driver, new PropItem(NoServer) { Lang = 1, Law = 8, Prop0 = 11 });
                    var prop0 = Get<ComboBox>(control, "comboBox_Prop0");
                    Assert.Equal("Schicht", Get<Label>(control, "label_Prop0").Text);
                    Assert.True(Get<CheckBox>(control, "checkBox_Prop0").Checked); // the group's value
                    Assert.Equal("Frühschicht", prop0.Text);
                    Assert.False(Get<Label>(control, "label_Prop1").Visible); // a property without values

                    // The user takes a value of his own for the first property and leaves the language to the group.
                    Get<CheckBox>(control, "checkBox_Prop0").Checked = false;
                    prop0.SelectedIndex = 1;
                    Get<CheckBox>(control, "checkBox_Lang").Checked = true;
                    var logger = new TPlus.Wrapper.Logging.Logger("Fahrer", NoServer);
                    control.ParseForm(driver, logger);

                    Assert.Equal(12L, driver.Prop0);
                    Assert.Equal(0L, driver.Lang);
                    Assert.Equal(0L, driver.Law);
                    var entry = logger.TempLogs.Single();
                    Assert.Equal(7L, entry.AffectedDriverId);
                    Assert.Equal("Dokumentensprache: " + new CultureInfo("fr-FR").NativeName + " --> Von übergordneter Gruppe", entry.Comment);
                }
            }
            finally
            {
                MainProperties.ConnectionString = saved;
            }
        }

        [Fact]
        public void ALockedLawChosenGoesBackToTheProgramsDefaultLaw()
        {
            var infringements = MainProperties.GSetting.PaneInfringements;
            int saved = infringements.CurrentLawV2_idx;
            infringements.CurrentLawV2_idx = 2; // as the program sets it on every start: EU 561/2006
            try
            {
                using (var form = new Form { Width = 440, Height = 380 })
                {
                    var driver = new Driver { IxDriver = 7, SurName = "Muster", FirstName = "Max", Law = 0 };
                    var control = Filled(form, driver, new PropItem(NoServer) { Lang = 1, Law = 8 });
                    var law = Get<ComboBox>(control, "comboBox_Law");

                    // A law of his own for the driver: the user picks one not licensed here (shown locked).
                    Get<CheckBox>(control, "checkBox_Law").Checked = false;
                    law.SelectedItem = law.Items.Cast<LawSelection>().First(l => l.Locked && l.Law != Laws.None);
                    control.ParseForm(driver, new TPlus.Wrapper.Logging.Logger("Fahrer", NoServer));

                    Assert.Equal((long)Laws.EU_561_2006, driver.Law);
                }
            }
            finally
            {
                infringements.CurrentLawV2_idx = saved;
            }
        }
    }
}
