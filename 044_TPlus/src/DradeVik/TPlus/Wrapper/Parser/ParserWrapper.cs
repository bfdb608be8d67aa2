/*
 * Parses raw file bytes into ScanData through DataParser and a scanner, records any problem on a
 * FileInformation instead of throwing, and stores good data through DataStoreService and then
 * VuPostParser. StoreImportedFile runs this for one uploaded file. It rejects data that is older
 * than the caller's last event, assigns default groups, then stores the result. ReparseReference
 * reads the ids of unparsed references, parses each stored reference again, and marks each one
 * that fails. The instance methods share one connection string, one DataStoreService, the user id
 * and a settings wrapper. The static helpers need no instance and can be used for check-only
 * parsing.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Scans;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes;
using TPlus.Wrapper.Settings;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;
using Tplus.Reader;
using static DradeVik.Tplus.Logger.Log;

namespace DradeVik.TPlus.Wrapper.Parser
{
    public class ParserWrapper
    {
        /// <summary>
        /// Used to open fresh connections for ReferenceLoader and SqlConnectionWrapper, separate
        /// from the connections _dss hands out.
        /// </summary>
        private readonly string _connectionString;
        private readonly DataStoreService _dss;
        private readonly long _tachoUserId;
        private readonly SettingsWrapper _settingsWrapper;

        /// <summary>
        /// Optional; every use is null-conditional, so leaving it unset disables logging here.
        /// </summary>
        public Log Log { get; set; }

        /// <summary>
        /// Progress callback; every call in this class passes the message as the first argument and
        /// an empty string as the second.
        /// </summary>
        public Action<string, string> OnStep { get; set; }

        /// <summary>
        /// Receives the number of unparsed references; returning false cancels the reparse run
        /// before any reference is touched.
        /// </summary>
        public Func<int, bool> QuestionIfReferencesShouldBeReparsed {get; set;}

        public ParserWrapper(string connectionString, long userId)
        {
            _connectionString = connectionString;
            _dss = new DataStoreService(connectionString, false);
            _settingsWrapper = new SettingsWrapper(connectionString, userId);
            _tachoUserId = userId;
        }

        /// <summary>
        /// Asks _dss for a connection with the argument 60, the same one StoreVuPost uses, and
        /// reports its ConnectionTimeout; it is only read when building error text.
        /// </summary>
        public int GetTimeOut => _dss.GetSqlConnection(60).ConnectionTimeout;

        public async Task<FileInformation> StoreImportedFile(byte[] fileContent,
                                                             string fileName,
                                                             DateTime lastEventDateTime,
                                                             DateTime lastWriteTimeUtc,
                                                             long defaultDriverGroupId,
                                                             long defaultVehicleGroupId,
                                                             ParserSettings parserSettings = null)
        {
           
            var fileInformation = new FileInformation()
            {
                FilePath = fileName
            };

            if (parserSettings == null)
            {
                // Callers that pass no settings get the parser's default settings, so ParseData
                // never receives null from this path.
                parserSettings = DataParser.GetNewParserSettings();
            }

            // The collection date is derived from the file name together with the file's last
            // write time. After this call fileInformation holds either ScanData or an error.
            ParseDataAndCheckErrors(fileContent, DTCOScanner.ParseFileCollectionDate(fileName, lastWriteTimeUtc), fileInformation, parserSettings);

            // The age check only runs for data that parsed without error and contains at least one
            // event.
            if (fileInformation.HasError != true && fileInformation.ScanData.Events.Count > 0)
            {
                if (fileInformation.ScanData.DateLast > new DateTime(1990, 1, 1))    // Prüfung, weil Fake-Daten 31.12.1899 als DateTime anlegen
                {
                    if (fileInformation.ScanData.ReferenceData != null)
                    {
                        // Example: lastEventDateTime is 1 Jan 2020 and the data was collected on 1
                        // Jun 2019. A non-driver-card reference is rejected, but a driver card
                        // passes and is stored.
                        if (fileInformation.ScanData.ReferenceData.CollectionDateTime < lastEventDateTime)
                        {
                            if (fileInformation.ScanData.ReferenceData.Type != ReferenceTypes.DriverCard)
                            {
                                fileInformation.HasError = true;
                                fileInformation.ErrorMessage = "Imported data is too old - it exceeds archiving limitation.";
                            }
                        }
                    }
                }
            }

            // This also covers files that skipped the age check, such as files with no events.
            if (fileInformation.HasError != true)
            {
                var scanData = fileInformation.ScanData;
                // ScanData must have ReferenceData here; only the type checks below are guarded.
                scanData.ReferenceData.UserId = _tachoUserId; // wird normal im DSS gesetzt
                try
                {
                    // DefaultGroup für die Referenz
                    if (fileInformation.ScanData.ReferenceData.Type == ReferenceTypes.DriverCard)
                    {
                        scanData.DefaultGroup = defaultDriverGroupId;
                    }
                    else if (fileInformation.ScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
                    {
                        scanData.DefaultGroup = defaultVehicleGroupId;
                    }

                    // DefaultGroup für die gescannten Drivers
                    if (scanData.Drivers != null)
                    {
                        // Every scanned driver is moved into the default driver group, overwriting
                        // any group it already had.
                        foreach (var driver in scanData.Drivers)
                        {
                            driver.Groupid = defaultDriverGroupId;
                        }
                    }

                    // DefaultGroup für die gescannten Vehicle
                    if (scanData.Vehicles != null)
                    {
                        foreach (var vehicle in scanData.Vehicles)
                        {
                            vehicle.Groupid = defaultVehicleGroupId;
                        }
                    }

                    // StoreDss returns a ScanData, and that returned object, not the local one, is
                    // the one VuPost storage receives. So the order is DSS first, then VuPost.
                    scanData = await StoreDss(scanData).ConfigureAwait(false);
                    
                    await StoreVuPost(scanData).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Storage failures are turned into error details on fileInformation rather
                    // than thrown. The message gets the connection timeout appended so timeouts
                    // can be told apart.
                    var builder = new StringBuilder();
                    ExceptionUtils.AppendExceptionCompleteInfo(ex, builder);

                    builder.AppendLine($"connection timeout: {GetTimeOut}");

                    fileInformation.HasError = true;
                    fileInformation.Exception = ex;
                    fileInformation.ErrorMessage = builder.ToString();
                }
            }

            return fileInformation;
        }

        public async Task<bool> ReparseReference()
        {
            // since reparsing is also used in WebService, we differentiate between callers. WebService dont need to wait, Winform has to.
            var configureAwaitFlag = OnStep != null;

            // One loader serves the id lookup, each reference fetch and the failure marking in the
            // loop.
            var loader = new ReferenceLoader(_connectionString);

            OnStep?.Invoke(TextResources.GetText(1852, "Nach unverarbeiteten Fahrer-/Fahrzeugdaten suchen"), "");

            List<long> unparsedReferenceList;
            // The connection is only held for the id query and is disposed before any parsing
            // begins.
            using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                unparsedReferenceList = loader.GetUnparsedReferenceIdList(conn, null);
            }

            var result = true;
            // An empty list skips the question and the loop, so the method returns true.
            if (unparsedReferenceList.Count > 0)
            {
                Log?.Warning("ReparseRefs: {0} unparsed rows found.", unparsedReferenceList.Count);

                if (QuestionIfReferencesShouldBeReparsed != null)
                {
                    // Only an explicit false from the callback aborts, and nothing has been stored
                    // or marked at that point.
                    if (QuestionIfReferencesShouldBeReparsed?.Invoke(unparsedReferenceList.Count) == false)
                    {
                        return false;
                    }
                }

                // for each reference
                for (int i = 0; i < unparsedReferenceList.Count; i++)
                {
                    var referenceId = unparsedReferenceList[i];

                    OnStep?.Invoke(TextResources.GetText(1853, "Datensatz {0} ({1} von {2}) wird verarbeitet", referenceId, i+1, unparsedReferenceList.Count), string.Empty);
                    try
                    {
                        var reference = loader.GetById(referenceId, true);
                        // A reference with no stored bytes is sent to the catch below like any
                        // other failure.
                        if (reference.Data is null || reference.Data.Length == 0)
                            throw new ApplicationException(TextResources.GetText(2405, "Referenz enthält keine Daten"));

                        var scanner = new Scanner();
                        // Reparsing uses Scanner rather than DTCOScanner. It feeds the stored
                        // bytes together with the reference's original collection date.
                        var scanData = scanner.ParseData(reference.Data, null, reference.CollectionDateTime);

                        // CompanyCard must be in DB before storing rest
                        if (scanData.ReferenceData.Type == ReferenceTypes.CompanyCard)
                        {
                            if (scanData.CompanyCard == null)
                            {
                                scanData.CompanyCard = new GaltaFen.DataContract.CompanyCard
                                {
                                    CompanyCardId = scanData.ReferenceData.SourceStr,
                                    GroupId = scanData.DefaultGroup,
                                    Label = scanData.ReferenceData.SourceStr,
                                    IsActive = true,
                                    Name = "",
                                    Number = "",
                                    Generation = scanData.Generation
                                };
                            }
                            using (var connection = new SqlConnectionWrapper(_connectionString))
                            {
                                // The card is saved first, then its data is updated from the
                                // scan's events, both on one connection. Only after that does the
                                // rest of the scan get stored.
                                await new CompanyCardLoader().SaveAsync(scanData.CompanyCard,
                                                                        connection.Connection).ConfigureAwait(configureAwaitFlag);
                                await new CompanyCardLoader().UpdateCompanyCardGen1FromScanDataEvents(scanData.CompanyCard,
                                                                                                      scanData,
                                                                                                      connection.Connection).ConfigureAwait(configureAwaitFlag);
                            }
                            reference.Source = scanData.ReferenceData.Source;
                        }

                        // The reference loaded from the database replaces the freshly parsed
                        // ReferenceData, so storage works on the existing reference object. Only
                        // the initial group and generation, plus the source for company cards, are
                        // carried over from the parse.
                        reference.Initial_group = scanData.ReferenceData.Initial_group;
                        reference.Generation = scanData.ReferenceData.Generation;
                        scanData.ReferenceData = reference;
                        
                        scanData = await StoreDss(scanData).ConfigureAwait(configureAwaitFlag);

                        // StoreVuPost
                        await StoreVuPost(scanData).ConfigureAwait(configureAwaitFlag);
                    }
                    catch (Exception ex)
                    {
                        Log?.Error("Error while Reparsing Reference {0}: {1}", referenceId, ex.Message);
                        
                        // show status in GUI
                        OnStep?.Invoke(TextResources.GetText(1869, "Fehler bei Datensatz {0}: {1}", referenceId, ex.Message), string.Empty);

                        using (var connection = new SqlConnectionWrapper(_connectionString).Connection)
                        {
                            // Records the data-error state for this reference so the failure is
                            // kept in the database as well as in the log.
                            loader.SetReferenceDbState(referenceId, DBParsedStates.DataErro, connection);
                        }
                        result = false;
                    }
                }
            }

            return result;
        }

        public static void ReadFileAndParseData(FileInformation fileInformation, ParserSettings parserSettings = null)
        {
            // Besides the file content, this also yields correction events, which are attached
            // after parsing.
            var content = DddFileEncryption.GetFileContent(fileInformation.FilePath, out var correctionEvents);
            
            var collectionDateTime = DTCOScanner.ParseFileCollectionDate(new FileInfo(fileInformation.FilePath));
            ParseDataAndCheckErrors(content, collectionDateTime, fileInformation, parserSettings);

            // ScanData is null when parsing threw before ParseData assigned it. Without correction
            // events there is nothing to attach.
            if(correctionEvents != null && fileInformation.ScanData != null)
            {
                fileInformation.ScanData.CorrectionEvents = correctionEvents;

                FixDataInCorrectionEvents(fileInformation.ScanData);
            }
        }


        public static void ParseDataAndCheckErrors(byte[] bytes, DateTime collectionDateTime, FileInformation fileInformation, ParserSettings parserSettings = null)
        {
            try
            {
                // ParseData assigns fileInformation.ScanData itself, so the checks below read the
                // result through fileInformation.
                ParseData(bytes, collectionDateTime, fileInformation, parserSettings);                

                // A missing-node state of Warning or worse, or leftover unparsed bytes, marks the
                // file as an error with the scan's own warning text.
                if ((fileInformation.ScanData.MissNodeState >= MissNodeStates.Warning) ||
                    fileInformation.ScanData.UncutBuffer != null)
                {
                    fileInformation.HasError = true;
                    fileInformation.ErrorMessage = fileInformation.ScanData.GetWarnMessage(fileInformation.FilePath, false);
                }

                // A failed signature check overwrites any message from the check above. When the
                // root is a RootNode, it lists the type names of the nodes with invalid
                // signatures.
                if (fileInformation.ScanData.ValidationState < ValidationStates.NotificationNecessary)
                {
                    fileInformation.HasError = true;
                    var builder = new StringBuilder();
                    builder.Append(TextResources.GetText(7813, "Signaturprüfung nicht bestanden."));
                    if (fileInformation.ScanData.RootNode is RootNode rootNode)
                    {
                        var nodesWithInvalidSignature = DataParser.GetNodesWithInvalidSignature(rootNode);
                        builder.Append(" ");
                        builder.Append(TextResources.GetText(7905, "Fehler-Node:") + " ");
                        builder.Append(string.Join(", ", nodesWithInvalidSignature.Select(x => x.GetType().Name)));
                    }
                    fileInformation.ErrorMessage = builder.ToString();
                }
            }
            catch (Exception ex)
            {
                // No exception leaves this method; callers must inspect HasError, ErrorMessage and
                // Exception instead.
                HandleFileParseException(ex, fileInformation);
            }
        }

        private static void HandleFileParseException(Exception ex, FileInformation fileInformation)
        {
            fileInformation.Exception = ex;
            fileInformation.HasError = true;
            // Cases are tested in order by exception type; anything unmatched falls through to the
            // raw exception message.
            switch (ex)
            {
                case IOException _:
                    // An IOException whose Source is BouncyCastle.Crypto is reported as a
                    // certificate error. Any other IOException gets a generic read error naming
                    // FilePath.
                    if (ex.Source.Equals("BouncyCastle.Crypto"))
                    {
                        fileInformation.ErrorMessage = TextResources.GetText(7965, "Certificate Fehler von File {0}, Fehler: {1}",
                            fileInformation.FilePath, ex.Message);
                    }
                    else
                    {
                        fileInformation.ErrorMessage = TextResources.GetText(2745, "Fehler beim Einlesen von File {0}",
                            fileInformation.FilePath);
                    }
                    break;

                case VehicleNotYetCreatedException _:
                    fileInformation.ErrorMessage = TextResources.GetText(8003, "Das S-File kann nicht eingelesen werden, da die zugehörige Fahrzeug-Datei noch nicht eingelesen wurde. (Datei: '{0}')",
                        fileInformation.FileName);
                    break;

                case UnknownDataFormat _:
                    fileInformation.ErrorMessage = ex.Message; // ok
                    break;

                case ParseError _:
                    var builder = new StringBuilder();
                    builder.AppendLine(TextResources.GetText(6287, "Die Datei ist beschädigt oder keine unterstützte Datei{0}und konnte nicht eingelesen werden.{0}(Datei: '{1}'){0}Wiederholen Sie die Auslesung{0}und versuchen Sie die neue Datei nochmals einzulesen.",
                        Environment.NewLine, fileInformation.FileName));
                    builder.AppendLine(ex.Message);
                    fileInformation.ErrorMessage = builder.ToString();
                    break;

                default:
                    fileInformation.ErrorMessage = ex.Message;
                    break;
            }
        }

        public static bool CheckIfDataHasWarnings(FileInformation fileInformation)
        {
            // Uses the same conditions as ParseDataAndCheckErrors, plus the hub-data-not-found
            // validation state, which is reported as a warning but does not set HasError. ScanData
            // must not be null.
            var hasWarning = fileInformation.ScanData.MissNodeState >= MissNodeStates.Warning ||
                             fileInformation.ScanData.UncutBuffer != null ||
                             fileInformation.ScanData.ValidationState < ValidationStates.NotificationNecessary ||
                             fileInformation.ScanData.ValidationState == ValidationStates.HubDataSetNotFoundInHubDB;
            return hasWarning;
        }

        public static bool CheckIfDataShouldBeSaved(FileInformation fileInformation, ParserSettings parserSettings)
        {
            // True when the data is below Error level and passes validation, when it is an S-file
            // and damaged S-files are allowed, or when damaged files are allowed in general.
            // Example: an Error-level S-file with only AllowSavingDamagedSFiles enabled can still
            // be saved.
            var dataCanBeSaved = (fileInformation.ScanData.MissNodeState < MissNodeStates.Error &&
                                  fileInformation.ScanData.ValidationState >= ValidationStates.NotificationNecessary) ||
                                   (fileInformation.IsSFile && parserSettings.AllowSavingDamagedSFiles) ||
                                   parserSettings.AllowSavingDamagedFiles;
            return dataCanBeSaved;
        }

        public static ScanData ParseData(byte[] bytes, DateTime collectionDateTime, FileInformation fileInformation, ParserSettings parserSettings)
        {
            // parserSettings can be null when it comes from ReadFileAndParseData's default.
            var dataParser = new DataParser(bytes, parserSettings);
            var scanner = new DTCOScanner();
            var scanData = scanner.ParseData(dataParser, collectionDateTime);

            // Assigned before returning so the error checks in ParseDataAndCheckErrors can read it
            // from fileInformation.
            fileInformation.ScanData = scanData;

            return scanData;
        }

        private async Task<ScanData> StoreDss(ScanData scanData)
        {
            // Common properties are reloaded on every store, so settings changes apply to the next
            // stored file.
            var cp = _settingsWrapper.LoadCommonProperties();

            // Apart from the values taken from the common properties and the user id, the flags
            // are fixed here. Card references and old references are always stored or parsed, and
            // big event losses never are.
            return await _dss.StoreDataAsync(scanData,
                                             storeCardReferences: true,
                                             hasSqlServerGeometrySupport: cp.HasSqlServerGeometrySupport,
                                             geoSupportDatabaseName: cp.GeoSupportDatabaseName,
                                             calculateImpreciseGeoLocationsOnSave: cp.CalculateImpreciseGeoLocationsOnSave,
                                             hasSupportForCalcDistanceToBorder: cp.HasSupportForCalcDistanceToBorder,
                                             userId: _tachoUserId,
                                             parseOldReferences: true,
                                             storeBigEventLoss: false,
                                             setVehicleAsExternalByDefault: cp.GSettings.PaneInternalVehicleOptions.SetVehicleAsExternalByDefault,
                                             moveMissingVehiclesToVehicleGroupUsingCompanyInfo: cp.GSettings.PaneDDDFileSaveOptions.MoveVehiclesToGroupUsingCompanyInfo
                                             ).ConfigureAwait(false);
        }

        private async Task<int> StoreVuPost(ScanData scanData)
        {
            return await VuPostParser.StoreAsync(_dss.GetSqlConnection(60), scanData).ConfigureAwait(false);
        }

        private static void FixDataInCorrectionEvents(ScanData scanData)
        {
            // A null or empty correction list leaves the scan untouched.
            if(scanData.CorrectionEvents?.Count > 0)
            {
                foreach (var @event in scanData.CorrectionEvents)
                {
                    // Both identities are cleared first, so each event ends up with at most one of
                    // them set, chosen by the reference type.
                    @event.ActuatorIdentity = null;
                    @event.EventsourceIdentity = null;
                    if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard)
                    {
                        // For a driver card, every correction event takes the actuator identity of
                        // the first scanned event, or null if there are no events.
                        @event.ActuatorIdentity = scanData.Events?.GetEvent(0)?.ActuatorIdentity;
                    }
                    else
                    {
                        // For any other reference, the event source is the identification of the
                        // vehicle in use at the event's time, or null if none was in use.
                        @event.EventsourceIdentity = scanData.GetVehicleUsedInTime(@event.DateTime)?.EventSource.CurrentIdentification;
                    }
                }

                var dummiExistsInListOfEventSources = Tplus.Entities.EventSourcesIdentifications.GetDummyEventSource();
                // The dummy event source is added once, and only when correction events exist.
                // EventSources must be non-null here.
                if (!scanData.EventSources.Contains(dummiExistsInListOfEventSources))
                {
                    scanData.EventSources.AddNoDuplicates(dummiExistsInListOfEventSources);
                }
            }
        }
    }
}
