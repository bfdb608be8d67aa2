using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Infringements
{
    /// <summary>
    /// Minimum an infringement exposes for grouping by day and law category.
    /// </summary>
    public interface IInfringement
    {
        DateTime DayDate { get; }
        LawCategory LawCategory { get; }
    }

    /// <summary>
    /// The number is part of each name and equals the value; keep both in step. 44 is not assigned.
    /// </summary>
    [Serializable]
    public enum InfringementNumber
    {
        /// <summary>
        /// The trailing comments give the display code and text for each infringement.
        /// </summary>
        I0_NoInfri = 0, //I0.1 NoInfri
        I1_Pause_not_made = 1, //I1.1 Break time missing
        I2_Drive_time_exceeded_between_two_daily_rests = 2, //I2.1 Daily driving limit exceeded / I2.3 Daily driving limit exceeded - basic/extended
        I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests = 3, //I3.1 Driving limit exceeded more than twice a week - basic/extended
        I4_Driving_break_after_driving_not_observed = 4, //I4.1 No break after 4.5 hours
        I5_Too_many_short_weekly_rests = 5, //I5.1 Rest too short
        I6_Daily_rest_insufficient = 6, //I6.1 Insufficient daily rest
        I7_Too_much_drive_without_pause = 7, //I7.1 Too much driving without break
        I8_Too_much_work_without_pause = 8, //I8.1 Too much work without a break
        I9_Rest_too_short = 9, //I9.1 Daily rest too few times per week
        I10_Exceeded_weekly_drive_time = 10, //I10.1 Weekly driving limit exceeded
        I11_Exceeded_double_week_drive_time = 11, //I11.1 Biweekly driving limit exceeded
        I12_Exceeded_day_or_week_work_time = 12, //I12.1 Daily work limit exceeded / I12.3 Weekly work limit exceeded
        I13_Exceeded_week_duration = 13, //I13.1 Maximum weekly working time exceeded
        I14_Week_rest_insufficient = 14, //I14.1 Insufficient weekly rest
        I15_TEAM_Day_rest_insufficient = 15, //I15.1 Insufficient daily break
        I16_Compensated_weekly_rest = 16, //I16.1 Weekly rest - Compensated after a 3 week period / I16.3 Weekly rest - Compensated after a 4 week period / I16.5 Weekly rest - Compensated after a 12 week period
        I17_Work_pause_30_min_incomplete = 17, //I17.1 Work break (15 + 15) missing
        I18_Work_pause_45_min_incomplete = 18, //I18.1 Work break (15 + 30) missing
        I19_Work_time_in_day_exceeded = 19, //I19.1 Daily work limit exceeded
        I20_Rest_after_work_day_incomplete = 20, //I20.1 Rest after work not according to regulations
        I21_Speed_infringement = 21, //I21.1 Speed violation
        I22_Tachograph_error = 22, //I22.1 Tachograph fault
        I23_Tachograph_event = 23, //I23.1 Tachograph status/incorrect card
        I24_Country_entry_different_from_gps_position = 24, //I24.1 Country rush
        I25_Week_duration_in_international_personal_transport_exceeded = 25, //I25.1 Weekly driving time exceeded in international passenger transport
        I26_Weekly_rest_in_international_person_transport_incomplete = 26, //I26.1 Weekly rest is insufficient in international passenger transport
        I27_Week_average_exceeded = 27, //I27.1 The weekly average has been exceeded
        I28_Drive_pauses_insufficient = 28, //I28.1 Break time missing
        I29_Drive_pause_insufficient = 29, //I29.1 Pause time missing
        I30_Weekly_rest_insufficient = 30, //I30.1 Lack of rest per week
        I31_Country_entry_shift_start_missing = 31, //I31.1 Entry missing for shift start
        I32_Country_entry_shift_end_missing = 32, //I32.1 Entry for time missing
        I33_Vehicle_check_before_departure_missing = 33, //I33.1 Control of the vehicle missing
        I34_Manual_tachograph_entry_missing = 34, //I34.1 Manual tachograph entry is missing
        I35_Manual_tachograph_entry_missing_possible_old_TG_version = 35, //I35.1 Manual tachograph input is missing
        I36_Night_worktime_exceeded = 36, //I36.1 Nightly working hours Exceeded
        I37_Weekly_rest_in_international_transport_insufficient = 37, //I37.1 Insufficient weekly rest in international transport
        I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period = 38, //I38.1 Unauthorized withdrawal of card before the end of the daily working period.
        I39_Night_drive_exceeded_international_person_transport = 39, // I39.1 Nightly driving time exceeded in international passenger transport
        I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded = 40, // I40.1 Longer Night Bus Drive - Max team shift exceeded
        I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver = 41, // I41.1 Longer Night Bus Drive - Max drive time for driver exceeded
        I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam = 42, // I42.1 Longer Night Bus Drive - Vehicle not operated in team (Åpenbart misbruk av utvidet kjøring med to fører)
        I43_Missing_Border_Crossing_Place_Entry = 43,   // I43.1 Missing border crossing place entry
        I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests = 45, // Daily driving limit exceeded - extended
        I46_Drive_time_extended_allowed_by_mobility_law = 46, // Driving period extended twice per week - basic/extended
        I47_Ferry_symbol_entered_too_late = 47, // Ferry symbol is entered too late

        // This series is for legacy data. Limited to three letters and a blank as separator in 2+4 structure.
        I50_Tachodisk_error_general = 50, // +50 //Tachodisk general error
        I51_Tachodisk_driver_family_name_missing = 51, // +51 //Missing driver's surname / company name
        I52_Tachodisk_driver_first_name_missing = 52, // +52 //First name missing
        I53_Tachodisk_place_departure_missing_ = 53, // +53 //Departure place missing
        I54_Tachodisk_arrival_place_missing = 54, // +54 //Arrival place missing
        I55_Tachodisk_departure_time_missing = 55, // +55 //Time of departure missing
        I56_Tachodisk_arrival_time_missing = 56, // +56 //Time of arrival missing
        I57_Tachodisk_licence_plate_missing = 57, // +57 //Licence plate missing
        I58_Tachodisk_end_km_missing = 58, // +58 //Arrival distance missing
        I59_Tachodisk_start_km_missing = 59, // +59 //Departure distance missing
        I60_Tachodisk_total_km_missing = 60, // +60 //Total distance missing (Incorrect distance travelled)
        I61_Tachodisk_damaged = 61, // +61 //Damaged board
        I62_Tachograph_not_used_for_work_and_pause = 62, // +62 //Tachograph not used for work and breaks
        I63_Tachodisk_used_beyond_allowed_period = 63, // +63 // Tachodisk used beyond allowed period
        I64_Tachodisk_manual_records_in_malfunction_missing = 64, // +64 //Manual entries during malfunction of registration equipment missing
        I65_Tachodisk_not_present = 65, // +65 //Tachodisk not present
        I66_Custom_tachodisk_fault = 66, // +66 //Custom tachodisk fault
        I67_Additional_infringement = 67, // +67 //Infringement
        I68_Tachograph_disk_incorrect = 68, // +68 //Tachodisk incorrect

        // Names the tree uses that have no counterpart above: members of their own.
        _19_1 = 100,
        _19_2 = 101,
        _19_3 = 102,
        _20_1 = 103,
        _20_2 = 104,
        _20_3 = 105,
        _21_1 = 106,
        _21_2 = 107,
        _21_3 = 108,
        _22 = 109,
        _56_3In24hoursOr66_4In24hours_1_or_mehr = 110,
        AbsenceOfWork_DifferentCompany = 111,
        ActivityModeNotRespected = 112,
        AD = 113,
        AETRInfringementClassBNew = 114,
        AETRInfringementClassCNew = 115,
        AETRInfringementClassDeatailsNew = 116,
        AETRInfringementClassDNew = 117,
        Art12_2 = 118,
        Art12_7 = 119,
        Art19_3a = 120,
        Art19_3b = 121,
        Art21a_1 = 122,
        Art22_1 = 123,
        Art22_2 = 124,
        Art22_4 = 125,
        Art22_5 = 126,
        Art25_1 = 127,
        Art31b_Temporeste = 128,
        Art31g = 129,
        Art6_1 = 130,
        Art6_2 = 131,
        Art6_3 = 132,
        Art7_1 = 133,
        Art7_1a = 134,
        Art7_1b = 135,
        Art7_2 = 136,
        Art7_3 = 137,
        Art7_4 = 138,
        Art8_2 = 139,
        Art8_3_1a = 140,
        Art8_3_1b = 141,
        Art8_3_2 = 142,
        Art8_5 = 143,
        Art8_6 = 144,
        Art8_7 = 145,
        Art8_8 = 146,
        Art8_9 = 147,
        Art9_1 = 148,
        Art9_2 = 149,
        Art9_3 = 150,
        ART_10_1 = 151,
        ART_10_2 = 152,
        ART_10_A_36 = 153,
        ART_13 = 154,
        ART_14_SPECIAL_RULES = 155,
        ART_15_CR_REDUCED_REST = 156,
        ART_15_CR_WR_DAY = 157,
        ART_15_TR_REDUCED_REST = 158,
        ART_15_TR_WR_30MIN = 159,
        ART_15_TR_WR_DAY = 160,
        ART_16_TR_WR28_L = 161,
        ART_16_TR_WR46_L = 162,
        ART_17_A_28_TR = 163,
        ART_3_1 = 164,
        ART_3_2 = 165,
        ART_4_2 = 166,
        ART_4_3 = 167,
        ART_4_4 = 168,
        ART_7_2 = 169,
        ART_7_A_31_38 = 170,
        ART_8_3 = 171,
        ART_8_4 = 172,
        ART_8_5 = 173,
        ART_8_6 = 174,
        BerattatUtanAvbrot112 = 175,
        BerattaUtanAvbrot70 = 176,
        BreakDurationLessThan30Min = 177,
        BreakDurationLessThan45Min = 178,
        BreakFollowingOvertime = 179,
        BreakInMoreThanTwoPeriodsStandingWithoutRespect = 180,
        BreakNotRespectAfterEcoCrewException = 181,
        BreaksIn6_2Hours = 182,
        BreaksQuote = 183,
        BreaksWithoutRestings90_120 = 184,
        BreakTimingsAfter3Hours = 185,
        BreakTimingsAfter4Hours_I = 186,
        BreakTimingsAfter4Hours_II = 187,
        BreakUnknown = 188,
        CARD_DEFECTIVE = 189,
        CARD_DEFECTIVE_PERM = 190,
        CARD_NOT_INSERTED_1 = 191,
        CARD_NOT_INSERTED_2 = 192,
        CARD_NOT_INSERTED_3 = 193,
        CARD_WITHDRAWN = 194,
        CARD_WITHDRAWN_PERM = 195,
        CARD_WITHDRAWN_REPLACEMENT = 196,
        CARD_WITHDRAWN_REPLACEMENT_PERM = 197,
        CardInsertedToLessThan15Minutes = 198,
        CardMissing = 199,
        CAS_ART_12_1 = 200,
        CAS_ART_12_2 = 201,
        CAS_ART_19 = 202,
        CAS_ART_7 = 203,
        CAS_DSTD_13 = 204,
        CAS_DSTD_3 = 205,
        CAS_DSTD_7 = 206,
        ChangeOutDatedDriverCard = 207,
        CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_I = 208,
        CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_II = 209,
        CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_III = 210,
        Compensatory_WeeklyRest_Reduced_to_Driver_Without_Clocking_Out = 211,
        ConsecutiveActivityTime = 212,
        ContinuosDrivingTimeExceededDaily = 213,
        ContinuosDrivingTimeExceededWeekly = 214,
        COUNTRY_ENTRY_MISSING = 215,
        CountryA16 = 216,
        CountryA19 = 217,
        CountryA7 = 218,
        CountryA9 = 219,
        CountryR15 = 220,
        CountryYang = 221,
        CumulativeContDriveAfter6Hours = 222,
        CumulativeContDriveWithoutRespectBreak = 223,
        CumulativeMaxProlPerMonth = 224,
        CumulativeMaxProlPerYear = 225,
        DailyDrivingTimeExceeded_I = 226,
        DailyDrivingTimeExceeded_II = 227,
        DailyDrivingTimeLimitExceeded = 228,
        DailyPeriodDivided = 229,
        DailyRestOutsideRegulation = 230,
        DailyRestTimeHalved = 231,
        DailyRestTimeTooShortLaterCompensated = 232,
        DailyRestUnknown = 233,
        DailyWorkingTime4_1_Daily = 234,
        DailyWorkingTimeWithDayLimitExceeding = 235,
        DailyWorkingTimeWithoutResting = 236,
        DidntIssueDriverCard = 237,
        DifferentWorkCardUsed = 238,
        DiskFaultOther = 239,
        DM261_SpeedSeconds = 240,
        DoubleDailyRest = 241,
        DoublemannpostenBisLocal = 242,
        DriveOutsideRegulationControl = 243,
        DriverCardImproperUse_I = 244,
        DriverCardImproperUse_II = 245,
        DriverCardSecurity = 246,
        DriveTimeHolidayWithoutResetEuropean = 247,
        DriveTimeHolidayWithoutResetNational = 248,
        DriveTimePeriodContinouslyExceeded = 249,
        DriveTimeWithoutResetHoliday = 250,
        DriveWithContinuously45hour30minOrMore = 251,
        DriveWithContinuously4hourOrLessThan15MinBreak = 252,
        DriveWithContinuously4hourOrLessThan30MinBreak = 253,
        DriveWithContinuously4to45hour30min = 254,
        DrivingTimeLimitToDrivingTimeBreakExceeded = 255,
        DrivingTimeOutsideOperationalArea = 256,
        DrivingTimeWithoutBreakAfter360_UK = 257,
        E239 = 258,
        EfterHalterVattenPaus = 259,
        EfterHalterVattenPausTempo = 260,
        Ej4p30m9gr = 261,
        EntryForDateMissing = 262,
        ExceededContinuousDrivingTimeUntil300Min = 263,
        ExceededContinuousDrivingTimeUntil390Min = 264,
        F02Tacho = 265,
        F03Card = 266,
        F25Company = 267,
        FahrerkarteNichtEingesteckt = 268,
        FailedToHaveDailyOrWeeklyRestPeriodInTime = 269,
        FailedToTakeRequiredReducedWeeklyStopsInTwoWeekPeriod = 270,
        FailedToTakeRequiredRestDuringTransportOperationInTwoWeeks = 271,
        FailedToTakeToRequiredTimeOff = 272,
        FourOrMoreDailyRestarts = 273,
        HolidayDrivePeriodExceededEU = 274,
        HolidayDrivePeriodExceededNational = 275,
        I234_07_Art5 = 276,
        I234_07_Art5_3102014 = 277,
        I234_07_Art5_852013 = 278,
        I561_06_Annex1B_App1B32c = 279,
        I561_06_Art19_p2c = 280,
        I561_06_Art6_p1 = 281,
        I561_06_Art6_p1a_852013 = 282,
        I561_06_Art6_p1b1 = 283,
        I561_06_Art6_p1b2 = 284,
        I561_06_Art6_p5a = 285,
        I561_06_Art6_p5b = 286,
        I561_06_Art6_p5c = 287,
        I561_06_Art7 = 288,
        I561_06_Art7a = 289,
        I561_06_Art7b = 290,
        I561_06_Art8_p2 = 291,
        I561_06_Art8_p6_3102014 = 292,
        I561_06_Art8_p6_852013 = 293,
        I561_06_Art8a_6_6b = 294,
        I561_06_Art8a_p6_p6b = 295,
        I561_ProprieAttivita112 = 296,
        I561_ProprieAttivita12 = 297,
        ImminentEndOfCardValidity = 298,
        InfringementFunctionNotOk = 299,
        InsufficientPausesAfter3_5Hours = 300,
        Is193SupportManualEntryButActuatorOutOfCalendarDays = 301,
        Is193SupportManualEntryButVehicleOutOfCalendarDays = 302,
        JourneyDailyRestLess9 = 303,
        JourneyNoDailyRest = 304,
        Kartid6dagarMer1h = 305,
        Kartid6dagarMindre1h = 306,
        KartidMinArbOchVecoMin48Timmar = 307,
        KartidMinArbOchVecoMin48TimmarMer1 = 308,
        KeineOderNichtGenuegend_taegige_Ruhezeit = 309,
        KeineOderNichtGenuegendeWochenruhezeit = 310,
        KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos = 311,
        KeineOderNichtGenuegendRuhezeit_ZweiWochen = 312,
        KeineOderZuwenigePause_Geteilt = 313,
        KeinLandessymbol = 314,
        LastDailyRestTooShort = 315,
        LongRestTime = 316,
        MachineUnitDisposable15Minutes = 317,
        MAINZI_ART_11 = 318,
        MAINZI_ART_12 = 319,
        MAINZI_ART_13 = 320,
        MAINZI_ART_14 = 321,
        MAINZI_ART_15 = 322,
        MAINZI_ART_6 = 323,
        MAINZI_ART_7 = 324,
        MAINZI_ART_7_PERM = 325,
        MAINZI_ART_8 = 326,
        MAINZI_ART_9 = 327,
        ManipulationIndication = 328,
        MANUAL_ENTRY_INCORRECT = 329,
        ManualEntryAmbQuest = 330,
        ManualEntryLong = 331,
        ManualEntryNotRespected = 332,
        ManualEntryNotRespectedAssistant = 333,
        ManualEntryNotRespectedDriver = 334,
        ManualSpeedingTimesInCompanyRegulation = 335,
        ManualSwitching = 336,
        MaxProlDaily = 337,
        MaxProlWeeklyPer2Weeks = 338,
        MaxProlWeeklyPer3Weeks = 339,
        MaxWorkingTime56_3In24Hours = 340,
        MissingTimestamp = 341,
        MODELEX_DRIVE_PAUSE_45 = 342,
        MODELEX_DRIVE_PAUSE_55 = 343,
        NearToOverPeriodeDriveTime = 344,
        NoDriverCard = 345,
        NoManualStatusSwitchSpeeding_I = 346,
        NonEntryOfIntermediateBreakRest = 347,
        NoReducedWeeklyRestsIn2Weeks = 348,
        NoSuspiciousTachographMalfunction = 349,
        NOT_TESTED1 = 350,
        NoTachographMalfunctionRegistered = 351,
        NotEnoughDailyRest = 352,
        NoTwoReducedWeeklyRests = 353,
        NoTwoWeeklyDailyRests = 354,
        NoWorkCard = 355,
        NumberOfReducedDailyRestsLimitExceeded = 356,
        NumberOfReducedWeeklyRestsExceeded = 357,
        NumberOfSpreadOverDailyWorkingPeriodsLimitExceeded = 358,
        OneWeeklyRestFor2Weeks = 359,
        OnTimeDailyRestTooShort = 360,
        Overstig10hMellanhalterns33 = 361,
        Overstig6015hMellanhalterna = 362,
        Overstig7Mellanhalterns33 = 363,
        Overstig9hMellanhalterns33 = 364,
        OvertimeDriveOnOneWeekOver8hr = 365,
        Pass4h30Paus5000 = 366,
        Paus5oChssSammaH = 367,
        Paus5oChssSammaVV = 368,
        PausMindreAn45MinBilersOv3 = 369,
        PreviousWorkingDayMissing = 370,
        PreviousWorkingDayMissing_I = 371,
        PreviousWorkingDayMissing_II = 372,
        ProlongedBreak = 373,
        PublicPassOverloaded = 374,
        r1 = 375,
        r13 = 376,
        r14 = 377,
        r16 = 378,
        r2 = 379,
        r22 = 380,
        r23 = 381,
        r25 = 382,
        r26 = 383,
        r3 = 384,
        r30 = 385,
        r34 = 386,
        r4 = 387,
        r5 = 388,
        r6 = 389,
        R66Closings = 390,
        R66Data = 391,
        R68DailyRestInAdvance = 392,
        R70BiweeklyRestAbroad = 393,
        R70ReducedBiweeklyRestInLast2 = 394,
        R70SmallWeeklyRestInLast1 = 395,
        R70SmallWeeklyRestInLast2 = 396,
        R70Split = 397,
        R70WeeklyRest = 398,
        R70Without = 399,
        R83_4 = 400,
        R83CMV = 401,
        R83Minibus = 402,
        R83Week = 403,
        R84Break = 404,
        R84Cabinet = 405,
        R84WarningModified = 406,
        R84WarningNoActivities = 407,
        RECORDING_GAP_1 = 408,
        RECORDING_GAP_2 = 409,
        ReducedWeeklyRestOutsideBase = 410,
        RespectMaxProl = 411,
        REST_DAY_MISSING = 412,
        RestLossEquipment = 413,
        RestTimeSplitMissingLastDay = 414,
        RestTimeSplitMissingPrevDay = 415,
        ReturnHome = 416,
        s12 = 417,
        s13 = 418,
        s25 = 419,
        s26 = 420,
        s32 = 421,
        s33 = 422,
        s37 = 423,
        s38 = 424,
        s39 = 425,
        s40 = 426,
        s45 = 427,
        s61 = 428,
        Schaublatt_Beschaedigt = 429,
        Schaublatt_Entnommen = 430,
        Schaublatt_FalscheFahrerkarte = 431,
        Schaublatt_FalscheZeit = 432,
        Schaublatt_KeineLeerblaetter = 433,
        Schaublatt_KeinFahrzeugwechsel = 434,
        Schaublatt_Mehrfahrer = 435,
        Schaublatt_Plombe = 436,
        SecondDriverDailyRest = 437,
        SevenOrEightDailyDrives = 438,
        SignReader_195 = 439,
        SignReader_196 = 440,
        SignReader_197 = 441,
        Speed100PlusMargin = 442,
        Speed90To95PlusMargin = 443,
        Speed90To95PlusMarginModul = 444,
        Speed95Plus = 445,
        Speed95Plus_7_5 = 446,
        Speed95To100PlusMargin = 447,
        Speed95To100PlusMarginModul = 448,
        SUCCESSIVE_WORKDAY_EXCESSIVE = 449,
        SumOfDailyRestartTimesExceedBreak = 450,
        SuspectedWeeklyRestBeforeReducedWeeklyRest = 451,
        SwissTachographMalfunction_ArticleText = 452,
        TACHOGRAPH_USE = 453,
        TachographImproperUse_I = 454,
        TachographImproperUse_II = 455,
        TachographImproperUse_V = 456,
        TachographImproperUse_VI = 457,
        TachographMalfunctionMoreThan20Days = 458,
        TachographMalfunctionMoreThan30Days = 459,
        TachographMalfunctionTyre = 460,
        ThreeUninterruptedRestarts = 461,
        TotalDailyRestDuringWeek = 462,
        Unavailable_time_without_insertion_01_07_07_11 = 463,
        Unavailable_time_without_insertion_02_09_11 = 464,
        Userdefinded = 1000,
        Vila1ggr4 = 465,
        Vila24Med9hVä = 466,
        Vila2Ggr3 = 467,
        Vila3grPass = 468,
        Vila4grPass = 469,
        Vila9dagMed24h1iVecka = 470,
        VilaKortVecka = 471,
        VilaUtanKuserUnder36h = 472,
        WEEKLY_REST_AFTER_SIX_PERIODS = 473,
        WEEKLY_REST_IN_VEHICLE = 474,
        WEEKLY_REST_MISSING = 475,
        WeeklyDrivingTimeExceeded_I = 476,
        WeeklyDrivingTimeExceeded_II = 477,
        WeeklyPeriodDivided = 478,
        WeeklyRestdayHasNotStarted = 479,
        WeeklyRestThreshold = 480,
        WeeklyRestThresholdToTwoWeeklyRests = 481,
        WeeklyRestUnknown = 482,
        WeeklyWorkingTime6_1_Weekly = 483,
        Wochenruhezeit_Verschoben = 484,
        WorkingTimeLimitExceeded = 485,
        WorkOutsideInternationalBand = 486,
        WorkOutsideNationalBand = 487,
        WorkTimeExceeded = 488,
        x15_9_2___11 = 489,
        x21_1_3___7 = 490,
        x22_1_3___7 = 491,
        x23_1_3___10___11 = 492,
        x23_2a___2c = 493,
        x23_3___11 = 494,
        x23_4___8___9 = 495,
        x23_5__2b = 496,
        x23_6___10___11__2d = 497,
        x23_9___11 = 498,
        x24_4___8___9 = 499,
        x25_3_Es_fehlen_wichtige_Unterlagen = 500,
        x25_4_Tageskontrollblatt_fehlt = 501,
        x25_5_Fahrerkarte_oder_Fahrzeugeinheit_fehlt = 502,
        x25_6_Ausdrucke_und_eingegebene_Daten_fehlen = 503,
        x26_1_3___7 = 504,
        x27_2_3___93_2__11 = 505,
        x27_8__1_und_2 = 506,
        x28_1__2_Fahrerkarte_oder_Fahrzeugeinheit_nicht_vorhanden = 507,
        x28_Schubleistung = 508,
        x29_Unterlagen__besondere_Dokumente = 509,
        x32_1_1a_und_1b = 510,
        x32_1_1c = 511,
        x33_1_Doppelwochensaldo = 512,
        x33_2_Doppelwochensaldo = 513,
        x33_6_Wochensaldo = 514,
        x33_Fahrerkarte_oder_Fahrzeugeinheit = 515,
        x38_1_3___7 = 516,
        x38_Verstoße = 517,
        x41_Sonstige_Pflichten_des_Fahrers = 518,
        x42_Sonstige_Pflichten_des_Unternehmens = 519,
        x43_Pflichten_des_Verkehrsunternehmens = 520,
        x481_1_3___7 = 521,
        x481_2_3___7 = 522,
        x561_c = 523,
        x561_c_2 = 524,
        ZuvieleLenkzeit_ZweiWochen2 = 525,
        /// <summary> Stopping distance (019's infringement summary shows "Yes" for it instead of a count).</summary>
        Anhalteweg = 526
    }

    /// <summary>
    /// Marked EnumMember so WCF serializes each category by name; new members need the attribute
    /// too.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum LawCategory
    {
        [EnumMember]  DriveTimes = 0,
        [EnumMember]  Pauses = 1,
        [EnumMember]  DayRestTimes = 2,
        [EnumMember]  WeeklyRestTime = 3,
        [EnumMember]  WorkTime = 4,
        [EnumMember]  Other = 5,
        [EnumMember]  ExtendedRules = 6,
        [EnumMember]  CountryEntries = 7,
        [EnumMember]  TachographManualEntries = 8,
        [EnumMember]  VehicleCheckBeforeDeparture = 9,
    }

    /// <summary>
    /// Every member carries EnumMember; a value without it fails WCF serialization.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum InfringementType
    {
        [EnumMember]
        None = 0,   // Reserved type
        [EnumMember]
        DailyInfringement = 1,
        [EnumMember]
        WeeklyInfringement = 2,
        [EnumMember]
        WorkLaw = 3,
        [EnumMember]
        SpeedInfringement = 4,
        [EnumMember]
        AnalogDisk = 5,
        [EnumMember]
        Technical = 6,
        [EnumMember]
        TachoEvent = 7,
        [EnumMember]
        Additional = 8,
        [EnumMember]
        Warning = 9,
        [EnumMember]
        Information = 10,
        [EnumMember]
        Explanation = 11,
        [EnumMember]
        Debug = 12,
        [EnumMember]
        Dummy = 13,
        [EnumMember]
        DriverNote = 14,

        // Names the tree uses that have no counterpart above: members of their own.
        [EnumMember] AOT_DailyWork = 15,
        [EnumMember] Break = 16,
        [EnumMember] CalendarInfringements = 17,
        [EnumMember] CombinedRestTimeMinus = 18,
        [EnumMember] DailyRest = 19,
        [EnumMember] DriverCard = 20,
        [EnumMember] Driving = 21,
        [EnumMember] exceeded = 22,
        [EnumMember] ExtendedDriveRules = 23,
        [EnumMember] General = 24,
        [EnumMember] Gnss = 25,
        [EnumMember] Is193ManualEntries = 26,
        [EnumMember] IS_NoActivity = 27,
        [EnumMember] IS_SegmentRest = 28,
        [EnumMember] IT_SegmentOfBreakPeriod = 29,
        [EnumMember] less = 30,
        [EnumMember] ManipulationIndications = 31,
        [EnumMember] Moderate = 32,
        [EnumMember] MSIWarning = 33,
        [EnumMember] other = 34,
        [EnumMember] Seriouse = 35,
        [EnumMember] Shiftbook = 36,
        [EnumMember] TachographCard = 37,
        [EnumMember] VerySeriouse = 38
    }
    /// <summary>
    /// Lower-case member names are the serialized names and must not be renamed.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum InfringementKind  // CalcKind in TWE_InfringementsRulesCheck2
    {
        [EnumMember]light = 0,      //'light'
        [EnumMember]serious = 1,    //'serious'
        [EnumMember]verySerious = 2,//'very serious'
        [EnumMember]contravention4 = 3, //'contravention of 4th degree'
        [EnumMember]contravention5 = 4,       //'contravention of 5th degree'
        [EnumMember]noKind = 5,      //'No kind'
        [EnumMember]noDefinition = 6,//'No definition'
        [EnumMember]failure = 7,    //'Card technical failure or not calculated on rules'
        [EnumMember]specialcalc = 8,//'Special calculation results, not specific for a category'
        [EnumMember]empty = 9,      //'Empty'
        [EnumMember]warning = 10, //'warning'

        // Names the tree uses that have no counterpart above: members of their own.
        [EnumMember] AboveSerious = 11,
        [EnumMember] Coordinated = 12,
        [EnumMember] Criminal = 13,
        [EnumMember] DrivingPermitted = 14,
        [EnumMember] EG_Förordningen = 15,
        [EnumMember] Infractions = 16,
        [EnumMember] KindChange = 17,
        [EnumMember] Mandatory = 18,
        [EnumMember] Manual = 19,
        [EnumMember] Return = 20,
        [EnumMember] StandardInfringement = 21,
        [EnumMember] Straffavgift = 22,
        [EnumMember] Tacho = 23,
        [EnumMember] ToLow = 24,
        [EnumMember] Vil = 25
    }

    /// <summary>
    /// Explicit values are persisted per driver or group; never renumber or reuse.
    /// </summary>
    public enum Laws
    {
        None = 0, // N/A [don't know law]
        EU_3820_85 = 1, // EU 3820/85 - Applies until 2007-04-10
        EU_561_2006 = 2, // EU 561/2006 - Applies from april 2007
        CH_ARV1_95 = 3, // CH ARV1 - Applies until AETR 2010 law
        CH_ARV1_2011 = 4, // CH ARV1 - Applies from AETR 2010 law
        CH_ARV2_98 = 5, // CH ARV2 - Applies until AETR 2010 law
        AETR = 6, // AETR - Applies until AETR 2010 law
        ArbZG_DE = 7, // ArbZG DE - Applies until AETR 2010 law
        AETR_2010 = 8, // AETR 2010, applies after new law came into force 2315-08-2012
        FPVOiVEU561_DE = 9, // FPVOiVEU561 DE. German "wrongful use" law
        FPVOiVEU561_DE_LB3p = 10, // FPVOiVEU561 DE. German "wrongful use" extended transport with double operators
        FPVOiVEU561_DE_LB3m = 11, // FPVOiVEU561 DE. German "wrongful use" extended transport with double operators
        EU_561_2006_NO_ArbZG = 12,  // EU561 and rules for Germans in Norway when extended transport doesn't apply
        EU_561_2006_workLaw_S1 = 13,
        EU_561_2006_workLaw_S2 = 14,
        EU_561_2006_workLaw_S3 = 15,
        LI_ARV_2011 = 16,
        LI_AETR = 17,
        /// <summary>
        /// This law is computed as CH_ARV1_95 or CH_ARV1_2011 when work time is set to 100% in
        /// syslaws.json.
        /// </summary>
        CH_ARV2_98_100pTaxi = 18, // CH ARV2 - Works exactly like CH_ARV1_95 or CH_ARV1_2011 if work time is set to 100% in syslaws.json

        // Names the tree uses that have no counterpart above: members of their own.
        A = 19,
        AETRAusnahme = 20,
        AETRSwitzerland = 21,
        all = 22,
        Amialei = 23,
        Amialei_OSLO = 24,
        ArafpVerification = 25,
        Ard = 26,
        ARV1_2005 = 27,
        ARV1_Digital = 28,
        ARV1InSwitzerland = 29,
        ARV2_2017 = 30,
        ARV2InSwitzerland = 31,
        ARVInAustria = 32,
        ARVInFrance = 33,
        ARVInGermany = 34,
        ARVInItaly = 35,
        ARVInNorway = 36,
        ARVInPoland = 37,
        ARVInPortugal = 38,
        ARVInRomania = 39,
        ARVInSlovenia = 40,
        ARVInSpain = 41,
        ARVInTheNetherlands = 42,
        ASTRA = 43,
        ASTRA_Backup = 44,
        AT2013 = 45,
        AT2013K = 46,
        AT2014 = 47,
        AT2014K = 48,
        AT2015 = 49,
        AT2015K = 50,
        at_bmvit = 51,
        Austria = 52,
        CASS2106 = 53,
        CH = 54,
        CH2015 = 55,
        CH_AETR = 56,
        ChangeAetrAr = 57,
        ChangeApoArAetr = 58,
        ChangeEuDe = 59,
        ContinuousDriveEuropeLuxembourg = 60,
        ContinuousDriveSwitzerlandEuropeLuxembourg = 61,
        ContinuousDriveSwitzerlandGermany = 62,
        Czech1_1_2007 = 63,
        Czech1_7_2008 = 64,
        Czech1_9_2008 = 65,
        DA_561_2006 = 66,
        DaE = 67,
        de = 68,
        DE2008 = 69,
        DE2013 = 70,
        DE2013K = 71,
        DE2014 = 72,
        DE_FPersV_EG_561_2006_EXTENDED_WORK = 73,
        Dorravel = 74,
        DriverCard = 75,
        dtkv = 76,
        dtkv_eu = 77,
        dtkv_rl = 78,
        DTRG_KVO = 79,
        dvr = 80,
        dvr_eu = 81,
        dvr_rl = 82,
        EC1073_2009 = 83,
        EC561Switzerland = 84,
        EC_Label_203_2006_Germany = 85,
        ECAETR = 86,
        ECC = 87,
        EcEu = 88,
        Eec = 89,
        eec2006 = 90,
        eec2135 = 91,
        EGLawRoadTransport = 92,
        ES = 93,
        ESP = 94,
        ESP_2015 = 95,
        EU = 96,
        Eu = 97,
        EU2008 = 98,
        Eu2009 = 99,
        EU2013 = 100,
        EU2013K = 101,
        EU2014 = 102,
        EU2014K = 103,
        EU561_Austria = 104,
        EU561_Belgium = 105,
        EU561_France = 106,
        EU561_Italy = 107,
        EU561_Luxembourg = 108,
        EU561_Netherlands = 109,
        EU_2014_561_Irregular = 110,
        EU_2014_561_Regular = 111,
        EU_2020_1054 = 112,
        EU_AETR = 113,
        EU_GB = 114,
        EU_Mobility = 115,
        EU_VO561_EXTENDED_WORK = 116,
        EU_VO561_NO_BREAK_EXTENDED_WORK = 117,
        EUdezentral = 118,
        EuEx = 119,
        EuPayrollVerif = 120,
        EuWorkRule = 121,
        F = 122,
        France_BIT_2016 = 123,
        France_CE_3821_85 = 124,
        France_CE_561_2006 = 125,
        France_EU_165_2014 = 126,
        FrancePayrollVerification = 127,
        FZV_AT = 128,
        GB_CE_Violations_1 = 129,
        German = 130,
        Germany = 131,
        Germany07_16 = 132,
        Germany09_10 = 133,
        Germany10_06 = 134,
        GoodsEU = 135,
        I2_ARV1_Lockerung = 136,
        ITALY106 = 137,
        jmlo = 138,
        LAW_LIGHT_EU = 139,
        LawAustria = 140,
        LawCanada = 141,
        LawCanadaNorth = 142,
        LawCanadaSouth = 143,
        LawEU = 144,
        LawFrance = 145,
        LawGermany = 146,
        LawSwitzerland = 147,
        LawSwitzerland2021 = 148,
        LawUK = 149,
        MR_EG_561_06_EC = 150,
        NationalCH2015 = 151,
        NationalCountry = 152,
        NetherlandsSpecialized = 153,
        NetherlandsSpecializedMain = 154,
        NL = 155,
        NL0 = 156,
        OEAMT = 157,
        OTHER = 158,
        OTHER_EC = 159,
        OvernightsFree = 160,
        RegulamentoCE561_2006_Semanal = 161,
        RoadSafetyLawWorkTimes = 162,
        Schweiz_Kontrolle_ARV1_Neu = 163,
        Spain_Doubles = 164,
        Springer_CHARV2 = 165,
        Switzerland = 166,
        SwitzerlandAetr = 167,
        SwitzerlandARV2 = 168,
        SwitzerlandARV2Bus = 169,
        SwitzerlandDGGev = 170,
        SwitzerlandZPV_Max_90 = 171,
        towt = 172,
        TransportSeoi = 173,
        UE_DA_2006_AO = 174,
        UE_DA_2006_ES_ES = 175,
        UE_DA_2006_FR = 176,
        UE_DA_2006_IT = 177,
        UE_DA_2006_NL = 178,
        UE_DA_2006_PT_PT = 179,
        UE_LUSEK = 180,
        UEP_Wien = 181,
        UK = 182,
        UK_Domestic = 183,
        UK_Domestic_3in1 = 184,
        US_INTER = 185,
        US_INTRA = 186,
        US_Nat = 187,
        USAmeneded = 188,
        VirtualTacho = 189,
        WorkingTimeAct = 190
    }

}
