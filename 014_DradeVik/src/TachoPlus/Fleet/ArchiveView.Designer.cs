/*
 * The lost designer part of the archive view, written from the fields the other pieces declare and
 * the handlers they hold: the navigation bar on top (date range, day count, driver and group
 * filters, the property filter), the button column on the left (the four overview buttons, master
 * data, print, report print, settings, close, save), the drawing panel pn_zf inside the scrolling
 * frame pn_Rahmen with its cursor labels and message box, the tool bar and the to-do drop-down, and
 * the context menus of a driver's and a vehicle's day. Controls whose handlers are lost with this
 * part (the "from" date buttons, the property filter button, the list entries of the to-do
 * drop-down, the planning, saldo and calibration entries) are placed without a handler. The
 * image lists take blank placeholder images from res\TachoPlus.Fleet.ArchiveView.resources
 * (tools/PlaceholderResources.cs): the drawing uses event images 2 and 4, the to-do list one image
 * per type (0 drivers, 1 vehicles), the tool bar one per button image index its handler switches on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DradeVik.Resources;

namespace TachoPlus.Fleet
{
	public partial class ArchiveView
	{
		/// <summary>
		/// How the next drawing is meant: on screen, or printed in colour or grey.
		/// </summary>
		private enum IllustrationMode
		{
			NoMode = 0,
			PrintGrayScale = 1,
			PrintColor = 2,
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveView));
			this.pn_navigTop = new System.Windows.Forms.Panel();
			this.bt_DateM_from = new System.Windows.Forms.Button();
			this._txtBox_dateShowing_from = new System.Windows.Forms.TextBox();
			this.bt_DateP_from = new System.Windows.Forms.Button();
			this.bt_DateCalender_from = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.bt_DateM = new System.Windows.Forms.Button();
			this._txtBox_dateShowing = new System.Windows.Forms.TextBox();
			this.bt_DateP = new System.Windows.Forms.Button();
			this.bt_DateCalender = new System.Windows.Forms.Button();
			this.lb_anzDatum = new System.Windows.Forms.Label();
			this.label_dayCount_view = new System.Windows.Forms.Label();
			this.comboBox_dayCount_view = new System.Windows.Forms.ComboBox();
			this._comboBox_FilterGrp = new System.Windows.Forms.ComboBox();
			this._comboBox_Filter = new System.Windows.Forms.ComboBox();
			this.lb_Auswahl = new System.Windows.Forms.Label();
			this.checkBox_PropFilter = new System.Windows.Forms.CheckBox();
			this.button_PropFilter = new System.Windows.Forms.Button();
			this.label__newRefGroup = new System.Windows.Forms.Label();
			this.textBox_newRefGroup = new System.Windows.Forms.TextBox();
			this.button_newRefGroupSelector = new System.Windows.Forms.Button();
			this.monthCalendar = new System.Windows.Forms.MonthCalendar();
			this.monthCalendar_from = new System.Windows.Forms.MonthCalendar();
			this._pn_toolBar = new System.Windows.Forms.Panel();
			this.pn_InnerMenu = new System.Windows.Forms.Panel();
			this.button_DriverYear = new System.Windows.Forms.Button();
			this.button_DriversMonth = new System.Windows.Forms.Button();
			this.button_VehicleYear = new System.Windows.Forms.Button();
			this.button_VehiclesMonth = new System.Windows.Forms.Button();
			this.bt_masterData = new System.Windows.Forms.Button();
			this.button_baseDate = new System.Windows.Forms.Button();
			this.bt_print = new System.Windows.Forms.Button();
			this.bt_reportPrint = new System.Windows.Forms.Button();
			this.bt_settings = new System.Windows.Forms.Button();
			this.bt_close = new System.Windows.Forms.Button();
			this.bt_save = new System.Windows.Forms.Button();
			this.pn_Rahmen = new System.Windows.Forms.Panel();
			this.pn_zf = new System.Windows.Forms.Panel();
			this.lb_cursor = new System.Windows.Forms.Label();
			this.lb_cursor2 = new System.Windows.Forms.Label();
			this.lb_cursor3 = new System.Windows.Forms.Label();
			this.lb_cursor4 = new System.Windows.Forms.Label();
			this.lb_cursor5 = new System.Windows.Forms.Label();
			this.lb_cursor6 = new System.Windows.Forms.Label();
			this.lb_cursor7 = new System.Windows.Forms.Label();
			this.lb_cursor8 = new System.Windows.Forms.Label();
			this._txtBox_Message = new System.Windows.Forms.TextBox();
			this._toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarTop = new System.Windows.Forms.ToolBar();
			this.toolBarButton_fromCard = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_fromFile = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_fromDBox = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_fromChart = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_fromForm = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_HandInput = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Display = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_export = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_close = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonTodoView = new System.Windows.Forms.ToolBarButton();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.contextMenuVh = new System.Windows.Forms.ContextMenu();
			this.contextMenuDropdownTodoView = new System.Windows.Forms.ContextMenu();
			this.menuInput = new System.Windows.Forms.MenuItem();
			this.menuSetLeaveAnnual = new System.Windows.Forms.MenuItem();
			this.menuSetLeaveSick = new System.Windows.Forms.MenuItem();
			this.menuSetWorkNoDrive = new System.Windows.Forms.MenuItem();
			this.menuSetEmpty = new System.Windows.Forms.MenuItem();
			this.menu_Erweitert = new System.Windows.Forms.MenuItem();
			this.menuView = new System.Windows.Forms.MenuItem();
			this.menuShowDetails = new System.Windows.Forms.MenuItem();
			this.menuShowWeekDetails = new System.Windows.Forms.MenuItem();
			this.menuShowCorrection = new System.Windows.Forms.MenuItem();
			this.menuItem_InfringementOverview = new System.Windows.Forms.MenuItem();
			this.menuTachoDisc = new System.Windows.Forms.MenuItem();
			this.menu_DeleteTS = new System.Windows.Forms.MenuItem();
			this.menuItem_EditTS = new System.Windows.Forms.MenuItem();
			this.menuItem_planning = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Attestation = new System.Windows.Forms.MenuItem();
			this.weeklyRestComp = new System.Windows.Forms.MenuItem();
			this.menuShowDetailsVh = new System.Windows.Forms.MenuItem();
			this.menuShowWeekDetailsVh = new System.Windows.Forms.MenuItem();
			this.menuItemInfringementList = new System.Windows.Forms.MenuItem();
			this.menuItemInfringementListDate = new System.Windows.Forms.MenuItem();
			this.menuItemInfringementListDriver = new System.Windows.Forms.MenuItem();
			this.menuItemSaldo = new System.Windows.Forms.MenuItem();
			this.menuItemDriversList = new System.Windows.Forms.MenuItem();
			this.menuItemVehiclesList = new System.Windows.Forms.MenuItem();
			this.menuItem_CalibrationData = new System.Windows.Forms.MenuItem();
			this.menuItem_ControlCompany = new System.Windows.Forms.MenuItem();
			this.menu_global = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this._imageList_events = new System.Windows.Forms.ImageList(this.components);
			this.image_List_toolBox = new System.Windows.Forms.ImageList(this.components);
			this.imageList_todo_types = new System.Windows.Forms.ImageList(this.components);
			this.imageList_Filter = new System.Windows.Forms.ImageList(this.components);
			this.timer_Cardscanner = new System.Windows.Forms.Timer(this.components);
			this.timer_doubleClick = new System.Windows.Forms.Timer(this.components);
			this.pn_navigTop.SuspendLayout();
			this._pn_toolBar.SuspendLayout();
			this.pn_InnerMenu.SuspendLayout();
			this.pn_Rahmen.SuspendLayout();
			this.pn_zf.SuspendLayout();
			this.SuspendLayout();
			//
			// image lists
			//
			this._imageList_events.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList_events.ImageStream")));
			this._imageList_events.TransparentColor = System.Drawing.Color.Transparent;
			this._imageList_events.Images.SetKeyName(0, "event0.png");
			this._imageList_events.Images.SetKeyName(1, "event1.png");
			this._imageList_events.Images.SetKeyName(2, "event2.png");
			this._imageList_events.Images.SetKeyName(3, "event3.png");
			this._imageList_events.Images.SetKeyName(4, "event4.png");
			this.image_List_toolBox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image_List_toolBox.ImageStream")));
			this.image_List_toolBox.TransparentColor = System.Drawing.Color.Transparent;
			this.image_List_toolBox.Images.SetKeyName(0, "tool0.png");
			this.image_List_toolBox.Images.SetKeyName(1, "tool1.png");
			this.image_List_toolBox.Images.SetKeyName(2, "tool2.png");
			this.image_List_toolBox.Images.SetKeyName(3, "tool3.png");
			this.image_List_toolBox.Images.SetKeyName(4, "tool4.png");
			this.image_List_toolBox.Images.SetKeyName(5, "tool5.png");
			this.image_List_toolBox.Images.SetKeyName(6, "tool6.png");
			this.image_List_toolBox.Images.SetKeyName(7, "tool7.png");
			this.image_List_toolBox.Images.SetKeyName(8, "tool8.png");
			this.image_List_toolBox.Images.SetKeyName(9, "tool9.png");
			this.image_List_toolBox.Images.SetKeyName(10, "tool10.png");
			this.image_List_toolBox.Images.SetKeyName(11, "tool11.png");
			this.image_List_toolBox.Images.SetKeyName(12, "tool12.png");
			this.image_List_toolBox.Images.SetKeyName(13, "tool13.png");
			this.imageList_todo_types.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_todo_types.ImageStream")));
			this.imageList_todo_types.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList_todo_types.Images.SetKeyName(0, "todo_driver.png");
			this.imageList_todo_types.Images.SetKeyName(1, "todo_vehicle.png");
			this.imageList_Filter.TransparentColor = System.Drawing.Color.Transparent;
			//
			// pn_navigTop: the date range, the day count and the filters
			//
			this.pn_navigTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pn_navigTop.Height = 64;
			this.pn_navigTop.Width = 600;
			this.pn_navigTop.Name = "pn_navigTop";
			this.pn_navigTop.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label1, this.bt_DateM_from, this._txtBox_dateShowing_from, this.bt_DateP_from, this.bt_DateCalender_from,
				this.lb_anzDatum, this.bt_DateM, this._txtBox_dateShowing, this.bt_DateP, this.bt_DateCalender,
				this.label_dayCount_view, this.comboBox_dayCount_view, this.lb_Auswahl, this._comboBox_FilterGrp, this._comboBox_Filter,
				this.checkBox_PropFilter, this.button_PropFilter, this.label__newRefGroup, this.textBox_newRefGroup, this.button_newRefGroupSelector});
			this.label1.SetBounds(4, 6, 40, 20);
			this.label1.Text = "von";
			this.bt_DateM_from.SetBounds(44, 4, 24, 22);
			this.bt_DateM_from.Text = "<";
			this._txtBox_dateShowing_from.SetBounds(68, 5, 80, 20);
			this.bt_DateP_from.SetBounds(148, 4, 24, 22);
			this.bt_DateP_from.Text = ">";
			this.bt_DateCalender_from.SetBounds(172, 4, 24, 22);
			this.bt_DateCalender_from.Text = "...";
			this.lb_anzDatum.SetBounds(4, 34, 40, 20);
			this.lb_anzDatum.Text = "bis";
			this.bt_DateM.SetBounds(44, 32, 24, 22);
			this.bt_DateM.Text = "<";
			this.bt_DateM.Click += new System.EventHandler(this.OnClick_bt_DateM);
			this._txtBox_dateShowing.SetBounds(68, 33, 80, 20);
			this._txtBox_dateShowing.Enter += new System.EventHandler(this.OnEnter_txtBox_dateShowing);
			this.bt_DateP.SetBounds(148, 32, 24, 22);
			this.bt_DateP.Text = ">";
			this.bt_DateP.Click += new System.EventHandler(this.bt_DateP_Click);
			this.bt_DateCalender.SetBounds(172, 32, 24, 22);
			this.bt_DateCalender.Text = "...";
			this.bt_DateCalender.Click += new System.EventHandler(this.OnClick_bt_DateCalender);
			this.label_dayCount_view.SetBounds(204, 6, 60, 20);
			this.label_dayCount_view.Text = "Tage";
			this.comboBox_dayCount_view.SetBounds(264, 5, 80, 21);
			this.comboBox_dayCount_view.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lb_Auswahl.SetBounds(204, 34, 60, 20);
			this.lb_Auswahl.Text = "Auswahl";
			this._comboBox_FilterGrp.SetBounds(264, 33, 160, 21);
			this._comboBox_FilterGrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBox_FilterGrp.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged_comboBox_FilterGrp);
			this._comboBox_Filter.SetBounds(428, 33, 168, 21);
			this._comboBox_Filter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBox_Filter.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged_comboBox_Filter);
			this.checkBox_PropFilter.SetBounds(352, 5, 20, 21);
			this.button_PropFilter.SetBounds(372, 4, 52, 22);
			this.button_PropFilter.ImageList = this.imageList_Filter;
			this.label__newRefGroup.SetBounds(428, 6, 60, 20);
			this.textBox_newRefGroup.SetBounds(488, 5, 84, 20);
			this.textBox_newRefGroup.ReadOnly = true;
			this.button_newRefGroupSelector.SetBounds(572, 4, 24, 22);
			this.button_newRefGroupSelector.Text = "...";
			//
			// the two calendars, shown over the view by their buttons
			//
			this.monthCalendar.Location = new System.Drawing.Point(172, 56);
			this.monthCalendar.Visible = false;
			this.monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnDateSelected_monthCalendar);
			this.monthCalendar_from.Location = new System.Drawing.Point(172, 28);
			this.monthCalendar_from.Visible = false;
			//
			// _pn_toolBar, pn_InnerMenu: the button column
			//
			this._pn_toolBar.Dock = System.Windows.Forms.DockStyle.Left;
			this._pn_toolBar.Width = 144;
			this._pn_toolBar.Controls.Add(this.pn_InnerMenu);
			this.pn_InnerMenu.SetBounds(4, 4, 136, 420);
			this.pn_InnerMenu.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.button_DriverYear, this.button_DriversMonth, this.button_VehicleYear, this.button_VehiclesMonth, this.bt_masterData,
				this.button_baseDate, this.bt_print, this.bt_reportPrint, this.bt_settings, this.bt_close, this.bt_save});
			this.button_DriverYear.SetBounds(0, 0, 136, 32);
			this.button_DriverYear.Text = TextResources.GetText(1448, "Jahresübersicht Fahrerkarte");
			this.button_DriverYear.Click += new System.EventHandler(this.OnClick_button_DriverYear);
			this.button_DriversMonth.SetBounds(0, 32, 136, 32);
			this.button_DriversMonth.Text = TextResources.GetText(1449, "Monatsübersicht Fahrerkarten");
			this.button_DriversMonth.Click += new System.EventHandler(this.OnClick_button_DriversMonth);
			this.button_VehicleYear.SetBounds(0, 64, 136, 32);
			this.button_VehicleYear.Text = TextResources.GetText(1450, "Jahresübersicht Fahrzeugdaten");
			this.button_VehicleYear.Click += new System.EventHandler(this.OnClick_button_VehicleYear);
			this.button_VehiclesMonth.SetBounds(0, 96, 136, 32);
			this.button_VehiclesMonth.Text = TextResources.GetText(1451, "Monatsübersicht Fahrzeugdaten");
			this.button_VehiclesMonth.Click += new System.EventHandler(this.OnClick_button_VehiclesMonth);
			this.bt_masterData.SetBounds(0, 136, 136, 32);
			this.bt_masterData.Text = "Stammdaten";
			this.bt_masterData.Click += new System.EventHandler(this.OnClick_bt_masterData);
			// The constructor moves the last five buttons up one slot each and takes button_baseDate out.
			this.button_baseDate.SetBounds(0, 168, 136, 32);
			this.bt_print.SetBounds(0, 200, 136, 32);
			this.bt_print.Text = "Drucken";
			this.bt_print.Click += new System.EventHandler(this.bt_print_Click);
			this.bt_reportPrint.SetBounds(0, 232, 136, 32);
			this.bt_reportPrint.Text = "Berichte drucken";
			this.bt_settings.SetBounds(0, 264, 136, 32);
			this.bt_settings.Text = "Einstellungen";
			this.bt_settings.Click += new System.EventHandler(this.OnClick_bt_settings);
			this.bt_close.SetBounds(0, 296, 136, 32);
			this.bt_close.Text = "Schliessen";
			this.bt_close.Click += new System.EventHandler(this.OnClick_bt_close);
			this.bt_save.SetBounds(0, 328, 136, 32);
			this.bt_save.Visible = false;
			this.bt_save.Click += new System.EventHandler(this.OnClick_bt_save);
			//
			// pn_Rahmen, pn_zf: the scrolling frame and the drawing, with the cursor labels
			//
			this.pn_Rahmen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pn_Rahmen.AutoScroll = true;
			this.pn_Rahmen.BackColor = System.Drawing.Color.White;
			this.pn_Rahmen.Controls.Add(this.pn_zf);
			this.pn_Rahmen.Resize += new System.EventHandler(this.pn_Rahmen_Resize);
			this.pn_zf.SetBounds(0, 0, 600, 400);
			this.pn_zf.BackColor = System.Drawing.Color.White;
			this.pn_zf.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lb_cursor, this.lb_cursor2, this.lb_cursor3, this.lb_cursor4, this.lb_cursor5, this.lb_cursor6, this.lb_cursor7, this.lb_cursor8, this._txtBox_Message});
			this.pn_zf.Paint += new System.Windows.Forms.PaintEventHandler(this.zf_Paint);
			this.pn_zf.Resize += new System.EventHandler(this.pn_zf_Resize);
			this.pn_zf.DoubleClick += new System.EventHandler(this.pn_zf_DoubleClick);
			this.pn_zf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove_zf);
			this.pn_zf.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown_zf);
			this.lb_cursor.Visible = false;
			this.lb_cursor2.Visible = false;
			this.lb_cursor3.Visible = false;
			this.lb_cursor4.Visible = false;
			this.lb_cursor5.Visible = false;
			this.lb_cursor6.Visible = false;
			this.lb_cursor7.Visible = false;
			this.lb_cursor8.Visible = false;
			this.lb_cursor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_cursor_MouseDown);
			this.lb_cursor.DoubleClick += new System.EventHandler(this.lb_cursor_DoubleClick);
			this.lb_cursor2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_cursor2_MouseDown);
			this.lb_cursor2.DoubleClick += new System.EventHandler(this.lb_cursor2_DoubleClick);
			this.lb_cursor3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_cursor3_MouseDown);
			this.lb_cursor3.DoubleClick += new System.EventHandler(this.lb_cursor3_DoubleClick);
			this._txtBox_Message.SetBounds(8, 8, 400, 60);
			this._txtBox_Message.Multiline = true;
			this._txtBox_Message.ReadOnly = true;
			this._txtBox_Message.Visible = false;
			this._txtBox_Message.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown_txtBox_Message);
			//
			// _toolBar: the import, export and close buttons, chosen by image index in OnClickButton_toolBar
			//
			this._toolBar.Dock = System.Windows.Forms.DockStyle.Left;
			this._toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._toolBar.ImageList = this.image_List_toolBox;
			this._toolBar.Width = 40;
			this._toolBar.Wrappable = true;
			this._toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.OnClickButton_toolBar);
			//
			// toolBarTop: the to-do view with its drop-down of lists
			//
			this.toolBarTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBarTop.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarTop.ImageList = this.imageList_todo_types;
			this.toolBarTop.Buttons.Add(this.toolBarButtonTodoView);
			this.toolBarButtonTodoView.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.toolBarButtonTodoView.DropDownMenu = this.contextMenuDropdownTodoView;
			//
			// timers
			//
			this.timer_doubleClick.Interval = SystemInformation.DoubleClickTime;
			this.timer_Cardscanner.Interval = 1000;
			//
			// ArchiveView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.Add(this.pn_Rahmen);
			this.Controls.Add(this._pn_toolBar);
			this.Controls.Add(this.pn_navigTop);
			this.Controls.Add(this.toolBarTop);
			this.Controls.Add(this._toolBar);
			this.Controls.Add(this.monthCalendar);
			this.Controls.Add(this.monthCalendar_from);
			this.monthCalendar.BringToFront();
			this.monthCalendar_from.BringToFront();
			this.KeyPreview = true;
			this.Name = "ArchiveView";
			this.Activated += new System.EventHandler(this.OnActivated_Form);
			this.Load += new System.EventHandler(this.OnLoad_Form);
			this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged_Form);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress_Form);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown_Form);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown_Form);
			this.pn_zf.ResumeLayout(false);
			this.pn_Rahmen.ResumeLayout(false);
			this.pn_InnerMenu.ResumeLayout(false);
			this._pn_toolBar.ResumeLayout(false);
			this.pn_navigTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The context menus of a driver's and a vehicle's days and the to-do view's drop-down; the titles of the view
		/// entries come from the settings (the constructor), the licence decides which are shown.
		/// </summary>
		private void InitializeExtenedMenu()
		{
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuInput, this.menuView, this.menuTachoDisc, this.menuItem_planning, this.menuItem2, this.menuItem_Attestation, this.weeklyRestComp});
			this.menuInput.Text = "Eingabe";
			this.menuInput.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuSetLeaveAnnual, this.menuSetLeaveSick, this.menuSetWorkNoDrive, this.menuSetEmpty, this.menu_Erweitert});
			this.menuSetLeaveAnnual.Text = "Urlaub";
			this.menuSetLeaveAnnual.Click += new System.EventHandler(this.OnClick_menuSetLeaveAnnual);
			this.menuSetLeaveSick.Text = "Krank";
			this.menuSetLeaveSick.Click += new System.EventHandler(this.OnClick_menuSetLeaveSick);
			this.menuSetWorkNoDrive.Text = "Arbeit ohne Lenken";
			this.menuSetWorkNoDrive.Click += new System.EventHandler(this.OnClick_menuSetWorkNoDrive);
			this.menuSetEmpty.Text = "Leer";
			this.menuSetEmpty.Click += new System.EventHandler(this.OnClick_menuSetEmpty);
			this.menu_Erweitert.Text = "Erweitert...";
			this.menu_Erweitert.Click += new System.EventHandler(this.OnClick_menu_Erweitert);
			this.menuView.Text = "Ansicht";
			this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuShowDetails, this.menuShowWeekDetails, this.menuShowCorrection, this.menuItem_InfringementOverview});
			this.menuShowDetails.Click += new System.EventHandler(this.OnClick_menuShowDetails);
			this.menuShowWeekDetails.Click += new System.EventHandler(this.OnClick_menuShowWeekReport);
			this.menuItem_InfringementOverview.Text = "Verstossübersicht";
			this.menuTachoDisc.Text = "Schaublatt";
			this.menuTachoDisc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menu_DeleteTS, this.menuItem_EditTS});
			this.menu_DeleteTS.Text = "Löschen";
			this.menu_DeleteTS.Click += new System.EventHandler(this.menu_DeleteTS_Click);
			this.menuItem_EditTS.Text = "Bearbeiten";
			this.menuItem_EditTS.Click += new System.EventHandler(this.menuItem_EditTS_Click);
			this.menuItem_planning.Text = "Planung";
			this.menuItem2.Text = "-";
			this.menuItem_Attestation.Text = "Bescheinigung über Tätigkeiten";
			this.menuItem_Attestation.Click += new System.EventHandler(this.menuItem_Attestation_Click);
			this.contextMenuVh.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuShowDetailsVh, this.menuShowWeekDetailsVh});
			this.menuShowDetailsVh.Click += new System.EventHandler(this.OnClick_menuShowVuCorrectionList);
			this.menuShowWeekDetailsVh.Click += new System.EventHandler(this.OnClick_menuShowVuWeekReport);
			this.contextMenuDropdownTodoView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemInfringementList, this.menuItemSaldo, this.menuItemDriversList, this.menuItemVehiclesList,
				this.menuItem_CalibrationData, this.menuItem_ControlCompany, this.menuItem3, this.menu_global});
			this.menuItemInfringementList.Text = "Verstossliste";
			this.menuItemInfringementList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemInfringementListDate, this.menuItemInfringementListDriver});
			this.menuItemInfringementListDate.Text = "nach Datum";
			this.menuItemInfringementListDriver.Text = "nach Fahrer";
			this.menuItemSaldo.Text = "Saldenliste Fahrer";
			this.menuItemDriversList.Text = "Fahrerliste";
			this.menuItemVehiclesList.Text = "Fahrzeugliste";
			this.menuItem_CalibrationData.Text = "Kalibrierdaten";
			this.menuItem_ControlCompany.Text = "Kontrollen / Unternehmen";
			this.menuItem3.Text = "-";
			this.menu_global.Text = "Globale Eingaben";
		}

		/// <summary>
		/// The tool bar's buttons, each by the image index OnClickButton_toolBar switches on: card 0, analogue chart 2,
		/// display 3, export 9, file 10, DBox 11, hand input 13, close 8 (the paper form button has no action there).
		/// </summary>
		private void InitializeToolBar()
		{
			this.toolBarButton_fromCard.ImageIndex = 0;
			this.toolBarButton_fromCard.ToolTipText = "Fahrerkarte lesen";
			this.toolBarButton_fromFile.ImageIndex = 10;
			this.toolBarButton_fromFile.ToolTipText = "Datei importieren";
			this.toolBarButton_fromDBox.ImageIndex = 11;
			this.toolBarButton_fromDBox.ToolTipText = "DBox auslesen";
			this.toolBarButton_fromChart.ImageIndex = 2;
			this.toolBarButton_fromChart.ToolTipText = "Schaublatt scannen";
			this.toolBarButton_fromForm.ImageIndex = 1;
			this.toolBarButton_HandInput.ImageIndex = 13;
			this.toolBarButton_HandInput.ToolTipText = "Handeingabe";
			this.toolBarButton_Display.ImageIndex = 3;
			this.toolBarButton_Display.ToolTipText = "Anzeige aktualisieren";
			this.toolBarButton_export.ImageIndex = 9;
			this.toolBarButton_export.ToolTipText = "Export";
			this.toolBarButton_close.ImageIndex = 8;
			this.toolBarButton_close.ToolTipText = "Schliessen";
			this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.toolBarButton_fromCard, this.toolBarButton_fromFile, this.toolBarButton_fromDBox, this.toolBarButton_fromChart,
				this.toolBarButton_fromForm, this.toolBarButton_HandInput, this.toolBarButton_Display, this.toolBarButton_export,
				this.toolBarButton_close});
		}
	}
}
