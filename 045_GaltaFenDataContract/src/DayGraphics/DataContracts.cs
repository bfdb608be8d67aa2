using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.DayGraphics
{
    /// <summary>
    /// Implicit values 0..5; append new modes at the end.
    /// </summary>
    public enum ArchiveViewModes { DriversYearly, DriversMonthly, VehiclesYearly, VehiclesMonthly, TodoList, ToDoListWeb,

        // Names the tree uses that have no counterpart above: members of their own.
        Calibrations = 6,
        ControlCompany = 7,
        DriverGroup = 8,
        DriverListing = 9,
        Drivers = 10,
        DriverSaldo = 11,
        EmptyDaysList = 12,
        InfringementDriverList = 13,
        InfringementList = 14,
        JaMo = 15,
        Tachograph = 16,
        VehicleGroup = 17,
        VehicleListing = 18,
        Vehicles = 19
    }

    public enum GraphicDurationTypeFilters
    {
        None = 0,
        Activity = 1
    }

    /// <summary>
    /// Values have gaps (11, 13, 15..19, 22..39); use only the named numbers.
    /// </summary>
    public enum BarGraphActivityType
    {
        None = 0,
        Pause = 1,
        Work = 2,
        Drive = 3,
        Standby = 4,
        TimaWork = 5,
        ShortPause = 6,
        ShortPauseAsWork = 7,
        ShortPauseAsTimaWork = 8,
        NotDocumentedPause = 9,
        RestPause = 10,
        ManualWork = 12,
        ManualStandby = 14,
        ManualShortPause = 20,
        ManualShortPauseAsWork = 21,
        CardOverlap = 40,
        /// <summary> A manual entry of unknown activity (044 ConversionRules: dark blue, 40 % high).</summary>
        ManualUnknown = 41,
        /// <summary> Out of scope (TraficActivity "BB"; 044 ConversionRules: orange).</summary>
        OutOfScope = 42,
    }

    /// <summary>
    /// Apart from Pause (0), the types are single bits, so they combine with OR; TimaWorkShortPause
    /// is 64|8 = 72.
    /// </summary>
    public enum DurationGraphicTypes
    {
        Pause = 0,
        Drive = 1,
        Work = 2,
        Standby = 4,
        ShortPause = 8,
        TimaWork = 64,
        TimaWorkShortPause = TimaWork | ShortPause,
        /// <summary>
        /// OutOfScope (8705) is not a single bit and is compared as a whole value, not as a flag.
        /// </summary>
        OutOfScope = 8705
    }

    public enum ViewModes
    {
        NoInfo = 0,              //  (GraphInfo)None, A standard  report without any extra info
        // 1, 2, 5 and 6 under the names the programs' report views give them (014 called them CorrectionList,
        // WeekReport, VuCorrectionList, VuWeekReport); they are the desktop program's -reporttype numbers.
        Driver = 1,              //  The generic old revision list: the driver day graphic
        DriverWeek = 2,          //  Tacho web, weekly report, view mode "Week view"
        DetailEventList = 3,     //  Not used (GraphInfo)DetailEventList of Tacho or Apax events
        CorrectionReport = 4,    //  The numerical revision report (the correction protocol)
        Vehicle = 5,             //  Old VU revision list: the vehicle day graphic
        VehicleWeek = 6,         //  Tacho web, weekly report, view mode "Tachograph activity"

        ExpertInfringementReport = 11, //  Infringement due to manual entries
        ExpertInfringementExtendedReport = 12,   //  Expert infringement extended
        Nothing = 99,            //  Nothing, do not add any revision list etc.

        /// <summary>
        /// The values 20, 21 and 22 are stored in user templates and must keep their numbers.
        /// </summary>
        Standard_PDF_20 = 20,      //DO NOT CHANGE !!! VALUE IS HARDCODED, DOING SO WILL BREAK EXISTING USERTEMPLATES! Nothing but the standard report (not used, but a time summary is printed below each tacho graph in analyse view, which is very expansive to print)
        IxneTia_21 = 21, // DO NOT CHANGE
        Standard_PDF_22 = 22,      // DO NOT CHANGE
        New = -1,

        // Names the tree uses that have no counterpart above: members of their own.
        Validation = 100,
        Utilization = 101,
        IDCards = 102,
        FirstCard = 103,
        SecondCard = 104,
        DriverCardView = 105,
        VU = 106,
        VUCard = 107,
        Day = 108,
        Week = 109,
        Month = 110,
        Range = 111,
        ActivitiesSummary = 116,
        Alert = 117,
        BreakView = 118,
        CoDriverGraphic = 119,
        CoDriverList = 120,
        Combined = 121,
        DayCompact = 122,
        Details30 = 123,
        DriverActivityByDay = 124,
        DriverOverview = 125,
        FileInformation = 126,
        Infringements = 127,
        InfringementStatistics = 128,
        Leaves = 129,
        MoreThan4_5Days = 130,
        Obeservations31 = 131,
        OneDriver = 132,
        Paper = 133,
        Prtbg = 134,
        R590 = 135,
        R590List = 136,
        RemoteDrvOverview = 137,
        Report = 138,
        Report2 = 139,
        Software_TacoImg = 140,
        Statistics = 141,
        Tachograph = 142,
        TwoVehicles = 143,
        TwoVehiclesCompact = 144,
        VEHICLE_AND_DRIVER = 145,
        VehicleTacho = 146,
        WeekDrivingTime_Drivers = 147,
        WeekDrivingTime_Vehicles = 148,
        WeekOverview = 149,
        ZipDriveGraphics = 150,
        ZipDrivePracticeGraphics = 151,
        ZipDriveUtilization = 152
    }
}
