using Newtonsoft.Json;

namespace GaltaFen.DataContract.Calendar
{
    /// <summary>
    /// Unknown is -1 so that 0 can mean Missing; Archived is implicitly 5, one after CompanyLock.
    /// </summary>
    public enum ArchiveCodes
    {
        Unknown = -1,
        Missing = 0,	// No day record available
        Error = 1,	    // Record available in database, but contains major errors and cannot be reported as driver/vehicle worked day
        Gap = 2,
        Partial = 3,    // At least one gap or error exist in the day, no end records or some missing edc records. 
        //                 Mostly used in tacho web and for GPS summary
        //                 In downlink summary driver report, in tacho web when calculating tacho data drive time and other times to see how long the day is
        CompanyLock = 4,
        Archived        // All UK, EU or AETR law essential records are available. Driver written data is not included in tacho
        //                 view (don't exists in normal Driver reports), but in downlink summary and also in tacho web when calculating tacho 
        //                 data drive time and other times to see how long the day is
    }

    /// <summary>
    /// Values are grouped in numeric bands (2x same-owner unlocks, 3x overrides, 4x-50 unlocks, 6x
    /// unknown, 81 locked, 100+ data borders, 200+ GPS gaps); comparisons against Locked and
    /// MaxData rely on this ordering, and all values must fit in a byte.
    /// </summary>
    public enum LockLevelTypes : byte
    {
        NoLock = 0,         // No lock
        SameCardUnlock = 21,    // (This range is not used until Tacho Online 2.2)
        SameOwnerUnlock = 22,
        SameCompanyUnlock = 23,

        WorkshopLockOverride = 31,
        ControLockOverride = 32,

        Unlock = 41,
        MaxUnlock = 50,     // MaxUnlock is not used as LockLevel in DayRepository.cs but is included for testing after LockLevel is read.
        //                     Different calculations are used for MaxUnlock than Unlock, therefore the same value must no be used on both.

        Unknown = 61,
        AssumedLocked = 62, // Unknown but assumed lock on and calculations are made as Lock mode, see test in tplus_uspu_DayRepositoryGetProjectedTachoDataEmb26()

        Locked = 81,	    // Unit is in LOCK mode. 
        //                  Note: The constants LockLevelTypeBiggerThanLockedShouldBeLocked and LockLevelTypeLessThanLockedShouldBeUnLocked in TPlus.dll
        //                  must be changed if the values of Unknown, AssumedLocked, Locked or MaxData changes. Used to decide if unknown LockLevel
        //                  should be handled as lock or unlocked.

        MaxData = 100,	    // Borders for corrected data. Used in DayRepository.ts method CalcTimaDayTotalsForOneDay() after LockLevel is read
        PlateStart = 111,   // Still to come
        PlateEnd = 112,     // Still to come
        NoPower = 120,      // No power through blue poweroutlet

        MinGap = 200,	    // GPS gap minimum

        SignError = 205,    // Gap w/signError ?
        GapNoOdoBefore = 211,	// No Odometer GPS gap before lock
        GapNoOdoAfter = 212,	// No Odometer GPS gap after lock
        GapNoOdoInside = 213,	// No Odometer GPS gap inside lock

        GapBefore = 221,    // GPS gap before lock
        GapAfter = 222,	    // GPS gap after lock
        GapInside = 223,    // GPS gap inside lock

        NotSet = 255
    }

    /// <summary>
    /// Order of values is the severity order used for sorting, from NONE (0) to MSI (4); Unknown
    /// (-1) sorts first.
    /// </summary>
    public enum InfringementSeverity // Used for sorting the different levels in the UI, else we could use string LevelCode directly
    {
        Unknown = -1,
        NONE = 0,
        MI = 1,
        SI = 2,
        VSI = 3,
        MSI = 4,

        // Names the tree uses that have no counterpart above: members of their own.
        High = 5,
        Middle = 6,
        Orange = 7,
        Red = 8,
        RedBig = 9,
        RedBigInfringementCar = 10,
        RedSerious = 11,
        RedSeriousInfringementCar = 12,
        Yellow = 13
    }

    /// <summary>
    /// Value 0 is undefined; the levels rise with urgency from info (1) to alert (3).
    /// </summary>
    public enum TimaMessageLevels { Unknown = -1, HasUnaknowledgedInfo = 1,
        HasUnaknowledgedWarning = 2, HasUnaknowledgedAlert = 3 }

    /// <summary>
    /// Unknown is -1, so None is 0, Verified 1 and HasChangesSinceLastVerify 2.
    /// </summary>
    public enum VerificationState { Unknown = -1, None, Verified, HasChangesSinceLastVerify}


    /// <summary>
    /// Values apart from None start at 13 and are explicit; keep them fixed for stored data.
    /// </summary>
    public enum AttestTypes
    {
        None = 0,
        SicknessAbsence = 13,
        RecoveryAbsence = 14,
        OutOfScopeVehicle = 15,
        OtherActivityThanDrive = 16,
        VacationOrRest = 17,
        Standby = 18,

        // A name the tree uses that has no counterpart above: a member of its own (044's AttestationOfActivitiesWrapper:
        // a day with no absence to attest).
        NoAttestation = 19
    }

    /// <summary>
    /// Value 4 is not assigned; Correction is 5 and Wage 6.
    /// </summary>
    public enum SupplementsCategory
    {
        SupplementUndefined = -1,
        SupplementInternal = 0,
        SupplementWork = 1,
        SupplementAbcence = 2,
        SupplementExpence = 3,
        SupplementCorrection = 5,
        SupplementWage = 6,

        // Names the tree uses that have no counterpart above: members of their own.
        BreakTime = 7,
        ClockChange = 8,
        Comment = 9,
        Custom = 10,
        DecTimesChargeable = 11,
        DecTimesChargeback = 12,
        DecTypesAbsence = 13,
        ForOvertime = 14,
        ForTimemodel = 15,
        Inconveniences = 16,
        IntTimesBreak = 17,
        IntTimesWork = 18,
        IntTypesEvents = 19,
        Note = 20,
        Property = 21,
        Suplylon = 22,
        Waiting = 23,
        WorkAbsenceComment = 24
    }

    public enum DateOrdering
    {
        OrderByMonthDecrementDayIncrement = 0,
        DateIncrement = 1,
        DateDecrement = 2,
        NameIncrement = 3
    }

    /// <summary>
    /// Unknown (0) is the default, so an unset icon state is neither Visible nor Hidden.
    /// </summary>
    public enum IconState
    {
        Unknown = 0,
        Visible = 1,
        Hidden = 2
    }

    /// <summary>
    /// GapOutside groups LockLevelTypes.GapBefore and GapAfter; GapNoOdo groups the GapNoOdo lock
    /// levels.
    /// </summary>
    public enum GapType
    {
        None = 0,
        GapNoOdo = 1,
        GapOutside = 2,  // GapBefore or GapAfter
        GapInside = 3,  // Inside archived day
        NoPower = 4,

        // A name the tooltips (044's TooltipRules) use that has no counterpart above: a member of its own.
        SimulatedDayOff = 5  // no VU activities although the odometer went up
    }

}
