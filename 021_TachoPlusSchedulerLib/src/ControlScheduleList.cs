/*
 * Shows the schedule items of one driver or vehicle in an ObjectListView and holds additions and
 * removals until the host calls Save and Delete. FillForm records the driver and vehicle, then
 * loads matching items through ScheduleItemLoader into ListScheduleItems, which is the list bound
 * to the view. The add, edit and delete handlers open FormEditSchedule or remove rows. They keep
 * ListScheduleItems, _listUnsavedScheduleItems and _listDeletedScheduleItems in step and call
 * FormChanged so the host sees pending work. Toggling the active checkbox is written to storage at
 * once instead of being buffered. FillForm must run before adding, because AddSchedule uses
 * ListScheduleItems without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Properties;
using GaltaFen.DataContract;
using Driver = DradeVik.Tplus.Entities.Org.Driver;
using Vehicle = DradeVik.Tplus.Entities.Org.Vehicle;
namespace TachoPlus.SchedulerLib
{
    public class ControlScheduleList : UserControl
    {
        ScheduleCategoryLoader _scheduleCategoryLoader;
        /// <summary>
        /// Every storage call of this control goes through this loader: load, save, delete and
        /// child counting of schedule items.
        /// </summary>
        ScheduleItemLoader _itemLoader;
        LabelWithCloseButton _resetEntitiesFilterlabel;
        Label _entitiesLabel;
        ToolTip _tooltip;
        List<ScheduleCategory> _scheduleCategories;
        private Driver _driver;
        private Vehicle _vehicle;
        /// <summary>
        /// Null until FillForm runs; rows added or removed here appear once the view is rebuilt.
        /// </summary>
        public List<ScheduleItem> ListScheduleItems { get; set; }
        /// <summary>
        /// Items created in the add dialog that Save() has not yet written; removing a row from the
        /// view also drops it here so it is not saved.
        /// </summary>
        List<ScheduleItem> _listUnsavedScheduleItems { get; set; }
        /// <summary>
        /// Items queued by the delete button, including loaded children of a removed parent, until
        /// Delete() removes them from storage.
        /// </summary>
        List<ScheduleItem> _listDeletedScheduleItems { get; set; }
        /// <summary>
        /// Set before the add dialog opens, whatever the dialog's result; only a Save() whose
        /// loader call reports written items clears it.
        /// </summary>
        public bool HasTempSchedules { get; private set; }
        public bool HasDeletedSchedules { get; private set; }
        public bool EnableEntitiesSelectionInEditForm { get; set; }
        /// <summary>
        /// Caps how many linked drivers, vehicles and users the category column describes;
        /// SetupGrid also reuses the value 10 as horizontal cell padding.
        /// </summary>
        const int numOfEntitiesToShowUnderCategories = 10;

        const int IconSize = 20;
        private const int NumberOfLinesInList = 3;

        private System.ComponentModel.IContainer components = null;
        private Panel panelContents;
        private Panel panel1;
        private Panel panel2;
        private Button btnDeleteSchedule;
        private Button buttonAddSchedule;
        private ObjectListView olvScheduleList;

        /// <summary>
        /// A settable delegate rather than an event, so assigning it replaces any earlier handler;
        /// FormChanged invokes it with this control as sender.
        /// </summary>
        public EventHandler Edited { get; set; }
        /// <summary>
        /// Set by FormChanged after an add, an edit or a delete; nothing in this control resets it.
        /// </summary>
        public bool IsEdited { get; private set; }
        private void FormChanged()
        {
            this.IsEdited = true;
            this.Edited?.Invoke(this, new EventArgs());
        }
        public ControlScheduleList()
        {
            InitializeComponent();
            _scheduleCategoryLoader = new ScheduleCategoryLoader(MainProperties.ConnectionString);
            _itemLoader = new ScheduleItemLoader(MainProperties.ConnectionString);
            _listUnsavedScheduleItems = new List<ScheduleItem>();
            _listDeletedScheduleItems = new List<ScheduleItem>();
            buttonAddSchedule.Image = ResourceTPlusV3.hinzufuegen_20;
            btnDeleteSchedule.Image = ResourceTPlusV3.loeschen_20;
            SetupGrid(olvScheduleList);
        }
        /// <summary>
        /// Writes the buffered additions in one loader call. The buffer and HasTempSchedules are
        /// cleared only when the loader reports more than zero items saved; otherwise both stay, so
        /// a later call tries again.
        /// </summary>
        public void Save()
        {
            if (_itemLoader.Save(_listUnsavedScheduleItems, true) > 0)
            {
                _listUnsavedScheduleItems.Clear();
                HasTempSchedules = false;
            }
        }
        /// <summary>
        /// Removes queued deletions from storage and clears their queue and flag, then discards the
        /// unsaved additions even when no deletion was queued. Calling Delete() before Save()
        /// therefore leaves Save() nothing to write.
        /// </summary>
        public void Delete()
        {
            if (_listDeletedScheduleItems.Count > 0)
            {
                _itemLoader.Delete(_listDeletedScheduleItems, true);
                _listDeletedScheduleItems.Clear();
                HasDeletedSchedules = false;
            }
            _listUnsavedScheduleItems.Clear();
        }
        /// <summary>
        /// Builds six columns: start time with a type icon, title with description, repeat marker,
        /// category with colour swatch and linked entities, and the System and Active checkboxes.
        /// </summary>
        private void SetupGrid(ObjectListView olvList)
        {
            // One argument is formatted twice. For example, the patterns dd.MM.yyyy and HH:mm give
            // {0:dd.MM.yyyy} {0:HH:mm}, which prints one DateTime as date and time.
            string dateFormat = "{0:" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                + "} {0:" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern + "}";

            // Measuring the current time in that format gives the width and line height that size
            // the first column and the rows.
            var sz = TextRenderer.MeasureText(string.Format(dateFormat, DateTime.Now), olvList.Font);
            var padding = new Rectangle(numOfEntitiesToShowUnderCategories, 2, numOfEntitiesToShowUnderCategories, 4);

            olvList.HeaderFormatStyle = new HeaderFormatStyle();
            olvList.HeaderFormatStyle.SetBackColor(Color.White);
            // Three text lines per row leave room for a bold title plus the description line drawn
            // by the renderers.
            olvList.RowHeight = sz.Height * 3;

            OLVColumn col = new OLVColumn(TextResources.GetText(77, "Anfang"), "StartDateTime") { AspectToStringFormat = dateFormat, CellVerticalAlignment = StringAlignment.Near };
            col.ImageGetter = rowObject =>
            {
                var it = rowObject as ScheduleItem;
                Image img = null;
                if (it != null && it.Type == ScheduleItemType.Task)
                {
                    img = ResourceTPlusV3.kalender_haken_48;
                }
                else if (it != null && it.Type == ScheduleItemType.Appointment)
                {
                    img = ResourceTPlusV3.kalender_48;
                }
                // A new 20x20 bitmap is scaled from the resource each time a row's image is
                // requested; items of other types get no icon.
                return img != null ? new Bitmap(img, new Size(IconSize, IconSize)) : null;
            };
            // Clearing first means a repeated call replaces the columns instead of appending a
            // second set.
            olvList.Columns.Clear();
            // The extra 30 pixels beyond the measured text leave space for the 20-pixel icon
            // beside it.
            col.MinimumWidth = sz.Width + 30;
            olvList.Columns.Add(col);

            col = new OLVColumn(TextResources.GetText(7565, "Titel / Beschreibung"), "Title");
            col.Renderer = CreateTitleDescribedTaskRenderer(olvList);
            col.WordWrap = true;
            col.FillsFreeSpace = true;
            olvList.Columns.Add(col);

            // A column with no header and no aspect, used only for its image.
            col = new OLVColumn("", "") { CellVerticalAlignment = StringAlignment.Near };
            col.ImageGetter = rowObject =>
            {
                var it = rowObject as ScheduleItem;
                // The type test also rejects null; any occurrence type other than Once counts as a
                // repeat and gets the refresh icon.
                bool isRepetion = rowObject is ScheduleItem && it.OccurrenceType != ScheduleItemOccurrenceType.Once;
                return isRepetion ? ResourceTPlusV3.aktualisieren_20 : null;
            };
            olvList.Columns.Add(col);

            col = new OLVColumn(TextResources.GetText(7566, "Kategorie / Quelle"), "Category");
            col.Renderer = CreateCategoryDescribedTaskRenderer(olvList);
            col.ImageGetter = rowObject =>
            {
                var it = rowObject as ScheduleItem;
                // Items without a category or without a stored colour show no swatch; the stored
                // int is read as an ARGB value.
                if (it != null && it.Category?.ColorAsRgb != null)
                {
                    return Utils.GetImageWithColor(Color.FromArgb(it.Category.ColorAsRgb.Value), 16, 50);
                }
                return null;
            };
            col.WordWrap = true;
            col.FillsFreeSpace = true;
            olvList.Columns.Add(col);
            col = new OLVColumn(TextResources.GetText(2924, "System"), "IsSystem") { HeaderTextAlign = HorizontalAlignment.Left, CellVerticalAlignment = StringAlignment.Center, CellPadding = padding, CheckBoxes = true, IsEditable = false };

            olvList.Columns.Add(col);

            col = new OLVColumn(TextResources.GetText(1204, "Aktiv"), "IsActive") { HeaderTextAlign = HorizontalAlignment.Left, CellVerticalAlignment = StringAlignment.Center, IsEditable = false, CellPadding = padding, CheckBoxes = true };

            olvList.Columns.Add(col);

            // Only the active column is acted on. The new check state is copied to the item, and
            // that one item is saved straight away, outside the unsaved buffer and without calling
            // FormChanged. Checks on the System column change nothing here.
            olvList.SubItemChecking += (sender, args) =>
            {
                var item = args.RowObject as ScheduleItem;
                if (item != null && args.Column.AspectName == "IsActive")
                {
                    item.IsActive = (args.NewValue == CheckState.Checked);
                    _itemLoader.Save(item);
                }
            };
        }
        /// <summary>
        /// Remembers the driver and vehicle for prefilling new items, then reloads and rebinds the
        /// list.
        /// </summary>
        public void FillForm(Driver driver, Vehicle vehicle, long parentid)
        {
            _driver = driver;
            _vehicle = vehicle;
            LoadScheduleItems(driver, vehicle);
        }
        /// <summary>
        /// A null driver or vehicle leaves its id list empty before the lists are handed to the
        /// loader.
        /// </summary>
        private void LoadScheduleItems(Driver driver, Vehicle vehicle, DateTime? fromdate = null, DateTime? todate = null,
            bool? Onlyactive = null, bool? catergory = null, bool? isdone = null)
        {
            var driverids = new List<long>();
            var vehicleids = new List<long>();
            if (driver != null)
            {
                driverids.Add(driver.IxDriver);
            }

            if (vehicle != null)
            {
                vehicleids.Add(vehicle.IxVehicle);
            }

            // Replaces the whole list, so buffered items that are not yet stored no longer show
            // after a reload.
            ListScheduleItems = GetList(fromDate: fromdate, toDate: todate, driverIds: driverids, vehicleIds: vehicleids, onlyActive: Onlyactive, isDone: isdone);
            BindObjectsToList();
        }
        private List<ScheduleItem> GetList(ScheduleItemType? type = null, DateTime? fromDate = null, DateTime? toDate = null, List<long> userIds = null, List<long> driverIds = null,
          List<long> vehicleIds = null, bool? onlyActive = null, ScheduleCategory category = null, bool? isDone = null)
        {
            // Reorders the named filters into the loader's parameter order, with the category
            // moved to the end.
            return _itemLoader.GetScheduleItems(type, fromDate, toDate, userIds, driverIds, vehicleIds, null, onlyActive, isDone, category);
        }
        private void BindObjectsToList()
        {
            // The view is given the list instance itself, so later Add and RemoveAll calls on
            // ListScheduleItems show after BuildList.
            olvScheduleList.SetObjects(ListScheduleItems);
        }
        /// <summary>
        /// Starts from the title renderer and swaps its description: the aspect name is emptied and
        /// a getter instead lists up to 10 linked drivers, vehicles and users.
        /// </summary>
        private DescribedTaskRenderer CreateCategoryDescribedTaskRenderer(ObjectListView olvList)
        {
            var renderer = this.CreateTitleDescribedTaskRenderer(olvList);

            renderer.DescriptionAspectName = "";
            renderer.DescriptionAspectGetter = rowObject =>
            {
                var it = rowObject as ScheduleItem;
                string description = "";
                if (it != null)
                {
                    description = Utils.GetScheduleItemEntitiesDescription(it.DriverList, it.VehicleList, it.UserList, numOfEntitiesToShowUnderCategories);
                }
                return description;
            };

            return renderer;
        }
        /// <summary>
        /// Base renderer for both text columns: bold title, the Description property in the list
        /// font underneath, and GDI text drawing.
        /// </summary>
        private DescribedTaskRenderer CreateTitleDescribedTaskRenderer(ObjectListView olvList)
        {
            var renderer = new DescribedTaskRenderer()
            {
                DescriptionAspectName = "Description"
                            ,
                TitleFont = new Font(olvList.Font.FontFamily, olvList.Font.Size, FontStyle.Bold)
                            ,
                DescriptionFont = olvList.Font
                            ,
                ImageTextSpace = 8
                            ,
                TitleDescriptionSpace = 1
            };
            renderer.UseGdiTextRendering = true;
            return renderer;
        }
        /// <summary>
        /// Opens one edit dialog for all given items, each paired with a null date. On OK, original
        /// items that the dialog's list no longer holds are dropped from the view list by Id and
        /// from the unsaved buffer.
        /// </summary>
        private void EditSchedules(List<ScheduleItem> items)
        {
            using (var form = new FormEditSchedule())
            {
                form.EnableEntitiesSelection = this.EnableEntitiesSelectionInEditForm;
                form.HasTempSchedules = HasTempSchedules;
                // A copy is taken before the dialog, so the starting set can be compared with
                // whatever the dialog leaves in its list.
                var oldList = items.ToList();
                var lista = new List<Tuple<DateTime?, ScheduleItem>>();
                foreach (var it in items)
                {
                    lista.Add(new Tuple<DateTime?, ScheduleItem>(null, it));
                }
                form.ListScheduleItem = lista;

                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
                if (form.DialogResult == DialogResult.OK)
                {
                    // A null or empty result list counts as every original item removed; for
                    // example, 3 selected and 0 returned drops all 3.
                    var listToRemove = (form.ListScheduleItem?.Count > 0) ?
                        oldList.GetListOfObjectsNotInList(form.ListScheduleItem.Select(x => x.Item2).ToList()) : oldList;

                    foreach (var item in listToRemove)
                    {
                        ListScheduleItems.RemoveAll(x => x.Id == item.Id);
                        _listUnsavedScheduleItems.Remove(item);
                    }
                    // Raised on every OK, even when the dialog changed nothing.
                    FormChanged();
                    // The list view is then rebuilt from ListScheduleItems, which keeps
                    // pending additions and deletions.
                    UpdateList();
                }

            }
        }

        /// <summary>
        /// Passing true asks the view to keep its current state, such as the selection, while rows
        /// are rebuilt from ListScheduleItems.
        /// </summary>
        private void UpdateList()
        {
            olvScheduleList.BuildList(true);
        }
        /// <summary>
        /// New item linked to the one driver, marked new and active.
        /// </summary>
        ScheduleItem ConvertFromDriverToSchedule(Driver driver)
        {
            var sch = new ScheduleItem();
            sch.DriverList = new List<EntityFilter>();
            sch.DriverList.Add(ConvertFromDriverToEntityFilter(driver));
            sch.IsNew = true;
            sch.IsActive = true;
            return sch;
        }
        /// <summary>
        /// New item linked to the one vehicle, marked new and active.
        /// </summary>
        ScheduleItem ConvertFromVehicleToSchedule(Vehicle vehicle)
        {
            var sch = new ScheduleItem();
            sch.VehicleList = new List<EntityFilter>();
            sch.VehicleList.Add(ConvertFromVehicleToEntityFilter(vehicle));
            sch.IsNew = true;
            sch.IsActive = true;
            return sch;
        }
        EntityFilter ConvertFromDriverToEntityFilter(Driver driver)
        {
            // The display name is the surname, two spaces, then the first name.
            var name = (driver.SurName + "  " + driver.FirstName);
            return new EntityFilter(driver.IxDriver, name, EntityType.Driver)
            {
                Email = driver.Email,
                GroupId = driver.Groupid,
                TariffModelId = driver.Tariffmodel,
                Type = EntityType.Driver
            };
        }
        EntityFilter ConvertFromVehicleToEntityFilter(Vehicle vehicle)
        {
            var name = (vehicle.Labelling);
            return new EntityFilter(vehicle.IxVehicle, name, EntityType.Vehicle)
            {
                GroupId = vehicle.Groupid,
                GroupName = vehicle.GroupName,
                TariffModelId = vehicle.Tariffmodel,
                Type = EntityType.Vehicle
            };
        }
        /// <summary>
        /// With no item given, one is prefilled from the remembered entity; when both a driver and
        /// a vehicle are set, the vehicle item overwrites the driver one, and with neither set the
        /// dialog gets null. Only on OK is the dialog's item added to the view list and the unsaved
        /// buffer.
        /// </summary>
        private void AddSchedule(ScheduleItem item = null)
        {
            if (item == null)
            {
                HasTempSchedules = true;
                if (_driver != null)
                {
                    item = ConvertFromDriverToSchedule(_driver);
                }
                if (_vehicle != null)
                {
                    item = ConvertFromVehicleToSchedule(_vehicle);
                }
            }
            using (var form = new FormEditSchedule())
            {
                form.EnableEntitiesSelection = this.EnableEntitiesSelectionInEditForm;
                form.HasTempSchedules = HasTempSchedules;
                form.CurrentScheduleItem = item;
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    ListScheduleItems.Add(form.CurrentScheduleItem);
                    _listUnsavedScheduleItems.Add(form.CurrentScheduleItem);
                    olvScheduleList.BuildList(false);
                    FormChanged();
                }
            }
        }

        private void btnDeleteSchedule_Click(object sender, EventArgs e)
        {
            // System items are skipped without notice; the click handler also disables this button
            // when one is selected.
            foreach (ScheduleItem item in olvScheduleList.SelectedObjects)
            {
                if (item != null && !item.IsSystem)
                {
                    // For a top-level item that storage reports as having children, those children
                    // present in ListScheduleItems are queued and removed as well; children not
                    // loaded here are left alone.
                    if (!item.ParentId.HasValue && _itemLoader.GetNumberOfChildren(item.Id) > 0)
                    {
                        // The Where query is lazy, so AddRange must run before RemoveAll, or it
                        // would find no children left to queue.
                        var childs = ListScheduleItems.Where(x => x.ParentId == item.Id);
                        _listDeletedScheduleItems.AddRange(childs);
                        ListScheduleItems.RemoveAll(x => x.ParentId == item.Id);
                    }
                    _listDeletedScheduleItems.Add(item);
                    _listUnsavedScheduleItems.Remove(item);
                    // Matching on both Id and CreatedDate removes only the selected entry, not
                    // others that share its Id.
                    ListScheduleItems.RemoveAll(x => x.Id == item.Id && x.CreatedDate == item.CreatedDate);
                    HasDeletedSchedules = true;
                    FormChanged();
                }
            }
            // One rebuild after the loop covers all removed rows.
            UpdateList();
        }

        private void buttonAddSchedule_Click(object sender, EventArgs e)/*Add*/
        {
            AddSchedule();
        }

        /// <summary>
        /// Bound to the list's Click event. Any system item in the selection disables deletion;
        /// otherwise, including an empty selection, deletion is enabled.
        /// </summary>
        private void olvScheduleList_ItemClick(object sender, EventArgs e)
        {
            var l = olvScheduleList.SelectedObjects.Cast<ScheduleItem>().ToList();
            if (l.Any(x => x.IsSystem))
            {
                this.btnDeleteSchedule.Enabled = false;
                return;
            }
            this.btnDeleteSchedule.Enabled = true;

        }

        /// <summary>
        /// Activating the selection opens one dialog for all selected items.
        /// </summary>
        private void olvScheduleList_ItemActivate(object sender, EventArgs e)/*Edit*/
        {
            var l = olvScheduleList.SelectedObjects.Cast<ScheduleItem>().ToList();
            EditSchedules(l);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons sit in a 48-pixel panel docked at the bottom and the list fills a second
        /// panel; the list's Click is bound to olvScheduleList_ItemClick and ItemActivate to the
        /// edit handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContents = new Panel();
            this.panel2 = new Panel();
            this.btnDeleteSchedule = new Button();
            this.buttonAddSchedule = new Button();
            this.panel1 = new Panel();
            this.olvScheduleList = new ObjectListView();
            this.panelContents.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvScheduleList)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.panel2);
            this.panelContents.Controls.Add(this.panel1);
            this.panelContents.Dock = DockStyle.Fill;
            this.panelContents.Location = new Point(0, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new Size(866, 424);
            this.panelContents.TabIndex = 51;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnDeleteSchedule);
            this.panel2.Controls.Add(this.buttonAddSchedule);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 376);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(866, 48);
            this.panel2.TabIndex = 1;
            // 
            // btnDeleteSchedule
            // 
            this.btnDeleteSchedule.FlatStyle = FlatStyle.Popup;
            this.btnDeleteSchedule.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDeleteSchedule.Location = new Point(3, 14);
            this.btnDeleteSchedule.Name = "btnDeleteSchedule";
            this.btnDeleteSchedule.Size = new Size(110, 28);
            this.btnDeleteSchedule.TabIndex = 45;
            this.btnDeleteSchedule.Text = TextResources.GetText(2066, "Entfernen");
            this.btnDeleteSchedule.TextAlign = ContentAlignment.MiddleRight;
            this.btnDeleteSchedule.UseVisualStyleBackColor = true;
            this.btnDeleteSchedule.Click += new EventHandler(this.btnDeleteSchedule_Click);
            // 
            // buttonAddSchedule
            // 
            this.buttonAddSchedule.FlatStyle = FlatStyle.Popup;
            this.buttonAddSchedule.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonAddSchedule.Location = new Point(147, 14);
            this.buttonAddSchedule.Name = "buttonAddSchedule";
            this.buttonAddSchedule.Size = new Size(110, 28);
            this.buttonAddSchedule.TabIndex = 44;
            this.buttonAddSchedule.Text = TextResources.GetText(1535, "Hinzufügen");
            this.buttonAddSchedule.TextAlign = ContentAlignment.MiddleRight;
            this.buttonAddSchedule.UseVisualStyleBackColor = true;
            this.buttonAddSchedule.Click += new EventHandler(this.buttonAddSchedule_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.olvScheduleList);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(866, 424);
            this.panel1.TabIndex = 0;
            // 
            // olvScheduleList
            // 
            this.olvScheduleList.AllowColumnReorder = true;
            this.olvScheduleList.GridLines = true;
            this.olvScheduleList.BorderStyle = BorderStyle.None;
            this.olvScheduleList.CellEditUseWholeCell = false;
            this.olvScheduleList.Cursor = Cursors.Default;
            this.olvScheduleList.Dock = DockStyle.Fill;
            this.olvScheduleList.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.olvScheduleList.FullRowSelect = true;
            this.olvScheduleList.HeaderWordWrap = true;
            this.olvScheduleList.HideSelection = false;
            this.olvScheduleList.Location = new Point(0, 0);
            this.olvScheduleList.Name = "olvScheduleList";
            this.olvScheduleList.ShowGroups = false;
            this.olvScheduleList.Size = new Size(866, 424);
            this.olvScheduleList.TabIndex = 1;
            this.olvScheduleList.UseCompatibleStateImageBehavior = false;
            this.olvScheduleList.UseFiltering = true;
            this.olvScheduleList.View = View.Details;
            this.olvScheduleList.ItemActivate += new EventHandler(this.olvScheduleList_ItemActivate);
            this.olvScheduleList.Click += new EventHandler(this.olvScheduleList_ItemClick);
            // 
            // ControlScheduleList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelContents);
            this.Name = "ControlScheduleList";
            this.Size = new Size(866, 424);
            this.panelContents.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvScheduleList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
