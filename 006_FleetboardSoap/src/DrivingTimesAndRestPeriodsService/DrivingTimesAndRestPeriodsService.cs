namespace FleetboardSoap.DrivingTimesAndRestPeriodsService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class DriveTimeWeekType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool activeField;
        
        private long driveTimeActualWeekField;
        
        private bool driveTimeActualWeekTooLongField;
        
        private long driveTimeDoubleWeekField;
        
        private bool driveTimeDoubleWeekTooLongField;
        
        private long remainingDriveTimeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("Active");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long DriveTimeActualWeek {
            get {
                return this.driveTimeActualWeekField;
            }
            set {
                this.driveTimeActualWeekField = value;
                this.RaisePropertyChanged("DriveTimeActualWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool DriveTimeActualWeekTooLong {
            get {
                return this.driveTimeActualWeekTooLongField;
            }
            set {
                this.driveTimeActualWeekTooLongField = value;
                this.RaisePropertyChanged("DriveTimeActualWeekTooLong");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long DriveTimeDoubleWeek {
            get {
                return this.driveTimeDoubleWeekField;
            }
            set {
                this.driveTimeDoubleWeekField = value;
                this.RaisePropertyChanged("DriveTimeDoubleWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool DriveTimeDoubleWeekTooLong {
            get {
                return this.driveTimeDoubleWeekTooLongField;
            }
            set {
                this.driveTimeDoubleWeekTooLongField = value;
                this.RaisePropertyChanged("DriveTimeDoubleWeekTooLong");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public long RemainingDriveTime {
            get {
                return this.remainingDriveTimeField;
            }
            set {
                this.remainingDriveTimeField = value;
                this.RaisePropertyChanged("RemainingDriveTime");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class RestTimeDayType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool lastRestTimeAvailableField;
        
        private string lastRestTimeBeginField;
        
        private string lastRestTimeEndField;
        
        private long lastRestTimeDurationField;
        
        private long durationSinceLastRestTimeField;
        
        private long timeToNextRestTimeField;
        
        private long cleanedTimeToNextRestTimeField;
        
        private string nextRestTimeBeginField;
        
        private long nextRestTimeDurationField;
        
        private long restTimeBlockForSplittingField;
        
        private bool restTimeSplittingAvailableField;
        
        private bool restTimeOverdueField;
        
        private bool teamField;
        
        private long workTimeDayField;
        
        private long restTimeDayField;
        
        private long standByTimeDayField;
        
        private long shiftTimeDayField;
        
        private string shiftTimeBeginField;
        
        private long driveAndWorkTimeDayField;
        
        private long driveWorkAndStandbyTimeDayField;
        
        private string dayBeginTimeField;
        
        private long durationCurrentRestTimeField;
        
        private long differenceToCurrentTargetField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool LastRestTimeAvailable {
            get {
                return this.lastRestTimeAvailableField;
            }
            set {
                this.lastRestTimeAvailableField = value;
                this.RaisePropertyChanged("LastRestTimeAvailable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string LastRestTimeBegin {
            get {
                return this.lastRestTimeBeginField;
            }
            set {
                this.lastRestTimeBeginField = value;
                this.RaisePropertyChanged("LastRestTimeBegin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LastRestTimeEnd {
            get {
                return this.lastRestTimeEndField;
            }
            set {
                this.lastRestTimeEndField = value;
                this.RaisePropertyChanged("LastRestTimeEnd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long LastRestTimeDuration {
            get {
                return this.lastRestTimeDurationField;
            }
            set {
                this.lastRestTimeDurationField = value;
                this.RaisePropertyChanged("LastRestTimeDuration");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long DurationSinceLastRestTime {
            get {
                return this.durationSinceLastRestTimeField;
            }
            set {
                this.durationSinceLastRestTimeField = value;
                this.RaisePropertyChanged("DurationSinceLastRestTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public long TimeToNextRestTime {
            get {
                return this.timeToNextRestTimeField;
            }
            set {
                this.timeToNextRestTimeField = value;
                this.RaisePropertyChanged("TimeToNextRestTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public long CleanedTimeToNextRestTime {
            get {
                return this.cleanedTimeToNextRestTimeField;
            }
            set {
                this.cleanedTimeToNextRestTimeField = value;
                this.RaisePropertyChanged("CleanedTimeToNextRestTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string NextRestTimeBegin {
            get {
                return this.nextRestTimeBeginField;
            }
            set {
                this.nextRestTimeBeginField = value;
                this.RaisePropertyChanged("NextRestTimeBegin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public long NextRestTimeDuration {
            get {
                return this.nextRestTimeDurationField;
            }
            set {
                this.nextRestTimeDurationField = value;
                this.RaisePropertyChanged("NextRestTimeDuration");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public long RestTimeBlockForSplitting {
            get {
                return this.restTimeBlockForSplittingField;
            }
            set {
                this.restTimeBlockForSplittingField = value;
                this.RaisePropertyChanged("RestTimeBlockForSplitting");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool RestTimeSplittingAvailable {
            get {
                return this.restTimeSplittingAvailableField;
            }
            set {
                this.restTimeSplittingAvailableField = value;
                this.RaisePropertyChanged("RestTimeSplittingAvailable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool RestTimeOverdue {
            get {
                return this.restTimeOverdueField;
            }
            set {
                this.restTimeOverdueField = value;
                this.RaisePropertyChanged("RestTimeOverdue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool Team {
            get {
                return this.teamField;
            }
            set {
                this.teamField = value;
                this.RaisePropertyChanged("Team");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public long WorkTimeDay {
            get {
                return this.workTimeDayField;
            }
            set {
                this.workTimeDayField = value;
                this.RaisePropertyChanged("WorkTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public long RestTimeDay {
            get {
                return this.restTimeDayField;
            }
            set {
                this.restTimeDayField = value;
                this.RaisePropertyChanged("RestTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public long StandByTimeDay {
            get {
                return this.standByTimeDayField;
            }
            set {
                this.standByTimeDayField = value;
                this.RaisePropertyChanged("StandByTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public long ShiftTimeDay {
            get {
                return this.shiftTimeDayField;
            }
            set {
                this.shiftTimeDayField = value;
                this.RaisePropertyChanged("ShiftTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string ShiftTimeBegin {
            get {
                return this.shiftTimeBeginField;
            }
            set {
                this.shiftTimeBeginField = value;
                this.RaisePropertyChanged("ShiftTimeBegin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public long DriveAndWorkTimeDay {
            get {
                return this.driveAndWorkTimeDayField;
            }
            set {
                this.driveAndWorkTimeDayField = value;
                this.RaisePropertyChanged("DriveAndWorkTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public long DriveWorkAndStandbyTimeDay {
            get {
                return this.driveWorkAndStandbyTimeDayField;
            }
            set {
                this.driveWorkAndStandbyTimeDayField = value;
                this.RaisePropertyChanged("DriveWorkAndStandbyTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string DayBeginTime {
            get {
                return this.dayBeginTimeField;
            }
            set {
                this.dayBeginTimeField = value;
                this.RaisePropertyChanged("DayBeginTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public long DurationCurrentRestTime {
            get {
                return this.durationCurrentRestTimeField;
            }
            set {
                this.durationCurrentRestTimeField = value;
                this.RaisePropertyChanged("DurationCurrentRestTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public long DifferenceToCurrentTarget {
            get {
                return this.differenceToCurrentTargetField;
            }
            set {
                this.differenceToCurrentTargetField = value;
                this.RaisePropertyChanged("DifferenceToCurrentTarget");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class DriveTimeDayType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool activeField;
        
        private string beginField;
        
        private long durationField;
        
        private long validDriveTimeField;
        
        private long remainingDriveTimeField;
        
        private bool driveTimeTooLongField;
        
        private long cleanedRemainingDriveTimeField;
        
        private bool cleanedDriveTimeTooLongField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("Active");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Begin {
            get {
                return this.beginField;
            }
            set {
                this.beginField = value;
                this.RaisePropertyChanged("Begin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
                this.RaisePropertyChanged("Duration");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long ValidDriveTime {
            get {
                return this.validDriveTimeField;
            }
            set {
                this.validDriveTimeField = value;
                this.RaisePropertyChanged("ValidDriveTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long RemainingDriveTime {
            get {
                return this.remainingDriveTimeField;
            }
            set {
                this.remainingDriveTimeField = value;
                this.RaisePropertyChanged("RemainingDriveTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool DriveTimeTooLong {
            get {
                return this.driveTimeTooLongField;
            }
            set {
                this.driveTimeTooLongField = value;
                this.RaisePropertyChanged("DriveTimeTooLong");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public long CleanedRemainingDriveTime {
            get {
                return this.cleanedRemainingDriveTimeField;
            }
            set {
                this.cleanedRemainingDriveTimeField = value;
                this.RaisePropertyChanged("CleanedRemainingDriveTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool CleanedDriveTimeTooLong {
            get {
                return this.cleanedDriveTimeTooLongField;
            }
            set {
                this.cleanedDriveTimeTooLongField = value;
                this.RaisePropertyChanged("CleanedDriveTimeTooLong");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class DriveTimeBlockType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool activeField;
        
        private string beginField;
        
        private string endField;
        
        private long durationField;
        
        private long driveTimeField;
        
        private long remainingDriveTimeField;
        
        private bool driveTimeTooLongField;
        
        private long cleanedRemainingDriveTimeField;
        
        private bool cleanedDriveTimeTooLongField;
        
        private long maxInterruptionField;
        
        private long minDurationInterruptionField;
        
        private bool interruptionSplittingAvailableField;
        
        private long durationCurrentInterruptionField;
        
        private long differenceToCurrentTargetField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("Active");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Begin {
            get {
                return this.beginField;
            }
            set {
                this.beginField = value;
                this.RaisePropertyChanged("Begin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
                this.RaisePropertyChanged("End");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
                this.RaisePropertyChanged("Duration");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long DriveTime {
            get {
                return this.driveTimeField;
            }
            set {
                this.driveTimeField = value;
                this.RaisePropertyChanged("DriveTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public long RemainingDriveTime {
            get {
                return this.remainingDriveTimeField;
            }
            set {
                this.remainingDriveTimeField = value;
                this.RaisePropertyChanged("RemainingDriveTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool DriveTimeTooLong {
            get {
                return this.driveTimeTooLongField;
            }
            set {
                this.driveTimeTooLongField = value;
                this.RaisePropertyChanged("DriveTimeTooLong");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public long CleanedRemainingDriveTime {
            get {
                return this.cleanedRemainingDriveTimeField;
            }
            set {
                this.cleanedRemainingDriveTimeField = value;
                this.RaisePropertyChanged("CleanedRemainingDriveTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool CleanedDriveTimeTooLong {
            get {
                return this.cleanedDriveTimeTooLongField;
            }
            set {
                this.cleanedDriveTimeTooLongField = value;
                this.RaisePropertyChanged("CleanedDriveTimeTooLong");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public long MaxInterruption {
            get {
                return this.maxInterruptionField;
            }
            set {
                this.maxInterruptionField = value;
                this.RaisePropertyChanged("MaxInterruption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public long MinDurationInterruption {
            get {
                return this.minDurationInterruptionField;
            }
            set {
                this.minDurationInterruptionField = value;
                this.RaisePropertyChanged("MinDurationInterruption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool InterruptionSplittingAvailable {
            get {
                return this.interruptionSplittingAvailableField;
            }
            set {
                this.interruptionSplittingAvailableField = value;
                this.RaisePropertyChanged("InterruptionSplittingAvailable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public long DurationCurrentInterruption {
            get {
                return this.durationCurrentInterruptionField;
            }
            set {
                this.durationCurrentInterruptionField = value;
                this.RaisePropertyChanged("DurationCurrentInterruption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public long DifferenceToCurrentTarget {
            get {
                return this.differenceToCurrentTargetField;
            }
            set {
                this.differenceToCurrentTargetField = value;
                this.RaisePropertyChanged("DifferenceToCurrentTarget");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class DriverPrognosisType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long driverNameIdField;
        
        private noResultReasonType noResultReasonField;
        
        private bool noResultReasonFieldSpecified;
        
        private long vehicleIdField;
        
        private bool vehicleIdFieldSpecified;
        
        private Position positionField;
        
        private DriveTimeBlockType driveTimeBlockField;
        
        private DriveTimeDayType driveTimeDayField;
        
        private RestTimeDayType restTimeDayField;
        
        private DriveTimeWeekType driveTimeWeekField;
        
        private RestTimeWeekType restTimeWeekField;
        
        private RestTimeWeekReductionType[] restTimeWeekReductionsField;
        
        private ViolationType[] violationsField;
        
        private LastActivityType lastActivityField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long DriverNameId {
            get {
                return this.driverNameIdField;
            }
            set {
                this.driverNameIdField = value;
                this.RaisePropertyChanged("DriverNameId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public noResultReasonType noResultReason {
            get {
                return this.noResultReasonField;
            }
            set {
                this.noResultReasonField = value;
                this.RaisePropertyChanged("noResultReason");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool noResultReasonSpecified {
            get {
                return this.noResultReasonFieldSpecified;
            }
            set {
                this.noResultReasonFieldSpecified = value;
                this.RaisePropertyChanged("noResultReasonSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long VehicleId {
            get {
                return this.vehicleIdField;
            }
            set {
                this.vehicleIdField = value;
                this.RaisePropertyChanged("VehicleId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VehicleIdSpecified {
            get {
                return this.vehicleIdFieldSpecified;
            }
            set {
                this.vehicleIdFieldSpecified = value;
                this.RaisePropertyChanged("VehicleIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Position Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
                this.RaisePropertyChanged("Position");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DriveTimeBlockType DriveTimeBlock {
            get {
                return this.driveTimeBlockField;
            }
            set {
                this.driveTimeBlockField = value;
                this.RaisePropertyChanged("DriveTimeBlock");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public DriveTimeDayType DriveTimeDay {
            get {
                return this.driveTimeDayField;
            }
            set {
                this.driveTimeDayField = value;
                this.RaisePropertyChanged("DriveTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RestTimeDayType RestTimeDay {
            get {
                return this.restTimeDayField;
            }
            set {
                this.restTimeDayField = value;
                this.RaisePropertyChanged("RestTimeDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public DriveTimeWeekType DriveTimeWeek {
            get {
                return this.driveTimeWeekField;
            }
            set {
                this.driveTimeWeekField = value;
                this.RaisePropertyChanged("DriveTimeWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public RestTimeWeekType RestTimeWeek {
            get {
                return this.restTimeWeekField;
            }
            set {
                this.restTimeWeekField = value;
                this.RaisePropertyChanged("RestTimeWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RestTimeWeekReductions", Order=9)]
        public RestTimeWeekReductionType[] RestTimeWeekReductions {
            get {
                return this.restTimeWeekReductionsField;
            }
            set {
                this.restTimeWeekReductionsField = value;
                this.RaisePropertyChanged("RestTimeWeekReductions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Violations", Order=10)]
        public ViolationType[] Violations {
            get {
                return this.violationsField;
            }
            set {
                this.violationsField = value;
                this.RaisePropertyChanged("Violations");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public LastActivityType LastActivity {
            get {
                return this.lastActivityField;
            }
            set {
                this.lastActivityField = value;
                this.RaisePropertyChanged("LastActivity");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class GetDriverPrognosisResponseType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DriverPrognosisType[] driverPrognosisField;
        
        private string responseSizeField;
        
        private string resultSizeField;
        
        private string limitField;
        
        private string offsetField;
        
        [System.Xml.Serialization.XmlElementAttribute("DriverPrognosis", Order=0)]
        public DriverPrognosisType[] DriverPrognosis {
            get {
                return this.driverPrognosisField;
            }
            set {
                this.driverPrognosisField = value;
                this.RaisePropertyChanged("DriverPrognosis");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string responseSize {
            get {
                return this.responseSizeField;
            }
            set {
                this.responseSizeField = value;
                this.RaisePropertyChanged("responseSize");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string resultSize {
            get {
                return this.resultSizeField;
            }
            set {
                this.resultSizeField = value;
                this.RaisePropertyChanged("resultSize");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
                this.RaisePropertyChanged("limit");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
                this.RaisePropertyChanged("offset");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class TimeRangeType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int[] monthField;
        
        private int[] calendarWeekField;
        
        private int[] dayOfYearField;
        
        [System.Xml.Serialization.XmlElementAttribute("Month", Order=0)]
        public int[] Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
                this.RaisePropertyChanged("Month");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CalendarWeek", Order=1)]
        public int[] CalendarWeek {
            get {
                return this.calendarWeekField;
            }
            set {
                this.calendarWeekField = value;
                this.RaisePropertyChanged("CalendarWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DayOfYear", Order=2)]
        public int[] DayOfYear {
            get {
                return this.dayOfYearField;
            }
            set {
                this.dayOfYearField = value;
                this.RaisePropertyChanged("DayOfYear");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class TimeRangeByYearType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int yearField;
        
        private int[] periodsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Year {
            get {
                return this.yearField;
            }
            set {
                this.yearField = value;
                this.RaisePropertyChanged("Year");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Periods", Order=1)]
        public int[] Periods {
            get {
                return this.periodsField;
            }
            set {
                this.periodsField = value;
                this.RaisePropertyChanged("Periods");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesWithSummaryByVehicleRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLastActivityByVehicleRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesByVehicleRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDriverPrognosisByVehicleRequestType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class VehicleBasedSessionCursorRequestType : SessionCursorRequestType {
        
        private long vehicleIdField;
        
        private bool vehicleIdFieldSpecified;
        
        private long vehicleGroupIdField;
        
        private bool vehicleGroupIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long VehicleId {
            get {
                return this.vehicleIdField;
            }
            set {
                this.vehicleIdField = value;
                this.RaisePropertyChanged("VehicleId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VehicleIdSpecified {
            get {
                return this.vehicleIdFieldSpecified;
            }
            set {
                this.vehicleIdFieldSpecified = value;
                this.RaisePropertyChanged("VehicleIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long VehicleGroupId {
            get {
                return this.vehicleGroupIdField;
            }
            set {
                this.vehicleGroupIdField = value;
                this.RaisePropertyChanged("VehicleGroupId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VehicleGroupIdSpecified {
            get {
                return this.vehicleGroupIdFieldSpecified;
            }
            set {
                this.vehicleGroupIdFieldSpecified = value;
                this.RaisePropertyChanged("VehicleGroupIdSpecified");
            }
        }
    }
}
