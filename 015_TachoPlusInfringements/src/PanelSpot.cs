/*
 * Models the points drawn on a time panel and the text and totals shown beside them. PanelSpot
 * ties a screen position to a value and a timestamp. PanelSpots is a list of them that drops or
 * repositions same-time duplicates on insert, finds the spot under a given point and finds the
 * spot just before another one. RemainingTimesValues bundles drive, work and rest counters. Tarif
 * is XML-serializable, and WeekColumn accumulates per-column totals that are read and reset week
 * by week. WeekRestTimeCalculation builds display text for a weekly rest from text resources that
 * have German default strings.
 */
using Newtonsoft.Json;
using DradeVik.Commons;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DradeVik.Resources;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.Utils;


namespace TachoPlus.Infringements
{
    /// <summary>
    /// A point on the panel that carries a value (an Infringement or any other object) and the time
    /// it belongs to; X, Y and Radius are in the same integer units the hit test in PanelSpots
    /// compares against.
    /// </summary>
    public class PanelSpot
    {
        public int X { get; set; }
        public int Y { get; set; }
        /// <summary>
        /// Null means the spot has no own size, so GetSpotUnder falls back to the radius the caller
        /// passes in.
        /// </summary>
        public int? Radius { get; set; }
        /// <summary>
        /// PanelSpots calls GetType and ToString on the incoming spot's Value, so spots added
        /// through it must have a non-null Value.
        /// </summary>
        public Object Value { get; set; }
        public DateTime Time { get; set; }
        public bool DisplayToolTip { get; set; }
        public Image Image { get; set; }

        public PanelSpot()
        {

        }

        public PanelSpot(int x, int y, Object val, DateTime dtime, int? radius = null)
        {
            X = x;
            Y = y;
            Value = val;
            Time = dtime;
            Radius = radius;
        }

        /// <summary>
        /// Combines position, radius, value and time through a value tuple, so two spots with the
        /// same five members hash alike; Image and DisplayToolTip play no part.
        /// </summary>
        public override int GetHashCode()
        {
            return (X, Y, Radius,Value,Time).GetHashCode();
        }
    }
    /// <summary>
    /// List of spots whose insert methods compare a new spot only against spots with exactly the
    /// same Time, deciding by value type whether it is a duplicate.
    /// </summary>
    public class PanelSpots : List<PanelSpot>
    {
        /// <summary>
        /// Keeps same-value spots that sit at different positions and drops only exact duplicates:
        /// same time, same value and same X and Y. With no same-time match, the spot is appended.
        /// </summary>
        public void AddMultiple(PanelSpot spot)
        {
            foreach (var spotPoint in this)
            {
                if (spotPoint.Time == spot.Time)
                {
                    // The check is on the exact runtime type, so a subclass of Infringement takes
                    // the ToString comparison in the else branch instead.
                    if (spot.Value.GetType() == typeof(Infringement))
                    {
                        // A same-time infringement counts as a duplicate only if the existing
                        // value is also an Infringement with the same Number at the same X and Y.
                        // Numbers equal to InfringementFunctionNotOk are never treated as
                        // duplicates, so every one of them is kept.
                        if (!(spotPoint.Value is Infringement) || ((Infringement)spotPoint.Value).Number != ((Infringement)spot.Value).Number || ((Infringement)spot.Value).Number == InfringementNumber.InfringementFunctionNotOk
                            || spotPoint.X != spot.X
                            || spotPoint.Y != spot.Y)
                            continue;
                        else
                            return;
                    }
                    else
                    {
                        // Other values count as equal when their ToString texts match. For
                        // example, two spots at 10:00 whose values both print "Drive" at (5,7)
                        // collapse, but the same text at (5,8) is kept.
                        if ((spotPoint.Value.ToString() == spot.Value.ToString() && spotPoint.X == spot.X && spotPoint.Y == spot.Y))
                        {
                            return;
                        }
                    }
                }
            }
            // Reached only when no existing spot matched, so the list gains at most one spot per
            // call.
            base.Add(spot);
        }

        /// <summary>
        /// Hides List.Add rather than overriding it, so calls made through a List&lt;PanelSpot&gt;
        /// or IList reference bypass this logic. A same-time, same-value spot is not added; instead
        /// the existing spot is moved to the new X and Y.
        /// </summary>
        public new void Add(PanelSpot spot)
        {
            foreach (var spotPoint in this)
            {
                if (spotPoint.Time == spot.Time)
                {
                    if (spot.Value.GetType() == typeof(Infringement))
                    {
                        // Unlike AddMultiple, position is not compared here: a match on time and
                        // infringement Number is enough, except for InfringementFunctionNotOk,
                        // which always appends.
                        if (!(spotPoint.Value is Infringement) || ((Infringement)spotPoint.Value).Number != ((Infringement)spot.Value).Number || ((Infringement)spot.Value).Number == InfringementNumber.InfringementFunctionNotOk)
                            continue;
                        else
                        {
                            // Only the coordinates are taken over; the existing spot keeps its
                            // Radius, Image, tooltip flag and original Value object.
                            spotPoint.X = spot.X;
                            spotPoint.Y = spot.Y;
                            return;
                        }
                    }
                    else
                    {
                        // The null-conditional operator on the existing value lets stored spots
                        // with a null Value be skipped instead of throwing.
                        if (spotPoint.Value?.ToString() == spot.Value.ToString())
                        {
                            spotPoint.X = spot.X;
                            spotPoint.Y = spot.Y;
                            return;
                        }
                    }
                }
            }
            base.Add(spot);
        }


        /// <summary>
        /// Orders spots by X, then by Y for equal X, giving the negative, zero or positive result
        /// List.Sort expects.
        /// </summary>
        public class XYcomparer : IComparer<PanelSpot>
        {
            public int Compare(PanelSpot o1, PanelSpot o2)
            {
                int ret = o1.X - o2.X;
                if (ret == 0)
                    ret = o1.Y - o2.Y;
                return ret;
            }
        }

        /// <summary>
        /// Mirror of XYcomparer: orders by Y first, then by X.
        /// </summary>
        public class YXcomparer : IComparer<PanelSpot>
        {
            public int Compare(PanelSpot o1, PanelSpot o2)
            {
                int ret = o1.Y - o2.Y;
                if (ret == 0)
                    ret = o1.X - o2.X;
                return ret;
            }
        }

        /// <summary>
        /// Returns the first spot in list order whose square of half-width radius contains (x, y),
        /// or null if there is none. The bounds are strict, so a point exactly on an edge is a
        /// miss; overlapping spots resolve to the earlier one in the list.
        /// </summary>
        public PanelSpot GetSpotUnder(int x, int y, int r)
        {
            foreach (var spot in this)
            {

                // A spot's own Radius takes precedence; for example, with Radius 4 at (10,10), the
                // points 7 to 13 on each axis are hits whatever r is.
                int radius = spot.Radius ?? r;

                // Tests y first, then x, against open intervals (Y-radius, Y+radius) and
                // (X-radius, X+radius).
                if ((y < (spot.Y + radius)) && (y > (spot.Y - radius)) && (x > (spot.X - radius)) && (x < (spot.X + radius)))
                {
                    return spot;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the spot with the latest Time strictly earlier than nSpot.Time by a single pass,
        /// so the list need not be sorted. For example, with times 08:00, 09:00 and 10:00 and nSpot
        /// at 09:30, it returns the 09:00 spot.
        /// </summary>
        public PanelSpot GetPrevious(PanelSpot nSpot)
        {
            // The seed starts at DateTime.MinValue so any earlier spot beats it; it is never added
            // to the list.
            PanelSpot tSpot = new PanelSpot(0, 0, null, DateTime.MinValue);
            foreach (var sp in this)
            {
                // The >= means that among spots sharing the best time, the last one in list order
                // wins.
                if ((sp.Time < nSpot.Time) && (sp.Time >= tSpot.Time))
                {
                    tSpot = sp;
                }
            }
            // A result still at MinValue means nothing earlier was found, which also makes a
            // stored spot whose Time is MinValue unreachable here.
            if (tSpot.Time != DateTime.MinValue)
                return tSpot;
            return null;
        }

    }

    /// <summary>
    /// Plain field bag filled by a remaining-times calculation; the done/rest pairs are meant to be
    /// read together from one instance.
    /// </summary>
    public class RemainingTimesValues    // these numbers (timespans) ar eonly valid in contect of each other (max week and 2 weeks times must be in one class, same with day drive and rest times ... therefore put them in one class (struct) to emphasise this
    {
        public DateTime lastDataTime;
        public TimeSpan weeklyDriveDone;
        public TimeSpan weeklyDriveRest;
        public TimeSpan fortnightDriveDone;
        public TimeSpan fortnightDriveRest;
        public TimeSpan weeklyWorkDone;         // same as drive done but all work time independant from driver_status
        public TimeSpan weeklyWorkRest;
        public TimeSpan weekOnlyWorkDone;       // only worktime from calendar week, independant from law. e.g. EU, SwissForce (driver status)
        public TimeSpan weeklyStandbyDone;
        public int dailyDriveCountDone;
        public int dailyDriveCountRest = 0;
        public int dailyRestCountDone = 0;
        public int dailyRestCountRest = 0;

        public TimeSpan weeklyLongDone;
        public TimeSpan weeklyLongRest;
        public TimeSpan weeklyLongPauseBefore;

        public TimeSpan lastDayDrive;       // drive so far driven in daily drive period

        public DateTime lastPeriodeStart;   // do not use anymore

        public int lastRestShortCount;  // number of short pauses since last longer pause

        public int lastLongDriveCount;      // number of days which are between 9 and 10 hours drive

        public TimeSpan LastDrivePause;             // if last longer pause since drivign as been over, the length of the pause. (after 22h after drive)
        public TimeSpan DriveSincePause;        // time drove after this pause

        public RestTime LastWeeklyRest;

        public DateTime downloadTime;       // contains timestamp of last Execute of calculation for remaining times
        public Event lastEventBeforeDownload;
        public PanelSpot spot;

        public RemainingTimesValues()
        {
            // Date fields start at DateTime.MinValue.
            lastDataTime = lastPeriodeStart = downloadTime = DateTime.MinValue;
            // Most TimeSpan fields start at TimeSpan.MinValue instead of zero, so a reader can
            // tell untouched from computed; weekOnlyWorkDone and weeklyStandbyDone are not in this
            // list and stay TimeSpan.Zero.
            weeklyDriveDone = weeklyDriveRest = fortnightDriveDone = fortnightDriveRest =
                weeklyWorkDone = weeklyWorkRest = weeklyLongDone = weeklyLongRest =
                 weeklyLongPauseBefore = lastDayDrive = LastDrivePause = DriveSincePause =TimeSpan.MinValue;
            lastEventBeforeDownload = null;
            // spot gets an empty PanelSpot (position 0,0, null Value) rather than null;
            // LastWeeklyRest stays null.
            spot = new PanelSpot();
            lastRestShortCount = lastLongDriveCount = dailyDriveCountDone = dailyDriveCountRest = dailyRestCountDone = dailyRestCountRest = 0;
        }
    }

    /// <summary>
    /// The XML attributes map each property to an element of the same name, with Infri_type written
    /// as an Infri_type array of Infritype items.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Tarif
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public Tarif() { }
        public Tarif(string name, string currency, DateTime valid_from, DateTime valid_to,List<Infritype> infri_type)
        {
            this.Name = name;
            this.Currency = currency;
            this.Valid_from = valid_from;
            this.Valid_to = valid_to;
            this.Infri_type = infri_type;
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Currency")]
        public string Currency { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Valid_from")]
        public System.DateTime Valid_from { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Valid_to")]
        public System.DateTime Valid_to { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(ElementName = "Infri_type")]
        [System.Xml.Serialization.XmlArrayItemAttribute(ElementName = "Infritype")]
        public System.Collections.Generic.List<Infritype> Infri_type { get; set; }

        /// <summary>
        /// Returns the tariff name, for display in lists; Name must be set before this is called.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }
    }

    /// <summary>
    /// Running totals for one drawn column: two independent counters, two independent time sums and
    /// a private rolling total that feeds a two-week sum.
    /// </summary>
    public class WeekColumn
    {
        public int X;
        public int Width;
        public int TotalNumber1;
        public int TotalNumber2;
        public TimeSpan TotalTimeCurrentWeek1;
        public TimeSpan TotalTimeCurrentWeek2;
        public bool AlignRight;

        /// <summary>
        /// State for DoubleWeekTotalTimeClear: the current week's time, the previous week's time,
        /// and whether a previous week has been recorded yet.
        /// </summary>
        private bool _isDoubleWeekTimeValid;
        private TimeSpan _currentWeekTimeTotal;
        private TimeSpan _previousWeekTimeTotal;

        public WeekColumn(int x, int width, bool alignRight)
        {
            X = x;
            Width = width;
            TotalNumber1 = 0;
            TotalNumber2 = 0;
            TotalTimeCurrentWeek1 = TotalTimeCurrentWeek2 = _currentWeekTimeTotal = _previousWeekTimeTotal = TimeSpan.Zero;
            _isDoubleWeekTimeValid = false;
            AlignRight = alignRight;
        }

        /// <summary>
        /// Adds to both counters, which are then read and reset separately through
        /// TotalNumber1Clear and TotalNumber2Clear.
        /// </summary>
        public void TotAdd(int total)
        {
            TotalNumber1 += total;
            TotalNumber2 += total;
        }

        /// <summary>
        /// Adds to all three time sums; each is reset only by its own Clear method.
        /// </summary>
        public void TotAdd(TimeSpan total)
        {
            _currentWeekTimeTotal += total;
            TotalTimeCurrentWeek1 += total;
            TotalTimeCurrentWeek2 += total;
        }

        /// <summary>
        /// Overwrites all three time sums with the same value, discarding anything accumulated so
        /// far.
        /// </summary>
        public void TotSet(TimeSpan total)
        {
            _currentWeekTimeTotal = total;
            TotalTimeCurrentWeek1 = total;
            TotalTimeCurrentWeek2 = total;
        }

        /// <summary>
        /// Read-and-reset: returns the counter and sets it to zero, leaving TotalNumber2 untouched.
        /// </summary>
        public int TotalNumber1Clear()
        {
            int ret = TotalNumber1;
            TotalNumber1 = 0;
            return ret;
        }

        public int TotalNumber2Clear()
        {
            int ret = TotalNumber2;
            TotalNumber2 = 0;
            return ret;
        }

        /// <summary>
        /// Resets only TotalTimeCurrentWeek1; the private week total used for the two-week sum is
        /// kept.
        /// </summary>
        public TimeSpan TotalTimeCurrentWeek1Clear()
        {
            TimeSpan ret = TotalTimeCurrentWeek1;
            TotalTimeCurrentWeek1 = TimeSpan.Zero;
            return ret;
        }

        /// <summary>
        /// Closes a week: returns the current week's time and, from the second call on, that week
        /// plus the one before. For example, a first week of 40h gives current 40h and invalid; a
        /// second week of 35h then gives 75h and valid.
        /// </summary>
        public void DoubleWeekTotalTimeClear(out bool isDoubleWeekTotalValid, out TimeSpan doubleWeekTimeTotal, out TimeSpan currentTimeTotal)
        {
            doubleWeekTimeTotal = TimeSpan.Zero;
            isDoubleWeekTotalValid = false;
            currentTimeTotal = _currentWeekTimeTotal;
            // A previous week exists, so the sum is valid, and the current week becomes the
            // previous week for the next call.
            if (_isDoubleWeekTimeValid)
            {
                doubleWeekTimeTotal = _currentWeekTimeTotal + _previousWeekTimeTotal;
                _previousWeekTimeTotal = _currentWeekTimeTotal;
                isDoubleWeekTotalValid = true;
            }
            else
            {
                // First call: only the previous week is remembered; the two-week total stays zero
                // and is reported invalid.
                _previousWeekTimeTotal = _currentWeekTimeTotal;
                _isDoubleWeekTimeValid = true;
            }
            // Starts the next week from zero in both branches.
            _currentWeekTimeTotal = TimeSpan.Zero;
        }

        public TimeSpan TotalTimeCurrentWeek2Clear()
        {
            TimeSpan ret = TotalTimeCurrentWeek2;
            TotalTimeCurrentWeek2 = TimeSpan.Zero;
            return ret;
        }
    }

    public class WeekRestTimeCalculation
    {
        /// <summary>
        /// Builds the weekly-rest line for a day; the result always holds exactly one string.
        /// </summary>
        public static List<string> WeekRestTimeCalulationText(List<WeekRestInWeek> weeklyRestsIW, RestTimeCollection rests, DateTime day, LawSettings lawSettings, bool driverIsSelfdriver, TimeZoneInfo timeZoneInfo)
        {
            WeekRestInWeek prIW = null;
            // Takes the last entry whose Weekdate is not after day; the early break relies on
            // weeklyRestsIW being in ascending Weekdate order.
            foreach (WeekRestInWeek iw in weeklyRestsIW)
            {
                if (iw.Weekdate > day)
                    break;
                prIW = iw;
            }

            var ret = new List<string>();

            // With no entry on or before the day the line is " ---", and with an entry but no rest
            // it is the "no weekly rest" text.
            if (prIW != null)
            {
                RestTime rt = prIW.Rest;
                if (rt != null)
                {
                    StringBuilder sbTxt = new StringBuilder(WeekRestTimeText(rt, lawSettings, rests, driverIsSelfdriver, timeZoneInfo));
                    string sStart = TextResources.GetText(77, "Anfang");
                    // The start is shown only for dates after 1 Jan 1990; anything earlier keeps
                    // the generic "start" text.
                    if (rt.Start > new DateTime(1990, 01, 01))
                        sStart = rt.Start.ToDisplaytime(false, timeZoneInfo).ToString("ddd dd.MM HH:mm");
                    string sDuration = "gross";
                    // Durations of 250 hours or more print as "gross" instead of a figure.
                    if (rt.TotalDuration < TimeSpan.FromHours(250))
                    {
                        sDuration = rt.TotalDuration.FormatTimeSpan(false) + " " + TextResources.GetText(1640, "Std.");
                    }
                    // The line reads type text, then duration and start; for example, a 24h rest
                    // starting Saturday 06:00 shows 24 hours on that date.
                    sbTxt.AppendFormat(" {0}", string.Format(TextResources.GetText(5115, "{0} am {1}"), sDuration, sStart));

                    // Shortfall against the ordinary weekly rest, clamped at zero; for example, an
                    // ordinary rest of 45h and a rest of 24h give 21h.
                    TimeSpan needsToBeCompensated = lawSettings.WeekBreakOrdinary - rt.TotalDuration;
                    if (needsToBeCompensated < TimeSpan.Zero)
                        needsToBeCompensated = TimeSpan.Zero;

                   // Looks up a rest in rests by rt.index; without a hit, no compensation text is
                   // added.
                   RestTime weeklyRestBeforeThis = rests.Get<RestTime>(rt.index, null);
                 

                    // kompensate reduziergroße Wochenruhezeit von regelmässiger Wochenruhezeit

                    if (weeklyRestBeforeThis != null)
                    {
                        // The window ends at the found rest's EndOfCompensation and starts one
                        // shortfall earlier; for example, an end of Tue 18:00 with 21h gives Mon
                        // 21:00.
                        DateTime EndKomp = weeklyRestBeforeThis.EndOfCompensation;
                        DateTime StartKomp = EndKomp - needsToBeCompensated;

                        // Reduced rests, late or not, get "compensated from ... to ...".
                        if (rt.itype == RestTime.RestType.WeeklyReducedRest || rt.itype == RestTime.RestType.WeeklyReducedRest_late)
                        {
                            sbTxt.AppendFormat(", {0}", string.Format(TextResources.GetText(5113, "kompensiert vom {0} bis {1}", StartKomp.ToDisplaytime(false, timeZoneInfo).ToString("ddd dd.MM HH:mm"), EndKomp.ToDisplaytime(false, timeZoneInfo).ToString("HH:mm"))));
                        }
                        // Not-compensated and late split rests get the "not fully compensated"
                        // text for the same window; other rest types get no suffix.
                        if (rt.itype == RestTime.RestType.IReducedNotCompensated || rt.itype == RestTime.RestType.WeeklySplitRest_late)
                        {
                            sbTxt.AppendFormat(", {0}", string.Format(TextResources.GetText(5114, "nicht vollständig kompensiert vom {0} bis {1}", StartKomp.ToDisplaytime(false, timeZoneInfo).ToString("ddd dd.MM HH:mm"), EndKomp.ToDisplaytime(false, timeZoneInfo).ToString("HH:mm"))));
                        }
                    }
                    ret.Add(sbTxt.ToString());
                }
                else
                    ret.Add(TextResources.GetText(5116, "keine Wochenruhezeit"));
            }
            else
            {
                // Marker used when no week entry lies on or before the requested day.
                ret.Add(" ---");
            }
            return ret;
        }

        /// <summary>
        /// Maps the rest's itype to a text label, adds a ferry/train note and, for some reduced
        /// types, an estimated compensation window; a null rest yields "---null".
        /// </summary>
        public static string WeekRestTimeText(RestTime rt, LawSettings lawSettings, RestTimeCollection weekRests, bool driverIsSelfdriver, TimeZoneInfo timeZoneInfo, bool addCompensation = true)
        {
            string myText = "";
            if (rt == null)
                return "---null";
            if (rt.itype == RestTime.RestType.WeeklyRest)
            {
                // Under Austrian or German law, a regular weekly rest is labelled by employment
                // status; other laws use the regular-rest label.
                if (lawSettings.Law == Laws.Austria || lawSettings.Law == Laws.Germany)
                {
                    if (driverIsSelfdriver)
                    {
                        myText = TextResources.GetText(5106, "Wochen-Ruhezeit (Selbstständig)");
                    }
                    else
                    {
                        myText = TextResources.GetText(5107, "Wochen-Ruhezeit (Arbeitnehmer)");
                    }
                }
                else
                    myText = TextResources.GetText(4894, "Regelmässige Wochen-Ruhezeit"); //"Regelmässige Wochen-Ruhezeit";
            }
            else if (rt.itype == RestTime.RestType.WeeklyReducedRest)
            {
                myText = TextResources.GetText(4895, "Reduzierte Wochen-Ruhezeit"); //"Reduzierte Wochen-Ruhezeit";
            }
            else if (rt.itype == RestTime.RestType.IReducedNotCompensated)
            {
                myText = TextResources.GetText(4896, "Reduzierte Wochen-Ruhezeit, nicht vollständig kompensiert");
            }
            else if (rt.itype == RestTime.RestType.FirstReducedRestOutOfBase)
            {
                myText = TextResources.GetText(8476, "Erste reduzierte Wochen-Ruhezeit ausserhalb der Niederlassung");
            }
            else if (rt.itype == RestTime.RestType.SecondReducedRestOutOfBase)
            {
                myText = TextResources.GetText(8477, "Zweite reduzierte Wochen-Ruhezeit ausserhalb der Niederlassung");
            }
            else if (rt.itype == RestTime.RestType.IFirstReducedInternationalNotCompensated)
            {
                myText = TextResources.GetText(8205, "Erste reduzierte Wochen-Ruhezeit ausserhalb der Niederlassung, nicht vollständig kompensiert");
            }
            else if (rt.itype == RestTime.RestType.ISecondReducedInternationalNotCompensated)
            {
                myText = TextResources.GetText(8206, "Zweite reduzierte Wochen-Ruhezeit ausserhalb der Niederlassung, nicht vollständig kompensiert");
            }

            else if (rt.itype == RestTime.RestType.WeeklyRest_late)
            {
                myText = TextResources.GetText(4897, "Verspätete regelmässige Wochen-Ruhezeit");
            }
            else if (rt.itype == RestTime.RestType.WeeklyReducedRest_late)
            {
                myText = TextResources.GetText(4898, "Verspätete reduzierte Wochen-Ruhezeit"); //"Verspätete reduzierte Wochen-Ruhezeit";
            }
            else if (rt.itype == RestTime.RestType.WeeklySplitRest_late)
            {
                myText = TextResources.GetText(4898, "Verspätete reduzierte Wochen-Ruhezeit"); //"Verspätete reduzierte Wochen-Ruhezeit";
            }
            else if (rt.itype == RestTime.RestType.WeeklyRestNotComplete)
            {
                // For a too-short rest, Austria and Germany use the plain label; under EU 561/2006
                // the text says "regular" only when the week before did not end in an ordinary
                // weekly rest.
                if (lawSettings.Law == Laws.Austria || lawSettings.Law == Laws.Germany)
                {
                    myText = TextResources.GetText(5117, "Zu kurze Wochen-Ruhezeit"); //"Zu kurze Wochen-Ruhezeit";
                }
                else
                {
                    if (!rt.WeekBeforeWasOrdinaryWeekRest && (lawSettings.Law == Laws.EU_561_2006))
                    {
                        
                        myText = TextResources.GetText(8267, "Zu kurze regelmässige Wochen-Ruhezeit");
                    }
                    else
                        myText = TextResources.GetText(5117, "Zu kurze Wochen-Ruhezeit");
                }
            }
            else if (rt.itype == RestTime.RestType.WeeklyRestNotCompleteNotCompensatable)
            {
                myText = TextResources.GetText(4901, "Zu kurze Wochen-Ruhezeit, kann nicht kompensiert werden"); //"Zu kurze Wochen-Ruhezeit, kann nicht kompensert werden";
            }
            else if (rt.itype == RestTime.RestType.SecondReducedWeeklyRestInTwoWeeks)
            {
                myText = TextResources.GetText(8244, "Ungenügende Wochenruhezeit, zweite reduzierte in zwei aufeinanderfolgenden Wochen");
            }
            else if (rt.itype == RestTime.RestType.IBusRestInternational)
            {
                myText = TextResources.GetText(5577, "Wochenruhezeit im Internationalen Gelegenheitsverkehr"); //"Wochenruhezeit IGV";
            }
            else if (rt.itype == RestTime.RestType.IBusRestInternationalReduced)
            {
                myText = TextResources.GetText(5578, "Wochenruhezeit im Internationalen Gelegenheitsverkehr reduziert"); //"Wochenruhezeit IGV reduziert";
            }
            else if (rt.itype == RestTime.RestType.IBusRestIntFailed)
            {
                myText = TextResources.GetText(5877, "Zu kurze Wochenruhezeit im Internationalen Gelegenheitsverkehr"); //"Zu kurze Wochenruhezeit im Internationalen Gelegenheitsverkehr";
            }
            else if (rt.itype == RestTime.RestType.IBusRestIntLate)
            {
                myText = TextResources.GetText(5878, "Verspätete Wochenruhezeit im Internationalen Gelegenheitsverkehr");//"Verspätete Wochenruhezeit im Internationalen Gelegenheitsverkehr";
            }
            else
            {
                myText = TextResources.GetText(5579, "Wochenruhezeit"); //"Wochenruhezeit";
            }

            // The ferry/train note needs both the flag and a recorded interruption start; for a
            // regular weekly rest it also adds the cabin and travel-duration condition.
            if (rt.HasFerryTrain && rt.Interuption1Start > DateTime.MinValue)
            {
                myText += " " + TextResources.GetText(9248, "mit Fähre/Zug"); //"mit Fähre/Zug"
                   if (rt.itype == RestTime.RestType.WeeklyRest)
                {
                    myText += " (" + TextResources.GetText(9249, "Schlafkabine und Reisedauer >= 8 Std.") + ")";
                }
            }
         

            // Passing false leaves out the compensation estimate and returns only the label.
            if (addCompensation)
            {
                // try to guess kompensation reduzierße way of wekkly rest is kompensated
                if (rt.itype == RestTime.RestType.WeeklyReducedRest || rt.itype == RestTime.RestType.FirstReducedRestOutOfBase || rt.itype == RestTime.RestType.SecondReducedRestOutOfBase)
                {
                    // Starts from this rest's shortfall against the ordinary weekly rest, for
                    // example 45h − 24h = 21h.
                    TimeSpan needsToBeCompensated = lawSettings.WeekBreakOrdinary - rt.TotalDuration;

                    RestTime rtToGetKompensationNeedFrom = null;

                    // For a first reduced rest away from base, the shortfall of the second one is
                    // added and the window is read from that second rest; for example, 21h plus
                    // (45h − 25h) gives 41h.
                    if (rt.itype == RestTime.RestType.FirstReducedRestOutOfBase || rt.itype == RestTime.RestType.IFirstReducedInternationalNotCompensated)
                    {
                        var secondOutOfBase = LawInterpretation.GetSecondInternationalReducedRestFollowingFirst(weekRests, rt);
                        needsToBeCompensated += lawSettings.WeekBreakOrdinary - (secondOutOfBase ==null ? TimeSpan.Zero : secondOutOfBase.TotalDuration);
                        rtToGetKompensationNeedFrom = secondOutOfBase;
                    }
                    else
                    {
                        rtToGetKompensationNeedFrom = rt;
                    }

                    // Without a related rest (or without a second out-of-base rest) no
                    // compensation text is added.
                    if (rtToGetKompensationNeedFrom?.RelatedRestTime != null)
                    {
                        // try to find out were kompensation happenee
                        DateTime StartKomp;

                        RestTime rtRelated = rtToGetKompensationNeedFrom.RelatedRestTime;

                        // The window begins after the related rest's start plus the ordinary
                        // recreation time when it has more than 3 short rests in its week, and
                        // plus the short recreation time otherwise.
                        if (rtRelated.NumberOfShortRestsInWeek > 3)
                        {

                            StartKomp = rtRelated.Start + lawSettings.RecreationOrdinary;
                        }
                        else
                        {
                            StartKomp = rtRelated.Start + lawSettings.RecreationShort;
                        }
                        // The shortfall is clamped only here, so a rest longer than the ordinary
                        // one yields a window of zero length.
                        if (needsToBeCompensated < TimeSpan.Zero) needsToBeCompensated = TimeSpan.Zero;
                        DateTime EndKomp = StartKomp + needsToBeCompensated;

                        myText += ", " + string.Format(TextResources.GetText(5113, "kompensiert vom {0} bis {1}", StartKomp.ToDisplaytime(false, timeZoneInfo).ToString("dd.MM. HH:mm"), EndKomp.ToDisplaytime(false, timeZoneInfo).ToString("dd.MM. HH:mm")));
                    }
                }
            }
            return myText;
        }
    }

    /// <summary>
    /// Holder for one work period: its start, end and the work time counted inside it, which is set
    /// independently of End minus Start.
    /// </summary>
    public class WorkPeriode
    {
        public WorkPeriode(DateTime start, DateTime end, TimeSpan workDuration)
        {
            Start = start;
            End = end;
            WorkDuration = workDuration;
        }

        public DateTime Start;
        public DateTime End;
        public TimeSpan WorkDuration;

    }
}
