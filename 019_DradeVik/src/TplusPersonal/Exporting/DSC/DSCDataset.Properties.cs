/*
 * Holds the fields of one export record, the numeric code enums for event kind and origin, and the
 * list of subtypes that may be exported. Every string property goes through getFieldString in both
 * setter and getter, so each field has a fixed width whether it was set or not, including the
 * initial empty fields. Null input becomes an all-fill value: zeros for fields such as dates,
 * odometer and duration, and blanks for names and places. The two Object-typed properties keep
 * only values of their own enum and fall back to Undefiniert for anything else.
 */
using System;
using GaltaFen.DataContract.TachoGroups;

namespace TplusPersonal.Exporting.DSC
{
    public partial class DSCDataset
    {
        #region DSC Enums

        /// <summary>
        /// Selects how getFieldString pads and truncates.
        /// </summary>
        public enum fillAlign
        {
            alignLeft = 1,
            alignRight = 2
        }

        /// <summary>
        /// Kind of event in a record; the values are explicit and not contiguous, so reordering the
        /// members keeps their numbers.
        /// </summary>
        public enum DSCEvSubTypes
        {
            Undefiniert = 0,
            Anmeldung = 1,
            Abmeldung = 2,
            Ummeldung = 3,
            AnmeldungMitternacht = 4,
            AbmeldungMitternacht = 5,
            Ortseingabe = 6,
            OutOfScopeBegin = 7,
            AnmeldungMitternachtFolgetag = 8,
            AbmeldungMitternachtFolgetag = 9,
            KmStandMitternacht = 10,
            Lenkzeit = 11,
            Arbeitszeit = 21,
            Standby = 31,
            Pause = 41,
            OutOfScopeEnd = 61
        }

        /// <summary>
        /// Origin of an event in a record, set by InitDscEventType from the event type and the
        /// manual-entry flag.
        /// </summary>
        public enum DSCEvTypes
        {
            Undefiniert = 0,
            Fahrerkarte = 1,
            Massenspeicher = 2,
            Tachoscheibe = 11,
            Korrektur = 21,
            DToK = 22
        }
        #endregion

        #region Private variables
        /// <summary>
        /// Backing fields start empty, yet their getters still return a full-width value; e.g.
        /// _dDate reads as "00000000" until it is set.
        /// </summary>
        private String _dLizNr = "";
        private String _dCardID = "";
        private String _dCName = "";
        private String _dCFirstname = "";
        private String _dVReg = "";
        private String _dTachoID = "";
        private String _dDate = "";
        private String _dTime = "";
        private String _dDur = "";
        private String _dPlaceBegin = "";
        private String _dPlaceEnd = "";
        private String _dOdo = "";
        /// <summary>
        /// Held as Object so DSCEventSubType can accept any value, but only DSCEvSubTypes values
        /// are kept.
        /// </summary>
        private Object _dKindOf = DSCEvSubTypes.Undefiniert;
        private Object _dOrigin = DSCEvTypes.Undefiniert;
        private String _dTeamFlag = "";
        private String _dMidFlag = "";

        private Boolean _noCardFlag = false;
        private Boolean _dtFlag = false;
        private Boolean _vehicleInUse = false;

        /// <summary>
        /// Seconds of the start time, filled by the EventStartTime setter because HHmm drops them.
        /// </summary>
        private Int32 _seconds = 0;

        /// <summary>
        /// Subtypes accepted by isValidForDsc; events with any other subtype are not exported.
        /// Inside this class the bare name refers to this array, not to Enums.EventTypes.
        /// </summary>
        private static EventSubtypes[] EventTypes = {
            EventSubtypes.T_INS,
            EventSubtypes.T_WIT,
            EventSubtypes.T_BEGINOUT,
            EventSubtypes.UNCOD_BEGIN,
            EventSubtypes.T_BEGIN,
            EventSubtypes.T_EINGABE,
            EventSubtypes.UNCOD_END,
            EventSubtypes.T_END,
            EventSubtypes.T_EK_EINLOGGEN,
            EventSubtypes.T_EK_AUSLOGGEN,
            EventSubtypes.T_Zeit,
            EventSubtypes.T_AUSLOGGEN,
            EventSubtypes.ControlDeviceNotRequiredBegin,
            EventSubtypes.ControlDeviceNotRequiredEnd,
            EventSubtypes.ODOEVENT,
            EventSubtypes.T_AUSLOGGEN_V2_MN,
            EventSubtypes.T_AUSLOGGEN_V2_MN_Folgetag,
            EventSubtypes.T_EINLOGGEN_V2_MN,
            EventSubtypes.T_EINLOGGEN_V2_MN_Folgetag
            }
            ;

        #endregion

        #region  Public Properties
        /// <summary>
        /// 15 characters, left-aligned and filled with "0", so null gives fifteen zeros; the
        /// constructor never sets it, so it stays at fifteen zeros unless assigned.
        /// </summary>
        public String LicenceNumber {
            #region Getter
            get {
                return getFieldString(_dLizNr, 15, "0", fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set {
                if (value == null)
                {
                    _dLizNr = getFieldString("", 15, "0", fillAlign.alignLeft);
                }
                else
                {
                    _dLizNr = getFieldString(value.ToString(), 15, "0", fillAlign.alignLeft);
                }
            }
            #endregion
        }

        /// <summary>
        /// 19 characters, zero-filled on the right; a value already padded with spaces, as
        /// InitCardId supplies, keeps its spaces.
        /// </summary>
        public String CardID
        {
            #region Getter
            get
            {
                return getFieldString(_dCardID, 19, "0", fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                    _dCardID = getFieldString("", 19, "0", fillAlign.alignLeft);
                else
                    _dCardID = getFieldString(value.ToString(), 19, "0", fillAlign.alignLeft);
            }
            #endregion
        }

        /// <summary>
        /// 30 characters, blank-filled on the right; longer names are cut.
        /// </summary>
        public String DriverName
        {
            #region Getter
            get
            {
                return getFieldString(_dCName, 30, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)                
                    _dCName = getFieldString("", 30, null, fillAlign.alignLeft);                
                else                
                    _dCName = getFieldString(value.ToString(), 30, null, fillAlign.alignLeft);
            }
            #endregion
        }

        /// <summary>
        /// Same width and fill as DriverName.
        /// </summary>
        public String DriverFirstName
        {
            #region Getter
            get
            {
                return getFieldString(_dCFirstname, 30, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)                
                    _dCFirstname = getFieldString("", 30, null, fillAlign.alignLeft);                
                else
                    _dCFirstname = getFieldString(value.ToString(), 30, null, fillAlign.alignLeft);
            }
            #endregion
        }

        /// <summary>
        /// 15 characters, blank-filled; null gives 15 blanks, which InitVehiclePlateNumber uses for
        /// Ummeldung events.
        /// </summary>
        public String VehicleRegistration
        {
            #region Getter
            get
            {
                return getFieldString(_dVReg, 15, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)                
                    _dVReg = getFieldString("", 15, null, fillAlign.alignLeft);                
                else                
                    _dVReg = getFieldString(value.ToString(), 15, null, fillAlign.alignLeft);
            }
            #endregion
        }

        /// <summary>
        /// 20 characters, blank-filled; events that are not Massenspeicher leave it blank.
        /// </summary>
        public String TachoID
        {
            #region Getter
            get
            {
                return getFieldString(_dTachoID, 20, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                    _dTachoID = getFieldString("", 20, null, fillAlign.alignLeft);
                else                
                    _dTachoID = getFieldString(value.ToString(), 20, null, fillAlign.alignLeft);
            }
            #endregion
        }

        public Object DSCEventSubType
        {
            #region Getter
            get
            {
                return _dKindOf;
            }
            #endregion
            #region Setter
            set
            {
                // Boxed values of any other type, including an int with the same number, fall back
                // to Undefiniert.
                if (value == null || !(value is DSCEvSubTypes))
                {
                    _dKindOf = DSCEvSubTypes.Undefiniert;                   
                }
                else
                {
                    _dKindOf = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Typed Object so any value can be passed; only a DateTime is formatted, as yyyyMMdd in 8
        /// digits, and anything else yields eight zeros.
        /// </summary>
        public Object EventStartDate
        {
            #region Getter
            get
            {
                return getFieldString(_dDate, 8, "0", fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null || !(value is DateTime))               
                    _dDate = getFieldString("", 8, "0", fillAlign.alignLeft);
                else                
                    _dDate = String.Format("{0:yyyyMMdd}", (DateTime)value);
            }
            #endregion
        }

        /// <summary>
        /// Keeps hours and minutes as HHmm in 4 characters; anything but a DateTime gives "0000".
        /// </summary>
        public Object EventStartTime
        {
            #region Getter
            get
            {
                return getFieldString(_dTime, 4, "0", fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null || !(value is DateTime))               
                    _dTime = getFieldString("", 4, "0", fillAlign.alignLeft);
                else
                {
                    _dTime = String.Format("{0:HHmm}", (DateTime)value);

                    // The seconds go to EventSeconds, e.g. 14:05:37 gives "1405" here and 37
                    // there; a value that is not a DateTime leaves the previous seconds unchanged.
                    if (((DateTime)value).Second != 0)
                        _seconds = ((DateTime)value).Second;
                    else
                        _seconds = 0;
                }
            }
            #endregion
        }

        /// <summary>
        /// Read-only; it is 0 until EventStartTime is set with a DateTime.
        /// </summary>
        public Int32 EventSeconds
        {
            #region Getter
            get
            {
                return _seconds;
            }
            #endregion
        }

        /// <summary>
        /// Right-aligned in 5 characters with leading zeros, e.g. "90" gives "00090"; a longer
        /// value keeps its last five characters, and null gives "00000".
        /// </summary>
        public String Duration
        {
            #region Getter
            get
            {
                return getFieldString(_dDur, 5, "0", fillAlign.alignRight);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                {
                    _dDur = getFieldString("", 5, "0", fillAlign.alignRight);
                }
                else
                {
                    _dDur = getFieldString(value.ToString(), 5, "0", fillAlign.alignRight);
                }
            }
            #endregion
        }

        /// <summary>
        /// 5 characters, blank-filled on the right; InitOdometerAndPlace already cuts places to
        /// this width.
        /// </summary>
        public String PlaceBegin
        {
            #region Getter
            get
            {
                return getFieldString(_dPlaceBegin, 5, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                {
                    _dPlaceBegin = getFieldString("", 5, null, fillAlign.alignLeft);
                }
                else
                {
                    _dPlaceBegin = getFieldString(value.ToString(), 5, null, fillAlign.alignLeft);
                }
            }
            #endregion
        }

        /// <summary>
        /// Same rules as PlaceBegin.
        /// </summary>
        public String PlaceEnd
        {
            #region Getter
            get
            {
                return getFieldString(_dPlaceEnd, 5, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                {
                    _dPlaceEnd = getFieldString("", 5, null, fillAlign.alignLeft);
                }
                else
                {
                    _dPlaceEnd = getFieldString(value.ToString(), 5, null, fillAlign.alignLeft);
                }
            }
            #endregion
        }

        /// <summary>
        /// Right-aligned in 9 characters with leading zeros, e.g. "12345" gives "000012345"; longer
        /// values keep their last nine characters.
        /// </summary>
        public String OdoMeter
        {
            #region Getter
            get
            {
                return getFieldString(_dOdo, 9, "0", fillAlign.alignRight);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                {
                    _dOdo = getFieldString("", 9, "0", fillAlign.alignRight);
                }
                else
                {
                    _dOdo = getFieldString(value.ToString(), 9, "0", fillAlign.alignRight);
                }
            }
            #endregion
        }

        public Object DSCEventType
        {
            #region Getter
            get
            {
                return _dOrigin;
            }
            #endregion
            #region Setter
            set
            {
                // Same rule as DSCEventSubType: only DSCEvTypes values are kept, and anything else
                // becomes Undefiniert.
                if (value == null || !(value is DSCEvTypes))
                {
                    _dOrigin = DSCEvTypes.Undefiniert;
                }
                else
                {
                    _dOrigin = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// One character. Null is stored as "0", so after any set it holds "0" or the first
        /// character of the value; if never set, it reads as a blank.
        /// </summary>
        public String TeamFlag
        {
            #region Getter
            get
            {
                return getFieldString(_dTeamFlag, 1, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                {
                    _dTeamFlag = getFieldString("0", 1, null, fillAlign.alignLeft);
                }
                else
                {
                    _dTeamFlag = getFieldString(value.ToString(), 1, null, fillAlign.alignLeft);
                }
            }
            #endregion
        }

        /// <summary>
        /// Same rules as TeamFlag; the constructor never sets it, so it reads as a blank.
        /// </summary>
        public String MidFlag
        {
            #region Getter
            get
            {
                return getFieldString(_dMidFlag, 1, null, fillAlign.alignLeft);
            }
            #endregion
            #region Setter
            set
            {
                if (value == null)
                {
                    _dMidFlag = getFieldString("0", 1, null, fillAlign.alignLeft);
                }
                else
                {
                    _dMidFlag = getFieldString(value.ToString(), 1, null, fillAlign.alignLeft);
                }
            }
            #endregion
        }

        /// <summary>
        /// Set from the event's IsNoCardActivity.
        /// </summary>
        public Boolean NoCardFlag
        {
            #region Getter
            get
            {
                return _noCardFlag;
            }
            #endregion
            #region Setter
            set
            {
                _noCardFlag = value;
            }
            #endregion
        }

        /// <summary>
        /// Set from the event's IsManualActivity, the same flag that makes the origin DToK for
        /// driver-card events.
        /// </summary>
        public Boolean DTInputFlag
        {
            #region Getter
            get
            {
                return _dtFlag;
            }
            #endregion
            #region Setter
            set
            {
                _dtFlag = value;
            }
            #endregion
        }

        /// <summary>
        /// The constructor always sets this to false.
        /// </summary>
        public Boolean VUinUseFlag
        {
            #region Getter
            get
            {
                return _vehicleInUse;
            }
            #endregion
            #region Setter
            set
            {
                _vehicleInUse = value;
            }
            #endregion
        }
        #endregion
    }
}
