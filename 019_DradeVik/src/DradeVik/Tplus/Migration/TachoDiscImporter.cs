/*
 * Converts one text export of an analogue chart disc into a ChartDiscData holding activity events,
 * two odometer events and one vehicle record, then raises ChartDiscScanned with it. ImportFile
 * reads a fixed six-line header, then one event per line until end of file. Every event is tagged
 * with a vehicle event source built from the header and with the caller's actuator. The archive
 * directory given to the constructor only supplies the folder for the disc's Uri. The imported
 * file is deleted afterwards unless an exception interrupted the import.
 */
using System;
using TachoPlus;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Scans;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GaltaFen.DataContract;
using Vehicle = DradeVik.Tplus.Entities.Org.Vehicle;
using TachoGroups = GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Migration
{
    #region public class TachoDiscImporter

    public class TachoDiscImporter
    {
        #region Private fields
        /// <summary>
        /// Folder combined with the file name from the header to form the ChartDiscData Uri;
        /// nothing here reads the folder or checks that it exists.
        /// </summary>
        private DirectoryInfo _tachoChartArchiveDir;

        #endregion

        #region Constructor

        public TachoDiscImporter(DirectoryInfo tachoChartArchiveDir)
        {
            _tachoChartArchiveDir = tachoChartArchiveDir;
        }
        #endregion

        #region public event ChartDiscScannedHandler ChartDiscScanned

        /// <summary>
        /// Raised when a chart disc has been scanned.
        /// </summary>
        public event ChartDiscScannedHandler ChartDiscScanned;

        #endregion

        #region Public member

        #region public ChartDiscData ImportFile(FileInfo file2Import, Actuator actuator)

        /// <summary>
        /// Import file and build the chart disc data from it.
        /// </summary>
        /// <param name="file2Import">File to import.</param>
        /// <param name="actuator">The actuator the imported events should be assigned to.</param>
        /// <returns>Returns the imported Chart disc data that were imported; null when the vehicle
        /// is rejected or a line could not be read.</returns>
        public ChartDiscData ImportFile(FileInfo file2Import, Actuator actuator)
        {
            ChartDiscData result = null;
            // FileShare.None keeps other processes from opening the file while it is read, and
            // both the reader and the stream must be closed before the Delete in the finally
            // block.
            FileStream f1 = file2Import.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            StreamReader sr = new StreamReader(f1, Encoding.ASCII);

            string vehicle = string.Empty;
            string file = string.Empty;
            // A header value of 1 adds the Divider3 flag to every driving, work, standby and break
            // event.
            int directionChange = 0;
            // Odometer readings from the header, written into the start and end odometer events
            // after all lines are read.
            int distance0 = 0;
            int distance1 = 0;

            //Date-Time saving
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MinValue;

            string line;
            // True means an exception occurred and the file is kept; while it stays false, the
            // finally block deletes the file.
            bool deleteOnSuccess = false;

            try
            {
                // Get Header

                if ((line = sr.ReadLine()) != null)
                {
                    // Header lines carry a label padded to nine characters, so the value starts at
                    // index 9. A non-numeric value throws here, which ends the import with a null
                    // result and keeps the file.
                    directionChange = Convert.ToInt32(line.Substring(9).Trim());
                }

                if ((line = sr.ReadLine()) != null)
                {
                    vehicle = line.Substring(9).Trim();
                }

                // A missing vehicle line or a value in angle brackets stops the import. The user
                // is told, result stays null, and because no exception is raised the file is still
                // deleted.
                if (vehicle.StartsWith("<") || vehicle.Trim().Length < 1)
                {
                    MessageBox.Show(TextResources.GetText(1993, "Kein gültiges Fahrzeug eingeben"));
                }
                else
                {
                    if ((line = sr.ReadLine()) != null)
                    {
                        // The value is parsed only so that a malformed line throws; reading the
                        // line keeps the header order, so the next two reads land on the odometer
                        // lines.
                        Convert.ToInt32(line.Substring(9).Trim()); // tag count, not stored
                    }

                    if ((line = sr.ReadLine()) != null)
                    {
                        distance0 = Convert.ToInt32(line.Substring(9).Trim());
                    }

                    if ((line = sr.ReadLine()) != null)
                    {
                        distance1 = Convert.ToInt32(line.Substring(9).Trim());
                    }

                    if ((line = sr.ReadLine()) != null)
                    {
                        // This label is one character shorter than the others, so its value begins
                        // at index 8.
                        file = line.Substring(8).Trim();
                    }

                    // result exists before any event is read; a later exception sets it back to
                    // null (in the catch below), and ChartDiscScanned is not raised.
                    result = new ChartDiscData(new Uri(Path.Combine(_tachoChartArchiveDir.FullName, file)));

                    EventSource es = EventSource.CreateDeep(-1, Tplus.TachographBaseTypes.Enums.EventSourceTypes.Unknown, "");
                    es.Name = vehicle;
                    // The vehicle name as UTF-8 bytes is the identification shared by every
                    // activity event and both odometer events.
                    es.CurrentIdentification = EventSourcesIdentifications.CreateDeep(System.Text.Encoding.UTF8.GetBytes(es.Name));
                    es.Type = Tplus.TachographBaseTypes.Enums.EventSourceTypes.Vehicle;

                    // Get Events

                    while ((line = sr.ReadLine()) != null)
                    {
                        Event evt = Event.CreateDeep(-1,-1,-1);
                        evt.EventsourceIdentity = es.CurrentIdentification;
                        evt.ActuatorIdentity = actuator.CurrentIdentification;
                        evt.EventType = Tplus.TachographBaseTypes.Enums.EventTypes.ActivityChange;
                        DateTime dateTime;
                        try
                        {
                            // Each event line starts with a 19-character timestamp; lines not in
                            // this exact layout fall back to a parse using
                            // MainApp.DateTimeFormatInfo.
                            dateTime = DateTime.ParseExact(line.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", MainApp.DateTimeFormatInfo);
                        }
                        catch
                        {
                            dateTime = DateTime.Parse(line.Substring(0, 19), MainApp.DateTimeFormatInfo); // Some time ago only "dd.mm... hh:mm" was saved.
                        }
                        // The parsed time has no kind, so ToUniversalTime treats it as local time.
                        evt.DateTime = dateTime.ToUniversalTime();

                        // Index 19 is a separator and the five-character keyword sits at 20 to 24;
                        // shorter keywords are padded with a space, as in "WORK ".
                        switch (line.Substring(20, 5))
                        {
                            case "DRIVE":
                                // Only driving, work and standby set the start date, so a leading
                                // PAUSE or ERROR line does not move the odometer start.
                                if (startDate == DateTime.MinValue)
                                    startDate = evt.DateTime;
                                evt.EventSubType = TachoGroups.EventSubtypes.DriverDrive;
                                if (directionChange == 1)
                                    evt.EventSubType = evt.EventSubType | TachoGroups.EventSubtypes.Divider3;
                                break;

                            case "WORK ":
                                if (startDate == DateTime.MinValue)//First Date
                                    startDate = evt.DateTime;

                                evt.EventSubType = TachoGroups.EventSubtypes.DriverWork;
                                if (directionChange == 1)
                                    evt.EventSubType = evt.EventSubType | TachoGroups.EventSubtypes.Divider3;
                                break;

                            case "STAND":
                                if (startDate == DateTime.MinValue)//First Date
                                    startDate = evt.DateTime;

                                evt.EventSubType = TachoGroups.EventSubtypes.DriverStandby;
                                if (directionChange == 1)
                                    evt.EventSubType = evt.EventSubType | TachoGroups.EventSubtypes.Divider3;
                                break;

                            case "PAUSE":
                                evt.EventSubType = TachoGroups.EventSubtypes.DriverPause;
                                if (directionChange == 1)
                                    evt.EventSubType = evt.EventSubType | TachoGroups.EventSubtypes.Divider3;
                                break;

                            case "ERROR":
                                evt.EventSubType = TachoGroups.EventSubtypes.CARD_INSERTION;
                                // Text after the keyword and its separator, from index 26 on, is
                                // kept as the event value.
                                evt.Value = line.Substring(26);
                                break;

                            // Unknown keywords still produce an event: it is added with only its
                            // type set, and its time still becomes the end date.
                            default:
                                // Do nothing
                                break;
                        }

                        //LastValidDate
                        endDate = evt.DateTime;

                        result.Events.Add(evt);
                    }

                    //OdometerStart
                    Entities.Event odo0 = Entities.Event.CreateDeep(-1, -1, -1);
                    odo0.EventsourceIdentity = es.CurrentIdentification;
                    odo0.ActuatorIdentity = actuator.CurrentIdentification;
                    odo0.EventType = Tplus.TachographBaseTypes.Enums.EventTypes.ActivityChange;
                    odo0.EventSubType = TachoGroups.EventSubtypes.Other_OdometerStart;
                    // Reading and vehicle name joined by a semicolon; for example, distance0 =
                    // 12345 and vehicle XY give "12345;XY".
                    odo0.Value = string.Format("{0};{1}", distance0, es.Name);
                    // Dated one second before the first driving, work or standby event (or the
                    // first event if there is none), so it sorts ahead of the activities.
                    if (startDate == DateTime.MinValue && result.Events.Count > 0)
                        startDate = result.Events[0].DateTime;
                    odo0.DateTime = startDate == DateTime.MinValue ? startDate : startDate.AddSeconds(-1);
                    result.Events.Add(odo0);

                    //OdometerEnd
                    Entities.Event odo1 = Entities.Event.CreateDeep(-1, -1, -1);
                    odo1.EventsourceIdentity = es.CurrentIdentification;
                    odo1.ActuatorIdentity = actuator.CurrentIdentification;
                    odo1.EventType = Tplus.TachographBaseTypes.Enums.EventTypes.ActivityChange;
                    odo1.EventSubType = TachoGroups.EventSubtypes.Other_OdometerEnd;
                    odo1.Value = string.Format("{0};{1}", distance1, es.Name);
                    // Shares the time of the last line read, whatever its keyword.
                    odo1.DateTime = endDate;
                    result.Events.Add(odo1);

                    // Get Vehicle

                    Vehicle vehicleCard = Vehicle.CreateDeep(-1);
                    vehicleCard.EventSource = es;
                    vehicleCard.SetTachographType(Tplus.TachographTypes.DigitalTacho);
                    vehicleCard.IdentificationNumber = Encoding.ASCII.GetString(es.Matric);
                    // The registration number is stored as UTF-16 bytes, unlike the UTF-8
                    // identification of the event source.
                    vehicleCard.SetNewRegistrationNumber(Encoding.Unicode.GetBytes(vehicle));

                    if (result.Events.Count > 1)
                    {
                        vehicleCard.FirstUse = result.Events[0].DateTime;
                        vehicleCard.LastUse = result.Events[result.Events.Count - 1].DateTime;
                    }

                    result.Vehicles.Add(vehicleCard);

                    // Subscribers run synchronously here, while the file is still open and before
                    // the finally block deletes it.
                    PublishEvent_ChartDiscScanned(result);
                }
            }
            catch (Exception)
            {
                result = null;
                deleteOnSuccess = true;
            }
            finally
            {
                sr.Close();
                f1.Close();
                if( !deleteOnSuccess)
                { 
                    // Runs after a normal import and after a rejected vehicle, but not after an
                    // exception.
                    file2Import.Delete();
                }

            }

            return result;
        }

        #endregion

        #endregion

        #region Event publisher

        #region private void PublishEvent_ChartDiscScanned(ChartDiscData disc)

        /// <summary>
        /// Publish the ChartDiscScanned event.
        /// </summary>
        /// <param name="disc">Disc data scanned.</param>
        private void PublishEvent_ChartDiscScanned(ChartDiscData disc)
        {
            // The null check avoids invoking the event when nobody has subscribed.
            if (ChartDiscScanned != null && ChartDiscScanned.GetInvocationList().Length != 0)
            {
                ChartDiscScanned(disc);
            }
        }

        #endregion
        #endregion
    }

    #endregion
}
