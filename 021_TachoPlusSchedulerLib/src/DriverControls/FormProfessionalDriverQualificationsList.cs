/*
 * Edits the catalogue of qualification modules in memory and writes it only on OK. OnLoad reads
 * the modules into Qualifications and binds that list to the list view, whose cells edit the
 * objects directly. Add and Delete change the same list and rebuild the view. Stored modules that
 * are removed wait in _deleted until OK deletes them by Id and saves the rest; closing the window
 * any other way writes nothing.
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

namespace TachoPlus.SchedulerLib.DriverControls
{
    /// <summary>
    /// The catalogue of qualification modules (t_professional_driver_qualification): name, whether it is a
    /// qualification course, and description edited in the list; modules added and removed; OK writes them.
    /// </summary>
    public class FormProfessionalDriverQualificationsList : Form
    {
        private readonly ProfessionalDriverQualificationLoader _loader = new ProfessionalDriverQualificationLoader(MainProperties.ConnectionString);
        /// <summary>
        /// Only modules with an Id above zero are collected here; a module added in this session
        /// and removed again is simply dropped and never reaches the loader.
        /// </summary>
        private readonly List<ProfessionalDriverQualification> _deleted = new List<ProfessionalDriverQualification>();
        private ObjectListView olvQualifications;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnOk;

        private List<ProfessionalDriverQualification> Qualifications;

        public FormProfessionalDriverQualificationsList()
        {
            InitializeComponent();
            Icon = ResourceTPlusV3.symb_tachoplusv3;
            // The second argument of each column is the property the list view reads and writes,
            // so it must match a property name of ProfessionalDriverQualification.
            olvQualifications.Columns.Add(new OLVColumn(TextResources.GetText(7518, "Kurstyp"), "Name") { Width = 160 });
            olvQualifications.Columns.Add(new OLVColumn(DriverProfessionalDriverQualificationsControl.GetProfessionalQualificationTitle(), "IsProfessionalQualificationCourse") { CheckBoxes = true, Width = 60 });
            olvQualifications.Columns.Add(new OLVColumn(TextResources.GetText(531, "Beschreibung"), "Description") { FillsFreeSpace = true });
            // A single click opens a cell for editing, and the edited value goes straight into the
            // object in Qualifications.
            olvQualifications.CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Qualifications = _loader.GetAll();
            olvQualifications.SetObjects(Qualifications);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var qualification = new ProfessionalDriverQualification { Name = TextResources.GetText(7518, "Kurstyp") };
            Qualifications.Add(qualification);
            // The module went into the bound list directly, so the view is rebuilt to show it.
            olvQualifications.BuildList();
            olvQualifications.SelectObject(qualification);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            foreach (ProfessionalDriverQualification qualification in olvQualifications.SelectedObjects)
            {
                Qualifications.Remove(qualification);
                if (qualification.Id > 0)
                    _deleted.Add(qualification);
            }
            olvQualifications.BuildList();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An open cell edit is committed first, so its value is in the object before the save.
            olvQualifications.PossibleFinishCellEditing();
            // Deletions run before Save, which gets the whole remaining list, new and changed
            // modules alike.
            foreach (var qualification in _deleted)
                _loader.Delete(qualification.Id);
            _loader.Save(Qualifications);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            ClientSize = new Size(464, 322);
            olvQualifications = new ObjectListView { Location = new Point(12, 12), Size = new Size(440, 260), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, FullRowSelect = true, HideSelection = false, GridLines = true };
            btnAdd = new Button { Text = TextResources.GetText(1535, "Hinzufügen"), Location = new Point(12, 282), Size = new Size(110, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnDelete = new Button { Text = TextResources.GetText(2066, "Entfernen"), Location = new Point(128, 282), Size = new Size(110, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnOk = new Button { Text = TextResources.GetText(175, "OK"), Location = new Point(342, 282), Size = new Size(110, 28), FlatStyle = FlatStyle.Popup, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnAdd.Click += btnAdd_Click;
            btnDelete.Click += btnDelete_Click;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { olvQualifications, btnAdd, btnDelete, btnOk });
            Name = "FormProfessionalDriverQualificationsList";
            Text = DriverProfessionalDriverQualificationsControl.GetProfessionalQualificationTitle();
        }
    }
}
