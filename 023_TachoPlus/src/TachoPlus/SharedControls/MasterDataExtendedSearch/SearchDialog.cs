/*
 * Lets the user build search groups on up to four tabs and combines the groups of one tab into a
 * single OR-joined SQL condition. Each group is a SearchControl that gets this dialog's SearchType
 * and the same SqlCommands dictionary. The searchGroups list tracks only the groups on the current
 * tab, and switching tabs discards that tab's old groups and starts with one fresh group. Both
 * buttons hide the dialog instead of closing it, so a caller can read DialogResult and Condition
 * and show the same instance again.
 */
using DradeVik.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TachoPlus.Properties;

namespace TachoPlus.SharedControls.MasterDataExtendedSearch
{
    public partial class SearchDialog : Form
    {

        #region MEMBERS

        /// <summary>
        /// Set only by button_Search_Click and left unchanged on cancel. Two groups returning A and
        /// B give "(A⏎) OR⏎(B⏎)", where ⏎ is Environment.NewLine. It is an empty string when the
        /// panel holds no SearchControl.
        /// </summary>
        public string Condition;
        /// <summary>
        /// The same dictionary instance is passed to every SearchControl this dialog creates, and
        /// it is emptied each time the dialog is shown.
        /// </summary>
        public Dictionary<string, object> SqlCommands = new Dictionary<string, object>();
        /// <summary>
        /// Holds the groups of the current tab in creation order. Only index 0 shows an empty
        /// caption; every later group shows "ODER".
        /// </summary>
        public List<SearchControl> searchGroups = new List<SearchControl>();

        /// <summary>
        /// AddSearchgroup passes this to new groups, and button_Search_Click uses it to pick the
        /// panel to read. The constructor's first group gets whatever value it has before any tab
        /// change.
        /// </summary>
        public SearchType SearchType { get; set; }

        #endregion


        #region(INIT)

        public SearchDialog(bool showUserTab)
        {
            this.InitializeComponent();
            // The buttons only hide the form, so it can be shown again. Clearing here keeps one
            // showing's entries from reaching the next.
            this.Shown += new EventHandler((b, e) => this.SqlCommands.Clear());
            if(showUserTab == false)
                this.tabControl_Search.TabPages.Remove(this.tabPage_Users);

            // Removing the page leaves its panel and controls alive as fields, so
            // button_Cancel_Click can still enumerate them.
            if (!MainProperties.GSetting.PaneDocumentManagement.IsEnabled)
                this.tabControl_Search.TabPages.Remove(this.tabPage_Documents);

            // Starts the selected tab with one group so there is always something to fill in.
            this.AddSearchgroup();

        }

        #endregion


        #region(METHODS)

        /// <summary>
        /// Creates one group on the selected tab and wires its delete button to that tab's panel.
        /// The ?? "" turns a null text lookup into an empty caption. If no listed tab is selected,
        /// the group goes into searchGroups but is shown on no panel.
        /// </summary>
        private void AddSearchgroup()
        {
            SearchControl searchGroup;
            searchGroup = new SearchControl(this.SearchType, this.SqlCommands, (this.searchGroups.Count > 0 ? TextResources.GetText(2130, "ODER") : "") ?? "");
            searchGroup.Margin = new Padding(20, 3, 3, 3);

            // The group keeps its own width and takes the height of the control that raised the
            // event, so it grows and shrinks vertically with its contents.
            searchGroup.CustomOnSizeChanged += new SearchControl.SizeChangedHandler((e, ex) =>
            {
                searchGroup.Size = new Size(searchGroup.Width, (e as Control).Height);
            });

            this.searchGroups.Add(searchGroup);

            // Visibility is decided once, at creation. The first group on a tab therefore never
            // gets a delete button, so a tab always keeps at least that group.
            if (this.searchGroups.Count > 1)
                searchGroup.button_DeleteSearchGroup.Visible = true;
            else
                searchGroup.button_DeleteSearchGroup.Visible = false;

            if (this.tabControl_Search.SelectedTab == this.tabPage_Drivers)
            {
                this.flowLayoutPanel_Driver.Controls.Add(searchGroup);
                // Count - 2 places the new group just before the add button, which stays last.
                // With only the label and button, the group is added at index 2, Count is 3, and
                // it moves to 1: label, group, button. The next group moves to 2, giving label,
                // group, group, button.
                this.flowLayoutPanel_Driver.Controls.SetChildIndex(searchGroup, this.flowLayoutPanel_Driver.Controls.Count - 2);

                searchGroup.button_DeleteSearchGroup.Click += new EventHandler((b, c) =>
                {
                    this.flowLayoutPanel_Driver.Controls.Remove(searchGroup);
                    searchGroup.Dispose();
                    this.searchGroups.Remove(searchGroup);
                    // After a removal, captions are recomputed by position, so whichever group is
                    // now first loses its "ODER" and all others keep it.
                    this.searchGroups.ForEach(x => x.groupBox_SearchGroup.Text = this.searchGroups.IndexOf(x) > 0 ? TextResources.GetText(2130, "ODER") : "");
                });
            }
            else if (this.tabControl_Search.SelectedTab == this.tabPage_Vehicles)
            {
                this.flowLayoutPanel_Vehicle.Controls.Add(searchGroup);
                this.flowLayoutPanel_Vehicle.Controls.SetChildIndex(searchGroup, this.flowLayoutPanel_Vehicle.Controls.Count - 2);

                searchGroup.button_DeleteSearchGroup.Click += new EventHandler((b, c) =>
                {
                    this.flowLayoutPanel_Vehicle.Controls.Remove(searchGroup);
                    searchGroup.Dispose();
                    this.searchGroups.Remove(searchGroup);
                    this.searchGroups.ForEach(x => x.groupBox_SearchGroup.Text = this.searchGroups.IndexOf(x) > 0 ? TextResources.GetText(2130, "ODER") : "");
                });
            }
            else if (this.tabControl_Search.SelectedTab == this.tabPage_Users)
            {
                this.flowLayoutPanel_User.Controls.Add(searchGroup);
                this.flowLayoutPanel_User.Controls.SetChildIndex(searchGroup, this.flowLayoutPanel_User.Controls.Count - 2);

                searchGroup.button_DeleteSearchGroup.Click += new EventHandler((b, c) =>
                {
                    this.flowLayoutPanel_User.Controls.Remove(searchGroup);
                    searchGroup.Dispose();
                    this.searchGroups.Remove(searchGroup);
                    this.searchGroups.ForEach(x => x.groupBox_SearchGroup.Text = this.searchGroups.IndexOf(x) > 0 ? TextResources.GetText(2130, "ODER") : "");
                });
            }
            else if (this.tabControl_Search.SelectedTab == this.tabPage_Documents)
            {
                this.flowLayoutPanel_Documents.Controls.Add(searchGroup);
                this.flowLayoutPanel_Documents.Controls.SetChildIndex(searchGroup, this.flowLayoutPanel_Documents.Controls.Count - 2);

                searchGroup.button_DeleteSearchGroup.Click += new EventHandler((b, c) =>
                {
                    this.flowLayoutPanel_Documents.Controls.Remove(searchGroup);
                    searchGroup.Dispose();
                    this.searchGroups.Remove(searchGroup);
                    this.searchGroups.ForEach(x => x.groupBox_SearchGroup.Text = this.searchGroups.IndexOf(x) > 0 ? TextResources.GetText(2130, "ODER") : "");
                });
            }
        }

        #endregion


        #region(EVENT HANDLER)

        /// <summary>
        /// Runs when the selected tab changes. Groups left on the tab being entered from an earlier
        /// visit are removed and disposed, while groups on the tab being left stay in their panel
        /// until it is entered again. Clearing searchGroups first makes the fresh group count as
        /// the first, with an empty caption and a hidden delete button.
        /// </summary>
        private void TabControl_Search_TabIndexChanged(object sender, EventArgs e)
        {
            List<Control> removeControls = new List<Control>();

            this.searchGroups.Clear();
            
            if (this.tabControl_Search.SelectedTab == this.tabPage_Drivers)
            {
                foreach (var control in this.flowLayoutPanel_Driver.Controls)
                {
                    if (control is SearchControl)
                        removeControls.Add((control as Control));
                }

                // The groups are collected first and removed in a second loop because removing
                // from Controls while enumerating it would change the collection during
                // enumeration.
                foreach (Control removeControl in removeControls)
                {
                    this.flowLayoutPanel_Driver.Controls.Remove(removeControl);
                    removeControl.Dispose();
                }

                // SearchType must be set before AddSearchgroup so the new group is built with the
                // tab's type. The search button's text is updated to match the tab.
                this.SearchType = SearchType.Drivers;
                this.AddSearchgroup();
                this.button_Search.Text = TextResources.GetText(8351, "Fahrer suchen");
            }
            else if (this.tabControl_Search.SelectedTab == this.tabPage_Vehicles)
            {
                foreach (var control in this.flowLayoutPanel_Vehicle.Controls)
                {
                    if (control is SearchControl)
                        removeControls.Add((control as Control));
                }

                foreach (Control removeControl in removeControls)
                {
                    this.flowLayoutPanel_Vehicle.Controls.Remove(removeControl);
                    removeControl.Dispose();
                }

                this.SearchType = SearchType.Vehicles;
                this.AddSearchgroup();
                this.button_Search.Text = TextResources.GetText(8352, "Fahrzeug suchen");
            }
            else if (this.tabControl_Search.SelectedTab == this.tabPage_Users)
            {
                foreach (var control in this.flowLayoutPanel_User.Controls)
                {
                    if (control is SearchControl)
                        removeControls.Add((control as Control));
                }

                foreach (Control removeControl in removeControls)
                {
                    this.flowLayoutPanel_User.Controls.Remove(removeControl);
                    removeControl.Dispose();
                }

                this.SearchType = SearchType.Users;
                this.AddSearchgroup();
                this.button_Search.Text = TextResources.GetText(8353, "Benutzer suchen");
            }
            else if (this.tabControl_Search.SelectedTab == this.tabPage_Documents)
            {
                foreach (var control in this.flowLayoutPanel_Documents.Controls)
                {
                    if (control is SearchControl)
                        removeControls.Add((control as Control));
                }

                foreach (Control removeControl in removeControls)
                {
                    this.flowLayoutPanel_Documents.Controls.Remove(removeControl);
                    removeControl.Dispose();
                }

                this.SearchType = SearchType.Documents;
                this.AddSearchgroup();
                this.button_Search.Text = TextResources.GetText(9048, "Dokument suchen");
            }

        }

        /// <summary>
        /// Calls GetSQLQuery on every group across all four panels and discards the results. Then
        /// it hides the dialog with a Cancel result and leaves Condition as it was.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            foreach (var control in this.flowLayoutPanel_Driver.Controls)
            {
                if (control is SearchControl)
                    (control as SearchControl).GetSQLQuery();
            }
            foreach (var control in this.flowLayoutPanel_Vehicle.Controls)
            {
                if (control is SearchControl)
                    (control as SearchControl).GetSQLQuery();
            }
            foreach (var control in this.flowLayoutPanel_User.Controls)
            {
                if (control is SearchControl)
                    (control as SearchControl).GetSQLQuery();
            }
            foreach (var control in this.flowLayoutPanel_Documents.Controls)
            {
                if (control is SearchControl)
                    (control as SearchControl).GetSQLQuery();
            }

            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        /// <summary>
        /// Wraps each group's query in parentheses and joins the groups with OR lines, in panel
        /// order, which is the order the groups were added. The panel is chosen by SearchType, not
        /// by SelectedTab.
        /// </summary>
        private void button_Search_Click(object sender, EventArgs e)
        {
            StringBuilder condition = new StringBuilder();

            if (this.SearchType == SearchType.Drivers)
            {
                int count = 0;
                foreach (var control in this.flowLayoutPanel_Driver.Controls)
                {
                    if (control is SearchControl)
                    {
                        // count skips the separator before the first group, so the text never
                        // starts with OR.
                        if (count > 0)
                            condition.AppendLine(" OR");

                        condition.Append("(");
                        condition.AppendLine((control as SearchControl).GetSQLQuery());
                        condition.Append(")");
                        count++;
                    }
                }
            }
            else if (this.SearchType == SearchType.Vehicles)
            {
                int count = 0;
                foreach (var control in this.flowLayoutPanel_Vehicle.Controls)
                {
                    if (control is SearchControl)
                    {
                        if (count > 0)
                            condition.AppendLine(" OR");

                        condition.Append("(");
                        condition.AppendLine((control as SearchControl).GetSQLQuery());
                        condition.Append(")");
                        count++;
                    }
                }
            }
            else if (this.SearchType == SearchType.Users)
            {
                int count = 0;
                foreach (var control in this.flowLayoutPanel_User.Controls)
                {
                    if (control is SearchControl)
                    {
                        if (count > 0)
                            condition.AppendLine(" OR");

                        condition.Append("(");
                        condition.AppendLine((control as SearchControl).GetSQLQuery());
                        condition.Append(")");
                        count++;
                    }
                }
            }

            else if (this.SearchType == SearchType.Documents)
            {
                int count = 0;
                foreach (var control in this.flowLayoutPanel_Documents.Controls)
                {
                    if (control is SearchControl)
                    {
                        if (count > 0)
                            condition.AppendLine(" OR");

                        condition.Append("(");
                        condition.AppendLine((control as SearchControl).GetSQLQuery());
                        condition.Append(")");
                        count++;
                    }
                }
            }

            // Condition is stored before DialogResult is set, so a caller that reacts to the OK
            // result finds the new text.
            this.Condition = condition.ToString();
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        /// <summary>
        /// All four add buttons share this handler. The sender is not needed because AddSearchgroup
        /// picks the panel from the selected tab.
        /// </summary>
        private void button_AddSearchGroup_Click(object sender, EventArgs e)
        {
            this.AddSearchgroup();
        }

        #endregion

    }
}
