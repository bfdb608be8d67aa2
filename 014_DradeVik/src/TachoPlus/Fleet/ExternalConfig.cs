/*
 * Maintains the list of external executables offered in the main menu or the extended menu, and
 * keeps it in externals.conf in the conf folder under FleetProperties.AppDataDir. The constructor
 * builds the controls, localizes them and creates the five list columns, then loads and cleans the
 * file, fills the ListView and writes the cleaned list back. After that the ListView is the
 * working state. Adding, editing and deleting change its rows, and UpdateConfigFile then writes
 * every row back and sets Externals.ExternalsNeedUpdate. Row types are matched against
 * TextResources texts, so writing and reading must use the same lookups. Edit mode is marked by
 * button_create.Tag being "edit".
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DradeVik.Resources;
using TachoPlus.Fleet.Tools.ExternalPrograms;
using TachoPlus.Properties;

namespace TachoPlus.Fleet
{
	public class ExternalConfig : UserControl
	{
		/// <summary>
		/// Holds a main-menu row that button_edit_Click took out of the list. button_abort_Click
		/// puts it back at the top. While it is set, the edit branch of button_create_Click skips
		/// removing the selected row. It is cleared after a commit or an abort.
		/// </summary>
		private ListViewItem _mainMenuItem;
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox_add;
		private ComboBox comboBox_type;
		private TextBox textBox_caption;
		private TextBox textBox_arguments;
		private Button button_browse;
		private TextBox textBox_path;
		private Button button_create;
		private Label label_type;
		private Label label_path;
		private Label label_caption;
		private Label label1;
		private Button button_abort;
		private OpenFileDialog openFileDialog;
		private CheckBox checkBox_dbParams;
		private PictureBox pic_help;
		private Button button_edit;
		private Button button_del;
		private ListView listView_externals;
		private Label label_collected;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Full path set by LoadExternalsFile. UpdateConfigFile writes to it, so the load must run
		/// before any save.
		/// </summary>
		private string configFile="";

		public ExternalConfig()
		{
			InitializeComponent();
			// Init must run before LoadExternalsFile, because UpdateConfigFile sets the widths of
			// Columns[0] to Columns[4], and those columns only exist after Init.
			Init();
			LoadExternalsFile();
		}


		private void Init()
		{
			this.groupBox_add.Text = TextResources.GetText(2468, "Externes Programm hinzufügen");

			this.button_create.Text = TextResources.GetText(1535, "Hinzufügen");
			this.button_create.Tag = "add";
			this.button_abort.Text = TextResources.GetText(176, "Abbrechen");
			this.button_abort.Visible = false; 

			// Item index 0 is the main menu and index 1 the extended menu. button_create_Click and
			// CheckEntries rely on this order.
			this.comboBox_type.Items.Add(TextResources.GetText(2489, "Hauptmenü"));
			this.comboBox_type.Items.Add(TextResources.GetText(1436, "Erweitertes Menü"));
			this.comboBox_type.SelectedIndex = 1;
			this.label_type.Text = TextResources.GetText(2471, "Erstellungsort");
			this.label_path.Text = TextResources.GetText(2472, "Pfad zur ausführbaren Datei");
			this.label_caption.Text = TextResources.GetText(2473, "Beschriftung in TachoPlus");
			this.label_collected.Text = TextResources.GetText(2490, "Bereits erfasste Programme");

			this.listView_externals.Columns.Add(TextResources.GetText(2474, "Beschriftung"));
			// A width of -2 sizes the column to fit its header text.
			this.listView_externals.Columns[0].Width = -2;
			this.listView_externals.Columns.Add(TextResources.GetText(467, "Ort"));
			this.listView_externals.Columns[1].Width = -2;
			this.listView_externals.Columns.Add(TextResources.GetText(1579, "Pfad"));
			this.listView_externals.Columns[2].Width = -2;
			this.listView_externals.Columns.Add(TextResources.GetText(2475, "Argumente"));
			this.listView_externals.Columns[3].Width = -2;
			this.listView_externals.Columns.Add(TextResources.GetText(2491, "DB-Parameter"));
			this.listView_externals.Columns[4].Width = -2;

			this.toolTip.ToolTipIcon = ToolTipIcon.Info;
			this.toolTip.ToolTipTitle = TextResources.GetText(2492, "Tachoplus Datenbank-Parameter");
			this.toolTip.SetToolTip(	this.pic_help,TextResources.GetText(2493, "Fügt dem Programm automatisch die Tachoplus-Datenbankparameter an.") + Environment.NewLine + "Syntax: *.exe -c=connectionString -l=language -u=userid");

			this.openFileDialog.Filter = TextResources.GetText(2494, "Ausführbare Dateien") + " (*.exe)|*.exe";
		}

		private void LoadExternalsFile()
		{
			// The path is built as AppDataDir + separator + "conf" + separator + "externals.conf".
			string available_locales_dir = FleetProperties.AppDataDir.FullName;

			available_locales_dir.TrimEnd(Path.DirectorySeparatorChar);
			available_locales_dir = available_locales_dir + Path.DirectorySeparatorChar + "conf";
			this.configFile = available_locales_dir + Path.DirectorySeparatorChar + "externals.conf";

			ArrayList externals = new ArrayList();
			string line = "";

			// If the file is missing, the list stays empty and nothing is written until the first
			// add.
			if(File.Exists(configFile))
			{
				StreamReader sr = new StreamReader(this.configFile);
				while((line = sr.ReadLine()) != null)
				{
					// Lines starting with '#' and empty lines are skipped. Lines holding only
					// whitespace still reach the parser.
					if(!line.StartsWith("#") && !"".Equals(line))
					{
						// ExternalProg splits the line at ';'. Whether the entry is usable is
						// decided later by its Valid flag.
						externals.Add(new Externals.ExternalProg(line,';'));
					}
				}
				sr.Close();
				externals = this.cleanExternalCollection(externals);
				foreach (Externals.ExternalProg prog in externals)
				{
					ListViewItem item = new ListViewItem();
					item.Text = prog.MenuCaption;
					// Any type other than MAIN_MENU is shown as the extended menu.
					if(prog.Type == Externals.MenuType.MAIN_MENU)
						item.SubItems.Add(TextResources.GetText(2489, "Hauptmenü"));
					else
						item.SubItems.Add(TextResources.GetText(1436, "Erweitertes Menü"));
					item.SubItems.Add(prog.ExecutablePath);
					item.SubItems.Add(prog.Arguments);
					if(prog.WithDBParameters)
						item.SubItems.Add(TextResources.GetText(2495, "ja"));
					else
						item.SubItems.Add(TextResources.GetText(2496, "nein"));
					this.listView_externals.Items.Add(item);
				}
				// Writing straight after loading normalizes the file: comments, blank lines,
				// removed entries and the old order are replaced by the current rows, with the
				// main-menu row first.
				this.UpdateConfigFile();
			}
		}

		/// <summary>
		/// Edits the list in place in three passes and returns the same list. Pass one keeps the
		/// first valid main-menu entry and drops later valid ones. Pass two drops an entry only
		/// when it equals the one directly before it. Pass three drops invalid entries. Example: [A
		/// main, B, A2 main, B, B] becomes [A, B, B, B] after pass one and [A, B] after pass two.
		/// </summary>
		private ArrayList cleanExternalCollection(ArrayList externals)
		{
			bool exists_main_menu = false;
			for(int i=0;i<externals.Count;i++)
			{
				// first clean multiple entries of main menu
				if(((Externals.ExternalProg)externals[i]).Type == Externals.MenuType.MAIN_MENU && ((Externals.ExternalProg)externals[i]).Valid)
				{
					if(!exists_main_menu)
						exists_main_menu = true;
					else if(((Externals.ExternalProg)externals[i]).Type == Externals.MenuType.MAIN_MENU)
					{
						if(exists_main_menu)
						{
							externals.Remove((Externals.ExternalProg)externals[i]);
							// Stepping back makes the element that shifted into index i get
							// checked too.
							i--;
						}
					}
				}
			}
			
			// then clean doubles
			for(int i=1;i<externals.Count;i++)
			{
				if(this.equalsExternal((Externals.ExternalProg)externals[i], (Externals.ExternalProg)externals[i-1]))
				{
					externals.Remove((Externals.ExternalProg)externals[i]);
					i--;
				}
			}

			for(int i=0;i<externals.Count;i++)
			{
				if(!((Externals.ExternalProg)externals[i]).Valid)
				{
					externals.Remove((Externals.ExternalProg)externals[i]);
					i--;
				}
			}
			
			return externals;
		}

		/// <summary>
		/// WithDBParameters is not compared. Two entries that differ only in that flag count as
		/// equal, and pass two drops the later one.
		/// </summary>
		private bool equalsExternal(Externals.ExternalProg prog1, Externals.ExternalProg prog2)
		{
			if(	prog1.ExecutablePath == prog2.ExecutablePath && prog1.MenuCaption == prog2.MenuCaption &&
				prog1.Type == prog2.Type && prog1.Arguments == prog2.Arguments)
				return true;
			else
				return false;
		}

		private void button_del_Click(object sender, EventArgs e)
		{
			try
			{
				// SelectedItems[0] throws ArgumentOutOfRangeException when nothing is selected,
				// and the first catch turns that into a hint. If the save fails, the row is
				// already gone from the list and the general catch shows the error.
				this.listView_externals.Items.Remove(this.listView_externals.SelectedItems[0]);
				this.UpdateConfigFile();
				Externals.ExternalsNeedUpdate = true;
			}
			catch(ArgumentOutOfRangeException)
			{
				MessageBox.Show(TextResources.GetText(2476, "Bitte wählen Sie erst einen Eintrag aus der Liste."), "TachoPlus");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "TachoPlus");
			}
		}

		/// <summary>
		/// Tag picks the mode. In both modes a row is built with the same column layout as
		/// LoadExternalsFile, added to the list and saved. The edit branch also switches the form
		/// back to add mode.
		/// </summary>
		private void button_create_Click(object sender, EventArgs e)
		{
			if(this.CheckEntries())
			{
				if((string)this.button_create.Tag == "add")
				{
					ListViewItem item = new ListViewItem();
					item.Text = this.textBox_caption.Text;
					if(this.comboBox_type.SelectedIndex == 0)
						item.SubItems.Add(TextResources.GetText(2489, "Hauptmenü"));
					else if(this.comboBox_type.SelectedIndex == 1)
						item.SubItems.Add(TextResources.GetText(1436, "Erweitertes Menü"));
					item.SubItems.Add(this.textBox_path.Text);
					item.SubItems.Add(this.textBox_arguments.Text);
					if(this.checkBox_dbParams.Checked)
						item.SubItems.Add(TextResources.GetText(2495, "ja"));
					else
						item.SubItems.Add(TextResources.GetText(2496, "nein"));
					this.listView_externals.Items.Add(item);
					this.UpdateConfigFile();
					this.textBox_path.Text = "";
					this.textBox_caption.Text = "";
					this.textBox_arguments.Text = "";
					this.comboBox_type.SelectedIndex = 1;
				}else if((string)this.button_create.Tag=="edit")
				{
					ListViewItem item = new ListViewItem();
					item.Text = this.textBox_caption.Text;
					if(this.comboBox_type.SelectedIndex == 0)
						item.SubItems.Add(TextResources.GetText(2489, "Hauptmenü"));
					else if(this.comboBox_type.SelectedIndex == 1)
						item.SubItems.Add(TextResources.GetText(1436, "Erweitertes Menü"));
					item.SubItems.Add(this.textBox_path.Text);
					item.SubItems.Add(this.textBox_arguments.Text);
					if(this.checkBox_dbParams.Checked)
						item.SubItems.Add(TextResources.GetText(2495, "ja"));
					else
						item.SubItems.Add(TextResources.GetText(2496, "nein"));
					// The list is disabled during an edit, so SelectedIndices[0] is still the row
					// being edited. A main-menu row was already removed when editing started and
					// must not be removed again.
					if(this._mainMenuItem == null)
						listView_externals.Items.Remove(this.listView_externals.Items[listView_externals.SelectedIndices[0]]);
					
					// The edited row is appended at the end. UpdateConfigFile then moves it to the
					// top if it is a main-menu row.
					this.listView_externals.Items.Add(item);
					this.UpdateConfigFile();
					
					this.label_collected.Enabled = true;
					this.listView_externals.Enabled = true;
					this.button_del.Enabled = true;
					this.button_edit.Enabled = true;
					this.button_abort.Visible = false;
					this.button_create.Text = TextResources.GetText(1535, "Hinzufügen");
					this.button_create.Tag = "add";

					this.textBox_path.Text = "";
					this.textBox_caption.Text = "";
					this.textBox_arguments.Text = "";
					this.checkBox_dbParams.Checked = false;
					this.comboBox_type.SelectedIndex = 1;
					_mainMenuItem = null;
				}
				// Set only when CheckEntries passed, for add and edit alike.
				Externals.ExternalsNeedUpdate = true;
			}
		}

		/// <summary>
		/// First moves main-menu rows to the top and makes them bold, then writes one line per row
		/// in the form type;path args;caption;dbflag. Example: an extended row "Tool" with path
		/// tool.exe, arguments -x and DB parameters on becomes "1;tool.exe -x;Tool;1". Without
		/// arguments it becomes "1;tool.exe;Tool;1".
		/// </summary>
		private void UpdateConfigFile()
		{
			string content = "";
			
			// to display the main-menu always on top of the list
			for(int i=0;i<this.listView_externals.Items.Count;i++)
			{
				if( this.listView_externals.Items[i].SubItems[1].Text == TextResources.GetText(2489, "Hauptmenü"))
				{
					ListViewItem hideItem = listView_externals.Items[i];
					hideItem.Font = new Font(hideItem.Font, FontStyle.Bold);
					// Moving the row at i to index 0 shifts the rows before it down by one, so the
					// next loop step lands on the next unchecked row.
					this.listView_externals.Items.RemoveAt(i);
					this.listView_externals.Items.Insert(0, hideItem);
				}
			}
			
			for(int i=0;i<this.listView_externals.Items.Count;i++)
			{
				if(this.listView_externals.Items[i].SubItems[1].Text == TextResources.GetText(2489, "Hauptmenü"))
				{
					content = content + "0;";
				}else if(this.listView_externals.Items[i].SubItems[1].Text == TextResources.GetText(1436, "Erweitertes Menü"))
				{
					content = content + "1;";
				}
				content = content + this.listView_externals.Items[i].SubItems[2].Text;
				
				// Path and arguments share one field and are separated by a space. When there are
				// no arguments, the EndsWith check below supplies the ';' after the path.
				if(this.listView_externals.Items[i].SubItems[3].Text!="")
				{
					content = content + " " + this.listView_externals.Items[i].SubItems[3].Text + ";";
				}
				
				if(!content.EndsWith(";"))
				{
					content = content + ";";
				}

				content = content + this.listView_externals.Items[i].Text + ";";
				if(this.listView_externals.Items[i].SubItems[4].Text == TextResources.GetText(2495, "ja"))
				{
					content = content + "1" + Environment.NewLine;
				}else
				{
					content = content + "0" + Environment.NewLine;
				}
			}
			// Strips the trailing line break, so the file ends without one. An empty list writes
			// an empty file.
			content = content.Trim(Environment.NewLine.ToCharArray());

			// Passing false overwrites the file instead of appending to it.
			StreamWriter sw = new StreamWriter(this.configFile, false);
			sw.Write(content);
			sw.Close();

			Externals externalCreator = new Externals();
            // The archive view (out of the build) rebuilt its externals button from its own flag here
            // (ArchiveView._externalsCreated = false); the menus built from the list follow this one.
            Externals.ExternalsNeedUpdate = true;

			// Resizes the columns to fit the changed content.
			listView_externals.Columns[0].Width = -2;
			listView_externals.Columns[1].Width = -2;
			listView_externals.Columns[2].Width = -2;
			listView_externals.Columns[3].Width = -2;
			listView_externals.Columns[4].Width = -2;
		}

		/// <summary>
		/// Runs the checks in order and stops at the first failure, showing its message. The path
		/// must name an existing file ending in ".exe" in any letter case, and the caption must not
		/// be empty. A main-menu entry is refused if any row already has the main-menu type.
		/// Arguments and the DB flag are not checked.
		/// </summary>
		private bool CheckEntries()
		{
			if(this.textBox_path.Text == "")
			{
				MessageBox.Show(TextResources.GetText(2477, "Bitte geben Sie den Programmpfad an."), "TachoPlus");
				return false;
			}else if(!(File.Exists(this.textBox_path.Text) && this.textBox_path.Text.ToLower().EndsWith(".exe")))
			{
				MessageBox.Show(TextResources.GetText(2497, "Der Programmpfad ist ungültig oder keine ausführbare Datei."), "TachoPlus");
				return false;
			}
			else if(this.textBox_caption.Text == "")
			{
				MessageBox.Show(TextResources.GetText(2479, "Bitte geben Sie eine Beschriftung für das Programm an."), "TachoPlus");
				return false;
			}else if(this.comboBox_type.SelectedIndex == 0)
			{
				// While a main-menu row is being edited, it is out of the list, so saving it again
				// as main menu passes this check.
				for(int i=0;i<this.listView_externals.Items.Count;i++)
				{
					if(this.listView_externals.Items[i].SubItems[1].Text == TextResources.GetText(2489, "Hauptmenü"))
					{
						MessageBox.Show(TextResources.GetText(2480, "Sie können nicht mehr als einen Eintrag für das T+ Startmenü deklarieren."), "TachoPlus");
						return false;
					}
				}
			}
            return true;
		}

		private void button_browse_Click(object sender, EventArgs e)
		{
            // The file dialog opens in the Program Files folder.
            openFileDialog.InitialDirectory = Environment.GetFolderPath(
                Environment.SpecialFolder.ProgramFiles);
			this.openFileDialog.Multiselect = false;
			this.openFileDialog.Title = TextResources.GetText(2481, "Programm auswählen");
			DialogResult dlgResult = this.openFileDialog.ShowDialog(this);
			if(dlgResult == DialogResult.OK)
				this.textBox_path.Text = this.openFileDialog.FileName;
		}

		/// <summary>
		/// Rebuilds a config line from the selected row in the same format that UpdateConfigFile
		/// writes. ExternalProg then parses it, so the path and arguments shown in the fields come
		/// from its split of the combined "path args" field. The form then switches to edit mode:
		/// the list and the delete and edit buttons are disabled, abort is shown, and Tag becomes
		/// "edit".
		/// </summary>
		private void button_edit_Click(object sender, EventArgs e)
		{
			string line = "";
			try
			{
				// With nothing selected, SelectedItems[0] throws, and the catch shows a hint.
				if(this.listView_externals.SelectedItems[0].SubItems[1].Text == TextResources.GetText(2489, "Hauptmenü"))
				{
					line += "0;";
					this.comboBox_type.SelectedIndex = 0;
				}else if(this.listView_externals.SelectedItems[0].SubItems[1].Text == TextResources.GetText(1436, "Erweitertes Menü"))
				{
					line = line + "1;";
					this.comboBox_type.SelectedIndex = 1;
				}
				line = line + this.listView_externals.SelectedItems[0].SubItems[2].Text;
				if(this.listView_externals.SelectedItems[0].SubItems[3].Text!="")
				{
					line = line + " " + this.listView_externals.SelectedItems[0].SubItems[3].Text + ";";
				}
				
				if(!line.EndsWith(";"))
					line = line + ";";

				line = line + this.listView_externals.SelectedItems[0].Text + ";";
				if(this.listView_externals.SelectedItems[0].SubItems[4].Text == TextResources.GetText(2495, "ja"))
				{
					line = line + "1";
				}else
				{
					line = line + "0";
				}

				Externals.ExternalProg prog = new Externals.ExternalProg(line,';');

				this.label_collected.Enabled = false;
				this.listView_externals.Enabled = false;
				this.button_del.Enabled = false;
				this.button_edit.Enabled = false;
				this.button_abort.Visible = true;
				this.button_create.Text = TextResources.GetText(1354, "Übernehmen");
				this.button_create.Tag = "edit";

				this.textBox_path.Text = prog.ExecutablePath;
				this.textBox_caption.Text = prog.MenuCaption;
				this.textBox_arguments.Text = prog.Arguments;
				if(prog.WithDBParameters)
					this.checkBox_dbParams.Checked = true;
				else
					this.checkBox_dbParams.Checked = false;

				// Taking the main-menu row out of the list lets CheckEntries accept it again as
				// the single main-menu entry.
				if(this.listView_externals.SelectedItems[0].SubItems[1].Text == TextResources.GetText(2489, "Hauptmenü"))
				{
					this._mainMenuItem = listView_externals.Items[this.listView_externals.SelectedIndices[0]];
					this.listView_externals.Items.Remove(this._mainMenuItem);
				}
			}
			catch(ArgumentOutOfRangeException)
			{
				MessageBox.Show(TextResources.GetText(2482, "Bitte wählen Sie zuerst einen Eintrag aus der Liste"), "TachoPlus");
			}
		}

		/// <summary>
		/// Only the input fields and button states are reset, and the file is not written. A
		/// main-menu row lifted out for editing goes back to the top.
		/// </summary>
		private void button_abort_Click(object sender, EventArgs e)
		{
			this.label_collected.Enabled = true;
			this.listView_externals.Enabled = true;
			this.button_del.Enabled = true;
			this.button_edit.Enabled = true;
			this.button_abort.Visible = false;
			this.button_create.Text = TextResources.GetText(1535, "Hinzufügen");
			this.button_create.Tag = "add";
			this.textBox_path.Text = "";
			this.textBox_caption.Text = "";
			this.textBox_arguments.Text = "";
			this.checkBox_dbParams.Checked = false;
			this.comboBox_type.SelectedIndex = 1;
			
			if(this._mainMenuItem!=null)
			{
				this.listView_externals.Items.Insert(0, this._mainMenuItem);
				this._mainMenuItem = null;
			}
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is the designer container. It owns the tooltip created with it in
				// InitializeComponent.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalConfig));
			this.groupBox_add = new System.Windows.Forms.GroupBox();
			this.pic_help = new System.Windows.Forms.PictureBox();
			this.checkBox_dbParams = new System.Windows.Forms.CheckBox();
			this.button_abort = new System.Windows.Forms.Button();
			this.label_type = new System.Windows.Forms.Label();
			this.button_create = new System.Windows.Forms.Button();
			this.comboBox_type = new System.Windows.Forms.ComboBox();
			this.textBox_caption = new System.Windows.Forms.TextBox();
			this.textBox_arguments = new System.Windows.Forms.TextBox();
			this.button_browse = new System.Windows.Forms.Button();
			this.textBox_path = new System.Windows.Forms.TextBox();
			this.label_caption = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label_path = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.button_edit = new System.Windows.Forms.Button();
			this.button_del = new System.Windows.Forms.Button();
			this.listView_externals = new System.Windows.Forms.ListView();
			this.label_collected = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox_add.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.pic_help)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox_add
			// 
			this.groupBox_add.Controls.Add(this.pic_help);
			this.groupBox_add.Controls.Add(this.checkBox_dbParams);
			this.groupBox_add.Controls.Add(this.button_abort);
			this.groupBox_add.Controls.Add(this.label_type);
			this.groupBox_add.Controls.Add(this.button_create);
			this.groupBox_add.Controls.Add(this.comboBox_type);
			this.groupBox_add.Controls.Add(this.textBox_caption);
			this.groupBox_add.Controls.Add(this.textBox_arguments);
			this.groupBox_add.Controls.Add(this.button_browse);
			this.groupBox_add.Controls.Add(this.textBox_path);
			this.groupBox_add.Controls.Add(this.label_caption);
			this.groupBox_add.Controls.Add(this.label1);
			this.groupBox_add.Controls.Add(this.label_path);
			this.groupBox_add.Location = new System.Drawing.Point(3, 3);
			this.groupBox_add.Name = "groupBox_add";
			this.groupBox_add.Size = new System.Drawing.Size(272, 239);
			this.groupBox_add.TabIndex = 7;
			this.groupBox_add.TabStop = false;
			this.groupBox_add.Text = TextResources.GetText(2468, "Externes Programm hinzufügen");
			// 
			// pic_help
			// 
			this.pic_help.Image = ((System.Drawing.Image) (resources.GetObject("pic_help.Image")));
			this.pic_help.Location = new System.Drawing.Point(137, 100);
			this.pic_help.Name = "pic_help";
			this.pic_help.Size = new System.Drawing.Size(18, 18);
			this.pic_help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pic_help.TabIndex = 20;
			this.pic_help.TabStop = false;
			// 
			// checkBox_dbParams
			// 
			this.checkBox_dbParams.AutoSize = true;
			this.checkBox_dbParams.Location = new System.Drawing.Point(9, 99);
			this.checkBox_dbParams.Name = "checkBox_dbParams";
			this.checkBox_dbParams.Size = new System.Drawing.Size(130, 17);
			this.checkBox_dbParams.TabIndex = 19;
			this.checkBox_dbParams.Text = TextResources.GetText(2498, "Datenbank-Parameter");
			this.checkBox_dbParams.UseVisualStyleBackColor = true;
			// 
			// button_abort
			// 
			this.button_abort.Location = new System.Drawing.Point(10, 204);
			this.button_abort.Name = "button_abort";
			this.button_abort.Size = new System.Drawing.Size(121, 25);
			this.button_abort.TabIndex = 18;
			this.button_abort.Text = TextResources.GetText(176, "Abbrechen");
			this.button_abort.UseVisualStyleBackColor = true;
			this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
			// 
			// label_type
			// 
			this.label_type.AutoSize = true;
			this.label_type.Location = new System.Drawing.Point(7, 177);
			this.label_type.Name = "label_type";
			this.label_type.Size = new System.Drawing.Size(70, 13);
			this.label_type.TabIndex = 14;
			this.label_type.Text = TextResources.GetText(2471, "Erstellungsort");
			// 
			// button_create
			// 
			this.button_create.Location = new System.Drawing.Point(137, 204);
			this.button_create.Name = "button_create";
			this.button_create.Size = new System.Drawing.Size(125, 25);
			this.button_create.TabIndex = 13;
			this.button_create.Text = TextResources.GetText(1535, "Hinzufügen");
			this.button_create.UseVisualStyleBackColor = true;
			this.button_create.Click += new System.EventHandler(this.button_create_Click);
			// 
			// comboBox_type
			// 
			this.comboBox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_type.FormattingEnabled = true;
			this.comboBox_type.Location = new System.Drawing.Point(85, 174);
			this.comboBox_type.Name = "comboBox_type";
			this.comboBox_type.Size = new System.Drawing.Size(178, 21);
			this.comboBox_type.TabIndex = 12;
			// 
			// textBox_caption
			// 
			this.textBox_caption.Location = new System.Drawing.Point(9, 144);
			this.textBox_caption.Name = "textBox_caption";
			this.textBox_caption.Size = new System.Drawing.Size(254, 20);
			this.textBox_caption.TabIndex = 11;
			// 
			// textBox_arguments
			// 
			this.textBox_arguments.Location = new System.Drawing.Point(9, 78);
			this.textBox_arguments.Name = "textBox_arguments";
			this.textBox_arguments.Size = new System.Drawing.Size(254, 20);
			this.textBox_arguments.TabIndex = 10;
			// 
			// button_browse
			// 
			this.button_browse.Location = new System.Drawing.Point(234, 40);
			this.button_browse.Name = "button_browse";
			this.button_browse.Size = new System.Drawing.Size(29, 20);
			this.button_browse.TabIndex = 9;
			this.button_browse.Text = "...";
			this.button_browse.UseVisualStyleBackColor = true;
			this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
			// 
			// textBox_path
			// 
			this.textBox_path.Location = new System.Drawing.Point(9, 40);
			this.textBox_path.Name = "textBox_path";
			this.textBox_path.Size = new System.Drawing.Size(217, 20);
			this.textBox_path.TabIndex = 8;
			// 
			// label_caption
			// 
			this.label_caption.AutoSize = true;
			this.label_caption.Location = new System.Drawing.Point(7, 128);
			this.label_caption.Name = "label_caption";
			this.label_caption.Size = new System.Drawing.Size(131, 13);
			this.label_caption.TabIndex = 17;
			this.label_caption.Text = TextResources.GetText(2473, "Beschriftung in TachoPlus");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 62);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = TextResources.GetText(2475, "Argumente");
			// 
			// label_path
			// 
			this.label_path.AutoSize = true;
			this.label_path.Location = new System.Drawing.Point(6, 24);
			this.label_path.Name = "label_path";
			this.label_path.Size = new System.Drawing.Size(139, 13);
			this.label_path.TabIndex = 15;
			this.label_path.Text = TextResources.GetText(2472, "Pfad zur ausführbaren Datei");
			// 
			// button_edit
			// 
			this.button_edit.Location = new System.Drawing.Point(187, 420);
			this.button_edit.Name = "button_edit";
			this.button_edit.Size = new System.Drawing.Size(87, 24);
			this.button_edit.TabIndex = 13;
			this.button_edit.Text = TextResources.GetText(2483, "ändern");
			this.button_edit.UseVisualStyleBackColor = true;
			this.button_edit.Click += new System.EventHandler(this.button_edit_Click);
			// 
			// button_del
			// 
			this.button_del.Location = new System.Drawing.Point(96, 420);
			this.button_del.Name = "button_del";
			this.button_del.Size = new System.Drawing.Size(87, 24);
			this.button_del.TabIndex = 12;
			this.button_del.Text = TextResources.GetText(2484, "löschen");
			this.button_del.UseVisualStyleBackColor = true;
			this.button_del.Click += new System.EventHandler(this.button_del_Click);
			// 
			// listView_externals
			// 
			this.listView_externals.FullRowSelect = true;
			this.listView_externals.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_externals.HideSelection = false;
			this.listView_externals.LabelWrap = false;
			this.listView_externals.Location = new System.Drawing.Point(3, 284);
			this.listView_externals.MultiSelect = false;
			this.listView_externals.Name = "listView_externals";
			this.listView_externals.ShowItemToolTips = true;
			this.listView_externals.Size = new System.Drawing.Size(272, 130);
			this.listView_externals.TabIndex = 11;
			this.listView_externals.UseCompatibleStateImageBehavior = false;
			this.listView_externals.View = System.Windows.Forms.View.Details;
			// 
			// label_collected
			// 
			this.label_collected.AutoSize = true;
			this.label_collected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label_collected.Location = new System.Drawing.Point(3, 268);
			this.label_collected.Name = "label_collected";
			this.label_collected.Size = new System.Drawing.Size(161, 13);
			this.label_collected.TabIndex = 14;
			this.label_collected.Text = TextResources.GetText(2490, "Bereits erfasste Programme");
			// 
			// ExternalConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label_collected);
			this.Controls.Add(this.button_edit);
			this.Controls.Add(this.button_del);
			this.Controls.Add(this.listView_externals);
			this.Controls.Add(this.groupBox_add);
			this.Name = "ExternalConfig";
			this.Size = new System.Drawing.Size(278, 456);
			this.groupBox_add.ResumeLayout(false);
			this.groupBox_add.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this.pic_help)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
