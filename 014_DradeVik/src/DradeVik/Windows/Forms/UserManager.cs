/*
 * Shows a modal dialog with two tabs for managing users, groups and per-group rights, and fills it
 * in the constructor with sample entries. Each rights row in lsv_permissions holds a group name in
 * column 0 and one of two marker characters, drawn in Wingdings 2, in each of columns 1 to 3. On
 * mouse-up over a selected row, the click's X position picks a column and that marker is flipped.
 * The add buttons open GroupSelector or UserCreator modally, reject names already listed and then
 * dispose the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
	/// <summary>
	/// Summary description for UserManager.
	/// </summary>
	public class UserManager : Form
	{
		/// <summary>
		/// Shared by all three list views: image 0 marks users, image 1 marks groups and rights
		/// rows. It is created inside components, so Dispose releases it.
		/// </summary>
		private ImageList imageListUsrMngr;

		/// <summary>
		/// The two markers stored in the rights columns. They show as marks only because those
		/// sub-items use the Wingdings 2 font, and toggling compares sub-item text against
		/// _checked.
		/// </summary>
		private char _unChecked = '£';
		private char _checked = 'R';

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bt_cancel;
		private System.Windows.Forms.Button bt_ok;
		private System.Windows.Forms.TabControl tab_userGroup;
		private System.Windows.Forms.TabPage tab_user;
		private System.Windows.Forms.TabPage tab_groups;
		private System.Windows.Forms.Panel panel_users;
		private System.Windows.Forms.ListView lsv_permissions;
		private System.Windows.Forms.ListView lsv_users;
		private System.Windows.Forms.Label lb_permissions;
		private System.Windows.Forms.Button bt_delUser;
		private System.Windows.Forms.Label lb_users;
		private System.Windows.Forms.Button bt_addPermission;
		private System.Windows.Forms.Button bt_delPermission;
		private System.Windows.Forms.Button bt_addUser;
		private System.Windows.Forms.Panel panel_groups;
		private System.Windows.Forms.ListView lsv_groups;
		private System.Windows.Forms.Button bt_addGroup;
		private System.Windows.Forms.Button bt_delGroup;
		#region Constructor
		public UserManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, so these texts replace the ones the designer code
			// set; the two tab captions use different text ids here.
			this.Text = Resources.TextResources.GetText(773, "Benutzerverwaltung", new object[0]);
			lb_permissions.Text = Resources.TextResources.GetText(774, "Rechte", new object[0]);
			lb_users.Text = Resources.TextResources.GetText(581, "Benutzer", new object[0]);
			bt_addPermission.Text = Resources.TextResources.GetText(1535, "Hinzufügen", new object[0]);
			bt_delPermission.Text = Resources.TextResources.GetText(1440, "Löschen", new object[0]);
			bt_addUser.Text = Resources.TextResources.GetText(1535, "Hinzufügen", new object[0]);
			bt_delUser.Text = Resources.TextResources.GetText(1440, "Löschen", new object[0]);
			bt_ok.Text = Resources.TextResources.GetText(175, "OK", new object[0]);
			bt_cancel.Text = Resources.TextResources.GetText(176, "Abbrechen", new object[0]);	
			bt_addGroup.Text = Resources.TextResources.GetText(1535, "Hinzufügen", new object[0]);
			bt_delGroup.Text = Resources.TextResources.GetText(1440, "Löschen", new object[0]);
			tab_groups.Text = Resources.TextResources.GetText(777, " Gruppen ", new object[0]);
			tab_user.Text = Resources.TextResources.GetText(778, " Benutzer / Rechte ", new object[0]);

			// The widths 225 and 3 × 65 are the same pixel ranges that lsv_permissions_MouseUp
			// hard-codes, so a width changed here must be changed there too.
			lsv_permissions.Columns.Add(Resources.TextResources.GetText(361, "Gruppe", new object[0]), 225, HorizontalAlignment.Left);
			lsv_permissions.Columns.Add(Resources.TextResources.GetText(779, "Erfassen", new object[0]), 65, HorizontalAlignment.Center);
			lsv_permissions.Columns.Add(Resources.TextResources.GetText(780, "Anzeigen", new object[0]), 65, HorizontalAlignment.Center);
			lsv_permissions.Columns.Add(Resources.TextResources.GetText(781, "Korrigieren", new object[0]), 65, HorizontalAlignment.Center);

			//Users
			lsv_users.Items.Add(new ListViewItem("User 1", 0));
			lsv_users.Items.Add(new ListViewItem("User 2", 0));

			//Groups
			lsv_groups.Items.Add(new ListViewItem("Group 1", 1));
			lsv_groups.Items.Add(new ListViewItem("Group 2", 1));

			//Permissions
			for(int i = 0; i < 5; i++)
			{
				ListViewItem item = new ListViewItem("Gruppe " + i, 1);
				// Without this the row style overrides the per-sub-item font, and the markers
				// would appear in the list's normal font.
				item.UseItemStyleForSubItems = false;
				// Sample rows start with rights columns 1 and 3 set to _checked and column 2 set
				// to _unChecked.
				item.SubItems.Add(_checked.ToString());
				item.SubItems[1].Font = new Font("Wingdings 2", 10);
				item.SubItems.Add(_unChecked.ToString());
				item.SubItems[2].Font = new Font("Wingdings 2", 10);
				item.SubItems.Add(_checked.ToString());
				item.SubItems[3].Font = new Font("Wingdings 2", 10);

				// lsv_permissions sorts ascending by item text, so rows appear in order of group
				// name, not in order of insertion.
				this.lsv_permissions.Items.Add(item);
			}

			// Preselect the first entry of each list that has one; an empty list is left without a
			// selection.
			if(lsv_users.Items.Count != 0)
				lsv_users.Items[0].Selected = true;

			if(lsv_permissions.Items.Count != 0)
				lsv_permissions.Items[0].Selected = true;

			if(lsv_groups.Items.Count != 0)
				lsv_groups.Items[0].Selected = true;
			
		}
		#endregion
        
		#region Destructor
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Methods
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserManager));
			this.imageListUsrMngr = new System.Windows.Forms.ImageList(this.components);
			this.bt_cancel = new System.Windows.Forms.Button();
			this.bt_ok = new System.Windows.Forms.Button();
			this.tab_userGroup = new System.Windows.Forms.TabControl();
			this.tab_user = new System.Windows.Forms.TabPage();
			this.panel_users = new System.Windows.Forms.Panel();
			this.lsv_permissions = new System.Windows.Forms.ListView();
			this.lsv_users = new System.Windows.Forms.ListView();
			this.lb_permissions = new System.Windows.Forms.Label();
			this.bt_delUser = new System.Windows.Forms.Button();
			this.lb_users = new System.Windows.Forms.Label();
			this.bt_addPermission = new System.Windows.Forms.Button();
			this.bt_delPermission = new System.Windows.Forms.Button();
			this.bt_addUser = new System.Windows.Forms.Button();
			this.tab_groups = new System.Windows.Forms.TabPage();
			this.panel_groups = new System.Windows.Forms.Panel();
			this.bt_addGroup = new System.Windows.Forms.Button();
			this.bt_delGroup = new System.Windows.Forms.Button();
			this.lsv_groups = new System.Windows.Forms.ListView();
			this.tab_userGroup.SuspendLayout();
			this.tab_user.SuspendLayout();
			this.panel_users.SuspendLayout();
			this.tab_groups.SuspendLayout();
			this.panel_groups.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListUsrMngr
			// 
			this.imageListUsrMngr.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListUsrMngr.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUsrMngr.ImageStream")));
			this.imageListUsrMngr.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// bt_cancel
			// 
			this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_cancel.Location = new System.Drawing.Point(464, 408);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(88, 24);
			this.bt_cancel.TabIndex = 20;
			this.bt_cancel.Text = Resources.TextResources.GetText(176, "Abbrechen", new object[0]);
			// 
			// bt_ok
			// 
			this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bt_ok.Location = new System.Drawing.Point(560, 408);
			this.bt_ok.Name = "bt_ok";
			this.bt_ok.Size = new System.Drawing.Size(88, 24);
			this.bt_ok.TabIndex = 18;
			this.bt_ok.Text = Resources.TextResources.GetText(175, "OK", new object[0]);
			this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
			// 
			// tab_userGroup
			// 
			this.tab_userGroup.Controls.Add(this.tab_user);
			this.tab_userGroup.Controls.Add(this.tab_groups);
			this.tab_userGroup.Location = new System.Drawing.Point(0, 8);
			this.tab_userGroup.Name = "tab_userGroup";
			this.tab_userGroup.SelectedIndex = 0;
			this.tab_userGroup.Size = new System.Drawing.Size(648, 392);
			this.tab_userGroup.TabIndex = 33;
			// 
			// tab_user
			// 
			this.tab_user.Controls.Add(this.panel_users);
			this.tab_user.Location = new System.Drawing.Point(4, 22);
			this.tab_user.Name = "tab_user";
			this.tab_user.Size = new System.Drawing.Size(640, 366);
			this.tab_user.TabIndex = 0;
			this.tab_user.Text = Resources.TextResources.GetText(782, "Benutzer / Rechte", new object[0]);
			// 
			// panel_users
			// 
			this.panel_users.Controls.Add(this.lsv_permissions);
			this.panel_users.Controls.Add(this.lsv_users);
			this.panel_users.Controls.Add(this.lb_permissions);
			this.panel_users.Controls.Add(this.bt_delUser);
			this.panel_users.Controls.Add(this.lb_users);
			this.panel_users.Controls.Add(this.bt_addPermission);
			this.panel_users.Controls.Add(this.bt_delPermission);
			this.panel_users.Controls.Add(this.bt_addUser);
			this.panel_users.Location = new System.Drawing.Point(0, 0);
			this.panel_users.Name = "panel_users";
			this.panel_users.Size = new System.Drawing.Size(640, 368);
			this.panel_users.TabIndex = 0;
			// 
			// lsv_permissions
			// 
			this.lsv_permissions.FullRowSelect = true;
			this.lsv_permissions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsv_permissions.HideSelection = false;
			this.lsv_permissions.Location = new System.Drawing.Point(208, 24);
			this.lsv_permissions.MultiSelect = false;
			this.lsv_permissions.Name = "lsv_permissions";
			this.lsv_permissions.Size = new System.Drawing.Size(424, 304);
			this.lsv_permissions.SmallImageList = this.imageListUsrMngr;
			this.lsv_permissions.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lsv_permissions.TabIndex = 40;
			this.lsv_permissions.View = System.Windows.Forms.View.Details;
			this.lsv_permissions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lsv_permissions_MouseUp);
			// 
			// lsv_users
			// 
			this.lsv_users.HideSelection = false;
			this.lsv_users.Location = new System.Drawing.Point(8, 24);
			this.lsv_users.MultiSelect = false;
			this.lsv_users.Name = "lsv_users";
			this.lsv_users.Size = new System.Drawing.Size(184, 304);
			this.lsv_users.SmallImageList = this.imageListUsrMngr;
			this.lsv_users.TabIndex = 39;
			this.lsv_users.View = System.Windows.Forms.View.List;
			// 
			// lb_permissions
			// 
			this.lb_permissions.Location = new System.Drawing.Point(208, 8);
			this.lb_permissions.Name = "lb_permissions";
			this.lb_permissions.Size = new System.Drawing.Size(104, 16);
			this.lb_permissions.TabIndex = 38;
			this.lb_permissions.Text = Resources.TextResources.GetText(774, "Rechte", new object[0]);
			// 
			// bt_delUser
			// 
			this.bt_delUser.Location = new System.Drawing.Point(8, 336);
			this.bt_delUser.Name = "bt_delUser";
			this.bt_delUser.Size = new System.Drawing.Size(88, 24);
			this.bt_delUser.TabIndex = 37;
			this.bt_delUser.Text = Resources.TextResources.GetText(1440, "Löschen", new object[0]);
			// 
			// lb_users
			// 
			this.lb_users.Location = new System.Drawing.Point(8, 8);
			this.lb_users.Name = "lb_users";
			this.lb_users.Size = new System.Drawing.Size(104, 16);
			this.lb_users.TabIndex = 36;
			this.lb_users.Text = Resources.TextResources.GetText(581, "Benutzer", new object[0]);
			// 
			// bt_addPermission
			// 
			this.bt_addPermission.Location = new System.Drawing.Point(544, 336);
			this.bt_addPermission.Name = "bt_addPermission";
			this.bt_addPermission.Size = new System.Drawing.Size(88, 24);
			this.bt_addPermission.TabIndex = 35;
			this.bt_addPermission.Text = Resources.TextResources.GetText(1535, "Hinzufügen", new object[0]);
			this.bt_addPermission.Click += new System.EventHandler(this.bt_addPermission_Click);
			// 
			// bt_delPermission
			// 
			this.bt_delPermission.Location = new System.Drawing.Point(448, 336);
			this.bt_delPermission.Name = "bt_delPermission";
			this.bt_delPermission.Size = new System.Drawing.Size(88, 24);
			this.bt_delPermission.TabIndex = 34;
			this.bt_delPermission.Text = Resources.TextResources.GetText(1440, "Löschen", new object[0]);
			this.bt_delPermission.Click += new System.EventHandler(this.bt_delPermission_Click);
			// 
			// bt_addUser
			// 
			this.bt_addUser.Location = new System.Drawing.Point(104, 336);
			this.bt_addUser.Name = "bt_addUser";
			this.bt_addUser.Size = new System.Drawing.Size(88, 24);
			this.bt_addUser.TabIndex = 33;
			this.bt_addUser.Text = Resources.TextResources.GetText(1535, "Hinzufügen", new object[0]);
			this.bt_addUser.Click += new System.EventHandler(this.bt_addUser_Click);
			// 
			// tab_groups
			// 
			this.tab_groups.Controls.Add(this.panel_groups);
			this.tab_groups.Location = new System.Drawing.Point(4, 22);
			this.tab_groups.Name = "tab_groups";
			this.tab_groups.Size = new System.Drawing.Size(640, 366);
			this.tab_groups.TabIndex = 1;
			this.tab_groups.Text = Resources.TextResources.GetText(737, "Gruppen", new object[0]);
			// 
			// panel_groups
			// 
			this.panel_groups.Controls.Add(this.bt_addGroup);
			this.panel_groups.Controls.Add(this.bt_delGroup);
			this.panel_groups.Controls.Add(this.lsv_groups);
			this.panel_groups.Location = new System.Drawing.Point(0, 0);
			this.panel_groups.Name = "panel_groups";
			this.panel_groups.Size = new System.Drawing.Size(640, 368);
			this.panel_groups.TabIndex = 0;
			// 
			// bt_addGroup
			// 
			this.bt_addGroup.Location = new System.Drawing.Point(224, 336);
			this.bt_addGroup.Name = "bt_addGroup";
			this.bt_addGroup.Size = new System.Drawing.Size(88, 24);
			this.bt_addGroup.TabIndex = 37;
			this.bt_addGroup.Text = Resources.TextResources.GetText(1535, "Hinzufügen", new object[0]);
			// 
			// bt_delGroup
			// 
			this.bt_delGroup.Location = new System.Drawing.Point(128, 336);
			this.bt_delGroup.Name = "bt_delGroup";
			this.bt_delGroup.Size = new System.Drawing.Size(88, 24);
			this.bt_delGroup.TabIndex = 36;
			this.bt_delGroup.Text = Resources.TextResources.GetText(1440, "Löschen", new object[0]);
			// 
			// lsv_groups
			// 
			this.lsv_groups.HideSelection = false;
			this.lsv_groups.Location = new System.Drawing.Point(8, 8);
			this.lsv_groups.MultiSelect = false;
			this.lsv_groups.Name = "lsv_groups";
			this.lsv_groups.Size = new System.Drawing.Size(304, 320);
			this.lsv_groups.SmallImageList = this.imageListUsrMngr;
			this.lsv_groups.TabIndex = 0;
			this.lsv_groups.View = System.Windows.Forms.View.List;
			// 
			// UserManager
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(648, 434);
			this.Controls.Add(this.tab_userGroup);
			this.Controls.Add(this.bt_cancel);
			this.Controls.Add(this.bt_ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UserManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources.TextResources.GetText(773, "Benutzerverwaltung", new object[0]);
			this.tab_userGroup.ResumeLayout(false);
			this.tab_user.ResumeLayout(false);
			this.panel_users.ResumeLayout(false);
			this.tab_groups.ResumeLayout(false);
			this.panel_groups.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Flips the marker in sub-item IxSubitem. Any text other than _checked becomes _checked,
		/// so a column holding _unChecked becomes _checked and a second click turns it back. -1
		/// means the click was outside the rights columns, and nothing changes.
		/// </summary>
		private void lsv_permissions_checkBoxChanged(ListViewItem item, int IxSubitem)
		{
			if(IxSubitem == -1)
				return;

			if(item.SubItems[IxSubitem].Text.Equals(_checked.ToString()))
				item.SubItems[IxSubitem].Text = _unChecked.ToString();
			else
				item.SubItems[IxSubitem].Text = _checked.ToString();
		}
		#endregion


		#region EventHandlers

		#region Controlliste
		private void lsv_permissions_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// MultiSelect is off, so at most one row can be selected. FullRowSelect lets a click
			// anywhere in the row select it.
			if(((ListView)sender).SelectedItems.Count == 1)
			{
				ListViewItem selectedItem = ((ListView)sender).SelectedItems[0];
				int IxSubitem = -1;

				// The ranges follow the column widths: 225..225+64 = 225..289 is the first
				// rights column, 290..354 the second, 355..419 the third. Fixed pixels assume no
				// horizontal scrolling; clicks on the group name give -1.
				if(e.X >= 355 && e.X <= 419)
					IxSubitem = 3;
				else if(e.X >= 290 && e.X <= 354)
					IxSubitem = 2;
				else if(e.X >= 225 && e.X <= 289)
					IxSubitem = 1;
					
				lsv_permissions_checkBoxChanged(selectedItem, IxSubitem);
			}
		}
		#endregion

		#region User, Permissions, Groups
		private void bt_addPermission_Click(object sender, System.EventArgs e)
		{
			// The array holds references to the group list's own items, one slot per group.
			ListViewItem[] selectableGroups = new ListViewItem[this.lsv_groups.Items.Count];

			for(int i = 0; i < lsv_groups.Items.Count; i++)
			{
				selectableGroups[i] = lsv_groups.Items[i];
			}

			GroupSelector groupDialog = new GroupSelector(selectableGroups);
			groupDialog.ShowDialog(this);

			// If the selector returns an empty string, nothing is added and no message is shown.
			if(!"".Equals(groupDialog.getSelectedGroup()))
			{
				bool isGroupDefined = false;
				string selectedGroup = groupDialog.getSelectedGroup();
				for(int ixPermission = 0; ixPermission < lsv_permissions.Items.Count; ixPermission++)
				{
					// The duplicate check is an exact, case-sensitive match on the text in column
					// 0.
					if(lsv_permissions.Items[ixPermission].Text.Equals(selectedGroup))
					{
						isGroupDefined = true;
						break;
					}
				}

				if(!isGroupDefined)
				{
					// A new rights row starts with all three columns _unChecked.
					ListViewItem item = new ListViewItem(selectedGroup, 1);
					item.UseItemStyleForSubItems = false;
					item.SubItems.Add(this._unChecked.ToString());
					item.SubItems[1].Font = new Font("Wingdings 2", 10);
					item.SubItems.Add(this._unChecked.ToString());
					item.SubItems[2].Font = new Font("Wingdings 2", 10);
					item.SubItems.Add(this._unChecked.ToString());
					item.SubItems[3].Font = new Font("Wingdings 2", 10);

					this.lsv_permissions.Items.Add(item);
				}
				else
				{
					MessageBox.Show("Die Rechte für diese Gruppe wurden bereits definiert!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}			
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// on both paths.
			groupDialog.Dispose();
		}

		private void bt_delPermission_Click(object sender, System.EventArgs e)
		{
			// With no row selected, a warning is shown instead of deleting anything.
			if(this.lsv_permissions.SelectedItems.Count == 1)
			{
				this.lsv_permissions.Items.Remove(this.lsv_permissions.SelectedItems[0]);
			}
			else
			{
				MessageBox.Show("Kein Eintrag ausgewählt", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void bt_addUser_Click(object sender, System.EventArgs e)
		{
			UserCreator ucr = new UserCreator();
			ucr.ShowDialog(this);

			// A null result means no user was created; the dialog is still disposed below.
			if(ucr.getCreatedUser() != null)
			{
				bool isUserdefined = false;
				string login = ucr.getCreatedUser().Login.ToString();

				for(int ixUser = 0; ixUser < lsv_users.Items.Count; ixUser++)
				{
					if(login.Equals(lsv_users.Items[ixUser].Text))
					{
						isUserdefined = true;
						break;
					}
				}

				// New users get image 0, like the sample user entries.
				if(!isUserdefined)
					lsv_users.Items.Add(login, 0);
				else
					MessageBox.Show("Ein Benutzer mit diesem Namen existiert bereits", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);					
			}
			ucr.Dispose();
		}
		#endregion

		#region Buttons
		private void bt_ok_Click(object sender, System.EventArgs e)
		{
		}
		#endregion
		#endregion
	}
}
