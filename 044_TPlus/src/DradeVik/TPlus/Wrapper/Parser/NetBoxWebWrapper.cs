/*
 * Imports uploaded line-based files of time bookings, supplements and RFID card punches into the
 * database for one user and import source. Each public Import method decodes the bytes with the
 * system default encoding, splits them into non-empty lines, hands them to a parser type, and
 * passes the parsed rows to a private save routine. The save routines resolve each row's personal
 * number or RFID to a driver id, then write stamp events, supplements or license checks. On
 * failure they log an error entry through StoreReferenceImportInfo and rethrow. The booking and
 * supplement imports recompute balances for the touched drivers only after every row has been
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.FileParsingTypes;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Factories;
using DradeVik.Resources;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.Import;
using GaltaFen.DataContract.Import.Enums;
using Driving_licenses_RFIDTbl = DradeVik.Tplus.Data.Driving_licenses_RFIDTbl;

namespace DradeVik.TPlus.Wrapper.Parser
{
    /// <summary>
    /// Holds the user, import source and settings for one importer; database work goes through
    /// _dss, and each helper gets its own connection per call.
    /// </summary>
    public class NetBoxWebWrapper
    {
        /// <summary>
        /// Written into every logged info entry and passed to stamp and supplement writes.
        /// </summary>
        private readonly long _tachoUserId;
        /// <summary>
        /// Recorded as the source of every info entry this class logs.
        /// </summary>
        private readonly ImportSource _importSource;
        private readonly DataStoreService _dss;
        /// <summary>
        /// Loaded once in the constructor; supplies the geo flags for stamp events and is handed to
        /// SupplementTypeWrapper for balance updates.
        /// </summary>
        private readonly Tplus.CommonProperties.CommonProperties _commonProperties;
        /// <summary>
        /// Built from _commonProperties and given to each DriverSupplements query object.
        /// </summary>
        private readonly ConnectionAndLangAndUser _currentProperties;

        public NetBoxWebWrapper(string connectionString, long tachoUserId, ImportSource importSource)
        {
            _tachoUserId = tachoUserId;
            _dss = new DataStoreService(connectionString);
            _importSource = importSource;
            _commonProperties =
                new global::TPlus.Wrapper.Settings.SettingsWrapper(connectionString, tachoUserId).LoadCommonProperties();
            // If the settings carry no language code, the first three characters of the resource
            // language code are used in upper case; Substring throws if that code is shorter than
            // three characters.
            _currentProperties = new ConnectionAndLangAndUser
            {
                ConnectionString = _commonProperties.ConnectionString,
                CurrentLangCode = _commonProperties.CurrentLangCode ??
                                  Resources.TextResources.CurrentLangCode.Substring(0, 3).ToUpper(),
                IxUser = _commonProperties.IxUser,
                ShowUtc = _commonProperties.GSettings.PaneView.ShowUtc,
                TimeZoneInfo = _commonProperties.GSettings.PaneUser.UserTimeZone
            };
        }

        /// <summary>
        /// The whole file is rejected before any database write if the parser counted error rows.
        /// </summary>
        public async Task ImportFileJbmV6(byte[] bytes, string fileName)
        {
            // "\r\n" is listed before "\n" and "\r" so a Windows line ending splits once, and
            // RemoveEmptyEntries drops blank lines.
            var file = new FileJbmV6(Encoding.Default
                .GetString(bytes)
                .Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries), fileName);
            if (file.CountErrorRows > 0)
            {
                throw new Exception($"Error rows in JBMv6-CSV-File: count: {file.CountErrorRows}");
            }

            await save_JBMv6_CSVFile(file, fileName).ConfigureAwait(false);
        }

        /// <summary>
        /// For each row the driver is resolved, an actuator named "TIMEImport" plus the personal
        /// number padded to 14 zeros is registered, every booking is stored as a stamp event, and
        /// then the day's supplements are written. For example personal number "42" gives actuator
        /// "TIMEImport00000000000042". Rows already processed stay written when a later row throws.
        /// </summary>
        private async Task save_JBMv6_CSVFile(FileJbmV6 jbmv6file, string fileName)
        {
            try
            {
                List<long> driverIds = new List<long>();
                var refData = _dss.TimaStoreReference(1);
                // Taken once per file, so every stamp of this import carries the same
                // "importdtime=yyyyMMddHHmmss" marker.
                var importDTime = DateTime.Now.ToUniversalTime();
                // Formats the constant 1 to fourteen digits, giving
                // "TIMEImportSource00000000000001" for every row.
                var evSource = "TIMEImportSource" + string.Format("{0:00000000000000}", 1);
                // Runs before any row so the schedule settings are adjusted before stamps are
                // stored.
                checkIfTimeOverlapHandlingIsActivated();
                foreach (var row in jbmv6file.JBMv6File)
                {
                    var ixDriver = _dss.RetrieveDriverIDByIDPersonal(row.PersonalNr);
                    var actuatorIdStr = "TIMEImport" + row.PersonalNr.PadLeft(14, '0');
                    if (ixDriver > 0)
                    {
                        try
                        {
                            await _dss.TimaNewActuator(actuatorIdStr, row.Date.ToUniversalTime(), ixDriver,
                                refData.Initial_group, row.PersonalNr.TrimStart(' ', '0')).ConfigureAwait(false);
                        }
                        catch (StoreOutOfSequence e)
                        {
                            // Only this exact source text is absorbed: the row is logged and
                            // skipped with no bookings or supplements. Any other
                            // StoreOutOfSequence goes to the outer catch and aborts the file.
                            if (e.SourceText == "badge actuator still in use")
                            {
                                StoreReferenceImportInfo(fileName,
                                    Resources.TextResources.GetText(6175,
                                        "Datencontainer '{0}' existiert bereits bei einer anderen Person mit einer anderen Personalnummer und kann aus diesem Grund nicht gespeichert werden! Evtl. alte Daten [{1}]",
                                        actuatorIdStr, row.Date.ToString()));
                                continue;
                            }
                        }

                        foreach (var actDTime in row.Bookings)
                        {
                            _dss.TimaStoreStampEvent(actDTime.ToUniversalTime(), actuatorIdStr, evSource,
                                "importdtime=" + importDTime.ToString("yyyyMMddHHmmss"), "",
                                refData, row.PersonalNr.TrimStart(' ', '0'), _commonProperties.HasSqlServerGeometrySupport,
                                _commonProperties.GeoSupportDatabaseName, _commonProperties.CalculateImpreciseGeoLocationsOnSave,
                                _tachoUserId);
                        }

                        // Supplements are written after the row's stamps; the driver id is
                        // collected once per row and duplicates are removed later with Distinct.
                        save_JBMv6_CSVFile_Supplements(ixDriver, row);
                        driverIds.Add(ixDriver);
                    }
                    else
                    {
                        var msg = Resources.TextResources.GetText(6176,
                            "Personal ID {0} ist keiner Person zugewiesen und kann aus diesem Grund nicht gespeichert werden! [{1}]",
                            row.PersonalNr, row.Date.ToString());
                        StoreReferenceImportInfo(fileName, msg);
                        // The outer catch logs a second, generic entry for this message before
                        // rethrowing, so an unknown personal number produces two info entries.
                        throw new Exception(msg);
                    }
                }

                // Reached only when every row succeeded, because any exception skips this step;
                // each distinct driver is recomputed once.
                if (driverIds.Any())
                {
                    new global::TPlus.Wrapper.Calendar.SupplementTypeWrapper(_commonProperties).UpdateDBDriverListSaldo(driverIds
                        .Distinct()
                        .ToArray());
                }
            }
            catch (Exception ex)
            {
                StoreReferenceImportInfo(fileName, Resources.TextResources.GetText(3616,
                    "Folgender Fehler ist beim Speichern aufgetreten: {0}", ex.Message));
                // Plain throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Looks up each of the two supplement codes that has a positive duration, reads its
        /// account flag, and writes at most one time-model supplement plus one overtime entry under
        /// base type 990.
        /// </summary>
        private void save_JBMv6_CSVFile_Supplements(long ixDriver, JBMv6Row row)
        {
            var supplementQuery = new DriverSupplements(_currentProperties);
            int baseId1 = -1;
            int baseId2 = -1;
            int accountFlag1 = 0;
            int accountFlag2 = 0;
            if (row.Supplement1Duration.TotalMinutes > 0 && !string.IsNullOrEmpty(row.Supplement1Code))
            {
                baseId1 = supplementQuery.GetSupplementCodeWithShortText(row.Supplement1Code);
                if (baseId1 > 0)
                {
                    // Reads the flag from the first returned row; an empty result throws here,
                    // which aborts the file through the caller's catch.
                    accountFlag1 = (int)GetSupplementFlagsByBaseId(baseId1).Rows[0]["stpAcountFlag"];
                }
            }

            if (row.Supplement2Duration.TotalMinutes > 0 && !string.IsNullOrEmpty(row.Supplement2Code))
            {
                baseId2 = supplementQuery.GetSupplementCodeWithShortText(row.Supplement2Code);
                if (baseId2 > 0)
                {
                    accountFlag2 = (int)GetSupplementFlagsByBaseId(baseId2).Rows[0]["stpAcountFlag"];
                }
            }


            // With both codes found, the code whose flag is 0 becomes the time-model supplement
            // when the other has flag 1; every other flag pair keeps code 1 as the time-model
            // supplement. Example: flags (1, 0) gives ixsbasecode = baseId2 and sends code 1 with
            // its duration to the overtime entry.
            bool has2Values = baseId1 > 0 && baseId2 > 0;
            string supplementDurationText = "";
            int ixsbasecode = -1;
            string wcdurationtext = "";
            string wccode = "";
            if (has2Values)
            {
                // Base type 990 must exist before the overtime entry that references it is
                // written.
                createImportSupplInDbIfNeeded();
                if (accountFlag2 == 0 && accountFlag1 == 1)
                {
                    supplementDurationText = row.Supplement2Duration.ToString();
                    ixsbasecode = baseId2;
                    wcdurationtext = row.Supplement1Duration.ToString();
                    wccode = row.Supplement1Code;
                }
                else
                {
                    supplementDurationText = row.Supplement1Duration.ToString();
                    ixsbasecode = baseId1;
                    wcdurationtext = row.Supplement2Duration.ToString();
                    wccode = row.Supplement2Code;
                }
            }
            else if (baseId1 > 0 || baseId2 > 0)
            {
                supplementDurationText = baseId1 > 0
                    ? row.Supplement1Duration.ToString()
                    : row.Supplement2Duration.ToString();
                ixsbasecode = baseId1 > 0 ? baseId1 : baseId2;
            }

            if (ixsbasecode > 0)
            {
                // The fifth argument is the base id divided by ten with integer division, so base
                // 123 passes 12.
                supplementQuery.setFromTo(ixDriver, row.Date, row.Date,
                    SupplementsCategory.ForTimemodel, ixsbasecode / 10, SupplementModes.Work, supplementDurationText,
                    "", ixsbasecode, true, _tachoUserId);
            }

            // Non-empty only in the two-code case above.
            if (!string.IsNullOrEmpty(wcdurationtext))
            {
                // The remark joins code and duration text, so code "ABC" with 1h30 gives "ABC
                // 01:30:00".
                supplementQuery.setFromTo(ixDriver, row.Date, row.Date,
                    SupplementsCategory.ForOvertime, 99, SupplementModes.Work, wcdurationtext,
                    string.Format("{0} {1}", wccode, wcdurationtext), 990, true, _tachoUserId);
            }
        }

        /// <summary>
        /// Creates supplement base type 990 with an explicit identity value, plus its texts in four
        /// languages, only when id 990 is missing, so repeated calls change nothing. ExecuteScalar
        /// is used only to run the batch.
        /// </summary>
        private void createImportSupplInDbIfNeeded()
        {
            // 990 ImpAbsenz
            using (SqlConnection connection = _dss.GetSqlConnection())
            {
                var cmd = connection.CreateCommand();
                string sql = @"
				if not exists (select * FROM t_supplement_base_types where id = 990)
			begin
				SET IDENTITY_INSERT t_supplement_base_types on;
					insert into t_supplement_base_types
							(id,	stpTyp,	stpPosition,	stpShort,	stpLText,			stpExplanation,						stpColor,	stpAcountFlag,	stpLawFlag,	stpAttest, stpValue)
					values	(990,	1,		1,				'Imp',		'ImportAbsence',	'Andere Arbeiten: ImportAbsence',	1,			1,				1,			0,			0	);
				SET IDENTITY_INSERT t_supplement_base_types off;
				INSERT INTO [t_supplement_texts]	([baseid],	[lang],	[stpShort],	[stpLText],			[stpExplanation])
					VALUES							(990,		'DEU',	'Imp',		'ImportAbsenz',	'Sammelzeit: Importabsenz');
				INSERT INTO [t_supplement_texts]	([baseid],	[lang],	[stpShort],	[stpLText],			[stpExplanation])
					VALUES							(990,		'ENG',	'Imp',		'Import absences',	'import absences ');
				INSERT INTO [t_supplement_texts]	([baseid],	[lang],	[stpShort],	[stpLText],			[stpExplanation])
					VALUES							(990,		'FRA',	'Imp',		'Abs. d''importation ',	'Absences d''importation');
				INSERT INTO [t_supplement_texts]	([baseid],	[lang],	[stpShort],	[stpLText],			[stpExplanation])
					VALUES							(990,		'ITA',	'Imp',		'Import assenze',	'Tempo: Import assenze');
			end
		";
                cmd.CommandText = sql;
                cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// When no t_timadays row has id 100 or above, assigns time model 1 to group 0 where it is
        /// unset and switches schedules from overlap handling 0 to 1. Both the booking and
        /// supplement imports call this once per file.
        /// </summary>
        private void checkIfTimeOverlapHandlingIsActivated()
        {
            using (SqlConnection connection = _dss.GetSqlConnection())
            {
                var cmd = connection.CreateCommand();
                string sql = $@"
                if not exists ( select * from t_timadays where id >= 100)
                begin
				    UPDATE t_groups SET id_timamodel=1 where ix_group=0 and (id_timamodel=0 OR id_timamodel is null)			        
				    UPDATE t_timaschedules SET enum_timaoverlaphandling=1 where enum_timaoverlaphandling=0				        
                end
		";
                cmd.CommandText = sql;
                cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns every column of the base type row for the given id; the id is an int, so the
        /// interpolated filter is numeric. Callers read stpAcountFlag from row 0.
        /// </summary>
        private DataTable GetSupplementFlagsByBaseId(int baseId)
        {
            string sql =
                $"select * from  t_supplement_base_types where id={baseId}";
            using (SqlConnection connection = _dss.GetSqlConnection())
            {
                using (var dataAdapter = new SqlDataAdapter(sql, connection))
                {
                    var table = new DataTable();
                    dataAdapter.Fill(table);
                    return table;
                }
            }
        }

        /// <summary>
        /// Same flow as the booking import: parse, reject the file if any error rows were counted,
        /// then save.
        /// </summary>
        public async Task ImportSupplementsImport(byte[] bytes, string fileName)
        {
            string[] werte = Encoding.Default.GetString(bytes).Split(new[] { "\r\n", "\n", "\r" },
                StringSplitOptions.RemoveEmptyEntries);
            FileSupplementsImport file = new FileSupplementsImport();
            file.Read(werte, fileName);
            if (file.CountErrorRows > 0)
            {
                throw new Exception($"Error rows in SupplPTG-CSV-File: count: {file.CountErrorRows}");
            }

            await SaveSupplementsFile(file, fileName).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the booking import, no actuators or stamps are written; each row only writes or
        /// deletes the driver's time-model supplement for its date.
        /// </summary>
        private async Task SaveSupplementsFile(FileSupplementsImport supplementsfile, string fileName)
        {
            try
            {
                List<long> driverIds = new List<long>();
                checkIfTimeOverlapHandlingIsActivated();
                foreach (SupplementsImportRow row in supplementsfile.Rows)
                {
                    var ixDriver = _dss.RetrieveDriverIDByIDPersonal(row.PersonalNr);
                    if (ixDriver > 0)
                    {
                        StoreCSVFileSupplements(ixDriver, row);
                        driverIds.Add(ixDriver);
                    }
                    else
                    {
                        var msg = Resources.TextResources.GetText(6176,
                            "Personal ID {0} ist keiner Person zugewiesen und kann aus diesem Grund nicht gespeichert werden! [{1}]",
                            row.PersonalNr, row.Date.ToString());
                        StoreReferenceImportInfo(fileName, msg);
                        throw new Exception(msg);
                    }
                }

                if (driverIds.Any())
                {
                    new global::TPlus.Wrapper.Calendar.SupplementTypeWrapper(_commonProperties).UpdateDBDriverListSaldo(driverIds
                        .Distinct().ToArray());
                }
            }
            catch (Exception ex)
            {
                StoreReferenceImportInfo(fileName, Resources.TextResources.GetText(3616,
                    "Folgender Fehler ist beim Speichern aufgetreten: {0}", ex.Message));
                throw ex;
            }

            // All work above runs synchronously; this completed delay is the method's only await.
            await Task.Delay(0).ConfigureAwait(false);
        }

        /// <summary>
        /// An empty code deletes the time-model supplement for that date. A code with a positive
        /// duration writes one supplement. A code with zero duration does nothing.
        /// </summary>
        private void StoreCSVFileSupplements(long ixDriver, SupplementsImportRow row)
        {
            var supplementQuery = new DriverSupplements(_currentProperties);
            if (string.IsNullOrEmpty(row.Supplement1Code))
            {
                supplementQuery.deleteFromTo(ixDriver, row.Date, row.Date, SupplementsCategory.ForTimemodel);
            }
            else if (row.Supplement1Duration.TotalMinutes > 0)
            {
                var baseId1 = supplementQuery.GetSupplementCodeWithShortText(row.Supplement1Code);
                string supplementDurationText = "";
                int ixsbasecode = -1;
                if (baseId1 > 0)
                {
                    supplementDurationText = row.Supplement1Duration.ToString();
                    ixsbasecode = baseId1;
                }

                SupplementModes entryMode;
                // Modes 0, 1 and 2 map to their own entries; 3 and any other value fall back to
                // Work.
                switch (row.SupplementMode)
                {
                    case 0:
                        entryMode = SupplementModes.Urlaub;
                        break;
                    case 1:
                        entryMode = SupplementModes.Krank;
                        break;
                    case 2:
                        entryMode = SupplementModes.Feiertag;
                        break;
                    case 3:
                    default:
                        entryMode = SupplementModes.Work;
                        break;
                }

                // An unknown code leaves ixsbasecode at -1, so the row is skipped without a logged
                // message.
                if (ixsbasecode > 0)
                {
                    supplementQuery.setFromTo(ixDriver, row.Date, row.Date,
                        SupplementsCategory.ForTimemodel, ixsbasecode / 10, entryMode,
                        supplementDurationText,
                        "", ixsbasecode, true, _tachoUserId);
                }
            }
        }

        /// <summary>
        /// No error-row check is made here; rows are saved one by one, and the first failing row
        /// stops the rest while earlier rows stay stored.
        /// </summary>
        public async Task ImportFileRfidQuarirex(byte[] bytes, string fileName)
        {
            FileRfidQuarirex file = new FileRfidQuarirex(Encoding.Default
                .GetString(bytes)
                .Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries));

            SaveQuarirexRfid(file, fileName);

            await Task.Delay(0).ConfigureAwait(false);
        }

        public async Task ImportFileRfidEh(byte[] bytes, string fileName)
        {
            FileRfidEh file = new FileRfidEh(Encoding.Default
                .GetString(bytes)
                .Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries));

            SaveRfidEhFile(file, fileName);

            await Task.Delay(0).ConfigureAwait(false);
        }

        /// <summary>
        /// Every row is stored as a CSV import, with the host name from the file as the remarks.
        /// </summary>
        private void SaveQuarirexRfid(FileRfidQuarirex rfidfile, string fileName)
        {
            foreach (FileRfidQuarirexRow RFIDRow in rfidfile.RFIDFile)
            {
                // Importquelle ist immer Import aus CSV-Datei.
                saveRFID(RFIDRow.RFID, RFIDRow.DateRFIDPunch, Enum_rfid_checks_types.fkImportedFromCsvFile,
                    RFIDRow.HostnameDLT, fileName);
            }
        }

        private void SaveRfidEhFile(FileRfidEh ehfile, string fileName)
        {
            foreach (EHFileRow ehrow in ehfile.RFIDFile)
            {
                // Importquelle ist immer Import aus CSV-Datei.
                saveRFID(ehrow.RFID, ehrow.DateRFIDPunch, Enum_rfid_checks_types.fkImportedFromCsvFile, ehrow.HostnameDLT,
                    fileName);
            }
        }

        /// <summary>
        /// Finds the driver by the RFID bytes, retrying with the byte order reversed when nothing
        /// matches. It then stores one license check per driver and second, and skips duplicates
        /// with an info entry. Array.Reverse changes the caller's array, so after a reversed lookup
        /// the reversed bytes are stored and logged. Example: 01-02-03-04 unmatched is searched
        /// again as 04-03-02-01.
        /// </summary>
        private void saveRFID(byte[] rfid, DateTime creation_date, Enum_rfid_checks_types type, string remarks,
            string fileName)
        {
            try
            {
                using (SqlConnection con = _dss.GetSqlConnection())
                {
                    Driving_licenses_RFIDTbl drivingLicencesUsingEnumeratedRfiDs =
                        GetDrivingLicencesRfiDs(rfid, con);

                    if (drivingLicencesUsingEnumeratedRfiDs.Count <= 0)
                    {
                        Array.Reverse(rfid);
                        drivingLicencesUsingEnumeratedRfiDs = GetDrivingLicencesRfiDs(rfid, con);
                    }

                    if (drivingLicencesUsingEnumeratedRfiDs.Count > 0)
                    {
                        // When several licenses share the RFID, the first item's driver is used.
                        long driverId =
                            drivingLicencesUsingEnumeratedRfiDs.GetFirstItem().Ix_driver;

                        // The "s" format gives yyyy-MM-ddTHH:mm:ss without fractions, quoted for
                        // the SQL filter, so the duplicate check compares to the whole second.
                        string compareDriverDate = " '" + creation_date.ToString("s") + "' ";
                        // Ist Kartenführerschein RFID schon importiert worden?
                        Driving_licenses_checksTbl importedRfiDs =
                            new Driving_licenses_checksTbl(con,
                                $"ix_driver = {driverId} and date_creation={compareDriverDate}");

                        if (importedRfiDs.Count > 0)
                        {
                            StoreReferenceImportInfo(fileName,
                                TextResources.GetText(5797,
                                    "RFID {0} ignoriert, da bereits einmal am {1} gespeichert wurde.",
                                    BitConverter.ToString(rfid), creation_date.ToString()));
                            // A duplicate is logged and skipped without an exception, so the next
                            // row still runs.
                            return;
                        }

                        // Temporären Fahrerkartenleserdatensatz anlegen
                        // der Datentyp für die Fahrerkarten Sichten wird explizit gesetzt.
                        using (SqlCommand cmd = new SqlCommand("s_insert_driving_licenses_checks2", con))
                        {
                            // The RFID is passed as varbinary and the check type as its int value.
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.Add(new SqlParameter("@date_creation", creation_date));
                            cmd.Parameters.Add("@rfid", SqlDbType.VarBinary).Value = rfid;
                            cmd.Parameters.Add(new SqlParameter("@remarks", remarks));
                            cmd.Parameters.Add(new SqlParameter("@driver", driverId));
                            cmd.Parameters.Add(new SqlParameter("@type", (int)type));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        string message = TextResources.GetText(5789,
                            "RFID {0} ist keiner Person zugewiesen und kann aus diesem Grund nicht gespeichert werden!",
                            StringUtils.ByteArrayToHexString(rfid, false));

                        // Logged on the already open connection; the throw then reaches the catch
                        // below, which logs a second, generic entry.
                        StoreReferenceImportInfo(fileName, message, con);
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                StoreReferenceImportInfo(fileName, TextResources.GetText(3616,
                    "Folgender Fehler ist beim Speichern aufgetreten: {0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Builds a SQL binary literal from the bytes; for example {0x0A, 0xFF} becomes "0x0AFF" in
        /// the RFID filter.
        /// </summary>
        private Driving_licenses_RFIDTbl GetDrivingLicencesRfiDs(byte[] rfid, SqlConnection connection)
        {
            string hexRfid = "0x" + BitConverter.ToString(rfid).Replace("-", string.Empty);
            return new Driving_licenses_RFIDTbl(connection, $"RFID = {hexRfid}");
        }

        /// <summary>
        /// Opens its own connection for callers that hold none.
        /// </summary>
        private void StoreReferenceImportInfo(string fileName, string message)
        {
            using (SqlConnection connection = _dss.GetSqlConnection())
            {
                StoreReferenceImportInfo(fileName, message, connection);
            }
        }

        /// <summary>
        /// Saves an Error entry with reference id 0, the current UTC time, this user and this
        /// source; only the connection's connection string is used.
        /// </summary>
        private void StoreReferenceImportInfo(string fileName, string message, SqlConnection connection)
        {
            new ReferenceImportInfoLoader(connection.ConnectionString)
                .Save(new ReferenceImportInfo
                {
                    ReferenceId = 0,
                    CreatedUtc = DateTime.UtcNow,
                    UserId = _tachoUserId,
                    ImportSource = _importSource,
                    InfoType = InfoType.Error,
                    FileName = fileName,
                    Info = message
                });
        }
    }
}
