using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;

namespace TPlus.Wrapper.Calendar
{
    public class AttestationOfActivitiesWrapper
    {
        #region fields

        private readonly string _connectionString;
        private readonly AttestationOfActivitiesLoader _attestationOfActivitiesLoader;
        private bool _showUtc;
        private TimeZoneInfo _timeZoneInfo;
        #endregion

        #region constructor

        public AttestationOfActivitiesWrapper(string connectionString, long userId)
        {
            _connectionString = connectionString;
            _attestationOfActivitiesLoader = new AttestationOfActivitiesLoader(_connectionString);

            // Lade Uhrzeit Einstellungen
            var commonProperties = new Settings.SettingsWrapper(_connectionString, userId).LoadCommonProperties();
            // The display settings are read once per wrapper instance. Later changes to the user's
            // settings do not affect an existing instance.
            _showUtc = commonProperties.GSettings.PaneView.ShowUtc;
            _timeZoneInfo = commonProperties.GSettings.PaneUser.UserTimeZone;
        }

        #endregion

        #region public

        /// <summary>
        ///     Speichert DriverAttestationInfo in die Datenbank
        /// </summary>
        /// <param name="driverAttestationInfo"></param>
        public bool Save(DriverAttestationInfo driverAttestationInfo)
        {
            // Speichert DriverAttestationInfo somit werden die Attestierungen des Fahrers überschrieben, da `AttestDate` ein Primary Key ist.
            var lastInsertRow = _attestationOfActivitiesLoader.Save
            (
                driverAttestationInfo.DriverId,
                driverAttestationInfo.FromDate,
                driverAttestationInfo.FromDate,
                driverAttestationInfo.ToDate,
                driverAttestationInfo.ToDate,
                driverAttestationInfo.AttestDate,
                (int)driverAttestationInfo.AttestType
            );

            // The loader's return value is treated as the inserted row identifier. Zero or a
            // negative value reports failure.
            return lastInsertRow > 0;
        }

        /// <summary>
        ///     Löscht die Attestierung des Fahrers anhand des Attestierungsdatums
        /// </summary>
        /// <param name="driverAttestationInfo"></param>
        public bool Delete(DriverAttestationInfo driverAttestationInfo)
        {
            // Deletes by driver and attestation date only. The From and To dates play no part in
            // the match.
            return _attestationOfActivitiesLoader.Delete(driverAttestationInfo.DriverId,
                driverAttestationInfo.AttestDate);
        }

        /// <summary>
        ///     Hier wird der angeforderte Attestierungstyp (AttestType) anhand der Tagesabwesenheiten (Supplements [Ort, Urlaub,
        ///     Krank etc.] des jeweiligen Tages) ermittelt. Die Funktion ermittelt auch das Datum Von - Bis der Attestierung
        ///     anhand der Tätigkeits-Events
        /// </summary>
        /// <param name="driverAttestationInfo"></param>
        public DriverAttestationInfo Init(DriverAttestationInfo driverAttestationInfo)
        {
            // Lade die Abwesenheiten des jeweiligen Tages
            var supplements = GetSupplements(driverAttestationInfo.DriverId, driverAttestationInfo.FromDate, driverAttestationInfo.ToDate);

            // Prüfe, ob der Tag eine Abwesenheit hat
            driverAttestationInfo.AttestType = supplements.Count > 0 ? (AttestTypes)supplements.First().SupplementType : driverAttestationInfo.AttestType;

            // Prüfe, ob der Attestierungstag eine Abwesenheit hat
            driverAttestationInfo.AttestType = driverAttestationInfo.AttestType == AttestTypes.None ? AttestTypes.NoAttestation : driverAttestationInfo.AttestType;

            // Lade alle Events im Zeitraum zwischen Von - Bis
            var events = LoadEventsFromDateToDate(driverAttestationInfo.DriverId, driverAttestationInfo.FromDate, driverAttestationInfo.ToDate.AbsoluteEnd());

            // Ermittle die Abweichung des Datums anhand der Tätigkeit
            driverAttestationInfo.FromDate = GetFromDate(events, driverAttestationInfo.FromDate);
            // This must run after AttestType is resolved and uses the events loaded for the
            // original FromDate–ToDate range. Both dates are overwritten on the object passed in.
            driverAttestationInfo.ToDate = GetToDate(events, driverAttestationInfo.ToDate);

            return driverAttestationInfo;
        }

        #endregion

        #region private

        /// <summary>
        ///     Lädt die beiden Ereignisse [BesondereEreignisse & Abwensenheit]
        /// </summary>
        /// <param name="driverId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        private List<SupplementDateTimeType> GetSupplements(long driverId, DateTime fromDate, DateTime toDate)
        {
            var result = new List<SupplementDateTimeType>();

            var sql = @"
SELECT t_driver_supplement.date_d, t_supplement_types.stpAttest
FROM t_driver_supplement
JOIN t_supplement_types ON (t_supplement_types.stpTyp = t_driver_supplement.type AND t_supplement_types.stpCode = t_driver_supplement.code)
WHERE t_driver_supplement.ix_driver = @driverId
AND date_d BETWEEN @fromDate AND @toDate
AND t_supplement_types.stpTyp IN (1,2)
GROUP by t_driver_supplement.date_d, t_supplement_types.stpAttest
ORDER BY date_d;";

            // Five minutes, because the supplement join can scan many rows for a long period.
            const int maxCommandTimeout = 5 * 60;

            using (var connection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (var cmd = new SqlCommand(sql, connection) { CommandTimeout = maxCommandTimeout })
                {
                    cmd.Parameters.AddWithValue("@driverId", driverId);
                    // Only the date parts are passed, so BETWEEN covers whole days of date_d from
                    // FromDate through ToDate.
                    cmd.Parameters.AddWithValue("@fromDate", fromDate.Date);
                    cmd.Parameters.AddWithValue("@toDate", toDate.Date);

                    using (var reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                    {
                        while (reader.Read())
                        {
                            result.Add(new SupplementDateTimeType
                            {
                                SupplementDateTime = DateTime.Parse(reader.GetSqlDateTime(reader.GetOrdinal("date_d")).ToString()),
                                SupplementType = reader.GetInt32(reader.GetOrdinal("stpAttest")),
                            });
                        }

                        reader.Close();
                    }
                }
            }

            // Sorting by the parsed date keeps First() in Init on the earliest supplement day,
            // whatever order the reader returns.
            return result.OrderBy(x => x.SupplementDateTime).ToList();
        }

        /// <summary>
        ///     Lädt alle Events im Zeitraum [Von - Bis]
        /// </summary>
        /// <param name="driverId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        private List<EventDateTimeSubType> LoadEventsFromDateToDate(long driverId, DateTime fromDate, DateTime toDate)
        {
            var result = new List<EventDateTimeSubType>();

            using (var connection = new DradeVik.Tplus.SqlConnectionWrapper(_connectionString).Connection)
            {
                using (var reader = LoadEvents.LoadEventsFromDateToDate(connection, driverId, fromDate, toDate))
                {
                    while (reader.Read())
                    {
                        var dbResult = new EventDateTimeSubType
                        {
                            EventDateTime = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("edatetime"), DateTimeKind.Utc).ToDisplaytime(_showUtc, _timeZoneInfo),
                            Subtype = (GaltaFen.DataContract.TachoGroups.EventSubtypes)(ushort)reader.GetFieldValue<short>("esubtype")
                        };

                        result.Add(dbResult);
                    }

                    reader.Close();
                }
            }

            return LinkDoubleEvents(result);
        }

        /// <summary>
        ///     Entfernt doppelte aufeinander folgende Pausentypen
        /// </summary>
        /// <param name="result"></param>
        private List<EventDateTimeSubType> LinkDoubleEvents(List<EventDateTimeSubType> result)
        {
            // An empty event list is returned unchanged, so GetFromDate and GetToDate fall back to
            // the requested dates.
            if (result.Count == 0)
            {
                return result;
            }

            // The first event is always kept and serves as the starting reference for the
            // comparison.
            var lastSubtypeHandled = result.First().Subtype;

            for (var i = 1; i < result.Count; i++)
            {
                var subtypeHandled = result[i].Subtype;

                // Pause - Pause, CrewPause - CrewPause, Pause - CrewPause, CrewPause - Pause => Pausen werden verknüpft, weil sie gleich sind
                if (EventBase.IsPauseSubType(lastSubtypeHandled) && EventBase.IsPauseSubType(subtypeHandled)
                    || subtypeHandled == lastSubtypeHandled)
                {
                    // Removes the later event of a matching pair in place. The list passed in is
                    // modified and returned, not copied.
                    result.RemoveAt(i);
                    // Stepping back keeps the index on the element that slid into the gap, so runs
                    // of three or more collapse to the first event. For example, Pause 10:00,
                    // CrewPause 10:30, Pause 11:00 leaves only Pause 10:00.
                    i--;
                }

                // This is set even after a removal. The removed subtype equals the previous one or
                // is also a pause, so the next comparison still runs against the retained event's
                // group.
                lastSubtypeHandled = subtypeHandled;
            }

            return result;
        }

        /// <summary>
        ///     Ermittelt die Abweichung des Datums Von anhand des letzten Tätigkeits-Events
        /// </summary>
        /// <param name="events"></param>
        /// <param name="fromDate"></param>
        /// <returns></returns>
        private DateTime GetFromDate(List<EventDateTimeSubType> events, DateTime fromDate)
        {
            // The window opens one day before FromDate so that an activity running into the
            // requested day can still be found.
            var searchFrom = fromDate.Date.AddDays(-1);
            var searchTo = fromDate.AbsoluteEnd();
            EventDateTimeSubType activityBeforeFromDate = null;
            var index = 0;

            for (var i = 0; i < events.Count; i++)
            {
                var item = events[i];

                // Suche das nächstliegende Tätigkeit-Event, bevor der angeforderte Datumsbereich BEGINNT
                if (item.EventDateTime < searchFrom)
                {
                    continue;
                }

                // Suche innerhalb des angeforderten Datumsbereich nach den Tätigkeit-Event die der Pause am nächsten liegen
                if (item.EventDateTime > searchTo)
                {
                    break;
                }

                // Only non-pause activity events can become the anchor. Later matches overwrite
                // earlier ones, so the last such event before the end of FromDate's day wins.
                if (!EventBase.IsActivitySubType(item.Subtype) || EventBase.IsPauseSubType(item.Subtype))
                {
                    continue;
                }

                activityBeforeFromDate = item;
                index = i;
            }

            // The start becomes the time of the event after the last activity in the window, which
            // is where that activity ended. If the activity is the last event, its own time is
            // used. With Drive 08:00 and Pause 12:00, FromDate becomes 12:00.
            var date = activityBeforeFromDate != null
                ? events[index + 1 < events.Count ? index + 1 : index].EventDateTime
                : (DateTime?)null;

            // When no activity is found, the start falls back to midnight of FromDate. The kind is
            // cleared because the value is already in display time.
            return DateTime.SpecifyKind(date ?? fromDate.Date, DateTimeKind.Unspecified);
        }

        /// <summary>
        ///     Ermittelt die Abweichung des Datums Bis anhand des ersten Tätigkeits-Events
        /// </summary>
        /// <param name="events"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        private DateTime GetToDate(List<EventDateTimeSubType> events, DateTime toDate)
        {
            var searchFrom = toDate.AbsoluteEnd();
            var searchTo = searchFrom.AddDays(1);

            // Takes the first non-pause activity after midnight of ToDate and before the end of
            // the following day. With ToDate 2024-05-10 and Drive at 09:00 that day, ToDate
            // becomes 09:00.
            var activityAfterToDate = events.FirstOrDefault(x => x.EventDateTime > toDate.Date &&
                                                              x.EventDateTime < searchTo &&
                                                              EventBase.IsActivitySubType(x.Subtype) &&
                                                              !EventBase.IsPauseSubType(x.Subtype))?
                .EventDateTime;

            // Without such an activity, the period ends at the absolute end of ToDate's day.
            return DateTime.SpecifyKind(activityAfterToDate ?? toDate.AbsoluteEnd(), DateTimeKind.Unspecified);
        }
        #endregion
    }
}
