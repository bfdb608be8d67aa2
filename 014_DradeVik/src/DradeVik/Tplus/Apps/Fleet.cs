/*
 * Implements IApplication for one launchable program by exposing its window title, the licence
 * type codes allowed to start it, a main window created only when first asked for, and a constant
 * block of XML factory settings. MainForm builds a StartupForm on its first read and sets the
 * caption from ApplicationName, so the window title and the reported name come from the same
 * format call. LicenceTypes and DefaultSettings only rebuild or return fixed data and touch no
 * instance fields. The one piece of shared state is the cached form field, which InitMainForm
 * writes once and MainForm reads on every later call.
 */
using System;
using System.Windows.Forms;
using SP.vito41.Tachoparser;
using DradeVik.Common.Forms;
using DradeVik.PropertyTree;


namespace DradeVik.Tplus.Apps
{
    /// <summary>
    /// Holds no settings of its own beyond the cached form, so every Fleet instance builds and
    /// keeps its own StartupForm the first time its MainForm property is read.
    /// </summary>
    public class Fleet : IApplication
    {
        /// <summary>
        /// Stays null until MainForm is first read. Nothing in this class ever clears it, so once
        /// it is set it is the one form that every later MainForm read returns for this instance.
        /// </summary>
        private StartupForm _mainForm;

        /// <summary>
        /// Does no work. No form is created here, so constructing a Fleet has no UI side effects
        /// until MainForm is read.
        /// </summary>
        public Fleet()
        {

        }

        
        /// <summary>
        /// Within this class it is reached only from the MainForm getter, and only while the field
        /// is null. The form is therefore built once per instance as long as construction succeeds.
        /// </summary>
        private void InitMainForm()
        {
            // The field is assigned before the caption is set. If the StartupForm constructor
            // throws, the field stays null and the next MainForm read tries to build the form
            // again.
            _mainForm = new StartupForm();
            // Reads ApplicationName at build time, so the caption ends in Plus-Archiv. Changing
            // the format or the suffix in ApplicationName changes the window title as well.
            _mainForm.Text = ApplicationName;
        }

        /// <summary>
        /// Returns the StartUpForm with the initialized Application
        /// </summary>
        public Form MainForm
        {
            // The first read creates and titles the form. Later reads return the same object
            // without setting Text again, so a caption changed elsewhere after the first read is
            // kept.
            get
            {
                // Null is the only condition checked. The getter never looks at whether the cached
                // form has been closed or disposed, and returns whatever object the field holds.
                if (_mainForm == null)
                {
                    // Fills the field as a side effect; the return below then reads that field
                    // rather than a local value.
                    InitMainForm();
                }
                // Returns the same reference on every call after the first successful build.
                return _mainForm;
            }
        }

        /// <summary>
        /// Builds the name from a fixed pattern instead of returning one literal. The string is
        /// recomputed on each read but is the same every time, because both parts are constants.
        /// </summary>
        public String ApplicationName
        {
            // Has no caching or state: each read allocates its two locals and a new formatted
            // string.
            get
            {
                // Supplies the {0} slot of the format below, placed between Tacho and Plus.
                String name = "";
                // Supplies the {1} slot, the end of the name. As a result the caption, and
                // anything else that uses ApplicationName, ends in Plus-Archiv.
                String sev = "-Archiv";
                // String.Format puts name at {0} and sev at {1}, giving Tacho, then name, then
                // Plus, then sev. Adding a third part needs both a {2} item and a third argument.
                // If an item refers to an index that has no argument, Format throws a
                // FormatException.
                return String.Format("Tacho{0}Plus{1}", name, sev);
            }
        }

        /// <summary>
        /// which licence type combinations  (from Licenceclass) are allowd to start
        /// this application
        /// </summary>
        public int[] LicenceTypes
        {
            // Builds a new array on every read. A caller that sorts or overwrites the array it got
            // cannot change what the next caller receives.
            get
            {
                // Each enum member is cast to int because the property type is int[]. The numbers
                // are the enum's underlying values, so renumbering LicenceTypeEnum changes what
                // this returns. The list holds exactly the single-user standard type and its
                // UpdateGen1 variant.
                int[] licenceTypes = {
                    (int)LicenceTypeEnum.StandardTCO1_Europ_SingleUser, //use standard tco1 chip
                    (int)LicenceTypeEnum.StandardTCO1_Europ_SingleUser_UpdateGen1
				};
                // The returned array always has exactly two elements, in the order written above.
                return licenceTypes;
            }
        }

        /// <summary>
        /// Defines the "factory settings" for standard deployment of the application
        /// (user can modify these settings but can't "break" the application)
        /// </summary>
        ///
        public string DefaultSettings
        {
            // Returns the same constant text on every read. The attributes use single quotes, so
            // nothing needs escaping inside the @ verbatim string. Nothing here parses the text,
            // so a mistyped tag only shows up where it is later read as XML. Some empty-looking
            // items are split over two lines; their text is a line break plus indentation, not
            // nothing, unlike the items written as <item></item>. Header and footer values hold
            // bracketed tokens such as [page], [title], [datetime], [cardid] and [cardname]
            // instead of literal text.
            get
            {
                // The root config nests section elements keyed by id, and the item leaves hold
                // their value as text. Booleans are written True or False, and times such as
                // workHours 8:00 use hours:minutes. Some choices are stored twice, as display text
                // plus an _idx item: for example dayCount_view1 is 2 Wochen with index 11, and
                // _DbChooser is Sql Server with index 1. The six pane_driverOverviewN sections
                // share one layout, rows and print shape, and each id carries its _viewN suffix. A
                // new option therefore needs a separate suffixed entry in every view.
                return @"<?xml version='1.0' ?>
<config>
    <section id='pane_user'>
        <section id='pane_errorReport'>
            <item id='useFax'>False</item>
            <item id='useMail'>True</item>
        </section>
        <section id='pane_smtp'>
            <item id='password'>SMTP_PASSWORD_PLACEHOLDER</item>
            <item id='user'>
            </item>
            <item id='needAuthentication'>False</item>
            <item id='port'>25</item>
            <item id='host'>smtp.server.com</item>
        </section>
        <item id='dsid'>
        </item>
        <item id='emailreceiver'>info@vendor.example</item>
        <item id='email'>.</item>
        <item id='phone'>.</item>
        <item id='company'>.</item>
        <item id='name'>.</item>
        <item id='fname'>.</item>
    </section>
    <section id='pane_printer'>
        <item id='border_bottom'>15</item>
        <item id='border_top'>10</item>
        <item id='border_right'>10</item>
        <item id='border_left'>10</item>
        <item id='printColor'>True</item>
        <item id='printSW'>False</item>
        <item id='landscape'>False</item>
        <item id='portrait'>True</item>
        <item id='footer_right'>Seite [page]</item>
        <item id='footer_middle'>
        </item>
        <item id='footer_left'>
        </item>
        <item id='header_right'>[title]</item>
        <item id='header_middle'>[datetime]</item>
        <item id='header_left'>Tacho+[name]</item>
        <item id='selectedPrinter'>
        </item>
        <item id='selectedPrinter_idx'>-1</item>
    </section>
    <section id='pane_view'>
        <section id='pane_driverOverview1'>
            <section id='pane_layout_view1'>
                <item id='CorrectionEvents_view1'>True</item>
                <item id='weekTotal_view1'>False</item>
                <item id='dailySums_view1'>False</item>
                <item id='DrivePeriodSum_view1'>False</item>
                <item id='allDetailedEvents_view1'>False</item>
                <item id='infringements_view1'>True</item>
                <item id='dailyGraphic_view1'>True</item>
                <item id='dayCount_view1'>2 Wochen</item>
                <item id='dayCount_view1_idx'>11</item>
                <item id='dontShowEmptyDays_view1'>False</item>
                <item id='vehicleWithKilometers_view1'>True</item>
                <item id='correctDrivePeriod_view1'>False</item>
                <item id='pausesAsWorkTime_view1'>True</item>
                <item id='showInfringementGraphs_view1'>True</item>
                <item id='restingTime_view1'>True</item>
                <item id='steerAndWorkTimePerDay_view1'>True</item>
                <item id='workingTimePerDay_view1'>False</item>
                <item id='driveTimePerDay_view1'>True</item>
                <item id='driveTimePerPeriod_view1'>False</item>
                <item id='drivePeriod_view1'>True</item>
            </section>
            <section id='pane_rows_view1'>
                <item id='vehicleKilometersAtMidnight_view1'>False</item>
                <item id='vehicleEndKilometersvh_view1'>False</item>
                <item id='vehicleBeginKilometersvh_view1'>False</item>
                <item id='vehicleDrivenKilometersvh_view1'>False</item>
                <item id='presenceTimevh_view1'>False</item>
                <item id='pausesvh_view1'>False</item>
                <item id='steerWorkStandTimevh_view1'>False</item>
                <item id='standByTimevh_view1'>False</item>
                <item id='workTimevh_view1'>False</item>
                <item id='driveTimevh_view1'>False</item>
                <item id='endvh_view1'>False</item>
                <item id='beginvh_view1'>False</item>
                <item id='vehicle_view1'>False</item>
                <item id='overTimeSaldoLaw_view1'>False</item>
                <item id='optionalTime_view1'>False</item>
                <item id='vehicleEndKilometers_view1'>False</item>
                <item id='vehicleBeginKilometers_view1'>False</item>
                <item id='vehicleDrivenKilometers_view1'>False</item>
                <item id='overTimeSaldo_view1'>False</item>
                <item id='overTime_view1'>False</item>
                <item id='shouldTime_view1'>False</item>
                <item id='relevantSoldTime_view1'>False</item>
                <item id='absTimeType_view1'>False</item>
                <item id='abscenceTime_view1'>False</item>
                <item id='optTimeType_view1'>False</item>
                <item id='driveInterruptTime_view1'>False</item>
                <item id='presenceTime_view1'>False</item>
                <item id='pauses_view1'>False</item>
                <item id='steerWorkStandTime_view1'>False</item>
                <item id='standByTime_view1'>False</item>
                <item id='workTime_view1'>False</item>
                <item id='driveTime_view1'>False</item>
                <item id='end_view1'>False</item>
                <item id='begin_view1'>False</item>
                <item id='weekDay_view1'>False</item>
                <item id='staticDate_view1'>True</item>
            </section>
            <section id='pane_print_view1'>
                <item id='printColor_view1'>True</item>
                <item id='printSW_view1'>False</item>
                <item id='landscape_view1'>True</item>
                <item id='portrait_view1'>False</item>
                <item id='border_bottom_view1'>
                </item>
                <item id='border_top_view1'>
                </item>
                <item id='border_right_view1'>
                </item>
                <item id='border_left_view1'>
                </item>
                <item id='footer_right_view1'>
                </item>
                <item id='footer_middle_view1'>Karte Nr.: [cardid]</item>
                <item id='footer_left_view1'>[cardname] </item>
                <item id='header_right_view1'>
                </item>
                <item id='header_middle_view1'>
                </item>
                <item id='header_left_view1'>
                </item>
                <item id='selectedPrinter_view1'>
                </item>
                <item id='selectedPrinter_view1_idx'>-1</item>
            </section>
            <item id='showVehicleDetail_view1'>False</item>
            <item id='showVUSpeed_view1'>False</item>
            <item id='showVehicleCollection_view1'>True</item>
            <item id='showNameAndCardId_view1'>True</item>
            <item id='showCaseId_view1'>True</item>
            <item id='showTitle_view1'>True</item>
            <item id='title_view1'></item>
        </section>
        <section id='pane_driverOverview2'>
            <section id='pane_layout_view2'>
                <item id='CorrectionEvents_view2'>True</item>
                <item id='weekTotal_view2'>True</item>
                <item id='dailySums_view2'>True</item>
                <item id='DrivePeriodSum_view2'>False</item>
                <item id='allDetailedEvents_view2'>False</item>
                <item id='infringements_view2'>True</item>
                <item id='dailyGraphic_view2'>False</item>
                <item id='dayCount_view2'>2</item>
                <item id='dayCount_view2_idx'>2</item>
                <item id='dontShowEmptyDays_view2'>False</item>
                <item id='vehicleWithKilometers_view2'>False</item>
                <item id='correctDrivePeriod_view2'>True</item>
                <item id='pausesAsWorkTime_view2'>True</item>
                <item id='showInfringementGraphs_view2'>True</item>
                <item id='restingTime_view2'>True</item>
                <item id='steerAndWorkTimePerDay_view2'>True</item>
                <item id='workingTimePerDay_view2'>False</item>
                <item id='driveTimePerDay_view2'>True</item>
                <item id='driveTimePerPeriod_view2'>False</item>
                <item id='drivePeriod_view2'>True</item>
            </section>
            <section id='pane_rows_view2'>
                <item id='vehicleEndKilometersvh_view2'>True</item>
                <item id='vehicleBeginKilometersvh_view2'>True</item>
                <item id='vehicleDrivenKilometersvh_view2'>True</item>
                <item id='presenceTimevh_view2'>False</item>
                <item id='pausesvh_view2'>False</item>
                <item id='steerWorkStandTimevh_view2'>False</item>
                <item id='standByTimevh_view2'>False</item>
                <item id='workTimevh_view2'>False</item>
                <item id='driveTimevh_view2'>True</item>
                <item id='endvh_view2'>True</item>
                <item id='beginvh_view2'>True</item>
                <item id='Comment_view2'>False</item>
                <item id='vehicleKilometersAtMidnight_view2'>False</item>
                <item id='vehicle_view2'>True</item>
                <item id='vehicleEndKilometers_view2'>True</item>
                <item id='vehicleBeginKilometers_view2'>True</item>
                <item id='Remarks_view2'>True</item>
                <item id='vehicleDrivenKilometers_view2'>True</item><item id='overTimeSaldo_view2'>False</item>
                <item id='overTimeSaldoLaw_view2'>False</item>
                <item id='optionalTime_view2'>False</item>
                <item id='optTimeType_view2'>False</item>
                <item id='relevantSoldTime_view2'>False</item>
                <item id='absTimeType_view2'>False</item>
                <item id='abscenceTime_view2'>False</item>
                <item id='overTime_view2'>False</item><item id='shouldTime_view2'>True</item>
                <item id='balanceHoliday_view2'>True</item>
                <item id='driveInterruptTime_view2'>True</item>
                <item id='presenceTime_view2'>True</item>
                <item id='pauses_view2'>True</item>
                <item id='steerWorkStandTime_view2'>True</item>
                <item id='standByTime_view2'>True</item>
                <item id='workTime_view2'>True</item>
                <item id='driveTime_view2'>True</item>
                <item id='end_view2'>True</item>
                <item id='begin_view2'>True</item>
                <item id='weekDay_view2'>True</item>
                <item id='staticDate_view2'>True</item>
            </section>
            <section id='pane_print_view2'>
                <item id='border_bottom_view2'></item>
                <item id='border_top_view2'></item>
                <item id='border_right_view2'></item>
                <item id='border_left_view2'></item>
                <item id='printColor_view2'>True</item>
                <item id='printSW_view2'>False</item>
                <item id='landscape_view2'>True</item>
                <item id='portrait_view2'>False</item>
                <item id='footer_right_view2'></item>
                <item id='footer_middle_view2'>Karte Nr.: [cardid]</item>
                <item id='footer_left_view2'>[cardname] </item>
                <item id='header_right_view2'></item>
                <item id='header_middle_view2'></item>
                <item id='header_left_view2'></item>
                <item id='selectedPrinter_view2'></item>
                <item id='selectedPrinter_view2_idx'>-1</item>
            </section>
            <item id='showVehicleDetail_view2'>True</item>
            <item id='showVUSpeed_view2'>False</item>
            <item id='showVehicleCollection_view2'>True</item>
            <item id='showNameAndCardId_view2'>True</item>
            <item id='showCaseId_view2'>True</item>
            <item id='showTitle_view2'>True</item>
            <item id='title_view2'></item>
        </section>
        <section id='pane_driverOverview3'>
            <section id='pane_layout_view3'>
                <item id='CorrectionEvents_view3'>True</item>
                <item id='weekTotal_view3'>False</item>
                <item id='dailySums_view3'>False</item>
                <item id='DrivePeriodSum_view3'>False</item>
                <item id='allDetailedEvents_view3'>False</item>
                <item id='infringements_view3'>False</item>
                <item id='dailyGraphic_view3'>False</item>
                <item id='dayCount_view3'>7</item>
                <item id='dayCount_view3_idx'>7</item>
                <item id='dontShowEmptyDays_view3'>False</item>
                <item id='vehicleWithKilometers_view3'>False</item>
                <item id='correctDrivePeriod_view3'>False</item>
                <item id='pausesAsWorkTime_view3'>False</item>
                <item id='showInfringementGraphs_view3'>True</item>
                <item id='restingTime_view3'>False</item>
                <item id='steerAndWorkTimePerDay_view3'>False</item>
                <item id='workingTimePerDay_view3'>False</item>
                <item id='driveTimePerDay_view3'>False</item>
                <item id='driveTimePerPeriod_view3'>False</item>
                <item id='drivePeriod_view3'>False</item>
            </section>
            <section id='pane_rows_view3'>
                <item id='vehicleEndKilometersvh_view3'>False</item>
                <item id='vehicleBeginKilometersvh_view3'>False</item>
                <item id='vehicleDrivenKilometersvh_view3'>False</item>
                <item id='presenceTimevh_view3'>False</item>
                <item id='pausesvh_view3'>False</item>
                <item id='steerWorkStandTimevh_view3'>False</item>
                <item id='standByTimevh_view3'>False</item>
                <item id='workTimevh_view3'>False</item>
                <item id='driveTimevh_view3'>False</item>
                <item id='endvh_view3'>False</item>
                <item id='beginvh_view3'>False</item>
                <item id='vehicleKilometersAtMidnight_view3'>False</item>
                <item id='vehicle_view3'>False</item>
                <item id='overTimeLaw_view3'>False</item>
                <item id='optionalTime_view3'>False</item>
                <item id='vehicleEndKilometers_view3'>False</item>
                <item id='vehicleBeginKilometers_view3'>False</item>
                <item id='vehicleDrivenKilometers_view3'>False</item>
                <item id='overTimeSaldo_view3'>False</item>
                <item id='overTime_view3'>False</item>
                <item id='shouldTime_view3'>False</item>
                <item id='relevantSoldTime_view3'>False</item>
                <item id='absTimeType_view3'>False</item>
                <item id='abscenceTime_view3'>False</item>
                <item id='optTimeType_view3'>False</item>
                <item id='driveInterruptTime_view3'>False</item>
                <item id='presenceTime_view3'>False</item>
                <item id='pauses_view3'>False</item>
                <item id='steerWorkStandTime_view3'>False</item>
                <item id='standByTime_view3'>False</item>
                <item id='workTime_view3'>False</item>
                <item id='driveTime_view3'>False</item>
                <item id='end_view3'>False</item>
                <item id='begin_view3'>False</item>
                <item id='weekDay_view3'>False</item>
                <item id='staticDate_view3'>True</item>
            </section>
            <section id='pane_print_view3'>
                <item id='border_bottom_view3'>
                </item>
                <item id='border_top_view3'>
                </item>
                <item id='border_right_view3'>
                </item>
                <item id='border_left_view3'>
                </item>
                <item id='printColor_view3'>True</item>
                <item id='printSW_view3'>False</item>
                <item id='landscape_view3'>False</item>
                <item id='portrait_view3'>True</item>
                <item id='footer_right_view3'>
                </item>
                <item id='footer_middle_view3'>
                </item>
                <item id='footer_left_view3'>
                </item>
                <item id='header_right_view3'>
                </item>
                <item id='header_middle_view3'>
                </item>
                <item id='header_left_view3'>
                </item>
                <item id='selectedPrinter_view3'>
                </item>
                <item id='selectedPrinter_view3_idx'>-1</item>
            </section>
            <item id='showVehicleDetail_view3'>False</item>
            <item id='showVUSpeed_view3'>False</item>
            <item id='showVehicleCollection_view3'>False</item>
            <item id='showNameAndCardId_view3'>True</item>
            <item id='showCaseId_view3'>False</item>
            <item id='showTitle_view3'>True</item>
            <item id='title_view3'></item>
        </section>
        <section id='pane_driverOverview4'>
            <section id='pane_layout_view4'>
                <item id='CorrectionEvents_view4'>True</item>
                <item id='weekTotal_view4'>False</item>
                <item id='dailySums_view4'>False</item>
                <item id='DrivePeriodSum_view4'>False</item>
                <item id='allDetailedEvents_view4'>False</item>
                <item id='infringements_view4'>False</item>
                <item id='dailyGraphic_view4'>False</item>
                <item id='dayCount_view4'>8</item>
                <item id='dayCount_view4_idx'>8</item>
                <item id='dontShowEmptyDays_view4'>False</item>
                <item id='vehicleWithKilometers_view4'>False</item>
                <item id='correctDrivePeriod_view4'>False</item>
                <item id='pausesAsWorkTime_view4'>False</item>
                <item id='showInfringementGraphs_view4'>False</item>
                <item id='restingTime_view4'>False</item>
                <item id='steerAndWorkTimePerDay_view4'>False</item>
                <item id='workingTimePerDay_view4'>False</item>
                <item id='driveTimePerDay_view4'>False</item>
                <item id='driveTimePerPeriod_view4'>False</item>
                <item id='drivePeriod_view4'>False</item>
            </section>
            <section id='pane_rows_view4'>
                <item id=''>False</item>
                <item id='overTimeSaldo_view4'>False</item>
                <item id='overTime_view4'>False</item>
                <item id='shouldTime_view4'>False</item>
                <item id='relevantSoldTime_view4'>False</item>
                <item id='absTimeType_view4'>False</item>
                <item id='abscenceTime_view4'>False</item>
                <item id='optTimeType_view4'>False</item>
                <item id='vehicleEndKilometersvh_view4'>False</item>
                <item id='vehicleBeginKilometersvh_view4'>False</item>
                <item id='vehicleDrivenKilometersvh_view4'>False</item>
                <item id='presenceTimevh_view4'>False</item>
                <item id='pausesvh_view4'>False</item>
                <item id='steerWorkStandTimevh_view4'>False</item>
                <item id='standByTimevh_view4'>False</item>
                <item id='workTimevh_view4'>False</item>
                <item id='driveTimevh_view4'>False</item>
                <item id='endvh_view4'>False</item>
                <item id='beginvh_view4'>False</item>
                <item id='vehicleKilometersAtMidnight_view4'>False</item>
                <item id='vehicleEndKilometers_view4'>False</item>
                <item id='vehicleBeginKilometers_view4'>False</item>
                <item id='vehicleDrivenKilometers_view4'>False</item>
                <item id='vehicle_view4'>False</item>
                <item id='overTimeSaldoLaw_view4'>False</item>
                <item id='optionalTime_view4'>False</item>
                <item id='presenceTime_view4'>False</item>
                <item id='pauses_view4'>False</item>
                <item id='steerWorkStandTime_view4'>False</item>
                <item id='standByTime_view4'>False</item>
                <item id='workTime_view4'>False</item>
                <item id='driveTime_view4'>False</item>
                <item id='end_view4'>False</item>
                <item id='begin_view4'>False</item>
                <item id='weekDay_view4'>False</item>
                <item id='staticDate_view4'>True</item>
            </section>
            <section id='pane_print_view4'>
                <item id='printColor_view4'>True</item>
                <item id='printSW_view4'>False</item>
                <item id='landscape_view4'>False</item>
                <item id='portrait_view4'>True</item>
                <item id='footer_right_view4'>
                </item>
                <item id='footer_middle_view4'>
                </item>
                <item id='footer_left_view4'>
                </item>
                <item id='header_right_view4'>
                </item>
                <item id='header_middle_view4'>
                </item>
                <item id='header_left_view4'>
                </item>
                <item id='selectedPrinter_view4'>
                </item>
                <item id='selectedPrinter_view4_idx'>-1</item>
                <item id='border_bottom_view4'>
                </item>
                <item id='border_top_view4'>
                </item>
                <item id='border_right_view4'>
                </item>
                <item id='border_left_view4'>
                </item>
            </section>
            <item id='showVehicleDetail_view4'>False</item>
            <item id='showVUSpeed_view4'>False</item>
            <item id='showVehicleCollection_view4'>False</item>
            <item id='showNameAndCardId_view4'>False</item>
            <item id='showCaseId_view4'>False</item>
            <item id='showTitle_view4'>False</item>
            <item id='title_view4'></item>
        </section>
        <section id='pane_driverOverview5'>
            <section id='pane_layout_view5'>
                <item id='CorrectionEvents_view5'>False</item>
                <item id='weekTotal_view5'>True</item>
                <item id='dailySums_view5'>False</item>
                <item id='DrivePeriodSum_view5'>True</item>
                <item id='allDetailedEvents_view5'>False</item>
                <item id='infringements_view5'>True</item>
                <item id='dailyGraphic_view5'>True</item>
                <item id='dayCount_view5'>8</item>
                <item id='dayCount_view5_idx'>8</item>
                <item id='dontShowEmptyDays_view5'>False</item>
                <item id='vehicleWithKilometers_view5'>True</item>
                <item id='correctDrivePeriod_view5'>False</item>
                <item id='pausesAsWorkTime_view5'>False</item>
                <item id='showInfringementGraphs_view5'>False</item>
                <item id='restingTime_view5'>False</item>
                <item id='steerAndWorkTimePerDay_view5'>False</item>
                <item id='workingTimePerDay_view5'>False</item>
                <item id='driveTimePerDay_view5'>False</item>
                <item id='driveTimePerPeriod_view5'>False</item>
                <item id='drivePeriod_view5'>False</item>
            </section>
            <section id='pane_rows_view5'>
                <item id='vehicleEndKilometersvh_view5'>False</item>
                <item id='vehicleBeginKilometersvh_view5'>False</item>
                <item id='vehicleDrivenKilometersvh_view5'>False</item>
                <item id='presenceTimevh_view5'>False</item>
                <item id='pausesvh_view5'>False</item>
                <item id='steerWorkStandTimevh_view5'>False</item>
                <item id='standByTimevh_view5'>False</item>
                <item id='workTimevh_view5'>False</item>
                <item id='driveTimevh_view5'>False</item>
                <item id='endvh_view5'>False</item>
                <item id='beginvh_view5'>False</item>
                <item id='vehicleKilometersAtMidnight_view5'>False</item>
                <item id='vehicleEndKilometers_view5'>False</item>
                <item id='vehicleBeginKilometers_view5'>False</item>
                <item id='vehicleDrivenKilometers_view5'>False</item>
                <item id='vehicle_view5'>False</item>
                <item id='overTimeSaldoLaw_view5'>False</item>
                <item id=''>False</item>
                <item id='overTimeSaldo_view5'>False</item>
                <item id='overTime_view5'>False</item>
                <item id='shouldTime_view5'>False</item>
                <item id='relevantSoldTime_view5'>False</item>
                <item id='absTimeType_view5'>False</item>
                <item id='abscenceTime_view5'>False</item>
                <item id='optTimeType_view5'>False</item>
                <item id='optionalTime_view5'>False</item>
                <item id='presenceTime_view5'>False</item>
                <item id='pauses_view5'>False</item>
                <item id='steerWorkStandTime_view5'>False</item>
                <item id='standByTime_view5'>False</item>
                <item id='workTime_view5'>False</item>
                <item id='driveTime_view5'>False</item>
                <item id='end_view5'>False</item>
                <item id='begin_view5'>False</item>
                <item id='weekDay_view5'>False</item>
                <item id='staticDate_view5'>True</item>
            </section>
            <section id='pane_print_view5'>
                <item id='printColor_view5'>True</item>
                <item id='printSW_view5'>False</item>
                <item id='landscape_view5'>True</item>
                <item id='portrait_view5'>False</item>
                <item id='border_bottom_view5'>
                </item>
                <item id='border_top_view5'>
                </item>
                <item id='border_right_view5'>
                </item>
                <item id='border_left_view5'>
                </item>
                <item id='footer_right_view5'>
                </item>
                <item id='footer_middle_view5'>
                </item>
                <item id='footer_left_view5'>
                </item>
                <item id='header_right_view5'>
                </item>
                <item id='header_middle_view5'>
                </item>
                <item id='header_left_view5'>
                </item>
                <item id='selectedPrinter_view5'>
                </item>
                <item id='selectedPrinter_view5_idx'>-1</item>
            </section>
            <item id='showVehicleDetail_view5'>False</item>
            <item id='showVUSpeed_view5'>True</item>
            <item id='showVehicleCollection_view5'>True</item>
            <item id='showNameAndCardId_view5'>True</item>
            <item id='showCaseId_view5'>True</item>
            <item id='showTitle_view5'>True</item>
            <item id='title_view5'></item>
        </section>
        <section id='pane_driverOverview6'>
            <section id='pane_layout_view6'>
                <item id='CorrectionEvents_view6'>True</item>
                <item id='weekTotal_view6'>True</item>
                <item id='dailySums_view6'>True</item>
                <item id='DrivePeriodSum_view6'>True</item>
                <item id='allDetailedEvents_view6'>False</item>
                <item id='infringements_view6'>True</item>
                <item id='dailyGraphic_view6'>False</item>
                <item id='dayCount_view6'>8</item>
                <item id='dayCount_view6_idx'>8</item>
                <item id='dontShowEmptyDays_view6'>False</item>
                <item id='vehicleWithKilometers_view6'>False</item>
                <item id='correctDrivePeriod_view6'>False</item>
                <item id='pausesAsWorkTime_view6'>False</item>
                <item id='showInfringementGraphs_view6'>False</item>
                <item id='restingTime_view6'>False</item>
                <item id='steerAndWorkTimePerDay_view6'>False</item>
                <item id='workingTimePerDay_view6'>False</item>
                <item id='driveTimePerDay_view6'>True</item>
                <item id='driveTimePerPeriod_view6'>False</item>
                <item id='drivePeriod_view6'>False</item>
            </section>
            <section id='pane_rows_view6'>
                <item id='vehicleEndKilometersvh_view6'>True</item>
                <item id='vehicleBeginKilometersvh_view6'>True</item>
                <item id='vehicleDrivenKilometersvh_view6'>True</item>
                <item id='presenceTimevh_view6'>True</item>
                <item id='pausesvh_view6'>True</item>
                <item id='steerWorkStandTimevh_view6'>True</item>
                <item id='standByTimevh_view6'>True</item>
                <item id='workTimevh_view6'>True</item>
                <item id='driveTimevh_view6'>True</item>
                <item id='endvh_view6'>True</item>
                <item id='beginvh_view6'>True</item>
                <item id='optionalTime_view6'>False</item>
                <item id='vehicleKilometersAtMidnight_view6'>True</item>
                <item id='vehicleEndKilometers_view6'>True</item>
                <item id='vehicleBeginKilometers_view6'>True</item>
                <item id='vehicleDrivenKilometers_view6'>True</item>
                <item id='vehicle_view6'>True</item>
                <item id='overTimeSaldo_view6'>False</item>
                <item id='overTime_view6'>False</item>
                <item id='shouldTime_view6'>False</item>
                <item id='relevantSoldTime_view6'>False</item>
                <item id='absTimeType_view6'>False</item>
                <item id='abscenceTime_view6'>False</item>
                <item id='optTimeType_view6'>False</item>
                <item id='driveInterruptTime_view6'>False</item>
                <item id='presenceTime_view6'>False</item>
                <item id='pauses_view6'>False</item>
                <item id='steerWorkStandTime_view6'>False</item>
                <item id='standByTime_view6'>True</item>
                <item id='workTime_view6'>False</item>
                <item id='driveTime_view6'>True</item>
                <item id='end_view6'>True</item>
                <item id='begin_view6'>True</item>
                <item id='weekDay_view6'>True</item>
                <item id='staticDate_view6'>True</item>
                <item id='overTimeSaldoLaw_view6'>False</item>
            </section>
            <section id='pane_print_view6'>
                <item id='border_bottom_view6'>
                </item>
                <item id='border_top_view6'>
                </item>
                <item id='border_right_view6'>
                </item>
                <item id='border_left_view6'>
                </item>
                <item id='printColor_view6'>True</item>
                <item id='printSW_view6'>False</item>
                <item id='landscape_view6'>True</item>
                <item id='portrait_view6'>False</item>
                <item id='footer_right_view6'>
                </item>
                <item id='footer_middle_view6'>
                </item>
                <item id='footer_left_view6'>
                </item>
                <item id='header_right_view6'>
                </item>
                <item id='header_middle_view6'>
                </item>
                <item id='header_left_view6'>
                </item>
                <item id='selectedPrinter_view6'>
                </item>
                <item id='selectedPrinter_view6_idx'>-1</item>
            </section>
            <item id='showVehicleDetail_view6'>True</item>
            <item id='showVUSpeed_view6'>False</item>
            <item id='showVehicleCollection_view6'>True</item>
            <item id='showNameAndCardId_view6'>True</item>
            <item id='showCaseId_view6'>True</item>
            <item id='showTitle_view6'>True</item>
            <item id='title_view6'></item>
        </section><item id='lang'></item>
        <item id='lang_idx'></item>
    </section>
    <section id='pane_infringements'><item id='countStandbyAsWork'>False</item>
         <item id='integrateWorkTimeValidation'>False</item>
         <item id='showLawTexts'>False</item><item id='driveBreakCheckAllTimes'>False</item>
        <item id='onlyThruMidnight'>False</item>
        <item id='workHours'>8:00</item>
        <item id='drivePeriodeBreaktime'>6:00</item>
        <item id='doDrivePeriodCorrection'>False</item>
        <item id='longInfringementTexts'>False</item><item id='CurrentLaw_idx'>1</item><item id='doValidate'>False</item>
    </section>
    <section id='pane_DB'>
        <item id='parseService'>False</item>
        <item id='dbName'>db_tplus</item>
        <item id='dbPWD'>DB_PASSWORD_PLACEHOLDER</item>
        <item id='dbAuthIntegr'>False</item>
        <item id='dbUID'>tplus</item>
        <item id='dbPort'>1433</item>
        <item id='dbServer'>dbhost.example\TPLUS</item>
        <item id='_DbChooser'>Sql Server</item>
        <item id='_DbChooser_idx'>1</item>
    </section>
    <section id='pane_Todo'><item id='todo_vehicle_missed_days'>90</item>
        <item id='todo_driver_missed_days'>21</item>
        <item id='todo_vehicle_warn_days'>45</item>
        <item id='todo_driver_warn_days'>14</item></section>
    <section id='pane_Licenses' />
    <section id='pane_about' />
</config>";
            }
        }


    }
}
