/*
 * Shows a checkable list of selector items, optionally grouped under header items and numbered,
 * and stores each item's check state in the settings under this control's Id. Init builds the rows
 * and reads each row's state through LoadCheckState. The buttons only change the check marks on
 * screen, so the caller must invoke SaveCheckState to write them back. States load and save only
 * when Id parses as an integer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Properties;

namespace DradeVik.Tplus.controls
{
	/// <summary>
	/// CheckedListSettingsControl.
	/// </summary>
	public class CheckedListSettingsControl : System.Windows.Forms.UserControl
	{
		#region Variablendeklarationen
		ISelectorInfo[] _items=null;
		string _id=null;

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button_checkNone;
        private System.Windows.Forms.Button button_checkAll;
        private System.Windows.Forms.Button button_checkDefault;
        private ListView listView_items;
		bool _numbered =false;
        /// <summary>
        /// Der BenötigteDesignervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Freibereich

        #region Konstructoren

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="CheckedListSettingsControl"/>-Klasse.
		/// </summary>
		public CheckedListSettingsControl()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();
			// Details view needs at least one column to display item text. A width of -1 sizes the
			// column to the longest item.
			listView_items.Columns.Add("Dummy", -1);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Id of Control
		/// </summary>
		public string Id
		{
			get { return _id; }
		}

		public ListView.ListViewItemCollection Items 
		{
			get { return listView_items.Items; }
		}

		public Button CheckDefaultButton
		{
			get
			{
				return button_checkDefault;
			}
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Discards all existing rows and groups, including the designer's sample rows. A header
		/// item opens a new group that collects the rows after it until the next header, and rows
		/// before any header stay ungrouped. Items named "Skip!" are dropped and do not advance the
		/// counter. Example: numbered items A, header H, B give "1: A" ungrouped and "2: B" in
		/// group H.
		/// </summary>
		public void Init(ISelectorInfo[] items,string id,bool numbered)
		{
			_items = items;
			_id=id;
			_numbered = numbered;
			listView_items.Items.Clear();
			listView_items.Groups.Clear();
			ListViewGroup currGroup = null;
			int counter = 1;
			foreach(ISelectorInfo item in _items)
			{
				if (item.CheckBoxName == "Skip!") continue;
				if (item.GroupHeader)
				{
					currGroup = new ListViewGroup(item.CheckBoxId, item.CheckBoxName);
					listView_items.Groups.Add(currGroup);
					continue;
				}

				ListViewItem lvItem = new ListViewItem();
				lvItem.Tag = item;
				lvItem.Checked = LoadCheckState(item);
				if (currGroup != null) lvItem.Group = currGroup;
				if (numbered)
				{
					lvItem.Text = (counter++) + ": " + item.CheckBoxName;
				}
				else lvItem.Text = item.CheckBoxName;
				listView_items.Items.Add(lvItem);

			}
			
		}

		/// <summary>
		/// Writes each row's current check mark back, using the item that Init stored in the row's
		/// Tag.
		/// </summary>
		public void SaveCheckState()
		{
			foreach (ListViewItem lvItems in listView_items.Items)
				SaveCheckState((ISelectorInfo)lvItems.Tag, lvItems.Checked);
		
		}

		protected virtual bool LoadCheckState(ISelectorInfo item)
		{
            int sIndex;
			// Returns false, not the default, when Id is not an integer. Otherwise returns what
			// the settings store gives for that index and the item's CheckBoxId, with
			// DefaultChecked passed along.
			return (int.TryParse(Id, out sIndex) && MainProperties.GSetting.PaneRowsView.GetWeekGeneric<bool>(sIndex, item.CheckBoxId, item.DefaultChecked));
		}


        protected virtual void SaveCheckState(ISelectorInfo item, bool state)
		{
            int sIndex;
            // A non-integer Id makes saving a silent no-op.
            if (int.TryParse(Id, out sIndex))
            {
                MainProperties.GSetting.PaneRowsView.SetWeekGeneric<bool>(sIndex, item.CheckBoxId, state);
            }
		}


		#endregion

		#endregion

		private void button_checkAll_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem sItem in listView_items.Items)
				sItem.Checked = true;
		}

		private void button_checkNone_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem sItem in listView_items.Items)
				sItem.Checked = false;
		}

		/// <summary>
		/// Resets each row to its item's DefaultChecked. Nothing is stored until SaveCheckState
		/// runs.
		/// </summary>
		private void button_checkDefault_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem sItem in listView_items.Items)
				sItem.Checked = ((ISelectorInfo)sItem.Tag).DefaultChecked;
		}

		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("ListViewGroup1", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("ListViewGroup2", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("item1");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("item2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("item3  blablalsdfkjghasdlakjsdalskdjalskdjalsdkjasdkj,4");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("item4");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckedListSettingsControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.listView_items = new System.Windows.Forms.ListView();
            this.button_checkNone = new System.Windows.Forms.Button();
            this.button_checkAll = new System.Windows.Forms.Button();
            this.button_checkDefault = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.listView_items, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.button_checkNone, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.button_checkAll, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button_checkDefault, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(278, 400);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // listView_items
            // 
            this.listView_items.CheckBoxes = true;
            this.tableLayoutPanel1.SetColumnSpan(this.listView_items, 2);
            this.listView_items.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_items.GridLines = true;
            listViewGroup1.Header = "ListViewGroup1";
            listViewGroup1.Name = "listViewGroup1";
            listViewGroup2.Header = "ListViewGroup2";
            listViewGroup2.Name = "listViewGroup2";
            this.listView_items.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.listView_items.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView_items.HideSelection = false;
            listViewItem1.Group = listViewGroup1;
            listViewItem1.StateImageIndex = 0;
            listViewItem1.UseItemStyleForSubItems = false;
            listViewItem2.Group = listViewGroup1;
            listViewItem2.IndentCount = 1;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.Group = listViewGroup2;
            listViewItem3.IndentCount = 2;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.Group = listViewGroup2;
            listViewItem4.StateImageIndex = 0;
            this.listView_items.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4});
            this.listView_items.Location = new System.Drawing.Point(3, 3);
            this.listView_items.Name = "listView_items";
            this.listView_items.Size = new System.Drawing.Size(272, 314);
            this.listView_items.TabIndex = 31;
            this.listView_items.UseCompatibleStateImageBehavior = false;
            this.listView_items.View = System.Windows.Forms.View.Details;
            // 
            // button_checkNone
            // 
            this.button_checkNone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_checkNone.FlatAppearance.BorderSize = 0;
            this.button_checkNone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_checkNone.Image = ((System.Drawing.Image)(resources.GetObject("button_checkNone.Image")));
            this.button_checkNone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_checkNone.Location = new System.Drawing.Point(142, 323);
            this.button_checkNone.Name = "button_checkNone";
            this.button_checkNone.Size = new System.Drawing.Size(133, 34);
            this.button_checkNone.TabIndex = 30;
            this.button_checkNone.Text = DradeVik.Resources.TextResources.GetText(1246, "Keine", new object[0]);
            this.button_checkNone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_checkNone.UseVisualStyleBackColor = true;
            this.button_checkNone.Click += new System.EventHandler(this.button_checkNone_Click);
            // 
            // button_checkAll
            // 
            this.button_checkAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_checkAll.FlatAppearance.BorderSize = 0;
            this.button_checkAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_checkAll.Image = ((System.Drawing.Image)(resources.GetObject("button_checkAll.Image")));
            this.button_checkAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_checkAll.Location = new System.Drawing.Point(3, 323);
            this.button_checkAll.Name = "button_checkAll";
            this.button_checkAll.Size = new System.Drawing.Size(133, 34);
            this.button_checkAll.TabIndex = 29;
            this.button_checkAll.Text = DradeVik.Resources.TextResources.GetText(1817, "Alle", new object[0]);
            this.button_checkAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_checkAll.UseVisualStyleBackColor = true;
            this.button_checkAll.Click += new System.EventHandler(this.button_checkAll_Click);
            // 
            // button_checkDefault
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.button_checkDefault, 2);
            this.button_checkDefault.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_checkDefault.FlatAppearance.BorderSize = 0;
            this.button_checkDefault.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_checkDefault.Image = ((System.Drawing.Image)(resources.GetObject("button_checkDefault.Image")));
            this.button_checkDefault.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_checkDefault.Location = new System.Drawing.Point(3, 363);
            this.button_checkDefault.Name = "button_checkDefault";
            this.button_checkDefault.Size = new System.Drawing.Size(272, 34);
            this.button_checkDefault.TabIndex = 28;
            this.button_checkDefault.Text = DradeVik.Resources.TextResources.GetText(4572, "Vorgabe", new object[0]);
            this.button_checkDefault.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_checkDefault.UseVisualStyleBackColor = true;
            this.button_checkDefault.Click += new System.EventHandler(this.button_checkDefault_Click);
            // 
            // CheckedListSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CheckedListSettingsControl";
            this.Size = new System.Drawing.Size(278, 400);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
