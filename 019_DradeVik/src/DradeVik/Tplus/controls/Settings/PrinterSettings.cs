/*
 * Edits print and export settings and stores them in one of two places, chosen by IsSubElement. In
 * normal mode LoadSettings and SaveSettings copy values between the controls and the global
 * MainProperties.GSetting.PanePrinter block. In sub-element mode they read and write per-view
 * overrides in PanePrintView, keyed by SubElementId as a string. LoadPrinters must fill the
 * printer combo before LoadSettings, because the stored index is applied straight to
 * SelectedIndex. The keyword list is created in the Load handler, and the header and footer boxes
 * tell it which one was last entered. HidePaneNodes and AllowChangePanePrinter both write the
 * Enabled state of the header and footer boxes, so whichever runs last decides it.
 */
#region usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Licensing;
using TachoPlus.Properties;

#endregion

namespace DradeVik.Tplus.controls.Settings
{
    /// <summary>
    /// The same controls serve both storage modes; IsSubElement switches between them and also
    /// changes which options are visible.
    /// </summary>
    public class PrinterSettings : PropertyPane, ISettings
    {
        #region member vars

        /// <summary>
        /// Keyword window for header and footer texts. It is assigned only in PrinterSettings_Load,
        /// so the Enter and button handlers that use it rely on Load having run first.
        /// </summary>
        private Windows.Forms.PrinterKeywordList keys;

        #endregion

        #region ctor

        /// <summary>
        /// Builds the controls only; no settings are read until LoadSettings is called.
        /// </summary>
        public PrinterSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region properties
        /// <summary>
        /// Key for the per-view overrides, converted to a string on every call. In sub-element mode
        /// a value of 0 or less makes LoadSettings and SaveSettings do nothing.
        /// </summary>
        public int SubElementId { get; set; }

        bool isSubElement;
        /// <summary>
        /// Is Element a Subform of another EditControl, like DateRangeEditor
        /// </summary>
        public bool IsSubElement
        {
            get
            {
                return isSubElement;
            }
            // Export autostart and PDF fonts are hidden in sub-element mode because only the
            // global branch of SaveSettings stores them. The reset button appears only in this
            // mode, since it copies the global values in.
            set
            {
                isSubElement = value;
                checkBox_exportAutostart.Visible = checkBox_PDFEmbedFonts.Visible = !value;
                button_resetDefaults.Visible = value;
            }
        }

        /// <summary>
        /// Read only in PrinterSettings_Load, so it must be set before the control loads; later
        /// changes do not affect the checkbox.
        /// </summary>
        public bool ShowCheckBox_PrintWeekDaysTogether = true;
        #endregion

        #region public Methods

        /// <summary>
        /// Fills every control from the store chosen by IsSubElement. Numbers become text through
        /// ToString, so they use the current culture's decimal separator. The same culture is used
        /// when SaveSettings parses them back.
        /// </summary>
        public void LoadSettings()
        {
            if (!IsSubElement)
            {
                textBox_header_left.Text = MainProperties.GSetting.PanePrinter.HeaderLeft;
                textBox_header_right.Text = MainProperties.GSetting.PanePrinter.HeaderRight;
                textBox_header_middle.Text = MainProperties.GSetting.PanePrinter.HeaderMiddle;

                textBox_footer_left.Text = MainProperties.GSetting.PanePrinter.FooterLeft;
                textBox_footer_right.Text = MainProperties.GSetting.PanePrinter.FooterRight;
                textBox_footer_middle.Text = MainProperties.GSetting.PanePrinter.FooterMiddle;

                textBox_border_top.Text = MainProperties.GSetting.PanePrinter.BorderTop.ToString();
                textBox_border_bottom.Text = MainProperties.GSetting.PanePrinter.BorderBottom.ToString();
                textBox_border_right.Text = MainProperties.GSetting.PanePrinter.BorderRight.ToString();
                textBox_border_left.Text = MainProperties.GSetting.PanePrinter.BorderLeft.ToString();

                radioButton_landscape.Checked = MainProperties.GSetting.PanePrinter.Landscape;
                // Global settings keep one flag per radio pair, and the partner is its negation,
                // so exactly one option of each pair ends up checked.
                radioButton_portrait.Checked = !radioButton_landscape.Checked;

                radioButton_printSW.Checked = MainProperties.GSetting.PanePrinter.PrintSW;
                radioButton_printColor.Checked = !radioButton_printSW.Checked;

                checkBox_exportAutostart.Checked = MainProperties.GSetting.PanePrinter.ExportAutostart;
                checkBox_PDFEmbedFonts.Checked = MainProperties.GSetting.PanePrinter.PDFEmbedFonts;

                // Index 0 is the printer-dialog entry added by LoadPrinters, and index n is the
                // n-th installed printer. A stored index beyond the combo's items leaves the combo
                // with no selection.
                SelectPrinter(MainProperties.GSetting.PanePrinter.SelectedPrinter_idx);
            }
            else //Settings for this Control
            {
                if (SubElementId > 0)
                {
                    // Each getter takes the view key and a fallback. Texts fall back to empty, top
                    // and bottom margins to 15, left and right margins to 10.
                    textBox_header_left.Text = MainProperties.GSetting.PanePrintView.GetHeaderLeft(SubElementId.ToString(), "");
                    textBox_header_right.Text = MainProperties.GSetting.PanePrintView.GetHeaderRight(SubElementId.ToString(), "");
                    textBox_header_middle.Text = MainProperties.GSetting.PanePrintView.GetHeaderMiddle(SubElementId.ToString(), "");

                    textBox_footer_left.Text = MainProperties.GSetting.PanePrintView.GetFooterLeft(SubElementId.ToString(), "");
                    textBox_footer_right.Text = MainProperties.GSetting.PanePrintView.GetFooterRight(SubElementId.ToString(), "");
                    textBox_footer_middle.Text = MainProperties.GSetting.PanePrintView.GetFooterMiddle(SubElementId.ToString(), "");

                    textBox_border_top.Text = MainProperties.GSetting.PanePrintView.GetBorderTop(SubElementId.ToString(), 15d).ToString();
                    textBox_border_bottom.Text = MainProperties.GSetting.PanePrintView.GetBorderBottom(SubElementId.ToString(), 15d).ToString();
                    textBox_border_right.Text = MainProperties.GSetting.PanePrintView.GetBorderRight(SubElementId.ToString(), 10d).ToString();
                    textBox_border_left.Text = MainProperties.GSetting.PanePrintView.GetBorderLeft(SubElementId.ToString(), 10d).ToString();

                    // Per view, each option of a pair is stored as its own flag, and each defaults
                    // to false.
                    radioButton_landscape.Checked = MainProperties.GSetting.PanePrintView.GetLandscape(SubElementId.ToString(), false);
                    radioButton_portrait.Checked = MainProperties.GSetting.PanePrintView.GetPortrait(SubElementId.ToString(), false);

                    radioButton_printSW.Checked = MainProperties.GSetting.PanePrintView.GetPrintSW(SubElementId.ToString(), false);
                    radioButton_printColor.Checked = MainProperties.GSetting.PanePrintView.GetPrintColor(SubElementId.ToString(), false);

                    // The week-block option is loaded and saved only for per-view settings.
                    checkBox_printWeekDaysTogether.Checked = MainProperties.GSetting.PanePrintView.GetPrintWeekDaysTogether(SubElementId.ToString(), false);
                    // The fallback of -1 leaves the combo with no selection.
                    SelectPrinter(MainProperties.GSetting.PanePrintView.GetSelectedPrinter_idx(SubElementId.ToString(), -1));
                }
            }
        }
        /// <summary>
        /// Allows header and footer editing only when both Role.ViewExtendedFileInfo and
        /// Role.SetPrintFKeysFooterOrHeader pass. The controls stay visible; only Enabled changes.
        /// </summary>
        public void HidePaneNodes()
        {
            bool enabled;
            if (TachoPlus.SharedControls.Credential.Check(Role.ViewExtendedFileInfo))
            {
                if (TachoPlus.SharedControls.Credential.Check(Role.SetPrintFKeysFooterOrHeader))
                    enabled = true;
                else
                    enabled = false;
            }
            else
            {
                enabled = false;
            }

            // One chained assignment, so the boxes, both labels and the keyword button always
            // share one state.
            textBox_footer_left.Enabled
                = textBox_footer_middle.Enabled
                = textBox_footer_right.Enabled
                = textBox_header_left.Enabled
                = textBox_header_middle.Enabled
                = textBox_header_right.Enabled
                = label_footer.Enabled
                = label_header.Enabled
                = button_showKeyWords.Enabled = enabled;

        }

        public void PaneActivated()
        {
            //at next show of this pane auto-collapse is working immediately
            dropDownPanel_orientation.AutoCollapseDelay = 1;
            dropDownPanel_sideBorders.AutoCollapseDelay = 1;
            // DoEvents pumps pending window messages so the panels act on the short delay before
            // it is restored. Any other queued input is also handled here, re-entrantly.
            System.Windows.Forms.Application.DoEvents();
            // -1 is the value the designer sets, so auto-collapse returns to its configured state.
            dropDownPanel_sideBorders.AutoCollapseDelay = -1;
            dropDownPanel_orientation.AutoCollapseDelay = -1;
        }

        /// <summary>
        /// Always accepts. Bad margin text is handled later in SaveSettings by skipping that value.
        /// </summary>
        public bool ValidateEntries()
        {
            return true;
        }

        /// <summary>
        /// Writes the controls back to the store chosen by IsSubElement. Header and footer texts
        /// are stored exactly as typed. A margin is written only when double.TryParse succeeds;
        /// otherwise the previously stored value remains. For example, "12" stores 12.0, while "x"
        /// or an empty box leaves the old margin.
        /// </summary>
        public void SaveSettings()
        {
            // One out variable reused for all four margin parses.
            double border;
            if (!IsSubElement)
            {
                MainProperties.GSetting.PanePrinter.HeaderLeft = textBox_header_left.Text;
                MainProperties.GSetting.PanePrinter.HeaderRight = textBox_header_right.Text;
                MainProperties.GSetting.PanePrinter.HeaderMiddle = textBox_header_middle.Text;

                MainProperties.GSetting.PanePrinter.FooterLeft = textBox_footer_left.Text;
                MainProperties.GSetting.PanePrinter.FooterRight = textBox_footer_right.Text;
                MainProperties.GSetting.PanePrinter.FooterMiddle = textBox_footer_middle.Text;

                if (double.TryParse(textBox_border_top.Text, out border))
                    MainProperties.GSetting.PanePrinter.BorderTop = border;

                if (double.TryParse(textBox_border_bottom.Text, out border))
                    MainProperties.GSetting.PanePrinter.BorderBottom = border;

                if (double.TryParse(textBox_border_right.Text, out border))
                    MainProperties.GSetting.PanePrinter.BorderRight = border;

                if (double.TryParse(textBox_border_left.Text, out border))
                    MainProperties.GSetting.PanePrinter.BorderLeft = border;

                // Only the landscape and black-and-white flags are stored globally; LoadSettings
                // derives portrait and colour from them.
                MainProperties.GSetting.PanePrinter.Landscape = radioButton_landscape.Checked;
                MainProperties.GSetting.PanePrinter.PrintSW = radioButton_printSW.Checked;

                MainProperties.GSetting.PanePrinter.ExportAutostart = checkBox_exportAutostart.Checked;
                MainProperties.GSetting.PanePrinter.PDFEmbedFonts = checkBox_PDFEmbedFonts.Checked;

                // SelectedIndex is -1 when nothing is selected, and that value is stored as it is.
                MainProperties.GSetting.PanePrinter.SelectedPrinter_idx = comboBox_selectedPrinter.SelectedIndex;
            }
            else //Settings for this Control
            {
                if (SubElementId > 0)
                {
                    MainProperties.GSetting.PanePrintView.SetHeaderLeft(SubElementId.ToString(), textBox_header_left.Text);
                    MainProperties.GSetting.PanePrintView.SetHeaderRight(SubElementId.ToString(), textBox_header_right.Text);
                    MainProperties.GSetting.PanePrintView.SetHeaderMiddle(SubElementId.ToString(), textBox_header_middle.Text);

                    MainProperties.GSetting.PanePrintView.SetFooterLeft(SubElementId.ToString(), textBox_footer_left.Text);
                    MainProperties.GSetting.PanePrintView.SetFooterRight(SubElementId.ToString(), textBox_footer_right.Text);
                    MainProperties.GSetting.PanePrintView.SetFooterMiddle(SubElementId.ToString(), textBox_footer_middle.Text);

                    if (double.TryParse(textBox_border_top.Text, out border))
                        MainProperties.GSetting.PanePrintView.SetBorderTop(SubElementId.ToString(), border);

                    if (double.TryParse(textBox_border_bottom.Text, out border))
                        MainProperties.GSetting.PanePrintView.SetBorderBottom(SubElementId.ToString(), border);

                    if (double.TryParse(textBox_border_right.Text, out border))
                        MainProperties.GSetting.PanePrintView.SetBorderRight(SubElementId.ToString(), border);

                    if (double.TryParse(textBox_border_left.Text, out border))
                        MainProperties.GSetting.PanePrintView.SetBorderLeft(SubElementId.ToString(), border);

                    // Both flags of each pair are written per view, matching the separate getters
                    // in LoadSettings.
                    MainProperties.GSetting.PanePrintView.SetLandscape(SubElementId.ToString(), radioButton_landscape.Checked);
                    MainProperties.GSetting.PanePrintView.SetPortrait(SubElementId.ToString(), radioButton_portrait.Checked);

                    MainProperties.GSetting.PanePrintView.SetPrintSW(SubElementId.ToString(), radioButton_printSW.Checked);
                    MainProperties.GSetting.PanePrintView.SetPrintColor(SubElementId.ToString(), radioButton_printColor.Checked);

                    MainProperties.GSetting.PanePrintView.SetPrintWeekDaysTogether(SubElementId.ToString(), checkBox_printWeekDaysTogether.Checked);
                    MainProperties.GSetting.PanePrintView.SetSelectedPrinter_idx(SubElementId.ToString(), comboBox_selectedPrinter.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Rebuilds the printer list. The dialog entry always takes index 0 and printers follow in
        /// the given order, so a stored index i &gt; 0 means installedPrinters[i - 1]. A saved
        /// index points to a different printer if that list changes order or length.
        /// </summary>
        public void LoadPrinters(List<string> installedPrinters)
        {
            comboBox_selectedPrinter.Items.Clear();
            // Angle brackets mark this entry as a command rather than a printer name.
            string printerDialog = "<" + TextResources.GetText(6185, "Drucker-Dialog anzeigen") + ">";
            comboBox_selectedPrinter.Items.Add(printerDialog);
            foreach (string p in installedPrinters) comboBox_selectedPrinter.Items.Add(p);
        }

        /// <summary>
        /// This allows the Modification of PanePrinter GroupOrientation, GroupColor, ComboBoxSelectedPrinter and PanePrinter SideBorders
        /// </summary>
        public void AllowChangePanePrinter(bool allowChange)
        {
            // The pane and both drop-down panels are always enabled so their headers still
            // respond. Only the inner editors follow allowChange. Passing true re-enables the
            // header and footer boxes even after HidePaneNodes disabled them.
            Enabled = true;

            dropDownPanel_orientation.Enabled = true;
            dropDownPanel_sideBorders.Enabled = true;

            groupBox_orientation.Enabled = allowChange;
            groupBox_color.Enabled = allowChange;
            comboBox_selectedPrinter.Enabled = allowChange;

            textBox_border_bottom.Enabled = allowChange;
            textBox_border_top.Enabled = allowChange;
            textBox_border_right.Enabled = allowChange;
            textBox_border_left.Enabled = allowChange;

            textBox_header_left.Enabled = allowChange;
            textBox_header_middle.Enabled = allowChange;
            textBox_header_right.Enabled = allowChange;

            textBox_footer_left.Enabled = allowChange;
            textBox_footer_middle.Enabled = allowChange;
            textBox_footer_right.Enabled = allowChange;
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Selects the stored printer entry. A stored index beyond the combo's items, such as a
        /// printer since uninstalled, leaves the combo with no selection.
        /// </summary>
        private void SelectPrinter(int index)
        {
            comboBox_selectedPrinter.SelectedIndex = index < comboBox_selectedPrinter.Items.Count ? index : -1;
        }

        /// <summary>
        /// Applies the orientation, colour and margin pictures; called once from the Load handler.
        /// </summary>
        private void SetImages()
        {
            pictureBox_printColor.Image = ResourceTPlusV3.farbe_bunt_48;
            pictureBox_printSW.Image = ResourceTPlusV3.farbe_sw_48;
            pictureBox_landscape.Image = ResourceTPlusV3.ausrichtung_quer_48;
            pictureBox_portrait.Image = ResourceTPlusV3.ausrichtung_hoch_48;
            pictureBox_sideBorders.Image = ResourceTPlusV3.randeinstellung_48;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs once when the control first loads. It sets week-block visibility, creates the
        /// keyword list for the parent form, then sets the images.
        /// </summary>
        private void PrinterSettings_Load(object sender, EventArgs e)
        {
            checkBox_printWeekDaysTogether.Visible = ShowCheckBox_PrintWeekDaysTogether;
            keys = new Windows.Forms.PrinterKeywordList(ParentForm, PrinterKeywords.GetDescriptions());
            SetImages();
        }
        private void button_showKeyWords_Click(object sender, EventArgs e)
        {
            keys.Show();
        }
        /// <summary>
        /// Wired to the Enter event of all six header and footer boxes. It passes the entered box
        /// to the keyword list as its active control.
        /// </summary>
        private void textBox_Enter(object sender, EventArgs e)
        {
            keys.changeActiveControl(sender as Control);
        }

        /// <summary>
        /// Copies the global settings into the controls without saving. The per-view values change
        /// only when SaveSettings runs afterwards. Export autostart and PDF fonts are left
        /// untouched because they are hidden in this mode.
        /// </summary>
        private void button_resetDefaults_Click(object sender, EventArgs e)
        {
            textBox_header_left.Text = MainProperties.GSetting.PanePrinter.HeaderLeft;
            textBox_header_right.Text = MainProperties.GSetting.PanePrinter.HeaderRight;
            textBox_header_middle.Text = MainProperties.GSetting.PanePrinter.HeaderMiddle;

            textBox_footer_left.Text = MainProperties.GSetting.PanePrinter.FooterLeft;
            textBox_footer_right.Text = MainProperties.GSetting.PanePrinter.FooterRight;
            textBox_footer_middle.Text = MainProperties.GSetting.PanePrinter.FooterMiddle;

            textBox_border_top.Text = MainProperties.GSetting.PanePrinter.BorderTop.ToString();
            textBox_border_bottom.Text = MainProperties.GSetting.PanePrinter.BorderBottom.ToString();
            textBox_border_right.Text = MainProperties.GSetting.PanePrinter.BorderRight.ToString();
            textBox_border_left.Text = MainProperties.GSetting.PanePrinter.BorderLeft.ToString();

            radioButton_landscape.Checked = MainProperties.GSetting.PanePrinter.Landscape;
            radioButton_portrait.Checked = !radioButton_landscape.Checked;

            radioButton_printSW.Checked = MainProperties.GSetting.PanePrinter.PrintSW;
            radioButton_printColor.Checked = !radioButton_printSW.Checked;

            // There is no global week-block setting, so the default comes from the licence flag
            // instead.
            checkBox_printWeekDaysTogether.Checked = LicenceFlags.IsPoliceControl;
            SelectPrinter(MainProperties.GSetting.PanePrinter.SelectedPrinter_idx);
        }

        #endregion

        #region Designercode
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox_borderPrinter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Releases the designer container's components, then the base pane.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Both drop-down panels are added to the pane itself and attached by
        /// StickTo to empty placeholder labels in the table. Those labels hold table rows for the
        /// panels. By default portrait, colour and export autostart start checked. Margin boxes
        /// accept at most two characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_borderPrinter = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_printer = new System.Windows.Forms.Label();
            this.comboBox_selectedPrinter = new System.Windows.Forms.ComboBox();
            this.label_stickTo_orientation = new System.Windows.Forms.Label();
            this.label_stickTo_sideBorders = new System.Windows.Forms.Label();
            this.label_header = new System.Windows.Forms.Label();
            this.textBox_header_left = new System.Windows.Forms.TextBox();
            this.textBox_header_middle = new System.Windows.Forms.TextBox();
            this.textBox_header_right = new System.Windows.Forms.TextBox();
            this.label_footer = new System.Windows.Forms.Label();
            this.textBox_footer_left = new System.Windows.Forms.TextBox();
            this.textBox_footer_middle = new System.Windows.Forms.TextBox();
            this.textBox_footer_right = new System.Windows.Forms.TextBox();
            this.button_showKeyWords = new System.Windows.Forms.Button();
            this.button_resetDefaults = new System.Windows.Forms.Button();
            this.checkBox_exportAutostart = new System.Windows.Forms.CheckBox();
            this.checkBox_PDFEmbedFonts = new System.Windows.Forms.CheckBox();
            this.checkBox_printWeekDaysTogether = new System.Windows.Forms.CheckBox();
            this.dropDownPanel_sideBorders = new DradeVik.Windows.Forms.Controls.DropDownPanel();
            this.label_border_top = new System.Windows.Forms.Label();
            this.label_border_right = new System.Windows.Forms.Label();
            this.label_border_left = new System.Windows.Forms.Label();
            this.textBox_border_bottom = new System.Windows.Forms.TextBox();
            this.textBox_border_top = new System.Windows.Forms.TextBox();
            this.textBox_border_right = new System.Windows.Forms.TextBox();
            this.textBox_border_left = new System.Windows.Forms.TextBox();
            this.pictureBox_sideBorders = new System.Windows.Forms.PictureBox();
            this.label_border_bottom = new System.Windows.Forms.Label();
            this.dropDownPanel_orientation = new DradeVik.Windows.Forms.Controls.DropDownPanel();
            this.groupBox_orientation = new System.Windows.Forms.GroupBox();
            this.radioButton_landscape = new System.Windows.Forms.RadioButton();
            this.radioButton_portrait = new System.Windows.Forms.RadioButton();
            this.pictureBox_landscape = new System.Windows.Forms.PictureBox();
            this.pictureBox_portrait = new System.Windows.Forms.PictureBox();
            this.groupBox_color = new System.Windows.Forms.GroupBox();
            this.radioButton_printColor = new System.Windows.Forms.RadioButton();
            this.radioButton_printSW = new System.Windows.Forms.RadioButton();
            this.pictureBox_printColor = new System.Windows.Forms.PictureBox();
            this.pictureBox_printSW = new System.Windows.Forms.PictureBox();
            this.groupBox_borderPrinter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.dropDownPanel_sideBorders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders)).BeginInit();
            this.dropDownPanel_orientation.SuspendLayout();
            this.groupBox_orientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait)).BeginInit();
            this.groupBox_color.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_borderPrinter
            // 
            this.groupBox_borderPrinter.AutoSize = true;
            this.groupBox_borderPrinter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox_borderPrinter.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_borderPrinter.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_borderPrinter.Location = new System.Drawing.Point(3, 3);
            this.groupBox_borderPrinter.Name = "groupBox_borderPrinter";
            this.groupBox_borderPrinter.Size = new System.Drawing.Size(352, 409);
            this.groupBox_borderPrinter.TabIndex = 0;
            this.groupBox_borderPrinter.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Controls.Add(label_printer, 0, -1);
            this.tableLayoutPanel1.Controls.Add(comboBox_selectedPrinter, 0, -1);
            this.tableLayoutPanel1.Controls.Add(label_stickTo_orientation, 0, -1);
            this.tableLayoutPanel1.Controls.Add(label_stickTo_sideBorders, 0, -1);
            this.tableLayoutPanel1.Controls.Add(label_header, 0, -1);
            this.tableLayoutPanel1.Controls.Add(textBox_header_left, 0, -1);
            this.tableLayoutPanel1.Controls.Add(textBox_header_middle, 1, -1);
            this.tableLayoutPanel1.Controls.Add(textBox_header_right, 2, -1);
            this.tableLayoutPanel1.Controls.Add(label_footer, 0, -1);
            this.tableLayoutPanel1.Controls.Add(textBox_footer_left, 0, -1);
            this.tableLayoutPanel1.Controls.Add(textBox_footer_middle, 1, -1);
            this.tableLayoutPanel1.Controls.Add(textBox_footer_right, 2, -1);
            this.tableLayoutPanel1.Controls.Add(button_showKeyWords, 0, -1);
            this.tableLayoutPanel1.Controls.Add(button_resetDefaults, 0, -1);
            this.tableLayoutPanel1.Controls.Add(checkBox_exportAutostart, 0, -1);
            this.tableLayoutPanel1.Controls.Add(checkBox_PDFEmbedFonts, 0, -1);
            this.tableLayoutPanel1.Controls.Add(checkBox_printWeekDaysTogether, 0, -1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(346, 390);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label_printer
            // 
            this.label_printer.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(label_printer, 3);
            this.label_printer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_printer.Location = new System.Drawing.Point(4, 4);
            this.label_printer.Margin = new System.Windows.Forms.Padding(4);
            this.label_printer.Name = "label_printer";
            this.label_printer.Size = new System.Drawing.Size(338, 22);
            this.label_printer.TabIndex = 0;
            this.label_printer.Text = TextResources.GetText(591, "Drucker");
            // 
            // comboBox_selectedPrinter
            // 
            this.tableLayoutPanel1.SetColumnSpan(comboBox_selectedPrinter, 3);
            this.comboBox_selectedPrinter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_selectedPrinter.FormattingEnabled = true;
            this.comboBox_selectedPrinter.Location = new System.Drawing.Point(3, 33);
            this.comboBox_selectedPrinter.Name = "comboBox_selectedPrinter";
            this.comboBox_selectedPrinter.Size = new System.Drawing.Size(340, 21);
            this.comboBox_selectedPrinter.TabIndex = 1;
            // 
            // label_stickTo_orientation
            // 
            this.tableLayoutPanel1.SetColumnSpan(label_stickTo_orientation, 3);
            this.label_stickTo_orientation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_stickTo_orientation.Location = new System.Drawing.Point(3, 63);
            this.label_stickTo_orientation.Margin = new System.Windows.Forms.Padding(3);
            this.label_stickTo_orientation.Name = "label_stickTo_orientation";
            this.label_stickTo_orientation.Size = new System.Drawing.Size(340, 24);
            this.label_stickTo_orientation.TabIndex = 1;
            // 
            // label_stickTo_sideBorders
            // 
            this.tableLayoutPanel1.SetColumnSpan(label_stickTo_sideBorders, 3);
            this.label_stickTo_sideBorders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_stickTo_sideBorders.Location = new System.Drawing.Point(3, 93);
            this.label_stickTo_sideBorders.Margin = new System.Windows.Forms.Padding(3);
            this.label_stickTo_sideBorders.Name = "label_stickTo_sideBorders";
            this.label_stickTo_sideBorders.Size = new System.Drawing.Size(340, 24);
            this.label_stickTo_sideBorders.TabIndex = 1;
            // 
            // label_header
            // 
            this.label_header.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(label_header, 3);
            this.label_header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_header.Location = new System.Drawing.Point(4, 124);
            this.label_header.Margin = new System.Windows.Forms.Padding(4);
            this.label_header.Name = "label_header";
            this.label_header.Size = new System.Drawing.Size(338, 22);
            this.label_header.TabIndex = 13;
            this.label_header.Text = TextResources.GetText(590, "Kopfzeile");
            // 
            // textBox_header_left
            // 
            this.textBox_header_left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_header_left.Location = new System.Drawing.Point(4, 154);
            this.textBox_header_left.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_header_left.Name = "textBox_header_left";
            this.textBox_header_left.Size = new System.Drawing.Size(107, 20);
            this.textBox_header_left.TabIndex = 14;
            this.textBox_header_left.Enter += new EventHandler(this.textBox_Enter);
            // 
            // textBox_header_middle
            // 
            this.textBox_header_middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_header_middle.Location = new System.Drawing.Point(119, 154);
            this.textBox_header_middle.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_header_middle.Name = "textBox_header_middle";
            this.textBox_header_middle.Size = new System.Drawing.Size(107, 20);
            this.textBox_header_middle.TabIndex = 15;
            this.textBox_header_middle.Enter += new EventHandler(this.textBox_Enter);
            // 
            // textBox_header_right
            // 
            this.textBox_header_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_header_right.Location = new System.Drawing.Point(234, 154);
            this.textBox_header_right.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_header_right.Name = "textBox_header_right";
            this.textBox_header_right.Size = new System.Drawing.Size(108, 20);
            this.textBox_header_right.TabIndex = 16;
            this.textBox_header_right.Enter += new EventHandler(this.textBox_Enter);
            // 
            // label_footer
            // 
            this.label_footer.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(label_footer, 3);
            this.label_footer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_footer.Location = new System.Drawing.Point(4, 184);
            this.label_footer.Margin = new System.Windows.Forms.Padding(4);
            this.label_footer.Name = "label_footer";
            this.label_footer.Size = new System.Drawing.Size(338, 22);
            this.label_footer.TabIndex = 17;
            this.label_footer.Text = TextResources.GetText(589, "Fußzeile");
            // 
            // textBox_footer_left
            // 
            this.textBox_footer_left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_footer_left.Location = new System.Drawing.Point(4, 214);
            this.textBox_footer_left.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_footer_left.Name = "textBox_footer_left";
            this.textBox_footer_left.Size = new System.Drawing.Size(107, 20);
            this.textBox_footer_left.TabIndex = 18;
            this.textBox_footer_left.Enter += new EventHandler(this.textBox_Enter);
            // 
            // textBox_footer_middle
            // 
            this.textBox_footer_middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_footer_middle.Location = new System.Drawing.Point(119, 214);
            this.textBox_footer_middle.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_footer_middle.Name = "textBox_footer_middle";
            this.textBox_footer_middle.Size = new System.Drawing.Size(107, 20);
            this.textBox_footer_middle.TabIndex = 19;
            this.textBox_footer_middle.Enter += new EventHandler(this.textBox_Enter);
            // 
            // textBox_footer_right
            // 
            this.textBox_footer_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_footer_right.Location = new System.Drawing.Point(234, 214);
            this.textBox_footer_right.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_footer_right.Name = "textBox_footer_right";
            this.textBox_footer_right.Size = new System.Drawing.Size(108, 20);
            this.textBox_footer_right.TabIndex = 20;
            this.textBox_footer_right.Enter += new EventHandler(this.textBox_Enter);
            // 
            // button_showKeyWords
            // 
            this.tableLayoutPanel1.SetColumnSpan(button_showKeyWords, 3);
            this.button_showKeyWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_showKeyWords.Location = new System.Drawing.Point(4, 244);
            this.button_showKeyWords.Margin = new System.Windows.Forms.Padding(4);
            this.button_showKeyWords.Name = "button_showKeyWords";
            this.button_showKeyWords.Size = new System.Drawing.Size(338, 22);
            this.button_showKeyWords.TabIndex = 21;
            this.button_showKeyWords.Text = TextResources.GetText(1510, "Schlüsselwörter...");
            this.button_showKeyWords.Click += new EventHandler(this.button_showKeyWords_Click);
            // 
            // button_resetDefaults
            // 
            this.tableLayoutPanel1.SetColumnSpan(button_resetDefaults, 3);
            this.button_resetDefaults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_resetDefaults.Location = new System.Drawing.Point(4, 274);
            this.button_resetDefaults.Margin = new System.Windows.Forms.Padding(4);
            this.button_resetDefaults.Name = "button_resetDefaults";
            this.button_resetDefaults.Size = new System.Drawing.Size(338, 22);
            this.button_resetDefaults.TabIndex = 18;
            this.button_resetDefaults.Text = TextResources.GetText(653, "Standard wiederherstellen");
            this.button_resetDefaults.Click += new EventHandler(this.button_resetDefaults_Click);
            // 
            // checkBox_exportAutostart
            // 
            this.checkBox_exportAutostart.AutoSize = true;
            this.checkBox_exportAutostart.Checked = true;
            this.checkBox_exportAutostart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(checkBox_exportAutostart, 3);
            this.checkBox_exportAutostart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_exportAutostart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox_exportAutostart.Location = new System.Drawing.Point(4, 304);
            this.checkBox_exportAutostart.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox_exportAutostart.Name = "checkBox_exportAutostart";
            this.checkBox_exportAutostart.Size = new System.Drawing.Size(338, 22);
            this.checkBox_exportAutostart.TabIndex = 22;
            this.checkBox_exportAutostart.Text = TextResources.GetText(5954, "Exportierte Dateien automatisch anzeigen");
            this.checkBox_exportAutostart.UseVisualStyleBackColor = true;
            // 
            // checkBox_PDFEmbedFonts
            // 
            this.checkBox_PDFEmbedFonts.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(checkBox_PDFEmbedFonts, 3);
            this.checkBox_PDFEmbedFonts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_PDFEmbedFonts.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox_PDFEmbedFonts.Location = new System.Drawing.Point(4, 334);
            this.checkBox_PDFEmbedFonts.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox_PDFEmbedFonts.Name = "checkBox_PDFEmbedFonts";
            this.checkBox_PDFEmbedFonts.Size = new System.Drawing.Size(338, 22);
            this.checkBox_PDFEmbedFonts.TabIndex = 23;
            this.checkBox_PDFEmbedFonts.Text = TextResources.GetText(8288, "Schriftarten bei PDF-Dokumenten inkludieren");
            this.checkBox_PDFEmbedFonts.UseVisualStyleBackColor = true;
            // 
            // checkBox_printWeekDaysTogether
            // 
            this.checkBox_printWeekDaysTogether.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(checkBox_printWeekDaysTogether, 3);
            this.checkBox_printWeekDaysTogether.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_printWeekDaysTogether.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox_printWeekDaysTogether.Location = new System.Drawing.Point(4, 364);
            this.checkBox_printWeekDaysTogether.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox_printWeekDaysTogether.Name = "checkBox_printWeekDaysTogether";
            this.checkBox_printWeekDaysTogether.Size = new System.Drawing.Size(338, 22);
            this.checkBox_printWeekDaysTogether.TabIndex = 24;
            this.checkBox_printWeekDaysTogether.Text = TextResources.GetText(7122, "Woche Mo-So als ganzer Block auf die neue Seite umgebrochen");
            this.checkBox_printWeekDaysTogether.UseVisualStyleBackColor = true;
            // 
            // dropDownPanel_sideBorders
            // 
            this.dropDownPanel_sideBorders.AutoCollapseDelay = -1;
            this.dropDownPanel_sideBorders.AutoHeight = true;
            this.dropDownPanel_sideBorders.Controls.Add(label_border_top);
            this.dropDownPanel_sideBorders.Controls.Add(label_border_right);
            this.dropDownPanel_sideBorders.Controls.Add(label_border_left);
            this.dropDownPanel_sideBorders.Controls.Add(textBox_border_bottom);
            this.dropDownPanel_sideBorders.Controls.Add(textBox_border_top);
            this.dropDownPanel_sideBorders.Controls.Add(textBox_border_right);
            this.dropDownPanel_sideBorders.Controls.Add(textBox_border_left);
            this.dropDownPanel_sideBorders.Controls.Add(pictureBox_sideBorders);
            this.dropDownPanel_sideBorders.Controls.Add(label_border_bottom);
            this.dropDownPanel_sideBorders.EnableHeaderMenu = false;
            this.dropDownPanel_sideBorders.ExpandAnimationSpeed = Windows.Forms.Controls.AnimationSpeed.VeryFast;
            this.dropDownPanel_sideBorders.Expanded = true;
            this.dropDownPanel_sideBorders.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dropDownPanel_sideBorders.HeaderHeight = 24;
            this.dropDownPanel_sideBorders.HeaderIconNormal = null;
            this.dropDownPanel_sideBorders.HeaderIconOver = null;
            this.dropDownPanel_sideBorders.HeaderText = TextResources.GetText(1508, "Seitenränder (0-50mm)");
            this.dropDownPanel_sideBorders.HomeLocation = new Point(8, 113);
            this.dropDownPanel_sideBorders.HotTrackStyle = Windows.Forms.Controls.HotTrackStyle.None;
            this.dropDownPanel_sideBorders.Location = new Point(8, 113);
            this.dropDownPanel_sideBorders.ManageControls = true;
            this.dropDownPanel_sideBorders.Margin = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.dropDownPanel_sideBorders.Moveable = false;
            this.dropDownPanel_sideBorders.Name = "dropDownPanel_sideBorders";
            this.dropDownPanel_sideBorders.RoundedCorners = true;
            this.dropDownPanel_sideBorders.ScaleFactor = 1F;
            this.dropDownPanel_sideBorders.Size = new Size(340, 190);
            this.dropDownPanel_sideBorders.StickTo = label_stickTo_sideBorders;
            this.dropDownPanel_sideBorders.TabIndex = 3;
            // 
            // label_border_top
            // 
            this.label_border_top.Location = new Point(20, 3);
            this.label_border_top.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_border_top.Name = "label_border_top";
            this.label_border_top.Size = new Size(68, 20);
            this.label_border_top.TabIndex = 17;
            this.label_border_top.Text = TextResources.GetText(598, "Oben");
            // 
            // label_border_right
            // 
            this.label_border_right.AutoSize = true;
            this.label_border_right.Location = new Point(177, 58);
            this.label_border_right.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_border_right.Name = "label_border_right";
            this.label_border_right.Size = new Size(41, 13);
            this.label_border_right.TabIndex = 16;
            this.label_border_right.Text = TextResources.GetText(599, "Rechts");
            // 
            // label_border_left
            // 
            this.label_border_left.AutoSize = true;
            this.label_border_left.Location = new Point(7, 58);
            this.label_border_left.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_border_left.Name = "label_border_left";
            this.label_border_left.Size = new Size(32, 13);
            this.label_border_left.TabIndex = 15;
            this.label_border_left.Text = TextResources.GetText(600, "Links");
            // 
            // textBox_border_bottom
            // 
            this.textBox_border_bottom.Location = new Point(92, 128);
            this.textBox_border_bottom.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_border_bottom.MaxLength = 2;
            this.textBox_border_bottom.Name = "textBox_border_bottom";
            this.textBox_border_bottom.Size = new Size(63, 20);
            this.textBox_border_bottom.TabIndex = 14;
            // 
            // textBox_border_top
            // 
            this.textBox_border_top.Location = new Point(92, 3);
            this.textBox_border_top.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_border_top.MaxLength = 2;
            this.textBox_border_top.Name = "textBox_border_top";
            this.textBox_border_top.Size = new Size(63, 20);
            this.textBox_border_top.TabIndex = 13;
            // 
            // textBox_border_right
            // 
            this.textBox_border_right.Location = new Point(177, 78);
            this.textBox_border_right.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_border_right.MaxLength = 2;
            this.textBox_border_right.Name = "textBox_border_right";
            this.textBox_border_right.Size = new Size(63, 20);
            this.textBox_border_right.TabIndex = 12;
            // 
            // textBox_border_left
            // 
            this.textBox_border_left.Location = new Point(7, 78);
            this.textBox_border_left.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_border_left.MaxLength = 2;
            this.textBox_border_left.Name = "textBox_border_left";
            this.textBox_border_left.Size = new Size(63, 20);
            this.textBox_border_left.TabIndex = 11;
            // 
            // pictureBox_sideBorders
            // 
            this.pictureBox_sideBorders.Location = new Point(92, 38);
            this.pictureBox_sideBorders.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox_sideBorders.Name = "pictureBox_sideBorders";
            this.pictureBox_sideBorders.Size = new Size(48, 64);
            this.pictureBox_sideBorders.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_sideBorders.TabIndex = 10;
            this.pictureBox_sideBorders.TabStop = false;
            // 
            // label_border_bottom
            // 
            this.label_border_bottom.Location = new Point(20, 128);
            this.label_border_bottom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_border_bottom.Name = "label_border_bottom";
            this.label_border_bottom.Size = new Size(84, 22);
            this.label_border_bottom.TabIndex = 18;
            this.label_border_bottom.Text = TextResources.GetText(601, "Unten");
            // 
            // dropDownPanel_orientation
            // 
            this.dropDownPanel_orientation.AutoCollapseDelay = -1;
            this.dropDownPanel_orientation.AutoHeight = true;
            this.dropDownPanel_orientation.Controls.Add(groupBox_orientation);
            this.dropDownPanel_orientation.Controls.Add(groupBox_color);
            this.dropDownPanel_orientation.EnableHeaderMenu = false;
            this.dropDownPanel_orientation.ExpandAnimationSpeed = Windows.Forms.Controls.AnimationSpeed.VeryFast;
            this.dropDownPanel_orientation.Expanded = true;
            this.dropDownPanel_orientation.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dropDownPanel_orientation.HeaderHeight = 24;
            this.dropDownPanel_orientation.HeaderIconNormal = null;
            this.dropDownPanel_orientation.HeaderIconOver = null;
            this.dropDownPanel_orientation.HeaderText = TextResources.GetText(727, "Ausrichtung / Farbe");
            this.dropDownPanel_orientation.HomeLocation = new Point(8, 83);
            this.dropDownPanel_orientation.HotTrackStyle = Windows.Forms.Controls.HotTrackStyle.None;
            this.dropDownPanel_orientation.Location = new Point(8, 83);
            this.dropDownPanel_orientation.ManageControls = false;
            this.dropDownPanel_orientation.Margin = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.dropDownPanel_orientation.Moveable = false;
            this.dropDownPanel_orientation.Name = "dropDownPanel_orientation";
            this.dropDownPanel_orientation.RoundedCorners = true;
            this.dropDownPanel_orientation.ScaleFactor = 1F;
            this.dropDownPanel_orientation.Size = new Size(340, 167);
            this.dropDownPanel_orientation.StickTo = label_stickTo_orientation;
            this.dropDownPanel_orientation.TabIndex = 2;
            // 
            // groupBox_orientation
            // 
            this.groupBox_orientation.Controls.Add(radioButton_landscape);
            this.groupBox_orientation.Controls.Add(radioButton_portrait);
            this.groupBox_orientation.Controls.Add(pictureBox_landscape);
            this.groupBox_orientation.Controls.Add(pictureBox_portrait);
            this.groupBox_orientation.Location = new Point(3, 3);
            this.groupBox_orientation.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox_orientation.Name = "groupBox_orientation";
            this.groupBox_orientation.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox_orientation.Size = new Size(179, 132);
            this.groupBox_orientation.TabIndex = 17;
            this.groupBox_orientation.TabStop = false;
            this.groupBox_orientation.Text = TextResources.GetText(595, "Ausrichtung");
            // 
            // radioButton_landscape
            // 
            this.radioButton_landscape.Location = new Point(99, 106);
            this.radioButton_landscape.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton_landscape.Name = "radioButton_landscape";
            this.radioButton_landscape.Size = new Size(75, 20);
            this.radioButton_landscape.TabIndex = 11;
            this.radioButton_landscape.Text = TextResources.GetText(596, "Quer");
            // 
            // radioButton_portrait
            // 
            this.radioButton_portrait.Checked = true;
            this.radioButton_portrait.Location = new Point(11, 106);
            this.radioButton_portrait.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton_portrait.Name = "radioButton_portrait";
            this.radioButton_portrait.Size = new Size(75, 20);
            this.radioButton_portrait.TabIndex = 10;
            this.radioButton_portrait.TabStop = true;
            this.radioButton_portrait.Text = TextResources.GetText(597, "Hoch");
            // 
            // pictureBox_landscape
            // 
            this.pictureBox_landscape.Location = new Point(89, 39);
            this.pictureBox_landscape.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox_landscape.Name = "pictureBox_landscape";
            this.pictureBox_landscape.Size = new Size(48, 48);
            this.pictureBox_landscape.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_landscape.TabIndex = 9;
            this.pictureBox_landscape.TabStop = false;
            // 
            // pictureBox_portrait
            // 
            this.pictureBox_portrait.Location = new Point(19, 30);
            this.pictureBox_portrait.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox_portrait.Name = "pictureBox_portrait";
            this.pictureBox_portrait.Size = new Size(48, 48);
            this.pictureBox_portrait.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_portrait.TabIndex = 8;
            this.pictureBox_portrait.TabStop = false;
            // 
            // groupBox_color
            // 
            this.groupBox_color.Controls.Add(radioButton_printColor);
            this.groupBox_color.Controls.Add(radioButton_printSW);
            this.groupBox_color.Controls.Add(pictureBox_printColor);
            this.groupBox_color.Controls.Add(pictureBox_printSW);
            this.groupBox_color.Location = new Point(188, 3);
            this.groupBox_color.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox_color.Name = "groupBox_color";
            this.groupBox_color.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox_color.Size = new Size(184, 133);
            this.groupBox_color.TabIndex = 16;
            this.groupBox_color.TabStop = false;
            this.groupBox_color.Text = TextResources.GetText(592, "Farbe");
            // 
            // radioButton_printColor
            // 
            this.radioButton_printColor.Checked = true;
            this.radioButton_printColor.Location = new Point(32, 106);
            this.radioButton_printColor.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton_printColor.Name = "radioButton_printColor";
            this.radioButton_printColor.Size = new Size(75, 20);
            this.radioButton_printColor.TabIndex = 17;
            this.radioButton_printColor.TabStop = true;
            this.radioButton_printColor.Text = TextResources.GetText(593, "Farbig");
            // 
            // radioButton_printSW
            // 
            this.radioButton_printSW.Location = new Point(115, 106);
            this.radioButton_printSW.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton_printSW.Name = "radioButton_printSW";
            this.radioButton_printSW.Size = new Size(61, 20);
            this.radioButton_printSW.TabIndex = 16;
            this.radioButton_printSW.Text = TextResources.GetText(594, "S/W");
            // 
            // pictureBox_printColor
            // 
            this.pictureBox_printColor.Location = new Point(32, 30);
            this.pictureBox_printColor.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox_printColor.Name = "pictureBox_printColor";
            this.pictureBox_printColor.Size = new Size(50, 50);
            this.pictureBox_printColor.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_printColor.TabIndex = 15;
            this.pictureBox_printColor.TabStop = false;
            // 
            // pictureBox_printSW
            // 
            this.pictureBox_printSW.Location = new Point(117, 30);
            this.pictureBox_printSW.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox_printSW.Name = "pictureBox_printSW";
            this.pictureBox_printSW.Size = new Size(50, 50);
            this.pictureBox_printSW.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_printSW.TabIndex = 14;
            this.pictureBox_printSW.TabStop = false;
            // 
            // PrinterSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(dropDownPanel_sideBorders);
            this.Controls.Add(dropDownPanel_orientation);
            this.Controls.Add(groupBox_borderPrinter);
            this.MinimumSize = new Size(365, 0);
            this.Name = "PrinterSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new Size(365, 415);
            this.Load += new EventHandler(this.PrinterSettings_Load);
            this.groupBox_borderPrinter.ResumeLayout(false);
            this.groupBox_borderPrinter.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.dropDownPanel_sideBorders.ResumeLayout(false);
            this.dropDownPanel_sideBorders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders)).EndInit();
            this.dropDownPanel_orientation.ResumeLayout(false);
            this.groupBox_orientation.ResumeLayout(false);
            this.groupBox_orientation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait)).EndInit();
            this.groupBox_color.ResumeLayout(false);
            this.groupBox_color.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox comboBox_selectedPrinter;
        private Label label_printer;
        private System.Windows.Forms.GroupBox groupBox_color;
        private System.Windows.Forms.RadioButton radioButton_printColor;
        private System.Windows.Forms.RadioButton radioButton_printSW;
        private System.Windows.Forms.PictureBox pictureBox_printColor;
        private System.Windows.Forms.PictureBox pictureBox_printSW;
        private System.Windows.Forms.GroupBox groupBox_orientation;
        private System.Windows.Forms.RadioButton radioButton_landscape;
        private System.Windows.Forms.RadioButton radioButton_portrait;
        private System.Windows.Forms.PictureBox pictureBox_landscape;
        private System.Windows.Forms.PictureBox pictureBox_portrait;
        private Label label_header;
        private System.Windows.Forms.TextBox textBox_header_left;
        private System.Windows.Forms.TextBox textBox_header_middle;
        private System.Windows.Forms.TextBox textBox_header_right;
        private Label label_footer;
        private System.Windows.Forms.TextBox textBox_footer_left;
        private System.Windows.Forms.TextBox textBox_footer_middle;
        private System.Windows.Forms.TextBox textBox_footer_right;
        private Button button_showKeyWords;
        private System.Windows.Forms.CheckBox checkBox_exportAutostart;
        private System.Windows.Forms.CheckBox checkBox_PDFEmbedFonts;
        private Label label_border_top;
        private Label label_border_right;
        private Label label_border_left;
        private System.Windows.Forms.TextBox textBox_border_bottom;
        private System.Windows.Forms.TextBox textBox_border_top;
        private System.Windows.Forms.TextBox textBox_border_right;
        private System.Windows.Forms.TextBox textBox_border_left;
        private System.Windows.Forms.PictureBox pictureBox_sideBorders;
        private Label label_border_bottom;
        /// <summary>
        /// Public so code outside this class can control the panels' expand and collapse behaviour.
        /// </summary>
        public DropDownPanel dropDownPanel_sideBorders;
        public DropDownPanel dropDownPanel_orientation;
        private Button button_resetDefaults;
        private System.Windows.Forms.CheckBox checkBox_printWeekDaysTogether;
        /// <summary>
        /// Empty labels used only as StickTo anchors that position the two drop-down panels inside
        /// the table.
        /// </summary>
        private Label label_stickTo_orientation;
        private Label label_stickTo_sideBorders;
        #endregion
    }
}
