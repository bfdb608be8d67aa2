/*
 * Turns a parsed vehicle-unit download into per-day rows of driving, work and standby minutes,
 * plus odometer readings, lock levels and detail rows, all keyed by a vehicle plate id. Reparse
 * and the Store/StoreAsync entry points all end in the main StoreAsync overload. That overload
 * builds the plate periods from calibration records, stores company locks as details and walks the
 * daily activity records in date order. It fills missing days between stored rows and commits one
 * transaction. All private helpers reuse one SqlCommand by resetting its text and parameters, so
 * their calls must run one after another.
 */
namespace DradeVik.Tplus.Scans
{
    using AsyncBridge;
    using DradeVik.TachographBaseTypes;
    using DradeVik.TachographCardTypes;
    using DradeVik.Tplus.TachographBaseTypes;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading.Tasks;
    using TachoPlus.Parser;
    using TachoPlus.Parser.Nodes;
    using TachoPlus.Parser.Nodes.TREP;
    using TachoPlus.SmartCardApi.Commands;
    using global::Tplus.Common;
    using global::Tplus.Entities;
    using global::Tplus.General;
    using global::Tplus.Reader;
    using GaltaFen.DataContract;
    using GaltaFen.DataContract.Calendar;
    using GaltaFen.DataContract.TachoGroups;

    public class VuPostParser
    {
        /// <summary>
        /// Parses the raw bytes again and rebuilds every stored row for this reference. It returns
        /// 0 whether or not parsing succeeds, and if ReadAndProcess fails nothing in the database
        /// changes.
        /// </summary>
        public static int Reparse(SqlConnection sqlc, long reference, byte[] data)
        {
            var parser = new DataParser();
            if(parser.ReadAndProcess(data))
            {
                FahreinheitNode vuNode = parser.GetTreeRoot().VuNode;
                // The version is 6 unless the missing-node check reaches vu_err_req_no_rec, in
                // which case it is 5, the same rule that GetParseVersion applies to ScanData.
                int parse_version = 6;
                string errors = "";
                if(vuNode.GetMissingRequiredNodes(ref errors) >= TachoErrors.vu_err_req_no_rec)
                {
                    parse_version = 5;
                }
                // Old day rows for this reference are deleted before Store writes new ones. This
                // runs on the connection with no transaction, so the delete stays even if the
                // later store fails.
                RemoveReferenceDayActivity(sqlc, reference);
                using(var asyncHelper = AsyncHelper.Wait)
                {
                    // AsyncHelper runs the techdata update to completion before Store opens its
                    // transaction on the same connection.
                    asyncHelper.Run(UpdateRef(sqlc.CreateCommand(), reference, parser.GetScanData().Techdata));
                }
                Store(sqlc, reference, vuNode, parse_version);
            }
            return 0;
        }

        /// <summary>
        /// Synchronous wrapper: the result is copied out in the callback, and -1 is returned if the
        /// callback never sets it.
        /// </summary>
        public static int Store(SqlConnection sqlc, ScanData sData)
        {
            int returnVal = -1;
            using(var asyncHelper = AsyncHelper.Wait)
            {
                asyncHelper.Run(StoreAsync(sqlc, sData), res => returnVal = res);
            }
            return returnVal;
        }

        /// <summary>
        /// Returns 0 without touching the database when there is no scan data, no usable reference
        /// data, or a root node that is not a RootNode; otherwise it stores the VU node under the
        /// reference's IxReference.
        /// </summary>
        public static async Task<int> StoreAsync(SqlConnection sqlc, ScanData sData)
        {
            if(sData == null || sData.ReferenceData == null || !sData.ReferenceData.IsNotNull)
            {
                return 0;
            }
            RootNode rootNode = sData.RootNode as RootNode;
            if(rootNode == null)
            {
                return 0;
            }
            int parse_version = GetParseVersion(sData);
            return await StoreAsync(sqlc, sData.ReferenceData.IxReference, rootNode.VuNode, parse_version);
        }

        /// <summary>
        /// Maps the scan's missing-node state to the version written by CommitPostParse: 5 once the
        /// state reaches vu_err_req_no_rec, otherwise 6.
        /// </summary>
        private static int GetParseVersion(ScanData sData)
        {
            int parse_version = 6;
            if(sData.MissNodeState >= TachoErrors.vu_err_req_no_rec)
            {
                parse_version = 5;
            }
            return parse_version;
        }

        /// <summary>
        /// Synchronous wrapper around the main StoreAsync; -1 is returned if the callback does not
        /// set the result.
        /// </summary>
        public static int Store(SqlConnection sqlc, long reference, FahreinheitNode vuNode, int parse_version)
        {
            int returnVal = -1;
            using(var asyncHelper = AsyncHelper.Wait)
            {
                asyncHelper.Run(StoreAsync(sqlc, reference, vuNode, parse_version), res => returnVal = res);
            }
            return returnVal;
        }

        /// <summary>
        /// Returns the sum of the affected-row counts from the day-activity inserts and the
        /// parse-version update. When the node has no TrepX1 record, only the commit and the
        /// version update run.
        /// </summary>
        public static async Task<int> StoreAsync(SqlConnection sqlc, long reference, FahreinheitNode vuNode, int parse_version)
        {
            int ret = 0;
            SqlCommand sqlCmd = sqlc.CreateCommand();
            // sqlCmd (used for lookups and details) and sqlPCmd (the prepared day-row command)
            // share this transaction. sqlPCmd is kept separate so that helpers clearing sqlCmd's
            // parameters don't wipe its prepared ones.
            sqlCmd.Transaction = sqlc.BeginTransaction(IsolationLevel.ReadCommitted);
            ITrepX1 trepx1 = vuNode?.TrepX1;
            if(trepx1 != null)
            {
                DateTime lastDay = DateTime.MinValue;
                SqlCommand sqlPCmd = StoreVuDayActivityPrepare(sqlc, sqlCmd.Transaction);
                var plate = new List<Plate>();
                string _;
                // The plate expected from the VU node is the base period, starting at
                // DateTime.MinValue with odometer 0. It is also the id used for every company
                // lock.
                var expectedEventsourceId = Scanner.GetPlateId(vuNode, out _);
                plate.Add(new Plate(expectedEventsourceId, DateTime.MinValue, 0));
                var calibration = vuNode.TrepX5;
                if(calibration != null)
                {
                    var lastCalibration = vuNode.GetLastVehicleRegistrationIdentification();
                    foreach(var c in calibration.VuCalibrationRecordList)
                    {
                        // A calibration record adds a plate period only when the last registration
                        // number is non-blank and the record's registration text has no "???".
                        if(!string.IsNullOrWhiteSpace(lastCalibration.VehicleRegistrationNumber.VehicleRegNumber) &&
                            !c.CalibrationRecord.VehicleRegistrationIdentification.ToString().Contains("???"))
                        {
                            // The registration from the calibration is used only if it already
                            // exists as an event source; otherwise the period keeps the expected
                            // plate id. When the new odometer value is at or above 0xffffff, the
                            // old value is taken instead.
                            var plateId = await EventsourceExists(sqlCmd, c.CalibrationRecord.VehicleRegistrationIdentification.Native).ConfigureAwait(true)
                                ? c.CalibrationRecord.VehicleRegistrationIdentification.Native : expectedEventsourceId;
                            plate.Add(new Plate(plateId, c.CalibrationRecord.OldTimeValue,
                                c.CalibrationRecord.NewOdometerValue >= 0xffffff ? c.CalibrationRecord.OldOdometerValue : c.CalibrationRecord.NewOdometerValue));
                        }
                    }
                }
                // The backward walk compares each plate with the one after it. An example: for A,
                // B, A it sets B.To to the third A's From and the first A's To to B's From,
                // storing two plate changes. For A, A it copies the later To into the first and
                // removes the later entry.
                plate.Sort();
                Plate next = null;
                for(int i = plate.Count - 1; i >= 0; i--)
                {
                    Plate current = plate[i];
                    if(next != null)
                    {
                        if(next.HasSameIdAs(current))
                        {
                            current.To = next.To;
                            // The removed entry is the one held in next; current now carries its
                            // To and becomes next for the following step.
                            plate.RemoveAt(i + 1);
                        }
                        else
                        {
                            current.To = next.From;
                            // The change is stored as a detail row under the new plate. Its id
                            // links both boundary day rows written below.
                            int result = await StorePlateChange(sqlCmd, reference, current, next);
                            
                            // The old plate gets a row for the day after the change and the new
                            // plate a row for the day before, both with the new plate's odometer
                            // and zero minutes.
                            await StoreVuDayActivity(sqlPCmd, reference, current.To.Date.AddDays(1), next.Odo, next.Odo, LockLevelTypes.PlateChangeOld, current, result);
                            await StoreVuDayActivity(sqlPCmd, reference, current.To.Date.AddDays(-1), next.Odo, next.Odo, LockLevelTypes.PlateChangeNew, next, result);
                        }
                    }
                    next = current;
                    current = null;
                }

                // Each company lock is stored as a detail and kept with its id. The LockLevel of
                // these CompLock objects is changed while days are processed, and those changes
                // carry over to later days and plates that use the same lock.
                List<CompLock> locks = new List<CompLock>();
                foreach(var lck in trepx1.VuCompanyLocksRecordList)
                {
                    CompLock link = new CompLock(lck);
                    link.Id = await StoreLock(sqlCmd, reference, expectedEventsourceId, link.Lck);
                    locks.Add(link);
                }
                locks.Sort();

                var timeList = vuNode.TrepX2List;
                var timeActivityList = new List<ITrepX2>(timeList.Count);
                foreach(var tat in timeList)
                {
                    // Only days from the minimum downloadable time up to the day before the
                    // download's own date are kept, so the download day itself, which may be
                    // incomplete, is never stored.
                    if(tat != null && tat.CurrentDateTime >= trepx1.VuDownloadablePeriod.MinDownloadableTime && tat.CurrentDateTime.DateValue < trepx1.CurrentDateTime.DateValue.Date)
                    {
                        timeActivityList.Add(tat);
                    }
                }
                timeActivityList.Sort((x, y) => x.CurrentDateTime.DateValue.CompareTo(y.CurrentDateTime.DateValue));
                int? lastInserted = null;
                // Power-supply interruptions decide whether a day with no data is marked Locked
                // or, in the gap fills, Locked instead of GapFill.
                var faultList = vuNode?.TrepX3?.VuEventRecordList?.FindAll(x => x.FaultType == EventFaultType.Power_supply_interruption);
                
                if(timeActivityList.Count > 0)
                {
                    foreach(ITrepX2 trepX2 in timeActivityList)
                    {
                        DateTime currentDate = trepX2.CurrentDateTime.DateValue.Date;
                        DateTime nextDay = currentDate.AddDays(1);
                        DateTime currentDay;
                        // The midnight odometer is clamped to int.MaxValue before the cast, so a
                        // larger reading can't wrap to a negative int.
                        int currentInserted = trepX2.OdometerValueMidnight > int.MaxValue ? int.MaxValue : (int)trepX2.OdometerValueMidnight;
                        int odoLast = currentInserted;
                        currentDay = nextDay;
                        // When the previous stored day is exactly yesterday, the day starts at
                        // midnight with yesterday's midnight odometer. Otherwise the start is
                        // sought among card events below.
                        if(lastInserted != null && lastDay == currentDate.AddDays(-1))
                        {
                            currentDay = currentDate;
                            odoLast = (int)lastInserted;
                        }
                        trepX2.VuActivityChangeInfoList.Sort((x, y) => x.Time.CompareTo(y.Time));
                        // Because currentDay only moves earlier, after the scan it holds the
                        // earliest card insertion or withdrawal inside the day, and odoLast holds
                        // the odometer recorded at that event.
                        foreach(var card in trepX2.VuCardIWRecordList)
                        {
                            if(currentDay > currentDate)
                            {
                                if(card.CardInsertionTime >= currentDate && card.CardInsertionTime < currentDay)
                                {
                                    currentDay = card.CardInsertionTime;
                                    odoLast = (int)card.VehicleOdometerValueAtInsertion;
                                }
                                else if(card.CardWithdrawalTime >= currentDate && card.CardWithdrawalTime < currentDay)
                                {
                                    currentDay = card.CardWithdrawalTime;
                                    odoLast = (int)card.VehicleOdometerValueAtWithdrawal;
                                }
                            }
                        }
                        // Only for the first stored day are the rows before it joined to what is
                        // already in the database. The odometer from FillGapBefore replaces
                        // odoLast unless it returns null.
                        if(!lastInserted.HasValue)
                        {
                            lastDay = currentDate.AddDays(-1);
                            var fault = faultList?.Find(x => (x.FaultBeginTime < lastDay.AddDays(1) && x.FaultEndTime >= lastDay));
                            odoLast = await FillGapBefore(sqlCmd, reference, plate.Find(p => p.To >= lastDay).Id, lastDay, odoLast, fault != null) ?? odoLast;
                        }
                        // Writes a row for each missing day between two records in this download.
                        // An example: after a record on day 1, a record on day 4 writes days 2 and
                        // 3 with start lastInserted and end odoLast.
                        while(lastDay < currentDate.AddDays(-1))
                        {
                            lastDay = lastDay.AddDays(1);
                            var fault = faultList?.Find(x => (x.FaultBeginTime < lastDay.AddDays(1) && x.FaultEndTime >= lastDay));
                            LockLevelTypes lockLevel = fault == null ? LockLevelTypes.Read : LockLevelTypes.Locked;
                            // A day is marked Gap3 when the odometer moved while no record was
                            // present, that is, when the new start differs from the previous
                            // midnight value.
                            if(lastInserted.HasValue && odoLast != lastInserted)
                            {
                                lockLevel = LockLevelTypes.Gap3;
                            }
                            ret += await StoreVuDayActivity(sqlPCmd, reference, lastDay, lastInserted, odoLast, lockLevel, plate.Find(p => p.To >= lastDay), null);
                        }

                        // Each plate period overlapping this day gets its own row, so a day with a
                        // plate change is split between the two plates.
                        var calList = plate.FindAll(p => p.From < currentDate.AddDays(1) && p.To > currentDate);
                        foreach(var cal in calList)
                        {
                            // The window is the part of the day inside the plate period; for a
                            // plate starting at 14:00 it runs from 14:00 to midnight.
                            DateTime lowerBound = currentDate;
                            if(cal.From > currentDate)
                            {
                                lowerBound = cal.From;
                            }
                            DateTime upperBound = nextDay;
                            if(cal.To < nextDay)
                            {
                                upperBound = cal.To;
                            }
                            // A single lock that strictly covers the whole window is preferred.
                            // Only without one are all locks overlapping the window collected for
                            // the choice made after the activity loop.
                            CompLock link = locks.Find(p => p.Lck.LockInTime < lowerBound && p.Lck.LockOutTime > upperBound);
                            List<CompLock> linkList = null;
                            if(link == null)
                            {
                                linkList = locks.FindAll(p => p.Lck.LockInTime < upperBound && p.Lck.LockOutTime > lowerBound);
                            }
                            int drive = 0, work = 0, standby = 0;
                            int lastTo = 0;
                            ActivitiyType lastActivityType = ActivitiyType.Rest;
                            foreach(var act in trepX2.VuActivityChangeInfoList)
                            {
                                // Codriver-slot changes are skipped, so only the other slot's
                                // activities are counted.
                                if(act.Slot != ActivitiySlot.Codriver)
                                {
                                    // res is the change time in minutes since midnight, cut to the
                                    // window's end so a later change closes the last span at
                                    // upperBound.
                                    int res = (int)act.Time.TotalMinutes;
                                    var actTime = currentDate + act.Time;
                                    if(actTime > upperBound)
                                    {
                                        res = (int)(upperBound - currentDate).TotalMinutes;
                                    }
                                    // Each change closes the span since lastTo and adds it to the
                                    // previous activity. An example: changes at 0 Rest, 360 Work,
                                    // 480 Drive and 600 Rest give work 120 and drive 120. A change
                                    // exactly at lowerBound adds nothing.
                                    if(actTime > lowerBound)
                                    {
                                        if(lastActivityType == ActivitiyType.Work)
                                        {
                                            work += res - lastTo;
                                        }
                                        else if(lastActivityType == ActivitiyType.Drive)
                                        {
                                            drive += res - lastTo;
                                        }
                                        else if(lastActivityType == ActivitiyType.Available)
                                        {
                                            standby += res - lastTo;
                                        }
                                        // A change inside the window marks the covering lock as
                                        // Write. Otherwise it marks each overlapping lock whose in
                                        // and out times enclose the change time.
                                        if(link != null)
                                        {
                                            link.LockLevel = LockLevelTypes.Write;
                                        }
                                        else if(linkList != null)
                                        {
                                            foreach(var item in linkList)
                                            {
                                                if(item.LockLevel != LockLevelTypes.Write && item.Lck.LockInTime <= actTime && item.Lck.LockOutTime >= actTime)
                                                {
                                                    item.LockLevel = LockLevelTypes.Write;
                                                }
                                            }
                                        }
                                    }
                                    // Changes at or after the window end need no further work; the
                                    // last span was already cut at upperBound.
                                    if(actTime >= upperBound)
                                    {
                                        break;
                                    }
                                    // A change before the window moves the span start to the
                                    // window start, so time before a plate period's start is not
                                    // counted for that plate.
                                    if(actTime < lowerBound)
                                    {
                                        lastTo = (int)(lowerBound - currentDate).TotalMinutes;
                                    }
                                    else
                                    {
                                        lastTo = res;
                                    }
                                    // With a card inserted, only driving is counted; work and
                                    // availability are treated as rest, so those minutes go to no
                                    // total.
                                    if(act.CardStatus == ActivitiyCardStatus.Inserted && act.Activitiy != ActivitiyType.Drive)
                                    {
                                        lastActivityType = ActivitiyType.Rest;
                                    }
                                    else
                                    {
                                        lastActivityType = act.Activitiy;
                                    }
                                }
                            }
                            // Only a window that reaches midnight still has to count the last
                            // activity up to 1440 minutes. A window cut short by a plate change
                            // has already been clamped.
                            if(upperBound >= nextDay)
                            {
                                if(lastActivityType == ActivitiyType.Work)
                                {
                                    work += 1440 - lastTo;
                                }
                                else if(lastActivityType == ActivitiyType.Drive)
                                {
                                    drive += 1440 - lastTo;
                                }
                                else if(lastActivityType == ActivitiyType.Available)
                                {
                                    standby += 1440 - lastTo;
                                }
                            }
                            // A Signed covering lock drops to Gap when the midnight odometer rose
                            // since the previous stored day.
                            if(link != null && link.LockLevel == LockLevelTypes.Signed && lastInserted.HasValue && currentInserted > lastInserted)
                            {
                                link.LockLevel = LockLevelTypes.Gap;
                            }
                            // The overlapping lock with the highest level becomes the day's lock,
                            // and minLevel tracks the lowest level among them. If the list is
                            // empty, link stays null and the row gets no detail id.
                            if(link == null && linkList != null)
                            {
                                var minLevel = LockLevelTypes.Gap;
                                foreach(var item in linkList)
                                {
                                    if(link == null)
                                    {
                                        minLevel = item.LockLevel;
                                        link = item;
                                    }
                                    else if(item.LockLevel > link.LockLevel)
                                    {
                                        link = item;
                                    }
                                    else if(item.LockLevel < minLevel)
                                    {
                                        minLevel = item.LockLevel;
                                    }
                                }
                                // When any overlapping lock is at or below Signed, the chosen lock
                                // is capped at Signed even if a higher level was marked.
                                if(minLevel <= LockLevelTypes.Signed && link.LockLevel > LockLevelTypes.Signed)
                                {
                                    link.LockLevel = LockLevelTypes.Signed;
                                }
                            }
                            // A SignatureValidationState below 16 is passed as a signature error,
                            // which raises the row's lock level in StoreVuDayActivity.
                            ret += await StoreVuDayActivity(sqlPCmd, reference, currentDate, odoLast, currentInserted, drive, work, standby, link, cal, (int)trepX2.SignatureValidationState < 16);
                        }
                        // These update once per record, after all of its plate windows, so the
                        // next record checks continuity against this day's midnight odometer.
                        lastInserted = currentInserted;
                        lastDay = currentDate;
                    }
                }
                // After the last record, FillGapAfter joins the following day to any row already
                // stored later for the plate that covers it.
                if(lastInserted != null)
                {
                    lastDay = lastDay.AddDays(1);
                    var fault = faultList?.Find(x => (x.FaultBeginTime < lastDay.AddDays(1) && x.FaultEndTime >= lastDay));
                    await FillGapAfter(sqlCmd, reference, plate.Find(p => p.To >= lastDay).Id, lastDay, (int)lastInserted, fault != null);
                }
            }
            // All day, detail and gap rows become visible together. The parse-version update then
            // runs after the commit.
            sqlCmd.Transaction.Commit();
            ret += await CommitPostParse(sqlCmd, reference, parse_version);
            return ret;
        }

        /// <summary>
        /// Day rows are deleted first, so that the not-exists check then drops only those detail
        /// rows of this reference that no day row points to any more.
        /// </summary>
        private static int RemoveReferenceDayActivity(SqlConnection sqlc, long reference)
        {
            using(SqlCommand cmd = sqlc.CreateCommand())
            {
                cmd.CommandText = @"
                    delete from [t_vu_day_activities] where [reference] = @reference;
                    delete from [t_vu_day_activity_details] where [reference] = @reference
                        and not exists (select * from [t_vu_day_activities] where [detail_id] =  [t_vu_day_activity_details].[id] );
                ";
                cmd.Parameters.AddWithValue("@reference", reference);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The command is prepared once and reused for every day row; each call only replaces
        /// parameter values.
        /// </summary>
        private static SqlCommand StoreVuDayActivityPrepare(SqlConnection sqlc, SqlTransaction tran)
        {
            var sqlPCmd = sqlc.CreateCommand();
            sqlPCmd.Transaction = tran;

            // An existing row for the same plate and day is deleted only when its enum_lock is
            // higher than the new one. No row is inserted when the plate id is not a known event
            // source.
            sqlPCmd.CommandText = @"
                    delete from [t_vu_day_activities] where [eventsourceid] = @eventsourceid and [day_date] = @day_date and [enum_lock] > @enum_lock;
                    if exists (select * from [t_evntsources_ids] where [ix_identification] = @eventsourceid)
                        insert into [t_vu_day_activities]   ([eventsourceid],[day_date],[reference],[odo_end],[mt_drive],[mt_work],[mt_standby],[enum_lock],[odo_start],[detail_id])
                                                    values  (@eventsourceid, @day_date, @reference, @odo_end, @mt_drive, @mt_work, @mt_standby, @enum_lock, @odo_start, @detail_id)
                ";
            sqlPCmd.Parameters.Add("@eventsourceid", SqlDbType.VarBinary, 30);
            sqlPCmd.Parameters.Add("@day_date", SqlDbType.DateTime);
            sqlPCmd.Parameters.Add("@reference", SqlDbType.BigInt);
            sqlPCmd.Parameters.Add("@odo_end", SqlDbType.Int);
            sqlPCmd.Parameters.Add("@mt_drive", SqlDbType.Int);
            sqlPCmd.Parameters.Add("@mt_work", SqlDbType.Int);
            sqlPCmd.Parameters.Add("@mt_standby", SqlDbType.Int);
            sqlPCmd.Parameters.Add("@odo_start", SqlDbType.Int);
            sqlPCmd.Parameters.Add("@enum_lock", SqlDbType.TinyInt);
            sqlPCmd.Parameters.Add("@detail_id", SqlDbType.Int);
            sqlPCmd.Prepare();
            return sqlPCmd;
        }

        /// <summary>
        /// Day row with zero minutes, used for gap days and plate-change boundaries; the given id
        /// is stored as detail_id.
        /// </summary>
        private static async Task<int> StoreVuDayActivity(SqlCommand sqlPCmd, long reference, DateTime day, int? lastOdo, int odo, LockLevelTypes lockLevel, Plate plate, int? id)
        {
            return await StoreVuDayActivity(sqlPCmd, reference, day, lastOdo, odo, 0, 0, 0, lockLevel, id, plate);
        }

        /// <summary>
        /// Lock-level choice: a signature error raises a day lock below GraceManuallyChanged to
        /// that level, changing the shared CompLock. Without a lock, the level is
        /// GraceManuallyChanged on a signature error and NoChange otherwise.
        /// </summary>
        private static async Task<int> StoreVuDayActivity(SqlCommand sqlPCmd, long reference, DateTime day, int? lastOdo, int odo, 
            int drive, int work, int standby, CompLock dayLock, Plate plate, bool signError)
        {
            if(dayLock != null)
            {
                if(signError && dayLock.LockLevel < LockLevelTypes.GraceManuallyChanged)
                {
                    dayLock.LockLevel = LockLevelTypes.GraceManuallyChanged;
                }
                return await StoreVuDayActivity(sqlPCmd, reference, day, lastOdo, odo, drive, work, standby, dayLock.LockLevel, dayLock.Id, plate);
            }
            return await StoreVuDayActivity(sqlPCmd, reference, day, lastOdo, odo, drive, work, standby, signError ? 
                LockLevelTypes.GraceManuallyChanged : LockLevelTypes.NoChange, null, plate);
        }

        private static async Task<int> StoreVuDayActivity(SqlCommand sqlPCmd, long reference, DateTime day, int? lastOdo, int odo, 
            int drive, int work, int standby, LockLevelTypes lockLevel, int? detailId, Plate plate)
        {
            // StoreDetail returns -1 when the event source is unknown, so negative or missing ids
            // are written as NULL.
            if(detailId.HasValue && detailId.Value > -1)
            {
                sqlPCmd.Parameters["@detail_id"].Value = detailId;
            }
            else
            {
                sqlPCmd.Parameters["@detail_id"].Value = DBNull.Value;
            }
            sqlPCmd.Parameters["@enum_lock"].Value = lockLevel;
            sqlPCmd.Parameters["@eventsourceid"].Value = plate.Id;
            sqlPCmd.Parameters["@day_date"].Value = day;
            sqlPCmd.Parameters["@reference"].Value = reference;
            sqlPCmd.Parameters["@odo_end"].Value = odo;
            sqlPCmd.Parameters["@mt_drive"].Value = drive;
            sqlPCmd.Parameters["@mt_work"].Value = work;
            sqlPCmd.Parameters["@mt_standby"].Value = standby;
            // A missing start odometer is stored as 0.
            sqlPCmd.Parameters["@odo_start"].Value = lastOdo ?? 0;
            return await Task<int>.Factory.FromAsync(sqlPCmd.BeginExecuteNonQuery(), sqlPCmd.EndExecuteNonQuery);
        }

        /// <summary>
        /// Returns whether the id exists in t_evntsources_ids. When a vehicle identification number
        /// is given, the row must also match it.
        /// </summary>
        private static async Task<bool> EventsourceExists(SqlCommand sqlCmd, byte[] eventsourceid, string vehicleIdentificationNumber = null)
        {
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.AddWithValue("@eventsourceid", eventsourceid);
            string add = "";
            if(!string.IsNullOrEmpty(vehicleIdentificationNumber))
            {
                add = "and vehicle_identification_number = @vehicleIdentificationNumber";
                sqlCmd.Parameters.AddWithValue("@vehicleIdentificationNumber", vehicleIdentificationNumber);
            }
            sqlCmd.CommandText = @"
                    if exists (select ix_identification from [t_evntsources_ids] 
                        where [ix_identification] = @eventsourceid " + add + @") 
                        select 1;
                    else 
                        select 0;
                    ";
            return ((int)(await sqlCmd.ExecuteScalarAsync()) == 1);
        }

        /// <summary>
        /// Looks up the latest stored row at or before the day with enum_lock below 100. If it is
        /// older, the rows up to the day are filled with odo_start from that row and odo_end from
        /// this download. It returns the stored odo_end, or null when a gap was filled across an
        /// odometer mismatch.
        /// </summary>
        private static async Task<int?> FillGapBefore(SqlCommand sqlCmd, long reference, byte[] eventsourceid, DateTime day, int odo, bool noPower)
        {
            // Old filler rows with enum_lock above 200 are deleted in the gap before it is
            // refilled. @gap switches to @gapodo when the odometers differ, so mismatched gaps are
            // marked Gap1.
            sqlCmd.CommandText = @"
                declare @ld datetime;
                declare @lo integer;
                select top 1 @ld = day_date, @lo = odo_end
                        from t_vu_day_activities a where eventsourceid = @eventsourceid and day_date <= @day_date and enum_lock < 100 --last row with data 
                        order by day_date desc;
                if(@ld is not null and @ld < @day_date)
                begin -- gap
                   if(@lo != @odo)
                        set @gap = @gapodo;
                   -- remove old gap info
                   delete from [t_vu_day_activities] where [eventsourceid] = @eventsourceid and [day_date] > @ld  and [day_date] <= @day_date and [enum_lock] > 200;
                   while(@ld < @day_date)
                   begin
                    -- insert new
                    set @ld = dateadd(d,1,@ld);
                    insert into [t_vu_day_activities] ([eventsourceid],[day_date],[reference],[odo_end],[odo_start],[enum_lock])
                                              values  (@eventsourceid, @ld       , @reference, @odo     ,@lo        ,@gap);
                   end
                   if(@lo != @odo)
                    set @lo = null; -- last odo unknown
                end
                select @lo; -- return last odo
            ";
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.AddWithValue("@eventsourceid", eventsourceid);
            sqlCmd.Parameters.AddWithValue("@reference", reference);
            sqlCmd.Parameters.AddWithValue("@day_date", day.Date);
            sqlCmd.Parameters.AddWithValue("@odo", odo);
            // A power interruption overlapping the day marks filled days Locked instead of
            // GapFill.
            sqlCmd.Parameters.AddWithValue("@gap", (byte)(noPower ? LockLevelTypes.Locked : LockLevelTypes.GapFill));
            sqlCmd.Parameters.AddWithValue("@gapodo", (byte)LockLevelTypes.Gap1);
            // The script selects @lo, which is NULL when no earlier row exists or the odometer
            // mismatched; the as int? cast turns that into null.
            return await sqlCmd.ExecuteScalarAsync() as int?;
        }

        /// <summary>
        /// Mirror of FillGapBefore going forward: from the given day up to the first later stored
        /// row, it fills days with odo_start from this download and odo_end from that row, using
        /// Gap2 when they differ.
        /// </summary>
        private static async Task FillGapAfter(SqlCommand sqlCmd, long reference, byte[] eventsourceid, DateTime day, int odo, bool noPower)
        {
            sqlCmd.CommandText = @"
                declare @ld datetime;
                declare @lo integer;
                select top 1 @ld = day_date, @lo = odo_end
                        from t_vu_day_activities a where eventsourceid = @eventsourceid and day_date >= @day_date and enum_lock < 100 --first row with data
                        order by day_date;
                if(@ld is not null and @ld > @day_date)
                begin -- gap
                   if(@lo != @odo)
                        set @gap = @gapodo;
                   -- remove old gap info
                   delete from [t_vu_day_activities] where [eventsourceid] = @eventsourceid and [day_date] >= @day_date and [day_date] <  @ld  and [enum_lock] > 200;
                   while(@day_date < @ld)
                   begin
                        insert into [t_vu_day_activities] ([eventsourceid],[day_date],[reference],[odo_end],[odo_start],[enum_lock])
                                                values    (@eventsourceid, @day_date ,@reference ,@lo      ,@odo       ,@gap);
                        set @day_date = dateadd(d,1,@day_date);
                   end
                end
            ";
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.AddWithValue("@eventsourceid", eventsourceid);
            sqlCmd.Parameters.AddWithValue("@reference", reference);
            sqlCmd.Parameters.AddWithValue("@day_date", day.Date);
            sqlCmd.Parameters.AddWithValue("@odo", odo);
            sqlCmd.Parameters.AddWithValue("@gap", (byte)(noPower ? LockLevelTypes.Locked : LockLevelTypes.GapFill));
            sqlCmd.Parameters.AddWithValue("@gapodo", (byte)LockLevelTypes.Gap2);
            await Task.Factory.FromAsync(sqlCmd.BeginExecuteNonQuery(), (IAsyncResult asyncResult) =>
            {
                return sqlCmd.EndExecuteNonQuery(asyncResult);
            });
        }

        /// <summary>
        /// Writes techdata to the reference only when it is non-null and differs from the stored
        /// value. It returns the number of rows changed.
        /// </summary>
        private static async Task<int> UpdateRef(SqlCommand sqlCmd, long reference, byte[] techdata)
        {
            int retC = 0;
            if(techdata != null)
            {
                sqlCmd.Parameters.AddWithValue("@techdata", techdata);
                sqlCmd.CommandText = @"update t_references set techdata = @techdata
                                    where ix_reference = @reference and techdata != @techdata";
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@reference", reference);
                sqlCmd.Parameters.AddWithValue("@techdata", techdata);
                retC += await Task<int>.Factory.FromAsync(sqlCmd.BeginExecuteNonQuery(), sqlCmd.EndExecuteNonQuery);
            }
            return retC;
        }

        /// <summary>
        /// The stored parse_version is only ever raised, never lowered.
        /// </summary>
        private static async Task<int> CommitPostParse(SqlCommand sqlCmd, long reference, int parse_version)
        {
            sqlCmd.CommandText = @"update t_references set parse_version = @parse_version
                                    where ix_reference = @reference and parse_version < @parse_version";
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.AddWithValue("@reference", reference);
            sqlCmd.Parameters.AddWithValue("@parse_version", parse_version);
            return await Task<int>.Factory.FromAsync(sqlCmd.BeginExecuteNonQuery(), sqlCmd.EndExecuteNonQuery);
        }

        /// <summary>
        /// A company lock is stored as a Lock detail spanning its lock-in to lock-out time, with
        /// the raw record bytes as edata.
        /// </summary>
        private static async Task<int> StoreLock(SqlCommand sqlCmd, long reference, byte[] eventsourceid, VuCompanyLocksRecord cl)
        {
            return await StoreDetail(sqlCmd, eventsourceid, EventSubtypes.Lock, cl.LockInTime, cl.LockOutTime, reference, cl.Native);
        }

        /// <summary>
        /// The change is stored under the new plate's id over the new plate's period, with the old
        /// plate id as edata.
        /// </summary>
        private static async Task<int> StorePlateChange(SqlCommand sqlCmd, long reference, Plate p, Plate nextp)
        {
            return await StoreDetail(sqlCmd, nextp.Id, EventSubtypes.PlateChange, nextp.From, nextp.To, reference, p.Id);
        }

        /// <summary>
        /// Upsert keyed by event source, subtype and start date. An existing row only gets its end
        /// date updated; otherwise a row is inserted if the event source is known. The id is
        /// returned, or -1 when nothing could be stored.
        /// </summary>
        private static async Task<int> StoreDetail(SqlCommand sqlCmd, byte[] eventsourceid, EventSubtypes subtype, DateTime startdate, DateTime enddate, long reference, byte[] edata)
        {
            sqlCmd.CommandText = @" 
                declare @id int;
                set @id = (select id from [t_vu_day_activity_details] 
				            where [eventsourceid] = @eventsourceid and [esubtype] = @esubtype and [startdate] = @startdate);
                if @id is not NULL
                begin
                    update [t_vu_day_activity_details] set [enddate] =  @enddate where id = @id 
                end
                else if exists (select * from [t_evntsources_ids] where [ix_identification] = @eventsourceid)
                begin
	                insert into [t_vu_day_activity_details]   ([eventsourceid],[esubtype],[startdate],[enddate],[reference],[edata])
		                                            values    (@eventsourceid, @esubtype, @startdate, @enddate, @reference, @edata);
	                set @id = (select @@identity);
                end
				else
	                set @id = -1;
                select @id;
            ";
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.AddWithValue("@eventsourceid", eventsourceid);
            sqlCmd.Parameters.AddWithValue("@esubtype", (short)subtype);
            sqlCmd.Parameters.AddWithValue("@startdate", startdate);
            sqlCmd.Parameters.AddWithValue("@enddate", enddate);
            sqlCmd.Parameters.AddWithValue("@reference", reference);
            // A null edata is sent as DBNull.Value.
            if(edata == null)
            {
                sqlCmd.Parameters.AddWithValue("@edata", DBNull.Value);
            }
            else
            {
                sqlCmd.Parameters.AddWithValue("@edata", edata);
            }
            // The script always selects an int id or -1, so the scalar is cast directly.
            return (int)(await sqlCmd.ExecuteScalarAsync());
        }
    }
}
