/*
 * Numeric codes for time-tracking calculations: the kind of a stored day row, per-day info flags,
 * bit masks saying which activities an action covers and how it is applied, reasons a driver's
 * group settings changed, and small rule and day-type enums. The underlying types matter because
 * DriverDayActivitiesInitLoaderClr reads and writes ActionInitTypes as a tinyint and
 * ActionInfoFlag by reinterpreting its bits as a signed int. The composite members are ORs of
 * single-bit members, so renumbering one bit changes every mask that names it.
 */
namespace DradeVik.Tplus.Common.Tima
{
	/// <summary>
	/// Every value must fit in a byte because init_type is read and written as a tinyint; the
	/// values form the ranges 0 to 2, 10 to 20, 51 to 60 and 100 to 102.
	/// </summary>
	public enum ActionInitTypes : byte
	{
		None = 0,
		StartCalculation = 1,
		Freeze = 2,
		/// <summary>
		/// Snapshot and Cascade share the value 10, so formatting that value may print either name.
		/// </summary>
		Snapshot = 10,
		/// <summary>The lowest snapshot type: init_type >= Cascade selects the snapshots (the maintenance queries).</summary>
		Cascade = Snapshot,
		LegacySnapshotHistory1 = 11,
		LegacySnapshotHistory2 = 12,
		LegacySnapshotHistory3 = 13,
		LegacySnapshotHistory4 = 14,
		LegacySnapshotHistory5 = 15,
		LegacySnapshotHistory6 = 16,
		LegacySnapshotHistory7 = 17,
		LegacySnapshotHistory8 = 18,
		LegacySnapshotHistory9 = 19,
		LegacySnapshotHistoryTemp = 20,

		StartCalculationSnapshot = 51,
		FreezeSnapshot = 52,
		UserSnapshot = 60,

		LegacyDisabledStartCalculation = 100,
		DisabledStartCalculation = 101,
		DisabledFreeze = 102,
	}

	/// <summary>
	/// Stored in an int column by reinterpreting the bits, so DoNotUse (bit 31, 0x80000000) is
	/// written as -2147483648 and read back unchanged; bits 22, 23, 28 and 29 have no member.
	/// </summary>
	[System.Flags]
	public enum ActionInfoFlag : uint
	{
		None,
		FromCard = 1u << 0,
		FromDisc = 1u << 1,
		FromTima = 1u << 2,
		FromManual = 1u << 3,
		Info = 1u << 4,
		Warn = 1u << 5,
		Parsed = 1u << 6,
		ParseError = 1u << 7,
		FirstRefEvent = 1u << 8,
		LastRefEvent = 1u << 9,
		Gap = 1u << 10,
		CardOverlap = 1u << 11,
		SaldoValid = 1u << 12,

		ArvEveningWork = 1u << 13,
		ArvNightBorderWork = 1u << 14,
		ArvNightWork = 1u << 15,
		Verified = 1u << 16,
		EventChanged = 1u << 17,
		SupplChanged = 1u << 18,
		ConfigChanged = 1u << 19,

		/// <summary>
		/// VerifyChangeMask is bits 16 to 19 (0xF0000); VerifiedDataChanged keeps only EventChanged
		/// and SupplChanged (0x60000), leaving out Verified and ConfigChanged.
		/// </summary>
		VerifyChangeMask = Verified | EventChanged | SupplChanged | ConfigChanged,
		VerifiedDataChanged = EventChanged | SupplChanged,

		IsNotPaid = 1u << 20,
		HasDayDistance = 1u << 21,
		IsStartCalculation = 1u << 24,
		IsFreezeEnd = 1u << 25,
		WasStartCalculation = 1u << 26,
		WasFreezeEnd = 1u << 27,
		HasSnapshots = 1u << 30,
		DoNotUse = 1u << 31,
	}

	[System.Flags]
	public enum ActionMap : uint
	{
		None = 0,
		Drive = 1,
		Work = 2,
		Standby = 4,
		ShortPause = 8,
		Other = 16,
		Absence = 32,
		TimaWork = 64,
		ManualCorrection = 128,
		Warn = 256,
		ApplyToTimaRoule = 512,
		MoveFromYesterday = 1024,
		MoveToYesterday = 2048,
		ApplyToTarget = 4096,
		ApplyToSaldo = 8192,
		ApplyToSaldoStandby = 16384,
		ApplyToSaldoVacation = 32768,
		ApplyToTimaRouleWeek = 65536,
		ApplyToIntermediateStore = 131072,
		IgnoreZero = 262144,
		Info = 524288,
		/// <summary>
		/// Alert is Info plus Warn (524288 + 256 = 0x80100), so a test for Info or Warn alone also
		/// matches an alert, while HasFlag(Alert) needs both bits.
		/// </summary>
		Alert = 524288 + 256,
		OtherUnpaid = 1048576,
		AbsenceUnpaid = 2097152,
		TimaRouleWeek = 4194304,
		SystemGenerated = 16777216,
		StampError = 33554432,
		BandTime = 67108864,
		CheckIntermediateStore = 134217728,
		ExtendPastMidnight = 268435456,
		MinWorkRestRolling = 536870912,
		ApplyAbsolute = 1073741824,
		DoNotUse = 2147483648,

		/// <summary>
		/// Bit 23 (8388608) has no member of its own and appears only in these two masks; with
		/// Drive through TimaWork on bits 0 to 6 AllTimeActivities is 0x80007F, and AllActivities
		/// adds TimaRouleWeek, OtherUnpaid and AbsenceUnpaid to give 0xF0007F.
		/// </summary>
		AllTimeActivities = 8388608 | Drive | Work | Standby | 
			ShortPause |
			Other | Absence | TimaWork,

		// payed and unpayed all
		AllActivities = 8388608 | TimaRouleWeek | Drive | Work | Standby | 
			ShortPause | OtherUnpaid | AbsenceUnpaid |
			Other | Absence | TimaWork,

		/// <summary>
		/// AllActions is every bit from Warn (bit 8) through Info (bit 19), 0xFFF00; AllSpecial is
		/// bits 24 to 30, 0x7F000000, which leaves out DoNotUse.
		/// </summary>
		AllActions = ApplyToTimaRouleWeek | ApplyToIntermediateStore | ApplyToTimaRoule  | ApplyToSaldo | ApplyToSaldoStandby | ApplyToSaldoVacation | 
			MoveFromYesterday | MoveToYesterday | 
			IgnoreZero | ApplyToTarget | Warn | Info,

		AllSpecial = ApplyAbsolute | MinWorkRestRolling | ExtendPastMidnight | CheckIntermediateStore | 
			BandTime | StampError | SystemGenerated,

		/// <summary>
		/// The three source masks share Other and Absence; TimaSource adds TimaWork, CardSource
		/// adds Drive, Work and Standby, and only SupplementSource holds the unpaid bits.
		/// </summary>
		SupplementSource = OtherUnpaid | AbsenceUnpaid |
			Other | Absence,

		TimaSource = TimaWork | 
			Other | 
			Absence,   

		CardSource = Drive | 
			Work | 
			Standby | 
			Other | 
			Absence,

		/// <summary>
		/// The presets follow one pattern: the plain form covers Drive, Work, Standby, Other,
		/// Absence and TimaWork, Swiss adds ShortPause, Tima keeps only Other, Absence and
		/// TimaWork, and Card drops TimaWork; the Action presets also set ApplyToTimaRoule, the
		/// Only presets do not.
		/// </summary>
		DefaultActionInfo            
		    = ApplyToTimaRoule              
		    | Drive | Work | Standby | Other | Absence | TimaWork              
		    | Info,

		DefaultActionInfoSwiss       
		    = ApplyToTimaRoule              
		    | Drive | Work | Standby | ShortPause | Other | Absence | TimaWork              
		    | Info,

		DefaultActionInfoTima        
		    = ApplyToTimaRoule              
		    | Other | Absence | TimaWork              
		    | Info,

		DefaultActionInfoCard        
		    = ApplyToTimaRoule              
		    | Drive | Work | Standby | Other | Absence              
		    | Info,

		DefaultActionInfoCardSwiss   
		    = ApplyToTimaRoule              
		    | Drive | Work | Standby | ShortPause | Other | Absence              
		    | Info,

		/// <summary>
		/// Alert already contains Info, so the trailing Info here and in the AlertOnly presets adds
		/// no bit.
		/// </summary>
		DefaultActionAlert           
		    = Alert              
		    | ApplyToTimaRoule              
		    | Drive | Work | Standby | Other | Absence | TimaWork              
		    | Info,

		DefaultActionAlertSwiss      
		    = Alert              
		    | ApplyToTimaRoule              
		    | Drive | Work | Standby | ShortPause | Other | Absence | TimaWork              
		    | Info,

		DefaultActionAlertTima       
		    = Alert             
		    | ApplyToTimaRoule            
		    | Other | Absence | TimaWork            
		    | Info,

		DefaultActionAlertCard       
		    = Alert            
		    | ApplyToTimaRoule             
		    | Drive | Work | Standby | Other | Absence             
		    | Info,

		DefaultActionAlertCardSwiss  
		    = Alert             
		    | ApplyToTimaRoule             
		    | Drive | Work | Standby | ShortPause | Other | Absence             
		    | Info,

		DefaultActionWarn            
		    = ApplyToTimaRoule            
		    | Drive | Work | Standby | Other | Absence | TimaWork            
		    | Warn,

		DefaultActionWarnSwiss       
		    = ApplyToTimaRoule              
		    | Drive | Work | Standby | ShortPause | Other | Absence | TimaWork              
		    | Warn,

		DefaultActionWarnTima        
		    = ApplyToTimaRoule              
		    | Other | Absence | TimaWork              
		    | Warn,

		DefaultActionWarnCard        
		    = ApplyToTimaRoule            
		    | Drive | Work | Standby | Other | Absence            
		    | Warn,

		DefaultActionWarnCardSwiss   
		    = ApplyToTimaRoule              
		    | Drive | Work | Standby | ShortPause | Other | Absence              
		    | Warn,


		DefaultInfoOnly              
		    = Info              
		    | Drive | Work | Standby | Other | Absence | TimaWork,

		DefaultInfoOnlySwiss         
		    = Info              
		    | Drive | Work | Standby | ShortPause | Other | Absence | TimaWork,

		DefaultInfoOnlyTima          
		    = Info                  
		    | Other | Absence | TimaWork,

		DefaultInfoOnlyCard          
		    = Info              
		    | Drive | Work | Standby | Other | Absence,

		DefaultInfoOnlyCardSwiss     
		    = Info              
		    | Drive | Work | Standby | ShortPause | Other | Absence,

		DefaultWarnOnly              
		    = Warn              
		    | Drive | Work | Standby | Other | Absence | TimaWork,

		DefaultWarnOnlySwiss         
		    = Warn              
		    | Drive | Work | Standby | ShortPause | Other | Absence | TimaWork,

		DefaultWarnOnlyTima          
		    = Warn                  
		    | Other | Absence | TimaWork,

		DefaultWarnOnlyCard          
		    = Warn              
		    | Drive | Work | Standby | Other | Absence,

		DefaultWarnOnlyCardSwiss     
		    = Warn              
		    | Drive | Work | Standby | ShortPause | Other | Absence,


		DefaultAlertOnly             
		    = Alert               | Info               
		    | Drive | Work | Standby | Other | Absence | TimaWork,

		DefaultAlertOnlySwiss        
		    = Alert               | Info               
		    | Drive | Work | Standby | ShortPause | Other | Absence | TimaWork,

		DefaultAlertOnlyTima         
		    = Alert               | Info                   
		    | Other | Absence | TimaWork,

		DefaultAlertOnlyCard         
		    = Alert               | Info               
		    | Drive | Work | Standby | Other | Absence,

		DefaultAlertOnlyCardSwiss    
		    = Alert               | Info               
		    | Drive | Work | Standby | ShortPause | Other | Absence,

		/// <summary>
		/// DefaultHide and DefaultShow are literal numbers, not ORs of named members, so
		/// renumbering a member does not change them.
		/// </summary>
		DefaultHide
		    = 3204905984,

		DefaultShow
		    = 1090061311
	}

	/// <summary>
	/// Tariffmodel, Timamodel, StartCalculation through SaldoVacation, ActuatorRemoved and
	/// ActuatorAdded sit on the same bits as TarifChange, TimaChange, the matching
	/// MasterdataChangeReason members, ActuatorMovedOut and ActuatorMovedIn.
	/// </summary>
	[System.Flags]
	public enum GroupDriverChangedReasons : uint
	{
		/// <summary>
		/// Other is zero, so it cannot be tested as a bit: HasFlag(Other) is true for every value.
		/// </summary>
		Other = 0,
		/// <summary>
		/// Berechnungsmodel geändert
		/// </summary>
		Tariffmodel = 1,
		/// <summary>
		/// Zeitmodel geändert
		/// </summary>
		Timamodel = 2,
		/// <summary>
		/// AllConfigChanges covers bits 0 to 3, which includes Tariffmodel and Timamodel.
		/// </summary>
		AllConfigChanges = 0xF,
		/// <summary>
		/// Berechnungsanfang geändert
		/// </summary>
		StartCalculation = 1 << 4,
		/// <summary>
		/// Berechnungszeitpunkt geändert
		/// </summary>
		DateStart = 1 << 5,
		/// <summary>
		/// Sollzeit geändert
		/// </summary>
		TargetTime = 1 << 7,
		/// <summary>
		/// Internes Datum geändert
		/// </summary>
		SaldoIntern = 1 << 8,
		/// <summary>
		/// Gesetzlich geändert
		/// </summary>
		SaldoLaw = 1 << 9,
		/// <summary>
		/// Ferien geändert
		/// </summary>
		SaldoVacation = 1 << 10,
		/// <summary>
		/// Gerät entfernt
		/// </summary>
		ActuatorRemoved = 1 << 12,
		/// <summary>
		/// Gerät hinzugefügt
		/// </summary>
		ActuatorAdded = 1 << 13,
		/// <summary>
		/// AllRecalculateChanges covers bits 0 to 15, so it contains AllConfigChanges and every
		/// member up to ActuatorAdded; IsActiv and the later bits fall outside, e.g. Lang (0x40000)
		/// &amp; 0xFFFF is 0.
		/// </summary>
		AllRecalculateChanges = 0xFFFF,
		IsActiv = 1 << 16,
		Law = 1 << 17,
		/// <summary>
		/// Sprache geändert
		/// </summary>
		Lang = 1 << 18,
		/// <summary>
		/// Verschoben
		/// </summary>
		Moved = 1 << 19,
		MilogBaseSalary = 1 << 20,
		MilogMinSalary = 1 << 21,
		MilogFlags = 1 << 22,
		Prop0 = 1 << 24,
		Prop1 = 1 << 25,
		Prop2 = 1 << 26,
		Prop3 = 1 << 27,
		Prop4 = 1 << 28,
	}

	public enum TimaDayTypes
	{
		/// <summary>
		/// Deleted is -1, below the non-negative values of the other day types.
		/// </summary>
		Deleted = -1,
		Global = 0,
		DayOfWeek = 1
	}

	public enum TimaOverlapHandling
	{
		ResetTimaWork = 0,
		ContinueAfterCardActivity = 1,
		SkipInsertedButFillNoCardPauseGaps = 2
	}

	public enum TimaRouleGroup
	{
		Undefined = 0,
		System = 1,
		OffTime = 2,
		BlockTime = 3,
		Pause = 4,
		OverTime = 5,
		Other = 6
	}

	public enum TimaRouleTypes
	{
		Dummy = 0,
		Overlap = 1,
		MinWork = 2,
		MaxWork = 3,
		MinPause = 4,
		/// <summary>
		/// Zusatzzeit
		/// </summary>
		Addition = 5,
		StampError = 6,
		/// <summary>
		/// PauseIsWork = TwoTreePauseCheck, starts 2,3 pause from first pause
		/// </summary>
		PauseIsWork = 7,
		MinWorkRest = 8,
		WeekWork = 9,
		ArgNightWork = 10,
		StampErrorTime = 11,
		/// <summary>
		/// MaxConsecutivePause has no explicit value and so takes 12, one past StampErrorTime;
		/// inserting a member before it would shift it.
		/// </summary>
		MaxConsecutivePause,
	}
}
