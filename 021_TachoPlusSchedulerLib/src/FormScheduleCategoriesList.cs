/*
 * Shows the schedule categories from ScheduleCategoryLoader in an ObjectListView and keeps every
 * change in memory until OK. Names are edited in place, and the buttons add, remove and recolour
 * categories. Categories is the one list that the view displays and that Save receives. Removed
 * categories that were already stored wait in _deleted and are deleted before the save. OnLoad
 * must run before any button handler, because Categories stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Factories;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Properties;
using GaltaFen.DataContract;

namespace TachoPlus.SchedulerLib
{
    /// <summary>
    /// The task categories (t_schedule_categories): names edited in the list, a colour picked for the selected one,
    /// new ones added, user categories removed (the loader keeps the system ones); OK writes them.
    /// </summary>
    public class FormScheduleCategoriesList : Form
    {
        private readonly ScheduleCategoryLoader _loader = new ScheduleCategoryLoader(MainProperties.ConnectionString);
        /// <summary>
        /// Holds only removed categories that already have a database row (Id &gt; 0), so that OK
        /// can delete them.
        /// </summary>
        private readonly List<ScheduleCategory> _deleted = new List<ScheduleCategory>();
        private ObjectListView olvCategories;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnColor;
        private Button btnOk;

        /// <summary>
        /// This is the same instance handed to SetObjects, so Add or Remove followed by BuildList
        /// changes what the view shows.
        /// </summary>
        private List<ScheduleCategory> Categories;

        public FormScheduleCategoriesList()
        {
            InitializeComponent();
            Icon = ResourceTPlusV3.symb_tachoplusv3;
            var name = new OLVColumn(TextResources.GetText(1812, "Name"), "Name") { FillsFreeSpace = true };
            // Draws a 16x16 swatch in the category's stored colour, or in the system control
            // colour when no colour is set.
            name.ImageGetter = row => Utils.GetImageWithColor(((ScheduleCategory)row).ColorAsRgb.HasValue ? Color.FromArgb(((ScheduleCategory)row).ColorAsRgb.Value) : SystemColors.Control, 16, 16);
            olvCategories.Columns.Add(name);
            // The system flag is shown as a read-only checkbox.
            olvCategories.Columns.Add(new OLVColumn(TextResources.GetText(2924, "System"), "IsSystem") { CheckBoxes = true, IsEditable = false, Width = 60 });
            // A single click on a name cell starts editing, and the edit is written into the
            // category object.
            olvCategories.CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Categories = _loader.GetAll();
            olvCategories.SetObjects(Categories);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new category exists only in Categories until OK saves it.
            var category = new ScheduleCategory { Name = TextResources.GetText(4929, "Kategorie"), Type = TaskCategoryType.UserCreatedType };
            Categories.Add(category);
            olvCategories.BuildList();
            olvCategories.SelectObject(category);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Several rows may be selected; system categories among them are skipped without a
            // message.
            foreach (ScheduleCategory category in olvCategories.SelectedObjects)
            {
                if (category.IsSystem)
                    continue;
                Categories.Remove(category);
                // A category with no stored row only leaves the list, because there is nothing to
                // delete.
                if (category.Id > 0)
                    _deleted.Add(category);
            }
            olvCategories.BuildList();
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            // Without a selected category the button does nothing.
            if (!(olvCategories.SelectedObject is ScheduleCategory category))
                return;
            using (var dialog = new ColorDialog { Color = category.ColorAsRgb.HasValue ? Color.FromArgb(category.ColorAsRgb.Value) : SystemColors.Control })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // ToArgb keeps the alpha byte, and FromArgb restores it when the colour is
                    // read back.
                    category.ColorAsRgb = dialog.Color.ToArgb();
                    olvCategories.RefreshObject(category);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits any cell edit still open, so a name being typed is in the object before
            // Save.
            olvCategories.PossibleFinishCellEditing();
            // Deletes run first; Save then gets only the categories still in the list.
            foreach (var category in _deleted)
                _loader.Delete(category);
            _loader.Save(Categories);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            ClientSize = new Size(384, 322);
            olvCategories = new ObjectListView { Location = new Point(12, 12), Size = new Size(360, 260), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, FullRowSelect = true, HideSelection = false, GridLines = true };
            btnAdd = new Button { Text = TextResources.GetText(1535, "Hinzufügen"), Location = new Point(12, 282), Size = new Size(90, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnDelete = new Button { Text = TextResources.GetText(2066, "Entfernen"), Location = new Point(108, 282), Size = new Size(90, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnColor = new Button { Text = TextResources.GetText(592, "Farbe"), Location = new Point(204, 282), Size = new Size(72, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnOk = new Button { Text = TextResources.GetText(175, "OK"), Location = new Point(282, 282), Size = new Size(90, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnAdd.Click += btnAdd_Click;
            btnDelete.Click += btnDelete_Click;
            btnColor.Click += btnColor_Click;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { olvCategories, btnAdd, btnDelete, btnColor, btnOk });
            Name = "FormScheduleCategoriesList";
            Text = TextResources.GetText(4929, "Kategorie");
        }
    }
}
