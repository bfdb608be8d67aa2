/*
 * Draws the infringement report onto a PGraphics surface, either on screen or as printed pages,
 * and advances a shared drawing position (_zf, copied from and written back to the illustrator's
 * pos) as each block is painted. Illustrate is the entry point and works as a resumable step
 * machine kept in printingSection: header once, then the overview with fine totals, then the
 * detail rows, then compact summaries and finally the legend. A true result means the caller must
 * start a new page and call again with the same arguments, and the next call resumes at the stored
 * step. A false result means the report is finished, and the step counters are reset for the next
 * run. Column positions and fonts are recomputed from the dpi on each call, so SetTabSizes and
 * SetFontSizeFactor must run before anything is measured.
 */
using Dradevik.Tplus.Printing;
using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Tplus.Common.Infringement;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using System;
using GaltaFen.DataContract.DayGraphics;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TPlus.Wrapper.Driver;
namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
    /// <summary>
    /// Detail-section cursor handed by ref to IllustrateInfractions so a paged run continues where
    /// the last page stopped; Illustrate resets it to 1 once the whole report is drawn.
    /// </summary>
    private int currentSection = 1;

    /// <summary>
    /// -1 leaves the flag read from the user options in the constructor untouched; 0 or 1 force it
    /// off or on.
    /// </summary>
    private int _overrideShowInfringementClassificationSummary = -1;
    /// <summary>
    /// Overrides the general user option for the infringement classification summary.
    /// Values:
    ///-1 FollowUserGeneralOptionsSetting (Default)
    /// 0 Dont Show
    /// 1 Show
    /// </summary>
    public int OverrideShowInfringementClassificationSummary 
    {
        get
        {
            return _overrideShowInfringementClassificationSummary;
        }
        set
        {
            _overrideShowInfringementClassificationSummary = value;
            // Only non-negative values change the flag, so setting -1 later keeps whatever value
            // was last forced rather than rereading the user option.
            if (_overrideShowInfringementClassificationSummary >= 0)
                _showInfringementClassificationSummary = _overrideShowInfringementClassificationSummary != 0;
        }
    }

    public bool ShowInfringementArticleInCompactView { get; set; }

    private System.TimeZoneInfo TimeZoneInfo
    {
        get
        {
            return MainProperties.GSetting.PaneUser.UserTimeZone;
        }
    }

    private System.Drawing.Font _nFont;
    private System.Drawing.Font _tFont;
    private System.Drawing.Font _bFont;
    private System.Drawing.Font _b2Font;
    private System.Drawing.Font _sFont;

    private DriverRules _dRoules;
    private Illustrator _illustrator;
    private NotesHandle _notesHandle = new NotesHandle(null);

    private PanelSpots _mspots;
    private PanelSpots _iSpots;

    #region "Ausdrucken"
    private PGraphics _graph;
    /// <summary>
    /// Current drawing position; each block draws at its X/Y and then adds its own height to Y, so
    /// the order of drawing calls sets the vertical layout.
    /// </summary>
    private System.Drawing.RectangleF _zf;
    /// <summary>
    /// Column x-offsets relative to _zf.X, defined at 96 dpi in SetTabSizes and multiplied by the
    /// dpi scale on every Illustrate call.
    /// </summary>
    private int tab1;
    private int tab2;
    private int tab3;
    private int tab3point1;
    private int tab4;
    private int tab4point1;
    private int tab5;
    private int tab5point1;
    private int tab6;
    private int tab6point1;
    private int tab7;
    private int tab7point1;
    private int tab8;
    private int tab9;
    private int tab10;
    private int tab11;
    private int tab2H;

    /// <summary>
    /// Step of the step machine in Illustrate (0 header, 1 overview, 2 details, 3 compact
    /// summaries, 4 legend); it survives between calls so a new page resumes at the unfinished
    /// step.
    /// </summary>
    private int printingSection = 0;
    private int line;
    private int summaryLine = -1;
    private bool _illustratedNormalInfris = true;
    private int _oldNumber = -1;
    private const int spaceLine = 3;

    private DateTime _cAnfang;
    private DateTime _cEnde;
    private bool _printing;
    private bool _deselected;
    private bool _showInfringementClassificationSummary;
    private DradeVik.Tplus.Common.Infringement.InfringementCountry _countryId;
    private Infringement _oldInfringement = null;
    public float _dpiForm;
    public float _scaleFactor;
    private Object _addData;

    public bool SortedByDate;
    public bool ExtraText;
    /// <summary>
    /// Used in Compact mode to show infringments ordered by date.
    /// </summary>
    private List<Infringement> _additionalOrderedInfringements;
    private IllustrateTabs _illustrateCompactTabs;
    private bool _headerResttimeSingle;
    private bool _headerResttimeTeam;
    private bool _headerDailyDrivetime;
    private bool _headerWeeklyDrivetime;
    private bool _header2WeeksDrivetime;
    private bool _headerWeeklyWorktime;
    private bool _headerContinuousDrivetime;
    private bool _headerMinorResttime;
    private bool _headerContinuousWorktime;
    private bool _headerWeekDuration;
    private bool _headerWeekDurationIP;
    private bool _headerWeekWorkAverage;
    private bool _headerWeekPause;
    private bool _headerWeekPauseIP;
    private bool _headerNightDriveIP;
    private bool _headerDailyWorktime;
    private bool _headerPlaceEntryMissing;
    private bool _headerBorderCrossingPlaceEntryMissing;
    private bool _headerPlaceEntryDifferentFromGpsMissing;
    private bool _headerCheckVehicleMissing;
    private bool _headerSupplementEntryMissing;
    private bool _headerDailyResttime;
    private bool _headerAdditionalInfractionDone;
    private bool _headerTachodiskInfraction;
    private bool _headerExtended_Night_Bus_Drive_MaxTeamShiftExceeded;
    private bool _headerExtended_Night_Bus_Drive_MaxDriveTimeExceededForDriver;
    private bool _headerExtended_Night_Bus_Drive_VehicleNotDrivenInTeam;
    private bool _headerDetailDriverCardUnauthorizedRemoval;
    private bool _headerFerrySymbolEnteredTooLate;
    #endregion

    public Illu_Infractions()
    {
        // Country, the classification-summary flag and the compact-view article option are read
        // once from the global settings when the object is built, so later option changes need a
        // new instance or the override property.
        _countryId = (InfringementCountry)MainProperties.GSetting.PaneInfringements.Country_idx;
        _showInfringementClassificationSummary = MainProperties.GSetting.PaneOptionsReportLaw.ShowInfringementClassificationSummary;
        ShowInfringementArticleInCompactView = MainProperties.GSetting.PaneLayoutView.GetShowInfriArticleInCompactView((int)ViewModes.Infringements, TachoPlus.Licensing.LicenceFlags.IsPoliceControlIxvoVia || TachoPlus.Licensing.LicenceFlags.IsPoliceControl);
    }

    public Illu_Infractions(DriverRules roules, Illustrator illustrator, PanelSpots mspots, PanelSpots ispots, Object xxxx2 = null)
        : this()
    {
        _dRoules = roules;
        _illustrator = illustrator;
        // The spot list is cleared so hit areas from an earlier rendering are not mixed with the
        // ones this instance adds.
        _mspots = mspots; _mspots.Clear();
        _iSpots = ispots;
        // At this point _scaleFactor is still 0, so the formula in SetFontSizeFactor gives 1 - (-1
        // × 0.25) = 1.25 and the small font starts at 10 pt; Illustrate recalculates all fonts
        // before drawing.
        SetFontSizeFactor(null, false);
    }

    internal bool Illustrate(PGraphics graph, uint dpiForm, DateTime fromDate, DateTime toDate, DateTime cAnfang, DateTime cEnde)
    {
        // Screen overload: not printing, and the bottom of the current clip area serves as the
        // page bottom.
        return Illustrate(graph, dpiForm, fromDate, toDate, cAnfang, cEnde, false, (int)graph.ClipBounds.Bottom);
    }

    internal bool Illustrate(PGraphics graph, uint dpiForm, DateTime fromDate, DateTime toDate, DateTime cAnfang, DateTime cEnde, bool printing, int pageBottom, List<Infringement> filteredInfringement = null, bool isCompact = false, bool includeDayGraphic=false)
    {
        _dpiForm = dpiForm;
        // Screen units are based on 96 dpi, so 144 dpi gives a scale of 1.5 and tab1 becomes
        // (int)(90 × 1.5) = 135.
        _scaleFactor = _dpiForm / 96;
        _printing = printing;

        bool _isWithDecimals = true;

        SetTabSizes(_scaleFactor);
        SetFontSizeFactor(graph, printing);

        _graph = graph;
        var nfi = new System.Globalization.NumberFormatInfo();

        nfi.CurrencyDecimalDigits = 0; nfi.CurrencyGroupSeparator = ".";

        _cAnfang = cAnfang;
        _cEnde = cEnde;
        // The position is taken from the illustrator on every call, so a fresh page starts
        // wherever the caller has placed it.
        _zf = _illustrator.pos;
        if (_dRoules == null)
            return true;

        // The illustrator's rules get the filtered list when one is passed, otherwise every
        // infringement of the driver rules.
        _illustrator.Rules.Infringements = filteredInfringement ?? _dRoules.Infringements;

        // The header is drawn only when a run starts, never on continuation pages.
        if (printingSection == 0)
        {
            IllustrateSectionHeader(fromDate, toDate);
            printingSection = 1;
        }

        // The simplified police fine calculation is used only when the ixvovia police flag is
        // set and licence option 99 holds the simplified code.
        bool isPoliceControl = TachoPlus.Licensing.LicenceFlags.IsPoliceControlIxvoVia && TachoPlus.Licensing.LicenceUtils.GetOption(99) == (int)TachoPlus.Licensing.LicenceOptionCodes.PoliceFineCalcSimplified;
        // Totals are recomputed on every call from _dRoules.Infringements, because step 1 and the
        // compact summaries in step 3 both read them and a continuation call may start after step
        // 1.
        InfringementCollectionTotals infringementCollectionTotals = new FinesCalculation(_countryId, isPoliceControl).FineAmount(_dRoules.Infringements, _dRoules.LawSettings.TariffName, fromDate, toDate);
        if (printingSection == 1)
        {
            if (!isCompact)
            {
                IllustrateSection1(infringementCollectionTotals, fromDate, toDate, printing);
            }
            // The date-ordered list for compact mode is recreated here, once per run, before the
            // detail rows start filling it.
            _additionalOrderedInfringements = new List<Infringement>();
            printingSection = 2;
        }

        if (printingSection == 2)
        {
            if (isCompact)
            {
                IllustrateInfractionsCompactHeader();
            }

            // A non-null result ends this call with that value and leaves printingSection at 2, so
            // the next page continues the detail rows; null means all rows are drawn.
            var canContinue = IllustrateInfractions(fromDate, toDate, printing, pageBottom, isCompact, includeDayGraphic, ref _isWithDecimals, ref currentSection);

            if (canContinue != null)
            {
                return (bool)canContinue;
            }
            printingSection = 3;
        }

        if (printingSection == 3)
        {
            if (isCompact && MainProperties.GSetting.InstantViewOptions.ShowSummary)
            {
                var showLegalQuote = MainProperties.GSetting.InstantViewOptions.SummaryWithQuote;
                // Paint the summaries of the infringements.
                if (IllustrateInfringementExplanationCompact(infringementCollectionTotals, printing, pageBottom, showLegalQuote))
                {
                    // The summaries need another page; Y is reset to the top and the step stays 3,
                    // so the next call repeats the summary drawing there.
                    _zf.Y = 0;
                    return true;
                }
            }
            printingSection = 4;
        }

        // The legend may also request a new page, in which case the step stays 4.
        if ((printingSection == 4) && paint_legende(printing, isCompact))
            return true;

        // Both counters go back to their start values so the same instance can render a new report
        // from the header on.
        printingSection = 0;
        currentSection = 1;

        return false;
    }

    /// <summary>
    /// Returns true only when printing and the legend line no longer fits above the visible bottom;
    /// otherwise it draws (German non-compact reports only) and hands the final Y back to the
    /// illustrator.
    /// </summary>
    public bool paint_legende(bool printing, bool compact)
    {
        _zf.Y += 3f * _scaleFactor;
        /* legende */
        if (_countryId == InfringementCountry.Germany && !compact)
        {
            if (printing)
            {
                if (_zf.Y > _graph.VisibleClipBounds.Height - _nFont.Height)
                {
                    DetailHeaderClear();
                    return true;
                }
            }

            // Each legend entry is a fixed 130-unit step wide, holding a 19-unit colour swatch one
            // small-font line tall with its label drawn over it.
            var space = (int)(130f * _scaleFactor);
            System.Drawing.Size leg = new System.Drawing.Size((int)(19f * _scaleFactor), _sFont.Height + 2);

            _graph.DrawString(TextResources.GetText(5471, "Legende") + ":", _sFont, System.Drawing.Brushes.Black, _zf.X, _zf.Y + 1);
            _zf.X += space;
            _graph.FillRectangle(System.Drawing.Brushes.LightGray, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawRectangle(Pens.Black, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawString(TextResources.GetText(4721, "TM     Tatmehrheit"), _sFont, System.Drawing.Brushes.Black, _zf.X, _zf.Y + 1);
            _zf.X += space;
            _graph.FillRectangle(System.Drawing.Brushes.LightBlue, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawRectangle(Pens.Black, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawString(TextResources.GetText(4722, "TE     Tateinheit"), _sFont, System.Drawing.Brushes.Black, _zf.X, _zf.Y + 1);
            _zf.X += space;
            _graph.FillRectangle(System.Drawing.Brushes.LightGray, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawRectangle(Pens.Black, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawString(TextResources.GetText(4723, "FA     Fahrlässigkeit"), _sFont, System.Drawing.Brushes.Black, _zf.X, _zf.Y + 1);
            _zf.X += space;
            _graph.FillRectangle(System.Drawing.Brushes.Tomato, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawRectangle(Pens.Black, _zf.X, _zf.Y, leg.Width, leg.Height);
            _graph.DrawString(TextResources.GetText(4724, "VO     Vorsatz"), _sFont, System.Drawing.Brushes.Black, _zf.X, _zf.Y + 1);
            _zf.Y += _sFont.Height * 1.5f;
        }
        // Written back for every country and mode so the caller knows where the report ended.
        _illustrator.pos.Y = (int)_zf.Y;
        return false;
    }

    /// <summary>
    /// Widths are fixed at 96 dpi and truncated to int after scaling; for a scale of 2, tab10 is
    /// 1730 and tab2H is 400.
    /// </summary>
    private void SetTabSizes(float scaleFactor)
    {
        this.tab1 = (int)(90f * scaleFactor);
        this.tab2 = (int)(215f * scaleFactor);
        this.tab3 = (int)(285f * scaleFactor);
        this.tab3point1 = (int)(340.0f * scaleFactor);
        this.tab4 = (int)(365f * scaleFactor);
        this.tab4point1 = (int)(400.0f * scaleFactor);
        this.tab5 = (int)(445f * scaleFactor);
        this.tab5point1 = (int)(460.0f * scaleFactor);
        this.tab6 = (int)(545f * scaleFactor);
        this.tab6point1 = (int)(600.0f * scaleFactor);
        this.tab7 = (int)(625f * scaleFactor);
        this.tab7point1 = (int)(640.0f * scaleFactor);
        this.tab8 = (int)(705f * scaleFactor);
        this.tab9 = (int)(785f * scaleFactor);
        this.tab10 = (int)(865f * scaleFactor);
        this.tab11 = (int)(945f * scaleFactor);
        this.tab2H = (int)(200f * scaleFactor);
    }

    public void SetFontSizeFactor(PGraphics graphics, bool isPrinting)
    {
        //Close to default scale factor.
        float scaleFactor = 1 - ((this._scaleFactor - 1) * 0.25F);

        if (isPrinting)
        {
            //Dpi > 300, the clientside is small, big resolution 4k, 8k
            //including the png/jpb size and the bits depends on the factor
            //also depends on the real clientside resolution, but the program doesnt read the screen rsolution.
            if (graphics is not null && graphics.DpiX >= 300)
            {
                // High-resolution printers scale with the dpi; for a 300 dpi form the scale is
                // 3.125 and the factor 2.5.
                scaleFactor = 0.8F * this._scaleFactor;
            }
            else
            {
                //Set it default "0.8" to not damage the prints.
                scaleFactor = 0.8F;
            }
        }
        


        // New font objects are created on every call and the old ones are disposed before being
        // replaced.
        _sFont?.Dispose(); _nFont?.Dispose(); _bFont?.Dispose(); _b2Font?.Dispose(); _tFont?.Dispose();
        _sFont = new System.Drawing.Font(MainProperties.DefaultFontName, 8 * scaleFactor, System.Drawing.FontStyle.Regular);
        _nFont = new System.Drawing.Font(MainProperties.DefaultFontName, 10 * scaleFactor, System.Drawing.FontStyle.Regular);
        _bFont = new System.Drawing.Font(MainProperties.DefaultFontName, 10 * scaleFactor, System.Drawing.FontStyle.Bold);
        _b2Font = new System.Drawing.Font(MainProperties.DefaultFontName, 12 * scaleFactor, System.Drawing.FontStyle.Bold);
        _tFont = new System.Drawing.Font(_nFont.Name, (float)(14 * scaleFactor), _nFont.Style | System.Drawing.FontStyle.Bold);
    }

    private void IllustrateSectionHeader(DateTime fromDate, DateTime toDate)
    {
        // The layout is header block, optional police header, driver line (skipped only for police
        // licences that have _addData), control-period line, active days, time-zone line, each
        // advancing Y by its height.
        _zf.Y += 8;
        float widthHeaderInfringements = DrawHeaderInfringements(_graph, false);
        _zf.Y += widthHeaderInfringements + 10 * _scaleFactor;
        if (TachoPlus.Licensing.LicenceFlags.IsPoliceControl)
        {
            DrawHeaderForPolice(_graph);
        }

        if (!TachoPlus.Licensing.LicenceFlags.IsPoliceControl || _addData is null)
        {
            DrawHeaderDriverInfoLine(_graph);
            _zf.Y += _nFont.Height;
        }
        DrawHeaderKontrolbereichLine(_graph, fromDate, toDate);
        _zf.Y += _nFont.Height;
        _graph.DrawString(TextResources.GetText(3866, "Aktive Tage") + ":", _nFont, System.Drawing.Brushes.Black, _zf);
        // Active days are counted from the drive activities; the total is the whole-day span plus
        // one, so a from date 27 days before the to date gives "of 28".
        _graph.DrawString($"{DurationCalculation.CountDays(_dRoules.DriveActivities, fromDate, toDate)} {TextResources.GetText(3867, "von insgesamt")} {(toDate - fromDate).TotalDays + 1}", _bFont, System.Drawing.Brushes.Black, _zf.X + this.tab2H, _zf.Y);
        _zf.Y += _nFont.Height + 7;
        DrawHeaderTimeZoneLine(_graph);
        _zf.Y += (int)((_bFont.GetHeight()) + 5);

    }

    /// <summary>
    /// Draws the overview: a heading, one row per infringement kind, a total of severe
    /// infringements and, for countries after es in the enum, the fine column with optional fee and
    /// cost lines, then the Details heading.
    /// </summary>
    private void IllustrateSection1(InfringementCollectionTotals infringementCollectionTotals, DateTime fromDate, DateTime toDate, bool printing)
    {

        DrawHeaderOverview(_graph, _showInfringementClassificationSummary);

        _zf.Y += this._b2Font.Height * 1.2f;

        var isWithDecimals = false;
        // isWithDecimals comes back from the summary rows and decides how the fine totals below
        // are formatted.
        IllustrateInfringementSummary(infringementCollectionTotals, printing, ref isWithDecimals);

        // startLine marks the rule above the totals so the fine column can restart at the same
        // height; lineY records the left column's bottom, which the classification totals may move
        // down.
        float startLine = _zf.Y;
        float lineY = 0;
        _graph.DrawLine(Pens.Black, _zf.X + tab6, _zf.Y, _zf.X + tab7 + 65, _zf.Y);
        _zf.Y += _nFont.Height * 0.2f;
        _graph.DrawString(TextResources.GetText(93, "Total"), _bFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        infringementCollectionTotals.BuildTotals();
        float x = _zf.X + tab7 + 35f;

        // Right-aligned at tab7 + 35 by subtracting the measured width, matching the per-row
        // counts.
        _graph.DrawString(infringementCollectionTotals.TotalSevereInfringements.ToString(), _bFont, Brushes.Black,
              x - _graph.MeasureString(infringementCollectionTotals.TotalSevereInfringements.ToString(), _bFont).Width, _zf.Y);

        lineY = _zf.Y;


        //Group tab for columns M S V I
        if (_showInfringementClassificationSummary)
        {
            IllustrateInfringementClassificationSummaryTotals(fromDate, toDate, infringementCollectionTotals, ref x, ref startLine,ref lineY);
        }

        // Relies on the enum order: only countries declared after es get the fine column.
        if (_countryId > InfringementCountry.Spain)
        {
            _zf.Y = startLine;

            _graph.DrawLine(Pens.Black, _zf.X + tab10 - 30, _zf.Y, _zf.X + tab10 + 130, _zf.Y);
            _zf.Y += _nFont.Height * 0.2f;
            string s = this.FormatAmount(infringementCollectionTotals.TotalAmount.Min, isWithDecimals);

            if (_countryId == InfringementCountry.gb || _countryId == InfringementCountry.Netherlands)
            {
                s = this.FormatAmount(infringementCollectionTotals.TotalAmount.Min,isWithDecimals);
            }

            // The minimum, or driver, amount is right-aligned at tab10 + 50; the maximum, or
            // company, amount at tab10 + 130.
            _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 50 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
            if (_countryId == InfringementCountry.gb || _countryId == InfringementCountry.Netherlands)
            {
                s = this.FormatAmount(infringementCollectionTotals.TotalAmount.Max,isWithDecimals);
                _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
            }


            if (_countryId == InfringementCountry.Germany)
            {
                s = this.FormatAmount(infringementCollectionTotals.TotalAmount.Max, isWithDecimals);
                _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                _zf.Y += _nFont.Height * 1.1f;

                if (TachoPlus.Licensing.LicenceFlags.IsPoliceControlIxvoVia)
                {
                    if ((infringementCollectionTotals.TotalAmount.Min > 0) || (infringementCollectionTotals.TotalAmount.Max > 0))
                    {
                        // The suggested fine is rounded up to the next multiple of 5: a minimum of
                        // 123 gives ceil(24.6) × 5 = 125.
                        double dBußgeld = Math.Ceiling(infringementCollectionTotals.TotalAmount.Min / 5) * 5;
                        double mBußgeld = Math.Ceiling(infringementCollectionTotals.TotalAmount.Max / 5) * 5;

                        s = this.FormatAmount(dBußgeld, true);
                        _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 50 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                        s = this.FormatAmount(mBußgeld, true);
                        _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);

                        _graph.DrawString(TextResources.GetText(6691, "Vorschlag Geldbuße"), _bFont, Brushes.Black, _zf.X + tab7 + 20, _zf.Y);
                        _zf.Y += _nFont.Height * 1.1f;
                        string s1 = TextResources.GetText(5729, "Gebühren");
                        // Fees are 5 % rounded to cents with a floor of 25: 125 gives 6.25, raised
                        // to 25; 1000 gives 50.
                        double _gebühren = Math.Round(dBußgeld * 0.05, 2);
                        if (_gebühren < 25)
                            _gebühren = 25;
                        double _gebühren2 = Math.Round(mBußgeld * 0.05, 2);
                        if (_gebühren2 < 25)
                            _gebühren2 = 25;
                        // A zero fine gets no fee, so with a minimum of 0 and a maximum of 200 the
                        // left column stays empty down to the total.
                        if (dBußgeld <= 0)
                            _gebühren = 0;
                        if (mBußgeld <= 0)
                            _gebühren2 = 0;
                        // From here the fine variables include the fee, so the checks below test
                        // fine plus fee.
                        dBußgeld += _gebühren;
                        mBußgeld += _gebühren2;
                        _graph.DrawString(s1, _bFont, Brushes.Black, _zf.X + tab7 + 20, _zf.Y);
                        if (_gebühren > 0)
                        {
                            s = this.FormatAmount(_gebühren, true);
                            _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 50 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                        }
                        if (_gebühren2 > 0)
                        {
                            s = this.FormatAmount(_gebühren2, true);
                            _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                        }
                        _zf.Y += _nFont.Height;

                        _graph.DrawString(TextResources.GetText(5730, "Auslagen"), _bFont, System.Drawing.Brushes.Black, _zf.X + tab7 + 20, _zf.Y);
                        // A fixed expense of 3.5 is shown in each column whose fine is positive.
                        s = FormatAmount(3.5d, true);
                        if (dBußgeld > 0)
                            _graph.DrawString(s, _bFont, System.Drawing.Brushes.Black,
                                _zf.X + tab10 + 50 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                        if (mBußgeld > 0)
                            _graph.DrawString(s, _bFont, System.Drawing.Brushes.Black,
                                _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);

                        _zf.Y += _nFont.Height * 1.1f;
                        _graph.DrawLine(Pens.Black, _zf.X + tab10 - 40, _zf.Y, _zf.X + tab10 + 130, _zf.Y);
                        _zf.Y += _nFont.Height * 0.2f;

                        _graph.DrawString(TextResources.GetText(93, "Total"), _bFont, System.Drawing.Brushes.Black, _zf.X + tab7 + 20, _zf.Y);
                        if (dBußgeld > 0)
                        {
                            // Total is fine plus fee plus expenses: 125 + 25 + 3.5 = 153.5.
                            s = this.FormatAmount(dBußgeld + 3.5, true);
                            _graph.DrawString(s, _bFont, System.Drawing.Brushes.Black,
                                _zf.X + tab10 + 50 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                        }

                        if (mBußgeld > 0)
                        {
                            s = this.FormatAmount(mBußgeld + 3.5, true);
                            _graph.DrawString(s, _bFont, System.Drawing.Brushes.Black,
                                _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                        }
                        _zf.Y += _nFont.Height * 1.1f;
                        _graph.DrawLine(Pens.Black, _zf.X + tab10 - 40, _zf.Y, _zf.X + tab10 + 130, _zf.Y);
                        _zf.Y += 3;
                        _graph.DrawLine(Pens.Black, _zf.X + tab10 - 40, _zf.Y, _zf.X + tab10 + 130, _zf.Y);
                    }
                }
            }
        }

        // The fine column may end above the left column, so Y is moved to the lower of the two
        // before the Details heading.
        if (_zf.Y < lineY)
        {
            _zf.Y = lineY;
        }

        _zf.Y += _nFont.Height * 0.5f;
        _graph.DrawString(TextResources.GetText(1625, "Details") + ":", _b2Font, System.Drawing.Brushes.Black, _zf);
        // On screen only, the Details heading gets expand, collapse, mark and exclude icons, each
        // placed after the previous image's width plus a scaled gap.
        if (!printing)
        {
            string s = TextResources.GetText(1817, "Alle") + ":";
            float w = _graph.MeasureString(s, _nFont).Width;
            _graph.DrawString(s, _nFont, System.Drawing.Brushes.Black, _zf.X + tab1, _zf.Y);
            _graph.DrawImage(global::Resources.ImageLists.PlusKey, _zf.X + tab1 + w + 2, (int)(_zf.Y - (2 * _scaleFactor)));
            _graph.DrawImage(global::Resources.ImageLists.MinusKey, _zf.X + tab1 + w + 10 * _scaleFactor + global::Resources.ImageLists.PlusKey.Width, (int)(_zf.Y - (2 * _scaleFactor)));
            _graph.DrawImage(global::Resources.ImageLists.Marked, _zf.X + tab1 + w + 18 * _scaleFactor + global::Resources.ImageLists.MinusKey.Width + global::Resources.ImageLists.PlusKey.Width, (int)(_zf.Y - (2 * _scaleFactor)), 16, 16);
            _graph.DrawImage(global::Resources.ImageLists.Exclude, _zf.X + tab1 + w + 26 * _scaleFactor + global::Resources.ImageLists.MinusKey.Width + global::Resources.ImageLists.PlusKey.Width + global::Resources.ImageLists.Marked.Width, (int)(_zf.Y - (2 * _scaleFactor)), 16, 16);
            // A spot with no article and DateTime.MinValue registers the icon row, with its X
            // measured relative to the panel's left edge.
            _mspots.Add(new PanelSpot((int)_zf.X - (int)_zf.Left + tab1 + (int)w, (int)_zf.Y, null, DateTime.MinValue));
        }

        _zf.Y += this._b2Font.Height * 1.2f;
    }

    /// <summary>
    /// Draws one row per infringement kind: the wrapped text, the article count or a yes mark,
    /// optional classification columns, and for countries after es the driver and company amounts.
    /// </summary>
    private void IllustrateInfringementSummary(InfringementCollectionTotals infringementCollectionTotals, bool printing, ref bool isWithDecimals)
    {
        // Row texts and totals come from the computed collection totals, the law settings and
        // tariff, with printing passed on.
        var tSumsI = InfractionTexts.GetInfringementSummaries(infringementCollectionTotals, _dRoules.LawSettings, _dRoules.TarifName, printing, false);

        // Text wraps inside 630 units; a row reserves two lines when the measured width exceeds
        // that, and text needing more is cut off by the layout rectangle.
        float textMaxWidth = 630*_scaleFactor;
        foreach (var tSumI in tSumsI)
        {
            SizeF strSize = _graph.MeasureString(tSumI.InfractionText, _nFont);
            int tSumHeight = _nFont.Height;
            int lines = 1;
            if (strSize.Width > textMaxWidth)
            {
                lines = 2;
                tSumHeight *= lines;
            }

            _graph.DrawString(tSumI.InfractionText, _nFont, Brushes.Black, new RectangleF(_zf.X, _zf.Y, textMaxWidth, tSumHeight));

            if (lines > 1) // 2 line text
            {
                // Adds one line height (2h - h) so the numbers sit on the second text line, and
                // the Y step at the end of the loop covers the second line.
                _zf.Y += _nFont.Height * 2 - _nFont.Height;
            }

            // When a spot list is present, each row registers a spot at its position carrying its
            // article number.
            if (_iSpots != null)
                _iSpots.AddMultiple(new PanelSpot((int)_zf.X, (int)_zf.Y, tSumI.ArticleNr, DateTime.MinValue));

            // This article shows a yes mark instead of a count.
            if (tSumI.ArticleNr == (int)GaltaFen.DataContract.Infringements.InfringementNumber.Anhalteweg)
            {
                _graph.DrawString(TextResources.GetText(2196, "Yes"), _bFont, Brushes.Black, _zf.X + tab7 + 20, _zf.Y);
            }
            else
            {
                string s = tSumI.TotalArticleCount.ToString();
                float x = _zf.X + tab7 + 35f;
                _graph.DrawString(s, _bFont, Brushes.Black, x - _graph.MeasureString(s, _bFont).Width, _zf.Y);

                //Columns of the additional infringement classification summary
                if (_showInfringementClassificationSummary)
                {
                    // Four columns follow the count, each right-aligned: 48 units after it, then
                    // steps of 35 (MSI, VSI, SI, MI), so a count at x 660 puts them at 708, 743,
                    // 778 and 813.
                    s = tSumI.TotalMSI.GetValueStringNo0();
                    x += 48.0f;
                    _graph.DrawString(s, _nFont, Brushes.Black, x - _graph.MeasureString(s, _nFont).Width, _zf.Y);

                    s = tSumI.TotalVSI.GetValueStringNo0();
                    x += 35.0f;
                    _graph.DrawString(s, _nFont, Brushes.Black, x - _graph.MeasureString(s, _nFont).Width, _zf.Y);

                    s = tSumI.TotalSI.GetValueStringNo0();
                    x += 35.0f;
                    _graph.DrawString(s, _nFont, Brushes.Black, x - _graph.MeasureString(s, _nFont).Width, _zf.Y);

                    s = tSumI.TotalMI.GetValueStringNo0();
                    x += 35.0f;
                    _graph.DrawString(s, _nFont, Brushes.Black, x - _graph.MeasureString(s, _nFont).Width, _zf.Y);
                }
            }

            if (_countryId > DradeVik.Tplus.Common.Infringement.InfringementCountry.Spain)
            {
                // Overwritten on each row, so the caller's flag ends up holding the last row's
                // value, which then formats the grand totals.
                isWithDecimals = tSumI.IsTotalWithDecimals;
                string s = FormatAmount(tSumI.TotalDriver, isWithDecimals);

                _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 50 - _graph.MeasureString(s, _bFont).Width, (int)_zf.Y);
                if (_countryId == InfringementCountry.Germany)
                {
                    // In Germany the company amount is shown only when it differs from the driver
                    // amount.
                    if (tSumI.TotalDriver != tSumI.TotalCompany)
                    {
                        s = FormatAmount(tSumI.TotalCompany, true);
                        _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                    }
                }

                // Britain and the Netherlands always show the company amount, without decimals.
                if (_countryId == InfringementCountry.gb || _countryId == InfringementCountry.Netherlands)
                {
                    s = FormatAmount(tSumI.TotalCompany, false);
                    _graph.DrawString(s, _bFont, Brushes.Black, _zf.X + tab10 + 130 - _graph.MeasureString(s, _bFont).Width, _zf.Y);
                }
            }
            _zf.Y += _bFont.Height;
        }
    }
}
