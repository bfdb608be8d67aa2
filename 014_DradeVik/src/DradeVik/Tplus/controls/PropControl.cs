/*
 * Edits the language, law and five user-defined properties of a group, driver or vehicle, and lets
 * each of them inherit its parent's value instead of holding its own. A FillForm overload rebuilds
 * the lookup lists through InitForm, loads the entity's values and the parent's values, and then
 * sets the controls in Fill. ParseForm later writes the controls back to an entity, storing 0 for
 * every ticked box. The check boxes and combo boxes raise Edited when they change, so filling the
 * form can also raise it.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities.Org;

#endregion

namespace DradeVik.Tplus.controls
{
    /// <summary>
    ///     Summary description for PropControl.
    /// </summary>
    public class PropControl : UserControl
    {
        #region Data Members

        private IContainer components;

        private GroupBox groupBox_Global;
        private CheckBox checkBox_Prop2;
        private CheckBox checkBox_Prop1;
        private CheckBox checkBox_Prop0;
        private CheckBox checkBox_Law;
        private CheckBox checkBox_Lang;
        private Label label13;
        private ComboBox comboBox_Lang;
        private Label label_Prop2;
        private ComboBox comboBox_Prop2;
        private Label label_Prop1;
        private ComboBox comboBox_Prop1;
        private Label label_Prop0;
        private ComboBox comboBox_Prop0;
        private Label label14;
        private ComboBox comboBox_Law;
        private Label label7;

        /// <summary>
        /// Supplies the language and law lists, the per-property value lists and the property
        /// names. It is replaced on every InitForm call, so the combo box bindings always come from
        /// the latest instance.
        /// </summary>
        private PropSet _propSet;
        private PropItem _prop; // properties of selected dataset
        private PropItem _parentProp; // properties of parent dataset, mainly for setting stdvalues

        private CheckBox checkBox_Prop4;
        private Label label_Prop4;
        private ComboBox comboBox_Prop4;
        private CheckBox checkBox_Prop3;
        private Label label_Prop3;
        private ComboBox comboBox_Prop3;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the changed control as sender, both for edits the user makes and for changes
        /// made in code while filling the form.
        /// </summary>
        public event EventHandler Edited;

        #endregion

        #region Constructors

        public PropControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        //***********************************************************
        //  Clear form before loading of a new entry
        public void InitForm()
        {
            _propSet = new PropSet();
            _prop = new PropItem();
            _parentProp = new PropItem();

            // The lists are bound before Fill runs, because SetProp selects items by SelectedValue
            // and needs the items to exist.
            _propSet.BindLangValues(comboBox_Lang);
            _propSet.BindLawValues(comboBox_Law);
            InitProp(label_Prop0, comboBox_Prop0, checkBox_Prop0, 0);
            InitProp(label_Prop1, comboBox_Prop1, checkBox_Prop1, 1);
            InitProp(label_Prop2, comboBox_Prop2, checkBox_Prop2, 2);
            InitProp(label_Prop3, comboBox_Prop3, checkBox_Prop3, 3);
            InitProp(label_Prop4, comboBox_Prop4, checkBox_Prop4, 4);
        }

        public void FillForm(Group group)
        {
            // InitForm must run first: it replaces _prop and _parentProp with empty items and
            // rebinds every list before the entity's values are loaded.
            InitForm();
            _prop = new PropItem(group); // properties of selected dataset
            _parentProp = new PropItem(group.Parent); // properties of parent dataset, mainly for setting stdvalues
            Fill();
        }

        public void FillForm(Driver driver, long parentid)
        {
            InitForm();
            _prop = new PropItem(driver);
            // Drivers and vehicles get their parent as an id, while a group supplies its own
            // Parent object.
            _parentProp = new PropItem(parentid);
            Fill();
        }

        public void FillForm(Vehicle vehicle, long parentid)
        {
            InitForm();
            _prop = new PropItem(vehicle);
            _parentProp = new PropItem(parentid);
            Fill();
        }

        //***********************************************************
        //  When the form is filled with database values, 
        //  the check boxes are checked if the value is 0, 
        //  which means to use the standard value of the parent unit.
        //  For new entries the global values are determined (ARV, Dokumentsprache)
        private void Fill()
        {
            SetProp(comboBox_Lang, checkBox_Lang, _prop.Lang, _parentProp.Lang);
            SetProp(comboBox_Law, checkBox_Law, _prop.Law, _parentProp.Law);
            SetProp(comboBox_Prop0, checkBox_Prop0, _prop.Prop0, _parentProp.Prop0);
            SetProp(comboBox_Prop1, checkBox_Prop1, _prop.Prop1, _parentProp.Prop1);
            SetProp(comboBox_Prop2, checkBox_Prop2, _prop.Prop2, _parentProp.Prop2);
            SetProp(comboBox_Prop3, checkBox_Prop3, _prop.Prop3, _parentProp.Prop3);
            SetProp(comboBox_Prop4, checkBox_Prop4, _prop.Prop4, _parentProp.Prop4);

            // These defaults run after the controls are set, so they do not change what is
            // displayed. They only take effect when the user unticks the box and the
            // checked-changed handler reloads _prop.Lang or _prop.Law.
            if (_prop.Lang == 0)
            {
                _prop.Lang = _propSet.GetLangIdByCode(TextResources.CurrentLangCode);
            }
            if (_prop.Law == 0)
            {
                // The stored index is shifted by one, so index 0 becomes 1 and the value stays
                // nonzero, because 0 would mean inherit.
                _prop.Law = Settings.GetParam("CurrentLaw_idx", 0) + 1;
            }
        }

        //***********************************************************
        //  After the form is filled with database values, 
        //  the data of the fields needs to be parsed in the same group.
        public void ParseForm(Group dest)
        {
            // A ticked box stores 0, meaning take the parent's value. Lang and Law are unboxed
            // directly, so SelectedValue must hold a boxed long here.
            dest.Lang = checkBox_Lang.Checked ? 0 : (long) comboBox_Lang.SelectedValue;
            dest.Law = checkBox_Law.Checked ? 0 : (long) comboBox_Law.SelectedValue;
            // Convert.ToInt64 accepts any numeric type and returns 0 for null, so an empty
            // property selection is stored the same way as an inherited one.
            dest.Prop0 = checkBox_Prop0.Checked ? 0 : Convert.ToInt64(comboBox_Prop0.SelectedValue);
            dest.Prop1 = checkBox_Prop1.Checked ? 0 : Convert.ToInt64(comboBox_Prop1.SelectedValue);
            dest.Prop2 = checkBox_Prop2.Checked ? 0 : Convert.ToInt64(comboBox_Prop2.SelectedValue);
            dest.Prop3 = checkBox_Prop3.Checked ? 0 : Convert.ToInt64(comboBox_Prop3.SelectedValue);
            dest.Prop4 = checkBox_Prop4.Checked ? 0 : Convert.ToInt64(comboBox_Prop4.SelectedValue);
        }

        public void ParseForm(Driver dest)
        {
            dest.Lang = checkBox_Lang.Checked ? 0 : (long) comboBox_Lang.SelectedValue;
            dest.Law = checkBox_Law.Checked ? 0 : (long) comboBox_Law.SelectedValue;
            dest.Prop0 = checkBox_Prop0.Checked ? 0 : Convert.ToInt64(comboBox_Prop0.SelectedValue);
            dest.Prop1 = checkBox_Prop1.Checked ? 0 : Convert.ToInt64(comboBox_Prop1.SelectedValue);
            dest.Prop2 = checkBox_Prop2.Checked ? 0 : Convert.ToInt64(comboBox_Prop2.SelectedValue);
            dest.Prop3 = checkBox_Prop3.Checked ? 0 : Convert.ToInt64(comboBox_Prop3.SelectedValue);
            dest.Prop4 = checkBox_Prop4.Checked ? 0 : Convert.ToInt64(comboBox_Prop4.SelectedValue);
        }

        public void ParseForm(Vehicle dest)
        {
            // Only the five properties are written for a vehicle; its Lang and Law are left
            // untouched.
            dest.Prop0 = checkBox_Prop0.Checked ? 0 : Convert.ToInt64(comboBox_Prop0.SelectedValue);
            dest.Prop1 = checkBox_Prop1.Checked ? 0 : Convert.ToInt64(comboBox_Prop1.SelectedValue);
            dest.Prop2 = checkBox_Prop2.Checked ? 0 : Convert.ToInt64(comboBox_Prop2.SelectedValue);
            dest.Prop3 = checkBox_Prop3.Checked ? 0 : Convert.ToInt64(comboBox_Prop3.SelectedValue);
            dest.Prop4 = checkBox_Prop4.Checked ? 0 : Convert.ToInt64(comboBox_Prop4.SelectedValue);
        }

        //***********************************************************
        // Convenience method which handles the control elements together 
        // for each database attribute. One box is for value selection,
        // one for display of the standard value, one for enabling or
        // disabling as long as it is not clear whether it should be fed
        // by the user or automatically determined
        private void SetProp(ComboBox cb, CheckBox chk, long val, long parentval)
        {
            // A value of 0 means inherit, so the box is ticked. Changing Checked raises
            // CheckedChanged, whose handler repeats the SetProp call below and raises Edited.
            chk.Checked = (val == 0);
            SetProp(cb, !chk.Checked, val, parentval);
        }

        /// <summary>
        /// A disabled combo box shows the parent's value in place of the entity's own. For example,
        /// val 0 with parentval 7 shows item 7 greyed out, and when parentval is also 0 the box is
        /// left blank.
        /// </summary>
        private void SetProp(ComboBox cb, bool enabled, long val, long parentval)
        {
            cb.Enabled = enabled;
            if (!enabled)
            {
                val = parentval;
            }

            // Setting SelectedValue or SelectedIndex raises SelectedIndexChanged, which is wired
            // to OnEdited.
            if (val != 0)
            {
                cb.SelectedValue = val;
            }
            else
            {
                // Clearing Text as well removes the placeholder text set in the designer, which
                // SelectedIndex = -1 alone would leave showing.
                cb.SelectedIndex = -1;
                cb.Text = "";
            }
        }

        #endregion

        #region Non Public Methods

        private void InitProp(Label lb, ComboBox cb, CheckBox chk, int index)
        {
            // The property name comes from row index of the Props table, so that table needs at
            // least five rows for the five calls in InitForm.
            lb.Text = _propSet.Props.Rows[index]["name"].ToString();
            _propSet.BindPropValues(cb, index);
            // A property with no selectable values is hidden entirely: its label, combo box and
            // check box.
            bool show = cb.Items.Count > 0;
            lb.Visible = show;
            cb.Visible = show;
            chk.Visible = show;
        }

        private void checkBox_Lang_CheckedChanged(object sender, EventArgs e)
        {
            // The entity's own value is re-read from _prop on each toggle, so unticking the box
            // restores the stored value or the default set in Fill.
            SetProp(comboBox_Lang, !checkBox_Lang.Checked, _prop.Lang, _parentProp.Lang);
            OnEdited(sender, e);
        }

        private void checkBox_Law_CheckedChanged(object sender, EventArgs e)
        {
            SetProp(comboBox_Law, !checkBox_Law.Checked, _prop.Law, _parentProp.Law);
            OnEdited(sender, e);
        }

        private void checkBox_Prop0_CheckedChanged(object sender, EventArgs e)
        {
            SetProp(comboBox_Prop0, !checkBox_Prop0.Checked, _prop.Prop0, _parentProp.Prop0);
            OnEdited(sender, e);
        }

        private void checkBox_Prop1_CheckedChanged(object sender, EventArgs e)
        {
            SetProp(comboBox_Prop1, !checkBox_Prop1.Checked, _prop.Prop1, _parentProp.Prop1);
            OnEdited(sender, e);
        }

        private void checkBox_Prop2_CheckedChanged(object sender, EventArgs e)
        {
            SetProp(comboBox_Prop2, !checkBox_Prop2.Checked, _prop.Prop2, _parentProp.Prop2);
            OnEdited(sender, e);
        }

        private void checkBox_Prop3_CheckedChanged(object sender, EventArgs e)
        {
            SetProp(comboBox_Prop3, !checkBox_Prop3.Checked, _prop.Prop3, _parentProp.Prop3);
            OnEdited(sender, e);
        }

        private void checkBox_Prop4_CheckedChanged(object sender, EventArgs e)
        {
            SetProp(comboBox_Prop4, !checkBox_Prop4.Checked, _prop.Prop4, _parentProp.Prop4);
            OnEdited(sender, e);
        }

        private void OnEdited(object sender, EventArgs e)
        {
            // Edited is invoked only when at least one handler is attached.
            if (Edited != null && Edited.GetInvocationList().Length > 0)
            {
                Edited(sender, e);
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes only the designer component container; the child controls are disposed
                // by base.Dispose.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_Global = new System.Windows.Forms.GroupBox();
            this.checkBox_Prop4 = new System.Windows.Forms.CheckBox();
            this.label_Prop4 = new System.Windows.Forms.Label();
            this.comboBox_Prop4 = new System.Windows.Forms.ComboBox();
            this.checkBox_Prop3 = new System.Windows.Forms.CheckBox();
            this.label_Prop3 = new System.Windows.Forms.Label();
            this.comboBox_Prop3 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBox_Prop2 = new System.Windows.Forms.CheckBox();
            this.checkBox_Prop1 = new System.Windows.Forms.CheckBox();
            this.checkBox_Prop0 = new System.Windows.Forms.CheckBox();
            this.checkBox_Law = new System.Windows.Forms.CheckBox();
            this.checkBox_Lang = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBox_Lang = new System.Windows.Forms.ComboBox();
            this.label_Prop2 = new System.Windows.Forms.Label();
            this.comboBox_Prop2 = new System.Windows.Forms.ComboBox();
            this.label_Prop1 = new System.Windows.Forms.Label();
            this.comboBox_Prop1 = new System.Windows.Forms.ComboBox();
            this.label_Prop0 = new System.Windows.Forms.Label();
            this.comboBox_Prop0 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBox_Law = new System.Windows.Forms.ComboBox();
            this.groupBox_Global.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_Global
            // 
            this.groupBox_Global.Controls.Add(this.checkBox_Prop4);
            this.groupBox_Global.Controls.Add(this.label_Prop4);
            this.groupBox_Global.Controls.Add(this.comboBox_Prop4);
            this.groupBox_Global.Controls.Add(this.checkBox_Prop3);
            this.groupBox_Global.Controls.Add(this.label_Prop3);
            this.groupBox_Global.Controls.Add(this.comboBox_Prop3);
            this.groupBox_Global.Controls.Add(this.label7);
            this.groupBox_Global.Controls.Add(this.checkBox_Prop2);
            this.groupBox_Global.Controls.Add(this.checkBox_Prop1);
            this.groupBox_Global.Controls.Add(this.checkBox_Prop0);
            this.groupBox_Global.Controls.Add(this.checkBox_Law);
            this.groupBox_Global.Controls.Add(this.checkBox_Lang);
            this.groupBox_Global.Controls.Add(this.label13);
            this.groupBox_Global.Controls.Add(this.comboBox_Lang);
            this.groupBox_Global.Controls.Add(this.label_Prop2);
            this.groupBox_Global.Controls.Add(this.comboBox_Prop2);
            this.groupBox_Global.Controls.Add(this.label_Prop1);
            this.groupBox_Global.Controls.Add(this.comboBox_Prop1);
            this.groupBox_Global.Controls.Add(this.label_Prop0);
            this.groupBox_Global.Controls.Add(this.comboBox_Prop0);
            this.groupBox_Global.Controls.Add(this.label14);
            this.groupBox_Global.Controls.Add(this.comboBox_Law);
            this.groupBox_Global.Location = new System.Drawing.Point(0, 0);
            this.groupBox_Global.Name = "groupBox_Global";
            this.groupBox_Global.Size = new System.Drawing.Size(392, 248);
            this.groupBox_Global.TabIndex = 54;
            this.groupBox_Global.TabStop = false;
            this.groupBox_Global.Text = DradeVik.Resources.TextResources.GetText(2069, "Globale Eigenschaften");
            // 
            // checkBox_Prop4
            // 
            this.checkBox_Prop4.AutoSize = true;
            this.checkBox_Prop4.Location = new System.Drawing.Point(360, 214);
            this.checkBox_Prop4.Name = "checkBox_Prop4";
            this.checkBox_Prop4.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Prop4.TabIndex = 42;
            this.checkBox_Prop4.UseVisualStyleBackColor = true;
            this.checkBox_Prop4.CheckedChanged += new System.EventHandler(this.checkBox_Prop4_CheckedChanged);
            // 
            // label_Prop4
            // 
            this.label_Prop4.Location = new System.Drawing.Point(8, 216);
            this.label_Prop4.Name = "label_Prop4";
            this.label_Prop4.Size = new System.Drawing.Size(136, 14);
            this.label_Prop4.TabIndex = 40;
            this.label_Prop4.Text = DradeVik.Resources.TextResources.GetText(2070, "Benutzereigenschaft 5");
            // 
            // comboBox_Prop4
            // 
            this.comboBox_Prop4.Location = new System.Drawing.Point(152, 214);
            this.comboBox_Prop4.Name = "comboBox_Prop4";
            this.comboBox_Prop4.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Prop4.TabIndex = 41;
            this.comboBox_Prop4.Text = DradeVik.Resources.TextResources.GetText(2071, "(leer)");
            this.comboBox_Prop4.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // checkBox_Prop3
            // 
            this.checkBox_Prop3.AutoSize = true;
            this.checkBox_Prop3.Location = new System.Drawing.Point(360, 190);
            this.checkBox_Prop3.Name = "checkBox_Prop3";
            this.checkBox_Prop3.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Prop3.TabIndex = 39;
            this.checkBox_Prop3.UseVisualStyleBackColor = true;
            this.checkBox_Prop3.CheckedChanged += new System.EventHandler(this.checkBox_Prop3_CheckedChanged);
            // 
            // label_Prop3
            // 
            this.label_Prop3.Location = new System.Drawing.Point(8, 192);
            this.label_Prop3.Name = "label_Prop3";
            this.label_Prop3.Size = new System.Drawing.Size(136, 14);
            this.label_Prop3.TabIndex = 37;
            this.label_Prop3.Text = DradeVik.Resources.TextResources.GetText(2072, "Benutzereigenschaft 4");
            // 
            // comboBox_Prop3
            // 
            this.comboBox_Prop3.Location = new System.Drawing.Point(152, 190);
            this.comboBox_Prop3.Name = "comboBox_Prop3";
            this.comboBox_Prop3.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Prop3.TabIndex = 38;
            this.comboBox_Prop3.Text = DradeVik.Resources.TextResources.GetText(2071, "(leer)");
            this.comboBox_Prop3.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(152, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(224, 32);
            this.label7.TabIndex = 36;
            this.label7.Text = DradeVik.Resources.TextResources.GetText(2073, "Häkchen setzen um den Vorgabewert aus der übergeordneter Gruppe zu übernehmen");
            // 
            // checkBox_Prop2
            // 
            this.checkBox_Prop2.AutoSize = true;
            this.checkBox_Prop2.Location = new System.Drawing.Point(360, 166);
            this.checkBox_Prop2.Name = "checkBox_Prop2";
            this.checkBox_Prop2.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Prop2.TabIndex = 35;
            this.checkBox_Prop2.UseVisualStyleBackColor = true;
            this.checkBox_Prop2.CheckedChanged += new System.EventHandler(this.checkBox_Prop2_CheckedChanged);
            // 
            // checkBox_Prop1
            // 
            this.checkBox_Prop1.AutoSize = true;
            this.checkBox_Prop1.Location = new System.Drawing.Point(360, 142);
            this.checkBox_Prop1.Name = "checkBox_Prop1";
            this.checkBox_Prop1.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Prop1.TabIndex = 34;
            this.checkBox_Prop1.UseVisualStyleBackColor = true;
            this.checkBox_Prop1.CheckedChanged += new System.EventHandler(this.checkBox_Prop1_CheckedChanged);
            // 
            // checkBox_Prop0
            // 
            this.checkBox_Prop0.AutoSize = true;
            this.checkBox_Prop0.Location = new System.Drawing.Point(360, 118);
            this.checkBox_Prop0.Name = "checkBox_Prop0";
            this.checkBox_Prop0.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Prop0.TabIndex = 33;
            this.checkBox_Prop0.UseVisualStyleBackColor = true;
            this.checkBox_Prop0.CheckedChanged += new System.EventHandler(this.checkBox_Prop0_CheckedChanged);
            // 
            // checkBox_Law
            // 
            this.checkBox_Law.AutoSize = true;
            this.checkBox_Law.Location = new System.Drawing.Point(360, 80);
            this.checkBox_Law.Name = "checkBox_Law";
            this.checkBox_Law.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Law.TabIndex = 32;
            this.checkBox_Law.UseVisualStyleBackColor = true;
            this.checkBox_Law.CheckedChanged += new System.EventHandler(this.checkBox_Law_CheckedChanged);
            // 
            // checkBox_Lang
            // 
            this.checkBox_Lang.AutoSize = true;
            this.checkBox_Lang.Location = new System.Drawing.Point(360, 56);
            this.checkBox_Lang.Name = "checkBox_Lang";
            this.checkBox_Lang.Size = new System.Drawing.Size(15, 14);
            this.checkBox_Lang.TabIndex = 31;
            this.checkBox_Lang.UseVisualStyleBackColor = true;
            this.checkBox_Lang.CheckedChanged += new System.EventHandler(this.checkBox_Lang_CheckedChanged);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 58);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(136, 14);
            this.label13.TabIndex = 29;
            this.label13.Text = DradeVik.Resources.TextResources.GetText(2074, "Dokumentsprache");
            // 
            // comboBox_Lang
            // 
            this.comboBox_Lang.Location = new System.Drawing.Point(152, 56);
            this.comboBox_Lang.Name = "comboBox_Lang";
            this.comboBox_Lang.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Lang.TabIndex = 30;
            this.comboBox_Lang.Text = DradeVik.Resources.TextResources.GetText(2075, "DEU");
            this.comboBox_Lang.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // label_Prop2
            // 
            this.label_Prop2.Location = new System.Drawing.Point(8, 168);
            this.label_Prop2.Name = "label_Prop2";
            this.label_Prop2.Size = new System.Drawing.Size(136, 14);
            this.label_Prop2.TabIndex = 27;
            this.label_Prop2.Text = DradeVik.Resources.TextResources.GetText(2076, "Benutzereigenschaft 3");
            // 
            // comboBox_Prop2
            // 
            this.comboBox_Prop2.Location = new System.Drawing.Point(152, 166);
            this.comboBox_Prop2.Name = "comboBox_Prop2";
            this.comboBox_Prop2.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Prop2.TabIndex = 28;
            this.comboBox_Prop2.Text = DradeVik.Resources.TextResources.GetText(2071, "(leer)");
            this.comboBox_Prop2.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // label_Prop1
            // 
            this.label_Prop1.Location = new System.Drawing.Point(8, 144);
            this.label_Prop1.Name = "label_Prop1";
            this.label_Prop1.Size = new System.Drawing.Size(136, 14);
            this.label_Prop1.TabIndex = 25;
            this.label_Prop1.Text = DradeVik.Resources.TextResources.GetText(2077, "Benutzereigenschaft 2");
            // 
            // comboBox_Prop1
            // 
            this.comboBox_Prop1.Location = new System.Drawing.Point(152, 142);
            this.comboBox_Prop1.Name = "comboBox_Prop1";
            this.comboBox_Prop1.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Prop1.TabIndex = 26;
            this.comboBox_Prop1.Text = DradeVik.Resources.TextResources.GetText(2078, "Benutzerwert2");
            this.comboBox_Prop1.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // label_Prop0
            // 
            this.label_Prop0.Location = new System.Drawing.Point(8, 120);
            this.label_Prop0.Name = "label_Prop0";
            this.label_Prop0.Size = new System.Drawing.Size(136, 14);
            this.label_Prop0.TabIndex = 23;
            this.label_Prop0.Text = DradeVik.Resources.TextResources.GetText(2079, "Benutzereigenschaft 1");
            // 
            // comboBox_Prop0
            // 
            this.comboBox_Prop0.Location = new System.Drawing.Point(152, 118);
            this.comboBox_Prop0.Name = "comboBox_Prop0";
            this.comboBox_Prop0.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Prop0.TabIndex = 24;
            this.comboBox_Prop0.Text = DradeVik.Resources.TextResources.GetText(2080, "Benutzerwert1");
            this.comboBox_Prop0.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 82);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(136, 14);
            this.label14.TabIndex = 21;
            this.label14.Text = DradeVik.Resources.TextResources.GetText(2081,
                "Gesetzgrundlagen");
            // 
            // comboBox_Law
            // 
            this.comboBox_Law.Location = new System.Drawing.Point(152, 80);
            this.comboBox_Law.Name = "comboBox_Law";
            this.comboBox_Law.Size = new System.Drawing.Size(192, 21);
            this.comboBox_Law.TabIndex = 22;
            this.comboBox_Law.Text = DradeVik.Resources.TextResources.GetText(2082, "ARV...");
            this.comboBox_Law.SelectedIndexChanged += new System.EventHandler(this.OnEdited);
            // 
            // PropControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_Global);
            this.Name = "PropControl";
            this.Size = new System.Drawing.Size(392, 249);
            this.groupBox_Global.ResumeLayout(false);
            this.groupBox_Global.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
