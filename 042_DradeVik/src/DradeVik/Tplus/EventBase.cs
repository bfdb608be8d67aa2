using System;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus {
    [Serializable]
    public class EventBase {
        protected EventSubtypes _subtype;

        public virtual EventSubtypes EventSubType {
            get { return _subtype; }
            set { _subtype = value; }
        }

        public EventBase() {}

        public EventBase(EventSubtypes subType) {
            _subtype = subType;
        }

        /// <summary>
        /// Only the four no-card subtypes are mapped to their driver counterparts. Every other
        /// subtype, including the Tima and team subtypes, is returned unchanged.
        /// </summary>
        public static EventSubtypes ConvertNoCardEventSubtypes(EventSubtypes eventSubtype)
        {
            EventSubtypes subtype = eventSubtype;
            switch (eventSubtype)
            {
                case EventSubtypes.NoCardWork: subtype = EventSubtypes.DriverWork; break;
                case EventSubtypes.NoCardPause: subtype = EventSubtypes.DriverPause; break;
                case EventSubtypes.NoCardDrive: subtype = EventSubtypes.DriverDrive; break;
                case EventSubtypes.NoCardStandby: subtype = EventSubtypes.DriverStandby; break;
            }
            return subtype;
        }

        /// <summary>
        /// Überprüft ob der Event zu einer No-Card-Aktivität gehört
        /// </summary>
        public bool IsNoCard { get { return IsNoCardSubType(_subtype); } }

        /// <summary>
        /// Überprüft ob ein Subtype zu einer No-Card-Aktivität gehört
        /// </summary>
        public static bool IsNoCardSubType(EventSubtypes type) {
            return type == EventSubtypes.NoCardWork ||
                   type == EventSubtypes.NoCardDrive ||
                   type == EventSubtypes.NoCardStandby ||
                   type == EventSubtypes.NoCardPause;
        }

        public static bool IsNotManualCorrectionType(EventTypes type) {
            return type != EventTypes.ManualCorrection;
        }

        public static bool IsVehicleType(EventTypes type) {
            return type == EventTypes.Vehicle;
        }

        /// <summary>
        /// Überprüfen, ob der EvenSubtyp eines Fahrer Events zu einer Aktivität gehört
        /// </summary>
        public bool IsActivity { get { return IsActivitySubType(_subtype); } }

        /// <summary>
        /// Prüfen ob ein Subtype eine Aktivität ist
        /// </summary>
        public static bool IsActivitySubType(EventSubtypes subtype) {
            // The activity subtypes are the contiguous block 1024..1279 (0x400..0x4FF) plus the
            // Tima pause and work subtypes. All the flag tests below rely on this block, so a new
            // activity subtype has to be numbered inside it.
            return (ushort) subtype >= 1024 && (ushort) subtype <= 1279 || IsTimaActivitySubType(subtype);
        }

        /// <summary>
        /// Überprüfen, ob der EvenSubtyp eines Fahrer Events zu einer Pause gehört
        /// </summary>
        public bool IsPause { get { return IsPauseSubType(_subtype); } }

        /// <summary>
        /// Prüfen ob ein Subtype eine Pause ist
        /// </summary>
        public static bool IsPauseSubType(EventSubtypes subtype) {
            // DriverDrive is used here as a mask that selects the activity kind within an activity
            // subtype. A kind equal to the DriverPause bits means pause, whatever the driver,
            // team, co-driver, manual or no-card bits are. TimaPause lies outside the block and is
            // added explicitly.
            return (IsActivitySubType(subtype) && (subtype & EventSubtypes.DriverDrive) == EventSubtypes.DriverPause) ||
                subtype == EventSubtypes.TimaPause;
        }

        /// <summary>
        /// Überprüfen, ob der EvenSubtyp eines Fahrer Events zu einer Bereitschaft gehört
        /// </summary>
        public bool IsStandby { get { return IsStandbySubType(_subtype); } }

        /// <summary>
        /// Prüfen ob ein Subtype Bereitschaft ist
        /// </summary>
        public static bool IsStandbySubType(EventSubtypes subtype) {
            // This is a double negation, so it is the same as "activity and masked kind equals
            // DriverStandby". Unlike pause and work, no Tima subtype is counted here.
            return !(!IsActivitySubType(subtype) || (subtype & EventSubtypes.DriverDrive) != EventSubtypes.DriverStandby);
        }

        /// <summary>
        /// Überprüfen, ob der EvenSubtyp eines Fahrer Events zu Arbeit gehört
        /// </summary>
        public bool IsWork { get { return IsWorkSubType(_subtype); } }

        /// <summary>
        /// Prüfen ob ein Subtype Arbeit ist
        /// </summary>
        public static bool IsWorkSubType(EventSubtypes subtype) {
            // This uses the same kind mask as IsPauseSubType. The Tima work subtypes (start and
            // continued) also count as work even though they lie outside the numeric block.
            return (IsActivitySubType(subtype) && (subtype & EventSubtypes.DriverDrive) == EventSubtypes.DriverWork) ||
                IsTimaWorkActivitySubType(subtype);
        }

        /// <summary>
        /// Überprüfen, ob der EvenSubtyp eines Fahrer Events zum Fahren gehört
        /// </summary>
        public bool IsDrive { get { return IsDriveSubType(_subtype); } }

        /// <summary>
        /// Prüfen ob ein Subtype Fahren ist
        /// </summary>
        public static bool IsDriveSubType(EventSubtypes subtype) {
            // This is equivalent to "activity and all DriverDrive bits set". Tima subtypes can
            // never match, because none of them is a drive.
            return !(!IsActivitySubType(subtype) || (subtype & EventSubtypes.DriverDrive) != EventSubtypes.DriverDrive);
        }

        /// <summary>
        /// Überprüfen, ob der EvenSubtyp eines Fahrer Events zum Fahrer oder zum CoFahrer gehört
        /// </summary>
        public bool IsCoDriverActivity { get { return IsCoDriverActivitySubType(_subtype); } }

        /// <summary>
        /// Prüfen ob ein Subtype dem Beifahrer gehört
        /// </summary>
        public static bool IsCoDriverActivitySubType(EventSubtypes subtype) {
            // CoDriverPause is treated as a flag bit inside activity subtypes. Every co-driver
            // activity, whatever its kind, has all of its bits set. IsSlot2SubType depends on
            // this.
            return IsActivitySubType(subtype) && (subtype & EventSubtypes.CoDriverPause) == EventSubtypes.CoDriverPause;
        }

        public bool IsDayDistance {
            // Both the daily distance and the distance up to a point count as day distance.
            get { return _subtype == EventSubtypes.DayDistance || _subtype == EventSubtypes.DayDistanceUpTo; }
        }

        public bool IsVuOdometerValue {
            get {
                return _subtype == EventSubtypes.VuOdometerValueAtMidnight ||
                       _subtype == EventSubtypes.VuOdometerValueUpTo;
            }
        }

        /// <summary>
        /// Überprüft ob der Event zu einer RemovedActivity gehört
        /// </summary>
        public bool IsRemovedActivity {
            get { return IsRemovedActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer RemovedActivity gehört
        /// </summary>
        public static bool IsRemovedActivitySubType(EventSubtypes subtype) {
            // NoCardPause serves as the "removed" flag. Both no-card and manual-removed activities
            // carry it, and IsNoCardActivitySubType separates them using the manual flag.
            return IsActivitySubType(subtype) && (subtype & EventSubtypes.NoCardPause) == EventSubtypes.NoCardPause;
        }

        /// <summary>
        /// Überprüft ob der Event zu einer ManualActivity gehört
        /// </summary>
        public bool IsManualActivity {
            get { return IsManualActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer ManualActivity gehört
        /// </summary>
        public static bool IsManualActivitySubType(EventSubtypes subtype) {
            // ManualPause serves as the manual flag. It is checked before the team flag in
            // IsTeamActivitySubType, so a subtype carrying both bit groups is not treated as a
            // team activity.
            return IsActivitySubType(subtype) && (subtype & EventSubtypes.ManualPause) == EventSubtypes.ManualPause;
        }

        /// <summary>
        /// Überprüft ob der Event zu einer IgnoredManualActivity gehört
        /// </summary>
        public bool IsIgnoredManualActivity {
            get { return IsIgnoredManualActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer IgnoredManualActivity gehört
        /// </summary>
        public static bool IsIgnoredManualActivitySubType(EventSubtypes subtype) {
            // These are exact matches, not flag tests. Ignored manual drive is not included.
            return subtype == EventSubtypes.IgnoredManualPause ||
                   subtype == EventSubtypes.IgnoredManualStandby ||
                   subtype == EventSubtypes.IgnoredManualWork;
        }


        /// <summary>
        /// Überprüft ob der Event zu einer TeamActivity gehört
        /// </summary>
        public bool IsTeamActivity {
            get { return IsTeamActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer TeamActivity gehört
        /// </summary>
        public static bool IsTeamActivitySubType(EventSubtypes subtype) {
            // Manual activities are excluded first because their bits can overlap the TeamPause
            // mask.
            return IsActivitySubType(subtype)
                   && IsManualActivitySubType(subtype) == false
                   && (subtype & EventSubtypes.TeamPause) == EventSubtypes.TeamPause;
        }

        /// <summary>
        /// Überprüft ob der Event zu einer NoCardActivity gehört
        /// </summary>
        public bool IsNoCardActivity {
            get { return IsNoCardActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer NoCardActivity gehört
        /// </summary>
        public static bool IsNoCardActivitySubType(EventSubtypes subtype) {
            // Removed but not manual means no-card. Manual activities that carry the removed flag
            // are left out.
            return IsRemovedActivitySubType(subtype) && IsManualActivitySubType(subtype) == false;
        }

        /// <summary>
        /// Both manual and automatic ferry or train passages count, including the manual delete
        /// subtype.
        /// </summary>
        public bool IsFerryOrTrain { get { return IsFerrySubTpye(_subtype); } }

        /// <summary>
        /// Überprüft ob der Event zu einer InsertedActivity gehört
        /// </summary>
        public bool IsInsertedActivity {
            get { return IsInsertedActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer InsertedActivity gehört
        /// </summary>
        public static bool IsInsertedActivitySubType(EventSubtypes subtype) {
            // Inserted means any activity without the removed flag, so Tima activities count as
            // inserted here. IsTachDiskActivityBreakingSubType strips them off again.
            return IsActivitySubType(subtype) && IsRemovedActivitySubType(subtype) == false;
        }

        /// <summary>
        /// Überprüft ob der Event eine Aktivität beendet
        /// </summary>
        public bool IsActivityBreaking(bool slot1Only) {
            return IsActivityBreakingSubType(_subtype, slot1Only);
        }

        /// <summary>
        /// The slot1Only argument chooses between the slot-1 rules and the slot-agnostic
        /// known-driver rules. The two sets differ, for example no-card activities of kinds other
        /// than pause.
        /// </summary>
        public static bool IsActivityBreakingSubType(EventSubtypes subtype, bool slot1Only) {
            if (slot1Only)
                return IsSlot1ActivityBreakingSubType(subtype);
            return IsKnownDriverActivityBreakingSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event eine Aktivität beendet
        /// </summary>
        public bool IsActivityEnding(bool slot1Only) {
            return IsActivityEndingSubType(_subtype, slot1Only);
        }

        public static bool IsActivityEndingSubType(EventSubtypes subtype, bool slot1Only) {
            if (slot1Only)
                return IsSlot1ActivityEndingSubType(subtype);
            return IsKnownDriverActivityEndingSubType(subtype);
        }

        public bool IsKnownDriverActivity {
            get { return IsKnownDriverActivitySubType(_subtype); }
        }

        public static bool IsKnownDriverActivitySubType(EventSubtypes subtype) {
            return IsActivitySubType(subtype) && IsNoCardActivitySubType(subtype) == false;
        }

        /// <summary>
        /// Überprüft ob der Event eine Aktivität beendet
        /// </summary>
        public bool IsKnownDriverActivityBreaking {
            get { return IsKnownDriverActivityBreakingSubType(_subtype); }
        }

        public static bool IsKnownDriverActivityBreakingSubType(EventSubtypes subtype) {
            // No-card activities are listed explicitly because IsKnownDriverActivitySubType
            // excludes them, yet they still break an activity. Card withdrawals break one as well.
            // Tima activities never do.
            return ((IsKnownDriverActivitySubType(subtype) ||
                     IsNoCardActivitySubType(subtype) ||
                     IsCardWithdrawSubType(subtype))
                    && IsTimaActivitySubType(subtype) == false);
        }

        /// <summary>
        /// Überprüft ob der Event eine Aktivität beendet
        /// </summary>
        public bool IsKnownDriverActivityEnding {
            get { return IsKnownDriverActivityEndingSubType(_subtype); }
        }

        public static bool IsKnownDriverActivityEndingSubType(EventSubtypes subtype) {
            // The operator && binds tighter than ||, so only the pause term is limited to known,
            // non-Tima subtypes. No-card activities and card withdrawals end an activity whatever
            // their kind.
            return IsPauseSubType(subtype) && IsKnownDriverActivityBreakingSubType(subtype) ||
                   IsNoCardActivitySubType(subtype) ||
                   IsCardWithdrawSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event zu den Activitäen des Slot 1 gehört
        /// </summary>
        public bool IsSlot1ActivityBreaking {
            get { return IsSlot1ActivityBreakingSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu den Activitäen des Slot 1 gehört
        /// </summary>
        public static bool IsSlot1ActivityBreakingSubType(EventSubtypes subtype) {
            // Only slot 1 counts here, so co-driver activities and slot-2 card events are
            // excluded. This differs from IsKnownDriverActivityBreakingSubType, which ignores
            // slots.
            return (IsActivitySubType(subtype) ||
                    IsCardWithdrawSubType(subtype)) &&
                   IsSlot2SubType(subtype) == false &&
                   IsTimaActivitySubType(subtype) == false;
        }

        /// <summary>
        /// Überprüft ob der Event zu den Activitäen des Slot 1 gehört
        /// </summary>
        public bool IsSlot1ActivityEnding {
            get { return IsSlot1ActivityEndingSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu den Activitäen des Slot 1 gehört
        /// </summary>
        public static bool IsSlot1ActivityEndingSubType(EventSubtypes subtype) {
            // Like the slot-1 breaking test, but only pauses and withdrawals end an activity. A
            // no-card activity does not end one unless it is a pause.
            return (IsPauseSubType(subtype) ||
                    IsCardWithdrawSubType(subtype)) &&
                   IsSlot2SubType(subtype) == false &&
                   IsTimaActivitySubType(subtype) == false;
        }

        /// <summary>
        /// Überprüft ob der Event eine eingefügte Aktivität ohne Zeitanker ist
        /// </summary>
        public bool IsTachDiskActivityBreaking {
            get { return IsTachDiskActivityBreakingSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp eine eingefügte Aktivität ohne Zeitanker ist
        /// </summary>
        public static bool IsTachDiskActivityBreakingSubType(EventSubtypes subtype) {
            return IsInsertedActivitySubType(subtype) &&
                   IsTimaActivitySubType(subtype) == false;
        }

        public bool IsCardInsert {
            get { return IsCardInsertSubType(_subtype); }
        }

        public static bool IsCardInsertSubType(EventSubtypes subtype) {
            // A vehicle first use counts as a card insertion for slot 1 purposes, because it is
            // not a slot-2 subtype.
            return subtype == EventSubtypes.VehicleFirstUse ||
                   subtype == EventSubtypes.CardInsertionSlot1 ||
                   subtype == EventSubtypes.CardInsertionSlot2;
        }

        public bool IsCardWithdraw {
            get { return IsCardWithdrawSubType(_subtype); }
        }

        public static bool IsCardWithdrawSubType(EventSubtypes subtype) {
            // A vehicle last use counts as a withdrawal, so it also breaks and ends activities.
            return subtype == EventSubtypes.VehicleLastUse ||
                   subtype == EventSubtypes.CardWithdrawalSlot1 ||
                   subtype == EventSubtypes.CardWithdrawalSlot2;
        }

        public bool IsPlaceBegin {
            get { return IsPlaceBeginSubType(_subtype); }
        }

        public static bool IsPlaceBeginSubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.PlaceEntryBegin ||
                   subtype == EventSubtypes.ByVuPlaceEntryBegin ||
                   subtype == EventSubtypes.ManualPlaceEntryBegin;
        }

        public bool IsPlaceEnd {
            get { return IsPlaceEndSubType(_subtype); }
        }

        public static bool IsPlaceEndSubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.PlaceEntryEnd ||
                   subtype == EventSubtypes.ByVuPlaceEntryEnd ||
                   subtype == EventSubtypes.ManualPlaceEntryEnd;
        }

        public bool IsScope {
            get { return IsScopeSubType(_subtype); }
        }

        public static bool IsScopeSubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.ControlDeviceNotRequiredBegin ||
                   subtype == EventSubtypes.ControlDeviceNotRequiredEnd;
        }

        public static bool IsFerrySubTpye(EventSubtypes subtype) {
            return subtype == EventSubtypes.FerryTrainPassageManual ||
                   subtype == EventSubtypes.FerryTrainPassageManualDelete ||
                   subtype == EventSubtypes.FerryTrainPassageBegin ||
                   subtype == EventSubtypes.FerryTrainPassageEnd;
        }

        public bool IsDatastandards {
            get { return IsDatastandardsSubType(_subtype); }
        }

        public static bool IsDatastandardsSubType(EventSubtypes subtype) {
            // Both the register and unregister midnight subtypes count, each including its follow
            // variant.
            return subtype == EventSubtypes.RegisterMidnight ||
                   subtype == EventSubtypes.RegisterMidnightFollow ||
                   subtype == EventSubtypes.UnregisterMidnight ||
                   subtype == EventSubtypes.UnregisterMidnightFollow;
        }

        public bool HasPositionInfo {
            get { return IsPositionSubType(_subtype); }
        }

        /// <summary>
        /// This list differs from IsPlaceSubType: it also includes GNSS accumulated driving.
        /// </summary>
        public static bool IsPositionSubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.PlaceEntryBegin ||
                   subtype == EventSubtypes.PlaceEntryEnd ||
                   subtype == EventSubtypes.ManualPlaceEntryBegin ||
                   subtype == EventSubtypes.ManualPlaceEntryEnd ||
                   subtype == EventSubtypes.GNSSAccumulatedDriving ||
                   subtype == EventSubtypes.ByVuPlaceEntryBegin ||
                   subtype == EventSubtypes.ByVuPlaceEntryEnd;
        }

        /// <summary>
        /// Überprüft ob der Event zu einem Zeitanker gehört
        /// </summary>
        public bool IsTimaStamp {
            get { return IsTimaStampSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype zu einem Zeitanker gehört
        /// </summary>
        public static bool IsTimaStampSubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.TimaStamp ||
                   subtype == EventSubtypes.TimaDeletedStamp;
        }

        /// <summary>
        /// Überprüft ob der Event eine Zeitanker-Arbeitsaktivität ist
        /// </summary>
        public bool IsTimaWork {
            get { return IsTimaWorkActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype eine Zeitanker-Arbeitsaktivität ist
        /// </summary>
        public static bool IsTimaWorkActivitySubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.TimaWorkStart ||
                   subtype == EventSubtypes.TimaWorkContinued;
        }

        /// <summary>
        /// Überprüft ob der Event eine Zeitanker-Aktivität ist
        /// </summary>
        public bool IsTimaActivity {
            get { return IsTimaActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype eine Zeitanker-Aktivität ist
        /// </summary>
        public static bool IsTimaActivitySubType(EventSubtypes subtype) {
            return subtype == EventSubtypes.TimaPause ||
                   IsTimaWorkActivitySubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event eine Zeitanker Aktivität oder ein Zeitanker ist
        /// </summary>
        public bool IsTima {
            get { return IsTimaSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype eine Zeitanker Aktivität oder ein Zeitanker ist
        /// </summary>
        public static bool IsTimaSubType(EventSubtypes subtype) {
            return IsTimaStampSubType(subtype) || IsTimaActivitySubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event ein Insert oder Withdraw ist
        /// </summary>
        public bool IsInsertOrWithdraw {
            get { return IsInsertOrWithdrawSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype ein Insert oder Withdraw ist
        /// </summary>
        public static bool IsInsertOrWithdrawSubType(EventSubtypes subtype) {
            return IsCardInsertSubType(subtype) || IsCardWithdrawSubType(subtype);
        }

        public bool IsPlace {
            get { return IsPlaceSubType(_subtype); }
        }

        public static bool IsPlaceSubType(EventSubtypes subtype) {
            return IsPlaceBeginSubType(subtype) || IsPlaceEndSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event eine Aktivität oder ein Zeitanker-Event ist
        /// </summary>
        public bool IsActivityOrTima {
            get { return IsActivityOrTimaSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype eine Aktivität oder ein Zeitanker-Event ist
        /// </summary>
        public static bool IsActivityOrTimaSubType(EventSubtypes subtype) {
            return IsActivitySubType(subtype) || IsTimaSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event eine Aktivität, ein Zeitanker-Event, ein Insert oder Withdraw ist
        /// </summary>
        public bool IsActivityRelevant {
            get { return IsActivityRelevantSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob ein Subtype eine Aktivität, ein Zeitanker-Event, ein Insert oder Withdraw ist
        /// </summary>
        public static bool IsActivityRelevantSubType(EventSubtypes subtype) {
            return IsActivityOrTimaSubType(subtype) || IsInsertOrWithdrawSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event für den Slot 2 ist
        /// </summary>
        public bool IsSlot2 {
            get { return IsSlot2SubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp für den Slot 2 ist
        /// </summary>
        public static bool IsSlot2SubType(EventSubtypes subtype) {
            // Slot-2 membership comes from the co-driver flag for activities, and from the
            // explicit slot-2 subtypes for card events. VehicleFirstUse and VehicleLastUse are
            // never counted as slot 2.
            return IsCoDriverActivitySubType(subtype) ||
                   subtype == EventSubtypes.CardInsertionSlot2 ||
                   subtype == EventSubtypes.CardWithdrawalSlot2;
        }

        /// <summary>
        /// Überprüft ob der Event zu einer Aktivität oder einem IsScope gehört
        /// </summary>
        public bool IsActivityOrScope {
            get { return IsActivityOrScopeSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer Aktivität oder einem IsScope gehört
        /// </summary>
        public static bool IsActivityOrScopeSubType(EventSubtypes subtype) {
            return IsActivitySubType(subtype) || IsScopeSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event zu einer Aktivität, einem IsScope, einem Insert oder Withdraw gehört
        /// </summary>
        public bool IsActivityOrScopeOrInsertOrWithdraw {
            get { return IsActivityOrScopeOrInsertOrWithdrawSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer Aktivität, einem Scope, einem Insert oder Withdraw gehört
        /// </summary>
        public static bool IsActivityOrScopeOrInsertOrWithdrawSubType(EventSubtypes subtype) {
            return IsActivitySubType(subtype) || IsScopeSubType(subtype) || IsInsertOrWithdrawSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event zu einer Aktivität oder einem Datenstandards Event gehört
        /// </summary>
        public bool IsActivityOrDatastandards {
            get { return IsActivityOrDatastandardsSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer Aktivität oder einem Datenstandards Event gehört
        /// </summary>
        public static bool IsActivityOrDatastandardsSubType(EventSubtypes subtype) {
            return IsActivitySubType(subtype) || IsDatastandardsSubType(subtype);
        }

        /// <summary>
        /// Überprüft ob der Event zu den in einer Aktivität dargestellten Event gehört
        /// </summary>
        public bool IsVisualizableActivity {
            get { return IsVisualizableActivitySubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu den in einer Aktivität dargestellten Event gehört
        /// </summary>
        public static bool IsVisualizableActivitySubType(EventSubtypes subtype) {
            // Everything that is activity-relevant (activities, Tima events, insertions and
            // withdrawals) is visualizable, plus the listed place, ferry, scope, midnight,
            // overlap, attestation, speed and control subtypes.
            return IsActivityRelevantSubType(subtype) || subtype == EventSubtypes.PlaceEntryBegin ||
                   subtype == EventSubtypes.PlaceEntryEnd ||
                   subtype == EventSubtypes.ByVuPlaceEntryBegin ||
                   subtype == EventSubtypes.ByVuPlaceEntryEnd ||
                   subtype == EventSubtypes.BorderCrossing ||
                   subtype == EventSubtypes.ManualPlaceEntryBegin ||
                   subtype == EventSubtypes.ManualPlaceEntryEnd ||
                   subtype == EventSubtypes.FerryTrainPassageBegin ||
                   subtype == EventSubtypes.FerryTrainPassageEnd ||
                   subtype == EventSubtypes.FerryTrainPassageManual ||
                   subtype == EventSubtypes.FerryTrainPassageManualDelete ||
                   subtype == EventSubtypes.ControlDeviceNotRequiredBegin ||
                   subtype == EventSubtypes.ControlDeviceNotRequiredEnd ||
                   subtype == EventSubtypes.RegisterMidnight ||
                   subtype == EventSubtypes.RegisterMidnightFollow ||
                   subtype == EventSubtypes.UnregisterMidnight ||
                   subtype == EventSubtypes.UnregisterMidnightFollow ||
                   subtype == EventSubtypes.TachoTimeOverlapBegin ||
                   subtype == EventSubtypes.TachoTimeOverlapEnd ||
                   subtype == EventSubtypes.FuellData ||
                   subtype == EventSubtypes.AttestationBegin ||
                   subtype == EventSubtypes.AttestationEnd ||
                   subtype == EventSubtypes.SvaHiResSpeed0Speed ||
                   subtype == EventSubtypes.SvaHiResSpeedAccGt3mps2 ||
                   subtype == EventSubtypes.SvaHiResSpeed0SpeedPre ||
                   subtype == EventSubtypes.SvaHiResSpeedAccGt3mps2Pre ||
                   subtype == EventSubtypes.SvaInputPin1High ||
                   subtype == EventSubtypes.SvaInputPin1Low ||
                   subtype == EventSubtypes.SvaInputPin2High ||
                   subtype == EventSubtypes.SvaInputPin2Low ||
                   subtype == EventSubtypes.EhDepartureControl ||
                   subtype == EventSubtypes.GNSSAccumulatedDriving ||
                   subtype == EventSubtypes.ControlActivity ||
                   subtype == EventSubtypes.VuControlActivity ||
                   subtype == EventSubtypes.LoadUnloadOperation;
        }

        /// <summary>
        /// Überprüft ob der Event zu den Geschwindigkeits-Messwerten gehört
        /// </summary>
        public bool IsSpeed {
            get { return IsSpeedSubType(_subtype); }
        }

        /// <summary>
        /// Prüft, ob der Subtyp zu einer den Geschwindigkeits-Messwerten gehört
        /// </summary>
        public static bool IsSpeedSubType(EventSubtypes subtype) {
            // The VU detailed speed block is counted as speed but is not among the visualizable
            // subtypes. The high-resolution speed subtypes are both.
            return subtype == EventSubtypes.VuDetailedSpeedBlockRecord ||
                   subtype == EventSubtypes.SvaHiResSpeed0Speed ||
                   subtype == EventSubtypes.SvaHiResSpeedAccGt3mps2 ||
                   subtype == EventSubtypes.SvaHiResSpeed0SpeedPre ||
                   subtype == EventSubtypes.SvaHiResSpeedAccGt3mps2Pre;
        }

        /// <summary>
        /// This lists the same six subtypes that IsPlaceSubType accepts.
        /// </summary>
        public static readonly EventSubtypes[] PlaceEntryEventSubTypes = new[] {
                                                                                    EventSubtypes.PlaceEntryBegin, EventSubtypes.PlaceEntryEnd,
                                                                                    EventSubtypes.ByVuPlaceEntryBegin, EventSubtypes.ByVuPlaceEntryEnd,
                                                                                    EventSubtypes.ManualPlaceEntryBegin, EventSubtypes.ManualPlaceEntryEnd,
                                                                                };

        /// <summary>
        /// This covers driver and team activities of all four kinds plus all insert and withdraw
        /// subtypes. It contains no co-driver, manual, no-card or Tima subtypes.
        /// </summary>
        public static readonly EventSubtypes[] InsertedEventSubTypes = new[] {
            EventSubtypes.DriverPause,EventSubtypes.DriverStandby,EventSubtypes.DriverWork,
            EventSubtypes.DriverDrive, EventSubtypes.TeamPause, EventSubtypes.TeamStandby,
            EventSubtypes.TeamWork, EventSubtypes.TeamDrive, EventSubtypes.VehicleFirstUse,
            EventSubtypes.VehicleLastUse, EventSubtypes.CardInsertionSlot1,
            EventSubtypes.CardWithdrawalSlot1, EventSubtypes.CardInsertionSlot2, EventSubtypes.CardWithdrawalSlot2
        };

        /// <summary>
        /// Liest den Ländercode aus dem Eventvalue eines Landeintrag-Events
        /// </summary>
        public static string GetCountryCodeFromEventValue(string eventValue, EventTypes eventType) {
            // The event value is split on ';'. Vehicle events keep the country in field 0, all
            // other events in field 1. For example, "1234;D(abc)" for a non-vehicle event gives
            // "D". A null value, or too few fields, gives null.
            String countryCode = null;
            var s = eventValue?.Split(';');
            int index = (eventType == EventTypes.Vehicle ? 0 : 1);
            if ((s != null) && (s.Length > index)) {
                countryCode = s[index];
                int pos = countryCode.IndexOf('(');
                // Only text before a '(' at position 1 or later is cut off. A value that starts
                // with '(' is returned whole.
                if (pos > 0)
                    countryCode = countryCode.Substring(0, pos);
            }
            return countryCode;
        }

        /// <summary>
        /// Erstellt den Eventvalue für den begin und End eines Landeintrag-Events
        /// </summary>
        public static string BuildCountryEntryEventValue(string countryCode, int km) {
            // The result is kilometres first, then the country, so reading it back with a
            // non-vehicle event type finds the country at index 1. For example, 1234 and "D" give
            // "1234;D".
            return string.Format("{0};{1}", km, countryCode);
        }

        public static string GetCountryIsoCodeFromEventValue(string eventValue, EventTypes eventType) {
            string countryCode = GetCountryCodeFromEventValue(eventValue, eventType);
            // A null, an empty string or a missing field returns null without calling the
            // nation-code lookup.
            if (string.IsNullOrEmpty(countryCode) == false)
                return NationCodes.GetIso3Letter(countryCode);
            return null;
        }

        /// <summary>
        /// Activity timestamps are stored with the seconds moved into the milliseconds, ten per
        /// second. For example, 10:15:07.000 becomes 10:15:00.070, and 10:15:07.250 becomes
        /// 10:15:00.320 because any existing milliseconds are kept. Times with zero seconds, and
        /// all non-activity subtypes, come back unchanged. The result never leaves the original
        /// minute, since at most 590 ms are added.
        /// </summary>
        public static DateTime GetCorrectedTimeForActivityEvent(EventSubtypes subtype, DateTime dateTime) {
            // Seconds alone decide this. A value already in the shifted form has Second == 0, so
            // it is not shifted a second time.
            if (dateTime.Second > 0 && IsActivitySubType(subtype))
                return dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(dateTime.Second*10);
            return dateTime;
        }
    }
}
