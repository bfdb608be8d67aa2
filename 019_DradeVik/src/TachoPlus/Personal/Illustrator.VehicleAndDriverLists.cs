/*
 * Draws a vehicle list and a driver table for one period onto a PGraphics surface at the shared
 * cursor pos, moving pos.Y down after each drawn line so that later sections continue below.
 * VehiclesList and DriversList each get a period summary from Rules, cast to
 * DriverInfringementRules, and keep it in fields together with the start and end dates, reusing it
 * until either date changes. Vehicle rows without unit data get red markers from
 * DrawReferenceRemarksRelativeToVisibleData, which gathers flags and date bounds that
 * DrawVehiclesRemarksRelativeToVisibleData then turns into footnotes below the list. The driver
 * table takes its column widths from GetDriverListIllustrateTabs, and DrawDriverListHeader and
 * DrawDriverLine then use those same widths. On screen a ToggleSpot decides whether long lists
 * collapse, and printing always lists every vehicle and driver row.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using DradeVik.Tplus;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.Entities;
using Dradevik.Tplus.Printing;
using TachoPlus.Infringements.DriverRules;
using System.Drawing.Printing;
using System.Linq;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using TachoPlus.SharedControls;

namespace TachoPlus.Personal;

public partial class Illustrator : IDisposable
{
    /// <summary>
    ///     Stellt eine Liste aller in einem bestimmten Zeitrahmen benutzten Fahrzeuge dar
    /// </summary>
    /// <remarks>
    ///     ACHTUNG: Die Einstellungen der DPI mß berücksichtigt werden!
    /// </remarks>
    internal void VehiclesList(Dradevik.Tplus.Printing.PGraphics Zf, EventsCollection events, DateTime startDate, DateTime endDate, ToggleSpot toggleSpot, bool printing)
    {
        if (Rules == null) return;

        // Indent of the vehicle rows to the right of the count label, scaled with _scaleFactor; at
        // a scale of 1.5 this gives 180.
        float leftShift = 120 * _scaleFactor;

        Zf.DrawString(TextResources.GetText(1712, "Benutzte Fahrzeuge:"), TFont, Brushes.Black, pos);
        // The heading is drawn before the data is fetched, so it also appears when the list below
        // turns out to be empty.
        pos.Y += TFont.Height;

        // The summary is fetched again only when there is no cache yet or the period has changed;
        // otherwise repaints reuse the stored collection.
        if ((_vehiclesListvehicles == null)      ||
                (_vehiclesListStartDate != startDate) ||
                (_vehiclesListEndDate != endDate))
        {
            // The request runs to the day after endDate, so a list for 01.03 to 31.03 is fetched
            // as 01.03 to 01.04.
            _vehiclesListvehicles = Rules.DisplayVehiclesSummary(startDate, endDate.AddDays(1));
            // A null result is replaced by an empty collection so the cache is never null and the
            // Count checks below can run.
            if (_vehiclesListvehicles == null)
                _vehiclesListvehicles = new PeriodActivityCollection();

            _vehiclesListStartDate = startDate;
            _vehiclesListEndDate = endDate;
        }

        // With no vehicles only the heading stays; no count label and no footnotes are drawn.
        if (_vehiclesListvehicles.Count < 1)
            return;

        string str;
        if (_vehiclesListvehicles.Count == 1)
            str = TextResources.GetText(97, "{0} Fahrzeug: ", _vehiclesListvehicles.Count);
        else
            str = TextResources.GetText(98, "{0} Fahrzeuge: ", _vehiclesListvehicles.Count);
        // pos.Y is not advanced here, so the first vehicle row is drawn on the same line, shifted
        // right by leftShift.
        Zf.DrawString(str, nFont, _brushForeGround, pos.X, pos.Y);

        // The toggle is only shown on screen and only for more than four vehicles, and it sits in
        // the left margin under the count label.
        if ((toggleSpot != null) && (printing == false) && (_vehiclesListvehicles.Count > 4))
            // anzeigen des die Anzahl der anzuzeigenden Zeilen begrenzenden Buttons...
            toggleSpot.DisplayAt(Zf, new Point(pos.X + 2, pos.Y + (int)nFont.GetHeight() + 4));

        // These flags and bounds gather data across all rows for the footnotes; vr_start starts at
        // MaxValue and vr_end at MinValue so the first unit date seen always replaces them.
        bool isRemark1 = false, isRemark2 = false, isRemark3 = false;
        var vr_start = DateTime.MaxValue;
        var vr_end = DateTime.MinValue;
        for (int i = 0; i < _vehiclesListvehicles.Count; i++)
        {
            var vr = _vehiclesListvehicles.Get(i);
            try
            {
                // Collapsing needs a toggleSpot that is off and happens only on screen; without a
                // toggleSpot, or when printing, every row is listed.
                if ((toggleSpot != null) && (printing == false) && (toggleSpot.IsOn == false) && (i == 2) && (_vehiclesListvehicles.Count > 4))
                {
                    // Rows 2 to Count-2 are hidden, which is Count-3 vehicles; with 7 vehicles,
                    // rows 0 and 1 are shown, then ".. 4 more ..", then row 6.
                    str = TextResources.GetText(6014, ".. {0} weitere Fahrzeuge ..", _vehiclesListvehicles.Count - 3) + " \n";
                    Zf.DrawString(str, nFont, _brushForeGround, pos.X + leftShift, pos.Y);
                    // With the i++ of the loop this jumps to the last index, so the last vehicle
                    // is still drawn below the placeholder line.
                    i = _vehiclesListvehicles.Count - 2;
                    pos.Y += (int)nFont.GetHeight();
                    continue;
                }
                if (vr.Name == null)
                    str = TextResources.GetText(5452, "unbekanntes Fzg");
                else
                    str = Vehicle.ReplaceVehicleNoRegFromCardWithVerboseString(vr.Name.Trim(), TextResources.GetText(7222, "nicht registriertes Fzg"));
                str += TextResources.GetText(4234, " vom {0:dd.MM.yyyy} bis {1:dd.MM.yyyy} ({2:#,###,##0} km  {3:#,###,##0} - {4:#,###,##0} ) ", vr.Start, vr.End, vr.Km, vr.KmAnfang, vr.KmEnde);
                Zf.DrawString(str, nFont, _brushForeGround, pos.X + leftShift, pos.Y);
                // Only rows without unit data get a marker, placed right after the measured text
                // width on the same line.
                if (vr.VuData == false)
                {
                    var length_str = Zf.MeasureString(str, nFont).Width;
                    DrawReferenceRemarksRelativeToVisibleData(Zf, vr, nFont, ref isRemark1, ref isRemark2, ref isRemark3, ref vr_start, ref vr_end, length_str);
                }
            }
            catch (Exception)
            {
            }
            // The cursor moves after the catch block, so a row that throws still uses up one line
            // and the rows below keep their places.
            pos.Y += (int)nFont.GetHeight();
        }

        // Demarkierungen je nach Zuordnungsfall ggf. anbringen
        DrawVehiclesRemarksRelativeToVisibleData(Zf, nFont, isRemark1, isRemark2, isRemark3, vr_start, vr_end);
        // Hinweis-Text für nicht Continuous Datasources
        if ((events != null) && (events.Count > 0) && (events[0].IsNotNull == false))
        {
            // The red hint is drawn below the footnotes only when the first event has IsNotNull
            // set to false.
            str = " " + TextResources.GetText(5571, "Bei Fahrerwechsel am selben Tag sind die Kilometer nur auf der Fahrzeugdatei genau registriert.");
            Zf.DrawString(str, nFont, Brushes.Red, pos.X + leftShift, pos.Y);
            pos.Y += (int)nFont.GetHeight();
        }
    }

    /// <summary>
    /// Sorts a vehicle period by how its unit data lies inside it, draws the matching red marker
    /// after the row text and updates the shared flags and date bounds for the footnotes.
    /// </summary>
    void DrawReferenceRemarksRelativeToVisibleData(Dradevik.Tplus.Printing.PGraphics graph, PeriodActivity vr, Font tFont, ref bool rem1, ref bool rem2, ref bool rem3, ref DateTime vrStart, ref DateTime vrEnd, float length)
    {
        float leftShift = 120 * _scaleFactor;
        string str;
        // Example: a period from 01.03 to 31.03 with unit data from 10.03 to 20.03 lies open at
        // both ends, so both flags are set, vrStart becomes at most 10.03 and vrEnd at least
        // 20.03.
        if ((vr.VuDataStartUtc > vr.StartUtc) && (vr.VuDataEndUtc < vr.EndUtc))
        {                               // beide Ränder überstehend
            rem1 = true;                // mindestens
            if (vr.VuDataStart < vrStart)
                vrStart = vr.VuDataStart;
            rem2 = true;                // mindestens
            if (vr.VuDataEnd > vrEnd)
                vrEnd = vr.VuDataEnd;
            str = " *** 2,3)";
        }
        else if ((vr.VuDataStartUtc > vr.StartUtc) && (vr.VuDataStartUtc < vr.EndUtc))
        {                               // oppeninger Rand, Überschneidung mit Ende
            rem1 = true;                // mindestens
            if (vr.VuDataStart < vrStart)
                vrStart = vr.VuDataStart;
            str = " *** 2)";
        }
        else if ((vr.VuDataEndUtc < vr.EndUtc) && (vr.VuDataEndUtc > vr.StartUtc))
        {                               // offender Rand, Überschneidung mit Anfang
            rem2 = true;                // mindestens
            if (vr.VuDataEnd > vrEnd)
                vrEnd = vr.VuDataEnd;
            str = " *** 3)";
        }
        else
        {                               // vom Beginn bis zum Ende ohne Daten
            // This case is reached when the unit data neither starts nor ends strictly inside the
            // period, such as unit data lying wholly before or after it.
            rem3 = true;
            str = " *** 1)";
        }
        // The flags and bounds are updated even when km warnings are turned off; only the marker
        // is not drawn then.
        if (turnOffKmWarnings == false)
            graph.DrawString(str, tFont, Brushes.Red, pos.X + leftShift + length, pos.Y);
    }

    /// <summary>
    /// Draws one red footnote line for each kind of marker used in the list, in the order 2), 3),
    /// 1), each moving the cursor down one line.
    /// </summary>
    void DrawVehiclesRemarksRelativeToVisibleData(Dradevik.Tplus.Printing.PGraphics graph, Font tFont, bool isRemark1, bool isRemark2, bool isRemark3, DateTime vr_start, DateTime vr_end)
    {
        string str;
        float leftShift = 120 * _scaleFactor;

        if (isRemark1 && turnOffKmWarnings == false)
        {                               // mindestens ein Fahrzeugausschnitt hat öffnenden Rand 
            // vr_start is the earliest unit-data start found among all rows with marker 2).
            str = "  *** 2): " + TextResources.GetText(5316, "für zuverlässige Km-Distanzen werden Daten der Fahrzeugeinheiten bis zum {0} benötigt", vr_start.ToShortDateString());
            graph.DrawString(str, tFont, Brushes.Red, pos.X + leftShift, pos.Y);
            pos.Y += (int)tFont.GetHeight();
        }
        if (isRemark2 && turnOffKmWarnings == false)
        {                               // mindestens ein Fahrzeugausschnitt hat schließenden Rand 
            // vr_end is the latest unit-data end found among all rows with marker 3).
            str = " *** 3): " + TextResources.GetText(5317, "für zuverlässige Km-Distanzen werden Daten der Fahrzeugeinheiten ab dem {0} benötigt", vr_end.ToShortDateString());
            graph.DrawString(str, tFont, Brushes.Red, pos.X + leftShift, pos.Y);
            pos.Y += (int)tFont.GetHeight();
        }
        if (isRemark3 && turnOffKmWarnings == false)
        {                               // mindestens ein Fahrzeugausschnitt ganz ohne Daten 
            str = " *** 1): " + TextResources.GetText(5318, "für zuverlässige Km-Distanzen werden Daten der Fahrzeugeinheiten benötigt");
            graph.DrawString(str, tFont, Brushes.Red, pos.X + leftShift, pos.Y);
            pos.Y += (int)tFont.GetHeight();
        }
    }

    /// <summary>
    /// Uses the CardFirst to CardLast range as the period.
    /// </summary>
    internal void DriversList(Dradevik.Tplus.Printing.PGraphics Zf, ToggleSpot toggleSpot, bool printing, bool noDatabase = false)
    { DriversList(Zf, CardFirst, CardLast, toggleSpot, printing, noDatabase); }
    /// <summary>
    ///     Stellt eine Liste aller in einem bestimmten Zeitrahmen benutzten Fahrer dar.
    /// </summary>
    internal void DriversList(Dradevik.Tplus.Printing.PGraphics graphics, DateTime startDate, DateTime endDate, ToggleSpot toggleSpot, bool printing, bool noDatabase = false)
    {
        if (Rules == null)
            return;

        if ((_driversListDrivers == null)      ||
                (_driversListStartDate != startDate) ||
                (_driversListEndDate != endDate))
        {
            // As with the vehicles, the request runs to the day after endDate, and a null result
            // becomes an empty collection.
            _driversListDrivers = Rules.DisplayDriversSummary(startDate, endDate.AddDays(1), noDatabase) ?? new PeriodActivityCollection();
            _driversListStartDate = startDate;
            _driversListEndDate = endDate;
        }
        // Unlike the vehicle list, nothing is drawn at all when there are no drivers.
        if (_driversListDrivers.Count == 0)
            return;

        var formatRight = new StringFormat() { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Far };

        string str = TextResources.GetText(880, "{0} Fahrer: ", _driversListDrivers.Count);
        graphics.DrawString(str, bFont, _brushForeGround, pos.X, pos.Y);

        // Must run after the cache is filled, since it reads _driversListDrivers, and after the
        // empty check, since it takes First() of the names.
        IllustrateTabs tabs = GetDriverListIllustrateTabs(graphics);

        pos.Y += (int)tabs.FontForLine.GetHeight();

        // This 8-point font from the tabs hides the nFont field for the rest of the method; the
        // sum row below uses the field on purpose.
        Font nFont = tabs.FontForLine;

        // Auflistung der in diesem Zeitrahmen benutzten Fahrer
        float iniTab = pos.X + 20 * _scaleFactor;

        // Lines run as title at y, header at y plus one line, and data rows from y plus two lines
        // plus 4.
        DrawDriverListHeader(graphics, tabs, formatRight, iniTab);

        if ((printing == false) && (_driversListDrivers.Count > 4) && toggleSpot != null)
            // anzeigen des die Anzahl der anzuzeigenden Zeilen begrenzenden Buttons...
            toggleSpot.DisplayAt(graphics, new Point(pos.X + 2, pos.Y + (int)nFont.GetHeight() + 4));

        PeriodActivity driverSum = null;
        pos.Y += (int)nFont.GetHeight() + 4;

        for (int i = 0; i < _driversListDrivers.Count; i++)
        {
            PeriodActivity vr = _driversListDrivers.Get(i);
            Driver driver = vr.Driver;
            // The NoCard row is kept before any continue, so its sum is still drawn at the end
            // when the row itself is collapsed away.
            if (vr.Name == CommonValues.NoCardName)
                driverSum = vr;

            if (printing == false)
            {
                if (toggleSpot?.IsOn != true && i == 3 && _driversListDrivers.Count > 4)
                {
                    str = TextResources.GetText(6015, ".. {0} weitere Fahrer ..", _driversListDrivers.Count - 4) + " \n";
                    graphics.DrawString(str, nFont, _brushForeGround, pos.X + 35, pos.Y);
                    pos.Y += (int)nFont.GetHeight();
                    continue;
                }
            }
            // The NoCard row never gets its own line in the loop; it only shows up as the sum row.
            if (vr.Name == CommonValues.NoCardName)
                continue;

            if (!printing && toggleSpot?.IsOn != true && _driversListDrivers.Count != i + 1 && i > 3)
                continue;

            string name;

            // A birth date is shown only when it is set and is neither DateTime.MinValue nor
            // SqlDateTime.MinValue, for example NAME(1970.05.12).
            if ((driver?.DateBirth == null) || (driver.DateBirth == DateTime.MinValue) || driver.DateBirth.Value == SqlDateTime.MinValue)
                name = vr.Name.Trim();
            else
                name = string.Format("{0}({1:yyyy.MM.dd})", vr.Name.Trim(), driver.DateBirth);

            // Working time is Drive plus Work plus Standby, and a negative km reading is shown as
            // "-".
            DrawDriverLine(graphics, tabs, formatRight, iniTab, nFont, name, vr.RefEvent.ActuatorIdentity.IdentificationFormattedString,
                           vr.Start.ToShortDateString(),
                           vr.End.ToShortDateString(),
                           TplusConverter.FormatTimeSpan(vr.Drive + vr.Work + vr.Standby, false),
                           vr.Km.ToString(),
                           vr.KmAnfang >= 0 ? vr.KmAnfang.ToString() : "-",
                           vr.KmEnde >= 0 ? vr.KmEnde.ToString() : "-");
        }

        // die Summe der "NoCard-Phase(n)" ausgeben
        if (driverSum != null)
        {
            iniTab = pos.X + 20 * _scaleFactor;
            // The sum row uses an 8-point font in the style of bFont, and it leaves the card
            // number column empty.
            using (Font font = new Font(this.nFont.Name, 8, this.bFont.Style))
            DrawDriverLine(graphics, tabs, formatRight, iniTab, font, driverSum.Name.Trim(), "", driverSum.Start.ToShortDateString(), driverSum.End.ToShortDateString(), TplusConverter.FormatTimeSpan(driverSum.Drive + driverSum.Work + driverSum.Standby, false),
                           driverSum.Km.ToString(),
                           driverSum.KmAnfang >= 0 ? driverSum.KmAnfang.ToString() : "-",
                           driverSum.KmEnde >= 0 ? driverSum.KmEnde.ToString() : "-");
        }
    }

    /// <summary>
    /// Draws one table row: each cell is clipped to its tab width, starting where the previous cell
    /// ended, and the cells from time onward are right-aligned.
    /// </summary>
    private void DrawDriverLine(Dradevik.Tplus.Printing.PGraphics Zf, IllustrateTabs tabs, StringFormat formatRight, float iniTab, Font tFont,
                                   string name, string cardNumber, String startDate, String endDate,
                                   String totalTimeStr, String km, String kmBegin, String kmEnd)
    {
        float leftShift = iniTab;
        // Name
        Zf.DrawString(name, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[0], tFont.Height));
        // Kartennummer
        leftShift += tabs.Tab[0];
        Zf.DrawString(cardNumber, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[1], tFont.Height));
        // Beginn
        leftShift += tabs.Tab[1];
        Zf.DrawString(startDate, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[2], tFont.Height));
        leftShift += tabs.Tab[2];
        Zf.DrawString(endDate, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[3], tFont.Height));
        leftShift += tabs.Tab[3];
        // Gesamtzeit
        Zf.DrawString(totalTimeStr, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[4], tFont.Height), formatRight);
        leftShift += tabs.Tab[4];
        Zf.DrawString(km, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[5], tFont.Height), formatRight);
        leftShift += tabs.Tab[5];
        Zf.DrawString(kmBegin, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[6], tFont.Height), formatRight);
        leftShift += tabs.Tab[6];
        Zf.DrawString(kmEnd, tFont, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[7], tFont.Height), formatRight);

        // Only the rows move the cursor; the header leaves pos.Y for the caller to advance.
        pos.Y += (int)tFont.GetHeight(); // um eine Zeile weiter springen
    }

    /// <summary>
    /// Writes the column titles with the same widths and alignment as DrawDriverLine, each
    /// rectangle 2 units taller than the font.
    /// </summary>
    private void DrawDriverListHeader(Dradevik.Tplus.Printing.PGraphics Zf, IllustrateTabs tabs, StringFormat formatRight, float iniTab)
    {
        // The left edge is kept as an integer here, while the rows use a float.
        int leftShift = (int)iniTab;

        // Name
        Zf.DrawString(TextResources.GetText(1812, "Name"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[0], tabs.FontForLine.Height + 2));
        // Kartennummer
        leftShift += tabs.Tab[0];
        Zf.DrawString(TextResources.GetText(1274, "Kartennummer"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[1], tabs.FontForLine.Height + 2));
        // Beginn
        leftShift += tabs.Tab[1];
        Zf.DrawString(TextResources.GetText(77, "Anfang"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[2], tabs.FontForLine.Height + 2));
        leftShift += tabs.Tab[2];
        Zf.DrawString(TextResources.GetText(648, "Ende"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[3], tabs.FontForLine.Height + 2));
        leftShift += tabs.Tab[3];
        // Gesamtzeit
        Zf.DrawString(TextResources.GetText(6644, "Einsatzzeit"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[4], tabs.FontForLine.Height + 2), formatRight);
        leftShift += tabs.Tab[4];
        Zf.DrawString(TextResources.GetText(799, "Km"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[5], tabs.FontForLine.Height + 2), formatRight);
        leftShift += tabs.Tab[5];
        Zf.DrawString(TextResources.GetText(6645, "Anfang Km"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[6], tabs.FontForLine.Height + 2), formatRight);
        leftShift += tabs.Tab[6];
        Zf.DrawString(TextResources.GetText(6646, "Ende Km"), tabs.FontForLine, _brushForeGround, new RectangleF(leftShift, pos.Y, tabs.Tab[7], tabs.FontForLine.Height + 2), formatRight);
    }

    private IllustrateTabs GetDriverListIllustrateTabs(Dradevik.Tplus.Printing.PGraphics graphics)
    {
        // All table text uses this 8-point copy of nFont, so row height and column widths match.
        var fontForLine = new Font(nFont.Name, 8, nFont.Style);
        IllustrateTabs tabs = new IllustrateTabs(fontForLine);

        // The name column is sized from GetDriverName of every entry, with null treated as an
        // empty string.
        string longestName = _driversListDrivers.Select(x => x.GetDriverName() ?? "").OrderByDescending(n => n.Length).First();
        // Each column takes the longer of a sample text and its title by character count;
        // "Kartennummer" has 12 characters, so the 33-character sample sets the card number width.
        tabs.SetTabSize(0, longestName.Length < "XXXXXXXXXXXXXXXXXXXXX ".Length ? "XXXXXXXXXXXXXXXXXXXXX " : longestName + " ", graphics);
        tabs.SetTabSize(1, TextResources.GetText(1274, "Kartennummer").Length < "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX ".Length ? "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX " : TextResources.GetText(1274, "Kartennummer") + " ", graphics);
        tabs.SetTabSize(2, TextResources.GetText(77, "Anfang").Length < "31.01.2000 ".Length ? "31.01.2000 " : TextResources.GetText(77, "Anfang") + " ", graphics);
        tabs.SetTabSize(3, TextResources.GetText(648, "Ende").Length < "31.01.2000 ".Length ? "31.01.2000 " : TextResources.GetText(648, "Ende") + " ", graphics);
        tabs.SetTabSize(4, TextResources.GetText(6644, "Einsatzzeit").Length < "9999:99 ".Length ? "9999:99 " : TextResources.GetText(6644, "Einsatzzeit") + " ", graphics);
        // Unlike the other columns, a longer Km title gets no trailing space.
        tabs.SetTabSize(5, TextResources.GetText(799, "Km").Length < "999999 ".Length ? "999999 " : TextResources.GetText(799, "Km"), graphics);
        tabs.SetTabSize(6, TextResources.GetText(6645, "Anfang Km").Length < "9999999 ".Length ? "9999999 " : TextResources.GetText(6645, "Anfang Km") + " ", graphics);
        tabs.SetTabSize(7, TextResources.GetText(6646, "Ende Km").Length < "9999999 ".Length ? "9999999 " : TextResources.GetText(6646, "Ende Km") + " ", graphics);
        return tabs;
    }

    internal bool VehicleInfoList(Dradevik.Tplus.Printing.PGraphics graph, long ix_vehicle, int pageBodyBottom, bool printing)
    {
        return false;
    }
}
