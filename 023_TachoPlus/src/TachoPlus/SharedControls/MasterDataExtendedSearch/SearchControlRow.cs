/*
 * Shows one row of an extended master-data search as a WinForms user control. The row offers a
 * property list, an operator list and one value editor: a text box, date picker, number box,
 * choice list or tag picker. Choosing a property fills the operator list and shows the matching
 * editor. Choosing an operator or value rebuilds the nested sub-condition rows that document-type
 * conditions can carry. The owner reads the choices through the public getters and reacts to the
 * add and delete events. It also passes the shared row list back through UpdateExistingConditions,
 * which sets the row's AND label and delete button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Properties;
using GaltaFen.DataContract.DocumentManagement;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.SharedControls.MasterDataExtendedSearch
{
    #region object_classes
    
    /// <summary>
    /// One condition line. Its height tracks its state: 27 for a single line, 54 when the
    /// add-sub-condition button shows, plus 35 for each sub-condition row.
    /// </summary>
    public class SearchControlRow : UserControl
    {
        #region class_VariablesAndProperties

        /// <summary>
        /// Yields null when nothing is selected, and also when the selected item is not an
        /// ISearchCondition, because of the as-cast.
        /// </summary>
        public ISearchCondition SelectedSearchCondition
        {
            get
            {
                if (this.comboBoxEx_Property.SelectedItem != null)
                {
                    return this.comboBoxEx_Property.SelectedItem as ISearchCondition;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the Key of the selected operator item as text, such as "LIKE", "IS NULL" or "=
        /// 1". The handlers in this class compare against these exact strings.
        /// </summary>
        public string SelectedOperator
        {
            get
            {
                if (this.comboBoxEx_EqualOperator.SelectedItem != null)
                {
                    return (this.comboBoxEx_EqualOperator.SelectedItem as ComboBoxItem).Key.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// Created on the first click of the tag button, then reused until it is disposed. It is
        /// public so a parent row can hide it when this row is removed as a sub-condition.
        /// </summary>
        public Form SelectTagsForm;

        /// <summary>
        /// The entries offered as checkboxes in the tag picker window.
        /// </summary>
        private List<string> selectPanelItems;
        private List<User> users;
        private Dictionary<DocumentType, List<DocumentTypeProperty>> documentTypes;
        private List<DocumentGroup> documentGroups;

        /// <summary>
        /// Bound as the data source of the property combo box in the constructor.
        /// </summary>
        private List<ISearchCondition> possibleSearchConditions = new List<ISearchCondition>();
        /// <summary>
        /// The caller's list of rows. A row's position in it decides whether the AND label and
        /// delete button show, and whether Tab asks for a new row. Sub-condition rows receive the
        /// same list as their parent.
        /// </summary>
        private List<SearchControlRow> existingConditions = new List<SearchControlRow>();
        public readonly SearchType SearchType;
        /// <summary>
        /// Child rows added by the add-sub-condition button. They are disposed and cleared every
        /// time CheckAddSubconditionsButton runs.
        /// </summary>
        public List<SearchControlRow> SubConditions = new List<SearchControlRow>();
        public readonly bool IsSubcondition;

        #endregion class_VariablesAndProperties

        #region constructors

        /// <summary>
        /// Rejects null for the three required lists and substitutes empty collections for the
        /// optional ones. _possibleSearchConditions must not be empty, because selecting index 0 of
        /// an empty combo box throws.
        /// </summary>
        public SearchControlRow(
            SearchType _searchType, 
            List<SearchControlRow> _existingConditions, 
            List<ISearchCondition> _possibleSearchConditions, 
            List<User> _users, 
            Dictionary<DocumentType, List<DocumentTypeProperty>> _documentTypes = null,
            List<DocumentGroup> _documentGroups = null,
            List<string> _selectPanelItems = null,
            bool _isSubcondition = false)
        {
            if (_existingConditions == null)
            {
                throw new ArgumentNullException(nameof(_existingConditions));
            }
            else if (_possibleSearchConditions == null)
            {
                throw new ArgumentNullException(nameof(_possibleSearchConditions));
            }
            else if(_users == null)
            {
                throw new ArgumentNullException(nameof(_users));
            }

            // All fields are assigned before the property combo box is bound at the end of the
            // constructor. Binding fires the selection handler, and that handler reads users,
            // documentTypes and documentGroups.
            this.selectPanelItems = _selectPanelItems ?? new List<string>();
            this.users = _users;
            this.documentTypes = _documentTypes ?? new Dictionary<DocumentType, List<DocumentTypeProperty>>();
            this.documentGroups = _documentGroups ?? new List<DocumentGroup>();
            this.SearchType = _searchType;
            this.possibleSearchConditions = _possibleSearchConditions;
            this.existingConditions = _existingConditions;
            this.IsSubcondition = _isSubcondition;

            InitializeComponent();

            // A sub-condition row sits inside its parent's sub-condition table, whose minimum
            // width is also 700, so the row is narrowed and loses its margin to fit.
            if (this.IsSubcondition)
            {
                this.MinimumSize = new System.Drawing.Size(700, 0);
                this.Margin = new Padding(0);
            }

            // ToList builds a new list, so the combo box binding does not hold the caller's list
            // object. Setting index 0 runs comboBoxEx_Property_SelectedIndexChanged, which fills
            // the operator list.
            this.comboBoxEx_Property.DataSource = possibleSearchConditions.Cast<ISearchCondition>().ToList();
            this.comboBoxEx_Property.SelectedIndex = 0;
        }

        #endregion constructors

        #region functions

        /// <summary>
        /// Only the first row in the list hides its AND label and delete button, so the first
        /// condition has no connector and cannot be deleted. A row missing from the list gets
        /// IndexOf -1 and is treated the same way. The property box shrinks by the label width when
        /// the label shows. For example, a label 31 pixels wide gives 280 - 31 = 249.
        /// </summary>
        public void UpdateExistingConditions(List<SearchControlRow> _existingConditions)
        {
            this.existingConditions = _existingConditions;
            bool showElements = this.existingConditions.IndexOf(this) > 0;
            this.label_And.Visible = this.button_deleteCondition.Visible = showElements;
            this.comboBoxEx_Property.Width = 280 - (showElements ? this.label_And.Width : 0);

            // Sub-condition rows always show the label and delete button, measured from a smaller
            // base: 248 - 31 = 217 for a 31-pixel label.
            foreach(SearchControlRow tmpScr in SubConditions)
            {
                showElements = true;
                tmpScr.label_And.Visible = tmpScr.button_deleteCondition.Visible = showElements;
                tmpScr.comboBoxEx_Property.Width = 248 - (showElements ? tmpScr.label_And.Width : 0);
            }
        }

        #endregion functions
        #region user_events
        #region EventHandling

        /// <summary>
        /// Both events are raised with this row as sender and null event args. The owner is
        /// expected to add or remove rows and then call UpdateExistingConditions.
        /// </summary>
        public event EventHandler OnAddCondition;
        public event EventHandler OnDeleteCondition;

        #endregion EventHandling
        #region event_handler
        
        /// <summary>
        /// Marks every key-down in the tag text box as handled. The picker built in
        /// button_selectTags_Click is the code that writes this box's text.
        /// </summary>
        private void textBox_tagSelector_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            
        }

        /// <summary>
        /// Builds the tag picker window once and shows it again on later clicks. All picker state
        /// lives in the tag text box as ';'-separated entries. The window is placed at the right
        /// edge of the parent form. For example, a form at (100, 50) that is 800 wide puts the
        /// window at (900, 50). Without a parent form, the window opens at (0, 0).
        /// </summary>
        private void button_selectTags_Click(object sender, EventArgs e)
        {
            if(this.SelectTagsForm == null || this.SelectTagsForm.IsDisposed)
            {
                this.SelectTagsForm = new Form()
                {
                    Icon = this.ParentForm?.Icon,
                    MinimizeBox = false,
                    MaximizeBox = false,
                    TopMost = true,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink
                };

                this.SelectTagsForm.StartPosition = FormStartPosition.Manual;
                this.SelectTagsForm.DesktopLocation = new Point((this.ParentForm?.DesktopLocation.X ?? 0) + (this.ParentForm?.Width ?? 0), this.ParentForm?.DesktopLocation.Y ?? 0);
                this.SelectTagsForm.AutoScroll = true;

                CheckedListBox selectPanel = new CheckedListBox()
                {
                    Dock = DockStyle.Top,
                    CheckOnClick = true
                };

                // Keeps the text box in step with the checkboxes. Checking "b" when the text is
                // "a" gives "a;b". Unchecking "a" then splits the text, drops that entry and
                // rejoins it as "b".
                selectPanel.ItemCheck += (se, ee) =>
                {
                    string item = selectPanel.Items[ee.Index].ToString();

                    bool itemIsChecked = this.textBox_tagSelector.Text.Split(';').Any(x => x == item);

                    // The itemIsChecked test adds an entry only when it is not already present. It
                    // also removes an entry only when it is present, so no duplicates build up.
                    if (ee.NewValue == CheckState.Checked && !itemIsChecked)
                    {
                        this.textBox_tagSelector.Text += $";{item}";
                    }

                    if (ee.NewValue == CheckState.Unchecked && itemIsChecked)
                    {
                        this.textBox_tagSelector.Text = string.Join(";", this.textBox_tagSelector.Text.Split(';').Where(x => x != item));
                    }
                };

                // The starting check state compares whole ';'-separated entries, as ItemCheck
                // does.
                foreach(string item in this.selectPanelItems)
                {
                    selectPanel.Items.Add(item, this.textBox_tagSelector.Text.Split(';').Any(x => x == item));

                }

                // The list is sized to ten rows only when there is an item to measure; an item
                // height of 15 gives 150. An empty list keeps its default height.
                if(selectPanel.Items.Count > 0)
                    selectPanel.Height = 10 * selectPanel.GetItemHeight(0);

                selectPanel.Width = 400;

                this.SelectTagsForm.Controls.Add(selectPanel);
            }

            // Show is called on every click, so a window hidden earlier, for example by a parent
            // row, appears again with its checkboxes as they were.
            this.SelectTagsForm.Show();
        }

        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes this row as sender.
        /// </summary>
        private void button_deleteCondition_Click(object sender, EventArgs e)
        {

            if (this.OnDeleteCondition == null) return;

            this.OnDeleteCondition(this, null);
        }

        /// <summary>
        /// Attached to every value editor. Pressing Tab in the last row of the shared list raises
        /// OnAddCondition, so tabbing out of the last value appends a new condition.
        /// </summary>
        private void HandlePreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if(e.KeyCode == Keys.Tab)
            {
                if(this.existingConditions.IndexOf(this) == this.existingConditions.Count - 1)
                {
                    if (this.OnAddCondition == null) return;

                    this.OnAddCondition(this, null);
                }
            }
        }

        /// <summary>
        /// Resets the operator list, the value choices and all editors, then branches on the
        /// property's Type to add operator keys and show one editor. A Type that matches no branch
        /// leaves the operator list empty and every editor hidden.
        /// </summary>
        private void comboBoxEx_Property_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.comboBoxEx_EqualOperator.Items.Clear();

            this.comboBoxEx_Value.Items.Clear();
            this.numericUpDown_Value.Visible = this.comboBoxEx_Value.Visible = this.dateTimePickerEx_Value.Visible = this.textBox_Value.Visible = this.flowLayoutPanel_tagSelector.Visible = false;

            if (this.SelectedSearchCondition.Type == typeof(string))
            {
                // Properties with ContainsBytes get only the pattern and unset operators; exact
                // "=" and "!=" are not offered.
                if (!this.SelectedSearchCondition.ContainsBytes)
                {
                    this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich"))
                    });
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("LIKE", TextResources.GetText(8341, "wie")),
                        new ComboBoxItem("NOT LIKE", TextResources.GetText(8342, "nicht wie")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });
                this.textBox_Value.Visible = true;

            }
            else if(this.SelectedSearchCondition.Type == typeof(bool))
            {
                // The operator key carries the whole comparison, so no value editor is shown. The
                // operator handler also keeps the editors disabled for bool.
                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("= 1" , TextResources.GetText(2495, "ja")),
                        new ComboBoxItem("= 0", TextResources.GetText(2496, "nein")),
                    });

                //kein Value Field
            }
            else if (this.SelectedSearchCondition.Type == typeof(DateTime))
            {
                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem(">",  TextResources.GetText(8344, "grösser als")),
                        new ComboBoxItem("<",  TextResources.GetText(8345, "kleiner als")),
                        new ComboBoxItem(">=", TextResources.GetText(8346, "grösser/gleich wie")),
                        new ComboBoxItem("<=", TextResources.GetText(8347, "kleiner/gleich wie")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });
                this.dateTimePickerEx_Value.Visible = true;

            }
            else if (this.SelectedSearchCondition.Type == typeof(int))
            {
                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem(">",  TextResources.GetText(8344, "grösser als")),
                        new ComboBoxItem("<",  TextResources.GetText(8345, "kleiner als")),
                        new ComboBoxItem(">=", TextResources.GetText(8346, "grösser/gleich wie")),
                        new ComboBoxItem("<=", TextResources.GetText(8347, "kleiner/gleich wie"))
                    });

                // Whole numbers only. GetIntValue converts the box value to int.
                this.numericUpDown_Value.DecimalPlaces = 0;
                this.numericUpDown_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(double))
            {
                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem(">",  TextResources.GetText(8344, "grösser als")),
                        new ComboBoxItem("<",  TextResources.GetText(8345, "kleiner als")),
                        new ComboBoxItem(">=", TextResources.GetText(8346, "grösser/gleich wie")),
                        new ComboBoxItem("<=", TextResources.GetText(8347, "kleiner/gleich wie"))
                    });

                // Two decimal places for double properties, read from the same number box.
                this.numericUpDown_Value.DecimalPlaces = 2;
                this.numericUpDown_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(TachographTypes))
            {
                // Walks the enum values and maps each known member to a fixed stored key, shown
                // through its localized label. Members not named in the switch are left out of the
                // list.
                foreach (TachographTypes tmpType in (TachographTypes[])Enum.GetValues(typeof(TachographTypes)))
                {
                    switch (tmpType)
                    {
                        case TachographTypes.DigitalTacho:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(1, TextResources.GetText(1171, "digital")));
                            break;
                        case TachographTypes.AnalogTacho:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(2, TextResources.GetText(1172, "analog")));
                            break;
                        case TachographTypes.Undefined:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(0, TextResources.GetText(1170, "unbekannt")));
                            break;
                        default:
                            break;
                    }
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });

                this.comboBoxEx_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(VehicleTypes))
            {
                // List order follows the enum's value order, while each entry's stored key comes
                // from this switch.
                foreach (VehicleTypes tmpType in (VehicleTypes[])Enum.GetValues(typeof(VehicleTypes)))
                {
                    switch (tmpType)
                    {
                        case VehicleTypes.Truck:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(0, TextResources.GetText(4087, "LKW (Gütertransport)")));
                            break;
                        case VehicleTypes.Taxi:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(3, TextResources.GetText(4090, "Taxi")));
                            break;
                        case VehicleTypes.Bus:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(1, TextResources.GetText(4088, "Bus (Gelegenheitsverkehr)")));
                            break;
                        case VehicleTypes.Coach:
                            this.comboBoxEx_Value.Items.Add(new ComboBoxItem(2, TextResources.GetText(4089, "Linienbus")));
                            break;
                        default:
                            break;
                    }
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });

                this.comboBoxEx_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(NationNumeric))
            {
                // Skips nations that NationCodes does not know, sorts the rest by display name,
                // and stores each nation's numeric value as a byte key.
                foreach (NationNumeric nation in new List<NationNumeric>((NationNumeric[])Enum.GetValues(typeof(NationNumeric))).Where(x => NationCodes.GetNation(x) != null).OrderBy(x => NationCodes.GetNation(x).Name).ToList())
                {
                    this.comboBoxEx_Value.Items.Add(new ComboBoxItem((byte)nation, NationCodes.GetNation(nation).Name));
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });

                this.comboBoxEx_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(User))
            {
                // One entry per user, keyed by IxUser converted to byte and shown by Name.
                foreach(User tmpUser in users)
                {
                    this.comboBoxEx_Value.Items.Add(new ComboBoxItem((byte)tmpUser.IxUser, tmpUser.Name));
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });

                this.comboBoxEx_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(Tplus.Entities.UserRole))
            {
                // Offers only roles whose mask is a flag contained in the current user's role.
                // Each entry is keyed by that mask.
                foreach (Tplus.Entities.UserRole role in Credential.GetUserRoles().Where(x => MainProperties.User.UserRole.HasFlag((DradeVik.Tplus.Credentials.Role)x.Mask)).ToList())
                {
                    this.comboBoxEx_Value.Items.Add(new ComboBoxItem(role.Mask, role.Name));
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem(">",  TextResources.GetText(8344, "grösser als")),
                        new ComboBoxItem("<",  TextResources.GetText(8345, "kleiner als")),
                        new ComboBoxItem(">=", TextResources.GetText(8346, "grösser/gleich wie")),
                        new ComboBoxItem("<=", TextResources.GetText(8347, "kleiner/gleich wie")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });

                this.comboBoxEx_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(DocumentType))
            {
                // Lists the dictionary's document types by Id and Name.
                // button_addSubconditon_Click later casts the selected key to Guid.
                foreach (KeyValuePair<DocumentType, List<DocumentTypeProperty>> kvp in this.documentTypes)
                {
                    this.comboBoxEx_Value.Items.Add(new ComboBoxItem(kvp.Key.Id, kvp.Key.Name));
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("=",  TextResources.GetText(8339, "gleich")),
                        new ComboBoxItem("!=", TextResources.GetText(8340, "ungleich")),
                        new ComboBoxItem("IS NULL", TextResources.GetText(8343, "nicht gesetzt"))
                    });

                this.comboBoxEx_Value.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(List<string>))
            {
                // Tag properties use the ';'-separated tag picker instead of a value editor, with
                // only the contains and does-not-contain operators.
                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                    {
                        new ComboBoxItem("LIKE", TextResources.GetText(9009, "enthält")),
                        new ComboBoxItem("NOT LIKE", TextResources.GetText(9047, "enthält nicht"))
                    });

                this.flowLayoutPanel_tagSelector.Visible = true;
            }
            else if (this.SelectedSearchCondition.Type == typeof(DocumentGroup))
            {
                // The keys stay "=" and "!=", but they are shown with the in and not-in labels.
                foreach (DocumentGroup tmpDocGroup in this.documentGroups)
                {
                    this.comboBoxEx_Value.Items.Add(new ComboBoxItem(tmpDocGroup.Id, tmpDocGroup.Name));
                }

                this.comboBoxEx_EqualOperator.Items.AddRange(new ComboBoxItem[]
                {
                        new ComboBoxItem("=",  TextResources.GetText(9010, "in")),
                        new ComboBoxItem("!=", TextResources.GetText(9011, "nicht in"))
                });

                this.comboBoxEx_Value.Visible = true;
            }
            // Selecting the first operator runs comboBoxEx_EqualOperator_SelectedIndexChanged.
            // With an empty list that handler does not run, so the editors keep their previous
            // enabled state.
            if (this.comboBoxEx_EqualOperator.Items.Count > 0)
                this.comboBoxEx_EqualOperator.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the % wildcard hint on the text box only for the pattern operators. It then
        /// disables every value editor for IS NULL and for bool properties. Finally it rebuilds the
        /// sub-condition area, so changing the operator discards existing sub-condition rows.
        /// </summary>
        private void comboBoxEx_EqualOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedOperator == "LIKE" || this.SelectedOperator == "NOT LIKE")
            {
                this.toolTip.SetToolTip(this.textBox_Value, TextResources.GetText(8338, "Nutzen Sie % als Platzhalter"));
            }
            else
            {
                this.toolTip.SetToolTip(this.textBox_Value, null);
            }

            bool enabled = ((this.SelectedOperator != "IS NULL" && this.SelectedSearchCondition.Type != typeof(bool)));

            this.comboBoxEx_Value.Enabled =
                this.flowLayoutPanel_tagSelector.Enabled =
                this.numericUpDown_Value.Enabled =
                this.dateTimePickerEx_Value.Enabled =
                this.textBox_Value.Enabled = enabled;

            CheckAddSubconditionsButton();
        }

        /// <summary>
        /// Disposes and forgets all current sub-condition rows, then sets the height and button.
        /// The add button shows at height 54 only under three conditions: the property is a
        /// document type, a value is chosen, and some sub-condition needs exactly the selected
        /// operator. Otherwise the row returns to a single line of 27.
        /// </summary>
        public void CheckAddSubconditionsButton()
        {
            foreach (SearchControlRow tmpScr in SubConditions)
                tmpScr.Dispose();
            SubConditions.Clear();
            this.tableLayoutPanel_subConditions.Controls.Clear();

            if (this.SelectedSearchCondition.Type == typeof(DocumentType) && GetComboBoxValue() != null)
            {
                if (this.SelectedSearchCondition.SubConditions != null && this.SelectedSearchCondition.SubConditions.Count > 0 && this.SelectedSearchCondition.SubConditions.Any(x => x.SubConditionNeededOperator == this.SelectedOperator))
                {
                    this.Height = 54;
                    this.button_addSubconditon.Visible = true;
                }
                else
                {
                    this.Height = 27;
                    this.button_addSubconditon.Visible = false;
                }
            }
            else
            {
                this.Height = 27;
                this.button_addSubconditon.Visible = false;
            }
        }

        /// <summary>
        /// Returns the raw text, including any % wildcards the user typed.
        /// </summary>
        public string GetStringValue()
        {
            return this.textBox_Value.Text;
        }

        public DateTime GetDateTimeValue()
        {
            return this.dateTimePickerEx_Value.Value;
        }

        /// <summary>
        /// Convert.ToInt32 rounds a decimal to the nearest even integer, so 2.5 becomes 2. With
        /// DecimalPlaces 0 the box normally holds whole numbers.
        /// </summary>
        public int GetIntValue()
        {
            return Convert.ToInt32(this.numericUpDown_Value.Value);
        }

        public string GetSearchTagsValue()
        {
            return this.textBox_tagSelector.Text;
        }

        /// <summary>
        /// Returns null when no value is chosen. Otherwise it returns the key stored when the list
        /// was filled, such as 1 for the digital tachograph entry or a nation's byte value.
        /// </summary>
        public object GetComboBoxValue()
        {
            return (this.comboBoxEx_Value.SelectedItem as ComboBoxItem)?.Key;
        }

        /// <summary>
        /// Offers the child row the sub-conditions that either need no parent value or need the
        /// chosen document type's Guid. Both the needed value and the selected key must be Guids
        /// for the cast. At least one sub-condition must pass this filter, because the new row
        /// selects index 0. The child shares the parent's lists and is marked as a sub-condition.
        /// </summary>
        private void button_addSubconditon_Click(object sender, EventArgs e)
        {
            if (this.SelectedSearchCondition.Type == typeof(DocumentType) && GetComboBoxValue() != null)
            {
                IEnumerable<ISearchCondition> possibleDocTypeProperties = this.SelectedSearchCondition.SubConditions.Where(x => x.SubConditionNeededParentValue == null || (Guid)x.SubConditionNeededParentValue == (Guid)GetComboBoxValue());

                SearchControlRow csr = new SearchControlRow(SearchType, this.existingConditions, possibleDocTypeProperties.ToList(), this.users, this.documentTypes, this.documentGroups, this.selectPanelItems, true);

                csr.OnDeleteCondition += Subcondition_OnDeleteCondition;

                this.tableLayoutPanel_subConditions.Controls.Add(csr);

                SubConditions.Add(csr);

                // Each child adds 35 pixels. Starting from 54, two children give 54 + 35 + 35 =
                // 124.
                this.Height += 35;
            }

            // Runs even when no child was added. It is what shows the AND label and delete button
            // on the new child.
            UpdateExistingConditions(this.existingConditions);
        }

        /// <summary>
        /// Takes the child out of the list and the table and hides its tag window. It then shrinks
        /// the row by the 35 pixels added for that child, so 124 with two children falls back to
        /// 89.
        /// </summary>
        private void Subcondition_OnDeleteCondition(object sender, EventArgs e)
        {
            SearchControlRow row = sender as SearchControlRow;
            this.SubConditions.Remove(row);
            this.tableLayoutPanel_subConditions.Controls.Remove(row);

            row?.SelectTagsForm?.Hide();

            this.Height -= 35;
        }

        /// <summary>
        /// A new value can change which sub-conditions apply, so the sub-condition area is rebuilt
        /// and existing children are dropped.
        /// </summary>
        private void comboBoxEx_Value_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckAddSubconditionsButton();
        }

        #endregion event_handler
        #region merged_from_Designer

        /// <summary>
        /// Disposes the component container, which owns the tooltip, before the base control
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every editor in one flow panel. Hidden editors take no space, so the visible one
        /// sits right after the operator box, and the sub-condition table and add button wrap
        /// below. All event handlers are wired here, including Tab handling on each value editor.
        /// The initial size of 730 by 27 matches the single-line state.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SearchControlRow));
            flowLayoutPanel1 = new FlowLayoutPanel();
            label_And = new Label();
            comboBoxEx_Property = new DradeVik.Windows.Forms.Controls.ComboBoxEx();
            comboBoxEx_EqualOperator = new DradeVik.Windows.Forms.Controls.ComboBoxEx();
            textBox_Value = new TextBox();
            dateTimePickerEx_Value = new DradeVik.Windows.Forms.Controls.DateTimePickerEx();
            numericUpDown_Value = new NumericUpDown();
            comboBoxEx_Value = new DradeVik.Windows.Forms.Controls.ComboBoxEx();
            flowLayoutPanel_tagSelector = new FlowLayoutPanel();
            textBox_tagSelector = new TextBox();
            button_selectTags = new Button();
            button_deleteCondition = new Button();
            tableLayoutPanel_subConditions = new TableLayoutPanel();
            button_addSubconditon = new Button();
            toolTip = new ToolTip(components);
            flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.numericUpDown_Value).BeginInit();
            flowLayoutPanel_tagSelector.SuspendLayout();
            SuspendLayout();
            this.flowLayoutPanel1.Controls.Add(this.label_And);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxEx_Property);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxEx_EqualOperator);
            this.flowLayoutPanel1.Controls.Add(this.textBox_Value);
            this.flowLayoutPanel1.Controls.Add(this.dateTimePickerEx_Value);
            this.flowLayoutPanel1.Controls.Add(this.numericUpDown_Value);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxEx_Value);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel_tagSelector);
            this.flowLayoutPanel1.Controls.Add(this.button_deleteCondition);
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel_subConditions);
            this.flowLayoutPanel1.Controls.Add(this.button_addSubconditon);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(730, 27);
            this.flowLayoutPanel1.TabIndex = 0;
            this.label_And.AutoSize = true;
            this.label_And.Location = new System.Drawing.Point(0, 7);
            this.label_And.Margin = new Padding(0, 7, 0, 0);
            this.label_And.Name = "label_And";
            this.label_And.Size = new System.Drawing.Size(31, 13);
            this.label_And.TabIndex = 0;
            this.label_And.Text = TextResources.GetText(9012, "UND");
            this.label_And.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.comboBoxEx_Property.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboBoxEx_Property.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBoxEx_Property.DisplayMember = "PropertyText";
            this.comboBoxEx_Property.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxEx_Property.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx_Property.FormattingEnabled = true;
            this.comboBoxEx_Property.ItemHeight = 15;
            this.comboBoxEx_Property.Location = new System.Drawing.Point(34, 3);
            this.comboBoxEx_Property.Name = "comboBoxEx_Property";
            this.comboBoxEx_Property.Size = new System.Drawing.Size(121, 21);
            this.comboBoxEx_Property.TabIndex = 1;
            this.comboBoxEx_Property.TabletMode = false;
            this.comboBoxEx_Property.Tag = "";
            this.comboBoxEx_Property.SelectedIndexChanged +=
                new EventHandler(comboBoxEx_Property_SelectedIndexChanged);
            this.comboBoxEx_EqualOperator.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboBoxEx_EqualOperator.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBoxEx_EqualOperator.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxEx_EqualOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx_EqualOperator.FormattingEnabled = true;
            this.comboBoxEx_EqualOperator.ItemHeight = 15;
            this.comboBoxEx_EqualOperator.Location = new System.Drawing.Point(161, 3);
            this.comboBoxEx_EqualOperator.Name = "comboBoxEx_EqualOperator";
            this.comboBoxEx_EqualOperator.Size = new System.Drawing.Size(113, 21);
            this.comboBoxEx_EqualOperator.TabIndex = 2;
            this.comboBoxEx_EqualOperator.TabletMode = false;
            this.comboBoxEx_EqualOperator.SelectedIndexChanged +=
                new EventHandler(comboBoxEx_EqualOperator_SelectedIndexChanged);
            this.textBox_Value.Location = new System.Drawing.Point(280, 3);
            this.textBox_Value.Name = "textBox_Value";
            this.textBox_Value.Size = new System.Drawing.Size(280, 20);
            this.textBox_Value.TabIndex = 3;
            this.textBox_Value.PreviewKeyDown += new PreviewKeyDownEventHandler(HandlePreviewKeyDown);
            this.dateTimePickerEx_Value.DisplayWeekNumbers = false;
            this.dateTimePickerEx_Value.Format = DateTimePickerFormat.Short;
            this.dateTimePickerEx_Value.Location = new System.Drawing.Point(3, 30);
            this.dateTimePickerEx_Value.Name = "dateTimePickerEx_Value";
            this.dateTimePickerEx_Value.Size = new System.Drawing.Size(280, 20);
            this.dateTimePickerEx_Value.TabIndex = 4;
            this.dateTimePickerEx_Value.PreviewKeyDown += new PreviewKeyDownEventHandler(HandlePreviewKeyDown);
            this.numericUpDown_Value.Location = new System.Drawing.Point(289, 30);
            this.numericUpDown_Value.Maximum = new decimal(new int[]
            {
                2147483647,
                0,
                0,
                0
            });
            this.numericUpDown_Value.Minimum = new decimal(new int[]
            {
                2147483647,
                0,
                0,
                -2147483648
            });
            this.numericUpDown_Value.Name = "numericUpDown_Value";
            this.numericUpDown_Value.Size = new System.Drawing.Size(280, 20);
            this.numericUpDown_Value.TabIndex = 5;
            this.numericUpDown_Value.PreviewKeyDown += new PreviewKeyDownEventHandler(HandlePreviewKeyDown);
            this.comboBoxEx_Value.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboBoxEx_Value.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBoxEx_Value.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxEx_Value.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx_Value.FormattingEnabled = true;
            this.comboBoxEx_Value.ItemHeight = 15;
            this.comboBoxEx_Value.Location = new System.Drawing.Point(3, 56);
            this.comboBoxEx_Value.Name = "comboBoxEx_Value";
            this.comboBoxEx_Value.Size = new System.Drawing.Size(280, 21);
            this.comboBoxEx_Value.TabIndex = 6;
            this.comboBoxEx_Value.TabletMode = false;
            this.comboBoxEx_Value.SelectedIndexChanged +=
                new EventHandler(comboBoxEx_Value_SelectedIndexChanged);
            this.comboBoxEx_Value.PreviewKeyDown += new PreviewKeyDownEventHandler(HandlePreviewKeyDown);
            this.flowLayoutPanel_tagSelector.Controls.Add(this.textBox_tagSelector);
            this.flowLayoutPanel_tagSelector.Controls.Add(this.button_selectTags);
            this.flowLayoutPanel_tagSelector.Location = new System.Drawing.Point(286, 53);
            this.flowLayoutPanel_tagSelector.Margin = new Padding(0);
            this.flowLayoutPanel_tagSelector.Name = "flowLayoutPanel_tagSelector";
            this.flowLayoutPanel_tagSelector.Size = new System.Drawing.Size(280, 27);
            this.flowLayoutPanel_tagSelector.TabIndex = 7;
            this.textBox_tagSelector.Location = new System.Drawing.Point(3, 3);
            this.textBox_tagSelector.Name = "textBox_tagSelector";
            this.textBox_tagSelector.Size = new System.Drawing.Size(245, 20);
            this.textBox_tagSelector.TabIndex = 0;
            this.textBox_tagSelector.KeyDown += new KeyEventHandler(textBox_tagSelector_KeyDown);
            this.textBox_tagSelector.PreviewKeyDown += new PreviewKeyDownEventHandler(HandlePreviewKeyDown);
            this.button_selectTags.Image = ((System.Drawing.Image)resources.GetObject("button_selectTags.Image"));
            this.button_selectTags.Location = new System.Drawing.Point(254, 3);
            this.button_selectTags.Name = "button_selectTags";
            this.button_selectTags.Size = new System.Drawing.Size(20, 20);
            this.button_selectTags.TabIndex = 1;
            this.button_selectTags.TabStop = false;
            this.button_selectTags.UseVisualStyleBackColor = true;
            this.button_selectTags.Click += new EventHandler(button_selectTags_Click);
            this.button_deleteCondition.FlatAppearance.BorderSize = 0;
            this.button_deleteCondition.FlatStyle = FlatStyle.Flat;
            this.button_deleteCondition.Image = ((System.Drawing.Image)resources.GetObject("button_deleteCondition.Image"));
            this.button_deleteCondition.Location = new System.Drawing.Point(569, 56);
            this.button_deleteCondition.Name = "button_deleteCondition";
            this.button_deleteCondition.Size = new System.Drawing.Size(20, 20);
            this.button_deleteCondition.TabIndex = 8;
            this.button_deleteCondition.TabStop = false;
            this.button_deleteCondition.UseVisualStyleBackColor = true;
            this.button_deleteCondition.Click += new EventHandler(button_deleteCondition_Click);
            this.tableLayoutPanel_subConditions.AutoSize = true;
            this.tableLayoutPanel_subConditions.ColumnCount = 1;
            this.tableLayoutPanel_subConditions.ColumnStyles.Add(
                new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_subConditions.Location = new System.Drawing.Point(30, 80);
            this.tableLayoutPanel_subConditions.Margin = new Padding(30, 0, 0, 0);
            this.tableLayoutPanel_subConditions.MinimumSize = new System.Drawing.Size(700, 0);
            this.tableLayoutPanel_subConditions.Name = "tableLayoutPanel_subConditions";
            this.tableLayoutPanel_subConditions.RowCount = 1;
            this.tableLayoutPanel_subConditions.RowStyles.Add(
                new RowStyle());
            this.tableLayoutPanel_subConditions.Size = new System.Drawing.Size(700, 0);
            this.tableLayoutPanel_subConditions.TabIndex = 10;
            this.button_addSubconditon.Image =
                new Bitmap(
                    ResourceTPlusV3.hinzufuegen_16,
                    15,
                    15);
            this.button_addSubconditon.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_addSubconditon.Location = new System.Drawing.Point(3, 83);
            this.button_addSubconditon.Name = "button_addSubconditon";
            this.button_addSubconditon.Size = new System.Drawing.Size(200, 23);
            this.button_addSubconditon.TabIndex = 9;
            this.button_addSubconditon.Text = TextResources.GetText(9013, "Unterbedingung hinzufügen");
            this.button_addSubconditon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_addSubconditon.UseVisualStyleBackColor = true;
            this.button_addSubconditon.Click += new EventHandler(button_addSubconditon_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(this.flowLayoutPanel1);
            MinimumSize = new System.Drawing.Size(730, 0);
            Name = "SearchControlRow";
            Size = new System.Drawing.Size(730, 27);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.numericUpDown_Value).EndInit();
            this.flowLayoutPanel_tagSelector.ResumeLayout(false);
            this.flowLayoutPanel_tagSelector.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Holds the tooltip so Dispose can release it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Fills the row and lays out all its child controls in order.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanel1;

        private Label label_And;

        private DradeVik.Windows.Forms.Controls.ComboBoxEx comboBoxEx_Property;
        private DradeVik.Windows.Forms.Controls.ComboBoxEx comboBoxEx_EqualOperator;
        private TextBox textBox_Value;
        private DradeVik.Windows.Forms.Controls.DateTimePickerEx dateTimePickerEx_Value;
        private NumericUpDown numericUpDown_Value;
        private DradeVik.Windows.Forms.Controls.ComboBoxEx comboBoxEx_Value;
        private FlowLayoutPanel flowLayoutPanel_tagSelector;
        private TextBox textBox_tagSelector;
        private Button button_selectTags;
        private Button button_deleteCondition;
        /// <summary>
        /// Shows the % wildcard hint on textBox_Value for the pattern operators.
        /// </summary>
        private ToolTip toolTip;
        private Button button_addSubconditon;
        /// <summary>
        /// A single-column table that holds the child rows, indented by a 30-pixel left margin.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel_subConditions;

        #endregion merged_from_Designer

        #endregion user_events
    }

    #endregion object_classes
}
