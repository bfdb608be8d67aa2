/*
 * Collects DSC event records and, when outputString is read, cleans and completes them in place
 * before writing them out as one text line per record. Records go in through add in the order they
 * are to be processed. verifyCollection then runs a fixed series of private passes over the shared
 * ArrayList: they drop records, rewrite subtypes, set the vehicle-in-use flag and compute
 * durations in minutes up to the start of a later record. Most passes find neighbours by position
 * and remove items while looping, stepping the counter back so the record that moves into the
 * current slot is still examined. Because the passes change the list itself, each read of
 * outputString runs them again on what the previous read left.
 */
using System;
using TplusPersonal.Exporting.DSC;
using System.Collections;

namespace TachoPlus.Fleet
{
    public class dscDatasetCollection
    {
        #region klassenvariablen

        /// <summary>
        /// Holds the DSCDataset records. Every pass treats list position as event order and looks
        /// at a record's successors to find where it ends, so callers must add records in that
        /// order.
        /// </summary>
        private ArrayList _list;

        #endregion

        #region konstruktoren

        public dscDatasetCollection()
        {
            _list = new ArrayList();
        }

        #endregion

        #region public methoden

        /// <summary>
        /// Appends the record at the end and returns true. A null argument is ignored and false is
        /// returned, so the list never holds null and the later casts and field reads need no null
        /// check.
        /// </summary>
        public bool add(DSCDataset dsc)
        {
            if (dsc != null)
            {
                _list.Add(dsc);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Empties the list so a new set can be collected; nothing else is kept in the class.
        /// </summary>
        public void clear()
        {
            _list.Clear();
        }

        #endregion

        #region private methoden

        /// <summary>
        /// Drops driver-card records that have NoCardFlag set, start at "0000" and are one of the
        /// four activity subtypes Arbeitszeit, Lenkzeit, Pause or Standby; all other records at
        /// that time stay.
        /// </summary>
        private void removeMidnightEvents()
        {
            //devices like EM74 produce records at midnight time with duration 0000 
            //if this event is noCardEvent and driving, working, pause or standby
            //event then we delete it.
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                DSCDataset dsc = (DSCDataset)_list[cnt];

                //first check if event is DriverCardRelated ....
                if (dsc.DSCEventType.Equals(DSCDataset.DSCEvTypes.Fahrerkarte))
                {
                    //now check if NoCard is true (DriveCard was off)
                    if ((dsc.NoCardFlag) && (dsc.EventStartTime.Equals("0000")))
                    {
                        //now we check the type of the event - whether we should 
                        //delete it or not.
                        if ((dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit))
                            || (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit))
                            || (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause))
                            || (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby)))
                        {
                            _list.Remove(dsc);
                            // Remove shifts the following records down one place, so stepping back
                            // makes the next iteration look at the record that now sits at cnt.
                            cnt--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops records with NoCardFlag set that lie outside a span of vehicle use. VUinUseFlag
        /// must already have been set by getVehicleUseStates, which therefore runs earlier. No-card
        /// records inside such a span stay as end points for the duration passes.
        /// </summary>
        private void removeNoCardEvents()
        {
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                DSCDataset dsc = (DSCDataset)_list[cnt];

                if ((dsc.NoCardFlag) && !dsc.VUinUseFlag)
                {
                    _list.Remove(dsc);
                    cnt--;
                }
            }
        }

        /// <summary>
        /// Returns the distance between the start moments of two records in minutes as text. Dates
        /// are read as yyyyMMdd and times as HHmm from their ToString forms, with seconds set to
        /// zero; for example 0800 and 0930 on the same day give "90". If either record is null, the
        /// sentinel "00000" comes back, which other passes test for as no duration. Two equal start
        /// moments give "0", not the sentinel.
        /// </summary>
        private string GetTimeSpan(DSCDataset eve1, DSCDataset eve2)
        {
            if ((eve1 != null) && (eve2 != null))
            {
                DateTime start = new DateTime(
                    Int32.Parse(eve1.EventStartDate.ToString().Substring(0, 4)), //year
                    Int32.Parse(eve1.EventStartDate.ToString().Substring(4, 2)), //month
                    Int32.Parse(eve1.EventStartDate.ToString().Substring(6, 2)), //day
                    Int32.Parse(eve1.EventStartTime.ToString().Substring(0, 2)), //hour
                    Int32.Parse(eve1.EventStartTime.ToString().Substring(2, 2)), //minute
                    0); //seconds
                DateTime end = new DateTime(
                    Int32.Parse(eve2.EventStartDate.ToString().Substring(0, 4)), //year
                    Int32.Parse(eve2.EventStartDate.ToString().Substring(4, 2)), //month
                    Int32.Parse(eve2.EventStartDate.ToString().Substring(6, 2)), //day
                    Int32.Parse(eve2.EventStartTime.ToString().Substring(0, 2)), //hour
                    Int32.Parse(eve2.EventStartTime.ToString().Substring(2, 2)), //minute
                    0); //seconds

                System.TimeSpan duration;
                // Subtracting in whichever direction fits keeps the result non-negative, so 0930
                // followed by 0800 also gives "90".
                if (start > end)
                    duration = (start - end);
                else
                    duration = (end - start);

                return duration.TotalMinutes.ToString();
            }
            else
                return "00000";
        }

        /// <summary>
        /// Sets Duration for records whose end can be found among their successors, then hands the
        /// rest to calcLoginDurations. It must run while Anmeldung, Abmeldung and no-card records
        /// are still in the list, because these serve as end points.
        /// </summary>
        private void calcDurations()
        {
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                DSCDataset dsc = (DSCDataset)_list[cnt];

                // A record with DTInputFlag that is followed by an Abmeldung ends at the record
                // after that logout. The check cnt + 2 < Count makes sure that record exists;
                // otherwise this record falls through to the activity checks.
                if (dsc.DTInputFlag && cnt + 2 < _list.Count && ((DSCDataset)_list[cnt + 1]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Abmeldung))
                {
                    dsc.Duration = GetTimeSpan(dsc, (DSCDataset)_list[cnt + 2]);
                    _list[cnt] = dsc;
                }
                else if (
                    (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit)) ||
                    (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit)) ||
                    (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause)) ||
                    (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby)))
                {
                    // The final record has no successor to end at, so its Duration is left as
                    // stored.
                    if (cnt != _list.Count - 1)//letzter event in der liste
                    {
                        DSCDataset nextEvent = (DSCDataset)_list[cnt + 1];

                        // A no-card activity directly followed by a logout ends at the logout; if
                        // both start at the same minute, the activity is removed instead.
                        if (dsc.NoCardFlag && nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Abmeldung))
                        {
                            if (dsc.EventStartTime.Equals(nextEvent.EventStartTime))
                                _list.Remove(dsc);
                            else
                            {
                                dsc.Duration = GetTimeSpan(dsc, nextEvent);
                                _list[cnt] = dsc;
                            }
                        }
                        else
                        {
                            // A no-card record during vehicle use whose successor is not an
                            // activity skips that successor and ends at the record two places on.
                            // When no such record exists, the catch keeps the direct successor.
                            if ((dsc.VUinUseFlag) && (dsc.NoCardFlag))
                            {
                                if (!((nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit)) ||
                                    (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit)) ||
                                    (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby)) ||
                                    (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause))))
                                {
                                    try
                                    {
                                        nextEvent = (DSCDataset)_list[cnt + 2];
                                    }
                                    catch (Exception)
                                    {
                                        nextEvent = (DSCDataset)_list[cnt + 1];
                                    }
                                }
                            }
                            else
                            {
                                //////////////////get next event even midnight/////////////////////////////////
                                int offset = 1;
                                // Other activities end at the first following record that is not
                                // one of the four
                                // AnmeldungMitternacht/AbmeldungMitternacht(Folgetag) subtypes.
                                // Example: Lenkzeit at index 5, AbmeldungMitternacht at 6,
                                // AnmeldungMitternacht at 7 and Pause at 8 give offset 3, so the
                                // Lenkzeit ends at the Pause.
                                object nextEventTyp = ((DSCDataset)_list[cnt + offset]).DSCEventSubType;
                                while ((nextEventTyp.Equals(DSCDataset.DSCEvSubTypes.AnmeldungMitternacht)) ||
                                    (nextEventTyp.Equals(DSCDataset.DSCEvSubTypes.AnmeldungMitternachtFolgetag)) ||
                                    (nextEventTyp.Equals(DSCDataset.DSCEvSubTypes.AbmeldungMitternacht)) ||
                                    (nextEventTyp.Equals(DSCDataset.DSCEvSubTypes.AbmeldungMitternachtFolgetag)))
                                {
                                    offset++;
                                    try
                                    {
                                        nextEventTyp = ((DSCDataset)_list[cnt + offset]).DSCEventSubType;
                                    }
                                    catch (Exception)
                                    {
                                        // Running past the end leaves offset one beyond the last
                                        // index; the try below then fails too and falls back to
                                        // the direct successor.
                                        break;
                                    }
                                }

                                //////////////////////////////////////////////////////////////////////////////

                                try
                                {
                                    nextEvent = (DSCDataset)_list[cnt + offset];
                                }
                                catch (Exception)
                                {
                                    nextEvent = (DSCDataset)_list[cnt + 1];
                                }
                            }
                            // Both paths above leave nextEvent pointing at an existing record, so
                            // a duration is always computed here.
                            dsc.Duration = GetTimeSpan(dsc, nextEvent);
                            _list[cnt] = dsc;
                        }
                    }
                }
            }

            // Runs after the main loop, so it sees only the activity records that still hold the
            // "00000" sentinel.
            calcLoginDurations();

        }

        /// <summary>
        /// Resolves pairs of adjacent activity records that share start date and minute by
        /// comparing their EventSeconds. If the later one starts more than 30 seconds after the
        /// earlier, it is moved one minute on. Otherwise, including equal or smaller seconds, the
        /// earlier record is removed and the later one kept. Example: seconds 10 and 50 at 0814
        /// move the second record to 0815; seconds 10 and 25 drop the first.
        /// </summary>
        private void morphDoubleStarters()
        {
            // An empty list has no first record to start the pairing from.
            if (_list.Count == 0)
                return;

            DSCDataset currEvent = (DSCDataset)_list[0];
            for (int cnt = 1; cnt < _list.Count; cnt++)
            {
                DSCDataset nextEvent = (DSCDataset)_list[cnt];

                if ((currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit)) ||
                    (currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit)) ||
                    (currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause)) ||
                    (currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby)))
                {
                    if ((nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit)) ||
                        (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit)) ||
                        (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause)) ||
                        (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby)))
                    {
                        if (currEvent.EventStartDate.Equals(nextEvent.EventStartDate) &&
                            currEvent.EventStartTime.Equals(nextEvent.EventStartTime))
                        {
                            if (currEvent.EventSeconds != nextEvent.EventSeconds)
                            {
                                if ((nextEvent.EventSeconds - currEvent.EventSeconds) > 30)//+30 sek tolerace
                                {
                                    string evtStTime = (string)(nextEvent.EventStartTime);
                                    int min = Int32.Parse(evtStTime.Substring(2, 2));
                                    // Only hour and minute matter here: today's date is used just
                                    // to build a DateTime, and AddMinutes(1) at 23:59 wraps the
                                    // time to 00:00.
                                    DateTime time = new DateTime(
                                        DateTime.Now.Year,
                                        DateTime.Now.Month,
                                        DateTime.Now.Day,
                                        Int32.Parse(evtStTime.Substring(0, 2)),
                                        min,
                                        0).AddMinutes(1);
                                    DSCDataset tempDSC = nextEvent;
                                    tempDSC.EventStartTime = time;
                                    _list[cnt] = tempDSC;
                                }
                                else
                                {
                                    _list.Remove(currEvent);
                                    cnt--;
                                }
                            }
                            else
                            {
                                _list.Remove(currEvent);
                                cnt--;
                            }
                        }
                    }
                }

                // This also runs after a removal. Because cnt was stepped back, the next iteration
                // pairs the kept record with the one that follows it.
                currEvent = nextEvent;
            }
        }

        /// <summary>
        /// Handles an activity still holding "00000" whose immediate successor is an Anmeldung. It
        /// measures up to the first record after that login that is not Ortseingabe or one of the
        /// four Mitternacht subtypes; if all remaining records are of those kinds, the scan stops
        /// at the last one. Example: Pause at 0800, Anmeldung, Ortseingabe, then Lenkzeit at 0815
        /// gives "15". When fewer than two records follow, the index error is swallowed and the
        /// sentinel stays.
        /// </summary>
        private void calcLoginDurations()//calculate duration of the JobTime and Rest (TN228315/-7)
        {
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                DSCDataset currEvent = (DSCDataset)_list[cnt];

                if (
                    (currEvent.Duration.Equals("00000")) &&
                    ((currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit)) ||
                    (currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit)) ||
                    (currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause)) ||
                    (currEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby))))
                {
                    try
                    {
                        DSCDataset prevEvent = (DSCDataset)_list[cnt + 1];
                        DSCDataset nextEvent = (DSCDataset)_list[cnt + 2];

                        for (int x = cnt + 3; (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Ortseingabe) || nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.AnmeldungMitternacht) || nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.AbmeldungMitternacht) || nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.AnmeldungMitternachtFolgetag) || nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.AbmeldungMitternachtFolgetag)) && x < _list.Count; x++)
                        {
                            try
                            {
                                nextEvent = (DSCDataset)_list[x];
                            }
                            catch
                            {

                            }
                        }


                        // The end point is found before this test, but it is used only when the
                        // record right after the activity is a login.
                        if (prevEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Anmeldung))
                        {
                            currEvent.Duration = GetTimeSpan(currEvent, nextEvent);
                            _list[cnt] = currEvent;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// First merges duplicate neighbours. Then it removes no-card records still holding "00000"
        /// and gives card records during vehicle use their duration. For such activities the end is
        /// the record two places on, or three if that one is Ortseingabe; the direct successor is
        /// never used. When the list is too short, the record keeps "00000".
        /// </summary>
        private void calcMissingDurations()
        {
            mergeSameEvents();

            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                DSCDataset dsc = (DSCDataset)_list[cnt];

                if (dsc.Duration.Equals("00000") && dsc.NoCardFlag)
                {
                    // Stepping back keeps the record that moves into this slot from being skipped.
                    _list.Remove(_list[cnt]);
                    cnt--;
                }
                else if (dsc.Duration.Equals("00000") && dsc.VUinUseFlag && !dsc.NoCardFlag)
                {
                    if ((dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Arbeitszeit)) ||
                        (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Lenkzeit)) ||
                        (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Pause)) ||
                        (dsc.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Standby)))
                    {

                        DSCDataset nextEvent = null;

                        try
                        {
                            nextEvent = (DSCDataset)_list[cnt + 2];
                            if (nextEvent.DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Ortseingabe))
                            {
                                nextEvent = (DSCDataset)_list[cnt + 3];
                            }
                        }
                        catch (Exception)
                        {
                            nextEvent = null;
                        }

                        if (nextEvent != null)
                        {
                            dsc.Duration = GetTimeSpan(dsc, nextEvent);
                            _list[cnt] = dsc;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collapses runs of adjacent records with equal type, subtype, start date and start time
        /// into the last record of the run, summing durations as integers. Duration must therefore
        /// hold integer text, with "00000" counting as 0. Example: "15" and "30" become one record
        /// with "45", while two "00000" entries stay "00000" so the sentinel tests still match.
        /// </summary>
        public void mergeSameEvents()
        {
            for (int cnt = 1; cnt < _list.Count; cnt++)
            {
                DSCDataset evPrev = (DSCDataset)_list[cnt - 1];
                DSCDataset evCurr = (DSCDataset)_list[cnt];

                if (evPrev.DSCEventType.Equals(evCurr.DSCEventType) &&
                    (evPrev.DSCEventSubType.Equals(evCurr.DSCEventSubType)) &&
                    (evPrev.EventStartTime.Equals(evCurr.EventStartTime)) &&
                    (evPrev.EventStartDate.Equals(evCurr.EventStartDate)))
                {
                    int totalDuration = Int32.Parse(evPrev.Duration) +
                        Int32.Parse(evCurr.Duration);
                    ((DSCDataset)_list[cnt]).Duration = totalDuration == 0 ? "00000" : totalDuration.ToString();
                    _list.Remove((DSCDataset)_list[cnt - 1]);
                    // Stepping back makes the merged record be compared with the one after it, so
                    // a run of three or more ends up as one record.
                    cnt--;
                }
            }
        }

        /// <summary>
        /// Walks the list once with a flag that an Anmeldung switches on and an Abmeldung switches
        /// off, and writes the current value into every record's VUinUseFlag. The login itself is
        /// marked in use and the logout is not; records before the first login are marked not in
        /// use.
        /// </summary>
        private void getVehicleUseStates()
        {
            bool useVU = false;

            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                if (((DSCDataset)_list[cnt]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Anmeldung))
                    useVU = true;

                if (((DSCDataset)_list[cnt]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Abmeldung))
                    useVU = false;



                DSCDataset tempDSC = (DSCDataset)_list[cnt];
                tempDSC.VUinUseFlag = useVU;
                _list[cnt] = tempDSC;
            }

            // The place-record cleanup reads the flags just set, so it has to run afterwards.
            clearFalsePlaceRecords();
        }

        /// <summary>
        /// Turns Ummeldung records outside vehicle use into Ortseingabe, and turns every
        /// Undefiniert record into Ortseingabe whatever its flag.
        /// </summary>
        private void clearFalsePlaceRecords()
        {
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                if (((DSCDataset)_list[cnt]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Ummeldung))
                {
                    if (!((DSCDataset)_list[cnt]).VUinUseFlag)
                    {
                        DSCDataset dsc = (DSCDataset)_list[cnt];
                        dsc.DSCEventSubType = DSCDataset.DSCEvSubTypes.Ortseingabe;
                        _list[cnt] = dsc;
                    }
                }
                else if (((DSCDataset)_list[cnt]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Undefiniert))
                {
                    DSCDataset dsc = (DSCDataset)_list[cnt];
                    dsc.DSCEventSubType = DSCDataset.DSCEvSubTypes.Ortseingabe;
                    _list[cnt] = dsc;
                }
            }
        }

        /// <summary>
        /// Looks at each Ummeldung twice. If a logout follows directly, the logout takes over its
        /// PlaceEnd when its own is blank, and the Ummeldung becomes Ortseingabe. Separately, when
        /// none of the two records before and the two after has TeamFlag "1", it also becomes
        /// Ortseingabe.
        /// </summary>
        private void removeFalseTeamRecords()
        {
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                if (((DSCDataset)_list[cnt]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Ummeldung))
                {
                    try
                    {
                        if (((DSCDataset)_list[cnt + 1]).DSCEventSubType.Equals(DSCDataset.DSCEvSubTypes.Abmeldung))
                        {
                            // Only a PlaceEnd of exactly five spaces counts as blank here.
                            if (((DSCDataset)_list[cnt + 1]).PlaceEnd.Equals("     "))
                            {
                                DSCDataset tempDSC = (DSCDataset)_list[cnt + 1];
                                tempDSC.PlaceEnd = ((DSCDataset)_list[cnt]).PlaceEnd;
                                _list[cnt + 1] = tempDSC;
                            }

                            DSCDataset dsc = (DSCDataset)_list[cnt];
                            dsc.DSCEventSubType = DSCDataset.DSCEvSubTypes.Ortseingabe;
                            _list[cnt] = dsc;
                        }
                    }
                    catch { }

                    try
                    {
                        // The four checks run in order and stop at the first neighbour with
                        // TeamFlag "1". If a needed position lies outside the list, the index
                        // error is caught and the record is left alone. So records within two
                        // places of either end are never changed by this check.
                        if (!((DSCDataset)_list[cnt + 1]).TeamFlag.Equals("1") &&
                            !((DSCDataset)_list[cnt + 2]).TeamFlag.Equals("1") &&
                            !((DSCDataset)_list[cnt - 1]).TeamFlag.Equals("1") &&
                            !((DSCDataset)_list[cnt - 2]).TeamFlag.Equals("1"))
                        {
                            DSCDataset dsc = (DSCDataset)_list[cnt];
                            dsc.DSCEventSubType = DSCDataset.DSCEvSubTypes.Ortseingabe;
                            _list[cnt] = dsc;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Gives each Korrektur record the CardID and VehicleRegistration of the nearest earlier
        /// record that has both set and whose registration does not contain "nicht verfügbar".
        /// Because the list is walked forward, a Korrektur record filled this way can itself be the
        /// source for a later one. If no such record exists, both fields stay unchanged.
        /// </summary>
        private void InsertCardAndRegistrationToMidnight()
        {
            for (int cnt = 0; cnt < _list.Count; cnt++)
            {
                if (((DSCDataset)_list[cnt]).DSCEventType.Equals(DSCDataset.DSCEvTypes.Korrektur))
                {
                    try
                    {
                        for (int counter = cnt - 1; counter >= 0; counter--)
                        {
                            if ((((DSCDataset)_list[counter]).CardID != null) && (((DSCDataset)_list[counter]).VehicleRegistration != null)
                                && (((DSCDataset)_list[counter]).VehicleRegistration.IndexOf("nicht verfügbar") == -1))
                            {
                                DSCDataset dsc = (DSCDataset)_list[cnt];
                                dsc.CardID = ((DSCDataset)_list[counter]).CardID;
                                dsc.VehicleRegistration = ((DSCDataset)_list[counter]).VehicleRegistration;
                                _list[cnt] = dsc;
                                break;
                            }
                        }
                    }
                    catch (System.ArgumentOutOfRangeException) { }
                }
            }

        }


        /// <summary>
        /// Removes every record that still has NoCardFlag set, whatever its vehicle-use state, so
        /// the output holds no no-card records. Earlier passes kept some of them only as end points
        /// for durations.
        /// </summary>
        private void removeRetardedNoCardEvents()
        {
            for (int index = 0; index < _list.Count; index++)
            {
                DSCDataset dsc = (DSCDataset)_list[index];
                if (dsc.NoCardFlag)
                {
                    _list.Remove((DSCDataset)_list[index]);
                    index--;
                }
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Runs the full cleanup pipeline on the stored list, then writes each remaining record as
        /// one line of its fields in the order shown, with no separator. The event subtype and type
        /// are written as their numeric enum values, passed to getFieldString with width 2, fill
        /// "0" and right alignment. An empty list gives an empty string.
        /// </summary>
        public string outputString
        {
            get
            {
                verifyCollection();
                string retVal = "";
                string line = "";

                for (int cnt = 0; cnt < _list.Count; cnt++)
                {
                    line += ((DSCDataset)_list[cnt]).LicenceNumber;
                    line += ((DSCDataset)_list[cnt]).CardID;
                    line += ((DSCDataset)_list[cnt]).DriverName;
                    line += ((DSCDataset)_list[cnt]).DriverFirstName;
                    line += ((DSCDataset)_list[cnt]).VehicleRegistration;
                    line += ((DSCDataset)_list[cnt]).TachoID;
                    line += DSCDataset.getFieldString(((int)((DSCDataset)_list[cnt]).DSCEventSubType).ToString(), 2, "0", DSCDataset.fillAlign.alignRight);
                    line += ((DSCDataset)_list[cnt]).EventStartDate;
                    line += ((DSCDataset)_list[cnt]).EventStartTime;
                    line += ((DSCDataset)_list[cnt]).Duration;
                    line += ((DSCDataset)_list[cnt]).PlaceBegin;
                    line += ((DSCDataset)_list[cnt]).PlaceEnd;
                    line += ((DSCDataset)_list[cnt]).OdoMeter;
                    line += DSCDataset.getFieldString(((int)((DSCDataset)_list[cnt]).DSCEventType).ToString(), 2, "0", DSCDataset.fillAlign.alignRight);
                    line += ((DSCDataset)_list[cnt]).TeamFlag;

                    // Reading the next index decides whether a line break follows: it fails only
                    // for the last record, which is appended without one.
                    try
                    {
                        DSCDataset dsc = (DSCDataset)_list[cnt + 1];
                        retVal = retVal + line + Environment.NewLine;
                    }
                    catch (Exception)
                    {
                        retVal += line;
                    }
                    line = "";
                }
                return retVal;
            }
        }

        /// <summary>
        /// The order matters. Vehicle-use flags must be set before the no-card filters, the
        /// duration passes and the place cleanup read them. Durations are computed while logouts
        /// and no-card records can still serve as end points. Only at the very end are the
        /// remaining no-card records removed.
        /// </summary>
        private void verifyCollection()
        {
            removeMidnightEvents();
            getVehicleUseStates();
            removeFalseTeamRecords();
            calcDurations();
            removeNoCardEvents();
            calcMissingDurations();
            morphDoubleStarters();
            InsertCardAndRegistrationToMidnight();
            removeRetardedNoCardEvents();
        }

        #endregion
    }
}
