/*
 * Builds semicolon-separated text rows from driver events, one row per kept event, without a
 * header row. Export loads each driver's events for a time window and keeps activity-relevant
 * events plus the extra subtypes in relevantSubtypes. It holds kept times from going backwards,
 * shifts each time into the requested zone in place, and asks every enabled column for its cell.
 * GetColumns supplies the default columns, and each delegate gets the driver, the current event
 * and the filtered event list. The "Dauer" column looks ahead in that list and relies on later
 * events not yet being converted.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GaltaFen.DataContract.TachoGroups;

namespace ExportCommons
{
    public class DriverEventsExport
    {
        private readonly string _connectionString;

        /// <summary>
        /// Supplies the events that Export loads per driver. It is readonly, so it is set only at
        /// construction.
        /// </summary>
        private readonly DradeVik.Tplus.Queries.LoadEvents _eventLoader;
        private DradeVik.Tplus.CommonProperties.CommonProperties _commonProperties;
        /// <summary>
        /// Event subtypes kept in addition to activity-relevant events. Export also uses it to
        /// build the list handed to each column.
        /// </summary>
        GaltaFen.DataContract.TachoGroups.EventSubtypes[] relevantSubtypes;
        /// <summary>
        /// Returns one string per kept event across all drivers, in driver order and then in sorted
        /// event order. Each enabled column adds its value and a trailing ';'. With
        /// isExcelFriendlyExport, each value is wrapped as ="value".
        /// </summary>
        public List<String> Export(List<long> driverIdList, DateTime fromUtc, DateTime toUtc, long userId, Dictionary<string, DriverEventsExportColumn> columnsToExport, bool isExcelFriendlyExport, TimeZoneInfo timeZoneInfo = default(TimeZoneInfo))
        {
            // With no zone given, times are only marked as UTC and no conversion happens.
            var noTimezoneInfoProvided = timeZoneInfo == default(TimeZoneInfo);
            var EventCollections = new List<String>();
            foreach (var driver in driverIdList)
            {
                DriverItem driverItem;
                // The connection is disposed right after the DriverItem is built, so the driver's
                // data is read here.
                using (var connection = new SqlConnectionWrapper(_connectionString).Connection)
                {
                    driverItem = new DriverItem(userId, driver, connection);
                }
                var events = _eventLoader.Load(driverItem.IxDriver,-1, fromUtc, toUtc, true, _commonProperties.GSettings.PaneDDDFileSaveOptions.IgnoreOverlappedManualEntriesInRenewalCards);
                var previousEventsDateTime = new List<DateTime>();
                // Sorting comes before the clamp below and before the look-ahead in "Dauer", which
                // both depend on list order.
                events.Sort();
                foreach (Event e in events)
                {
                    if (e.IsActivityRelevant || relevantSubtypes.Contains(e.EventSubType))
                    {
                        // Manual activities dated after the last day of the window are left out.
                        if (e.IsManualActivity && e.DateTime.Date > toUtc.Date)
                            continue;
                        // DateTime is a struct, so an empty list yields DateTime.MinValue and the
                        // null check always passes. The first kept event is therefore never moved.
                        var lastAddedTime = previousEventsDateTime.LastOrDefault();
                        // If an event sorts earlier than the previous kept time, it takes that
                        // time. For example, after 10:05 an event at 10:03 is exported as 10:05.
                        // The stored times are the loaded ones, recorded before any zone
                        // conversion.
                        if (lastAddedTime != null && e.DateTime < lastAddedTime)
                            e.DateTime = new DateTime(lastAddedTime.AddSeconds(0).Ticks);


                        previousEventsDateTime.Add(e.DateTime);

                        var exportLine = new StringBuilder();
                        // The time conversion sits inside this loop, so it runs when the first
                        // enabled column is handled. If no column is enabled, the row is empty and
                        // the time is left unconverted.
                        foreach (var column in columnsToExport.Where(t => t.Value.doExport))
                        {
                            // The DateTime changes below are written back to the shared Event
                            // object. Later columns, and "Dauer" calls for earlier rows, see the
                            // new value.
                            if (noTimezoneInfoProvided)
                            {
                                if (e.DateTime.Kind == DateTimeKind.Unspecified)
                                {
                                    e.DateTime = DateTime.SpecifyKind(e.DateTime, DateTimeKind.Utc);
                                }
                            }
                            else
                            {
                                //Convert to user Time for Export if not given as local time
                                if (e.DateTime.Kind != DateTimeKind.Local)
                                {
                                    e.DateTime = TimeUtils.ConvertUtcToUserTime(e.DateTime, timeZoneInfo);
                                }
                                //Specify DateTimeKind to get the right timestamp
                                if (e.DateTime.Kind == DateTimeKind.Unspecified)
                                {
                                    e.DateTime = DateTime.SpecifyKind(e.DateTime, DateTimeKind.Local);
                                }
                            }
                            // The filtered list is rebuilt for every column. It is not narrowed by
                            // the manual-activity date check, so it can hold events that get no
                            // row.
                            exportLine.Append((isExcelFriendlyExport ? "=\"" : "") + column.Value.action(driverItem, e,events.Where(x=>x.IsActivityRelevant || relevantSubtypes.Contains(x.EventSubType)).ToList())+ (isExcelFriendlyExport ? "\"" : "") + ";");
                        }

                        EventCollections.Add(exportLine.ToString());
                    }
                }
            }

            return EventCollections;
        }




        /// <summary>
        /// Keys are the column headers. Each column gets the driver, the current event and the
        /// filtered list of relevant events. timeZoneInfo is the zone given to Export, which the
        /// "Dauer" column needs to turn the current event's time back to UTC.
        /// </summary>
        public static Dictionary<string, DriverEventsExportColumn> GetColumns(TimeZoneInfo timeZoneInfo = null)
        {

            // Columns are enabled by default. "Personalnummer" goes through ASCII, so non-ASCII
            // characters come out as '?'. "Wert" returns the second ';'-separated field of Value
            // for the four listed card-state subtypes and needs a ';' there. For all others it is
            // empty. "Lat"/"Long" are empty without GnssPlaces. Dates and numbers use the current
            // culture.
            return new Dictionary<string, DriverEventsExportColumn>
            {
                { "Name", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverItem.SurName) },
                {"Vorname", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverItem.FirstName)},
                {"Personalnummer", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(driverItem.PersonalID)))},
                {"Letzte Fahrerkartennummer", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => Regex.Replace(driverItem.CardID, @"\s+", string.Empty)) },
                {"Datum", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverEvent.DateTime.Date.ToShortDateString())},
                {"Eventtype", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverEvent.EventSubType.ToString())},
                {"Uhrzeit Event", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverEvent.DateTime.ToString("HH:mm:ss"))},
                {"Dauer", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => {
                    // IndexOf finds the current event in the filtered list that Export passes as
                    // the third argument.
                    var currentEventIndex = (customParameters as List<Event>).IndexOf(driverEvent);
                    try {
                        var nextEvent = (customParameters as List<Event>)[currentEventIndex + 1];
                        int i = 1;
                        // Subtypes in EventsWithoutDuration are skipped, so the duration runs to
                        // the next event that has one. Running past the end throws and is caught
                        // below.
                        while (EventsWithoutDuration.Contains(nextEvent.EventSubType)) {
                            i++;
                            nextEvent = (customParameters as List<Event>)[currentEventIndex + i];
                        }
                        // Later events in the list have not been converted yet and still hold
                        // their loaded times. The current event may already be shifted to the
                        // user's time zone, so it is turned back to universal time from that zone
                        // before the subtraction.
                        var difference = nextEvent.DateTime - (timeZoneInfo == null ? driverEvent.DateTime : DateTime.SpecifyKind(driverEvent.DateTime, DateTimeKind.Unspecified)).ConvertUserToUtcTime(timeZoneInfo);
                        // A negative difference loses its seconds part. For example, -90 s becomes
                        // -60 s and prints as "0:-1:0".
                        if (difference.Seconds < 0)
                            difference = difference.Subtract(new TimeSpan(0, 0, difference.Seconds));
                        // The parts are not zero-padded and whole days are counted in the hours. For
                        // example, 1 day 2 h 5 min 0 s becomes "26:5:0".
                        return (int)difference.TotalHours + ":" + difference.Minutes + ":" + difference.Seconds; 
                    } catch {
                        // Returned for the last event with a duration, or whenever the look-ahead
                        // or conversion fails.
                        return "00:00:00";
                    }
                }) },
                {"Info Beifahrer/Fahrer", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverEvent.IsCoDriverActivity ? "Ja" : "Nein")},
                {"Wert", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverEvent.EventSubType != EventSubtypes.CardStateChanged30minBreakCompleted && driverEvent.EventSubType != EventSubtypes.CardStateChanged9hOffStatusChangeCompleted && driverEvent.EventSubType != EventSubtypes.CardStateChanged45minBreakCompleted && driverEvent.EventSubType != EventSubtypes.CardStateChangedCardInsterted ? "" : driverEvent.Value.Split(';')[1])},
                {"Lat", new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) => driverEvent.GnssPlaces != null ? driverEvent.GnssPlaces.Latitude.ToString() : "")},
                {"Long",new DriverEventsExportColumn(true, (driverItem, driverEvent, customParameters) =>driverEvent.GnssPlaces != null ?  driverEvent.GnssPlaces.Longitude.ToString(): "" )},
            };
        }
        /// <summary>
        /// Subtypes passed over when "Dauer" looks for the event that ends the current one. The
        /// list is public and static, so changes affect every export.
        /// </summary>
        public static List<GaltaFen.DataContract.TachoGroups.EventSubtypes> EventsWithoutDuration = new List<GaltaFen.DataContract.TachoGroups.EventSubtypes> { EventSubtypes.CardStateChangedDriveStateChangePeriod, GaltaFen.DataContract.TachoGroups.EventSubtypes.IllegalActionDetected, GaltaFen.DataContract.TachoGroups.EventSubtypes.CardStateChanged30minBreakCompleted, GaltaFen.DataContract.TachoGroups.EventSubtypes.CardStateChanged9hOffStatusChangeCompleted, GaltaFen.DataContract.TachoGroups.EventSubtypes.CardStateChangedCardInsterted, GaltaFen.DataContract.TachoGroups.EventSubtypes.CardStateChanged45minBreakCompleted, GaltaFen.DataContract.TachoGroups.EventSubtypes.CardStateChanged11hHigherActivityDurationRestReminder, GaltaFen.DataContract.TachoGroups.EventSubtypes.CardStateChanged15hHigherActivityDurationRestReminder };

    }

    /// <summary>
    /// A column definition: an enable flag plus a delegate that renders one cell.
    /// </summary>
    public class DriverEventsExportColumn
    {
        /// <summary>
        /// Export writes only columns where this is true. The constructor always overwrites the
        /// initializer.
        /// </summary>
        public bool doExport { get; set; } = true;
        public DriverEventsExportColumn(bool doExport, Func<DriverItem, Event, object, string> action)
        {
            this.doExport = doExport;
            this.action = action;
        }

        /// <summary>
        /// The third argument is typed object. Export passes the filtered List&lt;Event&gt; there,
        /// and "Dauer" casts it back.
        /// </summary>
        public Func<DriverItem, Event, object, string> action { get; set; }
    }
}
