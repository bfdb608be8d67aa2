/*
 * The settings dialog: a PropertyTree whose nodes are the ISettings panes of this folder, with OK
 * and Cancel below. One instance is shared (Instance) and made again once disposed. Every time the
 * dialog is shown, each pane loads its values and hides what it must; OK asks every pane to
 * validate, shows the first pane that refuses and stays open, otherwise lets every pane save and
 * writes the settings file. Cancel only closes: the next showing loads the stored values again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.controls.Settings.SubNodes;
using DradeVik.Windows.Forms;
using TachoPlus.Properties;

namespace DradeVik.Tplus.controls.Settings
{
    /// <summary>
    /// Every pane put into _panes must implement ISettings: OnVisibleChanged and ButtonOk_Click
    /// cast each entry to it, and an entry that does not implement it would throw
    /// InvalidCastException there.
    /// </summary>
    public class SettingsForm2 : Form
    {
        /// <summary>
        /// Created on the first read of Instance and stays null until then.
        /// </summary>
        private static SettingsForm2 _instance;

        /// <summary>
        /// The shared dialog; a disposed one (closed while shown modeless) is replaced.
        /// </summary>
        public static SettingsForm2 Instance
        {
            get
            {
                // A modeless showing that is closed disposes the form, so a new one is built,
                // running the whole constructor again and starting with no pane selected. A modal
                // ShowDialog is not disposed on close, so the same object is reused.
                if (_instance == null || _instance.IsDisposed)
                    _instance = new SettingsForm2();
                return _instance;
            }
        }

        private readonly PropertyTree _propertyTree;
        private readonly Button _buttonOk;
        private readonly Button _buttonCancel;
        /// <summary>
        /// Holds every pane in the order AddPane was called, parents before their children. Panes
        /// load, validate and save in this order, so the first refusing pane in this order is the
        /// one that gets shown.
        /// </summary>
        private readonly List<PropertyPane> _panes = new List<PropertyPane>();
        /// <summary>
        /// Kept only so that OpenMailPane can reach the node of this pane.
        /// </summary>
        private readonly SMTPSettings _paneSmtp;

        public SettingsForm2()
        {
            Text = TextResources.GetText("SettingsForm2.Title", "Einstellungen");
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(900, 640);
            MinimizeBox = false;
            ShowInTaskbar = false;

            _propertyTree = new PropertyTree();
            _propertyTree.Dock = DockStyle.Fill;
            _propertyTree.SplitterLeft = 220;
            _propertyTree.ShowLines = true;
            _propertyTree.ShowPlusMinus = true;
            _propertyTree.ShowRootLines = true;
            _propertyTree.PaneActivated += PropertyTree_PaneActivated;

            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 40;
            _buttonOk = new Button();
            _buttonOk.Text = TextResources.GetText("SettingsForm2.OK", "OK");
            _buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // The panel still has its default width here, not the form's. With a width of 200, OK
            // sits at 20 to 100 and Cancel at 110 to 190. The Right anchor then keeps both buttons
            // 10 pixels from the right edge once the panel is docked and resized.
            _buttonOk.SetBounds(buttonPanel.Width - 180, 8, 80, 25);
            _buttonOk.Click += ButtonOk_Click;
            _buttonCancel = new Button();
            _buttonCancel.Text = TextResources.GetText("SettingsForm2.Cancel", "Abbrechen");
            _buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _buttonCancel.SetBounds(buttonPanel.Width - 90, 8, 80, 25);
            // The button's DialogResult closes a modal showing without any handler, and
            // CancelButton maps Escape to it. No pane's SaveSettings runs on this path.
            _buttonCancel.DialogResult = DialogResult.Cancel;
            buttonPanel.Controls.Add(_buttonOk);
            buttonPanel.Controls.Add(_buttonCancel);

            Controls.Add(_propertyTree);
            // Docking handles the last-added control first. The bottom panel therefore takes its
            // strip before the Fill tree, and the tree gets only the space above it.
            Controls.Add(buttonPanel);
            AcceptButton = _buttonOk;
            CancelButton = _buttonCancel;

            _propertyTree.BeginInit();

            // The returned node is the parent of the next three panes, which appear under it in
            // the tree.
            PaneNode user = AddPane(null, new UserSettings(), TextResources.GetText(581, "Benutzer"));
            AddPane(user, new ErrorReportSettings(), TextResources.GetText(584, "Fehlerbericht"));
            _paneSmtp = new SMTPSettings();
            AddPane(user, _paneSmtp, TextResources.GetText(585, "SMTP"));
            AddPane(user, new ProxySettings(), TextResources.GetText("SettingsForm2.Proxy", "Proxy"));

            AddPane(null, new PrinterSettings(), TextResources.GetText(587, "Drucker - Standard"));

            PaneNode view = AddPane(null, new ViewSettings(), TextResources.GetText(602, "Anzeige"));
            AddViewMode(view, ViewModeSubSetting.DayViewDriver, TextResources.GetText(7047, "Tagesgrafik Fahrer"));
            AddViewMode(view, ViewModeSubSetting.WeekViewDriver, TextResources.GetText(1553, "Wochenübersicht Fahrer"));
            AddViewMode(view, ViewModeSubSetting.Correction, TextResources.GetText(611, "Korrekturprotokoll"));
            AddViewMode(view, ViewModeSubSetting.DayViewVehicle, TextResources.GetText(7048, "Tagesgrafik Fahrzeug"));
            AddViewMode(view, ViewModeSubSetting.WeekViewVehicle, TextResources.GetText(2413, "Wochenübersicht Fahrzeug"));

            PaneNode infringements = AddPane(null, new InfringementReportSettings(), TextResources.GetText(1512, "Übertretungen"));
            AddPane(infringements, new InfringementDrivetimeSettings(), TextResources.GetText("SettingsForm2.Drivetime", "Lenkzeiten"));
            AddPane(infringements, new InfringementWorktimeSettings(), TextResources.GetText("SettingsForm2.Worktime", "Arbeitszeiten"));
            AddPane(infringements, new InfringementExtentedRulesSettings(), TextResources.GetText("SettingsForm2.ExtendedRules", "Erweiterte Regeln"));
            // One pane per working-time rule (laws EU_561_2006_workLaw_S1..S3): WorkLawParam takes
            // the rule from the section's last digit.
            for (int rule = 1; rule <= 3; rule++)
                AddPane(infringements, new SpecificWorkLawSettings("pane_specificWorkLaw" + rule),
                    MainProperties.GSetting.SpecificWorkLaw.GetRuleName(rule, TextResources.GetText(6194, "ArbZG/Tarifvertrag") + " " + rule));

            PaneNode database = AddPane(null, new DatabaseSettings(), TextResources.GetText(670, "Datenbank"));
            AddPane(database, new DatabaseCleanupSettings(), TextResources.GetText(2370, "Bereinigung"));

            PaneNode backup = AddPane(null, new BackupSettings(), TextResources.GetText(1688, "Datensicherung"));
            AddPane(backup, new DDDFileSaveSettings(), TextResources.GetText("SettingsForm2.DDDFileSave", "DDD-Dateien"));

            PaneNode todo = AddPane(null, new TodoSettings(), TextResources.GetText(756, "Erinnerungsoptionen"));
            AddPane(todo, new TodoSettingsYearOverviewSettings(), TextResources.GetText("SettingsForm2.YearOverview", "Jahresübersicht"));
            AddPane(todo, new TodoSettingsAppointmentsManagementSettings(), TextResources.GetText("SettingsForm2.Appointments", "Terminverwaltung"));

            AddPane(null, new DocumentManagementSettings(), TextResources.GetText("SettingsForm2.Documents", "Dokumente"));
            AddPane(null, new AttestationSettings(), TextResources.GetText(2169, "Tätigkeits-Bescheinigung"));
            AddPane(null, new LicensesSettings(), TextResources.GetText(761, "Lizenzen"));
            AddPane(null, new FSKPROSettings(), TextResources.GetText(2466, "Externe Programme"));

            _propertyTree.EndInit();
        }

        /// <summary>
        /// Adds pane under parent (null: top level) with the given caption.
        /// </summary>
        private PaneNode AddPane(PaneNode parent, PropertyPane pane, string text)
        {
            pane.Text = text;
            _panes.Add(pane);
            // The new node is returned so that callers can add child panes under it. Nested panes
            // go into _panes too, so validation and saving reach every level.
            return parent == null ? _propertyTree.PaneNodes.Add(pane) : parent.PaneNodes.Add(pane);
        }

        /// <summary>
        /// One view: its element pane, with the pane of its report columns below it.
        /// </summary>
        private void AddViewMode(PaneNode parent, ViewModeSubSetting subSetting, string text)
        {
            // Both panes get the same ViewModeSubSetting. Left at None, ViewModeSettings would
            // refuse to load. Each call adds two panes, so the five views add ten in all.
            PaneNode node = AddPane(parent, new ViewModeSettings { ViewModeSubSetting = subSetting }, text);
            AddPane(node, new ViewModeColumnSettings { ViewModeSubSetting = subSetting }, TextResources.GetText("SettingsForm2.Columns", "Spalten"));
        }

        /// <summary>
        /// Shows the SMTP pane (the mail dialogs send the user there when sending failed).
        /// </summary>
        public void OpenMailPane()
        {
            // Selects the node the SMTP pane got when it was added in the constructor. This works
            // before the dialog is shown, and OnVisibleChanged then keeps that selection.
            _propertyTree.SelectedPaneNode = _paneSmtp.PaneNode;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Runs on every showing, not just the first. Each pane loads and then hides its parts
            // before the next pane starts, so a pane's hiding can depend on its freshly loaded
            // values.
            if (Visible)
            {
                foreach (ISettings settings in _panes)
                {
                    settings.LoadSettings();
                    settings.HidePaneNodes();
                }
                // Applies only when nothing is selected yet, as on the first showing. A node
                // picked by OpenMailPane, or one left from an earlier showing, stays selected.
                if (_propertyTree.SelectedPaneNode == null && _propertyTree.PaneNodes.Count > 0)
                    _propertyTree.SelectedPaneNode = _propertyTree.PaneNodes[0];
            }
            base.OnVisibleChanged(e);
        }

        private void PropertyTree_PaneActivated(PropertyTree sender, PaneSelectionEventArgs psea)
        {
            // The new node can be null when the selection is cleared. The soft cast skips any pane
            // without ISettings here, unlike the hard casts in the other loops.
            ISettings settings = psea.NewPaneNode == null ? null : psea.NewPaneNode.PropertyPane as ISettings;
            if (settings != null)
                settings.PaneActivated();
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            foreach (PropertyPane pane in _panes)
            {
                // Stops at the first pane that refuses and selects it so that its message is seen.
                // Panes after it are not validated, and nothing is saved, not even from panes that
                // passed.
                if (!((ISettings)pane).ValidateEntries())
                {
                    _propertyTree.SelectedPaneNode = pane.PaneNode;
                    return;
                }
            }
            // Reached only when every pane has validated. All panes first write into the shared
            // settings, and then SaveAllXml writes the file once.
            foreach (ISettings settings in _panes)
                settings.SaveSettings();
            MainProperties.GSetting.SaveAllXml();

            // Setting DialogResult ends a modal ShowDialog with OK. A modeless showing needs the
            // explicit Close, which disposes the form; the Instance property handles this by
            // checking IsDisposed.
            DialogResult = DialogResult.OK;
            if (!Modal)
                Close();
        }
    }
}
