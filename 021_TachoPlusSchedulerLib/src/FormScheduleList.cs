/*
 * Shows schedule items (appointments and tasks) from the database in an ObjectListView, filtered
 * by date range, type, task status, category, active flag and chosen users, drivers and vehicles,
 * with a text filter applied on top inside the grid. The Load handler detaches the filter-change
 * handlers, builds the columns, fills the category combo, loads the items once and then reattaches
 * the handlers. From then on every filter change calls LoadScheduleItems, which queries the loader
 * again and rebinds the grid. Entity IDs come either from SetScheduleItemObjects, which take
 * precedence, or from the entity tree dialog, which clears those outside IDs. Report and e-mail
 * output go to caller-supplied callbacks, and their buttons are hidden when no callback is set.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TachoPlus.SharedControls.TreeControls;
using GaltaFen.DataContract;
using static DradeVik.Windows.Forms.Controls.LabelWithCloseButton;

namespace TachoPlus.SchedulerLib {
	public partial class FormScheduleList : Form {
		private ScheduleCategoryLoader _scheduleCategoryLoader;
		/// <summary>
		/// Queries, saves (the Active checkbox), deletes and checks series membership of schedule
		/// items.
		/// </summary>
		private ScheduleItemLoader _itemLoader;
		/// <summary>
		/// Result of the last LoadScheduleItems, which replaces it on every call; deletes remove
		/// entries from it in place, and it is the list handed to the report callbacks.
		/// </summary>
		public List<ScheduleItem> ListScheduleItems { get; set; }

		/// <summary>
		/// Created once while an entity filter is active and nulled again when the filter is
		/// emptied, so a later filter gets a fresh label.
		/// </summary>
		private LabelWithCloseButton _resetEntitiesFilterlabel;
		private Label               _entitiesLabel;
		private ToolTip             _tooltip;

		private List<ScheduleCategory> _scheduleCategories;

		private const int              IconSize = 20;
		/// <summary>
		/// Row height is this many times the height of one rendered date string.
		/// </summary>
		private const int              NumberOfLinesInList = 3;
		private const int              numOfEntitiesToShowUnderCategories = 10;
		/// <summary>
		/// IDs set from outside through SetScheduleItemObjects; while any of the three is non-null
		/// they are used instead of the user's picks, and the entity dialog nulls them on OK.
		/// </summary>
		private List<long>             _usedUserIDs;
		private List<long>             _usedDriverIDs;
		private List<long>             _usedVehiclesIDs;
		/// <summary>
		/// Passed on to the edit dialog when adding or editing a single item.
		/// </summary>
		private EntityFilter           _group;

		/// <summary>
		/// Picks from the entity tree dialog, or the logged-in user when set by SetCurrentUser;
		/// their Keys become the ID filters.
		/// </summary>
		private List<EntityFilter> _selectedUsers;
		private List<EntityFilter> _selectedDrivers;
		private List<EntityFilter> _selectedVehicles;

		/// <summary>
		/// Missing dates default to twelve months back and six months ahead, e.g. on 10 March the
		/// range runs from 10 March of the year before to 10 September. Nothing is loaded here;
		/// that waits for the Load event.
		/// </summary>
		public FormScheduleList(DateTime? filterStart = null, DateTime? filterEnd = null) {
			InitializeComponent();

			Icon = ResourceTPlusV3.symb_tachoplusv3;
			buttonApplyFilter.Image = ResourceTPlusV3.filter_20;
			buttonAddSchedule.Image = ResourceTPlusV3.hinzufuegen_20;
			btnDeleteSchedule.Image = ResourceTPlusV3.loeschen_20;
			btnOk.Image = ResourceTPlusV3.ok_20;
			// The e-mail icon is scaled to two pixels less than the PDF icon's height.
			buttonPdfPerEmail.Image = GraphicsUtils.ResizeBitmap(ResourceTPlusV3.email_48, ResourceTPlusV3.pdf_20.Height - 2);
			buttonReportPrint.Image = ResourceTPlusV3.drucken_20;

			dateTimePickerStart.Value = filterStart ?? DateTime.Now.AddMonths(-12);
			dateTimePickerStop.Value  = filterEnd ?? DateTime.Now.AddMonths(6);

			_scheduleCategoryLoader = new ScheduleCategoryLoader(MainProperties.ConnectionString);
			_itemLoader             = new ScheduleItemLoader(MainProperties.ConnectionString);
			_tooltip = new ToolTip();

			_tooltip.SetToolTip(btnSearch, TextResources.GetText(6532, "Aktualisieren"));

			// Obrebex builds use the CZV wording for the qualification checkbox.
			if (CompilationFlags.IsObrebex) {
				checkBoxShowAllBKFQ.Text = TextResources.GetText(8130, "Alle CZV Termine anzeigen (auch wenn das Datum in der Vergangenheit liegt)");
			}
		}

		/// <summary>
		/// After the first Load the date handlers are attached, so each changed picker value
		/// already triggers a reload before the full Load routine runs again; that routine also
		/// rebuilds the columns, refills the categories and checks the BKFQ box.
		/// </summary>
		public void SetFilterDates(DateTime? filterStart = null, DateTime? filterEnd = null) {
			dateTimePickerStart.Value = filterStart ?? DateTime.Now.AddMonths(-12);
			dateTimePickerStop.Value  = filterEnd ?? DateTime.Now.AddMonths(6);
			// Refresh the list with new filter dates
			FormScheduleList_Load(null, null);
		}

		/// <summary>
		/// The date format joins the culture's short date and short time patterns, e.g.
		/// "{0:dd.MM.yyyy} {0:HH:mm}" under German settings. Now rendered in the list font gives
		/// the row height (three text heights) and the start column's minimum width (text width
		/// plus 30 px).
		/// </summary>
		private void SetupGrid(ObjectListView olvList) {
			string dateFormat = "{0:" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + "} " + "{0:" + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern + "}";
			Size dateSize = TextRenderer.MeasureText(string.Format(dateFormat, DateTime.Now), olvList.Font);
			olvList.HeaderFormatStyle = new HeaderFormatStyle();
			olvList.HeaderFormatStyle.SetBackColor(SystemColors.Control);
			olvList.RowHeight = dateSize.Height * NumberOfLinesInList;

			var startDateColumn = new OLVColumn(TextResources.GetText(77, "Anfang"), "StartDateTime");
			startDateColumn.AspectToStringFormat = dateFormat;
			startDateColumn.CellVerticalAlignment = StringAlignment.Near;
			// A new 20×20 bitmap is made on each call; types other than Task and Appointment get
			// no icon.
			startDateColumn.ImageGetter = rowObject => {
				var item = rowObject as ScheduleItem;
				Image image = null;
				if (item != null) {
					if (item.Type == ScheduleItemType.Task) {
						image = ResourceTPlusV3.kalender_haken_48;
					} else if (item.Type == ScheduleItemType.Appointment) {
						image = ResourceTPlusV3.kalender_48;
					}
				}

				return image == null ? null : new Bitmap(image, new Size(IconSize, IconSize));
			};

			// Columns are cleared first because Load can run more than once.
			olvList.Columns.Clear();
			startDateColumn.MinimumWidth = dateSize.Width + 30;
			olvList.Columns.Add(startDateColumn);

			var titleColumn = new OLVColumn(TextResources.GetText(7565, "Titel / Beschreibung"), "Title");
			titleColumn.Renderer = CreateTitleDescribedTaskRenderer(olvList);
			titleColumn.WordWrap = true;
			titleColumn.FillsFreeSpace = true;
			olvList.Columns.Add(titleColumn);


			// Has no header and no aspect; it only shows an icon when OccurrenceType ranks above
			// Once in the enum.
			var recurrentIconColumn = new OLVColumn("", "");
			recurrentIconColumn.CellVerticalAlignment = StringAlignment.Near;
			recurrentIconColumn.ImageGetter = rowObject => {
				if (rowObject is ScheduleItem && ((ScheduleItem)rowObject).OccurrenceType > ScheduleItemOccurrenceType.Once) {
					return ResourceTPlusV3.aktualisieren_20;
				}

				return null;
			};

			olvList.Columns.Add(recurrentIconColumn);

			var categoryColumn = new OLVColumn(TextResources.GetText(7566, "Kategorie / Quelle"), "Category");
			categoryColumn.Renderer = CreateCategoryDescribedTaskRenderer(olvList);
			// Shows a 16×16 swatch in the category's colour; categories without a colour get none.
			categoryColumn.ImageGetter = rowObject => {
				var item = rowObject as ScheduleItem;
				if (item != null && item.Category != null && item.Category.ColorAsRgb.HasValue) {
					return Utils.GetImageWithColor(Color.FromArgb(item.Category.ColorAsRgb.Value), 16, 16);
				}

				return null;
			};
			categoryColumn.WordWrap = true;
			categoryColumn.FillsFreeSpace = true;
			olvList.Columns.Add(categoryColumn);

			var isSystemColumn = new OLVColumn(TextResources.GetText(2924, "System"), "IsSystem");
			isSystemColumn.CellVerticalAlignment = StringAlignment.Near;
			isSystemColumn.CheckBoxes = true;
			isSystemColumn.IsEditable = false;
			olvList.Columns.Add(isSystemColumn);

			var isActiveColumn = new OLVColumn(TextResources.GetText(1204, "Aktiv"), "IsActive");
			isActiveColumn.CellVerticalAlignment = StringAlignment.Near;
			isActiveColumn.CheckBoxes = true;
			olvList.Columns.Add(isActiveColumn);

			// Only the Active column is handled: ticking or unticking it saves the row to the
			// database at once. The System column is read-only and never reaches here.
			olvList.SubItemChecking += (sender, args) => {
				var row = args.RowObject as ScheduleItem;
				if (row != null) {
					if (args.Column.AspectName == "IsActive") {
						row.IsActive = args.NewValue == CheckState.Checked;
						_itemLoader.Save(row);
					}
				}
			};
		}

		/// <summary>
		/// Reuses the title renderer's fonts and spacing but replaces the description with the
		/// item's drivers, vehicles and users, up to numOfEntitiesToShowUnderCategories names.
		/// </summary>
		private DescribedTaskRenderer CreateCategoryDescribedTaskRenderer(ObjectListView olvList) {
			DescribedTaskRenderer renderer = CreateTitleDescribedTaskRenderer(olvList);
			renderer.DescriptionAspectName = "";
			renderer.DescriptionAspectGetter = rowObject => {
				var row = rowObject as ScheduleItem; 
				string entitiesString = ""; 
				if(row != null) {
					entitiesString = Utils.GetScheduleItemEntitiesDescription(row.DriverList, row.VehicleList, row.UserList, numOfEntitiesToShowUnderCategories);
				} 
				return entitiesString; 
			};
			return renderer;
		}

		private DescribedTaskRenderer CreateTitleDescribedTaskRenderer(ObjectListView olvList) {
			// The title is drawn in a bold copy of the list font and the Description property
			// below it in the plain list font.
			var renderer = new DescribedTaskRenderer {
				DescriptionAspectName = "Description",
				TitleFont = new Font(olvList.Font.FontFamily, olvList.Font.Size, FontStyle.Bold),
				DescriptionFont = olvList.Font,
				ImageTextSpace = 8,
				TitleDescriptionSpace = 1
			};
			renderer.UseGdiTextRendering = true;
			return renderer;
		}

		private void BindObjectsToList() {
			// SetObjects replaces the grid's model list, while UpdateList only rebuilds from the
			// list it already holds, which covers in-place removals.
			olvScheduleList.SetObjects(ListScheduleItems);
		}

		private void UpdateList() {
			olvScheduleList.BuildList();
		}

		private void buttonAddSchedule_Click(object sender, EventArgs e) {
			AddEditSchedule();
		}

		/// <summary>
		/// Every selected row goes to the dialog, each paired with a null date. On OK the dialog's
		/// remaining items are compared with the originals and the items GetListOfObjectsNotInList
		/// reports are dropped from ListScheduleItems. When the dialog list is null or empty, all
		/// originals are dropped. A full reload follows.
		/// </summary>
		private void EditSchedules(List<ScheduleItem> items) {
			using (FormEditSchedule frmEditSchedule = new FormEditSchedule()) {

				var listBefore = items.ToList();
				var list = new List<Tuple<DateTime?, ScheduleItem>>();
				foreach (var item in items) {
					list.Add(new Tuple<DateTime?, ScheduleItem>(null, item));
				}
				frmEditSchedule.ListScheduleItem = list;
				frmEditSchedule.StartPosition = FormStartPosition.CenterParent;
				frmEditSchedule.ShowDialog(this);

				if(frmEditSchedule.DialogResult == DialogResult.OK) {
					var listEnd = frmEditSchedule.ListScheduleItem?.Count > 0 ? listBefore.GetListOfObjectsNotInList(frmEditSchedule.ListScheduleItem.Select(x => x.Item2).ToList()) : listBefore;

					foreach (var item in listEnd) {
						_ = ListScheduleItems.RemoveAll(x => x.Id == item.Id);
					}

					LoadScheduleItems();
				}
			}
		}

		/// <summary>
		/// A null item opens the dialog for a new entry; the list is reloaded only when the dialog
		/// returns OK.
		/// </summary>
		private void AddEditSchedule(ScheduleItem item = null) {
			using (FormEditSchedule frmEditSchedule = new FormEditSchedule()) {
				frmEditSchedule.CurrentScheduleItem = item;
				frmEditSchedule.StartPosition = FormStartPosition.CenterParent;
				frmEditSchedule.Group = _group;
				if (frmEditSchedule.ShowDialog(this) == DialogResult.OK) {
					LoadScheduleItems();
					olvScheduleList.BuildList(false);
				}
			}
		}

		/// <summary>
		/// Reads every filter control and queries anew. A null type means "all", and both dates are
		/// cut to midnight. The first combo entry, which carries no Item, means no category filter.
		/// </summary>
		private void LoadScheduleItems() {
			ScheduleItemType? type = null;
			if (radioButtonTask.Checked) {
				type = ScheduleItemType.Task;
			} else if (radioButtonAppointment.Checked) {
				type = ScheduleItemType.Appointment;
			}

			DateTime fromDate = dateTimePickerStart.Value.Date;
			DateTime toDate   = dateTimePickerStop.Value.Date;

			ScheduleCategory category = null;
			var              item     = comboBoxCategories.SelectedItem as ImageComboBoxItem;
			
			if (item?.Item != null) {
				category = (ScheduleCategory)item.Item;
			}

			bool? isDone = null;
			// Status only counts for tasks: Done gives true, Undone false, and "All" leaves it
			// null.
			if (type == ScheduleItemType.Task) {
				if (!radioButtonAllStatuses.Checked) {
					isDone = radioButtonDone.Checked;
				}
			}

			// Null when inactive items are wanted; true limits the query to active ones.
			bool? onlyActive = checkBoxShowInactive.Checked ? null : true;
			
			List<long> userIds, driverIds, vehicleIds;
			// Outside IDs win as soon as any of the three lists is set; otherwise the dialog picks
			// are used, and a missing pick list stays null.
			if (_usedUserIDs == null && _usedDriverIDs == null && _usedVehiclesIDs == null) {
				userIds              = _selectedUsers?.Select(x => x.Key).ToList();
				driverIds = _selectedDrivers?.Select(x => x.Key).ToList();
				vehicleIds            = _selectedVehicles?.Select(x => x.Key).ToList();
			} else {
				userIds              = _usedUserIDs;
				driverIds = _usedDriverIDs;
				vehicleIds            = _usedVehiclesIDs;
			}
			
			ListScheduleItems = GetList(type, fromDate, toDate, userIds, driverIds, vehicleIds, onlyActive, category, isDone);
			// Unless all are asked for, driver qualification (BKFQ/CZV) items dated before today
			// are left out.
			if (!checkBoxShowAllBKFQ.Checked) {
				ListScheduleItems.RemoveAll(x => x.Category?.Type == TaskCategoryType.DriverQualificationWarning && x.StartDateTime < DateTime.Today);
			}

			BindObjectsToList();
		}

		private List<ScheduleItem> GetList(ScheduleItemType? type, DateTime fromDate, DateTime toDate, List<long> userIds, List<long> driverIds, List<long> vehicleIds, bool? onlyActive, ScheduleCategory category, bool? isDone) {
			return this._itemLoader.GetScheduleItems(type, fromDate, toDate, userIds, driverIds, vehicleIds, null, onlyActive, isDone, category, null, null, true, true, true);
		}

		/// <summary>
		/// Sets the outside entity filter without reloading; it takes effect at the next
		/// LoadScheduleItems, e.g. during Load. A non-empty description hides the entity picker and
		/// its panel and is shown in their place.
		/// </summary>
		public void SetScheduleItemObjects(List<long> userIDs, List<long> driverIDs, List<long> vehiclesIDs, string setDescription, EntityFilter group) {
			bool isEmptyDescription = string.IsNullOrEmpty(setDescription);
			linkLabelUser.Visible = isEmptyDescription;
			flowLayoutPanelEntities.Visible = isEmptyDescription;
			label_specialSearchDescription.Text = setDescription;
			_usedUserIDs    = userIDs;
			_usedDriverIDs  = driverIDs;
			_usedVehiclesIDs = vehiclesIDs;
			_group = group;
		}

		/// <summary>
		/// Assumes GetCategoriesBoxItems yields at least one item, because the first entry is
		/// renamed to "all categories". Clearing the items drops the previous selection.
		/// </summary>
		private void LoadCategories() {
			_scheduleCategories = _scheduleCategoryLoader.GetAll();
			var itemList        = Utils.GetCategoriesBoxItems(_scheduleCategories);
			comboBoxCategories.Items.Clear();
			comboBoxCategories.Items.AddRange(itemList);
			comboBoxCategories.Items[0].Text = TextResources.GetText(7568, "Alle Kategorien");
		}

		/// <summary>
		/// Acts only inside the grid, with no database query; empty text removes the extra filter.
		/// </summary>
		public void FilterList(string txt) {
			var filters = new List<IModelFilter>();
			if (!string.IsNullOrEmpty(txt)) {
				filters.Add(new TextMatchFilter(olvScheduleList, txt));
			}

			olvScheduleList.AdditionalFilter = filters.Count == 0 ? null : new CompositeAllFilter(filters);
		}

		private void SetCurrentUser() {
			var entityFilter = new EntityFilter(MainProperties.UserId, MainProperties.UserLogin) {Type = EntityType.User};
			_selectedUsers = new List<EntityFilter> {entityFilter};
			SetFilterEntities();
		}

		/// <summary>
		/// With any entity chosen, the reset label is added once and the description label
		/// replaced. With none, both labels are taken out and their fields nulled.
		/// </summary>
		private void SetFilterEntities() {
			if (this._selectedUsers?.Count > 0 || this._selectedDrivers?.Count > 0 || this._selectedVehicles?.Count > 0) {
				AddLabelWithCloseButton();
				AddEntitiesLabel(Utils.GetScheduleItemEntitiesDescription(_selectedDrivers, _selectedVehicles, _selectedUsers, numOfEntitiesToShowUnderCategories));
			} else {
				this.RemoveEntitiesLabel();
				if (this._resetEntitiesFilterlabel != null && this.flowLayoutPanelEntities.Controls.Contains(this._resetEntitiesFilterlabel)) {
					this.flowLayoutPanelEntities.Controls.Remove(this._resetEntitiesFilterlabel);
				}

				this._entitiesLabel            = null;
				this._resetEntitiesFilterlabel = null;
			}
		}

		private void RemoveEntitiesLabel() {
			if (_entitiesLabel != null && this.flowLayoutPanelEntities.Controls.Contains(this._entitiesLabel)) {
				this.flowLayoutPanelEntities.Controls.Remove(_entitiesLabel);
			}
		}

		/// <summary>
		/// The label is added before its width is computed, because only then has the flow panel
		/// placed it. E.g. on an 822 px panel with the label at x 150 it gets 672 px and ends in an
		/// ellipsis when the text is longer.
		/// </summary>
		private void AddEntitiesLabel(String text) {
			this.RemoveEntitiesLabel();

			this._entitiesLabel           = new Label();
			this._entitiesLabel.Text      = text;
			this._entitiesLabel.AutoSize  = false;
			this._entitiesLabel.AutoEllipsis = true;
			this.flowLayoutPanelEntities.Controls.Add(this._entitiesLabel);
			int w = flowLayoutPanelEntities.Width - this._entitiesLabel.Location.X;//Width of len external panel
			this._entitiesLabel.Size = new Size(w, flowLayoutPanelEntities.Size.Height);
		}

		private void AddLabelWithCloseButton() {
			if (this._resetEntitiesFilterlabel == null) {
				this._resetEntitiesFilterlabel           = new LabelWithCloseButton();
				this._resetEntitiesFilterlabel.LabelText  = "";
				// Clearing all three picks also removes this label through SetFilterEntities, then
				// reloads without an entity filter.
				this._resetEntitiesFilterlabel.CloseAction = button => {
					this._selectedUsers = null;
					this._selectedDrivers = null;
					this._selectedVehicles = null;
					this.SetFilterEntities();
					this.LoadScheduleItems();
				};
				this.flowLayoutPanelEntities.Controls.Add(this._resetEntitiesFilterlabel);
			}
		}

		/// <summary>
		/// Order matters: the handlers are detached before the categories are filled and the BKFQ
		/// box is checked, so neither triggers a load, and one explicit load runs before they are
		/// reattached. Past qualification items are therefore shown by default after each Load.
		/// </summary>
		private void FormScheduleList_Load(object sender, EventArgs e) {
			RemoveEventsThatTriggerLoadItems();
			this.SetupGrid(this.olvScheduleList);
			this.LoadCategories();
			this.linkLabelUser.Visible = true;
			checkBoxShowAllBKFQ.Checked = true;
			this.SetFilterEntities();
			this.LoadScheduleItems();
			AddEventsThatTriggerLoadItems();
			ShowHideButtons();
		}

		private void RemoveEventsThatTriggerLoadItems() {
			this.dateTimePickerStart.ValueChanged                   -= this.dateTimePicker_ValueChanged;
			this.dateTimePickerStop.ValueChanged                    -= this.dateTimePicker_ValueChanged;
			this.radioButtonTask.CheckedChanged                     -= this.radioButtonTask_CheckedChanged;
			this.radioButtonAppointment.CheckedChanged              -= this.radioButtonTaskAppointment_CheckedChanged;
			this.comboBoxCategories.TextChanged                     -= this.comboBoxCategories_TextChanged;
			this.checkBoxShowAllBKFQ.CheckedChanged              -= this.CheckBoxShowAllBKFQ_CheckedChanged;
		}

		private void AddEventsThatTriggerLoadItems() {
			this.dateTimePickerStart.ValueChanged                   += this.dateTimePicker_ValueChanged;
			this.dateTimePickerStop.ValueChanged                    += this.dateTimePicker_ValueChanged;
			this.radioButtonTask.CheckedChanged                     += this.radioButtonTask_CheckedChanged;
			this.radioButtonAppointment.CheckedChanged              += this.radioButtonTaskAppointment_CheckedChanged;
			this.comboBoxCategories.TextChanged                     += this.comboBoxCategories_TextChanged;
			this.checkBoxShowAllBKFQ.CheckedChanged              += this.CheckBoxShowAllBKFQ_CheckedChanged;
		}

		private void ShowHideButtons() {
			// The callbacks must be assigned before Load for their buttons to appear.
			buttonPdfPerEmail.Visible = SendEmailPdf != null;
			buttonReportPrint.Visible = PrintReport != null;
		}

		private void olvScheduleList_ItemActivate(object sender, EventArgs e) {
			EditSchedules(olvScheduleList.SelectedObjects.Cast<ScheduleItem>().ToList());
		}

		private void btnSearch_Click(object sender, EventArgs e) {
			LoadScheduleItems();
		}

		private void buttonApplyFilter_Click(object sender, EventArgs e) {
			FilterList(textBoxSearch.Text);
		}

		private void btnOk_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// The selection is split into series members and single items. One Yes/No/Cancel prompt
		/// covers all series members and names the first title, plus ", ..." when there are more.
		/// Yes deletes whole series and forces a full reload, since other occurrences leave the
		/// list too. No deletes only the selected occurrences and removes them locally. Cancel
		/// returns before single items are touched.
		/// </summary>
		private void btnDeleteSchedule_Click(object sender, EventArgs e) {
			List<ScheduleItem> listItemInSeries = new List<ScheduleItem>();
			List<ScheduleItem> listSingleItems = new List<ScheduleItem>();
			foreach (ScheduleItem item in olvScheduleList.SelectedObjects) {
				if (item != null) {
					if (this._itemLoader.IsItemInSeries(item)) {
						listItemInSeries.Add(item);
					} else {
						listSingleItems.Add(item);
					}
				}
			}
			bool alreadyRefresh = false;
			if (listItemInSeries.Count > 0) {
				string itemTitle2 = listItemInSeries.First().Title;
				if (listItemInSeries.Count > 1) {
					itemTitle2 += ", ...";
				}
				DialogResult Dr = MessageBoxEx.Show(this, TextResources.GetText(8562, "Möchten Sie alle Wiederholungen des Termins \"{0}\" löschen (Ja) oder nur die ausgewählte Wiederholung (Nein)?", itemTitle2), TextResources.GetText(8563, "Wiederholung löschen"), MessageBoxButtons.YesNoCancel);

				if (Dr == DialogResult.Yes) {
					_itemLoader.Delete(listItemInSeries, true);
					alreadyRefresh = true;
				} else if (Dr == DialogResult.No) {
					_itemLoader.Delete(listItemInSeries, false);
					ListScheduleItems.RemoveAll(x => listItemInSeries.Exists(y => y.Id == x.Id));
				} else {
					return;
				}
			}
			if (listSingleItems.Count > 0) {
				_itemLoader.Delete(listSingleItems);
				ListScheduleItems.RemoveAll(x => listSingleItems.Exists(y => y.Id == x.Id));
			}
			if (alreadyRefresh) {
				this.LoadScheduleItems();
			} else {
				UpdateList();
			}
		}

		private void textBoxSearch_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				FilterList(textBoxSearch.Text);
			}
		}

		/// <summary>
		/// Filters on each keystroke, inside the grid only.
		/// </summary>
		private void textBoxSearch_TextChanged(object sender, EventArgs e) {
			FilterList(textBoxSearch.Text);
		}

		/// <summary>
		/// Categories are refilled however the dialog closes, which also resets the combo
		/// selection.
		/// </summary>
		private void linkLabelManageCategories_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			var frmCategoriesList = new FormScheduleCategoriesList();
			frmCategoriesList.StartPosition = FormStartPosition.CenterParent;
			frmCategoriesList.ShowDialog(this);
			this.LoadCategories();
		}

		/// <summary>
		/// The dialog opens with the current picks. On OK they replace the old picks and the
		/// outside IDs are nulled so the picks apply. The list is reloaded even when the dialog is
		/// cancelled.
		/// </summary>
		private void linkLabelUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			var entitiesTreeForm = new EntitiesTreeForm();
			entitiesTreeForm.SetEntityTabVisible(EntityType.User, true);
			entitiesTreeForm.SetEntityTabVisible(EntityType.Driver, true);
			entitiesTreeForm.SetEntityTabVisible(EntityType.Vehicle, true);
			entitiesTreeForm.SetEntitiesSelectedForType(EntityType.User, _selectedUsers);
			entitiesTreeForm.SetEntitiesSelectedForType(EntityType.Driver, _selectedDrivers);
			entitiesTreeForm.SetEntitiesSelectedForType(EntityType.Vehicle, _selectedVehicles);
			entitiesTreeForm.StartPosition = FormStartPosition.CenterParent;
			if (entitiesTreeForm.ShowDialog(this) == DialogResult.OK) {
				_selectedUsers = entitiesTreeForm.GetEntitiesSelectedForType(EntityType.User);
				_selectedDrivers = entitiesTreeForm.GetEntitiesSelectedForType(EntityType.Driver);
				_selectedVehicles = entitiesTreeForm.GetEntitiesSelectedForType(EntityType.Vehicle);
				SetFilterEntities();
				_usedUserIDs = null;
				_usedDriverIDs = null;
				_usedVehiclesIDs = null;
			}

			LoadScheduleItems();
		}

		/// <summary>
		/// The status row is visible only while Task is selected. The designer also wires this
		/// handler to the "all types" radio.
		/// </summary>
		private void radioButtonTask_CheckedChanged(object sender, EventArgs e) {
			flowLayoutPanelTaskStatus.Visible = radioButtonTask.Checked;
			LoadScheduleItems();
		}

		private void comboBoxCategories_TextChanged(object sender, EventArgs e) {
			LoadScheduleItems();
		}

		private void radioButtonTaskAppointment_CheckedChanged(object sender, EventArgs e) {
			LoadScheduleItems();
		}

		/// <summary>
		/// Shared by the three status radios and the inactive checkbox. Switching radios raises
		/// CheckedChanged on both the unchecked and the checked button, so the query runs twice.
		/// </summary>
		private void radioButtonStatuses_TextChanged(object sender, EventArgs e) {
			LoadScheduleItems();
		}

		private void dateTimePicker_ValueChanged(object sender, EventArgs e) {
			LoadScheduleItems();
		}

		/// <summary>
		/// Sends the loaded list, which ignores the grid's text filter, with both dates cut to
		/// midnight.
		/// </summary>
		private void buttonPdfPerEmail_Click(object sender, EventArgs e) {
			DateTime dateFrom = dateTimePickerStart.Value.Date;
			DateTime dateTo = dateTimePickerStop.Value.Date;
			SendEmailPdf?.Invoke(ListScheduleItems, dateFrom, dateTo);
		}

		private void buttonReportPrint_Click(object sender, EventArgs e) {
			DateTime dateFrom = dateTimePickerStart.Value.Date;
			DateTime dateTo = dateTimePickerStop.Value.Date;
			PrintReport?.Invoke(ListScheduleItems, dateFrom, dateTo);
		}

		/// <summary>
		/// Set by the caller to produce the report or the e-mailed PDF; the form ignores the bool
		/// they return.
		/// </summary>
		public Func<List<ScheduleItem>, DateTime, DateTime, bool> PrintReport { get; set; }
		public Func<List<ScheduleItem>, DateTime, DateTime, bool> SendEmailPdf { get; set; }

		private void CheckBoxShowAllBKFQ_CheckedChanged(object sender, EventArgs e) {
			this.LoadScheduleItems();
		}
	}
}
