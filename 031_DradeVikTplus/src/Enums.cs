using System;

namespace DradeVik.Tplus
{
    public enum EquipmentType : byte
    {
        /// <summary>
        /// NationCA and Empty share the value 0, so formatting 0 may show either name and a switch
        /// cannot have a case for each.
        /// </summary>
        NationCA = 0,
        Empty = 0,
        DriverCard = 1,
        WorkshopCard = 2,
        ControlCard = 3,
        CompanyCard = 4,
        ManufacturingCard = 5,
        VehicleUnit = 6,
        MotionSensor = 7,
        // The parser names the card types also as below (typeOfTachographCardId).
        DRIVER = DriverCard,
        DRIVER_CARD = DriverCard,
        WORKSHOP = WorkshopCard,
        WORKSHOP_CARD = WorkshopCard,
        CONTROL = ControlCard,
        CONTROL_CARD = ControlCard,
        COMPANY = CompanyCard,
        COMPANY_CARD = CompanyCard,
        // Annex 1C values of a Gen2 certificate holder authorisation (as 042's copy of this enum names them).
        GNSSFacility = 8,
        RemoveCommunicationModule = 9,
        ITSInterfaceModule = 10,
        Plaque = 11,
        M1N1Adapter = 12,
        EuropeanRootCaERCA = 13,
        MemberStateCaMSCA = 14,
        ExternalGNSSConnection = 15,
        Unused = 16,
        DriverCardSign = 17,
        WorkshopCardSign = 18,
        VehicleUnitSign = 19,
        // The Gen2 security part (022) names them as below.
        ERCA = EuropeanRootCaERCA,
        MSCA = MemberStateCaMSCA,
        DRIVER_CARD_SIGNATURE = DriverCardSign,
        WORKSHOP_CARD_SIGNATURE = WorkshopCardSign,
        VEHICLE_UNIT = VehicleUnit,
        VEHICLE_UNIT_SIGNATURE = VehicleUnitSign,
        EUROPEAN_GNSS_FACILITY = GNSSFacility
    }

    /// <summary>
    /// Values are implicit: DriverSlot is 0 and CoDriverSlot is 1. Inserting a member above them
    /// changes what stored bytes mean.
    /// </summary>
    public enum CardSlotNumber : byte
    {
        DriverSlot,
        CoDriverSlot
    }

    /// <summary>
    /// Only the top four bits are used, one per kind of control, so one byte can carry several.
    /// 0x90 means card downloading together with display. Test each bit with &amp;, not ==.
    /// </summary>
    [Flags]
    public enum ControlType : byte
    {
        Card_downloading = 0x80,
        VU_downloading = 0x40,
        Printig = 0x20,
        Display = 0x10,
        // Names StringUtils.ControlTypeText uses (the c, v, p, d bits; E is bit 3, roadside calibration checking).
        CroundControl = Card_downloading,
        VUGroundControl = VU_downloading,
        PrintingControl = Printig,
        DisplayControl = Display,
        EgroundControl = 0x08
    }

#if NATIONNUMERIC_OF_031 // out of the build: 045's GaltaFen.DataContract.TachoGroups.NationNumeric is the one home (same codes, more names)
    /// <summary>
    /// Codes 1 to 51 run without gaps, 52 to 252 have no name, and 253 to 255 stand for groups of
    /// nations. Casting an unknown byte still succeeds but gives an unnamed value.
    /// </summary>
    public enum NationNumeric : byte
    {
        UNK = 0,
        A = 1,
        AL = 2,
        AND = 3,
        ARM = 4,
        AZ = 5,
        B = 6,
        BG = 7,
        BIH = 8,
        BY = 9,
        CH = 10,
        CY = 11,
        CZ = 12,
        D = 13,
        DK = 14,
        E = 15,
        EST = 16,
        F = 17,
        FIN = 18,
        FL = 19,
        FR = 20,
        UK = 21,
        GE = 22,
        GR = 23,
        H = 24,
        HR = 25,
        I = 26,
        IRL = 27,
        IS = 28,
        KZ = 29,
        L = 30,
        LT = 31,
        LV = 32,
        M = 33,
        MC = 34,
        MD = 35,
        MK = 36,
        N = 37,
        NL = 38,
        P = 39,
        PL = 40,
        RO = 41,
        RSM = 42,
        RUS = 43,
        S = 44,
        SK = 45,
        SLO = 46,
        TM = 47,
        TR = 48,
        UA = 49,
        V = 50,
        YU = 51,
        EC = 253,
        EUR = 254,
        WLD = 255
    }
#endif

    /// <summary>
    /// Holds the same numbers as NationNumeric, so a value can be cast from one enum to the other.
    /// Keep both in step when adding codes. 0 has two names here.
    /// </summary>
    public enum NationNumericLong : byte
    {
        Unbekannt = 0x00,
        Keine_Informationen_verfügbar = 0x00,
        Oesterreich = 0x01,
        Albanien = 0x02,
        Andorra = 0x03,
        Armenien = 0x04,
        Aserbaidschan = 0x05,
        Belgien = 0x06,
        Bulgarien = 0x07,
        Bosnien_und_Herzegowina = 0x08,
        Weissrussland = 0x09,
        Schweiz = 0x0a,
        Zypern = 0x0b,
        Tschechische_Republik = 0x0c,
        Deutschland = 0x0d,
        Daenemark = 0x0e,
        Spanien = 0x0f,
        Estland = 0x10,
        Frankreich = 0x11,
        Finnland = 0x12,
        Liechtenstein = 0x13,
        Faeroeer = 0x14,
        Vereinigtes_Koenigreich = 0x15,
        Georgien = 0x16,
        Griechenland = 0x17,
        Ungarn = 0x18,
        Kroatien = 0x19,
        Italien = 0x1a,
        Irland = 0x1b,
        Island = 0x1c,
        Kasachstan = 0x1d,
        Luxemburg = 0x1e,
        Litauen = 0x1f,
        Lettland = 0x20,
        Malta = 0x21,
        Monaco = 0x22,
        Republik_Moldau = 0x23,
        Mazedonien = 0x24,
        Norwegen = 0x25,
        Niederlande = 0x26,
        Portugal = 0x27,
        Polen = 0x28,
        Rumaenien = 0x29,
        San_Marino = 0x2a,
        Russische_Foederation = 0x2b,
        Schweden = 0x2c,
        Slowakei = 0x2d,
        Slowenien = 0x2e,
        Turkmenistan = 0x2f,
        Tuerkei = 0x30,
        Ukraine = 0x31,
        Vatikanstadt = 0x32,
        Jugoslawien = 0x33,
        Europaeische_Gemeinschaft = 0xfd,
        Uebriges_Europa = 0xfe,
        Uebrige_Welt = 0xff
    }

    public enum RegionNumeric : byte
    {
        /// <summary>
        /// 0 means no region; the named regions are 1 to 17.
        /// </summary>
        None = 0,
        Andalucia = 1,
        Aragon = 2,
        Asturias = 3,
        Cantabria = 4,
        Cataluna = 5,
        Castilla_Leon = 6,
        Castilla_La_Mancha = 7,
        Valencia = 8,
        Extremadura = 9,
        Galicia = 10,
        Baleares = 11,
        Canarias = 12,
        La_Rioja = 13,
        Madrid = 14,
        Murcia = 15,
        Navarra = 16,
        Pais_Vasco = 17
    }

    /// <summary>
    /// Starts at 1, so 0, the default of the type, has no name.
    /// </summary>
    public enum CompanyActivityType: byte
    {
        DardDownloading = 1,
        VuDownloading = 2,
        VuLockIn = 3,
        VuLockOut = 4
    }

    public enum ManualInputFlag:byte
    {
        NoEntry = 0,
        ManualEntries = 1
    }

    /// <summary>
    /// The high four bits pick the group: 0x0_ general events, 0x1_ vehicle unit security breaches,
    /// 0x2_ motion sensor breaches, 0x3_ vehicle unit faults, 0x4_ card faults. For 0x23, 0x23
    /// &amp; 0xF0 gives 0x20, a sensor event. Nothing above 0x4F has a name.
    /// </summary>
    public enum EventFaultType : byte
    {
        General_events_no_details = 0x00,
        Insertion_of_a_non_valid_card = 0x01,
        Card_conflict = 0x02,
        Time_overlap = 0x03,
        Driving_without_an_appropriate_card = 0x04,
        Card_insertion_while_driving = 0x05,
        Last_card_session_not_correctly_closed = 0x06,
        Over_speeding = 0x07,
        Power_supply_interruption = 0x08,
        Motion_data_error = 0x09,
        Reserved_for_future_use_0A = 0x0a,
        Reserved_for_future_use_0B = 0x0b,
        Reserved_for_future_use_0C = 0x0c,
        Reserved_for_future_use_0D = 0x0d,
        Reserved_for_future_use_0E = 0x0e,
        Reserved_for_future_use_0F = 0x0f,

        // VU related security breach attempt(error) events
        // Description:
        // the EventFaultRecordPurpose is "7" (“Event or fault currently active”) beginTime=endTime=time 
        //  of start of current event, alphaBeta=00000, i.e. accumulatedDistance=0
        //  Should be set to 0
       Vehicle_unit_related_security_breach_attempt_events_No_further_details = 0x10,
       Motion_sensor_authentication_failure = 0x11,
       Tachograph_card_authentication_failure = 0x12,
       Unauthorised_change_of_motion_sensor = 0x13,
       Card_data_input_integrity_error = 0x14,
       Stored_user_data_integrity_error = 0x15,
       Internal_data_transfer_error = 0x16,
       Unauthorised_case_opening = 0x17,
       Hardware_sabotage = 0x18,
       Reserved_for_future_use_19 = 0x19,
       Reserved_for_future_use_1A = 0x1a,
       Reserved_for_future_use_1B = 0x1b,
       Reserved_for_future_use_1C = 0x1c,
       Reserved_for_future_use_1D = 0x1d,
       Reserved_for_future_use_1E = 0x1e,
       Reserved_for_future_use_1F = 0x1f,
       
       // Motion sensor related security breach attempt(error) events
       // Description:
        // the EventFaultRecordPurpose is "7" (“Event or fault currently active”) beginTime=endTime=time 
        //  of start of current event, alphaBeta=00000, i.e. accumulatedDistance=0
        //  Should be set to 0
       Sensor_related_security_breach_attempt_events_no_further_details = 0x20,
       Sensor_authentication_failure = 0x21,
       Sensor_stored_data_integrity_error = 0x22,
       Sensor_Internal_data_transfer_error = 0x23,
       Sensor_unauthorised_case_opening = 0x24,
       Sensor_hardware_sabotage = 0x25,
       Reserved_for_future_use_26 = 0x26,
       Reserved_for_future_use_27 = 0x27,
       Reserved_for_future_use_28 = 0x28,
       Reserved_for_future_use_29 = 0x29,
       Reserved_for_future_use_2A = 0x2a,
       Reserved_for_future_use_2B = 0x2b,
       Reserved_for_future_use_2C = 0x2c,
       Reserved_for_future_use_2D = 0x2d,
       Reserved_for_future_use_2E = 0x2e,
       Reserved_for_future_use_2F = 0x2f,

       /*
        * VU faults
        * Description:
        * VU faults that are stored while the fault condition is active 
        * (not only occurrences) and deletion of any or all of these faults from the recording equipment memory shall not be allowed:
        * EventFaultRecordPurpose: "7" (“Event or fault currently active”)
        * beginTime = endTime = time of start of fault           
        * AlphaBeta = 00000, i.e. accumulatedDistance = 0           
        */
       VU_faults_no_further_details = 0x30,
       VU_internal_fault = 0x31,
       VU_printer_fault = 0x32,
       VU_display_fault = 0x33,
       VU_downloading_fault = 0x34,
       VU_Sensor_fault = 0x35,
       Reserved_for_future_use_36 = 0x36,
        Reserved_for_future_use_37 = 0x37,
        Reserved_for_future_use_38 = 0x38,
        Reserved_for_future_use_39 = 0x39,
        Reserved_for_future_use_3A = 0x3a,
        Reserved_for_future_use_3B = 0x3b,
        Reserved_for_future_use_3C = 0x3c,
        Reserved_for_future_use_3D = 0x3d,
        Reserved_for_future_use_3E = 0x3e,
        Reserved_for_future_use_3F = 0x3f,

       /*
        *  Card (or Card interface) faults (for both, driver and/or code-riving card)
        *  Description:
        *  Stored while the fault condition is active        
        */
        Card_faults_no_further_details = 0x40,
        Reserved_for_future_use_41 = 0x41,
        Reserved_for_future_use_42 = 0x42,
        Reserved_for_future_use_43 = 0x43,
        Reserved_for_future_use_44 = 0x44,
        Reserved_for_future_use_45 = 0x45,
        Reserved_for_future_use_46 = 0x46,
        Reserved_for_future_use_47 = 0x47,
        Reserved_for_future_use_48 = 0x48,
        Reserved_for_future_use_49 = 0x49,
        Reserved_for_future_use_4A = 0x4a,
        Reserved_for_future_use_4B = 0x4b,
        Reserved_for_future_use_4C = 0x4c,
        Reserved_for_future_use_4D = 0x4d,
        Reserved_for_future_use_4E = 0x4e,
        Reserved_for_future_use_4F = 0x4f,

        // Names the tree uses that have no counterpart above: members of their own.
        CardEvents = 80,
        Insurance = 81
    }

    /// <summary>
    /// Values 0 to 7; 7 marks an event or fault that is still active.
    /// </summary>
    public enum EventFaultRecordPurpose : byte
    {
        One_of_the_10_most_recent_or_last_events_or_faults = 0,
        The_longest_event_for_one_of_the_last_10_days_of_occurrence = 1,
        One_of_the_5_longest_events_over_the_last_365_days = 2,
        The_last_event_for_one_of_the_last_10_days_of_occurrence = 3,
        The_most_serious_event_for_one_of_the_last_10_days_of_occurrence = 4,
        One_of_the_5_most_serious_events_over_the_last_365_days = 5,
        The_first_event_or_fault_having_occurred_after_the_last_calibration = 6,
        An_active_or_on_going_event_or_fault = 7,
    }

    /// <summary>
    /// Even values are begin times and odd values are end times, so value &amp; 1 tells them apart.
    /// For example, 3 is a manually entered end.
    /// </summary>
    public enum EntryTypeDailyWorkPeriod : byte
    {
        /// <summary>
        /// card insertion time or time of EntryTypeDailyWorkPeriod station 
        /// </summary>
        Begin_related_time_card_insertion_time_or_time_of_entry = 0,
        /// <summary>
        /// card withdrawal time or time of EntryTypeDailyWorkPeriod entry
        /// </summary>
        End_related_time_card_withdrawal_time_or_time_of_entry = 1,
        /// <summary>
        /// nanually entered start time
        /// </summary>
        Begin_related_time_manually_entered_start_time = 2,
        /// <summary>
        /// end of work period
        /// </summary>
        End_related_time_manually_entered_end_of_work_period = 3,
        /// <summary>
        /// assumed by VU
        /// </summary>
        Begin_related_time_assumed_by_VU = 4,
        /// <summary>
        /// assumed by VU
        /// </summary>
        End_related_time_assumed_by_VU = 5
    }

    /// <summary>
    /// 0 is reserved; the real purposes run from 1 to 4.
    /// </summary>
    public enum CalibrationPurpose : byte
    {
        Reserved = 0,
        Activation = 1,
        FirstInstallation = 2,
        Installation = 3,
        PeriodicCalibration = 4,
        // Purposes the reader (038 Scanner) also names, with no code of their own above: values of their own
        // in the manufacturer-specific range.
        seal = 0x80,
        faultRepair = 0x81,
        otherReason = 0x82,
        afterFault = 0x83
    }

    /// <summary>
    /// Хөдөлгөөний төрөл
    /// </summary>
    public enum ActivitiyType : byte
    {
        /// <summary>
        /// Завсарлага
        /// </summary>
        Pause = 0x00,
        /// <summary>
        /// Бэлэн байдал
        /// </summary>
        Standby = 0x01,
        /// <summary>
        /// Жолоочийн ажил
        /// </summary>
        Work = 0x02,
        /// <summary>
        /// Жолоодлого
        /// </summary>
        Drive = 0x03,
        /// <summary>
        /// Тохиолдлоо иттелгэн зөвшөөрсөн эсэхийг шалгах mask
        /// </summary>
        Mask = 0x03
    }

    /// <summary>
    /// Картын төлөв байдал
    /// </summary>
    public enum ActivitiyCardStatus : byte
    {
        /// <summary>
        /// Оруулагдсан
        /// </summary>
        Inserted = 0x00,
        /// <summary>
        /// Буцаасан, хассан
        /// </summary>
        Removed = 0x04,
        /// <summary>
        /// Тохиолдлоо иттелгэн зөвшөөрсөн эсэхийг шалгах mask
        /// </summary>
        Mask = 0x04
    }

    /// <summary>
    /// Карт хийсэн удирдлагын слот
    /// </summary>
    public enum ActivitiySlot : byte
    {
        /// <summary>
        /// Жолоочийн слот
        /// </summary>
        Driver = 0x00,
        /// <summary>
        /// Туслах жолоочийн слот
        /// </summary>
        CoDriver = 0x10,
        /// <summary>
        /// Тохиолдлоо иттелгэн зөвшөөрсөн эсэхийг шалгах mask
        /// </summary>
        Mask = 0x10
    }

    /// <summary>
    /// Хөдөлгөөн удирдлагатай төрөл
    /// </summary>
    public enum ActivitiyVehicleGuidance : byte
    {
        /// <summary>
        /// Нэг жолооч
        /// </summary>
        Single = 0x00,
        /// <summary>
        /// Жолоочийн баг
        /// </summary>
        Team = 0x08,
        /// <summary>
        /// Тохиолдлоо иттелгэн зөвшөөрсөн эсэхийг шалгах mask
        /// </summary>
        Mask = 0x08
    }

    /// <summary>
    /// Starts at 1; the begin and the end of an out-of-scope period are separate entries, 1 and 2.
    /// </summary>
    public enum SpecificConditionType : byte
    {
        Out_of_scope_Begin = 1,
        Out_of_scope_End = 2,
        Ferry_or_train_crossing = 3,
        // The end of a ferry/train crossing (Gen2), which the reader (038 Scanner) reads apart from its begin.
        Ferry_or_train_crossing_End = 4
    }
}
