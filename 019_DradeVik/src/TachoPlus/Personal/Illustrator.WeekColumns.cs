/*
 * Computes the horizontal layout of a weekly report's columns and draws their headings and cell
 * text. InitColumns walks the WeekCol ids from left to right and asks the settings whether each
 * column is shown. For each shown column that still fits, it stores a WeekColumn (offset, width,
 * alignment) in _weekColumns. Columns that are hidden or do not fit leave their slot null.
 * ColumnTitels and the DrawWeek, DrawAddWeek and DrawRightAligned helpers read only those slots
 * and skip null ones, so InitColumns must run first. All positions are relative to pos.Location,
 * and ColumnTitels moves pos.Y down below the heading row when it finishes.
 */
#region usings

#region

using System;
#endregion

#region

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

#endregion

#region

using GaltaFen.DataContract.DayGraphics;
using TachoPlus.Infringements;
using DradeVik.Commons;
using DradeVik.Tplus;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using TachoPlus.Properties;
using TachoPlus.Licensing;
#endregion

#endregion

namespace TachoPlus.Personal;

public partial class Illustrator : IDisposable
{
    #region - ( private parts ) ----

    /// <summary>
    /// Draws one heading per column that InitColumns placed; a null slot means the column is hidden
    /// or did not fit, and it gets no heading. Text columns go through DrawWeek, which draws from
    /// the column's left edge. Numeric columns go through Draw2LinesRightAligned, so the heading
    /// ends at wc.X + wc.Width, the same right edge the values use. A ';' in a resource text starts
    /// a second heading line.
    /// </summary>
    private void ColumnTitels(PGraphics graphObj, ViewModes report)
    {
        Font fCaption = this._weekDrawSettings.ColumnTitleFont;
        Brush color = this._brushForeGround;
        WeekColumn wc ;
        
        // weekDay_view and week_view are alternatives: InitColumns only tries week_view when
        // weekDay_view was not placed, so at most one of these two gets a heading.
        wc= _weekColumns[(int)WeekCol.weekDay_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(76, "Datum"), fCaption, color, wc); }

        wc = _weekColumns[(int)WeekCol.week_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(76, "Datum"), fCaption, color, wc); }
        
        wc = _weekColumns[(int)WeekCol.begin_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(77, "Anfang"), fCaption, color, wc); }
        
        wc = _weekColumns[(int)WeekCol.end_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(78, "Ende"), fCaption, color, wc); } 

        wc = _weekColumns[(int)WeekCol.periodDriveTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4590, "Tageslenkz.;(Schicht)"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.driveTime_view];
        // Only the part before the first ';' is passed on, so this heading is at most one line
        // from the resource text. Draw2LinesRightAligned can still break it at a space.
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4591, "Lenken;(0-24h)").Split(';')[0], fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.workTime_view];
        if (wc != null)
        {
            string work = DradeVik.Resources.TextResources.GetText(4592, "Arbeit;(0-24h)");
            // With the shift option set, the heading switches to the shift text so it matches what
            // the column holds.
            if (this.optionWorkInShift)
            { work = DradeVik.Resources.TextResources.GetText(4601, "Arbeit;(Schicht)"); }
            this.Draw2LinesRightAligned(graphObj, work, fCaption, color, wc.X + wc.Width);
        }

        wc = _weekColumns[(int)WeekCol.standByTime_view];
        if (wc != null)
        {
            string stander = DradeVik.Resources.TextResources.GetText(4593, "Bereitsch.;(0-24h)");
            // Same switch as for work time: the standby heading follows optionWorkInShift.
            if (this.optionWorkInShift)
            { stander = DradeVik.Resources.TextResources.GetText(5670, "Bereitsch.;(Schicht)"); }
            this.Draw2LinesRightAligned(graphObj, stander, fCaption, color, wc.X + wc.Width);
        }

        wc = _weekColumns[(int)WeekCol.totalWorkTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4594, "Total;Arbeitsz."), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.pauses_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(83, "Pausen"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.presenceTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4595, "Präsenz;mit Paus."), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.nightWorkTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(6810, "Nacht Arbeit"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.driveInterruptTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(623, "Ruhezeit"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.optionalTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5209, "Andere;Arb."), fCaption, color, wc.X + wc.Width); }
        
        wc = _weekColumns[(int)WeekCol.abscenceTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(6389, "Abwesen-;heit"), fCaption, color, wc.X + wc.Width); }
        
        wc = _weekColumns[(int)WeekCol.saldoCorr_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5210, "Saldo-;korr."), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.saldoAutomaticCorrection_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(8118, "Auto Saldo-;korr."), fCaption, color, wc.X + wc.Width); }
        
        wc = _weekColumns[(int)WeekCol.saldoCorrType_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(531, "Beschreibung"), fCaption, color, wc); }

        wc = _weekColumns[(int)WeekCol.balanceHoliday_view];
        if (wc != null) {
            // When CompilationFlags.IsObrebex is set, this heading is drawn on a single line.
            // Otherwise Draw2LinesRightAligned may break the text at its first space into two
            // lines.
            if (CompilationFlags.IsObrebex)
            { this.DrawRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4596, "Ferien Saldo"), fCaption, color, wc.X + wc.Width); }
            else
            { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(1926, "Urlaub Saldo"), fCaption, color, wc.X + wc.Width); }
        }
        wc = _weekColumns[(int)WeekCol.relevantSoldTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(794, "Lohnzeit."), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.shouldTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(795, "Sollzeit"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.overTime_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4597, "Tages;+/-"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.overTimeSaldo_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4598, "Saldo;+/-"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.totalLaw_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4599, "Gesetz.;Zeit"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.overTimeSaldoLaw_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(1429, "Üz. Gesetz"), fCaption, color, wc.X + wc.Width); }

		// Same flag combination that InitColumns checks before it places these columns. Without it
		// the slots stay null and the checks below would skip them anyway.
		if (CompilationFlags.IsObrebex && LicenceFlags.IsNightTimeArG)
        {
			wc = _weekColumns[(int)WeekCol.arg_1_band_night_work_view];
			if (wc != null) {
				// This text ends in ';', so the split gives an empty second line and the heading
				// shows as one line.
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5212, "Nachtarbeit;"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_2_night_work_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5213, "Nachtarbeit;ohne Randzeit"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_3_band_work_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5214, "Nachtarbeit;Randzeit"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_4_band_night_work_sum_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5215, "Nachtarbeit;Jahrestotal"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_5_night_work_sum_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5216, "Nachtarbeit;o.Randz Jahr"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_6_band_work_sum_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5217, "Nachtarbeit;Randzeit Jahr"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_7_night_work_days_sum_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5218, "Nächte;/ Jahr"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_8_continous_night_work_saldo_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5219, "Nachtarbeit;Zeitkompens."), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_9_night_work_saldo_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5220, "Nachtarbeit;Lohnzuschlag"), fCaption, color, wc.X + wc.Width);
			}
			wc = _weekColumns[(int)WeekCol.arg_A_band_work_saldo_view];
			if (wc != null) {
				this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5221, "Nachtarbeit;Lohnz.Randz."), fCaption, color, wc.X + wc.Width);
			}
        }
        wc = _weekColumns[(int)WeekCol.vehicleDrivenKilometers_view];
        if (wc != null)
        { this.DrawRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(799, "Km"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.vehicleKilometersAtMidnight_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(878, "Km Stand"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.Remarks_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(1918, "Anmerkungen"), fCaption, color, wc); }

        // ab hier Infos aus DataSet
        wc = _weekColumns[(int)WeekCol.vehicle_view];
        if (wc != null)
        {
            // In the remote driver overview this column lists drivers rather than vehicles, so
            // only its heading changes.
            if (report == ViewModes.RemoteDrvOverview)
            { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(879, "Fahrer"), fCaption, color, wc); }
            else
            { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(526, "Fahrzeug"), fCaption, color, wc); }
        }

        wc = _weekColumns[(int)WeekCol.beginvh_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(77, "Anfang"), fCaption, color, wc); }

        wc = _weekColumns[(int)WeekCol.endvh_view];
        if (wc != null)
        { this.DrawWeek(graphObj, DradeVik.Resources.TextResources.GetText(78, "Ende"), fCaption, color, wc); }

        wc = _weekColumns[(int)WeekCol.driveTimevh_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4600, "Lenken;(Schicht)"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.workTimevh_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4601, "Arbeit;(Schicht)"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.standByTimevh_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(5670, "Bereitsch.;(Schicht)"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.steerWorkStandTimevh_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(4594, "Total;Arbeitsz."), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.pausesvh_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(83, "Pausen"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.presenceTimevh_view];
        if (wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(1426, "Präsenz"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.vehicleDrivenKilometersvh_view];
        if (wc != null)
        { this.DrawRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(799, "Km"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.vehicleBeginKilometersvh_view];
        if(wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(800, "Anf.Km"), fCaption, color, wc.X + wc.Width); }

        wc = _weekColumns[(int)WeekCol.vehicleEndKilometersvh_view];
        if(wc != null)
        { this.Draw2LinesRightAligned(graphObj, DradeVik.Resources.TextResources.GetText(6646, "Ende Km"), fCaption, color, wc.X + wc.Width); }

        // Every heading takes at most two font lines, so the next row starts two caption heights
        // lower. This changes the shared pos, which later drawing reads.
        pos.Y += 2 * fCaption.Height;
    }

    /// <summary>
    /// Fills _weekColumns from left to right and returns the final x. x is the running pixel offset
    /// within pos. Each column gets relWidth * _relScale pixels, and spaceBetween adds 0.4 of a
    /// unit to selected columns. A hidden column leaves x unchanged. A column that does not fit
    /// still advances x, so every column after the first overflow also fails and stays null. The
    /// returned x can therefore be larger than pos.Width.
    /// </summary>
    private int InitColumns(int report, bool forDataSet)
    {
        int x = 0;
        float spaceBetween = 0.4f; // xPos equal between start and end 
        // Rebuilding the array clears the layout from any earlier call, so only columns placed in
        // this pass are drawn.
        _weekColumns = new WeekColumn[58];
        // weekDay_view defaults to shown. week_view is tried only when weekDay_view is switched
        // off or does not fit, so at most one date column is placed.
        if (!InitColumn(WeekCol.weekDay_view, ref x, _columnRelWidthDateWeek, report, true))
        {
            InitColumn(WeekCol.week_view, ref x, _columnRelWidthDate, report);
        }

        InitColumn(WeekCol.begin_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumn(WeekCol.end_view, ref x, _columnRelWidth + spaceBetween, report);

        InitColumnAlignRight(WeekCol.periodDriveTime_view, ref x, _columnRelWidth, report, true);
        InitColumnAlignRight(WeekCol.driveTime_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumnAlignRight(WeekCol.workTime_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumnAlignRight(WeekCol.standByTime_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumnAlignRight(WeekCol.totalWorkTime_view, ref x, _columnRelWidth + spaceBetween, report, true);
        InitColumnAlignRight(WeekCol.pauses_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumnAlignRight(WeekCol.presenceTime_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumnAlignRight(WeekCol.nightWorkTime_view, ref x, _columnRelWidth + spaceBetween, report);
        InitColumnAlignRight(WeekCol.driveInterruptTime_view, ref x, _columnRelWidth, report);
        if (CompilationFlags.IsFleet)
        {            
                InitColumnAlignRight(WeekCol.optionalTime_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.abscenceTime_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.saldoCorr_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.saldoAutomaticCorrection_view, ref x, _columnRelWidthDate, report);
                // The description column's default depends on the report settings: it is shown by
                // default when optional time or the absence type is shown for this report.
                InitColumn(WeekCol.saldoCorrType_view, ref x, _columnRelWidth + 8f, report,
                MainProperties.GSetting.PaneRowsView.GetShowOptionalTime(report, false) || MainProperties.GSetting.PaneRowsView.GetShowAbsTimeType(report, false));
                InitColumnAlignRight(WeekCol.balanceHoliday_view, ref x, _columnRelWidth + 5f, report);
        }
        InitColumnAlignRight(WeekCol.relevantSoldTime_view, ref x, _columnRelWidth + spaceBetween, report);
        if (CompilationFlags.IsFleet)
        {
                InitColumnAlignRight(WeekCol.shouldTime_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.overTime_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.overTimeSaldo_view, ref x, _columnRelWidth + spaceBetween, report);
        }
        InitColumnAlignRight(WeekCol.totalLaw_view, ref x, _columnRelWidth + spaceBetween, report, true);
        if (CompilationFlags.IsFleet)
        {
            InitColumnAlignRight(WeekCol.overTimeSaldoLaw_view, ref x, _columnRelWidth + spaceBetween, report);
			// The night-work columns need IsFleet, IsObrebex and the IsNightTimeArG licence flag
			// together. All ten default to shown.
			if (CompilationFlags.IsObrebex && LicenceFlags.IsNightTimeArG)
			{
				InitColumnAlignRight(WeekCol.arg_1_band_night_work_view, ref x, _columnRelWidth + 2, report, true);
				InitColumnAlignRight(WeekCol.arg_2_night_work_view, ref x, _columnRelWidth + 2, report, true);
				InitColumnAlignRight(WeekCol.arg_3_band_work_view, ref x, _columnRelWidth + 2, report, true);
				InitColumnAlignRight(WeekCol.arg_4_band_night_work_sum_view, ref x, _columnRelWidth+3 , report, true);
				InitColumnAlignRight(WeekCol.arg_5_night_work_sum_view, ref x, _columnRelWidth+3, report, true);
				InitColumnAlignRight(WeekCol.arg_6_band_work_sum_view, ref x, _columnRelWidth + 3, report, true);
				InitColumnAlignRight(WeekCol.arg_7_night_work_days_sum_view, ref x, _columnRelWidth , report, true);
				InitColumnAlignRight(WeekCol.arg_8_continous_night_work_saldo_view, ref x, _columnRelWidth + 3, report, true);
				InitColumnAlignRight(WeekCol.arg_9_night_work_saldo_view, ref x, _columnRelWidth + 3, report, true);
				InitColumnAlignRight(WeekCol.arg_A_band_work_saldo_view, ref x, _columnRelWidth + 3, report, true);
			}
		}

        InitColumnAlignRight(WeekCol.vehicleDrivenKilometers_view, ref x, _columnRelWidth, report);
        if (CompilationFlags.IsFleet)
        {
            InitColumnAlignRight(WeekCol.vehicleKilometersAtMidnight_view, ref x, _columnRelWidthOdometer, report);
            InitColumnAlignRight(WeekCol.Remarks_view, ref x, _columnRelWidthComment, report);
        }
        // Leaves a gap of one scale unit between the day columns and the vehicle columns that
        // follow.
        x += (int)(_relScale);
        
        // The vehicle column skips the per-column setting in InitColumn and calls InitColumnPos
        // directly. It is placed for a data set, for any report other than DriverOverview, or when
        // the driver overview's vehicle detail setting allows it (default true).
        if ((forDataSet) || (report != (int)ViewModes.DriverOverview) || (MainProperties.GSetting.PaneDriverOverview.GetShowVehicleDetail(report, true)))
            InitColumnPos(WeekCol.vehicle_view, ref x, _columnRelWidthVehicle, false);
        if (CompilationFlags.IsFleet)
        {
                InitColumn(WeekCol.beginvh_view, ref x, _columnRelWidth + spaceBetween, report);
                InitColumn(WeekCol.endvh_view, ref x, _columnRelWidth + spaceBetween, report);
                InitColumnAlignRight(WeekCol.driveTimevh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.workTimevh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.standByTimevh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.steerWorkStandTimevh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.pausesvh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.presenceTimevh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.vehicleDrivenKilometersvh_view, ref x, _columnRelWidth, report);
                InitColumnAlignRight(WeekCol.vehicleBeginKilometersvh_view, ref x, _columnRelWidthOdometer, report);
                InitColumnAlignRight(WeekCol.vehicleEndKilometersvh_view, ref x, _columnRelWidthOdometer, report);
        }

        return x;
    }
    /// <summary>
    /// These overloads only fill in defaults for InitColumn: shown-by-default false unless given,
    /// and right alignment set by the overload's name.
    /// </summary>
    private bool InitColumnAlignRight(WeekCol id, ref int x, float relWidth, int report)
    {
        return InitColumn(id, ref x, relWidth, report, false, true);
    }
    private bool InitColumnAlignRight(WeekCol id, ref int x, float relWidth, int report, bool defValue)
    {
        return InitColumn(id, ref x, relWidth, report, defValue, true);
    }
    private bool InitColumn(WeekCol id, ref int x, float relWidth, int report)
    {
        return InitColumn(id, ref x, relWidth, report, false, false);
    }
    private bool InitColumn(WeekCol id, ref int x, float relWidth, int report, bool defValue)
    {
        return InitColumn(id, ref x, relWidth, report, defValue, false);
    }

    /// <summary>
    /// The setting key is the enum member's name, for example "begin_view", looked up per report
    /// with defValue as its default. A hidden column returns false before InitColumnPos runs, so it
    /// takes no horizontal space. Because this is virtual, a subclass can change which columns are
    /// placed.
    /// </summary>
    virtual internal bool InitColumn(WeekCol id, ref int x, float relWidth, int report, bool defValue, bool alignRight)
    {
        if (!MainProperties.GSetting.PaneRowsView.GetWeekGeneric(report, id.ToString(), defValue))
        {
            return false;
        }
        return InitColumnPos(id, ref x, relWidth,alignRight);
    }
    /// <summary>
    /// The width is truncated to whole pixels, for example relWidth 3.4 and _relScale 20 give 68.
    /// If x is 500 and pos.Width is 550, then 568 &gt; 550, so the slot stays null and x becomes
    /// 568 anyway. Every later column then fails too.
    /// </summary>
    internal bool InitColumnPos(WeekCol id, ref int x, float relWidth, bool alignRight)
    {
        var width = (int)(relWidth * _relScale);
        if (x + width > pos.Width)
        { x = x + width; return false; }

        _weekColumns[(int)id] = new WeekColumn(x, width, alignRight);
        x = x + width;
        return true;
    }

    /// <summary>
    /// Draws str inside writeArea. Far alignment puts it against the right edge. EllipsisPath
    /// trimming replaces the middle of text that is too long with an ellipsis and keeps its start
    /// and end.
    /// </summary>
    private void DrawWrap(PGraphics graphObj, string str, Font iFont, Brush color, RectangleF writeArea, bool alignRight, bool clipCenter)
    {
        using (var sf = new StringFormat())
        {
            if (alignRight) { sf.Alignment = StringAlignment.Far; }
            if (clipCenter) { sf.Trimming = StringTrimming.EllipsisPath; }
            graphObj.DrawString(str, iFont, color, writeArea, sf);
        }
    }

    /// <summary>
    /// Draws one cell at the top of pos inside column wc. The cell is maxLines font lines tall.
    /// </summary>
    private void DrawWeek(PGraphics graphObj, string str, Font iFont, Brush color, WeekColumn wc, int maxLines, bool alignRight, bool warn, bool clipCenter)
    {
        if (wc == null) return;
        // The yellow highlight is filled before the text so the text stays readable on top of it.
        // It is drawn even when str is null, so a warning can mark an empty cell.
        if (warn)
        {
            graphObj.FillRectangle(Brushes.Yellow, wc.X + this.pos.Location.X, this.pos.Y, wc.Width, maxLines * iFont.Height - 1);
        }
        if (str == null)
        {
            return;
        }
        string[] multiLines = str.Split(';');
        // Text split by ';' gets one row per part, but only when there are at least two parts and
        // no more than maxLines. Otherwise the whole string, semicolons included, goes into one
        // box maxLines lines tall. For example, "A;B" with maxLines 1 is drawn as "A;B".
        if ((multiLines.Length > 1) && (multiLines.Length <= maxLines))
        {
            for (int i = 0; i < multiLines.Length; i++)
            {
                // Row i starts i font heights below the top. Each row is one pixel taller than the
                // font so descenders are not clipped.
                DrawWrap(graphObj, multiLines[i], iFont, color, new RectangleF(
                     this.pos.Location.X + wc.X, this.pos.Location.Y + (i * iFont.Height), wc.Width, iFont.Height + 1),
                     alignRight, clipCenter
                    );
            }
        }
        else
        {
            DrawWrap(graphObj, str, iFont, color, new RectangleF(
                this.pos.Location.X + wc.X, this.pos.Location.Y, wc.Width, maxLines * iFont.Height + 1),
                alignRight, clipCenter
                );
        }

    }
    /// <summary>
    /// Shorthand for a single-line, left-aligned cell without warning highlight and without middle
    /// trimming.
    /// </summary>
    private void DrawWeek(PGraphics graphObj, string str, Font iFont, Brush color, WeekColumn wc, int maxLines=1, bool alignRight=false, bool warn=false)
    {
        DrawWeek(graphObj, str, iFont, color, wc, maxLines, alignRight, warn, false);
    }

    /// <summary>
    /// Adds a time value to the column's running total and draws it right-aligned on one line. A
    /// null column or a zero value is neither drawn nor added, so zero days leave the cell blank.
    /// </summary>
    private void DrawAddWeek(PGraphics graphObj, TimeSpan val, Font iFont, Brush color, WeekColumn wc, bool warn = false, bool redWarn = false)
    {
        if ((wc == null) || (val == TimeSpan.Zero)) { return; }
        wc.TotAdd(val);
        // Red text needs both warn and redWarn. A warning alone only adds the yellow highlight and
        // keeps the given brush.
        if (warn && redWarn)
        { this.DrawWeek(graphObj, TplusConverter.FormatTimeSpan(val, false), iFont, Brushes.Red, wc, 1, true, warn); }
        else
        { this.DrawWeek(graphObj, TplusConverter.FormatTimeSpan(val, false), iFont, color, wc, 1, true, warn); }
    }

    /// <summary>
    /// Draws up to two ';'-separated parts left-aligned at xPos, the second one font height lower.
    /// Any parts after the second are ignored.
    /// </summary>
    internal void Draw2Lines(PGraphics graphObj, string str, Font iFont, Brush color, int xPos)
    {
        string[] multiLines = str.Split(';');
        graphObj.DrawString(multiLines[0], iFont, color, xPos + this.pos.Location.X, this.pos.Location.Y);
        if (multiLines.Length > 1)
        {
            graphObj.DrawString(multiLines[1], iFont, color, xPos + this.pos.Location.X, this.pos.Location.Y + iFont.Height);
        }
    }
    /// <summary>
    /// Chooses how to break a heading into at most two right-aligned lines. An explicit ';' wins.
    /// Without one, text longer than two characters is split at its first space: "Km Stand" becomes
    /// "Km" and "Stand". One word is split only when maxWidth is positive and the word is wider
    /// than maxWidth; it is then cut at half its length, so "Sollzeit" becomes "Soll" and "zeit".
    /// With the default maxWidth of 0, one word stays on one line.
    /// </summary>
    internal void Draw2LinesRightAligned(PGraphics graphObj, string str, Font iFont, Brush color, int xPos, int maxWidth = 0)
    {
        string[] multiLines = str.Split(';');
        if ((multiLines.Length == 1) && (str.Length > 2))
        {
            // RemoveEmptyEntries drops the empty part that a leading space would create, and the
            // limit of 2 keeps the rest of the text after the first space together.
            multiLines = str.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if ((multiLines.Length == 1) && (maxWidth > 0)) {
                if (graphObj.MeasureString(str, iFont).Width > maxWidth) {
                    int place = str.Length / 2;
                    multiLines = new string[] { str.Substring(0, place), str.Substring(place) };
                }
            }
        }
        Draw2LinesRightAligned(graphObj, multiLines, iFont, color, xPos);
    }

    /// <summary>
    /// The first line goes at the top of pos and the second one font height lower. Both end at
    /// xPos, and any further lines are ignored.
    /// </summary>
    internal void Draw2LinesRightAligned(PGraphics graphObj, string[] lines, Font iFont, Brush color, int xPos)
    {
        this.DrawRightAligned(graphObj,lines[0],iFont,color,xPos);
        if (lines.Length > 1)
        {
            this.DrawRightAligned(graphObj, lines[1], iFont, color, xPos, this.pos.Location.Y + iFont.Height);
        }
    }

    /// <summary>
    /// A zero time span draws nothing and returns null. Otherwise the formatted text is drawn, and
    /// the font actually used is returned.
    /// </summary>
    internal Font DrawRightAligned(PGraphics graphObj, TimeSpan timespan, Font iFont, Brush color, int xPos, int? yPos = null, int? maxWidth=null)
    {
        if (timespan != TimeSpan.Zero)
        {
            string txt = TplusConverter.FormatTimeSpan(timespan,false);
            return DrawRightAligned(graphObj, txt, iFont, color, xPos, yPos, maxWidth);
        }
        return null;
    }

    /// <summary>
    /// As with time spans, 0 leaves the cell blank and returns null, so a caller must handle a null
    /// font.
    /// </summary>
    internal Font DrawRightAligned(PGraphics graphObj, int val, Font iFont, Brush color, int xPos, int? yPos = null, int? maxWidth = null)
    {
        if (val != 0)
        {
            return DrawRightAligned(graphObj,val.ToString(),iFont,color,xPos,yPos, maxWidth);
        }
        return null;
    }
    /// <summary>
    /// Draws str so that it ends at xPos, relative to pos, at yPos or the top of pos by default.
    /// Returns the font used, which may be a new, smaller font so that the caller can reuse it for
    /// matching text.
    /// </summary>
    internal Font DrawRightAligned(PGraphics graphObj, string str, Font iFont, Brush color, int xPos, int? yPos = null, int? maxWidth = null)
    {
        var fUse = iFont;
        int width = (int)graphObj.MeasureString(str, fUse).Width;
        if (!yPos.HasValue) { yPos = this.pos.Location.Y; }
        // The font is shrunk only when maxWidth is given and exceeded. It then drops one point per
        // step until the measured width fits. For example, a 9-point text 80 px wide with a limit
        // of 60 is retried at 8, then 7, and so on.
        if (maxWidth.HasValue && (width > maxWidth.Value))
        {
            fUse = new Font(iFont.FontFamily, fUse.Size - 1, iFont.Style);
            do
            {
                width = (int)graphObj.MeasureString(str, fUse).Width;
                if (width <= maxWidth.Value) { break; }
                Font prev = fUse;
                fUse = new Font(iFont.FontFamily, prev.Size - 1, iFont.Style);
                prev.Dispose();
            } while (true);
        }
        // The left edge is xPos minus the measured width, so the right end lines up with xPos. For
        // example, xPos 300 and width 40 start the text at pos.Location.X + 260.
        graphObj.DrawString(str, fUse, color, pos.Location.X + (xPos - width), yPos.Value);
        return fUse;
    }

    /// <summary>
    /// Draws one line of text at the top of pos, starting at xPos. Text wider than width is cut
    /// with the given trimming mode.
    /// </summary>
    internal void DrawClip(PGraphics graphObj, string str, Font iFont, Brush color, int xPos, int width, StringTrimming trim) 
    {
        RectangleF writeArea = new RectangleF(
              this.pos.Location.X + xPos, this.pos.Location.Y, width, iFont.Height
             );
        StringFormat autoTrim = new StringFormat();
        autoTrim.Trimming = trim;
        graphObj.DrawString(str, iFont, color, writeArea, autoTrim);
    }

    /// <summary>
    /// Same as DrawClip, but with EllipsisPath trimming, so text that does not fit loses its middle
    /// and keeps its start and end.
    /// </summary>
    internal void DrawClipCenter(PGraphics graphObj, string str, Font iFont, Brush color, int xPos, int width)
    {
        RectangleF writeArea = new RectangleF(
              this.pos.Location.X + xPos, this.pos.Location.Y, width, iFont.Height
             );
        StringFormat autoTrim = new StringFormat();
        autoTrim.Trimming = StringTrimming.EllipsisPath;
        graphObj.DrawString(str, iFont, color, writeArea, autoTrim);
    }

    #endregion
}
