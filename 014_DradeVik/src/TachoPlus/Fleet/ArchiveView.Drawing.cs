/*
 * Fills the archive form's group and driver/vehicle filter combos, renders the current archive
 * mode onto the form's panel or onto printed pages, and tracks mouse selection of days. Illustrate
 * is the single renderer: zf_Paint calls it with the form as sender for screen output, while a
 * GraphDocument sender switches it to page mode, with header and footer stripes drawn by
 * DrawHeadFoot. When _pageCounter is 0 it draws the mode title from CurrentViewModeText, then
 * hands the body to a mode-specific drawer; _pageCounter carries the page number between calls and
 * returns to zero once drawing ends. The mouse handlers place cursor labels over day cells looked
 * up in _archill._dayPos, which Illustrate clears before each titled draw.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Globalization;

using DradeVik.Windows.Forms;
using DradeVik.Printing;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.Data;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus;
using DradeVik.Tplus.Utils;
using Tplus.Reader;
using TachoPlus.Parser;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using ViewModes = GaltaFen.DataContract.DayGraphics.ArchiveViewModes; // the archive view's modes (045 settles them there)
using TachoPlus.Licensing;
using Credential = TachoPlus.SharedControls.Credential;
using DradeVik.Tplus.Credentials;
using TachoPlus.Properties;
using ViewModesG = GaltaFen.DataContract.DayGraphics.ViewModes;

namespace TachoPlus.Fleet
{
public partial class ArchiveView : System.Windows.Forms.Form
{
    /// <summary>
    /// Rebuilds the filter combos lazily: the group list only when _filterGrp is null, and the
    /// driver and vehicle lists only when their arrays are null, so a caller forces a reload by
    /// nulling the matching field first. Nulling _filterGrp reloads all three, because rebuilding
    /// the groups also clears both entity lists.
    /// </summary>
    private void UpdateDriverVehicleFilter()
    {
        _lockDisplay++;
        try
        {
        // Captured before any rebinding, because assigning a new DataSource can change what the
        // combo shows; it is written back at the end so the user's choice or typed text survives a
        // reload.
        string textFilter = _comboBox_Filter.Text;

        if (_filterGrp == null)
        {
            EntityFilter filter = null;

            // The last chosen group is restored from the current user's registry. Whether the id
            // is present decides if any preselection happens at all, and a missing name reads as
            // an empty string.
            object value = RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER,
                        "Software\\Dradevik\\TachoPlus", "groupDriver", null);
            if (value != null)
            {
                // A stored value that Convert.ToInt32 cannot convert throws here; the finally
                // block below still releases the display lock.
                int selectedGroupId = Convert.ToInt32(value);
                value = RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER,
                        "Software\\Dradevik\\TachoPlus", "groupDriverName", string.Empty);
                string selectedGroupName = Convert.ToString(value);

                filter = new EntityFilter(selectedGroupId, selectedGroupName);
            }

            // The group list is copied into an ArrayList held in _filterGrp, and that field being
            // non-null is what marks the groups as loaded for later calls; index 0 is selected
            // first as the fallback.
            _filterGrp = new System.Collections.ArrayList(GroupsFilter(TextResources.GetText(827, "Alle Gruppen")));
            _comboBox_FilterGrp.DataSource = _filterGrp;
            _comboBox_FilterGrp.DisplayMember = "Value";
            _comboBox_FilterGrp.SelectedIndex = 0;

            // The saved group is matched by its Value text, not by its id, so if no entry has that
            // text the selection stays on index 0.
            if (filter != null)
            {
                foreach (EntityFilter item in _comboBox_FilterGrp.Items)
                {
                    if (item.Value == filter.Value)
                    {
                        _comboBox_FilterGrp.SelectedIndex = _comboBox_FilterGrp.Items.IndexOf(item);
                        break;
                    }
                }
            }

            // Both entity lists depend on the selected group's SQL condition, so they are dropped
            // here and rebuilt by the two blocks below.
            _driversFilter = null;
            _vehiclesFilter = null;

            _filterChanged = true;
        }

        if (_driversFilter == null)
        {
            // Drivers are queried with the selected group's SqlCondition plus the active condition
            // of the property filter. The result is materialized into an array so later rebinding
            // reuses it without querying again.
            _driversFilter = DriversFilter((_comboBox_FilterGrp.SelectedItem as EntityFilter).SqlCondition,
                TextResources.GetText(1817, "Alle"), _propFilter.ActiveCondition).ToArray();

            _filterChanged = true;
        }

        if (_vehiclesFilter == null)
        {
            _vehiclesFilter = VehiclesFilter((_comboBox_FilterGrp.SelectedItem as EntityFilter).SqlCondition,
                TextResources.GetText(1817, "Alle"),
                _propFilter.ActiveCondition).ToArray();

            _filterChanged = true;
        }

        // Rebinding happens only when a list was rebuilt or the base view mode changed, so
        // ordinary calls leave the combo and its selection untouched.
        if (_filterChanged || _baseViewModeChanged)
        {
            // The vehicle-based modes (vehicle yearly and monthly, vehicle master data,
            // calibrations, control company) show the vehicle list; every other mode shows
            // drivers.
            if (_viewModeCurrent == ViewModes.VehiclesMonthly ||
                _viewModeCurrent == ViewModes.VehiclesYearly ||
                _viewModeCurrent == ViewModes.Vehicles ||
                _viewModeCurrent == ViewModes.Calibrations ||
                _viewModeCurrent == ViewModes.ControlCompany)
            {
                _comboBox_Filter.DataSource = _vehiclesFilter;
                _filterChanged = false;
            }
            else
            {
                _comboBox_Filter.DataSource = _driversFilter;
                _filterChanged = false;
            }
            _comboBox_Filter.DisplayMember = "Value";

            if (textFilter != null)
                _comboBox_Filter.Text = textFilter;
        }
        }
        finally
        {
            // Released also when a filter query throws, so Display still runs afterwards.
            _lockDisplay--;
        }
    }



    /// <summary>
    /// Maps the current mode to its localized title. Group-scoped modes put the group combo's text
    /// into the {0} slot, Calibrations puts in the driver/vehicle filter combo's text, and a mode
    /// without a case, such as ControlCompany, yields an empty string. Illustrate uses the result
    /// for the page headline and DrawHeadFoot for the [title] placeholder.
    /// </summary>
    private string CurrentViewModeText()
    {
        string title = string.Empty;

        switch (_viewModeCurrent)
        {
            case ViewModes.DriversYearly:
                title = TextResources.GetText(1448, "Jahresübersicht Fahrerkarte");
                break;
            case ViewModes.DriversMonthly:
                title = TextResources.GetText(1449, "Monatsübersicht Fahrerkarten");
                break;
            case ViewModes.VehiclesYearly:
                title = TextResources.GetText(1450, "Jahresübersicht Fahrzeugdaten");
                break;
            case ViewModes.VehiclesMonthly:
                title = TextResources.GetText(1451, "Monatsübersicht Fahrzeugdaten");
                break;
            case ViewModes.TodoList:
                title = TextResources.GetText(822, "Aufgabenliste Archivierung");
                break;
            case ViewModes.InfringementList:
                title = TextResources.GetText(1457, "Übertretungen der Gruppe: {0}", this._comboBox_FilterGrp.Text);
                break;
            // Both infringement modes share one title.
            case ViewModes.InfringementDriverList:
                title = TextResources.GetText(1457, "Übertretungen der Gruppe: {0}", this._comboBox_FilterGrp.Text);
                break;
            case ViewModes.EmptyDaysList:
                title = TextResources.GetText(1458, "Zusammenstellung der Arbeitstage ohne Tätigkeitszuordnung");
                break;
            case ViewModes.DriverSaldo:
                title = TextResources.GetText(2254, "Saldowerte der Gruppe: {0}", this._comboBox_FilterGrp.Text);
                break;

            case ViewModes.Drivers:
                title = TextResources.GetText(2280, "Fahrerstammdaten der Gruppe: {0}", this._comboBox_FilterGrp.Text);
                break;
            case ViewModes.Vehicles:
                title = TextResources.GetText(2281, "Fahrzeugstammdaten der Gruppe: {0}", this._comboBox_FilterGrp.Text);
                break;
            case ViewModes.Calibrations:
                title = TextResources.GetText(2302, "Kalibrierungs-Daten von Fahrzeug: {0}", this._comboBox_Filter.Text);
                break;
        }

        return title;
    }

    /// <summary>
    /// Draws the current mode into graph and returns whether another page is wanted. A
    /// GraphDocument sender means printing: page settings come from the defaults, header and footer
    /// are drawn, and the page body becomes the drawing rectangle; any other sender draws on the
    /// panel. The title block runs only while _pageCounter is 0, so later pages start directly with
    /// body content. A drawer returning true advances _pageCounter and makes this method return
    /// true; otherwise the panel is resized to the content and the counter goes back to 0.
    /// </summary>
    private bool Illustrate(System.Drawing.Graphics graph, object sender)
    {
        GraphDocument graphDoc = null;

        // While a print job is running, screen repaints are refused, so they cannot advance or
        // reset the page counter that the print job shares.
        if (sender.GetType() !=
            typeof(GraphDocument) &&
            _printing == true)
        {
            return false;
        }

        // _semaforRefresh stops a nested call from re-entering the title section. It is released
        // before the body is drawn, so the body drawers are not covered by it.
        if (_semaforRefresh == true)
        {
            return false;
        }
        _semaforRefresh = true;

        // On screen the lower drawing limit is taken from this height, so the screen draw
        // effectively never stops for lack of room. The height is cut back after drawing, based on
        // where the content ended.
        pn_zf.Height = 600000;
        System.Drawing.Rectangle rectBoundRel = new System.Drawing.Rectangle(pn_zf.Location.X, pn_zf.Location.Y, pn_zf.Size.Width, pn_zf.Size.Height);

        // On screen the drawing area is inset 5 pixels on the left and on the right, and starts 2
        // pixels down.
        rectBoundRel.X = 5;
        rectBoundRel.Y = 2;
        rectBoundRel.Width = pn_zf.Size.Width - 10;

        if (sender.GetType() ==
            typeof(GraphDocument))
        {
            graphDoc = (GraphDocument)sender;
            graphDoc.OriginAtMargins = false;
            // Landscape, colour and margins are copied from DefaultPageSettings into the per-page
            // settings, so every page uses the job's defaults.
            graphDoc.PageSettings.Landscape = graphDoc.DefaultPageSettings.Landscape;
            graphDoc.PageSettings.Color = graphDoc.DefaultPageSettings.Color;
            graphDoc.PageSettings.Margins = graphDoc.DefaultPageSettings.Margins;

            // A copy of the form's font is used for both stripes and disposed once both are drawn.
            Font headFootFont = new System.Drawing.Font(this.Font.Name, this.Font.Size, this.Font.Style);
            Color color = Color.Black;
            string[] headFootStrings = { string.Empty, string.Empty, string.Empty };
            Stripe	printHeadFootStripe = new Stripe();
            printHeadFootStripe.X	= graphDoc.PageSettings.Margins.Left;
            printHeadFootStripe.Height	= 3 * (int)Math.Ceiling(headFootFont.Size * 1.2);
            printHeadFootStripe.Margin	= 5;
            // Header and footer texts are aligned across the printable width between the left and
            // right margins.
            int stripeWidth		= graphDoc.PageSettings.Bounds.Width - graphDoc.PageSettings.Margins.Left - graphDoc.PageSettings.Margins.Right;

            // Each header slot reads its own setting. The defaults put the current date and time
            // on the left, nothing in the middle and the view title on the right.
            headFootStrings[0] = DradeVik.Tplus.Settings.GetParam("header_left", DradeVik.Tplus.Settings.GetParam("header_left", "[datetime]"));
            headFootStrings[1] = DradeVik.Tplus.Settings.GetParam("header_middle", DradeVik.Tplus.Settings.GetParam("header_middle", ""));
            headFootStrings[2] = DradeVik.Tplus.Settings.GetParam("header_right", DradeVik.Tplus.Settings.GetParam("header_right", "[title]"));

            graphDoc.PageSettings.HeaderArea = printHeadFootStripe;
            // DrawHeadFoot replaces placeholders inside headFootStrings in place, so the array is
            // refilled from the settings before the footer call.
            DrawHeadFoot(graph, graphDoc.PageSettings.HeaderArea, stripeWidth, headFootStrings, headFootFont, color);

            // Footer slots work the same way; the right slot defaults to a localized text that
            // contains a [page] placeholder.
            headFootStrings[0] = DradeVik.Tplus.Settings.GetParam("footer_left", DradeVik.Tplus.Settings.GetParam("footer_left", ""));
            headFootStrings[1] = DradeVik.Tplus.Settings.GetParam("footer_middle", DradeVik.Tplus.Settings.GetParam("footer_middle", "www.vendor.example"));
            headFootStrings[2] = DradeVik.Tplus.Settings.GetParam("footer_right", DradeVik.Tplus.Settings.GetParam("footer_right", TextResources.GetText(1197, "Seite [page]")));

            graphDoc.PageSettings.FooterArea = printHeadFootStripe;
            DrawHeadFoot(graph, graphDoc.PageSettings.FooterArea, stripeWidth, headFootStrings, headFootFont, color);
            headFootFont.Dispose();

            // From here the page's body area replaces the screen rectangle, and the illustrator is
            // positioned at its top and left edge with its width.
            rectBoundRel = graphDoc.PageSettings.BodyArea;
            _illustrator.SetPos(rectBoundRel.Y, rectBoundRel.Width);
            _illustrator.SetLeftBorder(rectBoundRel.Left, rectBoundRel.Width);

            // The status dialog is told which page is being printed: the counter plus one.
            _statusDialog.updatePrinterSiteStatus(_pageCounter + 1, 1);
        }

        if (_pageCounter == 0)
        {
            try
            {
                // The shown date is parsed with the current culture's date format and cut to
                // midnight; text that fails to parse falls back to _selectedDay.
                _printerDate =
                    DateTime.Parse(_txtBox_dateShowing.Text,
                    CultureInfo.CurrentCulture.DateTimeFormat).Date;
            }
            catch
            {
                _printerDate = _selectedDay;
            }


            string headerText = "";

            // Modes with a negative value draw no title at all.
            if ((int)_viewModeCurrent >= 0)
            {
                headerText = CurrentViewModeText();

                // _archill is re-initialised on the body rectangle and its day positions are
                // cleared, so the mouse handlers cannot hit cells left over from an earlier draw.
                _archill.Init(rectBoundRel);
                _archill._dayPos.Clear();

                // Yearly titles add the selected driver or vehicle; monthly titles add the month
                // name and year of _printerDate.
                if (_viewModeCurrent == ViewModes.DriversYearly ||
                    _viewModeCurrent == ViewModes.VehiclesYearly)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText + ": " + _comboBox_Filter.Text);
                }
                else if (_viewModeCurrent == ViewModes.DriversMonthly ||
                        _viewModeCurrent == ViewModes.VehiclesMonthly)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText + ": " + _printerDate.ToString("MMMM yyyy"));
                }
                else if (_viewModeCurrent == ViewModes.TodoList)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);
                }
                else if (_viewModeCurrent == ViewModes.InfringementList || _viewModeCurrent == ViewModes.InfringementDriverList)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);

                    // The date-range line appears only once data is up to date; otherwise a hint
                    // to refresh is drawn in its place. The saldo and master-data modes below
                    // follow the same pattern with _selectedDay.
                    if (_dataUpToDate)
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(1459, "Übertretungen von {0:dd.MM.yy} bis {1:dd.MM.yy}",
                            this._selectedDay_from, this._selectedDay));
                    }
                    else
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(1100, "Zum Laden auf refresh Button klicken"));
                    }
                }
                else if (_viewModeCurrent == ViewModes.DriverSaldo)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);
                    if (_dataUpToDate)
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(2255, "Saldi per {0:dd.MM.yy}", this._selectedDay));
                    }
                    else
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(2274, "Daten aktualisieren"));
                    }
                }
                else if (_viewModeCurrent == ViewModes.Drivers)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);
                    if (_dataUpToDate)
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(2282, "Fahrer Stammdaten per {0:dd.MM.yy}", this._selectedDay));
                    }
                    else
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(2274, "Daten aktualisieren"));
                    }
                }
                else if (_viewModeCurrent == ViewModes.Vehicles)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);
                    if (_dataUpToDate)
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(2283, "Fahzeug Stammdaten per {0:dd.MM.yy}", this._selectedDay));
                    }
                    else
                    {
                        _archill.DrawField(graph, ref rectBoundRel,
                            TextResources.GetText(2274, "Daten aktualisieren"));
                    }
                }
                else if (_viewModeCurrent == ViewModes.Calibrations)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);
                }
                else if (_viewModeCurrent == ViewModes.EmptyDaysList)
                {
                    _archill.DrawTitle(graph, ref rectBoundRel,
                        headerText);
                }
            }
        }

        _semaforRefresh = false;

        // The body stops at the panel height on screen, and at the bottom of the page body when
        // printing.
        int yLowerLimit = (graphDoc == null) ? rectBoundRel.Height : graphDoc.PageSettings.BodyArea.Bottom;

        // Each mode hands the body to its own drawer. List modes need their list object and, where
        // checked, _dataUpToDate before anything is drawn, so a mode whose data is not loaded
        // shows only its title.
        if (_viewModeCurrent == ViewModes.DriversYearly ||
            _viewModeCurrent == ViewModes.VehiclesYearly)
        {
            if (_archill.DrawYear(graph, _printerDate, ref rectBoundRel, _selectionKey, yLowerLimit))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.DriversMonthly ||
                _viewModeCurrent == ViewModes.VehiclesMonthly)
        {
            // The monthly view paginates only for a GraphDocument. On screen a true result is
            // ignored, and _monthLine is reset to 0 for the next draw.
            if (_archill.DrawMonth(graph, _printerDate, ref rectBoundRel, _selectionKey, yLowerLimit) &&
                sender.GetType() ==
                typeof(GraphDocument))
            {
                _pageCounter++;
                return true;
            }
            _archill._monthLine = 0;
        }
        else if (_viewModeCurrent == ViewModes.TodoList)
        {
            if (_archill.DrawTodoList(graph, ref rectBoundRel, yLowerLimit))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.InfringementList)
        {
            if (_dataUpToDate && _archill.DrawInfringementList(graph, ref rectBoundRel, yLowerLimit, this._illustrator, this._infringements, false))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.InfringementDriverList)
        {
            // InfringementDriverList draws through exactly the same call as InfringementList; here
            // the two differ only in their title.
            if (_dataUpToDate && _archill.DrawInfringementList(graph, ref rectBoundRel, yLowerLimit, this._illustrator, this._infringements, false))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.DriverSaldo)
        {
            if (_driverSaldoList != null && _driverSaldoList.DrawSaldoList(graph, ref rectBoundRel, yLowerLimit, _illustrator))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.Drivers)
        {
            if (_driversList != null && _driversList.DrawList(graph, ref rectBoundRel, yLowerLimit))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.Vehicles)
        {
            if (_vehiclesList != null && _vehiclesList.DrawList(graph, ref rectBoundRel, yLowerLimit))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.Calibrations)
        {
            if (_calibrationList != null && _calibrationList.DrawList(graph, ref rectBoundRel, yLowerLimit, _illustrator))
            {
                _pageCounter++;
                return true;
            }
        }
        else if (_viewModeCurrent == ViewModes.ControlCompany)
        {
            if (_controlCompanyList != null && _controlCompanyList.DrawList(graph, ref rectBoundRel, yLowerLimit, _illustrator))
            {
                _pageCounter++;
                return true;
            }
        }

        // After the last page or a screen draw, the panel height follows the content. It becomes
        // the end Y plus ZF_DAY_B_HOEHE when content reaches past the frame height plus that
        // value; otherwise it becomes the frame height. With a frame of 500 and ZF_DAY_B_HOEHE of
        // 20, content ending at 700 gives 720, and content ending at 400 gives 500.
        if (rectBoundRel.Y > pn_Rahmen.Height + ZF_DAY_B_HOEHE)
        {
            pn_zf.Height = rectBoundRel.Y + ZF_DAY_B_HOEHE;
        }
        else
        {
            pn_zf.Height = pn_Rahmen.Height;
        }
        // Resetting the counter here makes the next call start again at page one, with a title.
        _pageCounter = 0;

        return false;
    }

    /// <summary>
    /// Draws one header or footer line made of three texts (left, centred, right) after replacing
    /// placeholders in txt. With a stripe at X 50, a width of 700 and a middle text 100 units wide,
    /// the middle text starts at 50 + 350 − 50 = 350, and a right text 120 wide starts at 50 + 700
    /// − 120 = 630.
    /// </summary>
    private void DrawHeadFoot(Graphics graph, Stripe stripe, int stripeWidth, string[] txt,
        Font font, Color color)
    {
        Brush		b		= new SolidBrush(color);
        float		x		= stripe.X;
        // y is the stripe's bottom minus one line height, so the text sits on the third of the
        // stripe's three lines.
        float		y		= stripe.Y + stripe.Height -
            (int)Math.Ceiling(font.Size * 1.2);

        for (int i = 0; i < 3; i++)
        {
            // Placeholders are replaced in the caller's array itself. Page numbers count from one,
            // the personal-data placeholders become empty strings, and the card name and card id
            // come from the illustrator.
            txt[i] = txt[i].Replace("[page]", String.Format("{0}", this._pageCounter + 1));
            txt[i] = txt[i].Replace("[case]", "");
            txt[i] = txt[i].Replace("[title]", this.CurrentViewModeText());
            txt[i] = txt[i].Replace("[date]", DateTime.Now.ToShortDateString());
            txt[i] = txt[i].Replace("[time]", String.Format("{0: HH:mm}", DateTime.Now));
            // The [date] replacement above cannot touch [datetime], because "[date]" with its
            // closing bracket is not a substring of it.
            txt[i] = txt[i].Replace("[datetime]", DateTime.Now.ToString());
            txt[i] = txt[i].Replace("[name]", "");
            txt[i] = txt[i].Replace("[firstname]", "");
            txt[i] = txt[i].Replace("[address]", "");
            txt[i] = txt[i].Replace("[country]", "");
            txt[i] = txt[i].Replace("[zipcode]", "");
            txt[i] = txt[i].Replace("[city]", "");
            txt[i] = txt[i].Replace("[birthdate]", "");
            txt[i] = txt[i].Replace("[identificationnr]", "");
            txt[i] = txt[i].Replace("[cardname]", this._illustrator.CardName);
            txt[i] = txt[i].Replace("[cardid]", this._illustrator.CardIdentNb);
        }

        graph.DrawString(txt[0], font, b, x, y);

        x = stripe.X + stripeWidth / 2 - graph.MeasureString(txt[1], font).Width / 2;
        graph.DrawString(txt[1], font, b, x, y);

        x = stripe.X + stripeWidth - graph.MeasureString(txt[2], font).Width;
        graph.DrawString(txt[2], font, b, x, y);
        b.Dispose();

    }

    /// <summary>
    /// Finds where to break str so that a prefix fits maxWidth, measuring upper-cased text. It
    /// walks forward space by space, measuring each prefix up to and including the space; when one
    /// is too wide it returns the index of the previous space. For "ab cd ef", where "ab " fits but
    /// "ab cd " does not, it returns 2. It returns -1 when the scan runs out of spaces first, and
    /// also when even the first word with its space is too wide.
    /// </summary>
    private int GetWrapIndex(Graphics g, int maxWidth, Font font, string str)
    {
        int index = 0, toIndex = 0;
        int width;
        string substr;

        SizeF strSize = g.MeasureString(str.ToUpper(), font);

        width = (int)Math.Ceiling(strSize.Width);
        substr = str;

        while (index >= 0 && index < str.Length)
        {
            toIndex = index;
            index = str.IndexOf(' ', index);

            if (index == -1) break;
            substr = str.Substring(0, ++index);

            width = (int)Math.Ceiling(g.MeasureString(substr.ToUpper(), font).Width);

            if (width > maxWidth) break;
        }
        if (width > maxWidth && index > 0)
            return (toIndex - 1);
        return index;
    }

    /// <summary>
    /// Paint handler for the panel. It can also be called with a null e, in which case it draws
    /// through a Graphics it creates and disposes itself. _painting drops nested paints, and
    /// passing the form as sender keeps Illustrate in screen mode. After drawing, _cAnfang and
    /// _cEnde are copied into _cAnfangA and _cEndeA.
    /// </summary>
    private void zf_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        if (_painting) return;
        _painting = true;

        Graphics graph;
        if (e != null)
        {
            graph = e.Graphics;
        }
        else
        {
            graph = pn_zf.CreateGraphics();
        }

        Illustrate(graph, this);

        if (e == null)
        {
            graph.Dispose();
        }

        _cAnfangA = _cAnfang;
        _cEndeA = _cEnde;

        _painting = false;
    }

    /// <summary>
    /// Form start-up: sets the cursor range to DateTime.MinValue, starts in the drivers' yearly
    /// mode with the previous mode equal to the current one, and asks for fresh master data before
    /// the first Display.
    /// </summary>
    private void OnLoad_Form(object sender, System.EventArgs e)
    {
        _cEnde = _cAnfang = DateTime.MinValue;
        _viewModeCurrent = ViewModes.DriversYearly;
        _needsFreshMasterData = true;
        _viewModePrevious = _viewModeCurrent;

        // The new reference group selector is shown only with an enterprise or police-control
        // licence together with the ArchSelGroups role.
        button_newRefGroupSelector.Visible = (LicenceFlags.IsEnterprise || LicenceFlags.IsPoliceControl)
            && Credential.Check(Role.ArchSelGroups);
        textBox_newRefGroup.Text = NewRefGroupSelectorForm.InitNewRefGroup();

        InitScanCard();

        Display();
    }

    /// <summary>
    /// Each time the form becomes visible inside a StartupForm parent, it assigns its own handler
    /// to the parent's toolbar property, so toolbar clicks go to whichever such form was shown
    /// last.
    /// </summary>
    private void OnVisibleChanged_Form(object sender, EventArgs e)
    {
        if (!this.Visible) return;

        if (this.MdiParent != null && this.MdiParent.GetType() == typeof(StartupForm))
        {
            ((StartupForm)this.MdiParent).ToolBarButtonClickEventHandler =
                new ToolBarButtonClickEventHandler(OnClickButton_toolBar);

        }

    }

    /// <summary>
    /// Swallows the one character that follows a numeric-keypad minus, as flagged by
    /// OnKeyDown_Form. KeyDown fires before KeyPress for the same key, so the minus character never
    /// reaches the focused control.
    /// </summary>
    private void OnKeyPress_Form(object sender, KeyPressEventArgs e)
    {
        if (_removeNextChar)
        {
            e.Handled = true;
            _removeNextChar = false;
        }
    }

    /// <summary>
    /// Extends the day selection while the left button is held. On the anchor row, the main cursor
    /// grows to the hovered cell. On a row above the anchor within twelve row heights, and only in
    /// the yearly modes, the selection spans months, and the cursors are rebuilt month by month as
    /// described below. Any other position leaves the cursors unchanged.
    /// </summary>
    private void OnMouseMove_zf(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            ArchiveIllustrator.DayPosition pos;
            if ((pos = _archill._dayPos.FindPos(e.X, e.Y)) != null)
            {
                if (lb_cursor.Top == pos.yPos)
                {
                    // The width runs from the anchor cell's left edge to the right edge of the
                    // hovered cell.
                    lb_cursor.Width = pos.xPos + _archill._dayPos.width - lb_cursor.Left;
                    lb_cursor2.Visible = false;
                    lb_cursor3.Visible = false;
                    lb_cursor4.Visible = false;
                    lb_cursor5.Visible = false;
                    lb_cursor6.Visible = false;
                    lb_cursor7.Visible = false;
                    lb_cursor8.Visible = false;
                    _cursorDateE = pos.date;
                }
                else if (pos.yPos < lb_cursor.Top && pos.yPos > lb_cursor.Top - 12 * _archill._dayPos.height)
                {
                    if (_viewModeCurrent == ViewModes.DriversYearly ||
                        _viewModeCurrent == ViewModes.VehiclesYearly)
                    {
                        // Despite its name, first is the last day of the anchor month: the first
                        // day of the next month minus one day. An anchor in March gives the 31st
                        // of March.
                        DateTime date1 = _cursorDateA.AddMonths(1);
                        DateTime first = new DateTime(date1.Year,
                        (_cursorDateA.AddMonths(1)).Month, 1).AddDays(-1);
                        // next is the first day of the month under the pointer, which is where
                        // lb_cursor2 starts.
                        DateTime next = new DateTime(_cursorDateE.Year, _cursorDateE.Month, 1);

                        ArchiveIllustrator.DayPosition first2 = _archill._dayPos.FindDate(first);
                        lb_cursor.Width = first2.xPos + _archill._dayPos.width - lb_cursor.Left;

                        ArchiveIllustrator.DayPosition ma1 = _archill._dayPos.FindDate(next);
                        ArchiveIllustrator.DayPosition passed1 = _archill._dayPos.FindPos(e.X, e.Y);

                        lb_cursor2.Left = ma1.xPos;
                        lb_cursor2.Top = ma1.yPos;
                        if (passed1 != null)
                        {
                            lb_cursor2.Width = passed1.xPos + _archill._dayPos.width - lb_cursor2.Left;
                        }
                        else
                        {
                            // If the pointer's cell is not found, lb_cursor2 falls back to one
                            // cell width.
                            lb_cursor2.Width = _archill._dayPos.width;
                        }
                        lb_cursor2.Visible = true;

                        // Each further threshold above the anchor adds a bar for one more whole
                        // month after the anchor month: lb_cursor3 for the following month past 2
                        // row heights, lb_cursor4 past 4, and so on up to lb_cursor8 past 11. Bars
                        // whose threshold is not reached are hidden. Each bar starts at the cell
                        // of its month's first day, and a month whose last day has no cell gets
                        // one cell width.
                        if (pos.yPos < lb_cursor.Top - 2 * _archill._dayPos.height)
                        {
                            ArchiveIllustrator.DayPosition ma2 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(1)).Year,
                                (_cursorDateA.AddMonths(1)).Month, 1));
                            ArchiveIllustrator.DayPosition next2 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(2)).Year,
                                (_cursorDateA.AddMonths(2)).Month, 1).AddDays(-1));

                            lb_cursor3.Left = ma2.xPos;
                            lb_cursor3.Top = ma2.yPos;
                            if (next2 != null)
                            {
                                lb_cursor3.Width = next2.xPos + _archill._dayPos.width - lb_cursor2.Left;
                            }
                            else
                            {
                                lb_cursor3.Width = _archill._dayPos.width;
                            }
                            lb_cursor3.Visible = true;

                            if (pos.yPos < lb_cursor.Top - 4 * _archill._dayPos.height)
                            {
                                ArchiveIllustrator.DayPosition ma3 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(2)).Year,
                                    (_cursorDateA.AddMonths(2)).Month, 1));
                                ArchiveIllustrator.DayPosition next3 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(3)).Year,
                                    (_cursorDateA.AddMonths(3)).Month, 1).AddDays(-1));

                                lb_cursor4.Left = ma3.xPos;
                                lb_cursor4.Top = ma3.yPos;
                                if (next3 != null)
                                {
                                    lb_cursor4.Width = next3.xPos + _archill._dayPos.width - lb_cursor2.Left;
                                }
                                else
                                {
                                    lb_cursor4.Width = _archill._dayPos.width;
                                }
                                lb_cursor4.Visible = true;
                            }
                            else
                            {
                                lb_cursor4.Visible = false;
                            }

                            if (pos.yPos < lb_cursor.Top - 6 * _archill._dayPos.height)
                            {
                                ArchiveIllustrator.DayPosition ma4 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(3)).Year,
                                    (_cursorDateA.AddMonths(3)).Month, 1));
                                ArchiveIllustrator.DayPosition next4 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(4)).Year,
                                    (_cursorDateA.AddMonths(4)).Month, 1).AddDays(-1));

                                lb_cursor5.Left = ma4.xPos;
                                lb_cursor5.Top = ma4.yPos;
                                if (next4 != null)
                                {
                                    lb_cursor5.Width = next4.xPos + _archill._dayPos.width - lb_cursor2.Left;
                                }
                                else
                                {
                                    lb_cursor5.Width = _archill._dayPos.width;
                                }
                                lb_cursor5.Visible = true;

                            }
                            else
                            {
                                lb_cursor5.Visible = false;
                            }

                            if (pos.yPos < lb_cursor.Top - 8 * _archill._dayPos.height)
                            {
                                ArchiveIllustrator.DayPosition ma5 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(4)).Year,
                                    (_cursorDateA.AddMonths(4)).Month, 1));
                                ArchiveIllustrator.DayPosition next5 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(5)).Year,
                                    (_cursorDateA.AddMonths(5)).Month, 1).AddDays(-1));

                                lb_cursor6.Left = ma5.xPos;
                                lb_cursor6.Top = ma5.yPos;
                                if (next5 != null)
                                {
                                    lb_cursor6.Width = next5.xPos + _archill._dayPos.width - lb_cursor2.Left;
                                }
                                else
                                {
                                    lb_cursor6.Width = _archill._dayPos.width;
                                }
                                lb_cursor6.Visible = true;
                            }
                            else
                            {
                                lb_cursor6.Visible = false;
                            }

                            if (pos.yPos < lb_cursor.Top - 10 * _archill._dayPos.height)
                            {
                                ArchiveIllustrator.DayPosition ma6 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(5)).Year,
                                    (_cursorDateA.AddMonths(5)).Month, 1));
                                ArchiveIllustrator.DayPosition next6 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(6)).Year,
                                    (_cursorDateA.AddMonths(6)).Month, 1).AddDays(-1));

                                lb_cursor7.Left = ma6.xPos;
                                lb_cursor7.Top = ma6.yPos;
                                if (next6 != null)
                                {
                                    lb_cursor7.Width = next6.xPos + _archill._dayPos.width - lb_cursor2.Left;
                                }
                                else
                                {
                                    lb_cursor7.Width = _archill._dayPos.width;
                                }
                                lb_cursor7.Visible = true;
                            }
                            else
                            {
                                lb_cursor7.Visible = false;
                            }


                            if (pos.yPos < lb_cursor.Top - 11 * _archill._dayPos.height)
                            {
                                ArchiveIllustrator.DayPosition ma7 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(6)).Year,
                                    (_cursorDateA.AddMonths(6)).Month, 1));
                                ArchiveIllustrator.DayPosition next7 = _archill._dayPos.FindDate(new DateTime((_cursorDateA.AddMonths(7)).Year,
                                    (_cursorDateA.AddMonths(7)).Month, 1).AddDays(-1));

                                lb_cursor8.Left = ma7.xPos;
                                lb_cursor8.Top = ma7.yPos;
                                if (next7 != null)
                                {
                                    lb_cursor8.Width = next7.xPos + _archill._dayPos.width - lb_cursor2.Left;
                                }
                                else
                                {
                                    lb_cursor8.Width = _archill._dayPos.width;
                                }
                                lb_cursor8.Visible = true;
                            }
                            else
                            {
                                lb_cursor8.Visible = false;
                            }

                        }
                        else
                        {
                            // Within two row heights of the anchor, only the main cursor and
                            // lb_cursor2 stay visible.
                            lb_cursor3.Visible = false;
                            lb_cursor4.Visible = false;
                            lb_cursor5.Visible = false;
                            lb_cursor6.Visible = false;
                            lb_cursor7.Visible = false;
                            lb_cursor8.Visible = false;
                        }
                        _cursorDateE = pos.date;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a selection on the clicked day cell. The main cursor is placed over the cell, every
    /// cursor bar takes the cell height, the start and end dates both become that day, and _cKey
    /// takes the cell's key. A click outside every cell hides the main cursor.
    /// </summary>
    private void OnMouseDown_zf(object sender, MouseEventArgs e)
    {
        ArchiveIllustrator.DayPosition pos = _archill._dayPos.FindPos(e.X, e.Y);

        if (pos != null)
        {
            lb_cursor.Left = pos.xPos;
            lb_cursor.Top = pos.yPos;
            lb_cursor.Width = _archill._dayPos.width;
            lb_cursor.Height = _archill._dayPos.height;
            lb_cursor2.Height = _archill._dayPos.height;
            lb_cursor3.Height = _archill._dayPos.height;
            lb_cursor4.Height = _archill._dayPos.height;
            lb_cursor5.Height = _archill._dayPos.height;
            lb_cursor6.Height = _archill._dayPos.height;
            lb_cursor7.Height = _archill._dayPos.height;
            lb_cursor8.Height = _archill._dayPos.height;

            _cursorDateA = pos.date;
            _cursorDateE = pos.date;
            _cKey = pos.key;
            lb_cursor.Visible = true;
            lb_cursor2.Visible = false;
            lb_cursor3.Visible = false;
            lb_cursor4.Visible = false;
            lb_cursor5.Visible = false;
            lb_cursor6.Visible = false;
            lb_cursor7.Visible = false;
            lb_cursor8.Visible = false;

            // right button click display context menu
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the cell's left edge, just below the cell.
                ShowContextMenu(new System.Drawing.Point(pos.xPos, pos.yPos + _archill._dayPos.height));
            }

        }
        else
        {
            lb_cursor.Visible = false;
        }
    }

    private void OnMouseDown_Form(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }

    /// <summary>
    /// Marks a keypad minus as handled and arms _removeNextChar, so OnKeyPress_Form drops the
    /// character that key produces.
    /// </summary>
    private void OnKeyDown_Form(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Subtract)
        {
            e.Handled = true;
            _removeNextChar = true;
        }
    }


}
}
