/*
 * Estimates the distance a vehicle covered between two local times, using km readings decoded from
 * event rows in SQL Server, and returns it with lower and upper error bounds, a 4 percent term and
 * a text trace. CalculateKMAndError stores the vehicle id, then calls getLastNextKMEvent to find
 * the readings that bracket the start and the end. When a bound falls strictly between its two
 * readings, it builds one slot per drive minute, fills the slots with speed rows, and moves the
 * readings toward the bound. It then prorates the km between the bracketing readings by the drive
 * time that DriverRoules.Duration reports. Every query binds the shared _IxVehicle field and runs
 * in UTC; the results come back as local times cut to whole minutes. A SqlException is shown in a
 * message box, and the calculation carries on with whatever was read.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using DradeVik.Tplus.Roules;
using System.Windows.Forms;
using MainApp.Users;

namespace DradeVik.Tplus
{
    /// <summary>
    /// Holds per-call state: _IxVehicle is written by CalculateKMAndError and read by every SQL
    /// builder below.
    /// </summary>
    public class KMCounter
    {
        /// <summary>
        /// Every query except nearestKMEventFromSpeedFoward opens its own connection from this
        /// string.
        /// </summary>
        private string connectionString = global::MainApp.DBConnection;

        /// <summary>
        /// One km reading at a point in time. A default instance has dTime DateTime.MinValue, and
        /// callers use that as the "no reading found" sentinel.
        /// </summary>
        private struct KMActivity
        {
            public DateTime dTime;
            public double km;
            /// <summary>
            /// True when the reading came straight from an event row. It is set to false once the
            /// km value has been moved by speed integration.
            /// </summary>
            public bool real;
            /// <summary>
            /// The subtype of the event row the reading came from, or 0 for a default or sentinel
            /// reading.
            /// </summary>
            public short esubtype;
        }

        /// <summary>
        /// The readings that bracket a reference time: last is the latest at or before it, and next
        /// is the first after it. On an exact match both hold the same reading.
        /// </summary>
        private struct lastNextKMActivityPair
        {
            public KMActivity last;
            public KMActivity next;
        }
        /// <summary>
        /// The vehicle id bound by every SQL builder in place of its own ixVehicle argument, so it
        /// must be set before any query runs.
        /// </summary>
        private long _IxVehicle;

        private int _Km;
        private int _minError;
        private int _maxError;

        public int Km
        {
            get { return _Km; }
        }

        public int minError
        {
            get { return _minError; }
        }

        public int maxError
        {
            get { return _maxError; }
        }

        /// <summary>
        /// Works out the km between start and end. It computes the km between the reading before
        /// start and the reading after end, then subtracts the prorated km driven before start and
        /// after end. droules supplies the drive activities (_drive) and the drive-time totals
        /// (Duration).
        /// </summary>
        public KmData CalculateKMAndError(long IxVehicle, DateTime start, DateTime end, DriverRoules droules)
        {

            // Set first, because getLastNextKMEvent and every later query read this field.
            _IxVehicle = IxVehicle;

            DateTime start_local = start;
            DateTime end_local = end;

            // Only written when the speed refinement runs, and used only in the trace text.
            double averageSpeed = 0;
            //estimantamos el primer kilometro y el últmo.
            lastNextKMActivityPair KMEventsStart = getLastNextKMEvent(start.ToUniversalTime());
            // start and end are local times: they go to UTC only for the lookups, and are compared
            // as-is with the local, minute-truncated times the lookups return.
            lastNextKMActivityPair KMEventsEnd = getLastNextKMEvent(end.ToUniversalTime());

            KMActivity lastStartKM = KMEventsStart.last;
            KMActivity nextStartKM = KMEventsStart.next;
            KMActivity lastEndKM = KMEventsEnd.last;
            KMActivity nextEndKM = KMEventsEnd.next;

            string faultDebug = "";

            // All four hold drive time from DriverRoules.Duration. DriveTimeDif spans lastStart to
            // nextStart, DriveTimeDifEnd spans lastEnd to end, StartToKM spans lastStart to start,
            // and EndToKM spans lastEnd to nextEnd.
            TimeSpan DriveTimeDif = TimeSpan.Zero;
            TimeSpan DriveTimeDifEnd = TimeSpan.Zero;

            TimeSpan StartToKM = TimeSpan.Zero;
            TimeSpan EndToKM = TimeSpan.Zero;

            // If either start reading sits exactly on start, both collapse onto that reading. For
            // example, last 09:58 and next 10:00 with start 10:00 both become the 10:00 reading.
            // Likewise, last 10:00 and next 10:05 both become 10:00.
            lastStartKM = (nextStartKM.dTime == start_local ? (lastStartKM.dTime == start_local ? lastStartKM : nextStartKM) : lastStartKM);
            nextStartKM = (lastStartKM.dTime == start_local ? (nextStartKM.dTime == start_local ? nextStartKM : lastStartKM) : nextStartKM);

            // The same collapse for the end bound, so an exact reading at end gives a zero-width
            // bracket.
            lastEndKM = (nextEndKM.dTime == end_local ? (lastEndKM.dTime == end_local ? lastEndKM : nextEndKM) : lastEndKM);
            nextEndKM = (lastEndKM.dTime == end_local ? (nextEndKM.dTime == end_local ? nextEndKM : lastEndKM) : nextEndKM);


            //eliminamos las inconsistencias del tipo that the last is equal than roule events!
            //si existen eventos la media de km registrada por estos.
            lastStartKM = lastStartKM.dTime.Date != DateTime.MinValue.Date ? lastStartKM : nextStartKM;
            // A missing side borrows the other side's reading, so a bound with only one reading
            // within 48 hours still has a usable pair. lastEndKM is not filled this way.
            nextStartKM = nextStartKM.dTime.Date != DateTime.MinValue.Date ? nextStartKM : lastStartKM;

            nextEndKM = nextEndKM.dTime.Date != DateTime.MinValue.Date ? nextEndKM : lastEndKM;

            // The raw bracketing readings, labelled A0/A1 for start and B0/B1 for end. This text
            // is later appended below the summary.
            faultDebug = "A0 \t" + lastStartKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(lastStartKM.km, 3) + "\t Type:" + lastStartKM.esubtype +
                        "\r\nA1 \t" + nextStartKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(nextStartKM.km, 3) + "\t Type:" + nextStartKM.esubtype +
                        "\r\n\r\nB0 \t" + lastEndKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(lastEndKM.km, 3) + "\t Type:" + lastEndKM.esubtype +
                        "\r\nB1 \t" + nextEndKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(nextEndKM.km, 3) + "\t Type:" + nextEndKM.esubtype + "\r\n";


            // Both outer readings must exist. Otherwise the drive-time terms stay zero and only
            // the one-hour fallbacks below apply.
            if (lastStartKM.dTime.Date != DateTime.MinValue.Date && nextEndKM.dTime.Date != DateTime.MinValue.Date)
            {

                //si tenemos drives y los eventos de km se solapan con este drive iniciamos la estimación de velocidad y recalculo!!!
                if ((lastStartKM.dTime < start_local && nextStartKM.dTime > start_local) || (lastEndKM.dTime < end_local && nextEndKM.dTime > end_local))
                {
                    // Creates one-minute slots for every drive activity clipped to the span from
                    // the first start reading to the last end reading.
                    TraficActivityCollection driveWithSpeedCollection = builDriveWithSpeed(lastStartKM.dTime, nextEndKM.dTime, droules._drive);

                    // Marks the slots that have a matching speed row. Slots without one keep
                    // hasSpeed false.
                    addSpeedToDrive(IxVehicle, lastStartKM.dTime, nextEndKM.dTime, driveWithSpeedCollection);

                    //actualizamos los km_events con estos nuevos valaores!!
                    if (lastStartKM.dTime < start_local && nextStartKM.dTime > start_local)
                    {
                        // nextStartKM lies after start, so it walks backward subtracting speed;
                        // lastStartKM walks forward adding speed. Both stop at start or at a gap
                        // in the speed data.
                        nextStartKM = GetNearestKMEventFromSpeed(nextStartKM, start_local, driveWithSpeedCollection);
                        lastStartKM = GetNearestKMEventFromSpeed(lastStartKM, start_local, driveWithSpeedCollection);
                    }

                    if (lastEndKM.dTime < end_local && nextEndKM.dTime > end_local)
                    {
                        // The same walk for the end bracket, toward end.
                        nextEndKM = GetNearestKMEventFromSpeed(nextEndKM, end_local, driveWithSpeedCollection);
                        lastEndKM = GetNearestKMEventFromSpeed(lastEndKM, end_local, driveWithSpeedCollection);
                    }

                    // A walk that reached the bound exactly now collapses the pair onto it, just
                    // as the first collapse did.
                    lastStartKM = (nextStartKM.dTime == start_local ? (lastStartKM.dTime == start_local ? lastStartKM : nextStartKM) : lastStartKM);
                    nextStartKM = (lastStartKM.dTime == start_local ? (nextStartKM.dTime == start_local ? nextStartKM : lastStartKM) : nextStartKM);

                    lastEndKM = (nextEndKM.dTime == end_local ? (lastEndKM.dTime == end_local ? lastEndKM : nextEndKM) : lastEndKM);
                    nextEndKM = (lastEndKM.dTime == end_local ? (nextEndKM.dTime == end_local ? nextEndKM : lastEndKM) : nextEndKM);

                    faultDebug += "\r\nAfter speed accuracy \r\n" +
                    "A0 \t" + lastStartKM.dTime.ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(lastStartKM.km, 3) + "\t Type:" + lastStartKM.esubtype +
                        "\r\nA1 \t" + nextStartKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(nextStartKM.km, 3) + "\t Type:" + nextStartKM.esubtype +
                        "\r\n\r\nB0 \t" + lastEndKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(lastEndKM.km, 3) + "\t Type:" + lastEndKM.esubtype +
                        "\r\nB1 \t" + nextEndKM.dTime.ToString("dd/MM/yyyy HH:mm:ss") + "\t KM: " + Math.Round(nextEndKM.km, 3) + "\t Type:" + nextEndKM.esubtype + "\r\n";


                    faultDebug += String.Format("\r\n \r\n Minutes with drive \r\n");


                    for (int i = 0; i < driveWithSpeedCollection.Count; i++)
                    {
                        faultDebug += faultDebug = ((DriveWithSpeed)driveWithSpeedCollection.Get(i)).Start.ToString() + "\t" + ((DriveWithSpeed)driveWithSpeedCollection.Get(i)).averageSpeed + "\r\n";
                  
                    }

                    double total = 0;

                    int contTotal = 0;
                    foreach (DriveWithSpeed DriveWithSpeed in driveWithSpeedCollection)
                    {
                        
                
                        // Slots whose averageSpeed equals -500, or that start outside the
                        // first-start to last-end span, are left out of the mean.
                        if (DriveWithSpeed.averageSpeed != -500 && (DriveWithSpeed.Start >= lastStartKM.dTime && DriveWithSpeed.Start <= nextEndKM.dTime))
                        {
                            total = total + DriveWithSpeed.averageSpeed;
                            contTotal = contTotal + 1;
                        }
                    }

                    // No qualifying slot gives 0 rather than a division by zero.
                    averageSpeed = Math.Round(contTotal == 0 ? 0 : total / contTotal, 3);
                }

                // These drive-time spans feed the proration below. Each is zero when its two times
                // are equal or when no drive falls between them.
                DriveTimeDif = droules.Duration(TraficActivity.enumActivity.Drive, lastStartKM.dTime, nextStartKM.dTime);
                DriveTimeDifEnd = droules.Duration(TraficActivity.enumActivity.Drive, lastEndKM.dTime, end_local);
                                                
                // StartToKM is the drive time already spent before start, counted from the reading
                // before it.
                StartToKM = droules.Duration(TraficActivity.enumActivity.Drive, lastStartKM.dTime, start_local);
                EndToKM = droules.Duration(TraficActivity.enumActivity.Drive, lastEndKM.dTime, nextEndKM.dTime);
            }

            //por si no existe en un dia en concreto algún registro de drive!!
            DriveTimeDif = (DriveTimeDif == TimeSpan.Zero ? TimeSpan.FromHours(1) : DriveTimeDif);
            EndToKM = (EndToKM == TimeSpan.Zero ? TimeSpan.FromHours(1) : EndToKM);

            // DriveDif is the drive time from start to the next reading, and DriveDifEnd is the
            // drive time from end to the reading after it.
            TimeSpan DriveDif = droules.Duration(TraficActivity.enumActivity.Drive, start_local, nextStartKM.dTime);
            TimeSpan DriveDifEnd = droules.Duration(TraficActivity.enumActivity.Drive, end_local, nextEndKM.dTime);

            // Repeats the fallback, because the speed walks may have produced new readings.
            lastStartKM = lastStartKM.dTime.Date != DateTime.MinValue.Date ? lastStartKM : nextStartKM;
            nextEndKM = nextEndKM.dTime.Date != DateTime.MinValue.Date ? nextEndKM : lastEndKM;

            // km_drive is the km driven before start, found by prorating the start bracket by
            // drive time. For example, readings 1000 at 09:00 and 1060 at 11:00 with 1.5 h of
            // drive give 40 per hour. With 0.5 h of drive before start, that makes 20 km.
            double km_drive = (lastStartKM.dTime.Date != DateTime.MinValue.Date ? (nextStartKM.km - lastStartKM.km) / DriveTimeDif.TotalHours * StartToKM.TotalHours : 0);

            
            // km_drive_end is the km driven after end. For example, lastEnd 1200 and nextEnd 1230
            // with EndToKM 1 h give 30 per hour. With DriveDifEnd of 0.25 h, that makes 7.5 km.
            double km_drive_end = (nextEndKM.dTime.Date != DateTime.MinValue.Date ? (nextEndKM.km - lastEndKM.km) / EndToKM.TotalHours * DriveDifEnd.TotalHours : 0);
                            
            // km_roule_total is the outer reading span minus both overshoots. With the numbers
            // above: 1230 - 1000 - 20 - 7.5 = 202.5 km.
            double km_roule_total = nextEndKM.km - lastStartKM.km - km_drive - km_drive_end;

            // The per-drive-hour rates of the start and end brackets, reused by the error terms.
            double hourSpeedRoule = (nextStartKM.km - lastStartKM.km) / DriveTimeDif.TotalHours;
            double hourSpeedRouleEnd = (nextEndKM.km - lastEndKM.km) / EndToKM.TotalHours;

            double erroNegativeA_90 = 0;
            double erroNegativeA_10 = 0;

            double erroNegativeB_90 = 0;
            double erroNegativeB_10 = 0;

            double erroPositiveA_90 = 0;
            double erroPositiveA_10 = 0;

            double erroPositiveB_90 = 0;
            double erroPositiveB_10 = 0;


            // Start side: when more drive time lies after start than before it, the bounds scale
            // StartToKM; otherwise they scale DriveDif. Each bound is the gap between the rate and
            // the constant 90 or 10, times those hours. At rate 40 with StartToKM 0.5 h, the terms
            // are -(90-40)*0.5 = -25 and (40-10)*0.5 = 15.
            if (DriveDif > StartToKM)
            {
                erroNegativeA_90 = -(90 - Math.Abs(hourSpeedRoule)) * StartToKM.TotalHours;
                erroNegativeA_10 = (Math.Abs(hourSpeedRoule) - 10) * StartToKM.TotalHours;
            }
            else
            {
                erroPositiveA_90 = (90 - Math.Abs(hourSpeedRoule)) * DriveDif.TotalHours;
                erroPositiveA_10 = -(Math.Abs(hourSpeedRoule) - 10) * DriveDif.TotalHours;
            }


            // End side, with the mirror test: when the drive time after end exceeds the drive time
            // from lastEnd to end, the terms scale DriveTimeDifEnd; otherwise they scale
            // DriveDifEnd.
            if (DriveDifEnd > DriveTimeDifEnd)
            {
                erroNegativeB_90 = (90 - Math.Abs(hourSpeedRouleEnd)) * DriveTimeDifEnd.TotalHours;
                erroNegativeB_10 = -(Math.Abs(hourSpeedRouleEnd) - 10) * DriveTimeDifEnd.TotalHours;
            }
            else
            {
                erroPositiveB_90 = -(90 - Math.Abs(hourSpeedRouleEnd)) * DriveDifEnd.TotalHours;
                erroPositiveB_10 = (Math.Abs(hourSpeedRouleEnd) - 10) * DriveDifEnd.TotalHours;
            }


            // Each total takes one start term and one end term, picked by the same two tests. In
            // the start example above, the negative total gets -25 and the positive total gets 15.
            double erroNegativeRoule = (DriveDif > StartToKM ? erroNegativeA_90 : erroPositiveA_10) + (DriveDifEnd > DriveTimeDifEnd ? erroNegativeB_10 : erroPositiveB_90);
            double erroPositiveRoule = (DriveDif > StartToKM ? erroNegativeA_10 : erroPositiveA_90) + (DriveDifEnd > DriveTimeDifEnd ? erroNegativeB_90 : erroPositiveB_10);

            // The term labelled as the 4 percent tachograph error in the trace, for example 8.1 km
            // on 202.5 km.
            double erroTachograph = km_roule_total * 0.04;

            // Rebuilds the trace with the summary, the side each error came from, and the mean
            // speed first, followed by the earlier bracket dump.
            faultDebug = "Distance = " + Math.Round(km_roule_total, 3) + "KM " +
                "\r\nCalculation error: " + Math.Round(erroNegativeRoule, 3) + " , " + Math.Round(erroPositiveRoule, 3) + " " +
                "\r\nTachograph error 4%=" + Math.Round(erroTachograph, 3) + " KM " +
                "\r\n\r\n Alfa = " + Math.Round(km_drive, 4) + "\r\n Beta = " + Math.Round(km_drive_end, 3) +
                "\r\n A error: " + (DriveDif > StartToKM ? "left" : "right") + "\r\n B error: " + (DriveDifEnd > DriveTimeDifEnd ? "left" : "right") +
                "\r\n ErrorA_90 = " + (DriveDif > StartToKM ? Math.Round(erroNegativeA_90, 3).ToString() : Math.Round(erroPositiveA_90, 3).ToString()) +
                "\r\n ErrorA_10 = " + (DriveDif > StartToKM ? Math.Round(erroNegativeA_10, 3).ToString() : Math.Round(erroPositiveA_10, 3).ToString()) +
                "\r\n ErrorB_10 = " + (DriveDifEnd > DriveTimeDifEnd ? Math.Round(erroNegativeB_10, 3).ToString() : Math.Round(erroPositiveB_10, 3).ToString()) +
                "\r\n ErrorB_90= " + (DriveDifEnd > DriveTimeDifEnd ? Math.Round(erroNegativeB_90, 3).ToString() : Math.Round(erroPositiveB_90, 3).ToString()) +
                "\r\n Total speed average from \r\n A0 (" + lastStartKM.dTime.ToString() + " To \r\n B1 " + nextEndKM.dTime.ToString() + " \r\n = " + averageSpeed + " km/h \r\n\r\n" +
                faultDebug;

            // Values are unrounded; rounding happens only in the trace text.
            return new KmData
            {
                kilomemters = km_roule_total,
                errorNegative = erroNegativeRoule,
                errorPositive = erroPositiveRoule,
                errorTachograph = erroTachograph,
                calculationTrace = faultDebug
            };
        }


        /// <summary>
        /// Result of CalculateKMAndError. Both error fields are km offsets around the distance.
        /// </summary>
        public struct KmData
        {
            /// <summary>
            /// The estimated distance, which goes negative if the overshoots exceed the reading
            /// span.
            /// </summary>
            public double kilomemters;
            public double errorNegative;
            public double errorPositive;
            public double errorTachograph;
            public string calculationTrace;
        }

        /// <summary>
        /// Fills averageSpeed and hasSpeed on the minute slots whose start equals the local time of
        /// a speed row. Rows and slots with no partner are skipped.
        /// </summary>
        private void addSpeedToDrive(long IxVehicle, DateTime start, DateTime end, TraficActivityCollection activities)
        {

            SqlConnection connection = new SqlConnection(connectionString);
            SqlDataReader datareader = null;

            start.ToUniversalTime();


            try
            {
                connection.Open();

                // The vehicle comes from _IxVehicle, and start goes in as UTC.
                SqlCommand sqlcommand = GetSQLCommandSpeed(_IxVehicle, start.ToUniversalTime(), end, connection);

                DataTable dtable = new DataTable();
                datareader = sqlcommand.ExecuteReader();
                // Loads all rows so the merge below can index them freely.
                dtable.Load(datareader);

                string[] values;
                char[] charSeparators = new char[] { ';' };
                int acum1 = 0;
                int acum2 = 0;

                // Merge walk over two lists that it assumes both ascend in time. On each step it
                // either matches a slot with a row or advances the earlier side, so each element
                // is visited once.
                while ((acum1 < activities.Count) && acum2 < dtable.Rows.Count)
                {
                    // Row times are stored in UTC and converted to local so they compare with the
                    // local slot starts.
                    if (((DateTime)dtable.Rows[acum2]["edatetime"]).ToLocalTime() == activities.Get(acum1).Start)
                    {

                        // evalue is split on ';' into at most 3 parts, and the second part is the
                        // speed.
                        values = dtable.Rows[acum2]["evalue"].ToString().Split(charSeparators, 3);
                        ((DriveWithSpeed)activities.Get(acum1)).averageSpeed = Convert.ToInt16(values[1]);

                        //para identificar aquellos casos en los que no hay datos de velocidad!
                        ((DriveWithSpeed)activities.Get(acum1)).hasSpeed = true;

                        acum1 = acum1 + 1;

                        acum2 = acum2 + 1;
                    }
                    else
                    {
                        // The earlier side advances, so a slot with no row, or a row with no slot,
                        // is passed over.
                        if (activities.Get(acum1).Start < ((DateTime)dtable.Rows[acum2]["edatetime"]).ToLocalTime())
                        {
                            acum1 = acum1 + 1;
                        }
                        else
                        {
                            acum2 = acum2 + 1;
                        }
                    }


                }
            }
            catch (SqlException e)
            {
                // Only SqlException is caught; the slots filled so far keep their speeds.
                MessageBox.Show(e.Message.ToString());
            }
            finally
            {
                // The connection and the reader are closed whether the query succeeded or failed.
                if (connection != null)
                {
                    connection.Close();
                }
                if (datareader != null)
                {
                    datareader.Close();
                }
            }


        }

        /// <summary>
        /// Appends one DriveWithSpeed per minute from start inclusive to end exclusive. For
        /// example, 10:00 to 10:03 gives 10:00, 10:01 and 10:02; start at or after end adds
        /// nothing.
        /// </summary>
        private void createDriveWithSpeedEvents(DateTime start, DateTime end, TraficActivityCollection driveCollection)
        {

            for (DateTime time = start; time < end; time = time.AddMinutes(1))
            {
                DriveWithSpeed drivespeed = new DriveWithSpeed(time, false);
                driveCollection.Add(drivespeed);
            }


        }

        /// <summary>
        /// Turns each Drive activity into minute slots clipped to start and end, so slot order
        /// follows the order of the activities.
        /// </summary>
        private TraficActivityCollection builDriveWithSpeed(DateTime start, DateTime end, TraficActivityCollection activities)
        {

            TraficActivityCollection drivesWithSpeed = new TraficActivityCollection();


            foreach (TraficActivity activity in activities)
            {
                if (activity.Activity == TraficActivity.enumActivity.Drive)
                {

                    // An activity that began before start is clipped to start; one that also ended
                    // before start adds nothing.
                    if (activity.Start <= start)
                    {
                        if (activity.End <= end && activity.End >= start)
                            createDriveWithSpeedEvents(start, activity.End, drivesWithSpeed);
                        else if (activity.End > end)
                            createDriveWithSpeedEvents(start, end, drivesWithSpeed);
                    }
                    else
                    {
                        // An activity that begins after end adds nothing; one that begins inside
                        // the window is cut at end.
                        if (activity.Start <= end)
                        {
                            if (activity.End <= end)
                                createDriveWithSpeedEvents(activity.Start, activity.End, drivesWithSpeed);
                            else
                                createDriveWithSpeedEvents(activity.Start, end, drivesWithSpeed);
                        }

                    }

                }

            }

            return drivesWithSpeed;

        }

        /// <summary>
        /// Moves a km reading toward limitDateTime one minute slot at a time, adding or subtracting
        /// a sixtieth of each slot's speed. It returns a copy and never changes the input.
        /// </summary>
        private KMActivity GetNearestKMEventFromSpeed(KMActivity startActivity, DateTime limitDateTime, TraficActivityCollection driveWithSpeedCollection)
        {

            // Starts as a copy, so a walk that finds no usable slot returns the original reading
            // unchanged.
            KMActivity newKMActivity = new KMActivity();

            newKMActivity.dTime = startActivity.dTime;
            newKMActivity.km = startActivity.km;
            newKMActivity.esubtype = startActivity.esubtype;
            newKMActivity.real = startActivity.real;

            // A reading before the limit walks forward and adds distance; a reading at or after
            // the limit walks backward and subtracts.
            if (startActivity.dTime < limitDateTime)
            {

                int acum = 0;

                // Skips slots that start before the reading's own minute ends, so the reading's
                // minute is not counted twice.
                while (acum < driveWithSpeedCollection.Count && driveWithSpeedCollection.Get(acum).Start < startActivity.dTime.AddMinutes(1))
                {
                    acum++;
                }

                // Stops at the first slot after the limit.
                while (acum < driveWithSpeedCollection.Count && driveWithSpeedCollection.Get(acum).Start <= limitDateTime)
                {
                    if (((DriveWithSpeed)driveWithSpeedCollection.Get(acum)).hasSpeed)
                    {
                        double averageSpeed = ((DriveWithSpeed)driveWithSpeedCollection.Get(acum)).averageSpeed;
                        averageSpeed = averageSpeed / 60;
                        // For example, three slots at speed 60 add 1 km each, and dTime ends on
                        // the last slot used.
                        newKMActivity.km = newKMActivity.km + averageSpeed;
                        newKMActivity.dTime = driveWithSpeedCollection.Get(acum).Start;
                        newKMActivity.real = false;

                        acum = acum + 1;

                    }
                    else if (acum != driveWithSpeedCollection.Count - 1)
                    {
                        // A one-slot gap is skipped when the following slot has speed; two gaps in
                        // a row end the walk.
                        if (((DriveWithSpeed)driveWithSpeedCollection.Get(acum + 1)).hasSpeed)
                        {
                            //iniciamos el proceso del acumulador acum
                            acum = acum + 1;
                            continue;
                        }

                        return newKMActivity;
                    }
                    else
                    {
                        return newKMActivity;
                    }

                }

            }
            else
            {

                // Backward walk from the last slot, mirroring the forward case.
                int acum = driveWithSpeedCollection.Count - 1;

                // Skips slots that start later than one minute before the reading.
                while (acum >= 0 && driveWithSpeedCollection.Get(acum).Start > startActivity.dTime.AddMinutes(-1))
                {
                    acum--;
                }

                while (acum >= 0 && driveWithSpeedCollection.Get(acum).Start >= limitDateTime)
                {
                    if (((DriveWithSpeed)driveWithSpeedCollection.Get(acum)).hasSpeed)
                    {
                        double averageSpeed = ((DriveWithSpeed)driveWithSpeedCollection.Get(acum)).averageSpeed;
                        averageSpeed = averageSpeed / 60;

                        // Subtracts, because this walk runs from a later reading back toward the
                        // limit.
                        newKMActivity.km = newKMActivity.km - averageSpeed;
                        newKMActivity.dTime = driveWithSpeedCollection.Get(acum).Start;
                        newKMActivity.real = false;

                        acum = acum - 1;
                    }
                    else if (acum != 0)
                    {

                        // The same one-slot gap tolerance, looking at the earlier slot.
                        if (((DriveWithSpeed)driveWithSpeedCollection.Get(acum - 1)).hasSpeed)
                        {
                            //iniciamos el proceso del acumulador acum
                            acum = acum - 1;
                            continue;
                        }

                        return newKMActivity;
                    }
                    else
                    {
                        return newKMActivity;
                    }

                }



            }

            // Reached when the walk runs off the slots or past the limit.
            return newKMActivity;
        }


        /// <summary>
        /// Walks a reading back through speed rows read newest first, starting at its own UTC
        /// minute. It returns the result in local time.
        /// </summary>
        private KMActivity nearestKMEventFromSpeedBackward(KMActivity startActivity, DateTime end)
        {
            SqlConnection connection = new SqlConnection(connectionString);

            SqlDataReader datareader = null;

            // The cursor minute: each matched row moves it one minute earlier, so only consecutive
            // minutes are consumed.
            DateTime startOriginal = startActivity.dTime.ToUniversalTime();
            KMActivity nearestKMActivity = new KMActivity();
            nearestKMActivity.dTime = startActivity.dTime.ToUniversalTime();
            nearestKMActivity.km = startActivity.km;
            nearestKMActivity.real = true;

            try
            {
                connection.Open();

                //hay que buscar hacia atrás hasta dar con el inicio!!!   y luego los calculos directamente!!
                SqlCommand sqlcommand = GetSQLCommandSpeedDESC(_IxVehicle, startActivity.dTime.ToUniversalTime(), end, connection);

                datareader = sqlcommand.ExecuteReader();
                string[] values;
                char[] charSeparators = new char[] { ';' };
                short esubtype;

                //relleno el registro que acabo de introducir aprovechando que están ordenados
                while (datareader.Read() && (DateTime)datareader["edatetime"] >= startOriginal)
                {
                    // A row counts only when its time equals the cursor exactly; reading stops at
                    // the first row older than the cursor.
                    if ((DateTime)datareader["edatetime"] == startOriginal)
                    {
                        values = datareader["evalue"].ToString().Split(charSeparators, 3);
                        esubtype = Convert.ToInt16(values[1]);
                        // Subtracts the parsed second field divided by 60 from km.
                        nearestKMActivity.km = nearestKMActivity.km - (esubtype / 60);
                        nearestKMActivity.dTime = startOriginal;
                        nearestKMActivity.real = false;
                        startOriginal = startOriginal.AddMinutes(-1);
                    }
                }
            }
            catch (SqlException e)
            {
                MessageBox.Show(e.Message.ToString());
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
                if (datareader != null)
                {
                    datareader.Close();
                }
            }

            // Converts back to local time to match the other readings.
            nearestKMActivity.dTime = nearestKMActivity.dTime.ToLocalTime();

            return nearestKMActivity;

        }

        /// <summary>
        /// The ascending twin of the backward walk: reading stops at the first row later than the
        /// cursor, and each match moves the cursor one minute later.
        /// </summary>
        private KMActivity nearestKMEventFromSpeedFoward(KMActivity startActivity, DateTime end)
        {

            // The connection comes from DataStoreService and is neither opened nor closed here, so
            // it must already be open for ExecuteReader to run.
            SqlConnection connection = DataStoreService.GetInstance().getSqlConnection();

            SqlDataReader datareader = null;

            DateTime startOriginal = startActivity.dTime.ToUniversalTime();

            KMActivity nearestKMActivity = new KMActivity();
            nearestKMActivity.dTime = startActivity.dTime.ToUniversalTime();
            nearestKMActivity.km = startActivity.km;
            nearestKMActivity.real = true;


            try
            {

                SqlCommand sqlcommand = GetSQLCommandSpeed(_IxVehicle, startActivity.dTime.ToUniversalTime(), end, connection);

                datareader = sqlcommand.ExecuteReader();

                string[] values;

                char[] charSeparators = new char[] { ';' };

                short esubtype;

                //relleno el registro que acabo de introducir aprovechando que están ordenados
                while (datareader.Read() && (DateTime)datareader["edatetime"] <= startOriginal)
                {
                    // Matched rows subtract in the same way as the backward walk.
                    if ((DateTime)datareader["edatetime"] == startOriginal)
                    {
                        values = datareader["evalue"].ToString().Split(charSeparators, 3);
                        esubtype = Convert.ToInt16(values[1]);
                        nearestKMActivity.km = nearestKMActivity.km - (esubtype / 60);
                        nearestKMActivity.dTime = startOriginal;
                        nearestKMActivity.real = false;
                        startOriginal = startOriginal.AddMinutes(1);
                    }
                }
            }
            catch (SqlException e)
            {
                MessageBox.Show(e.Message.ToString());
            }
            finally
            {

                if (datareader != null)
                {
                    datareader.Close();
                }
            }

            // Converts back to local time, like the backward walk.
            nearestKMActivity.dTime = nearestKMActivity.dTime.ToLocalTime();

            return nearestKMActivity;

        }

        /// <summary>
        /// Returns a zero TimeSpan whatever its arguments.
        /// </summary>
        private TimeSpan DriveTime(DateTime start, DateTime end)
        {
            return new TimeSpan();
        }

        /// <summary>
        /// Selects the km-bearing event rows for the vehicle within the window, ordered by event
        /// source and then by time.
        /// </summary>
        private SqlCommand GetSQLCommandKM(long ixVehicle, DateTime dTimeFrom, DateTime dTimeTo, SqlConnection sconnection)
        {
            string sqlString = " SELECT t_events.ix_event, t_events.edatetime, t_events.etype, " +
                "t_events.esubtype, t_events.evalue, t_events.comment, t_vehicles.ix_vehicle " +
                "FROM t_events INNER JOIN " +
                "t_references ON t_events.reference = t_references.ix_reference " +
                "INNER JOIN t_evntsources_ids ON t_events.eventsourceid = t_evntsources_ids.ix_identification " +
                "INNER JOIN t_evntsources ON t_evntsources_ids.eventsource = t_evntsources.ix_eventsource " +
                "INNER JOIN t_vehicles ON t_evntsources.ix_eventsource = t_vehicles.ix_vehicle";

            // This subtype list matches the cases in GetKMFromEvent, so a subtype added here also
            // needs a case there, or its km reads as 0.
            sqlString += " WHERE (t_events.esubtype = 1536 OR t_events.esubtype = 1537 OR t_events.esubtype = 1538 OR t_events.esubtype = 1539 OR t_events.esubtype = 1540 OR t_events.esubtype = 1541 OR t_events.esubtype = 1280 OR " +
                         "t_events.esubtype = 1281" +
                "OR t_events.esubtype = 1" +
                "OR t_events.esubtype = 2" +
                "OR t_events.esubtype = 3" +
                "OR t_events.esubtype = 4" +
                "OR t_events.esubtype = 20737" +
                ") AND (t_references.reftype = 6) AND (t_vehicles.ix_vehicle = @ixVehicle) " +
                "AND edatetime >= @dateFrom AND edatetime <= @dateTo ORDER BY t_events.eventsourceid, t_events.edatetime";

            SqlCommand sqlcommand = new SqlCommand(sqlString);

            // Binds _IxVehicle, not the ixVehicle argument.
            sqlcommand.Parameters.Add("@ixVehicle", SqlDbType.BigInt).Value = _IxVehicle;
            // Both bounds are sent as UTC, and the bounds are inclusive.
            sqlcommand.Parameters.Add("@dateFrom", SqlDbType.DateTime).Value = dTimeFrom.ToUniversalTime();
            sqlcommand.Parameters.Add("@dateTo", SqlDbType.DateTime).Value = dTimeTo.ToUniversalTime();

            sqlcommand.Connection = sconnection;

            return sqlcommand;
        }

        /// <summary>
        /// Speed rows, ascending by time within each source, as the merge in addSpeedToDrive and
        /// the forward walk expect.
        /// </summary>
        private SqlCommand GetSQLCommandSpeed(long ixVehicle, DateTime dTimeFrom, DateTime dTimeTo, SqlConnection sconnection)
        {
            string sqlString = " SELECT t_events.ix_event, t_events.edatetime, t_events.etype, " +
                "t_events.esubtype, t_events.evalue, t_events.comment, t_vehicles.ix_vehicle " +
                "FROM t_events INNER JOIN " +
                "t_references ON t_events.reference = t_references.ix_reference " +
                "INNER JOIN t_evntsources_ids ON t_events.eventsourceid = t_evntsources_ids.ix_identification " +
                "INNER JOIN t_evntsources ON t_evntsources_ids.eventsource = t_evntsources.ix_eventsource " +
                "INNER JOIN t_vehicles ON t_evntsources.ix_eventsource = t_vehicles.ix_vehicle";

            // Unlike the km query, this filter also accepts reftype 1.
            sqlString += " WHERE (t_events.esubtype = 28929) AND (t_references.reftype = 6 OR t_references.reftype = 1) AND (t_vehicles.ix_vehicle = @ixVehicle) " +
                "AND edatetime >= @dateFrom AND edatetime <= @dateTo ORDER BY t_events.eventsourceid, t_events.edatetime ";



            SqlCommand sqlcommand = new SqlCommand(sqlString);

            sqlcommand.Parameters.Add("@ixVehicle", SqlDbType.BigInt).Value = _IxVehicle;
            sqlcommand.Parameters.Add("@dateFrom", SqlDbType.DateTime).Value = dTimeFrom.ToUniversalTime();
            sqlcommand.Parameters.Add("@dateTo", SqlDbType.DateTime).Value = dTimeTo.ToUniversalTime();

            sqlcommand.Connection = sconnection;

            return sqlcommand;

        }

        /// <summary>
        /// Same join, for subtype 1048 rows, newest first.
        /// </summary>
        private SqlCommand GetSQLCommandDriveEvents(long ixVehicle, DateTime dTimeFrom, DateTime dTimeTo, SqlConnection sconnection)
        {
            string sqlString = " SELECT t_events.ix_event, t_events.edatetime, t_events.etype, " +
                "t_events.esubtype, t_events.evalue, t_events.comment, t_vehicles.ix_vehicle " +
                "FROM t_events INNER JOIN " +
                "t_references ON t_events.reference = t_references.ix_reference " +
                "INNER JOIN t_evntsources_ids ON t_events.eventsourceid = t_evntsources_ids.ix_identification " +
                "INNER JOIN t_evntsources ON t_evntsources_ids.eventsource = t_evntsources.ix_eventsource " +
                "INNER JOIN t_vehicles ON t_evntsources.ix_eventsource = t_vehicles.ix_vehicle";

            sqlString += " WHERE (t_events.esubtype = 1048) AND (t_references.reftype = 6 OR t_references.reftype = 1) AND (t_vehicles.ix_vehicle = @ixVehicle) " +
                "AND edatetime >= @dateFrom AND edatetime <= @dateTo ORDER BY t_events.eventsourceid, t_events.edatetime DESC";

            SqlCommand sqlcommand = new SqlCommand(sqlString);

            sqlcommand.Parameters.Add("@ixVehicle", SqlDbType.BigInt).Value = _IxVehicle;
            sqlcommand.Parameters.Add("@dateFrom", SqlDbType.DateTime).Value = dTimeFrom.ToUniversalTime();
            sqlcommand.Parameters.Add("@dateTo", SqlDbType.DateTime).Value = dTimeTo.ToUniversalTime();

            sqlcommand.Connection = sconnection;

            return sqlcommand;

      

        }

        /// <summary>
        /// The same speed rows as GetSQLCommandSpeed but newest first, for the backward walk.
        /// </summary>
        private SqlCommand GetSQLCommandSpeedDESC(long ixVehicle, DateTime dTimeFrom, DateTime dTimeTo, SqlConnection sconnection)
        {
            string sqlString = " SELECT t_events.ix_event, t_events.edatetime, t_events.etype, " +
                "t_events.esubtype, t_events.evalue, t_events.comment, t_vehicles.ix_vehicle " +
                "FROM t_events INNER JOIN " +
                "t_references ON t_events.reference = t_references.ix_reference " +
                "INNER JOIN t_evntsources_ids ON t_events.eventsourceid = t_evntsources_ids.ix_identification " +
                "INNER JOIN t_evntsources ON t_evntsources_ids.eventsource = t_evntsources.ix_eventsource " +
                "INNER JOIN t_vehicles ON t_evntsources.ix_eventsource = t_vehicles.ix_vehicle";

            sqlString += " WHERE (t_events.esubtype = 28929) AND (t_references.reftype = 6 OR t_references.reftype = 1) AND (t_vehicles.ix_vehicle = @ixVehicle) " +
                "AND edatetime >= @dateFrom AND edatetime <= @dateTo ORDER BY t_events.eventsourceid, t_events.edatetime DESC";



            SqlCommand sqlcommand = new SqlCommand(sqlString);

            sqlcommand.Parameters.Add("@ixVehicle", SqlDbType.BigInt).Value = _IxVehicle;
            sqlcommand.Parameters.Add("@dateFrom", SqlDbType.DateTime).Value = dTimeFrom.ToUniversalTime();
            sqlcommand.Parameters.Add("@dateTo", SqlDbType.DateTime).Value = dTimeTo.ToUniversalTime();

            sqlcommand.Connection = sconnection;

            return sqlcommand;

        }


        /// <summary>
        /// Returns the readings that bracket referenceTime, a UTC time, within 48 hours either
        /// side. A side with no reading keeps the DateTime.MinValue sentinel.
        /// </summary>
        private lastNextKMActivityPair getLastNextKMEvent(DateTime referenceTime)
        {
            SqlConnection connection = new SqlConnection(connectionString);

            SqlDataReader datareader = null;

            // Both sides start as the sentinel: MinValue, km 0, real false, subtype 0.
            KMActivity firstOfLastEventsWithSameTime = new KMActivity();
            firstOfLastEventsWithSameTime.dTime = DateTime.MinValue;
            firstOfLastEventsWithSameTime.km = 0;
            firstOfLastEventsWithSameTime.real = false;
            firstOfLastEventsWithSameTime.esubtype = 0;

            KMActivity firstNextEventsWithSameTime = new KMActivity();
            firstNextEventsWithSameTime.dTime = DateTime.MinValue;
            firstNextEventsWithSameTime.km = 0;
            firstNextEventsWithSameTime.real = false;
            firstNextEventsWithSameTime.esubtype = 0;

            try
            {
                connection.Open();

                // Looks 48 hours either way, so a reading further away counts as missing.
                SqlCommand sqlcommand = GetSQLCommandKM(_IxVehicle, referenceTime - TimeSpan.FromHours(48), referenceTime + TimeSpan.FromHours(48), connection);

                datareader = sqlcommand.ExecuteReader();

                Array EValues = Enum.GetValues(typeof(EventSubtypes));

                // Rows at or before the reference overwrite last, and an exact match fills both
                // sides and stops. The first later row fills next and stops, which relies on the
                // rows arriving in ascending time.
                while (datareader.Read())
                {
                    if ((DateTime)datareader["edatetime"] <= referenceTime)
                    {
                        if ((DateTime)datareader["edatetime"] == referenceTime)
                        {
                            firstOfLastEventsWithSameTime.dTime = (DateTime)datareader["edatetime"];
                            firstNextEventsWithSameTime.dTime = (DateTime)datareader["edatetime"];

                            firstOfLastEventsWithSameTime.km = GetKMFromEvent(datareader);
                            firstNextEventsWithSameTime.km = firstOfLastEventsWithSameTime.km;

                            firstOfLastEventsWithSameTime.real = true;
                            firstNextEventsWithSameTime.real = true;

                            firstOfLastEventsWithSameTime.esubtype = (short)datareader["esubtype"];
                            firstNextEventsWithSameTime.esubtype = (short)datareader["esubtype"];

                            break;
                        }
                        else
                        {
                            // Each earlier row replaces the previous one, so the last one kept is
                            // the latest before the reference.
                            firstOfLastEventsWithSameTime.dTime = (DateTime)datareader["edatetime"];
                            firstOfLastEventsWithSameTime.km = GetKMFromEvent(datareader);
                            firstOfLastEventsWithSameTime.real = true;
                            firstOfLastEventsWithSameTime.esubtype = (short)datareader["esubtype"];
                        }

                    }
                    else
                    {
                        // Only the first row after the reference is kept.
                        firstNextEventsWithSameTime.dTime = (DateTime)datareader["edatetime"];
                        firstNextEventsWithSameTime.km = GetKMFromEvent(datareader);
                        firstNextEventsWithSameTime.real = true;
                        firstNextEventsWithSameTime.esubtype = (short)datareader["esubtype"];
                        break;
                    }

                }
            }
            catch (SqlException e)
            {
                // On a SqlException the readings gathered so far, or the sentinels, are returned.
                MessageBox.Show(e.Message.ToString());
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
                if (datareader != null)
                {
                    datareader.Close();
                }
            }

            // next is a copy of firstNextEventsWithSameTime, so later edits to the pair do not
            // affect the locals.
            lastNextKMActivityPair twoInterestDates = new lastNextKMActivityPair();

            twoInterestDates.last = firstOfLastEventsWithSameTime;
            twoInterestDates.next = firstNextEventsWithSameTime;
            // Stored times are treated as UTC. The sentinel shifts by at most the zone offset, so
            // callers test only its Date part.
            twoInterestDates.last.dTime = twoInterestDates.last.dTime.ToLocalTime();
            // Drops whole seconds so readings compare equal to minute-aligned bounds and slots;
            // for example, 10:00:37 becomes 10:00:00.
            twoInterestDates.last.dTime = twoInterestDates.last.dTime.AddSeconds(-twoInterestDates.last.dTime.ToLocalTime().Second);

            twoInterestDates.next.dTime = twoInterestDates.next.dTime.ToLocalTime();
            twoInterestDates.next.dTime = twoInterestDates.next.dTime.AddSeconds(-twoInterestDates.next.dTime.ToLocalTime().Second);

            return twoInterestDates;
        }

        /// <summary>
        /// Decodes the km value of a row according to its subtype. Unlisted subtypes give 0.
        /// </summary>
        private long GetKMFromEvent(SqlDataReader dreader)
        {
            short eventsubtype = Convert.ToInt16(dreader["esubtype"]);

            switch (eventsubtype)
            {
                case 1536:
                case 1537:
                case 1538:
                case 1539:
                    string[] values;

                    char[] charSeparators = new char[] { ';' };
                    // The km value is the first ';' field, and the rest of the string is ignored.
                    values = dreader["evalue"].ToString().Split(charSeparators, 2);


                    return Convert.ToInt64(values[0]);
                case 1540:
                case 1541:
                    char[] charSeparators541 = new char[] { ';' };

                    // The km value is the third field. With a count of 3, any further ';' stay
                    // inside that part.
                    string[] valuesnew541 = dreader["evalue"].ToString().Split(charSeparators541, 3);


                    return Convert.ToInt64(valuesnew541[2]);
                case 1:
                case 2:
                case 3:
                case 4:
                case 1280:
                case 1281:
                case 20737:

                    // For these subtypes the whole evalue is the km value.
                    return Convert.ToInt64(dreader["evalue"]);

                // Any other subtype returns 0 km.
                default:
                    return 0;


            }


        }
    }
}
