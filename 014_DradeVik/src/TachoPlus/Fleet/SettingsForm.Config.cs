using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Windows.Forms;
using System.Management;
using DradeVik.Tplus.Credentials;
using TachoPlus.DbConfigLib.Controls;
using TachoPlus.Licensing;
using TachoPlus.SharedControls;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// Testplaner-Settings.
	/// </summary>
	public partial class SettingsForm : Form
	{

		#region public methods
		/// <summary>
		/// (re-)loads the configuration XML file into the dialog.
		/// </summary>
		/// <param name="xmlDoc">
		/// XmlDocument object containing a valid confiuguration XML.
		/// </param>
		public void LoadConfig(XmlDocument xmlDoc)
		{
			// This replaces the document reference. Later edits through the caller's XmlDocument
			// are seen here.
			_settingsXml = xmlDoc;
		}



		/// <summary>
		/// (re-)loads the configuration XML file into the dialog.
		/// </summary>
		/// <param name="xmlStream">
		/// Stream containing a valid confiuguration XML.
		/// </param>
		public void LoadConfig(System.IO.Stream xmlStream)
		{
			// This loads into the existing _settingsXml instance, so its previous content is
			// replaced. It needs a non-null document already assigned.
			_settingsXml.Load(xmlStream);
		}
		#endregion

		#region private methods

		/// <summary>
		/// Helper-function to appen loop-generated code
		/// </summary>
		/// <param name="id">Item's ID</param>
		/// <param name="val">Item's Text</param>
		/// <returns>The Item</returns>
		private XmlElement AppendItemElem(string id, string val)
		{
			// The element belongs to _settingsXmlTmp, so it can only be appended inside the
			// document built by SaveConfig.
			XmlElement element = _settingsXmlTmp.CreateElement("item");
			XmlAttribute attr = _settingsXmlTmp.CreateAttribute("id");
			attr.Value = id;
			element.Attributes.Append(attr);
			element.InnerText = val;

			return element;
		}

		/// <summary>
		/// Gathers user-made Testplaner-settings from the current dialog
		/// and passes them to the Settings class.
		/// </summary>
		/// <param name="toXML">
		/// If true the settings are also stored permanently.
		/// </param>
		public void SaveConfig(bool toXML)
		{
			// A fresh document is built on every call, so controls removed from the dialog leave
			// no stale items behind in the result.
			_settingsXmlTmp = new System.Xml.XmlDocument();
			_settingsXmlTmp.LoadXml("<?xml version='1.0'?><config></config>");

			// Each top-level pane becomes one <section> under <config>, in tree order.
			foreach (PaneNode node in PropertyTree.PaneNodes)
			{
				GatherSubsections(node, _settingsXmlTmp.DocumentElement);
			}

			// The in-memory settings take the new document even when nothing is stored, which is
			// what makes a save-once choice take effect for this session only.
			Settings.SetXmlSource(_settingsXmlTmp);

			if (toXML)
			{
				SettingsStore.Store(_settingsXmlTmp.InnerXml);
			}

		}

		public void DeleteViewTitles()
		{
			// Clearing the boxes fires their TextChanged handlers, which also reset the overview
			// pane captions to "1: " through "6: ".
			textBox_title_view1.Text = "";
			textBox_title_view2.Text = "";
			textBox_title_view3.Text = "";
			textBox_title_view4.Text = "";
			textBox_title_view5.Text = "";
			textBox_title_view6.Text = "";

            // Only the stored parameters get the default titles. The text boxes stay empty until
            // the settings are loaded again.
            Settings.ReplaceParam("title_view1", TextResources.GetText(2411, "Detailgrafik Fahrer"));
            Settings.ReplaceParam("title_view2", TextResources.GetText(1553, "Wochenübersicht Fahrer"));
            Settings.ReplaceParam("title_view3", TextResources.GetText(1940, "Reserve"));
            Settings.ReplaceParam("title_view4", TextResources.GetText(611, "Korrekturprotokoll"));

            Settings.ReplaceParam("title_view5", TextResources.GetText(2412, "Detailgrafik Fahrzeug"));
            Settings.ReplaceParam("title_view6", TextResources.GetText(2413, "Wochenübersicht Fahrzeug"));

            //datei speichern

            SettingsStore.Store(Settings.GetXmlSource().InnerXml);
		}

		/// <summary>
		/// Checks the controlstates (enabled/disabled, checked...)
		/// </summary>
		/// <remarks>
		/// This function is just called once at dialog creation
		/// </remarks>
		private void checkControlStates()
		{
			// The handlers are called directly with null arguments. They read only the controls,
			// so the enabled states match the loaded values without any user click.
			radioButton_useFax_CheckedChanged(this, null);
			
			checkBox_dailyGraphic_view1_CheckedChanged(this, null);
			checkBox_dailyGraphic_view2_CheckedChanged(this, null);
			checkBox_dailyGraphic_view3_CheckedChanged(this, null);
			checkBox_dailyGraphic_view4_CheckedChanged(this, null);
            checkBox_dailyGraphic_view5_CheckedChanged(this, null);
            checkBox_dailyGraphic_view6_CheckedChanged(this, null);
		}

		/// <summary>
		/// Recursively gathers a pane and its sub-panes into section elements.
		/// </summary>
		/// <param name="node">
		/// Pane to be investigated.
		/// </param>
		/// <param name="elemTmp">
		/// XML-element the section is appended to.
		/// </param>
		private void GatherSubsections(PaneNode node, XmlElement elemTmp)
		{
			// The section id is the pane control's Name, so renaming a pane in the designer
			// changes the key under which its items are stored.
			XmlElement subsectionElem = _settingsXmlTmp.CreateElement("section");
			XmlAttribute subsectionAttr = _settingsXmlTmp.CreateAttribute("id");
			subsectionAttr.Value = node.PropertyPane.Name;

			// Prepend keeps id as the first attribute of the section element.
			subsectionElem.Attributes.Prepend(subsectionAttr);

			// Sub-panes are gathered before this pane's own items, so nested <section> elements
			// come before the <item> elements inside a section.
			foreach (PaneNode n in node.PaneNodes)
			{
				GatherSubsections(n, subsectionElem);
			}

			GatherItems(node.PropertyPane, subsectionElem);

			elemTmp.AppendChild(subsectionElem);
		}

		/// <summary>
		/// Gathers all child-controls to read the wanted information out.
		/// </summary>
		/// <param name="pane">
		/// Actual parent.
		/// </param>
		/// <param name="elemTmp">
		/// XML-element containing the item ID.
		/// </param>
		private void GatherItems(PropertyPane pane, XmlElement elemTmp)
		{
			// Controls on pane_externals are never written to the configuration, although the pane
			// still gets an empty section.
			if (pane.Name != "pane_externals")
			{
				foreach (Control ctrl in pane.Controls)
				{
					GatherItems(ctrl, elemTmp);
				}
			}
		}

		/// <summary>
		/// Gathers all child-controls to read the wanted information out.
		/// Overload for controls in panels.
		/// </summary>
		/// <param name="ctrl">
		/// Actual parent-control.
		/// </param>
		/// <param name="elemTmp">
		/// XML-element containing the item ID.
		/// </param>
		private void GatherItems(Control ctrl, XmlElement elemTmp)
		{
			// Children are visited before the control itself, so items appear in depth-first
			// order. Containers such as panels match no type in GatherItem and add nothing of
			// their own.
			foreach (Control ctl in ctrl.Controls)
			{
				GatherItems(ctl, elemTmp);
			}

			GatherItem(elemTmp, ctrl);
		}

		/// <summary>
		/// Gathers information out of specific controls
		/// </summary>
		/// <param name="element">
		/// XML-element containing the item ID.
		/// </param>
		/// <param name="control">
		/// Control to be asked for it's information.
		/// </param>
		private void GatherItem(XmlElement element, Control control)
		{
			XmlElement ctrl = null;

			// Types are compared exactly, so a control derived from CheckBox, TextBox and so on is
			// not saved. The item id is the control name with its type prefix cut off by a fixed
			// length.
			if (control.GetType() == typeof (CheckBox))
			{
                // "checkButton_" is 12 characters and "checkBox_" is 9, so
                // checkBox_dailySums_view1 is stored as "dailySums_view1". A name shorter than its
                // prefix throws.
                if (control.Name.StartsWith("checkButton"))
                {
                    ctrl = AppendItemElem(control.Name.Substring(12), ((CheckBox)control).Checked.ToString());
                }
                else
                {
                    // Booleans are stored as "True" or "False", the result of bool.ToString().
                    ctrl = AppendItemElem(control.Name.Substring(9), ((CheckBox)control).Checked.ToString());
                }
				
				element.AppendChild(ctrl);
			}

			if (control.GetType() == typeof (TextBox))
			{
				// passwords should not be saved in clear text
				if (control.Name.EndsWith("password"))
				{
					// The 8-character prefix is "textBox_". Any text box whose name ends in
					// "password" is stored through _crypter rather than as typed.
					ctrl = AppendItemElem(control.Name.Substring(8), _crypter.encryptString(control.Text));
				}
				else
				{
					ctrl = AppendItemElem(control.Name.Substring(8), ((TextBox) control).Text);
				}
				element.AppendChild(ctrl);
			}

			if (control.GetType() == typeof (RadioButton))
			{
				// 12 characters cover "radioButton_", so radioButton_useFax becomes "useFax".
				ctrl = AppendItemElem(control.Name.Substring(12), ((RadioButton) control).Checked.ToString());
				element.AppendChild(ctrl);
			}

			if (control.GetType() == typeof (ComboBox))
			{
				// Only the first three characters of the language text are kept. The selected text
				// must therefore be at least three characters long, or Substring throws.
				if (control.Name == "comboBox_lang")
				{
					ctrl = AppendItemElem(control.Name.Substring(9),
						((ComboBox) control).Text.Substring(0, 3));
				}
				else
				{
					ctrl = AppendItemElem(control.Name.Substring(9),
						((ComboBox) control).Text);
				}
				element.AppendChild(ctrl);

				// The selected index is stored next to the text as "<id>_idx". It is -1 when
				// nothing is selected.
				ctrl = AppendItemElem(control.Name.Substring(9) + "_idx", ((ComboBox) control).SelectedIndex.ToString());
				element.AppendChild(ctrl);
			}

			// Only list views whose names end in "recipients" are saved. Other list views are
			// ignored.
			if (
				(
				control.GetType() == typeof (ListView) && 
				control.Name.EndsWith("recipients")
				)
				)
			{
				String val = "";
				int defaultIdx = 0;

				foreach (ListViewItem item in ((ListView) control).Items)
				{
					// Entries are joined with ";". For example, items "a (x)" and "b" give "a ;b".
					// The space before the parenthesis is kept.
					if (val.Length > 0)
					{
						val += ";";
					}
					// A "(" at index 0 or 1 does not count, so short texts such as "(x)" are kept
					// whole.
					if(item.Text.IndexOf("(")>1)
					{
						val += item.Text.Substring(0, item.Text.IndexOf("(") );
					}
					else
					{
						val += item.Text;
					}
					
					// An item tagged "default" produces an extra "<id>_defIdx" element holding its
					// list position. Every tagged item adds one.
					if((item.Tag != null) && (item.Tag.Equals("default")))
					{
						defaultIdx = item.Index;
						element.AppendChild(AppendItemElem(control.Name.Substring(9) + "_defIdx", defaultIdx.ToString()));
					}
				}

				// With an empty list an item with empty text is still written.
				if (val.Length >= 2)
				{
					val = val.Substring(0, val.Length );
				}

				ctrl = AppendItemElem(control.Name.Substring(9), val);
				element.AppendChild(ctrl);
			}
		}

		/// <summary>
		/// Initializes and fills up all combo boxes with items.
		/// </summary>
		private void InitComboBoxes()
		{
			// Every view gets the same 16 entries. Indexes 0 to 10 are day counts, 11 to 14 are 2
			// to 5 weeks, and 15 is one month, so a stored _idx maps to these positions.
			comboBox_dayCount_view1.Items.Clear();
			comboBox_dayCount_view1.Items.AddRange(new Object[]{"0","1","2","3","4","5","6","7","8","9","10",
																  "2" + TextResources.GetText(1134, "Wochen"),
																  "3" + TextResources.GetText(1134, "Wochen"),
																  "4" + TextResources.GetText(1134, "Wochen"),
																  "5" + TextResources.GetText(1134, "Wochen"),
																  "1" + TextResources.GetText(1135, "Monat")});
			comboBox_dayCount_view1.SelectedIndex = 0;

			comboBox_dayCount_view2.Items.Clear();
			comboBox_dayCount_view2.Items.AddRange(new Object[]{"0","1","2","3","4","5","6","7","8","9","10",
																  "2" + TextResources.GetText(1134, "Wochen"),
																  "3" + TextResources.GetText(1134, "Wochen"),
																  "4" + TextResources.GetText(1134, "Wochen"),
																  "5" + TextResources.GetText(1134, "Wochen"),
																  "1" + TextResources.GetText(1135, "Monat")});
			comboBox_dayCount_view2.SelectedIndex = 0;

			comboBox_dayCount_view3.Items.Clear();
			comboBox_dayCount_view3.Items.AddRange(new Object[]{"0","1","2","3","4","5","6","7","8","9","10",
																  "2" + TextResources.GetText(1134, "Wochen"),
																  "3" + TextResources.GetText(1134, "Wochen"),
																  "4" + TextResources.GetText(1134, "Wochen"),
																  "5" + TextResources.GetText(1134, "Wochen"),
																  "1" + TextResources.GetText(1135, "Monat")});
			comboBox_dayCount_view3.SelectedIndex = 0;

			comboBox_dayCount_view4.Items.Clear();
			comboBox_dayCount_view4.Items.AddRange(new Object[]{"0","1","2","3","4","5","6","7","8","9","10",
																  "2" + TextResources.GetText(1134, "Wochen"),
																  "3" + TextResources.GetText(1134, "Wochen"),
																  "4" + TextResources.GetText(1134, "Wochen"),
																  "5" + TextResources.GetText(1134, "Wochen"),
																  "1" + TextResources.GetText(1135, "Monat")});
			comboBox_dayCount_view4.SelectedIndex = 0;

            comboBox_dayCount_view5.Items.Clear();
            comboBox_dayCount_view5.Items.AddRange(new Object[]{"0","1","2","3","4","5","6","7","8","9","10",
																  "2" + TextResources.GetText(1134, "Wochen"),
																  "3" + TextResources.GetText(1134, "Wochen"),
																  "4" + TextResources.GetText(1134, "Wochen"),
																  "5" + TextResources.GetText(1134, "Wochen"),
																  "1" + TextResources.GetText(1135, "Monat")});
            comboBox_dayCount_view5.SelectedIndex = 0;


            comboBox_dayCount_view6.Items.Clear();
            comboBox_dayCount_view6.Items.AddRange(new Object[]{"0","1","2","3","4","5","6","7","8","9","10",
																  "2" + TextResources.GetText(1134, "Wochen"),
																  "3" + TextResources.GetText(1134, "Wochen"),
																  "4" + TextResources.GetText(1134, "Wochen"),
                                                                  "5" + TextResources.GetText(1134, "Wochen"),
                                                                  "1" + TextResources.GetText(1135, "Monat")});
            comboBox_dayCount_view6.SelectedIndex = 0;

			// The language codes in the order of TextResources.LANGS, whose index LoadSettings
			// selects (the list's filling was lost with the designer part). No language is
			// preselected. It is left to LoadSettings.
			comboBox_lang.Items.Clear();
			comboBox_lang.Items.AddRange(TextResources.LANGS);
			comboBox_lang.SelectedIndex = -1;

			// The law and default-view lists (lost with the designer part that filled them): the
			// laws in the order of their numbers, as the newer settings store the law index, and the
			// newer settings' three start views (daily chart, weekly overview, driver overview).
			comboBox_CurrentLaw.Items.Clear();
			comboBox_CurrentLaw.Items.AddRange(Enum.GetNames(typeof(GaltaFen.DataContract.Infringements.Laws)));
			comboBox_CurrentLaw.SelectedIndex = 0;

			comboBox_DefaultViewMode.Items.Clear();
			comboBox_DefaultViewMode.Items.Add(TextResources.GetText(730, "Tagesgrafik"));
			comboBox_DefaultViewMode.Items.Add(TextResources.GetText(295, "Wochenübersicht"));
			comboBox_DefaultViewMode.Items.Add(TextResources.GetText(2409, "Fahrerübersicht"));
			comboBox_DefaultViewMode.SelectedIndex = 0;

            // Selecting index 0 throws if the country list is empty, and that case is ignored.
            try                                         // nur fuer den Fall...
            {
                comboBox_Country.SelectedIndex = 0;
            }
            catch
            {
            }
		}

		/// <summary>
		/// Creates a list of all installed printers available at the system
		/// and saves it in the _sysPrinters-variable.
		/// </summary>
		private void InitPrinterLists()
		{
            // The WMI query runs once per dialog instance. Later calls keep the first printer
            // list.
            if (_printersSet)
                return;

			_sysPrinters.Clear();

			// spit out all printers installed in the system to filter and save in _sysPrinters
				ManagementScope query2 = new ManagementScope(@"\root\cimv2");
				ManagementObjectSearcher inf2 = new ManagementObjectSearcher("SELECT * " + "FROM Win32_Printer");
				query2.Connect();

				foreach (ManagementObject queryObj2 in inf2.Get())
				{
					// Only the Name property of each Win32_Printer instance is collected.
					_sysPrinters.Add(queryObj2["Name"].ToString());
				}
            _printersSet = true;
        }

		/// <summary>
		/// Initializes and fills up printer combo boxes.
		/// </summary>
		private void LoadPrinters()
		{
			// Only the saved printer is placed in each list, not every installed one. An empty
			// saved value means "none".
			String cmp = Settings.GetParam("selectedPrinter", "");

			if (!"".Equals(cmp))
			{
				comboBox_selectedPrinter.Items.Add(cmp);
				comboBox_selectedPrinter.SelectedIndex = 0;				
			}
			else
			{
				// Only the main printer falls back to the first installed printer. The per-view
				// lists stay empty when nothing is saved.
				if (PrinterSettings.InstalledPrinters.Count>0)
				{
					comboBox_selectedPrinter.Items.Add(PrinterSettings.InstalledPrinters[0]);
					comboBox_selectedPrinter.SelectedIndex = 0;
				}				
			}

			cmp = Settings.GetParam("selectedPrinter_view1", "");
			if (!"".Equals(cmp))
			{
				comboBox_selectedPrinter_view1.Items.Add(cmp);
				comboBox_selectedPrinter_view1.SelectedIndex = 0;				
			}

			cmp = Settings.GetParam("selectedPrinter_view2", "");
			if (!"".Equals(cmp))
			{
				comboBox_selectedPrinter_view2.Items.Add(cmp);
				comboBox_selectedPrinter_view2.SelectedIndex = 0;				
			}

			cmp = Settings.GetParam("selectedPrinter_view3", "");
			if (!"".Equals(cmp))
			{
				comboBox_selectedPrinter_view3.Items.Add(cmp);
				comboBox_selectedPrinter_view3.SelectedIndex = 0;				
			}

			cmp = Settings.GetParam("selectedPrinter_view4", "");
			if (!"".Equals(cmp))
			{
				comboBox_selectedPrinter_view4.Items.Add(cmp);
				comboBox_selectedPrinter_view4.SelectedIndex = 0;				
			}

            cmp = Settings.GetParam("selectedPrinter_view5", "");
            if (!"".Equals(cmp))
            {
                comboBox_selectedPrinter_view5.Items.Add(cmp);
                comboBox_selectedPrinter_view5.SelectedIndex = 0;
            }

            cmp = Settings.GetParam("selectedPrinter_view6", "");
            if (!"".Equals(cmp))
            {
                comboBox_selectedPrinter_view6.Items.Add(cmp);
                comboBox_selectedPrinter_view6.SelectedIndex = 0;
            }

		}
		#endregion
		#region Auto created events
		private void SettingsForm_Load(object sender, EventArgs e)
		{
			_keys = new PrinterKeywordList(this, DradeVik.Tplus.Entities.PrinterKeywords.GetDescriptions());
			// The wait window is shown and DoEvents lets it paint before the slow loading below
			// blocks the UI thread.
			WaitWindow ww = new WaitWindow();
			ww.StartPosition = FormStartPosition.CenterScreen;
			ww.Show();
			ww.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			Application.DoEvents();

            LoadPrinters();

			// The combo boxes are filled before LoadSettings, so stored indexes can be applied to
			// existing items.
			InitComboBoxes();
			LoadSettings();

			// make the "colored-blocks-with-numbering-overview-pane"-section invisible 
			pane_driverOverview1.Visible = false;
			// This runs after LoadSettings so the enabled states follow the loaded check values.
			checkControlStates();
			// The delete buttons start disabled. Either the DbAdmin role or the expert licence with
			// deleting (LicenceFlags.IsExpertWithDelete) turns all three on, and neither check turns them back
			// off.
			button_delDriver.Enabled = false;
			button_delVehicles.Enabled = false;
			button_delRef.Enabled = false;
			if (Credential.Check(Role.DbAdmin))
			{
				button_delDriver.Enabled = true;
				button_delVehicles.Enabled = true;
				button_delRef.Enabled = true;
			}
            if (LicenceFlags.IsExpertWithDelete)
			{
				button_delDriver.Enabled = true;
				button_delVehicles.Enabled = true;
				button_delRef.Enabled = true;
			}
			// The property editor needs both the admin role and an enterprise licence.
			button_PropEdit.Visible = Credential.Check(Role.DbAdmin) && LicenceFlags.IsEnterprise;
            ww.Dispose();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region button events
		private void button_abort_Click(object sender, EventArgs e)
		{
			// changes will not be written to the XML only Cancel is clicked
            Hide();
            try
            {
                // Owner can be null when the form is shown without one. The exception is swallowed
                // so the cancel result is still set.
                Owner.Invalidate();
            }
            catch
            {
            }
			// The dialog is hidden rather than closed, so it keeps its control state for the next
			// display.
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

        #region radioButton events

        private void radioButton_useFax_CheckedChanged(object sender, EventArgs e)
		{
			// Fax and mail are alternatives, and the SMTP pane is only editable when fax is not
			// chosen.
			if (radioButton_useFax.Checked==true)
			{
				pane_smtp.Enabled = false;
			}
			else
			{
				pane_smtp.Enabled = true;
			}
		}

		private void radioButton_useMail_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, 
                            TextResources.GetText(1527, "Bitte versichern Sie Sich, alle nötigen Angaben\nim Register <Benutzer/SMTP> gemacht zu haben.\nTragen Sie diese sonst bitte jetzt nach.\nOhne die benötigten Angaben wird Ihr Standard-Mailprogramm geöffnet."),
                            TextResources.GetText(678, "Senden per Mail"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
			// This jumps to the second child of the first tree node. The order of the panes in the
			// tree must keep that node as the user/SMTP pane the message refers to.
			PropertyTree.SelectedPaneNode = PropertyTree.PaneNodes[0].PaneNodes[1];
		}
		#endregion

        private void PropertyTree_PaneActivated(PropertyTree sender, PaneSelectionEventArgs psea)
        {
            // The first activation is skipped, so opening the dialog does none of the
            // pane-specific work below.
            if (!_started)
            {
                _started = true;
                return;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_printer")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_sideBorders.AutoCollapseDelay = -1;
                dropDownPanel_orientation.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_print_view1")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation_view1.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders_view1.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_orientation_view1.AutoCollapseDelay = -1;
                dropDownPanel_sideBorders_view1.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_print_view2")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation_view2.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders_view2.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_orientation_view2.AutoCollapseDelay = -1;
                dropDownPanel_sideBorders_view2.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_print_view3")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation_view3.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders_view3.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_orientation_view3.AutoCollapseDelay = -1;
                dropDownPanel_sideBorders_view3.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_print_view4")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation_view4.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders_view4.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_orientation_view4.AutoCollapseDelay = -1;
                dropDownPanel_sideBorders_view4.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_print_view5")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation_view5.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders_view5.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_orientation_view5.AutoCollapseDelay = -1;
                dropDownPanel_sideBorders_view5.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_print_view6")
            {
                // workaround the dropdowns are autocollapsed. (radio buttons does not draw correctly)
                dropDownPanel_orientation_view6.AutoCollapseDelay = 1;
                dropDownPanel_sideBorders_view6.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_orientation_view6.AutoCollapseDelay = -1;
                dropDownPanel_sideBorders_view6.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_layout_view1")
            {
                // workaround the dropdowns are autocollapsed. (radio butons does not draw correctly)
                dropDownPanel_dailyGrapicSettings_view1.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_dailyGrapicSettings_view1.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_layout_view2")
            {
                // workaround the dropdowns are autocollapsed. (radio butons does not draw correctly)
                dropDownPanel_dailyGrapicSettings_view2.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_dailyGrapicSettings_view2.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_layout_view3")
            {
                // workaround the dropdowns are autocollapsed. (radio butons does not draw correctly)
                dropDownPanel_dailyGrapicSettings_view3.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_dailyGrapicSettings_view3.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_layout_view4")
            {
                // workaround the dropdowns are autocollapsed. (radio butons does not draw correctly)
                dropDownPanel_dailyGrapicSettings_view4.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_dailyGrapicSettings_view4.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_layout_view5")
            {
                // workaround the dropdowns are autocollapsed. (radio butons does not draw correctly)
                dropDownPanel_dailyGrapicSettings_view5.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_dailyGrapicSettings_view5.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_layout_view6")
            {
                // workaround the dropdowns are autocollapsed. (radio butons does not draw correctly)
                dropDownPanel_dailyGrapicSettings_view6.AutoCollapseDelay = 1;
                Application.DoEvents();
                dropDownPanel_dailyGrapicSettings_view6.AutoCollapseDelay = -1;
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_about")
            {
                ShowInfo();
            }
            if (psea.NewPaneNode.PropertyPane.Name == "pane_Licenses")
            {
                ShowLicenses();
            }

            // pane_externals is not saved, so the save buttons are hidden and cancel reads as
            // close.
            if (psea.NewPaneNode.PropertyPane.Name == "pane_externals")
            {
                button_save_once.Visible = false;
                button_save_settings.Visible = false;
                button_abort.Text = TextResources.GetText(525, "Schliessen");
            }
            else
            {
                button_save_once.Visible = true;
                button_save_settings.Visible = true;
                button_abort.Text = TextResources.GetText(176, "Abbrechen");
            }

            if (psea.NewPaneNode.PropertyPane.Name == "pane_DB")
            {
                // The database control is created once and added to the pane only once, however
                // often the pane is activated.
                if (_dbCfgCtrl == null)
                    _dbCfgCtrl = new DbConfigControl();
                // Saving the settings also triggers the database control's own save.
                button_save_settings.Click += delegate { _dbCfgCtrl.SaveConfig(); };
                if (!pane_DB.Controls.Contains(_dbCfgCtrl))
                    pane_DB.Controls.Add(_dbCfgCtrl);
                pane_DB.Refresh();
            }
        }

        #region textBox events
         private void textBox_title_view1_TextChanged(object sender, EventArgs e)
        {
            // The caption prefix is the view number, so pane_driverOverview1 shows "1: " followed
            // by the title.
            pane_driverOverview1.Text = "1: " + this.textBox_title_view1.Text;
        }

        private void textBox_title_view2_TextChanged(object sender, EventArgs e)
        {
            pane_driverOverview2.Text = "2: " + this.textBox_title_view2.Text;
        }

        private void textBox_title_view3_TextChanged(object sender, EventArgs e)
        {
            pane_driverOverview3.Text = "3: " + this.textBox_title_view3.Text;
        }

        private void textBox_title_view4_TextChanged(object sender, EventArgs e)
        {
            pane_driverOverview4.Text = "4: " + this.textBox_title_view4.Text;
        }

        private void textBox_title_view5_TextChanged(object sender, EventArgs e)
        {
            pane_driverOverview5.Text = "5: " + this.textBox_title_view5.Text;
        }

        private void textBox_title_view6_TextChanged(object sender, EventArgs e)
        {
            pane_driverOverview6.Text = "6: " + this.textBox_title_view6.Text;
        }

        #endregion

        #region dropdownpanel events

        private void checkBox_dailyGraphic_view1_CheckedChanged(object sender, EventArgs e)
		{
			// The daily-graphic settings are only editable while their view's daily graphic is
			// switched on.
			if (checkBox_dailyGraphic_view1.Checked==true)
			{
				dropDownPanel_dailyGrapicSettings_view1.Enabled = true;
			}
			else
			{
				dropDownPanel_dailyGrapicSettings_view1.Enabled = false;
			}
		}

		private void checkBox_dailyGraphic_view2_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox_dailyGraphic_view2.Checked==true)
			{
				dropDownPanel_dailyGrapicSettings_view2.Enabled = true;
			}
			else
			{
				dropDownPanel_dailyGrapicSettings_view2.Enabled = false;
			}
		}

		private void checkBox_dailyGraphic_view3_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox_dailyGraphic_view3.Checked==true)
			{
				dropDownPanel_dailyGrapicSettings_view3.Enabled = true;
			}
			else
			{
				dropDownPanel_dailyGrapicSettings_view3.Enabled = false;
			}		
		}

		private void checkBox_dailyGraphic_view4_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox_dailyGraphic_view4.Checked==true)
			{
				dropDownPanel_dailyGrapicSettings_view4.Enabled = true;
			}
			else
			{
				dropDownPanel_dailyGrapicSettings_view4.Enabled = false;
			}
		}

        private void checkBox_dailyGraphic_view5_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_dailyGraphic_view5.Checked == true)
            {
                dropDownPanel_dailyGrapicSettings_view5.Enabled = true;
            }
            else
            {
                dropDownPanel_dailyGrapicSettings_view5.Enabled = false;
            }		
        }

        private void checkBox_dailyGraphic_view6_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_dailyGraphic_view6.Checked == true)
            {
                dropDownPanel_dailyGrapicSettings_view6.Enabled = true;
            }
            else
            {
                dropDownPanel_dailyGrapicSettings_view6.Enabled = false;
            }		
        }

        #endregion

        private void checkBox_DrivePeriodSum_view1_CheckedChanged(object sender, EventArgs e)
        {
            // Drive-period sums and daily sums are exclusive only in this direction. Checking
            // daily sums does not clear this box.
            if (this.checkBox_DrivePeriodSum_view1.Checked)
            {
                this.checkBox_dailySums_view1.Checked = false;
            }
        }

        private void checkBox_DrivePeriodSum_view2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_DrivePeriodSum_view2.Checked)
            {
                this.checkBox_dailySums_view2.Checked = false;
            }
        }
    }
}
