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
        I68_Tachograph_disk_incorrect = 68 // +68 //Tachodisk incorrect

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
        [EnumMember]  VehicleCheckBeforeDeparture = 9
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
        DriverNote = 14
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
        [EnumMember]warning = 10   //'warning'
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
        CH_ARV2_98_100pTaxi = 18     // CH ARV2 - Works exactly like CH_ARV1_95 or CH_ARV1_2011 if work time is set to 100% in syslaws.json
    }

}
