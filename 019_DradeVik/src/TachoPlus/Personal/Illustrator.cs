/*
 * Holds the setup state for drawing a driver's or vehicle's day and week charts and supplies the
 * report heading. The constructor turns the form's DPI into a scale factor and a day row height,
 * stores the rules, the view mode and the region collections it is given, then picks brushes with
 * InitColors and copies user settings into private flags with InitSettings. The drawing rectangle
 * is set through SetLeftBorder and the SetPos overloads, and ClearSpots empties every
 * clickable-region collection before a redraw. SetShowWeekTotalsOptions is static and fills
 * week-total flags that every instance shares.
 */
using InfoBox;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.Windows.Forms;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;

namespace TachoPlus.Personal
{
    public partial class Illustrator : IDisposable
    {
        /// <summary>
        /// Backing field of ShowInfringementGraphs; InitSettings sets it back to TreeState.Default
        /// each time it runs.
        /// </summary>
        private TreeState showInfringementGraphs;

        private bool _print_internal_PDF;

        /// <summary>
        /// Public field filled by the constructor. Title and SetIncludeEventTypes treat it as
        /// DriverInfringementRules.
        /// </summary>
        public DriverRules Rules;

        /// <summary>
        /// Both include flags start true, and SetIncludeEventTypes compares new values against them
        /// to decide whether the rules need recalculating.
        /// </summary>
        private bool _includeDriverEventTypes { get; set; } = true;

        private bool _includeVehicleEventTypes { get; set; } = true;

        /// <summary>
        /// Runs InitColors before InitSettings, so showAlpha still holds its default false when the
        /// first brushes are made. The first colour set is therefore always the fully opaque one,
        /// whatever the transparency setting says, until InitColors is called again.
        /// </summary>
        public Illustrator(uint dpiForm, DriverRules roules, PanelSpots sspots, PanelSpots ispots, PanelSpots infspots, ViewModes report, List<TraficActivity> driveActivities)
        {
            Rules = roules;
            CurrentViewMode = report;
            _dpiForm = dpiForm;
            // Charts are laid out for 96 dpi and scaled. At 144 dpi the factor is 1.5 and
            // DayHeight is 50 × 1.5 = 75. At 120 dpi the factor is 1.25 and 62.5 truncates to 62.
            _scaleFactor = _dpiForm / 96f;
            DayHeight = (int)(DAY_HEIGHT_96DPI * _scaleFactor);
            _ScaleSpots = sspots;
            _iSpots = ispots;
            _infSpots = infspots;
            // The licence state is read once here and kept for the lifetime of the instance.
            _isLicenceExpertOrPoliceControl = LicenceFlags.IsExpert || LicenceFlags.IsPoliceControl;
            // These two collections are always created here, which is why ClearSpots clears them
            // without a null check.
            EhFuhrParkPanelSpots = new PanelSpots();
            GnssLocations = new PanelSpots();
            _overlapDurationDictionary = new Dictionary<Event, TimeSpan>();
            _driveActivities = driveActivities;
            InitColors(false);

            InitSettings();
            InitFontsAndFontSizeFactor(null, false);
        }

        /// <summary>
        /// Under the usual dispose pattern, the false argument marks the call as coming from the
        /// finalizer.
        /// </summary>
        ~Illustrator()
        {
            Dispose(false);
        }

        private readonly Dictionary<int, List<DriverEventsCache>> _extraDriverCache = new Dictionary<int, List<DriverEventsCache>>();

        /// <summary>
        /// Copies user settings into fields. The local reportView maps WeekDrivingTime_Vehicles to
        /// WeekDrivingTime_Drivers, so both variants read the same per-view shift-work and
        /// hand-correction settings. CurrentViewMode itself stays unchanged.
        /// </summary>
        private void InitSettings()
        {
            var reportView = CurrentViewMode;
            switch (reportView)
            {
                case ViewModes.WeekDrivingTime_Vehicles:
                    reportView = ViewModes.WeekDrivingTime_Drivers;
                    break;
            }

            showInfringementGraphs = TreeState.Default;
            optionWorkInShift = MainProperties.GSetting.PaneDriverOverview.GetShifttimeWork((int)reportView);
            infReport_technicalOff = MainProperties.GSetting.PaneOptionsReportLaw.InfReportTechnicalOff;
            infReport_speedOff = MainProperties.GSetting.PaneOptionsReportLaw.InfReportSpeedOff;
            infReport_manipulationOff = MainProperties.GSetting.PaneOptionsReportLaw.InfReportManipulationOff;
            // Always reset to false here, whatever value it held before.
            Option_driver_extra = false;
            showAlpha = MainProperties.GSetting.PaneView.ShowAlpha;
            countStandbyAsWorkFlag = MainProperties.GSetting.PaneInfringements.CountStandbyAsWork;
            turnOffKmWarnings = MainProperties.GSetting.PaneOptionsReportLaw.TurnOffKmWarnings;
            show_wagefloor2 = MainProperties.GSetting.DriverOverview2.Show_wagefloor2;
            showTechdata = MainProperties.GSetting.Default.ShowTechdata;
            showNotDefinedTimes = MainProperties.GSetting.PaneView.ShowNotDefinedTimes;
            _hideTimeScale = MainProperties.GSetting.PaneView.HideTimeScaleInGraphic;
            // The police-control licence flag is passed in, so the rest-time arrow setting can
            // differ for that licence type.
            _showRestTimeArrowInfo = MainProperties.GSetting.PaneView.GetShowRestTimeArrowInGraphic(LicenceFlags.IsPoliceControl);

            hideHandCorrectionSymbolInGraphic = MainProperties.GSetting.PaneLayoutView.GetHideHandCorrectionSymbolInGraphic((int)reportView, false);

            _showBreaksFilled = MainProperties.GSetting.PaneView.ShowBreaksFilled;
            _fillBreaksOutsidePeriod = MainProperties.GSetting.PaneView.FillBreaksOutsideShift;

            // All display toggles start on. They are public fields, so callers can switch
            // individual ones off after construction.
            ShowGNSSPositions = true;
            ShowDepartureChecks = true;
            ShowCountryEntries = true;
            ShowSpeed = true;
            ShowTechnicalMessages = true;
            ShowFerry = true;
            ShowTimeBookings = true;
            ShowLoadUnloadOperations = true;
        }

        /// <summary>
        /// Does nothing unless at least one flag differs from the stored value, so repeated calls
        /// with the same values cause no recalculation. If Rules is not a DriverInfringementRules,
        /// the as-cast yields null and the ?. skips both calls, but the new flags are still stored.
        /// </summary>
        public void SetIncludeEventTypes(bool includeDriverEventsTypes, bool includeVehicleEventTypes)
        {
            if (includeDriverEventsTypes != _includeDriverEventTypes || includeVehicleEventTypes != _includeVehicleEventTypes)
            {
                _includeDriverEventTypes = includeDriverEventsTypes;
                _includeVehicleEventTypes = includeVehicleEventTypes;
                (Rules as DriverInfringementRules)?.AssignUsagePeriods(_includeDriverEventTypes, includeVehicleEventTypes);
                (Rules as DriverInfringementRules)?.RecalculateOutOfScope(_includeDriverEventTypes, includeVehicleEventTypes);
            }
        }

        /// <summary>
        /// Given its value from the constructor's report argument; the private setter keeps callers
        /// outside the class from changing it.
        /// </summary>
        public ViewModes CurrentViewMode { get; private set; }
        internal TreeState ShowInfringementGraphs
        {
            get { return showInfringementGraphs; }
            set { showInfringementGraphs = value; }
        }

        public PanelSpots EhFuhrParkPanelSpots { get; set; }
        public PanelSpots GnssLocations { get; set; }

        public bool Print_internal_PDF
        {
            get { return _print_internal_PDF; }
            set { _print_internal_PDF = value; }
        }

        /// <summary>
        /// The three collections handed to the constructor are stored as given and may be null, so
        /// each gets a null check.
        /// </summary>
        public void ClearSpots()
        {
            if (_infSpots != null)
            {
                _infSpots.Clear();
            }
            if (_iSpots != null)
            {
                _iSpots.Clear();
            }
            if (_ScaleSpots != null)
            {
                _ScaleSpots.Clear();
            }

            EhFuhrParkPanelSpots.Clear();
            GnssLocations.Clear();
        }

        /// <summary>
        /// Changes only X and Width; Y and Height keep their current values.
        /// </summary>
        public void SetLeftBorder(int border, int width)
        {
            this.pos.X = border;
            this.pos.Width = width;
        }

        /// <summary>
        /// Unlike SetLeftBorder, the SetPos overloads leave X alone and reset every dimension they
        /// are not given to zero.
        /// </summary>
        public void SetPos(int vPos, int width, int height)
        {
            this.pos.Y = vPos;
            this.pos.Width = width;
            this.pos.Height = height;
        }

        /// <summary>
        /// For example, SetPos(200, 800) gives Y = 200, Width = 800 and Height = 0.
        /// </summary>
        public void SetPos(int vPos, int width)
        {
            this.pos.Y = vPos;
            this.pos.Width = width;
            this.pos.Height = 0;
        }

        /// <summary>
        /// For example, SetPos(120) gives Y = 120 and sets both Width and Height to 0.
        /// </summary>
        public void SetPos(int vPos)
        {
            this.pos.Y = vPos;
            this.pos.Width = 0;
            this.pos.Height = 0;
        }

        public int NumberOfDays = 7;

        /// <summary>
        /// Starts from the title stored in the settings for this view, with an empty default. For
        /// the six view modes listed, that title is replaced by localised text, with the resource
        /// id and a German fallback string. Every other view mode returns the settings title, which
        /// may be empty.
        /// </summary>
        public string Title(ViewModes report)
        {
            var title = MainProperties.GSetting.PaneDriverOverview.GetTitle((int)report, "");

            switch (report)
            {
                case ViewModes.Driver:
                    title = TextResources.GetText(7047, "Tagesgrafik Fahrer");
                    break;

                case ViewModes.DriverWeek:
                    title = TextResources.GetText(1553, "Wochenübersicht Fahrer");
                    break;

                case ViewModes.Vehicle:
                    title = TextResources.GetText(7048, "Tagesgrafik Fahrzeug");
                    break;

                case ViewModes.VehicleWeek:
                    title = TextResources.GetText(2413, "Wochenübersicht Fahrzeug");
                    break;

                case ViewModes.WeekDrivingTime_Drivers:
                case ViewModes.WeekDrivingTime_Vehicles:
                    // Rules must be non-null and a DriverInfringementRules for these two views.
                    // The direct cast throws InvalidCastException otherwise, and a null Rules
                    // throws before the law text is read.
                    title = TextResources.GetText(1621, "Übertretungen nach") + " " + LawSelection.GetLawText(Rules.LawSettings.Law, MainProperties.GSetting);
                    break;
            }

            return title;
        }

        private Brush previousBrush = new SolidBrush(Color.Blue);

        public string CardIdentNb { get; set; } = "";
        public string CardName { get; set; } = "";
        public string CardLabel { get; set; } = "";
        /// <summary>
        /// DateTime.MinValue is the starting value for all the card date properties.
        /// </summary>
        public DateTime CardValidUntil { get; set; } = DateTime.MinValue;

        public string DriverBirthday { get; set; } = "";


        public string DriverPersonalID { get; set; }


        public string ValidationDate { get; set; }

        public GaltaFen.DataContract.ValidationStates ValidationState { get; set; }

        public string VUIdentNb { get; set; } = "";
        public string VUName { get; set; } = "";
        public string VULabel { get; set; } = "";

        public DateTime CardFirst { get; set; } = DateTime.MinValue;
        public DateTime CardLast { get; set; } = DateTime.MinValue;

        public bool ShowLoadUnloadOperations { get; set; }
        public bool ShowDownloadDate { get; set; }
        public bool ShowStoreDate { get; set; }
        public bool ShowStoreSource { get; set; }

        public DateTime CursorAnfang;
        public DateTime CursorEnde;

        /// <summary>
        /// These static flags are shared by every Illustrator, and the most recent
        /// SetShowWeekTotalsOptions call decides them for all instances.
        /// </summary>
        public static bool CurrentOptionWeekTotalView { get; private set; }
        public static bool CurrentOptionDoubleWeekDrivingTimeView { get; private set; }
        public static bool CurrentOptionWeekRestPeriodView { get; private set; }
        public static bool CurrentOptionDrivingAverageView { get; private set; }

        public static bool PrintWeekDaysTogether { get; private set; }

        /// <summary>
        /// Resets the three week flags to false first. Only WeekView_Drivers then reads the
        /// double-week driving time, week rest period and driving average settings; every other
        /// view keeps them false. PrintWeekDaysTogether is looked up with the view mode number
        /// converted to a string as its key.
        /// </summary>
        public static void SetShowWeekTotalsOptions(ViewModes currentViewMode)
        {
            CurrentOptionWeekTotalView = MainProperties.GSetting.PaneLayoutView.GetShowWeekTotal((int)currentViewMode, true);
            CurrentOptionDoubleWeekDrivingTimeView = false;
            CurrentOptionWeekRestPeriodView = false;
            CurrentOptionDrivingAverageView = false;

            PrintWeekDaysTogether = MainProperties.GSetting.PanePrintView.GetPrintWeekDaysTogether(((int)currentViewMode).ToString(), LicenceFlags.IsPoliceControl);
            CurrentOptionDoubleWeekDrivingTimeView = false;

            if (currentViewMode == ViewModes.DriverWeek)
            {
                CurrentOptionDoubleWeekDrivingTimeView = MainProperties.GSetting.PaneLayoutView.GetShowDoubleWeekDrivingTime((int)currentViewMode, true);
                CurrentOptionWeekRestPeriodView = MainProperties.GSetting.PaneLayoutView.GetShowWeekRestPeriod((int)currentViewMode, true);
                CurrentOptionDrivingAverageView = MainProperties.GSetting.PaneLayoutView.GetShowWeekDrivingAverage((int)currentViewMode, true);
            }
        }

        //Color Schema
        private Brush _brushForeGround = new SolidBrush(Color.Black);
        private Brush _brushEventList = new SolidBrush(Color.Black);

        private Brush _brushBreachBackGround = new SolidBrush(Color.Yellow);

        /// <summary>
        /// The initial brush values in this group are replaced as soon as the constructor calls
        /// InitColors.
        /// </summary>
        private Brush _brushWork = new SolidBrush(Color.FromArgb(200, Color.ForestGreen));
        private Brush _brushManWork = new SolidBrush(Color.DarkGreen);

        private Brush _brushTima = new SolidBrush(Color.FromArgb(200, Color.LawnGreen));

        /// <summary>
        /// An alpha of 200 out of 255 leaves the colour about 78 percent opaque, so overlapping
        /// elements drawn underneath can still show through.
        /// </summary>
        private Brush _brushDrive = new SolidBrush(Color.FromArgb(200, Color.Red));

        private Brush _brushPause = new SolidBrush(Color.FromArgb(200, Color.Blue));
        private Brush _brushManPause = new SolidBrush(Color.DarkBlue);

        private Brush _brushStandby = new SolidBrush(Color.FromArgb(200, Color.Peru));

        /// <summary>
        /// Uses a backward hatch, which sets it apart from the forward-hatched no-card activity
        /// brushes.
        /// </summary>
        private Brush _brushNoCard = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Black, Color.Yellow);

        
        private Brush _brushOverlapCommon = new SolidBrush(Color.Orange);
        private Brush _brushOverlapLimiter = new SolidBrush(Color.Red);
        private Brush _brushOverlapGraph = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Black, Color.Orange);
        /// <summary>
        /// Both values start at their type minimum rather than at zero or the current time.
        /// </summary>
        private DateTime _overlapStart = DateTime.MinValue;
        private TimeSpan _overlapDuration = TimeSpan.MinValue;

        /// <summary>
        /// Each no-card activity brush hatches yellow over the normal colour of that activity.
        /// </summary>
        private Brush _brushNoCardWork = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.LightGreen);
        private Brush _brushNoCardDrive = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Red);
        private Brush _brushNoCardPause = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Blue);
        private Brush _brushNoCardStandby = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Peru);

        private Brush _brushDiagonal = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.White);
        private Brush _brushDaySavingsChange = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Red, Color.Transparent);

        public bool Option_driver_extra { get; set; }

        private float _relBaseScale = 10F;
        private float _relScale = 10F;
        private float _columnRelWidth = 5F;
        private float _columnRelWidthOdometer = 7F;
        private float _columnRelWidthDate = 7F;
        private float _columnRelWidthDateWeek = 12F;
        private float _columnRelWidthVehicle = 16F;
        private float _columnRelWidthComment = 15F;

        private int _weeksLine = -1;
        private DateTime _weeksDay = DateTime.MinValue;
        private DateTime _weeksEndDate = DateTime.MinValue;
        protected int _dayCount;
        protected TimeSpan _saldoIntern = TimeSpan.Zero;
        protected TimeSpan _weeksTime;
        public TimeSpan _weekSaldoLaw;
        protected TimeSpan _saldoLaw = TimeSpan.Zero;
        protected TimeSpan _balanceHoliday = TimeSpan.Zero;
        protected TimeSpan _total_wagefloorhours = TimeSpan.Zero;
        private long _kmStandFirst;

        public string lastActuatorIdentity = "";

        private DateTime _vehiclesListStartDate = DateTime.MinValue;
        private DateTime _vehiclesListEndDate = DateTime.MinValue;

        private DateTime _driversListStartDate = DateTime.MinValue;
        private DateTime _driversListEndDate = DateTime.MinValue;

        private long _techinfoStringId = -1;
        private string _techinfoString = "";
        private string _techinfoStringExtended = "";

        private long formatNightWorkId = -1;
        private string formatNightWork;

        private bool _isOverlapping;
        private bool _isMarkerSet;

        /// <summary>
        /// Created empty in the constructor; the activity list, by contrast, is the caller's list,
        /// stored as passed.
        /// </summary>
        private Dictionary<Event, TimeSpan> _overlapDurationDictionary;
        private List<TraficActivity> _driveActivities;

        private void DebugDiff(TimeSpan a, TimeSpan b, string posttext)
        {
        }

        /// <summary>
        /// Picks the alpha first and the colour scheme second. Printing, or showAlpha being false,
        /// gives alpha 255; otherwise alpha is 200. When MainProperties.IsSchemaRGBB is true, work
        /// is ForestGreen and pause is Blue; when it is false, those two colours swap. Drive stays
        /// red and standby stays Peru in both schemes.
        /// </summary>
        private void InitColors(bool printing)
        {
            // Rebuilt on every call, independent of printing and scheme.
            _brushDiagonal = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.White);

            if (!showAlpha || printing)
            {
                // Fully opaque branch, chosen for printing or when transparency is switched off.
                _brushDrive = new SolidBrush(Color.FromArgb(255, Color.Red));
                _brushTima = new SolidBrush(Color.FromArgb(255, Color.LawnGreen));
                if(MainProperties.IsSchemaRGBB)
                {
                    _brushWork = new SolidBrush(Color.FromArgb(255, Color.ForestGreen));
                    _brushStandby = new SolidBrush(Color.FromArgb(255, Color.Peru));
                    _brushPause = new SolidBrush(Color.FromArgb(255, Color.Blue));
                    // The manual pause brush is a darker shade of the scheme's pause colour.
                    _brushManPause = new SolidBrush(Color.DarkBlue);
                    _brushNoCard = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Black, Color.Yellow);
                    _brushNoCardWork = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.ForestGreen);
                    _brushNoCardDrive = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Red);
                    _brushNoCardPause = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Blue);
                    _brushNoCardStandby = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Peru);
                }
                else
                {
                    // The other scheme swaps work and pause: work is Blue and pause is
                    // ForestGreen, and the no-card hatches below follow the same swap.
                    _brushWork = new SolidBrush(Color.FromArgb(255, Color.Blue));
                    _brushStandby = new SolidBrush(Color.FromArgb(255, Color.Peru));
                    _brushPause = new SolidBrush(Color.FromArgb(255, Color.ForestGreen));
                    _brushManPause = new SolidBrush(Color.DarkGreen);
                    _brushNoCard = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Black, Color.Yellow);
                    _brushNoCardWork = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Blue);
                    _brushNoCardDrive = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Red);
                    _brushNoCardPause = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.ForestGreen);
                    _brushNoCardStandby = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Yellow, Color.Peru);
                }
            }
            else
            {
                // Translucent branch. The hatch brushes here also give alpha 200 to both colours,
                // so fore and back colour blend alike.
                _brushDrive = new SolidBrush(Color.FromArgb(200, Color.Red));
                _brushTima = new SolidBrush(Color.FromArgb(200, Color.LawnGreen));
                if (MainProperties.IsSchemaRGBB)
                {
                    _brushWork = new SolidBrush(Color.FromArgb(200, Color.ForestGreen));
                    _brushStandby = new SolidBrush(Color.FromArgb(200, Color.Peru));
                    _brushPause = new SolidBrush(Color.FromArgb(200, Color.Blue));
                    _brushManPause = new SolidBrush(Color.FromArgb(200, Color.DarkBlue));
                    _brushNoCard = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(200, Color.Black), Color.FromArgb(200, Color.Yellow));
                    _brushNoCardWork = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.ForestGreen));
                    _brushNoCardDrive = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.Red));
                    _brushNoCardPause = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.Blue));
                    _brushNoCardStandby = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.Peru));
                }
                else
                {
                    _brushWork = new SolidBrush(Color.FromArgb(200, Color.Blue));
                    _brushStandby = new SolidBrush(Color.FromArgb(200, Color.Peru));
                    _brushPause = new SolidBrush(Color.FromArgb(200, Color.ForestGreen));
                    _brushManPause = new SolidBrush(Color.FromArgb(200, Color.DarkGreen));
                    _brushNoCard = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(200, Color.Black), Color.FromArgb(200, Color.Yellow));
                    _brushNoCardWork = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.Blue));
                    _brushNoCardDrive = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.Red));
                    _brushNoCardPause = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.ForestGreen));
                    _brushNoCardStandby = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(200, Color.Yellow), Color.FromArgb(200, Color.Peru));
                }
            }
        }

        private List<TraficActivity> _periods;

        private int _noteTab1;
        private int _noteTab2;
        private int _noteTab3;
        private int _noteTab4;
        private int _noteTab5;
        private bool optionWorkInShift;
        private bool showAlpha;
        private bool countStandbyAsWorkFlag;
        private bool turnOffKmWarnings;
        private bool show_wagefloor2;
        private bool showTechdata;
        private bool showNotDefinedTimes;
        private bool _fillBreaksWithColor;
        private bool _showBreaksFilled;
        private bool _fillBreaksOutsidePeriod;
        private bool _hideTimeScale;
        private bool _showRestTimeArrowInfo;
        private bool hideHandCorrectionSymbolInGraphic;
        private WeekColumn[] _weekColumns;

        protected DateTime _startWagefloor;
        protected DateTime _endWagefloor;
        private PeriodActivity _dayActivity;

        private WeekDrawSettings _weekDrawSettings;
        public bool ShowGNSSPositions;
        public bool ShowDepartureChecks;
        public bool ShowCountryEntries;
        public bool ShowFerry;
        public bool ShowSpeed;
        public bool ShowTechnicalMessages;
        public bool ShowTimeBookings;

        [Obsolete("Über das Temszoneinfo halten wir umd die UTC ein System Prefernze Berücksichtig wird aber mit dem Flag wie gehabt Illegal Zeiteinträge können aus geblendet werden")]
        private bool IsDisplayUtc = false;

        public Event lastVUInsert;

        /// <summary>
        /// Read from the user settings on every access rather than cached, so a changed user time
        /// zone applies without rebuilding the instance.
        /// </summary>
        private TimeZoneInfo TimeZoneInfo
        {
            get
            {
                return MainProperties.GSetting.PaneUser.UserTimeZone;
            }
        }

        /// <summary>
        /// Set once by the constructor from the licence flags.
        /// </summary>
        private bool _isLicenceExpertOrPoliceControl;

        public PanelSpot WrToggleSpot;
        private int _driveSecCursor;
        private long _meterAtoE;
        private DateTime _firstSpeed;
        private DateTime _lastSpeed;
        private PanelSpots _infSpots;
        public PanelSpots _ScaleSpots;
        public PanelSpots _iSpots;

        private const bool TeamShowSymbols = true;

        private PeriodActivityCollection _vehiclesListvehicles;
        private PeriodActivityCollection _driversListDrivers;

        /// <summary>
        /// Holds the DPI the constructor received, as a float, so the division by 96 gives a
        /// fractional scale factor.
        /// </summary>
        public float _dpiForm;
        public float _scaleFactor;
        /// <summary>
        /// Day row height in pixels at 96 dpi; the constructor multiplies it by _scaleFactor to get
        /// DayHeight.
        /// </summary>
        private const int DAY_HEIGHT_96DPI = 50;

        internal int infoListSection;
        internal int infoListLine;

        private const int MaxLogoHeight = 40;

        /// <summary>
        /// A public field rather than a property. Because Rectangle is a struct, this lets SetPos
        /// and SetLeftBorder assign X, Y, Width and Height in place; through a property, such
        /// member assignments would not compile.
        /// </summary>
        public Rectangle pos;

        private Font nFont;
        private Font bFont;
        private Font uFont;
        private Font IFont;
        private Font TFont;

        private DradeVik.Tplus.Entities.Event previousBargraphEvent;
        private EventTypes _dataSourceOfDay;

        private bool infReport_technicalOff;
        private bool infReport_speedOff;
        private bool infReport_manipulationOff;


        public Event LastBarGraphEvent;

        private bool _disposed;
    }
}
