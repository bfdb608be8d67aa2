/*
 * Classifies event subtypes. Each check exists as a static method that takes an EventSubtypes
 * value and as an instance property that applies that method to the stored _subtype. Most activity
 * tests first require a value from 1024 to 1279, or a Tima activity, and then read single bits.
 * Bits 8 and 16 pick pause, standby, work or drive. Bit 32 marks removed, bits 32 and 64 together
 * mark manual, bit 64 alone marks team, and bit 128 marks co-driver. The breaking and ending tests
 * for slot 1, known drivers and tach discs are built from these basic tests. Other helpers parse
 * and build the semicolon-separated country event value and turn the seconds of activity
 * timestamps into milliseconds.
 */
using System;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;


namespace DradeVik.Tplus
{
    /// <summary>
    /// provide same structure to different data sources (EventData and VuEvent)
    /// and have some helper methods
    /// </summary>
    [Serializable]
    public class EventBase
    {
        /// <summary>
        /// Holds the four daily-work start and end subtypes, including the ferry/train variants;
        /// unlike IsPlaceSubType, it leaves out the OutsideScope begin and end values.
        /// </summary>
        public static readonly EventSubtypes[] PlaceEntryEventSubTypes = {
            EventSubtypes.StartDailyWork, EventSubtypes.StartDailyWorkFerryOrTrain,
            EventSubtypes.EndDailyWork, EventSubtypes.EndDailyWorkFerryOrTrain
        };

        /// <summary>
        /// Holds CardInsertWithWorkshopEntry and CardInsert, which is not the set
        /// IsCardInsertSubType accepts (CardInsert and its two TPlus variants).
        /// </summary>
        public static readonly EventSubtypes[] InsertedEventSubTypes = {
            EventSubtypes.CardInsertWithWorkshopEntry, EventSubtypes.CardInsert
        };

        /// <summary>
        /// Virtual accessor over _subtype; every instance check below reads _subtype directly, so
        /// an override that keeps its value elsewhere would not change what those checks report.
        /// </summary>
        public virtual EventSubtypes EventSubType
        {
            get { return _subtype; }
            set { _subtype = value; }
        }

        /// <summary>
        /// Backing value tested by all instance properties; it is default(EventSubtypes) after the
        /// parameterless constructor.
        /// </summary>
        protected EventSubtypes _subtype;

        /// <summary>
        /// Maps each of the four NoCard subtypes to the Driver subtype of the same kind, so
        /// NoCardDrive becomes DriverDrive; any other value comes back unchanged.
        /// </summary>
        public static EventSubtypes ConvertNoCardEventSubtypes(EventSubtypes eventSubtype)
        {
            EventSubtypes t = eventSubtype;

            switch (eventSubtype)
            {
                case EventSubtypes.NoCardWork:
                    t = EventSubtypes.DriverWork;
                    break;
                case EventSubtypes.NoCardPause:
                    t = EventSubtypes.DriverPause;
                    break;
                case EventSubtypes.NoCardDrive:
                    t = EventSubtypes.DriverDrive;
                    break;
                case EventSubtypes.NoCardStandby:
                    t = EventSubtypes.DriverStandby;
                    break;
            }

            return t;
        }

        public EventBase()
        {

        }

        public EventBase(EventSubtypes subType)
        {
            _subtype = subType;
        }

        public bool IsNoCard
        {
            get { return IsNoCardSubType(_subtype); }
        }

        /// <summary>
        /// Matches four subtypes by name, so it is a separate test from IsNoCardActivitySubType,
        /// which works on bit flags.
        /// </summary>
        public static bool IsNoCardSubType(EventSubtypes type)
        {
            return type == EventSubtypes.NoCardWork ||
                            type == EventSubtypes.NoCardDrive ||
                            type == EventSubtypes.NoCardStandby ||
                            type == EventSubtypes.NoCardPause;
        }



        public static bool IsNotManualCorrectionType(EventTypes type)
        { return (type != EventTypes.ManualCorrection); }

        /// <summary>
        /// Allow insert only for Vehicles
        /// </summary>
        public static bool IsVehicleType(EventTypes type)
        { return (type == EventTypes.Vehicle); }

        public bool IsActivity
        {
            get { return IsActivitySubType(_subtype); }
        }

        /// <summary>
        /// Values 1024 to 1279 (0x400 to 0x4FF) always have the 1024 bit set and vary only in the
        /// low eight bits, which the bit tests below rely on; Tima activities are accepted as well
        /// through IsTimaActivitySubType.
        /// </summary>
        public static bool IsActivitySubType(EventSubtypes subtype)
        {
            return ((int)subtype >= 1024 && (int)subtype <= 1279) ||
                    IsTimaActivitySubType(subtype);
        }

        public bool IsPause
        {
            get { return IsPauseSubType(_subtype); }
        }

        /// <summary>
        /// The mask 1048 is 1024+16+8, so only bits 8 and 16 decide: pause has neither (1024),
        /// standby has 8 (1032), work has 16 (1040) and drive has both (1048); TimaPause is
        /// accepted by name too.
        /// </summary>
        public static bool IsPauseSubType(EventSubtypes subtype)
        {
            return (IsActivitySubType(subtype) && ((int)subtype & 1048) == 1024) || (subtype == EventSubtypes.TimaPause);
        }

        public bool IsStandby
        {
            get { return IsStandbySubType(_subtype); }
        }

        public static bool IsStandbySubType(EventSubtypes subtype)
        {
            // Bit 8 set and bit 16 clear; for example 1033 & 1048 = 1032, so 1033 is a standby.
            return IsActivitySubType(subtype) && ((int)subtype & 1048) == 1032;
        }

        public bool IsWork
        {
            get { return IsWorkSubType(_subtype); }
        }

        public static bool IsWorkSubType(EventSubtypes subtype)
        {
            // For example 1041 & 1048 = 1040, so 1041 counts as work and not as pause; the two
            // Tima work subtypes are added by name.
            return (IsActivitySubType(subtype) && ((int)subtype & 1048) == 1040) ||
                        IsTimaWorkActivitySubType(subtype);
        }

        public bool IsDrive
        {
            get { return IsDriveSubType(_subtype); }
        }

        public static bool IsDriveSubType(EventSubtypes subtype)
        {
            // Both bits 8 and 16 set; for example 1050 & 1048 = 1048.
            return IsActivitySubType(subtype) && ((int)subtype & 1048) == 1048;
        }

        public bool IsCoDriverActivity
        {
            get { return IsCoDriverActivitySubType(_subtype); }
        }

        public static bool IsCoDriverActivitySubType(EventSubtypes subtype)
        {
            // The mask 0x480 is 1024+128, so inside the activity range this tests bit 128 alone;
            // for example 1176 (1024+128+16+8) passes as a drive with bit 128. IsSlot2SubType
            // builds on this.
            return IsActivitySubType(subtype) && ((int)subtype & 0x480) == 0x480;
        }

        public bool IsDayDistance
        {
            // Instance-only check with no static counterpart.
            get { return (_subtype == EventSubtypes.DayDistanceSlot1) || (_subtype == EventSubtypes.DayDistanceSlot2); }
        }

        public bool IsVuOdometerValue
        {
            get { return _subtype == EventSubtypes.VuOdometerValueBegin || _subtype == EventSubtypes.VuOdometerValueEnd; }
        }

        public bool IsRemovedActivity
        {
            get { return IsRemovedActivitySubType(_subtype); }
        }

        public static bool IsRemovedActivitySubType(EventSubtypes subtype)
        {
            // The mask 1056 is 1024+32, so any activity with bit 32 set counts as removed whatever
            // bit 64 holds; manual activities are therefore a subset of removed ones.
            return IsActivitySubType(subtype) && ((int)subtype & 1056) == 1056;
        }

        public bool IsManualActivity
        {
            get { return IsManualActivitySubType(_subtype); }
        }

        public static bool IsManualActivitySubType(EventSubtypes subtype)
        {
            // Needs bits 32 and 64 together (1120 = 1024+64+32); for example 1136 (1120+16) is a
            // manual work activity.
            return IsActivitySubType(subtype) && ((int)subtype & 1120) == 1120;
        }

        public bool IsIgnoredManualActivity
        {
            get { return IsIgnoredManualActivitySubType(_subtype); }
        }

        /// <summary>
        /// Matches three subtypes by name rather than by bit flags.
        /// </summary>
        public static bool IsIgnoredManualActivitySubType(EventSubtypes subtype)
        {
            return subtype == EventSubtypes.IgnoredManualWork ||
                        subtype == EventSubtypes.IgnoredManualDrive ||
                        subtype == EventSubtypes.IgnoredManualStandby;
        }

        public bool IsTeamActivity
        {
            get { return IsTeamActivitySubType(_subtype); }
        }

        public static bool IsTeamActivitySubType(EventSubtypes subtype)
        {
            // Bit 64 is set but the manual pair is incomplete, which means bit 32 is clear; 1112
            // (1024+64+16+8) qualifies, while 1120 does not.
            return IsActivitySubType(subtype) && IsManualActivitySubType(subtype) == false &&
                        ((int)subtype & 1088) == 1088;
        }

        public bool IsNoCardActivity
        {
            get { return IsNoCardActivitySubType(_subtype); }
        }

        public static bool IsNoCardActivitySubType(EventSubtypes subtype)
        {
            // Bit 32 is set but the manual pair is incomplete, which leaves bit 64 clear; for
            // example 1080 (1024+32+16+8) is a no-card drive.
            return IsRemovedActivitySubType(subtype) && !IsManualActivitySubType(subtype);
        }

        public bool IsFerryOrTrain
        {
            // Delegates to the static IsFerrySubTpye.
            get { return IsFerrySubTpye(_subtype); }
        }

        public bool IsInsertedActivity
        {
            get { return IsInsertedActivitySubType(_subtype); }
        }

        public static bool IsInsertedActivitySubType(EventSubtypes subtype)
        {
            // Every activity with bit 32 clear, so within the activity range each value is either
            // inserted or removed, never both.
            return (IsActivitySubType(subtype) && IsRemovedActivitySubType(subtype) == false);
        }

        public bool IsActivityBreaking(bool slot1Only)
        {
            return IsActivityBreakingSubType(_subtype, slot1Only);
        }

        /// <summary>
        /// Takes the slot-1 rule when slot1Only is true and the known-driver rule otherwise;
        /// IsActivityEndingSubType makes the same choice for ending events.
        /// </summary>
        public static bool IsActivityBreakingSubType(EventSubtypes subtype, bool slot1Only)
        {
            if (slot1Only)
                return IsSlot1ActivityBreakingSubType(subtype);
            else
                return IsKnownDriverActivityBreakingSubType(subtype);
        }

        public bool IsActivityEnding(bool slot1Only)
        {
            return IsActivityEndingSubType(_subtype, slot1Only);
        }

        public static bool IsActivityEndingSubType(EventSubtypes subtype, bool slot1Only)
        {
            if (slot1Only)
                return IsSlot1ActivityEndingSubType(subtype);
            else
                return IsKnownDriverActivityEndingSubType(subtype);
        }

        public bool IsKnownDriverActivity
        {
            get { return IsKnownDriverActivitySubType(_subtype); }
        }

        public static bool IsKnownDriverActivitySubType(EventSubtypes subtype)
        {
            // A no-card activity is always an activity, so this test and IsNoCardActivitySubType
            // split the activity range into two disjoint halves.
            return IsActivitySubType(subtype) && !IsNoCardActivitySubType(subtype);
        }

        public bool IsKnownDriverActivityBreaking
        {
            get { return IsKnownDriverActivityBreakingSubType(_subtype); }
        }

        public static bool IsKnownDriverActivityBreakingSubType(EventSubtypes subtype)
        {
            // Known-driver and no-card activities together cover every activity, so this reduces
            // to any activity or card withdrawal, minus Tima pause and work; card inserts never
            // count.
            return ((IsKnownDriverActivitySubType(subtype) ||                           //Aktivitäten eines Fahrers
                        IsNoCardActivitySubType(subtype) ||                             //Z43/Z44 Codefahrer Aktivitäten
                        IsCardWithdrawSubType(subtype))                                 //Z21/Z31 Karte Ausstecken
                        && !IsTimaActivitySubType(subtype));                            //TIMA Sachen ausschließen
        }

        public bool IsKnownDriverActivityEnding
        {
            get { return IsKnownDriverActivityEndingSubType(_subtype); }
        }

        public static bool IsKnownDriverActivityEndingSubType(EventSubtypes subtype)
        {
            // A pause that passes the breaking test (so not TimaPause), a no-card activity or a
            // card withdrawal ends an activity; a known driver's work, standby or drive breaks one
            // without ending it.
            return (IsPauseSubType(subtype) && IsKnownDriverActivityBreakingSubType(subtype))   //TIMA Pause Subtype kann nur auf KnownDrivers angewendet werden
                        || IsNoCardActivitySubType(subtype)                                     //Z43/Z44 Codefahrer Aktivitäten
                        || IsCardWithdrawSubType(subtype);                                      //Z21/Z31 Karte Ausstecken
        }

        public bool IsSlot1ActivityBreaking
        {
            get { return IsSlot1ActivityBreakingSubType(_subtype); }
        }

        public static bool IsSlot1ActivityBreakingSubType(EventSubtypes subtype)
        {
            // Takes any activity or card withdrawal that is neither slot 2 nor Tima, so values
            // with bit 128 and CardWithdrawTPlus2 are left out.
            return ((IsActivitySubType(subtype) || IsCardWithdrawSubType(subtype))
                        && !IsSlot2SubType(subtype))
                        && !IsTimaActivitySubType(subtype);
        }

        public bool IsSlot1ActivityEnding
        {
            get { return IsSlot1ActivityEndingSubType(_subtype); }
        }

        public static bool IsSlot1ActivityEndingSubType(EventSubtypes subtype)
        {
            // Uses the same slot and Tima filters as the breaking test but only for pauses and
            // withdrawals; for example 1024 ends an activity, while 1152 (1024+128, a slot-2
            // pause) does not.
            return ((IsPauseSubType(subtype)                                        //TIMA Pause Subtype kann nur auf Slot1Drivers angewendet werden
                        || IsCardWithdrawSubType(subtype))                          //Z21/Z31 Karte Ausstecken
                        && !IsSlot2SubType(subtype))
                        && !IsTimaActivitySubType(subtype);
        }

        public bool IsTachDiskActivityBreaking
        {
            get { return IsTachDiskActivityBreakingSubType(_subtype); }
        }

        public static bool IsTachDiskActivityBreakingSubType(EventSubtypes subtype)
        {
            // Takes activities with bit 32 clear, minus Tima activities; removed and manual
            // activities and card events do not break a tach disk activity.
            return IsInsertedActivitySubType(subtype) && !IsTimaActivitySubType(subtype);
        }

        public bool IsCardInsert
        {
            get { return IsCardInsertSubType(_subtype); }
        }

        public static bool IsCardInsertSubType(EventSubtypes subtype)
        {
            // Of these three subtypes, only CardInsertTPlus2 is treated as slot 2 by
            // IsSlot2SubType.
            return ((subtype == EventSubtypes.CardInsert) ||
                     (subtype == EventSubtypes.CardInsertTPlus) ||
                     subtype == EventSubtypes.CardInsertTPlus2);
        }

        public bool IsCardWithdraw
        {
            get { return IsCardWithdrawSubType(_subtype); }
        }

        public static bool IsCardWithdrawSubType(EventSubtypes subtype)
        {
            // All three subtypes pass the card-withdraw part of the breaking and ending tests, but
            // the slot-1 variants then drop CardWithdrawTPlus2 as slot 2.
            return ((subtype == EventSubtypes.CardWithdraw) ||
                        (subtype == EventSubtypes.CardWithdrawTPlus) ||
                        subtype == EventSubtypes.CardWithdrawTPlus2);
        }

        public bool IsPlaceBegin
        {
            get { return IsPlaceBeginSubType(_subtype); }
        }

        public static bool IsPlaceBeginSubType(EventSubtypes subtype)
        {
            return ((subtype == EventSubtypes.StartDailyWorkOutsideScope) ||
                        (subtype == EventSubtypes.StartDailyWork) ||
                        subtype == EventSubtypes.StartDailyWorkFerryOrTrain );
        }

        public bool IsPlaceEnd
        {
            get { return IsPlaceEndSubType(_subtype); }
        }

        public static bool IsPlaceEndSubType(EventSubtypes subtype)
        {
            return ((subtype == EventSubtypes.EndDailyWorkOutsideScope) ||
                        (subtype == EventSubtypes.EndDailyWork) ||
                        subtype == EventSubtypes.EndDailyWorkFerryOrTrain );
        }

        public bool IsScope
        {
            get { return IsScopeSubType(_subtype); }
        }

        public static bool IsScopeSubType(EventSubtypes subtype)
        {
            return (subtype == EventSubtypes.Scope) || (subtype == EventSubtypes.ScopeCorrected);
        }

        public static bool IsFerrySubTpye(EventSubtypes subtype)
        {
            // Includes the two removed-schedule ferry/train subtypes besides the passage begin and
            // end.
            return (subtype == EventSubtypes.FerryTrainPassageBegin) ||
                    (subtype == EventSubtypes.FerryTrainPassageEnd) ||
                    (subtype == EventSubtypes.RemovedScheduleFerryOrTrain) ||
                    (subtype == EventSubtypes.RemovedTeamScheduleFerryOrTrain);
        }

        public bool IsDatastandards
        {
            get { return IsDatastandardsSubType(_subtype); }
        }

        public static bool IsDatastandardsSubType(EventSubtypes subtype)
        {
            return (subtype == EventSubtypes.DatastandardEmail) ||
                    (subtype == EventSubtypes.DatastandardFax) ||
                    (subtype == EventSubtypes.DatastandardPhone) ||
                    (subtype == EventSubtypes.DatastandardOther);
        }

        public bool HasPositionInfo
        {
            get { return IsPositionSubType(_subtype); }
        }

        public static bool IsPositionSubType(EventSubtypes subtype)
        {
            // The six begin and end subtypes of IsPlaceSubType plus GNSSAccumulatedDriving.
            return ((subtype == EventSubtypes.StartDailyWork) ||
                (subtype == EventSubtypes.EndDailyWork) ||
                (subtype == EventSubtypes.StartDailyWorkOutsideScope) ||
                (subtype == EventSubtypes.EndDailyWorkOutsideScope) ||
                (subtype == EventSubtypes.GNSSAccumulatedDriving) ||
                (subtype == EventSubtypes.StartDailyWorkFerryOrTrain) ||
                (subtype == EventSubtypes.EndDailyWorkFerryOrTrain));
        }

        public bool IsTimaStamp
        {
            get { return IsTimaStampSubType(_subtype); }
        }

        public static bool IsTimaStampSubType(EventSubtypes subtype)
        {
            return (subtype == EventSubtypes.TimaStamp) || (subtype == EventSubtypes.TimaHandicapStamp);
        }

        public bool IsTimaWork
        {
            get { return IsTimaWorkActivitySubType(_subtype); }
        }

        public static bool IsTimaWorkActivitySubType(EventSubtypes subtype)
        {
            return (subtype == EventSubtypes.TimaWork) || (subtype == EventSubtypes.TimaWorkHandicap);
        }

        public bool IsTimaActivity
        {
            get { return IsTimaActivitySubType(_subtype); }
        }

        public static bool IsTimaActivitySubType(EventSubtypes subtype)
        {
            // IsActivitySubType accepts these, so a bit-based activity test counts them unless it
            // excludes them explicitly, as the breaking and ending tests do.
            return (subtype == EventSubtypes.TimaPause) || IsTimaWorkActivitySubType(subtype);
        }

        public bool IsTima
        {
            get { return IsTimaSubType(_subtype); }
        }

        public static bool IsTimaSubType(EventSubtypes subtype)
        {
            // Stamps are not activities, so IsActivityOrTimaSubType gains only the two stamps from
            // this test.
            return IsTimaStampSubType(subtype) || IsTimaActivitySubType(subtype);
        }

        public bool IsInsertOrWithdraw
        {
            get { return IsInsertOrWithdrawSubType(_subtype); }
        }

        public static bool IsInsertOrWithdrawSubType(EventSubtypes subtype)
        {
            return IsCardInsertSubType(subtype) || IsCardWithdrawSubType(subtype);
        }

        public bool IsPlace
        {
            get { return IsPlaceSubType(_subtype); }
        }

        public static bool IsPlaceSubType(EventSubtypes subtype)
        {
            return IsPlaceBeginSubType(subtype) || IsPlaceEndSubType(subtype);
        }

        public bool IsActivityOrTima
        {
            get { return IsActivityOrTimaSubType(_subtype); }
        }

        public static bool IsActivityOrTimaSubType(EventSubtypes subtype)
        {
            // IsActivitySubType already covers Tima activities, so the second term adds only
            // TimaStamp and TimaHandicapStamp.
            return IsActivitySubType(subtype) || IsTimaSubType(subtype);
        }

        /// <summary>
        /// From TPlus view point visualizable events
        /// </summary>
        public bool IsActivityRelevant
        {
            get { return IsActivityRelevantSubType(_subtype); }
        }

        /// <summary>
        /// From TPlus view point visualizable events
        /// </summary>
        public static bool IsActivityRelevantSubType(EventSubtypes subtype)
        {
            // Covers activities, Tima stamps and the six card insert and withdraw subtypes.
            return IsActivityOrTimaSubType(subtype) || IsInsertOrWithdrawSubType(subtype);
        }

        public bool IsSlot2
        {
            get { return IsSlot2SubType(_subtype); }
        }

        public static bool IsSlot2SubType(EventSubtypes subtype)
        {
            // Slot-1 tests use this to drop anything with bit 128 and the slot-2 card insert and
            // withdraw.
            return IsCoDriverActivitySubType(subtype) ||
                        (subtype == EventSubtypes.CardInsertTPlus2) ||
                        subtype == EventSubtypes.CardWithdrawTPlus2;
        }

        public bool IsActivityOrScope
        {
            get { return IsActivityOrScopeSubType(_subtype); }
        }

        public static bool IsActivityOrScopeSubType(EventSubtypes subtype)
        {
            return IsActivitySubType(subtype) || IsScopeSubType(subtype);
        }

        public bool IsActivityOrScopeOrInsertOrWithdraw
        {
            get { return IsActivityOrScopeOrInsertOrWithdrawSubType(_subtype); }
        }

        public static bool IsActivityOrScopeOrInsertOrWithdrawSubType(EventSubtypes subtype)
        {
            // Unlike IsActivityRelevantSubType, this test accepts no Tima stamps.
            return IsActivitySubType(subtype) || IsScopeSubType(subtype) || IsInsertOrWithdrawSubType(subtype);
        }

        public bool IsActivityOrDatastandards
        {
            get { return IsActivityOrDatastandardsSubType(_subtype); }
        }

        public static bool IsActivityOrDatastandardsSubType(EventSubtypes subtype)
        {
            return IsActivitySubType(subtype) || IsDatastandardsSubType(subtype);
        }

        public bool IsVisualizableActivity
        {
            get { return IsVisualizableActivitySubType(_subtype); }
        }

        /// <summary>
        /// From TPlus view point visualizable events
        /// </summary>
        public static bool IsVisualizableActivitySubType(EventSubtypes subtype)
        {
            // Starts from IsActivityRelevantSubType and adds a fixed list, so a new visualizable
            // subtype has to be listed here by name.
            return
                EventBase.IsActivityRelevantSubType(subtype) ||
                (subtype == EventSubtypes.StartDailyWork) ||
                (subtype == EventSubtypes.EndDailyWork) ||
                (subtype == EventSubtypes.StartDailyWorkFerryOrTrain) ||
                (subtype == EventSubtypes.EndDailyWorkFerryOrTrain) ||
                (subtype == EventSubtypes.BorderCrossing) ||
                (subtype == EventSubtypes.RemovedScheduleFerryOrTrain) ||
                (subtype == EventSubtypes.RemovedTeamScheduleFerryOrTrain) ||
                (subtype == EventSubtypes.FerryTrainPassageBegin) ||
                (subtype == EventSubtypes.FerryTrainPassageEnd) ||
                (subtype == EventSubtypes.Scope) ||
                (subtype == EventSubtypes.ScopeCorrected) ||
                (subtype == EventSubtypes.DatastandardEmail) ||
                (subtype == EventSubtypes.DatastandardFax) ||
                (subtype == EventSubtypes.DatastandardPhone) ||
                (subtype == EventSubtypes.DatastandardOther) ||
                (subtype == EventSubtypes.RegionLossChange) ||
                (subtype == EventSubtypes.RegionGainChange) ||
                (subtype == EventSubtypes.ManualCorrection) ||
                (subtype == EventSubtypes.ManualRestBegin) ||
                (subtype == EventSubtypes.ManualRestEnd) ||
                (subtype == EventSubtypes.SpeedOverOver100Slot1) ||
                (subtype == EventSubtypes.SpeedOverOver100Slot2) ||
                (subtype == EventSubtypes.SpeedOverUnder60Slot1) ||
                (subtype == EventSubtypes.SpeedOverUnder60Slot2) ||
                (subtype == EventSubtypes.TimaVuWork) ||
                (subtype == EventSubtypes.TimaVuResume) ||
                (subtype == EventSubtypes.TimaVuHandicapWork) ||
                (subtype == EventSubtypes.TimaVuHandicapResume) ||
                (subtype == EventSubtypes.TimaCorrection) ||
                (subtype == EventSubtypes.GNSSAccumulatedDriving) ||
                (subtype == EventSubtypes.SpecialConditions) ||
                (subtype == EventSubtypes.StartDailyWorkOutsideScope) ||
                (subtype == EventSubtypes.EndDailyWorkOutsideScope) ||
                (subtype == EventSubtypes.VuActivityDailyTachoFormatPresence) ||
                (subtype == EventSubtypes.LoadUnloadOperation);
        }

        public bool IsSpeed
        {
            get { return IsSpeedSubType(_subtype); }
        }

        public static bool IsSpeedSubType(EventSubtypes subtype)
        {
            // All but VuTransferedSpeedData are also in the visualizable list.
            return (subtype == EventSubtypes.VuTransferedSpeedData) ||
                    (subtype == EventSubtypes.SpeedOverOver100Slot1) ||
                    (subtype == EventSubtypes.SpeedOverOver100Slot2) ||
                    (subtype == EventSubtypes.SpeedOverUnder60Slot1) ||
                    (subtype == EventSubtypes.SpeedOverUnder60Slot2);
        }

        /// <summary>
        /// Splits on ';' and takes part 0 for Vehicle events and part 1 otherwise, cutting
        /// everything from the first '('. For a non-Vehicle event, "12345;AB(x)" gives "AB", null
        /// or too few parts give null, and "12345;" gives an empty string.
        /// </summary>
        public static string GetCountryCodeFromEventValue(string eventValue, EventTypes eventType)
        {
            string countryCode = null;
            string[] regionInfo = eventValue?.Split(';');
            int countryCodeIndex = eventType == EventTypes.Vehicle ? 0 : 1;

            if (regionInfo != null && regionInfo.Length > countryCodeIndex)
            {
                countryCode = regionInfo[countryCodeIndex];

                int pos = countryCode.IndexOf('(');

                // A '(' at index 0 gives pos 0, so nothing is cut and the part is returned whole.
                if (pos > 0)
                {
                    countryCode = countryCode.Substring(0, pos);
                }
            }

            return countryCode;
        }

        /// <summary>
        /// Builds the eventValue which is stored in T_EVENT_DATA for the country-entry- or change event.
        /// All eventValues are formatted like [0-9]*;[A-Z][A-Z];.*
        /// Due to some bugs in TPlus or VU workarounds some events shows [0-9]; which means kilometers + ";"
        /// </summary>
        public static string BuildCountryEntryEventValue(string countryCode, int km)
        {
            // For example km 12345 and "AB" give "12345;AB", which GetCountryCodeFromEventValue
            // reads back at index 1 for non-Vehicle events; a null code gives "12345;".
            return string.Format("{0};{1}", km, countryCode);
        }

        public static string GetCountryIsoCodeFromEventValue(string eventValue, EventTypes eventType)
        {
            string oldCountryCode = GetCountryCodeFromEventValue(eventValue, eventType);

            // Null or empty codes, such as the empty part from "12345;", return null without
            // calling NationCodes.GetIso3Letter.
            if (!string.IsNullOrEmpty(oldCountryCode))
            {
                return NationCodes.GetIso3Letter(oldCountryCode);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// gets the corrected date time for events. Slot events need a special treatment because the 
        /// represented activity must be between their start and End time. Therefore their seconds are
        /// replaced by an offset of ten milliseconds per second.
        /// </summary>
        /// <param name="subtype">event subtype</param>
        /// <param name="dateTime">eventDate</param>
        /// <returns>The corrected event time</returns>
        public static DateTime GetCorrectedTimeForActivityEvent(EventSubtypes subtype, DateTime dateTime)
        {
            // Each whole second becomes ten milliseconds, so 10:15:42 turns into 10:15:00.420 and
            // 59 seconds gives 590 ms within the same minute. Existing milliseconds stay and the
            // offset is added to them. Times on a full minute and non-activity subtypes are
            // returned unchanged.
            if (dateTime.Second > 0 && IsActivitySubType(subtype))
                return dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(dateTime.Second * 10);
            return dateTime;
        }
    }
}
