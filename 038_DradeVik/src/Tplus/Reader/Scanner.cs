/*
 * Turns a parsed tachograph download, from a card or a vehicle unit, into a ScanData of vehicles,
 * drivers, actuators, events and reference data. ParseData runs the parser's ProcessData.
 * ParseBuffer then sets the collection time, walks the tree via GetScanDataFromTree, derives the
 * scan dates and picks the reference source. The card branch turns each elementary file into
 * events tied to the vehicles listed on the card. The vehicle unit branch logs card insertion
 * periods in ActuatorsLog objects so later events are credited to the card inserted at that time.
 * CutVehicleActivities works separately, trimming blocks out of raw bytes.
 */
using DradeVik.Resources;
using DradeVik.Tplus.TachographBaseTypes;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;

using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using PlaceRecord = DradeVik.Tplus.TachographBaseTypes.PlaceRecord;
using Vehicle = DradeVik.Tplus.Entities.Org.Vehicle;
using Driver = DradeVik.Tplus.Entities.Org.Driver;
using ActuatorTypes = DradeVik.Tplus.TachographBaseTypes.Enums.ActuatorTypes;
using ActivitiySlot = DradeVik.Tplus.ActivitiySlot;
using TachographBaseTypes = DradeVik.Tplus.TachographBaseTypes;
using ByteArrayComparer = DradeVik.Tplus.Utils.ByteArrayComparer;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.EF;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Licensing;

namespace Tplus.Reader
{
    /// <summary>
    /// Keeps the settings of the most recent parse between calls. Most members are instance members
    /// so they can read those settings through ParserSettings and reuse the two dummy source and
    /// actuator objects, which are created once per Scanner.
    /// </summary>
    public class Scanner
    {
        /// <summary>
        /// Set by every ParseData overload from the parser that is actually used. It stays null on
        /// a fresh instance until the first parse, in which case the ParserSettings property
        /// creates and caches default settings.
        /// </summary>
        private ParserSettings _parserSettings;

        public virtual event DataScanned OnDataScanned;

        protected ParserSettings ParserSettings
        {
            // Lazily creates default settings, so code reached without a ParseData call, such as a
            // derived class calling ParseBuffer, still reads a non-null object.
            get { return _parserSettings ?? (_parserSettings = new ParserSettings()); }
        }

        protected ScanData Data
        {
            get;
            set;
        }

        /// <summary>
        /// Wraps the stream in a DataParser with the given settings (null is passed straight
        /// through) and delegates to the parser-based overload, which does all the work.
        /// </summary>
        public ScanData ParseData(System.IO.Stream fileStream, ParserSettings settings = null, DateTime? collectionDateTime = null)
        {
            var parser = new TachoPlus.Parser.DataParser(fileStream, settings);
            // The parser's own settings are stored rather than the argument, so later steps see
            // whatever the parser really uses, including when the argument was null.
            _parserSettings = parser.ParserSettings;
            return ParseData(parser, collectionDateTime);
        }

        /// <summary>
        /// Same as the stream overload, but the parser reads from an in-memory byte array.
        /// </summary>
        public ScanData ParseData(byte[] data, ParserSettings settings = null, DateTime? collectionDateTime = null)
        {
            var parser = new TachoPlus.Parser.DataParser(data, settings);
            _parserSettings = parser.ParserSettings;
            return ParseData(parser, collectionDateTime);
        }

        /// <summary>
        /// Runs the parser, converts its tree into ScanData and then applies two checks on missing
        /// nodes. The required-node check happens after the whole ScanData is built, so errors
        /// raised while walking the tree surface first.
        /// </summary>
        public ScanData ParseData(TachoPlus.Parser.DataParser parser, DateTime? collectionDateTime = null)
        {
            _parserSettings = parser.ParserSettings;
            // The buffer reference is taken before ProcessData because that call reports through
            // bufferReplaced that parser.Buffer may now be a different array. Reading it
            // afterwards would lose the original bytes.
            byte[] origBuffer = parser.Buffer;
            parser.ProcessData(out var bufferReplaced);
            ScanData scanData = ParseBuffer(parser, collectionDateTime);
            // UncutBuffer is filled only when processing replaced the buffer; otherwise it keeps
            // whatever default the ScanData has.
            if (bufferReplaced)
                scanData.UncutBuffer = origBuffer;

            // Throws only when the setting asks for it and the miss state is MissRequired or
            // higher, so the code relies on the enum's ordering. The message is localized text
            // 5738, with German fallback text, followed by a newline and the translated list of
            // missing nodes. The processed buffer is attached to the exception.
            if (parser.ParserSettings.ThrowExceptionIfRequiredNodesAreMissing && scanData.MissNodeState >= MissNodeResult.MissRequired)
            {
                // The buffer passed here is the parser's current one, which may be the replaced
                // buffer rather than origBuffer.
                throw new IncompleteData(TextResources.GetText(5738, "Fehlende gesetzlich vorgeschriebene Datenblöcke:") + "\n" + TachoPlus.Parser.ScanData.TranslateMissedNodes(scanData.MissNodeList), parser.Buffer);
            }
            // MissNodeList is a string, so this is a substring test for the interface name. Any
            // listed name that contains "ITrepX2" also sets the flag.
            if (scanData.MissNodeList.Contains(typeof(ITrepX2).Name))
            {
                // treat special vehicle files without activities differently.
                scanData.IsVehicleFileMissingActivities = true;
            }
            return scanData;
        }

        /// <summary>
        /// The order of steps matters. The collection time is set before the tree walk because the
        /// vehicle unit branch may overwrite it with the download time. Scan dates come after the
        /// walk because they need DateFirst and DateLast from the events. The source is picked last
        /// because it reads the vehicles and drivers built by the walk, and it throws when none
        /// exist.
        /// </summary>
        protected ScanData ParseBuffer(DataParser parser, DateTime? collectionDateTime)
        {
            if (_parserSettings == null)
                // should never happen. ParserSettings are defined in ParseData routines
                _parserSettings = parser.ParserSettings;
            // The reference type used below comes from this ScanData, so the parser decides
            // whether the data is handled as a card or a vehicle unit.
            ScanData scanData = parser.GetScanData();

            var treeRoot = parser.GetTreeRoot();
            // A tree without a root cannot be walked at all, so parsing stops with a ParseError
            // rather than returning empty data.
            if (treeRoot == null)
                throw new ParseError("Unable to parse file, tree root missing");

            // Set CollectionDate ////////////////////////////////////////////
            SetCollectionDateTime(collectionDateTime, scanData);

            // The reference type is passed separately because both branches branch on it (for
            // example, control card references set HasRef to 0).
            GetScanDataFromTree(scanData, treeRoot, scanData.ReferenceData.Type);
            SetScanDates(scanData);

            // Runs after SetScanDates. For driver cards it calls UpdateActuatorIdentityValues,
            // which therefore sees the collection time as possibly moved forward by SetScanDates.
            SetReferenceDataSource(scanData, treeRoot);
            
            return scanData;
        }

        /// <summary>
        /// Replaces a missing or unusable collection time with the current UTC time. Null,
        /// DateTime.MinValue and any value equal to SqlDateTime.MinValue (1753-01-01 00:00) all
        /// count as missing. Any other date before 1753 makes the SqlDateTime cast throw, because
        /// that type cannot hold it. DateTime.MinValue itself never reaches the cast, because the
        /// || short-circuits first.
        /// </summary>
        private static void SetCollectionDateTime(DateTime? collectionDateTime, ScanData scanData)
        {
            if (collectionDateTime == null || collectionDateTime.Value == DateTime.MinValue || (SqlDateTime)collectionDateTime.Value == SqlDateTime.MinValue)
            {
                collectionDateTime = DateTime.UtcNow;
            }

            // This value may be replaced twice later: by the download time in
            // GetVehicleNodeEvents, and by DateLast in SetScanDates.
            scanData.ReferenceData.CollectionDateTime = collectionDateTime.Value;
        }

        /// <summary>
        /// Stamps a validation time whenever the data was checked, then picks a Source that
        /// identifies what was read. Company and control cards use the certificate holder reference
        /// bytes. Vehicle units use the registration of the current vehicle. Driver and workshop
        /// cards use the first driver's identification bytes. Any other type falls back to the
        /// current vehicle. A null Source at the end is treated as fatal.
        /// </summary>
        private void SetReferenceDataSource(ScanData scanData, RootNode treeRoot)
        {
            // Any state other than NotVerified, including invalid results, gets the current UTC
            // time as its validation time.
            if (scanData.ReferenceData.ValidationState != ValidationStates.NotVerified)
            {
                scanData.ReferenceData.ValidationDateTime = DateTime.UtcNow;
            }

            // Set Source //////////////////////////////////////////////////////
            if (scanData.ReferenceData.Type == ReferenceTypes.CompanyCard || scanData.ReferenceData.Type == ReferenceTypes.ControlCard)
            {
                // These bytes are the upper-case hex text of the certificate key identifier, or
                // the three letters UNK when no certificate value was found. So Source is never
                // null on this path.
                var cert = GetCardCertificateHolderReferenceBytesFromTree(treeRoot.CardNode);
                scanData.ReferenceData.Source = cert;
            }
            else if (scanData.ReferenceData.Type == ReferenceTypes.VehicleUnit || scanData.ReferenceData.Type == ReferenceTypes.ControlCard)
            {
                if (scanData.CurrentVehicle != null)
                {
                    // Source stays null when no vehicle was set, which then triggers the
                    // ParseError below.
                    scanData.ReferenceData.Source = scanData.CurrentVehicle.RegistrationNumber;
                }
            }
            else if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard || scanData.ReferenceData.Type == ReferenceTypes.WorkshopCard)
            {
                // For a card file the first driver is the card holder, added in GetCardNodeEvents.
                // With no drivers, the ?. yields null and the method throws further down.
                scanData.ReferenceData.Source = scanData.Drivers.FirstOrDefault()?.Actuator.CurrentIdentification.Identification;

                // Runs before the null check, so the actuator values are updated even when the
                // method then throws.
                UpdateActuatorIdentityValues(scanData);
            }
            else if (scanData.CurrentVehicle != null)
            {
                // Covers reference types not named above; with no current vehicle, Source stays
                // null and the error below is raised.
                scanData.ReferenceData.Source = scanData.CurrentVehicle?.RegistrationNumber;
            }

            // Reached for a VU file without a current vehicle, a driver or workshop card without
            // drivers, or any other type without a vehicle.
            if (scanData.ReferenceData.Source == null)
            {
                throw new ParseError("File source could not be determined (no vehicle or driver available)");
            }
        }

        /// <summary>
        /// Extracts the vehicle's daily records from the buffer.
        /// Truncates the buffer at the date entered in 'from'
        /// </summary>
        /// <param name="data"></param>
        /// <param name="to"></param>
        /// <param name="from"></param>
        /// <param name="cutSpeed"></param>
        /// <returns></returns>
        public byte[] CutVehicleActivities(byte[] data, DateTime from, DateTime to, bool cutSpeed)
        {
            // Parses with default settings, since no settings argument is passed. The cut works on
            // parser.Buffer after ProcessData, so if the buffer was replaced, the result is built
            // from the replaced bytes, and bufferReplaced is not used.
            DataParser parser = new DataParser(data);
            parser.ProcessData(out bool bufferReplaced);

            return CutVehicleActivities(parser, from, to, cutSpeed);
        }

        /// <summary>
        /// Copies the buffer while leaving out selected child blocks of the vehicle unit data node.
        /// Activity-day blocks whose date falls outside from..to are removed, and so are speed
        /// blocks when cutSpeed is set. The walk keeps a list of {offset, length} pairs to keep and
        /// then concatenates them. Example: a 100-byte buffer with one removed block whose Start is
        /// 31 and Pos is 60 keeps {0,30} and {60,40}, giving a 70-byte result.
        /// </summary>
        public byte[] CutVehicleActivities(DataParser parser, DateTime from, DateTime to, bool cutSpeed)
        {
            // Each entry is an int[2] holding {offset into parser.Buffer, byte count}, in buffer
            // order.
            ArrayList snippets = new ArrayList();
            // During the walk this marks where the next kept region begins, which is the Pos of
            // the last removed block. It is reused further down as the write offset into the
            // result.
            int cutLater = 0;
            int length = 0;
            // Nodes are visited in tree order, which must match buffer order for the snippets to
            // come out ascending and non-overlapping.
            foreach (TreeNode<byte[]> node in parser.GetTreeRoot().VuNode.DataNode.Nodes)
            {
                if (cutSpeed && node is ITrepX4)
                {
                    TrepBsNode x = (TrepBsNode)node;
                    // A kept region runs from cutLater up to but not including Start - 1. When a
                    // removed block directly follows the previous one, the region is empty and
                    // nothing is added.
                    if (cutLater < x.Start - 1)
                    {
                        snippets.Add(new[] { cutLater, x.Start - 1 - cutLater });
                        length += x.Start - 1 - cutLater;
                    }
                    // The next kept region starts at this block's Pos, so the bytes from Start - 1
                    // up to Pos are dropped.
                    cutLater = x.Pos;
                }
                if (node is ITrepX2 x2)
                {
                    TrepBsNode x = (TrepBsNode)node;
                    // The range is half-open: a day equal to from is kept, and a day equal to to
                    // is removed.
                    if ((x2.CurrentDateTime < from || x2.CurrentDateTime >= to))
                    {
                        if (cutLater < x.Start - 1)
                        {
                            snippets.Add(new[] { cutLater, x.Start - 1 - cutLater });
                            length += x.Start - 1 - cutLater;
                        }
                        cutLater = x.Pos;
                    }
                }
            }
            // Nothing was removed, so the same array instance is returned rather than a copy.
            if (cutLater == 0)
                return parser.Buffer;
            // Adds the tail after the last removed block; when that block ends exactly at the
            // buffer end, there is no tail.
            if (cutLater < parser.Buffer.Length)
            {
                snippets.Add(new[] { cutLater, parser.Buffer.Length - cutLater });
                length += parser.Buffer.Length - cutLater - 0;
            }

            // The result length is the sum of all snippet lengths, so the copies below fill it
            // exactly.
            byte[] res = new byte[length];
            cutLater = 0;
            foreach (int[] part in snippets)
            {
                // cutLater now tracks the write position in res; each snippet is appended right
                // after the previous one.
                Array.Copy(parser.Buffer, part[0], res, cutLater, part[1]);
                cutLater += part[1];
            }

            return res;
        }

        /// <summary>
        /// Records the root and its missing required nodes, then fills the ScanData from the card
        /// node or, failing that, the vehicle unit node. A tree that has both is handled as a card.
        /// Afterwards every driver found is registered in the actuator lists and duplicate events
        /// are removed.
        /// </summary>
        protected ScanData GetScanDataFromTree(ScanData scanData, RootNode rootNode, ReferenceTypes refType)
        {
            scanData.RootNode = rootNode;

            string missNodeList = null;
            // The root fills the missing-node text through the ref argument and returns the
            // overall state; both are stored so ParseData can check them.
            scanData.MissNodeState = rootNode.GetMissingRequiredNodes(ref missNodeList);
            scanData.MissNodeList = missNodeList;

            if (rootNode.CardNode != null)
            {
                GetCardNodeEvents(scanData, refType, rootNode.CardNode);
            }
            else if (rootNode.VuNode != null)
            {
                GetVehicleNodeEvents(scanData, refType, rootNode.VuNode);
            }
            else
            {
                // Neither node exists, so there is nothing to convert; the message is localized
                // text 3172 with a German fallback.
                throw new UnknownDataFormat(TextResources.GetText(3172, "Keine Fahrer- oder Fahrzeugdaten vorhanden"));
            }

            // Both branches can add drivers: the card holder, or drivers created from card
            // insertion records in a VU file. That is why registration happens after the branch.
            if (scanData.Drivers.Count > 0)
            {
                if (scanData.Actuators == null)
                {
                    // The collection may still be null on the card path, which does not create it.
                    scanData.Actuators = new ActuatorsCollection();
                }
                foreach (Driver sdDriver in scanData.Drivers)
                {
                    scanData.AddDriverToActuatorLists(sdDriver);
                }
            }

            if (scanData.Events.Count > 0)
            {
                // Duplicates can arise, for example, from events built once per vehicle or merged
                // from two card generations.
                scanData.Events.RemoveDuplicates();
            }

            return scanData;
        }

        /// <summary>
        /// Builds the vehicle described by the VU file and collects its events. A placeholder
        /// vehicle is set up first with UNK values and a use span from 1970 to 2106, so time-based
        /// vehicle lookups still find it for any event. The real registration, label and VIN then
        /// overwrite the placeholders. Insertion periods gathered by GetVUEvents are kept in two
        /// logs, one for the driver slot and one for the co-driver slot, and both are added to the
        /// ScanData's lists afterwards.
        /// </summary>
        private void GetVehicleNodeEvents(ScanData scanData, ReferenceTypes refType, FahreinheitNode vuNode)
        {
            Vehicle v = Vehicle.CreateDeep();
            // This placeholder registration uses Encoding.Default and is replaced by the real
            // plate bytes a few steps later.
            v.SetNewRegistrationNumber(Encoding.Default.GetBytes("UNK"));
            v.EventSource.Name = "UNK";
            v.SetTachographType(TachographTypes.DigitalTacho);
            v.Odometer = 0;
            v.Labelling = v.EventSource.Name;
            v.StartDate = SqlDateTime.MinValue.Value;
            v.EventSource.CurrentIdentification.ValidFrom = SqlDateTime.MinValue.Value;
            v.EventSource.CurrentIdentification.ValidUntil = SqlDateTime.MinValue.Value;
            // The wide span makes the placeholder count as used at any time until the real dates
            // are known.
            v.FirstUse = new DateTime(1970, 1, 1);
            v.LastUse = new DateTime(2106, 1, 1);

            string labeling;
            // GetPlateId handles three cases: a normal plate, a vehicle without registration, and
            // no registration data at all. In the last case it returns an empty label.
            var registration = GetPlateId(vuNode, out labeling);
            v.SetNewRegistrationNumber(registration);
            v.Labelling = labeling;
            // Must run after the real registration is set, because the country is derived from
            // those bytes.
            v.SetCountryOfEstablishmentFromRegistration();
            // Falls back to the text UNK when the VU holds no VIN; the same value goes into the
            // current identification.
            var identificationNumber = v.IdentificationNumber = (vuNode.GetLastVehicleIdentificationNumber() ?? "UNK");
            v.EventSource.CurrentIdentification.VehicleIdentificationNumber = identificationNumber;
            v.EventSource.Name = v.Labelling;

            if (vuNode.TrepX1 != null)
            {
                // The download time is used only when valid. It becomes both the vehicle's last
                // collection time and the scan's collection time, overriding the value passed to
                // ParseData.
                if (!vuNode.TrepX1.CurrentDateTime.IsEmptyOrInvalid)
                {
                    v.EventSource.CurrentIdentification.LastCollectionDateTime = vuNode.TrepX1.CurrentDateTime.DateValue;
                    scanData.ReferenceData.CollectionDateTime = vuNode.TrepX1.CurrentDateTime.DateValue;
                }
            }

            // A control card reference sets HasRef to 0, and every other reference sets it to 1.
            // AddVuActivities later sets it to 1 on each vehicle used on a processed day.
            v.EventSource.CurrentIdentification.HasRef = refType == ReferenceTypes.ControlCard ? (byte)0 : (byte)1;

            ActuatorsLog actuatorsLog = new ActuatorsLog();
            ActuatorsLog actuatorsCoDriverLog = new ActuatorsLog();
            // GetVUEvents fills both logs as a side effect while building events; the logs are
            // read only after it returns.
            GetVUEvents(scanData, vuNode, actuatorsLog, actuatorsCoDriverLog, v);

            if (scanData.Actuators == null)
            {
                scanData.Actuators = new ActuatorsCollection();
            }

            // Driver-slot actuators are added before co-driver ones, which sets their order in the
            // ScanData lists.
            if (actuatorsLog.Count > 0)
            {
                for (int i = 0; i < actuatorsLog.Count; i++)
                {
                    scanData.AddActuatorToLists(actuatorsLog[i]);
                }
            }

            if (actuatorsCoDriverLog.Count > 0)
            {
                for (int i = 0; i < actuatorsCoDriverLog.Count; i++)
                {
                    scanData.AddActuatorToLists(actuatorsCoDriverLog[i]);
                }
            }
        }

        /// <summary>
        /// Builds the card holder as an actuator from the identification EF, when present. For
        /// driver and workshop cards it also builds a Driver and reads all activity data. Company
        /// and control cards then get their own objects even when the identification EF is missing,
        /// in which case null is passed on. Manufacturing cards end in an exception, after any
        /// actuator has already been built.
        /// </summary>
        private void GetCardNodeEvents(ScanData scanData, ReferenceTypes refType, CardNode cardNode)
        {
            var card0520 = cardNode.GetChildNode<EF0520IdentificationNode>();
            if (card0520 != null)
            {
                var actuator = Actuator.CreateDeep();

                // The actuator's validity window is the card's validity begin and expiry date.
                actuator.CurrentIdentification.ValidFrom = card0520.CardIdentification.CardValidityBegin;
                actuator.CurrentIdentification.ValidUntil = card0520.CardIdentification.CardExpiryDate;
                // The comment carries today's UTC date in the current culture's short date format.
                actuator.CurrentIdentification.Comment = "from Card " + DateTime.UtcNow.ToShortDateString();

                // driver card: cardIssuingNation, cardNumber (16 bytes)
                // other cards: 1st byte reference type, following bytes cardIssuingNation, cardNumber (16 bytes)
                byte[] identification_id;
                if (refType == ReferenceTypes.DriverCard)
                {
                    // For example, a driver card with nation byte N gives [N, 16 card number
                    // bytes]. Copying 16 bytes requires CardNumber.Native to hold at least 16; a
                    // shorter array makes Array.Copy throw.
                    identification_id = new byte[17];
                    identification_id[0] = (byte)card0520.CardIdentification.CardIssuingMemberState;
                    Array.Copy(card0520.CardIdentification.CardNumber.Native, 0, identification_id, 1, 16);
                }
                else
                {
                    // The extra leading byte is the reference type cast to a byte, which keeps
                    // identifications of different card types from colliding with each other and
                    // with driver cards.
                    identification_id = new byte[18];
                    identification_id[0] = (byte)refType;
                    identification_id[1] = (byte)card0520.CardIdentification.CardIssuingMemberState;
                    Array.Copy(card0520.CardIdentification.CardNumber.Native, 0, identification_id, 2, 16);
                }

                actuator.CurrentIdentification.Identification = identification_id;

                // Only these two types get a Driver and activity events; company and control cards
                // are handled below.
                if (refType == ReferenceTypes.DriverCard || refType == ReferenceTypes.WorkshopCard)
                {
                    Driver driver = Driver.CreateDeep();
                    if (card0520.DriverCardHolderIdentification != null)
                    {
                        // A birth date counts only when it is later than 1753-01-01, so unset or
                        // default dates leave the driver's own default.
                        if (card0520.DriverCardHolderIdentification.CardHolderBirthDate > SqlDateTime.MinValue.Value)
                        {
                            driver.DateBirth = card0520.DriverCardHolderIdentification.CardHolderBirthDate;
                        }
                        SetDriverFromCardHolderName(driver, card0520.DriverCardHolderIdentification.CardHolderName);
                        EF0521DrivingLicenceInfoNode drivingLicence = cardNode.GetChildNode<EF0521DrivingLicenceInfoNode>();
                        if (drivingLicence != null)
                        {
                            driver.Drvlicnr = drivingLicence.CardDrivingLicenceInformation.DrivingLicenceNumber;
                            // Builds text such as "Authority (NAME)" from the nation enum.
                            // Enum.GetName returns null for an undefined value, which concatenates
                            // as empty and leaves "Authority ()".
                            driver.Drvlicissuer = drivingLicence.CardDrivingLicenceInformation.DrivingLicenceIssuingAuthority + " ("
                                                  + Enum.GetName(typeof(NationNumeric),
                                                      drivingLicence.CardDrivingLicenceInformation.DrivingLicenceIssuingNation) + ")";
                        }
                    }
                    else if (card0520.CardHolderIdentification != null)
                    {
                        SetDriverFromCardHolderName(driver, card0520.CardHolderIdentification.CardHolderName);
                    }

                    if (refType == ReferenceTypes.WorkshopCard)
                        actuator.Type = ActuatorTypes.Workshop;
                    else
                        actuator.Type = ActuatorTypes.Driver;

                    // CardName is empty or default when neither holder identification exists, so
                    // the actuator name is too.
                    actuator.CurrentIdentification.Name = driver.CardName;
                    driver.Actuator = actuator;

                    // Added before the events are read, so that SetReferenceDataSource later finds
                    // this holder as the first driver.
                    scanData.Drivers.Add(driver);

                    // The card generation decides whether second-generation files are read as
                    // well.
                    GetCardEvents(scanData, cardNode, refType, actuator, cardNode.Gen);

                    var ef050E = cardNode.GetChildNode<EF050ECardDownloadDriverNode>();
                    if (ef050E != null)
                    {
                        // The previous download time is taken only when the stored value is valid.
                        if (!ef050E.LastCardDownload.IsEmptyOrInvalid)
                        {
                            scanData.ReferenceData.PreviousDownloadDateTime = ef050E.LastCardDownload;
                        }
                    }
                }
            }

            if (refType == ReferenceTypes.CompanyCard)
            {
                // card0520 may be null here; CreateCompanyCard then falls back to the certificate
                // reference for its label.
                CreateCompanyCard(scanData, cardNode, card0520);
                return;
            }
            if (refType == ReferenceTypes.ControlCard)
            {
                CreateControlCard(scanData, cardNode, card0520);
                return;
            }
            if (refType == ReferenceTypes.ManufacturingCard)
            {
                // Thrown as a plain Exception, not one of the parser's own exception types.
                throw new Exception("ManufacturingCard not supported");
            }
        }

        /// <summary>
        /// Builds the ControlCard record and its list of control activities. The Id is the
        /// certificate holder reference as ASCII text. The label is the current actuator's identity
        /// text, or the reference when that text is a single character. Identification details come
        /// from the EF when present; otherwise the card number is the reference and the nation is
        /// UNK.
        /// </summary>
        private void CreateControlCard(ScanData scanData, CardNode cardNode, EF0520IdentificationNode cardIdentificationNode)
        {
            string reference = Encoding.ASCII.GetString(GetCardCertificateHolderReferenceBytesFromTree(cardNode));
            // Relies on ScanData.CurrentActuator being set; its IdentityNumberStr is read without
            // a null check.
            string label = scanData.CurrentActuator.IdentityNumberStr;
            if (label.Length == 1)
            {
                label = reference;
            }
            scanData.ControlCard = new ControlCard()
            {
                Id = reference,
                Label = label,
                GroupId = scanData.DefaultGroup,
            };

            if (cardIdentificationNode != null)
            {
                DradeVik.Tplus.TachographBaseTypes.CardIdentification identification = cardIdentificationNode.CardIdentification;
                scanData.ControlCard.CardIssuingMemberState = identification.CardIssuingMemberState;
                scanData.ControlCard.CardNumber = identification.CardNumber;
                scanData.ControlCard.CardIssuingAuthorityName = identification.CardIssuingAuthorityName;
                scanData.ControlCard.CardIssueDate = identification.CardIssueDate;
                scanData.ControlCard.CardValidityBegin = identification.CardValidityBegin;
                scanData.ControlCard.CardExpiryDate = identification.CardExpiryDate;

                // The holder identification is dereferenced without a null check, so this branch
                // requires it whenever the identification EF exists.
                DradeVik.Tplus.TachographBaseTypes.CardHolderIdentification holderIdent = cardIdentificationNode.CardHolderIdentification;
                scanData.ControlCard.CardHolderSurname = holderIdent.CardHolderName.HolderSurname;
                scanData.ControlCard.CardHolderFirstName = holderIdent.CardHolderName.HolderFirstNames;
                scanData.ControlCard.ControlBodyName = holderIdent.Name;
                scanData.ControlCard.ControlBodyAddress = holderIdent.Address;
            }
            else
            {
                scanData.ControlCard.CardNumber = reference;
                scanData.ControlCard.CardIssuingMemberState = NationNumeric.UNK;
                scanData.ControlCard.CardIssuingAuthorityName = "";
            }

            // The ?. makes a missing control activity EF simply produce no activities.
            var list = cardNode.GetChildNode<EF050CControlActivityNode>()?.CardControlActivityDataRecordList;
            if (list != null)
            {
                foreach (DradeVik.Tplus.TachographBaseTypes.CardControlActivityDataRecord record in list)
                {
                    // Empty records are skipped so unused slots of a cyclic record list do not
                    // become activities.
                    if (record.IsEmpty == false)
                    {
                        ControlCardActivity a = new ControlCardActivity()
                        {
                            IsNew = true,
                            ControlCardId = scanData.ControlCard.Id,
                            VehicleIdentificationId = Encoding.ASCII.GetString(record.ControlVehicleRegistration.Native),
                            CardNumber = scanData.ControlCard.CardNumber,
                            ControlType = record.ControlType,
                            ControlTime = record.ControlTime,
                            ControlDownloadPeriodEnd = record.ControlDownloadPeriodEnd,
                            ControlDownloadPeriodBegin = record.ControlDownloadPeriodBegin,
                        };

                        scanData.ControlCardActivityList.Add(a);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the CompanyCard record and its activity events. CompanyCardId is the certificate
        /// holder reference as text, which is hex digits or UNK. The label is the full company card
        /// number when the identification EF exists, and the certificate text otherwise. Dates and
        /// authority stay null without that EF.
        /// </summary>
        private void CreateCompanyCard(ScanData scanData, CardNode cardNode, EF0520IdentificationNode cardIdentificationNode)
        {
            var cardCert = GetCardCertificateHolderReferenceBytesFromTree(cardNode);
            string reference;
            DateTime? expirationDate;
            DateTime? validityBegin;
            DateTime? issueDate;
            string issuingAuthorityName;
            if (cardIdentificationNode is null)
            {
                reference = Encoding.UTF8.GetString(cardCert);
                expirationDate = null;
                validityBegin = null;
                issueDate = null;
                issuingAuthorityName =null;
            }
            else
            {
                // The full number is built with the CompanyCard equipment type and read back as
                // ASCII text.
                var fullNumber = new FullCardNumber(EquipmentType.CompanyCard, cardIdentificationNode.CardIdentification);
                reference = Encoding.ASCII.GetString(fullNumber.Native);
                expirationDate = cardIdentificationNode.CardIdentification.CardExpiryDate;
                validityBegin = cardIdentificationNode.CardIdentification.CardValidityBegin;
                issueDate = cardIdentificationNode.CardIdentification.CardIssueDate;
                issuingAuthorityName = cardIdentificationNode.CardIdentification.CardIssuingAuthorityName;
            }

            // fill scanData info
            scanData.CompanyCardHolderIdentification = cardIdentificationNode?.CompanyCardHolderIdentification;

            CompanyCard card = new CompanyCard()
            {
                CompanyCardId = Encoding.UTF8.GetString(cardCert),
                Name = cardIdentificationNode?.CompanyCardHolderIdentification?.CompanyName ?? "",
                Label = reference,
                IsActive = true,
                Number = cardIdentificationNode?.CardIdentification.CardNumber ?? "",
                GroupId = scanData.DefaultGroup,
                Generation = scanData.Generation,

                ExpirationDate = expirationDate,
                ValidityBegin =  validityBegin,
                IssueDate = issueDate,
                IssuingAuthorityName = issuingAuthorityName,
            };

            scanData.CompanyCard = card;
            // The events come only from the company activity EF; the card holds no driver activity
            // here.
            scanData.SetEvents(GetCompanyCardEvents(cardNode));
        }

        /// <summary>
        /// Builds a synthetic plate for a vehicle without a usable registration number. The label
        /// is "NOREG_" plus the VIN, or "NOREG_CARD" when the VIN is null or empty. The plate bytes
        /// are the nation byte, code page 1, then the label as UTF-8. Example: VIN ABC123 with
        /// nation 5 gives label NOREG_ABC123 and 14 bytes starting 5, 1.
        /// </summary>
        public static byte[] GetNoRegistrationPlateId(string vehicleIdentificationNumber, byte nation, out string label)
        {
            byte[] registration;
            if (!string.IsNullOrEmpty(vehicleIdentificationNumber))
            {
                label = "NOREG_" + vehicleIdentificationNumber;
                registration = GetPlateId(nation, 1, label);
            }
            else
            {
                label = "NOREG_CARD";
                registration = GetPlateId(nation, 1, label);
            }

            return registration;
        }

        /// <summary>
        /// Layout is [nation, code page, text bytes]. The array is sized from the character count,
        /// so the text must take one UTF-8 byte per character for the copy to fit.
        /// </summary>
        private static byte[] GetPlateId(byte nation, byte codepage, string plate)
        {
            var bPlate = new byte[plate.Length + 2];
            bPlate[0] = nation;
            bPlate[1] = codepage;
            Encoding.UTF8.GetBytes(plate).CopyTo(bPlate, 2);
            return bPlate;
        }

        private static bool IsNoRegistrationVehicle(string vehicleRegistrationNumber)
        {
            // Blank numbers and numbers starting with two question marks both count as having no
            // registration.
            return string.IsNullOrWhiteSpace(vehicleRegistrationNumber) || vehicleRegistrationNumber.StartsWith("??");
        }

        /// <summary>
        /// Returns the current vehicle's plate id
        /// </summary>
        /// <param name="vuNode">VU tree node</param>
        /// <param name="label">output label (without the nation)</param>
        /// <returns>the plate's bytes</returns>
        public static byte[] GetPlateId(FahreinheitNode vuNode, out string label)
        {
            // Prefers the last registration identification. Failing that it uses the bare
            // registration number, and failing that it builds a 30-byte array from the TrepX1
            // text. Only the first path can yield a NOREG_ label.
            byte[] registration;
            VehicleRegistrationIdentification vehicleRegistrationNoTime = vuNode.GetLastVehicleRegistrationIdentification();
            if (vehicleRegistrationNoTime != null)
            {
                if (IsNoRegistrationVehicle(vehicleRegistrationNoTime.VehicleRegistrationNumber.VehicleRegNumber))
                {
                    // The nation is the first raw byte of the identification.
                    byte nation = vehicleRegistrationNoTime.Native[0];
                    // The TrepX1 VIN is preferred; the registration text is used only when TrepX1
                    // or its VIN is null. An empty VIN string leads to the NOREG_CARD label.
                    registration = GetNoRegistrationPlateId(vuNode.TrepX1?.VehicleIdentificationNumber ?? vehicleRegistrationNoTime.VehicleRegistrationNumber.ToString(), nation, out label);
                }
                else
                {
                    registration = vehicleRegistrationNoTime.Native;
                    label = vehicleRegistrationNoTime.ToString();
                }
            }
            else
            {
                var vehicleRegistrationNumber = vuNode.GetRegistrationNumber();
                if (vehicleRegistrationNumber != null)
                {
                    // In this path the registration bytes are the number's own native bytes,
                    // without a separate nation byte.
                    registration = vehicleRegistrationNumber.VehicleRegNumber.Native;
                    label = vehicleRegistrationNumber.ToString();
                }
                else
                {
                    // Tacho uk
                    registration = new byte[30];
                    registration[0] = 1; // unknown state >> start with "??" 
                    // Without TrepX1 the array stays [1, 0, 0, ...] apart from the first byte.
                    if (vuNode.TrepX1 != null)
                    {
                        registration[1] = vuNode.TrepX1.VehicleRegistrationNumber.CodePage; // codepage
                        Encoding enc = Encoding.GetEncoding("latin1");
                        // The text is encoded as Latin-1 from offset 2, so it must fit in 28 bytes
                        // or CopyTo throws.
                        enc.GetBytes(vuNode.TrepX1.VehicleRegistrationNumber.ToString()).CopyTo(registration, 2);
                    }
                    label = "";
                }
            }

            return registration;
        }

        /// <summary>
        /// Collects all events of a VU file, in an order the lookups depend on. Calibration records
        /// run first because they add vehicles and usage periods. Day records come next because
        /// their card insertions fill the actuator logs. Speed, faults, calibration summary,
        /// download records and the extra record types then look up the vehicle and driver by time.
        /// Everything is stored with a single SetEvents call at the end.
        /// </summary>
        private void GetVUEvents(ScanData scanData, TachoPlus.Parser.Nodes.FahreinheitNode vuNode, ActuatorsLog actuatorsLog, ActuatorsLog actuatorsCoDriverLog, Vehicle currentVehicle)
        {
            // Only set from a valid TrepX1 download time in GetVehicleNodeEvents; odometer events
            // at or after it are moved onto it.
            DateTime? downloadDtime = currentVehicle.EventSource.CurrentIdentification.LastCollectionDateTime;

            EventsCollection events = new EventsCollection();

            ITrepX5 trepx5 = vuNode.TrepX5;
            // May add vehicles and usage periods derived from calibration records, which changes
            // what the checks below see.
            if (trepx5 != null)
                GetVuExtendedCalibrationEvents(trepx5, scanData, events, currentVehicle);

            // The current vehicle is added here only when calibration left the list empty. When
            // calibration matched the current vehicle, it was already added there.
            if (scanData.Vehicles.Count == 0)
            {
                scanData.Vehicles.Add(currentVehicle);
                scanData.AddVehicleToEventSourcesLists(currentVehicle);
            }
            // Set regardless of the branch above, so it is always the vehicle built from the VU's
            // own registration.
            scanData.CurrentVehicle = currentVehicle;
            if (scanData.VehicleUsagePeriods.Count == 0)
            {
                // Without calibration-based periods, the current vehicle covers all time from the
                // initial date.
                scanData.AddVehicleToUsagePeriods(currentVehicle, ActuatorsIdentifications.InitialDateTime);
            }

            List<ITrepX2> x2list = vuNode.TrepX2List;
            AddVuActivities(scanData, x2list, events, actuatorsLog, actuatorsCoDriverLog, downloadDtime);

            if (vuNode.TrepX4 != null)
            {
                // Speed data is used unless the setting ignores faulty blocks and the signature is
                // below Valid. A skipped block is recorded as ignored, using the first-generation
                // id for Version1 and the second-generation id otherwise.
                if (!ParserSettings.IgnoreErrorTrep4 || vuNode.TrepX4.SignatureValidationState >= ValidationStates.Valid)
                {
                    AddTrepX4Data(vuNode, events, scanData, actuatorsLog);
                }
                else
                {
                    TachographBaseTypes.Enums.TREPID trepid = scanData.Generation == DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version1
                        ? TachographBaseTypes.Enums.TREPID.TREP_04h
                        : TachographBaseTypes.Enums.TREPID.TREP_24h;
                    scanData.AddIgnoredDataNode(trepid, null, IgnoredDataReason.InvalidSignature);
                }
            }

            // The driver-slot log is filled by now, so fault and overspeeding events can be
            // credited to the card inserted at that time.
            AddTrepX3Data(vuNode, events, scanData, actuatorsLog);

            if (trepx5 != null)
                AddTrepX5Data(trepx5, events, scanData, currentVehicle);

            // Download, control and company lock records run after the calibration vehicles exist,
            // because lock events are repeated per vehicle.
            AddTrepX1Data(vuNode, events, scanData);

            // Runs last; its profile records may add further entries to the driver-slot log.
            AddSTREPSData(vuNode, events, scanData, actuatorsLog);

            scanData.SetEvents(events);
        }

        /// <summary>
        /// Turns the download block into events. The download itself is recorded only when its year
        /// lies strictly between 1970 and 2106. Each control activity becomes one event. Each
        /// company lock becomes a lock-in event per vehicle whose use overlaps the lock, plus a
        /// lock-out event when the lock has ended. All are credited to the dummy actuator.
        /// </summary>
        private void AddTrepX1Data(FahreinheitNode vuNode, EventsCollection events, ScanData scanData)
        {
            if (vuNode.TrepX1 != null)
            {
                Event vuDownLoad;
                if (vuNode.TrepX1.VuDownloadActivityData.DownloadingTime.Year > 1970 && vuNode.TrepX1.VuDownloadActivityData.DownloadingTime.Year < 2106)
                {
                    vuDownLoad = Event.CreateDeep();
                    vuDownLoad.ValidationState = vuNode.TrepX1.SignatureValidationState;
                    vuDownLoad.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                    vuDownLoad.EventSubType = EventSubtypes.VuDownloadActivity;
                    vuDownLoad.DateTime = vuNode.TrepX1.VuDownloadActivityData.DownloadingTime;
                    // Value format is "company card number;company or workshop name".
                    vuDownLoad.Value =  vuNode.TrepX1.VuDownloadActivityData.CompanyCardNumber + ";";
                    vuDownLoad.Value += vuNode.TrepX1.VuDownloadActivityData.CompanyOrWorkshopName;

                    SetEventSourceInEventForVehicleData(vuDownLoad, scanData, null);
                    vuDownLoad.ActuatorIdentity = DummyActuator.CurrentIdentification;
                    events.Add(vuDownLoad);
                }

                foreach (VuControlActivityRecord rec in vuNode.TrepX1.VuControlActivityRecordList)
                {
                    vuDownLoad = Event.CreateDeep();
                    vuDownLoad.ValidationState = vuNode.TrepX1.SignatureValidationState;
                    vuDownLoad.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                    vuDownLoad.EventSubType = EventSubtypes.VuControlActivity;
                    vuDownLoad.DateTime = rec.ControlTime;
                    // Value format is "type number;control card;period begin;period end;type
                    // name"; the type appears both as a number and as text.
                    vuDownLoad.Value = ((int)rec.ControlType) + ";";
                    vuDownLoad.Value += rec.ControlCardNumber?.ToString() + ";";
                    vuDownLoad.Value += (rec.ControlDownloadPeriodBegin).ToString() + ";";
                    vuDownLoad.Value += (rec.ControlDownloadPeriodEnd).ToString() + ";";
                    vuDownLoad.Value += rec.ControlType.ToString();
                    SetEventSourceInEventForVehicleData(vuDownLoad, scanData, null);
                    vuDownLoad.ActuatorIdentity = DummyActuator.CurrentIdentification;
                    events.Add(vuDownLoad);
                }

                foreach (VuCompanyLocksRecord rec in vuNode.TrepX1.VuCompanyLocksRecordList)
                {
                    DateTime tLockIn = rec.LockInTime;
                    DateTime tLockOut = rec.LockOutTime;

                    // Sorts the shared vehicle list in place, so every later user of
                    // scanData.Vehicles sees the chronological order.
                    scanData.Vehicles.Sort(new VehiclesCollection.VehicleComparerChrono());
                    // Walks from the newest vehicle back. Vehicles first used after the lock-out
                    // are skipped, and the walk stops after the first vehicle whose first use
                    // precedes the lock-in. Example: A first used in January, B in March, and a
                    // lock from February to April: B and then A each get a lock-in event, and the
                    // walk stops at A.
                    for (int i = scanData.Vehicles.Count - 1; i >= 0; i--)
                    {
                        Vehicle v = scanData.Vehicles[i];
                        if (v.FirstUse > tLockOut) continue;
                        vuDownLoad = Event.CreateDeep();
                        vuDownLoad.ValidationState = vuNode.TrepX1.SignatureValidationState;
                        vuDownLoad.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                        vuDownLoad.EventSubType = EventSubtypes.VuCompanyLockIn;
                        vuDownLoad.DateTime = tLockIn;
                        vuDownLoad.Value = rec.CompanyCardNumber?.ToString() + ";";
                        vuDownLoad.Value += rec.CompanyName + ";";
                        vuDownLoad.Value += rec.CompanyAddress + ";";
                        // Each lock event carries the time of the other end in its last field:
                        // lock-in events carry the lock-out time, and lock-out events carry the
                        // lock-in time.
                        vuDownLoad.Value += (rec.LockOutTime).ToString();
                        vuDownLoad.EventsourceIdentity = v.EventSource?.CurrentIdentification;
                        vuDownLoad.ActuatorIdentity = DummyActuator.CurrentIdentification;
                        events.Add(vuDownLoad);
                        if (v.FirstUse < tLockIn) break;
                    }
                    // A lock-out year of 2106 or later means the lock has no usable end time, so
                    // no lock-out event is made.
                    if (rec.LockOutTime.Year < 2106)
                    {
                        vuDownLoad = Event.CreateDeep();
                        vuDownLoad.ValidationState = vuNode.TrepX1.SignatureValidationState;
                        vuDownLoad.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                        vuDownLoad.EventSubType = EventSubtypes.VuCompanyLockOut;
                        vuDownLoad.DateTime = tLockOut;
                        vuDownLoad.Value = rec.CompanyCardNumber?.ToString() + ";";
                        vuDownLoad.Value += rec.CompanyName + ";";
                        vuDownLoad.Value += rec.CompanyAddress + ";";
                        vuDownLoad.Value += (rec.LockInTime).ToString();
                        SetEventSourceInEventForVehicleData(vuDownLoad, scanData, null);
                        vuDownLoad.ActuatorIdentity = DummyActuator.CurrentIdentification;
                        events.Add(vuDownLoad);
                    }
                }

                // The latest lock record is kept separately from the events.
                scanData.LastCompanyLock = vuNode.TrepX1.GetLatestVuCompanyLockRecord();
            }
        }

        /// <summary>
        /// Adds events, Faults, Overspeeding
        /// </summary>
        /// <param name="vuNode"></param>
        /// <param name="events"></param>
        /// <param name="scanData"></param>
        /// <param name="actuatorsLog"></param>
        private void AddTrepX3Data(FahreinheitNode vuNode, EventsCollection events, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            // Builds overspeeding, fault and event-record events. Overspeeding records that share
            // a begin time are merged into one event, whose value gains ";purpose" for each extra
            // record. Example: three records at 10:00 with purposes 1, 2 and 3 give one event
            // whose CSV is followed by ";2;3". The two fault lists are grouped the same way by
            // CreateFaultRecordEvents.
            if (vuNode?.TrepX3 == null) return;

            ITrepX3 trepx3 = vuNode.TrepX3;
            Dictionary<DateTime, Event> overspeeding = new Dictionary<DateTime, Event>();
            foreach (VuOverSpeedingEventRecord rec in trepx3.VuOverSpeedingEventRecordList)
            {
                if (overspeeding.TryGetValue(rec.FaultBeginTime, out Event evn))
                {
                    evn.Value += $";{rec.FaultPurpose}";
                    continue;
                }

                Event vuOverspeeding = GetEvent(rec.FaultBeginTime, trepx3.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical, EventSubtypes.OVERSPEEDING);
                vuOverspeeding.Value = rec.ToCSV();
                SetEventSourceInEventForVehicleData(vuOverspeeding, scanData, null);
                // The driver is looked up by the card number in the driver slot at the begin time,
                // not by time as for other events.
                ActuatorsLog.ActuatorItem act = actuatorsLog.Get(rec.CardNumberDriverSlotBegin.FullCardNumber);
                vuOverspeeding.ActuatorIdentity = act?.Actuator?.CurrentIdentification;

                overspeeding.Add(rec.FaultBeginTime, vuOverspeeding);
                events.Add(vuOverspeeding);
            }

            CreateFaultRecordEvents(trepx3, scanData, events, actuatorsLog, trepx3.VuFaultRecordList, EventSubtypes.VuFaultDataBegin);
            CreateFaultRecordEvents(trepx3, scanData, events, actuatorsLog, trepx3.VuEventRecordList, EventSubtypes.VuEventDataBegin);
        }

        /// <summary>
        /// Sorts the given list in place by begin time and emits one event per run of records
        /// sharing a begin time. Empty records are skipped. Example: begin times 10:00, 10:00 and
        /// 11:00 give two events, the first covering two records.
        /// </summary>
        private void CreateFaultRecordEvents(ITrepX3 trepx3, ScanData scanData, EventsCollection events, ActuatorsLog actuatorsLog, List<VuFaultRecord> faultRecordList, EventSubtypes eventSubtype)
        {
            faultRecordList.Sort((x, y) => x.FaultBeginTime.DateValue.CompareTo(y.FaultBeginTime.DateValue));

            for (int i = 0; i < faultRecordList.Count; i++)
            {
                VuFaultRecord faultRecord = faultRecordList[i];
                if (faultRecord.IsEmpty)
                {
                    continue;
                }

                List<VuFaultRecord> repetitions = new List<VuFaultRecord>() { faultRecord };
                // Collects the following records while their begin time equals this one; the loop
                // index advances past them so they are not emitted again.
                while (i < faultRecordList.Count - 1 && faultRecord.FaultBeginTime == faultRecordList[i + 1].FaultBeginTime)
                {
                    repetitions.Add(faultRecordList[i + 1]);
                    i++;
                }

                Event evUnitFault = GetVuFaultRecord(scanData, actuatorsLog, trepx3, repetitions, eventSubtype);
                events.Add(evUnitFault);
            }
        }

        /// <summary>
        /// Builds one event from a group of fault records sharing a begin time. The value is
        /// "types;purposes;durations", each list comma-joined in group order, with durations in
        /// seconds. Example: types 3 and 5, purposes 1 and 1, lasting 60 s and 120 s give
        /// "3,5;1,1;60,120".
        /// </summary>
        private static Event GetVuFaultRecord(ScanData scanData, ActuatorsLog actuatorsLog, ITrepX3 trepx3, List<VuFaultRecord> faultRecordList, EventSubtypes eventSubtype)
        {
            Event evUnitFault = GetEvent(faultRecordList.First().FaultBeginTime, trepx3.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical, eventSubtype);
            SetEventSourceInEventForVehicleData(evUnitFault, scanData, null);
            // The driver is credited by the time of the first record, using the driver-slot log.
            evUnitFault.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, evUnitFault.DateTime);
            string types = string.Join(",", faultRecordList.ToArray().Select(x => ((int)x.FaultType).ToString()));
            string purpose = string.Join(",", faultRecordList.ToArray().Select(x => ((int)x.FaultPurpose).ToString()));
            // The seconds are formatted with the current culture, so fractional values may use a
            // comma.
            string duration = string.Join(",", faultRecordList.ToArray().Select(x => (x.FaultEndTime - x.FaultBeginTime).TotalSeconds.ToString()));
            evUnitFault.Value = types + ";" + purpose + ";" + duration;
            return evUnitFault;
        }

        /// <summary>
        /// One VU_SPEED event per speed block, dated at the block's begin and carrying its CSV.
        /// Each event is credited to the driver logged at that time.
        /// </summary>
        private void AddTrepX4Data(FahreinheitNode vuNode, EventsCollection events, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            ITrepX4 trepx4 = vuNode.TrepX4;
            if (trepx4 != null)
            {
                foreach (VuDetailedSpeedBlockRecord rec in trepx4.VuDetailedSpeedBlockRecordList)
                {
                    Event speed = Event.CreateDeep();
                    speed.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                    speed.EventSubType = EventSubtypes.VU_SPEED;
                    speed.DateTime = rec.SpeedBlockBeginDate;
                    speed.Value = rec.Csv;
                    speed.ValidationState = trepx4.SignatureValidationState;
                    SetEventSourceInEventForVehicleData(speed, scanData, null);
                    speed.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, speed.DateTime);
                    events.Add(speed);
                }
            }
        }

        /// <summary>
        /// Emits one calibration summary for the main vehicle, dated at the first sensor pairing,
        /// with value "SP;approval;serial;record count". It then emits, for each vehicle in the
        /// scan, a VU identification event and a copy of the summary extended with VU details. So n
        /// vehicles give 1 + 2n events.
        /// </summary>
        private void AddTrepX5Data(ITrepX5 trepx5, EventsCollection events, ScanData scanData, Vehicle mainVehicle)
        {
            if (trepx5 != null)
            {
                Event vuCalib = Event.CreateDeep();
                vuCalib.ValidationState = trepx5.SignatureValidationState;
                vuCalib.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                vuCalib.EventSubType = EventSubtypes.VuCalibrationRecord;
                vuCalib.DateTime = trepx5.SensorPaired.SensorPairingDateFirst;
                // Value starts unset, and += on a null string yields the appended text, so the
                // value begins with SP;.
                vuCalib.Value += "SP;";
                vuCalib.Value += trepx5.SensorPaired.SensorApprovalNumber + ";";
                vuCalib.Value += trepx5.SensorPaired.SensorSerialNumber + ";";
                vuCalib.Value += trepx5.VuCalibrationRecordList.Count;
                SetEventSourceInEvent(vuCalib, mainVehicle.EventSource, null);
                vuCalib.ActuatorIdentity = DummyActuator.CurrentIdentification;
                events.Add(vuCalib);

                // the extra evaluation
                string vivalues = GetTrepX5VehicleAdditionalInformation(trepx5);
                // The clone keeps the date and values of the summary; only the subtype changes and
                // VU details are appended.
                Event vuCalibEx = vuCalib.Clone();
                vuCalibEx.EventSubType = EventSubtypes.VuCalibrationRecordExtended;
                vuCalibEx.Value += vivalues;
                vuCalibEx.ActuatorIdentity = vuCalib.Actuator?.CurrentIdentification;

                foreach (Vehicle v in scanData.Vehicles)
                {
                    Event evi = GetVICalibrationRecordEvent(trepx5);
                    evi.EventsourceIdentity = v.EventSource?.CurrentIdentification;
                    events.Add(evi);

                    // Each vehicle gets its own copy, so all vehicles carry the same calibration
                    // data.
                    Event evi2 = vuCalibEx.Clone();
                    evi2.EventsourceIdentity = v.EventSource?.CurrentIdentification;
                    events.Add(evi2);
                }
            }
        }

        /// <summary>
        /// Returns ";manufacturer;part number;serial number". The leading separator lets callers
        /// append it directly to an existing value.
        /// </summary>
        private string GetTrepX5VehicleAdditionalInformation(ITrepX5 trepx5)
        {
            return ";" + trepx5.VuIdentification.VuManufacturerName + ";"
                + trepx5.VuIdentification.VuPartNumber + ";"
                + trepx5.VuIdentification.VuSerialNumber;
        }

        /// <summary>
        /// Builds a VU identification event dated at the software installation date, with value
        /// "VI;" followed by manufacturer, address, part, serial, manufacturing date, software
        /// version and approval number. The vehicle is set by the caller.
        /// </summary>
        private Event GetVICalibrationRecordEvent(ITrepX5 trepx5)
        {
            Event vuCalib = Event.CreateDeep();
            vuCalib.ValidationState = trepx5.SignatureValidationState;
            vuCalib.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
            vuCalib.EventSubType = EventSubtypes.VuCalibrationRecordExtended;
            vuCalib.DateTime = (DateTime)trepx5.VuIdentification.VuSoftwareIdentification.VuSoftInstallationDate;
            vuCalib.Value += "VI;";
            vuCalib.Value += trepx5.VuIdentification.VuManufacturerName + ";";
            vuCalib.Value += trepx5.VuIdentification.VuManufacturerAddress + ";";
            vuCalib.Value += trepx5.VuIdentification.VuPartNumber + ";";
            vuCalib.Value += trepx5.VuIdentification.VuSerialNumber?.ToString() + ";";
            vuCalib.Value += trepx5.VuIdentification.VuManufacturingDate + ";";
            vuCalib.Value += trepx5.VuIdentification.VuSoftwareIdentification.VuSoftwareVersion + ";";
            vuCalib.Value += trepx5.VuIdentification.VuApprovalNumber;
            vuCalib.ActuatorIdentity = DummyActuator.CurrentIdentification;
            return vuCalib;
        }

        /// <summary>
        /// Finds or creates the actuator for a profile record and logs its insertion period. An
        /// empty card number gives the dummy actuator, which is not logged. Otherwise the actuator
        /// already logged at the insertion time is reused, or a temporary one named "tmp_" plus the
        /// driver id is made. Either way a new log entry from the insertion minute to the
        /// withdrawal is added.
        /// </summary>
        private Actuator CreateActuator(ScanData scanData, ActuatorsLog actuatorsLog, FullCardNumber fullCardNumber, DateTime cardInsertionTime, DateTime cardWithdrawalTime)
        {
            Actuator actuator;
            if (fullCardNumber.IsEmpty)
            {
                actuator = DummyActuator;
            }
            else
            {
                actuator = GetActuatorsIdFromActuatorLog(actuatorsLog, cardInsertionTime)?.Actuator;
                if (actuator == null)
                {
                    actuator = Actuator.CreateDeep();
                    actuator.Type = ActuatorTypes.Driver;
                    actuator.CurrentIdentification.Name = "tmp_" + fullCardNumber.CardNumber.DriverIdentification;
                    actuator.CurrentIdentification.Identification = fullCardNumber.NativeNoType;
                    // The vehicle used at the insertion time is dereferenced without a null check,
                    // so one must exist.
                    var vehicle = scanData.GetVehicleUsedInTime(cardInsertionTime);
                    actuator.CurrentIdentification.Comment = "from Vu Sva " + vehicle.Labelling + " " + DateTime.UtcNow.ToShortDateString();
                }

                // The start is truncated to whole minutes: an insertion at 10:15:42 is logged from
                // 10:15:00. A reused actuator gets an additional entry.
                actuatorsLog.Add(cardInsertionTime.AddSeconds(-cardInsertionTime.Second), cardWithdrawalTime, actuator);
            }

            return actuator;
        }

        /// <summary>
        /// Turns the extra record types into Extended events, all marked NotVerified. Speed and
        /// revolution profiles run first because CreateActuator adds log entries that the later
        /// time-based driver lookups in this method can see. High-resolution speed records yield
        /// two events each, and the other lists one event per record.
        /// </summary>
        private void AddSTREPSData(FahreinheitNode vuNode, EventsCollection events, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            Event ev;
            
            STREP11Node spNode = vuNode.GetChildNode<STREP11Node>();
            if (spNode != null)
            {
                foreach (SpeedProfile record in spNode.SpeedProfileList)
                {
                    var driver = CreateActuator(scanData, actuatorsLog, record.FullCardNumberVal, record.CardInsertionTime, record.CardWithdrawalTime);

                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    ev.EventSubType = EventSubtypes.SvaSpeedProfile;
                    ev.DateTime = record.CardInsertionTime;
                    ev.Value = record.Csv;
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = driver.CurrentIdentification;
                    events.Add(ev);
                }
            }
            STREP13Node rpNode = vuNode.GetChildNode<STREP13Node>();
            if (rpNode != null)
            {
                foreach (RevolutionProfile record in rpNode.RevolutionProfileList)
                {
                    var driver = CreateActuator(scanData, actuatorsLog, record.FullCardNumber, record.CardInsertionTime, record.CardWithdrawalTime);

                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    ev.EventSubType = EventSubtypes.SvaRevolutionProfile;
                    ev.DateTime = record.CardInsertionTime;
                    ev.Value = record.Csv;
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = driver.CurrentIdentification;
                    events.Add(ev);
                }
            }
            STREP12Node hrNode = vuNode.GetChildNode<STREP12Node>();
            if (hrNode != null)
            {
                foreach (HighResSpeedRecord record in hrNode.HighResSpeedRecordList)
                {
                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    // The trigger type picks speed-up subtypes when acceleration exceeded the
                    // threshold and slow-down subtypes otherwise.
                    ev.EventSubType = record.HighResTriggerType == HighResTriggerTypes.AccGt3mps2
                        ? EventSubtypes.VU_SUDDENSPEEDUP_PRE
                        : EventSubtypes.VU_SUDDENSLOWDOWN_PRE;
                    // The pre-trigger event is dated one minute before the trigger, and the
                    // post-trigger event at the trigger itself.
                    ev.DateTime = ((DateTime)record.HighResTriggerTime).AddMinutes(-1);
                    ev.Value = record.CsvPre;
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                    events.Add(ev);


                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    ev.EventSubType = record.HighResTriggerType == HighResTriggerTypes.AccGt3mps2
                        ? EventSubtypes.VU_SUDDENSPEEDUP_POST
                        : EventSubtypes.VU_SUDDENSLOWDOWN_POST;
                    ev.DateTime = record.HighResTriggerTime;
                    ev.Value = record.CsvPost;
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                    events.Add(ev);
                }
            }
            STREP14Node ioNode = vuNode.GetChildNode<STREP14Node>();
            if (ioNode != null)
            {
                foreach (AdditionalInputRecord record in ioNode.AdditionalInputRecordList)
                {
                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    // The subtype is offset by the input state; for example, state 2 gives the
                    // subtype two above EXTINPUT.
                    ev.EventSubType = EventSubtypes.EXTINPUT + (byte)record.InputState;
                    ev.DateTime = record.InputStateRecordTime;
                    ev.Value = record.InputState.ToString();
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                    events.Add(ev);
                }
            }
            STREP16Node odoNode = vuNode.GetChildNode<STREP16Node>();
            if (odoNode != null)
            {
                foreach (StateInputAndOdometerRecord record in odoNode.BufferRecordList)
                {
                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    ev.EventSubType = EventSubtypes.ODOMETER_EX;
                    ev.DateTime = record.StateRecordTime;
                    ev.Value = record.HighResolutionTotalVehicleDistance.ToString();
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                    events.Add(ev);
                }
            }
            STREP19Node spNodeEx = vuNode.GetChildNode<STREP19Node>();
            if (spNodeEx != null)
            {
                foreach (VuDetailedSpeedBlockRecord record in spNodeEx.VuDetailedSpeedBlockRecordList)
                {
                    ev = Event.CreateDeep();
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Extended;
                    ev.EventSubType = EventSubtypes.VU_SPEED;
                    ev.DateTime = record.SpeedBlockBeginDate;
                    ev.Value = record.Csv;
                    ev.ValidationState = ValidationStates.NotVerified;
                    SetEventSourceInEventForVehicleData(ev, scanData, null);
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                    events.Add(ev);
                }
            }
        }

        /// <summary>
        /// Gets the driver's calibration events.
        /// Those events are repeated in each vehicle's events list so that we have all calibration data for each vehicle at each date
        /// </summary>
        /// <param name="trepx5"></param>
        /// <param name="scanData"></param>
        /// <param name="events"></param>
        /// <param name="currentVehicle"></param>
        private void GetVuExtendedCalibrationEvents(ITrepX5 trepx5, ScanData scanData, EventsCollection events, Vehicle currentVehicle)
        {
            // Sorting is in place, so the record list stays chronological for AddTrepX5Data too.
            // Each record yields a calibration event, an extended copy, and, on a clock change
            // above ten minutes, an adjusted-time event. Records with a usable plate also resolve
            // or create a vehicle, open usage periods, and close the previous vehicle's use when
            // the plate changes.
            ValidationStates validS = trepx5.SignatureValidationState;
            // Each record adds 100 ms to its event time, so records sharing a calibration time
            // still come out distinct and in order.
            int miliSec = 0;
            trepx5.VuCalibrationRecordList.Sort((x, y) => x.CalibrationRecord.GetCalibrationDateTime().CompareTo(y.CalibrationRecord.GetCalibrationDateTime()));
            string vivalues = GetTrepX5VehicleAdditionalInformation(trepx5);
            string lastLicencePlate = null;
            Vehicle lastCalibrationVehicle = null;
            for (int i = 0; i < trepx5.VuCalibrationRecordList.Count; i++)
            {
                VuCalibrationRecord calibRec = trepx5.VuCalibrationRecordList[i];
                // The event is first tied to the current vehicle and moved to the resolved vehicle
                // further down when the plate is usable.
                Event ev = GetCalibrationEvent(currentVehicle, validS, miliSec, calibRec, out string licencePlate);
                events.Add(ev);

                // A blank number or a plate text containing three question marks leaves the event
                // on the current vehicle and creates no vehicle.
                if (!string.IsNullOrWhiteSpace(calibRec.CalibrationRecord.VehicleRegistrationIdentification.VehicleRegistrationNumber.VehicleRegNumber)
                    && !licencePlate.Contains("???"))
                {
                    // Looks for an existing vehicle with the same VIN and identification bytes;
                    // null means a vehicle has to be derived.
                    Vehicle calibrationVehicle = GetVehicleCalibration(calibRec.CalibrationRecord, scanData.Vehicles);
                    Vehicle vehicle = GetVehicleFromCalibrationRecord(currentVehicle, calibrationVehicle, calibRec, licencePlate);

                    // Only these purposes start a usage period at the calibration time; other
                    // purposes leave periods unchanged.
                    if (calibRec.CalibrationPurpose == DradeVik.Tplus.CalibrationPurpose.seal
                        || calibRec.CalibrationPurpose == DradeVik.Tplus.CalibrationPurpose.faultRepair
                        || calibRec.CalibrationPurpose == DradeVik.Tplus.CalibrationPurpose.otherReason
                        || calibRec.CalibrationPurpose == DradeVik.Tplus.CalibrationPurpose.afterFault
                        || calibRec.CalibrationPurpose == DradeVik.Tplus.CalibrationPurpose.Activation)
                    {
                        scanData.AddVehicleToUsagePeriods(vehicle, calibRec.CalibrationRecord.GetCalibrationDateTime());
                    }

                    if (!vehicle.Equals(currentVehicle))
                    {
                        // Vehicles other than the VU's own take their active flag from the
                        // settings.
                        vehicle.IsActive = ParserSettings.CreateOldVehiclesAsActive;
                    }

                    if (calibrationVehicle == null)
                    {
                        // For the first vehicle ever added, its first use is pulled back to the
                        // earliest calibration time when it started later.
                        if (scanData.Vehicles.Count == 0)
                        {
                            var firstCalibrationTime = trepx5.VuCalibrationRecordList.First().CalibrationRecord.GetCalibrationDateTime();
                            if (vehicle.FirstUse > firstCalibrationTime)
                            {
                                vehicle.FirstUse = firstCalibrationTime;
                                vehicle.EventSource.CurrentIdentification.ValidFrom = firstCalibrationTime;
                            }
                        }

                        scanData.Vehicles.Add(vehicle);
                        scanData.AddVehicleToEventSourcesLists(vehicle);
                    }

                    // Runs when the plate differs from that of the previous usable record,
                    // compared case-insensitively.
                    if (lastLicencePlate != null)
                    {
                        if (!licencePlate.Equals(lastLicencePlate, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // GetVehicleFromCalibrationRecord resets LastUse to 2106, so this
                            // normally holds. The previous vehicle then ends one second before
                            // this calibration. Example: plate A calibrated in January and plate B
                            // in June makes A's last use one second before B's calibration.
                            if (lastCalibrationVehicle.LastUse > vehicle.FirstUse)
                            {
                                lastCalibrationVehicle.LastUse = calibRec.CalibrationRecord.GetCalibrationDateTime().AddSeconds(-1);
                                lastCalibrationVehicle.EventSource.CurrentIdentification.ValidUntil = vehicle.EventSource.CurrentIdentification.ValidFrom;
                            }

                            if (calibrationVehicle != null)
                            {
                                // A matched vehicle still on the 1970 default gets a first use 100
                                // ms after the previous vehicle's.
                                if (calibrationVehicle.FirstUse.Year == 1970)
                                {
                                    calibrationVehicle.FirstUse = lastCalibrationVehicle.FirstUse.AddMilliseconds(100);
                                }
                            }
                        }
                    }

                    ev.EventsourceIdentity = vehicle.EventSource.CurrentIdentification;
                    lastLicencePlate = licencePlate;
                    lastCalibrationVehicle = vehicle;
                }

                Event evE = ev.Clone();
                evE.EventSubType = EventSubtypes.VuCalibrationRecordExtended;
                // The calibration time is formatted with the current culture, then the VU details
                // are appended.
                evE.Value += String.Format(";{0};{1}", calibRec.CalibrationRecord.GetCalibrationDateTime(), vivalues);
                events.Add(evE);

                if (calibRec.CalibrationRecord.NewTimeValue.Year < 2106)
                {
                    TimeSpan diff = calibRec.CalibrationRecord.NewTimeValue - calibRec.CalibrationRecord.OldTimeValue;
                    // Only clock changes of more than ten minutes either way count. Example: old
                    // 08:00 and new 08:12 give a difference of 12 min and an event at 08:12;
                    // exactly 10 min gives none.
                    if (diff > new TimeSpan(0, 10, 0) || diff < new TimeSpan(0, -10, 0))
                    {
                        Event evt = evE.Clone();
                        evt.EventSubType = EventSubtypes.VuCalibrationNewAdjustedTime;
                        evt.DateTime = calibRec.CalibrationRecord.NewTimeValue;
                        events.Add(evt);
                    }
                }

                // The offset grows for every record, including those without a usable plate.
                miliSec += 100;
            }
        }

        /// <summary>
        /// Builds the base calibration event and returns the plate text through licencePlate for
        /// the caller's vehicle matching.
        /// </summary>
        private Event GetCalibrationEvent(Vehicle currentVehicle, ValidationStates validS, int miliSec, VuCalibrationRecord calibrationRecord, out string licencePlate)
        {
            Event ev = Event.CreateDeep();
            ev.ValidationState = validS;
            ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
            ev.EventSubType = EventSubtypes.VuCalibrationRecord;
            ev.DateTime = calibrationRecord.CalibrationRecord.GetCalibrationDateTime().AddMilliseconds(miliSec);
            licencePlate = calibrationRecord.CalibrationRecord.VehicleRegistrationIdentification.ToString();
            ev.Value = GetCalibrationRecordValue(calibrationRecord, licencePlate);
            ev.EventsourceIdentity = currentVehicle.EventSource.CurrentIdentification;
            ev.ActuatorIdentity = DummyActuator.CurrentIdentification;
            return ev;
        }

        private static Vehicle GetVehicleCalibration(CalibrationRecord calibration, VehiclesCollection vehicles)
        {
            // The first vehicle that matches both VIN and registration bytes wins.
            return vehicles.FirstOrDefault(x => IsVehicleSame(x, calibration.VehicleIdentificationNumber, calibration.VehicleRegistrationIdentification.Native));
        }

        private static bool IsVehicleSame(Vehicle vehicle, string vIN, byte[] vehicleRegistrationId)
        {
            // Both the VIN and the raw identification bytes must match; the same plate with
            // another VIN counts as a different vehicle.
            return vehicle.HasSameVehicleIdentificationNumber(vIN) && ByteArrayComparer.Compare(vehicle.EventSource.CurrentIdentification.Identification, vehicleRegistrationId);
        }

        /// <summary>
        /// Resolves the vehicle for a calibration record and refreshes it from the record. The
        /// parameter named currentVehicle is the matched existing vehicle and may be null; in that
        /// case the VU's main vehicle is used when it matches, otherwise a new vehicle is built
        /// from the record's plate. The VIN, validity end, last use and odometer are then
        /// overwritten.
        /// </summary>
        private static Vehicle GetVehicleFromCalibrationRecord(Vehicle mainVehicle, Vehicle currentVehicle, VuCalibrationRecord calibrationRecord, string identification)
        {
            if (currentVehicle == null)
            {
                if (IsVehicleSame(mainVehicle, calibrationRecord.CalibrationRecord.VehicleIdentificationNumber, calibrationRecord.CalibrationRecord.VehicleRegistrationIdentification.Native))
                {
                    currentVehicle = mainVehicle;
                }
                else
                {
                    currentVehicle = Vehicle.CreateDeep();
                    currentVehicle.SetNewRegistrationNumber(calibrationRecord.CalibrationRecord.VehicleRegistrationIdentification.Native);
                    currentVehicle.SetCountryOfEstablishmentFromRegistration();
                    currentVehicle.SetTachographType(TachographTypes.DigitalTacho);
                    currentVehicle.EventSource.CurrentIdentification.LastCollectionDateTime = null;
                    // The label and event source name are both the plate text from the record.
                    currentVehicle.Labelling = currentVehicle.EventSource.Name = identification;
                }
            }

            currentVehicle.EventSource.CurrentIdentification.VehicleIdentificationNumber = currentVehicle.IdentificationNumber = calibrationRecord.CalibrationRecord.VehicleIdentificationNumber;

            DateTime firstUse = calibrationRecord.CalibrationRecord.GetCalibrationDateTime();
            // First use is taken from the calibration only while the identification still holds
            // the initial date and the calibration year is before 2106.
            if (currentVehicle.EventSource.CurrentIdentification.ValidFrom == ActuatorsIdentifications.InitialDateTime
                && firstUse.Year < 2106)
            {
                currentVehicle.EventSource.CurrentIdentification.ValidFrom = firstUse;
                currentVehicle.FirstUse = firstUse;
            }
            currentVehicle.EventSource.CurrentIdentification.ValidUntil = calibrationRecord.CalibrationRecord.NextCalibrationDate;
            // Last use is reset to the open 2106 bound, so a later plate change can close it.
            currentVehicle.LastUse = new DateTime(2106, 1, 1);
            // A new odometer value at or above 0xFFFFFF is replaced by the old value.
            currentVehicle.Odometer = calibrationRecord.CalibrationRecord.NewOdometerValue < 0xFFFFFF ? calibrationRecord.CalibrationRecord.NewOdometerValue : calibrationRecord.CalibrationRecord.OldOdometerValue;

            return currentVehicle;
        }

        /// <summary>
        /// Returns 17 semicolon-separated fields, starting with the literal CA and ending with the
        /// plate text. Expiry and next calibration dates use the sortable "s" format, while the new
        /// time uses the current culture's default format.
        /// </summary>
        private static string GetCalibrationRecordValue(VuCalibrationRecord calibrationRecord, string identification)
        {
            StringBuilder csv = new StringBuilder();
            csv.Append("CA;");
            csv.Append(calibrationRecord.WorkshopName + ";");
            csv.Append(calibrationRecord.WorkshopAddress + ";");
            csv.Append(calibrationRecord.WorkshopCardNumber?.ToString() + ";");
            csv.Append(calibrationRecord.WorkshopCardExpiryDate.ToString("s") + ";");
            csv.Append(calibrationRecord.CalibrationPurpose.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.NewTimeValue.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.NextCalibrationDate.ToString("s") + ";");
            csv.Append(calibrationRecord.CalibrationRecord.OldOdometerValue.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.NewOdometerValue.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.AuthorisedSpeed.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.KConstantOfRecordingEquipment.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.LTyreCircumference.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.TyreSize + ";");
            csv.Append(calibrationRecord.CalibrationRecord.WVehicleCharacteristicConstant.ToString() + ";");
            csv.Append(calibrationRecord.CalibrationRecord.VehicleIdentificationNumber + ";");
            csv.Append(identification);
            return csv.ToString();
        }

        private void AddVuActivities(ScanData scanData, List<ITrepX2> trep2List, EventsCollection events, ActuatorsLog actuatorsLog, ActuatorsLog actuatorsCoDriverLog, DateTime? downloadDtime)
        {
            // Counts day records whose signature is below Valid to decide whether they may be
            // skipped.
            int countInvalidIseCard = trep2List.Count(x => x.SignatureValidationState < ValidationStates.Valid);

            bool allowErrorsforT2 = false;
            int nrAllowedErrorsT2 = ParserSettings.NrAllowedErrorsTrep2;
            // Skipping is allowed only when the setting is positive and the count stays within it.
            // Example: with a limit of 2, two bad days are ignored, but three bad days are all
            // processed.
            if (nrAllowedErrorsT2 > 0 && countInvalidIseCard <= nrAllowedErrorsT2)
                allowErrorsforT2 = true;

            foreach (ITrepX2 trep2Item in trep2List)
            {
                if (trep2Item.SignatureValidationState < ValidationStates.Valid && allowErrorsforT2)
                {
                    // A skipped day is recorded as ignored instead of producing events.
                    AddIgnoredNode(scanData, trep2Item);
                }
                else
                {
                    // Days whose midnight odometer is at or above 0xFFFFFF are skipped entirely:
                    // no activities and no odometer event.
                    if (trep2Item.OdometerValueMidnight >= 0xFFFFFF)
                        continue;
                    AddVuActivities2(events, trep2Item, scanData, actuatorsLog, actuatorsCoDriverLog);

                    // The day is mapped to the vehicle used at 23:59, which must exist because it
                    // is dereferenced at once.
                    Vehicle vehiclex = scanData.GetVehicleUsedInTime(trep2Item.CurrentDateTime.DateValue.Date.AddHours(23).AddMinutes(59));
                    vehiclex.EventSource.CurrentIdentification.HasRef = 1;

                    Event evOdometer = Event.CreateDeep();
                    evOdometer.DateTime = trep2Item.CurrentDateTime.DateValue.Date.AddHours(23).AddMinutes(59);
                    // The end-of-day odometer moves to the download time when the download falls
                    // earlier, for example at 14:30 on the last day, and then uses the ODOMETER_CD
                    // subtype.
                    if (downloadDtime != null && evOdometer.DateTime >= downloadDtime)
                    {
                        evOdometer.DateTime = (DateTime)downloadDtime;
                        evOdometer.EventSubType = EventSubtypes.ODOMETER_CD;
                    }
                    else
                    {
                        evOdometer.EventSubType = EventSubtypes.ODOMETER;
                    }

                    // The vehicle's odometer and last use follow the latest day seen, or the first
                    // day while last use is still at the 2106 bound.
                    if (evOdometer.DateTime > vehiclex.LastUse || vehiclex.LastUse.Year >= 2106)
                    {
                        vehiclex.Odometer = trep2Item.OdometerValueMidnight;
                        vehiclex.LastUse = evOdometer.DateTime;
                    }
                    evOdometer.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                    evOdometer.Value = trep2Item.OdometerValueMidnight.ToString();
                    evOdometer.ValidationState = trep2Item.SignatureValidationState;
                    evOdometer.EventsourceIdentity = vehiclex.EventSource.CurrentIdentification;
                    // The driver at that time is marked as having inserted events.
                    evOdometer.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, evOdometer.DateTime, true);
                    events.Add(evOdometer);
                }
            }
        }

        /// <summary>
        /// Records a skipped day under the day-block id of the card generation. Unknown generations
        /// use the first-generation id.
        /// </summary>
        private static void AddIgnoredNode(ScanData scanData, ITrepX2 trep2Item)
        {
            TachographBaseTypes.Enums.TREPID trepId;
            switch (scanData.Generation)
            {
                case DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version1:
                    trepId = TachographBaseTypes.Enums.TREPID.TREP_02h;
                    break;
                case DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version2:
                    trepId = TachographBaseTypes.Enums.TREPID.TREP_22h;
                    break;
                case DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version3:
                    trepId = TachographBaseTypes.Enums.TREPID.TREP_32h;
                    break;
                default:
                    trepId = TachographBaseTypes.Enums.TREPID.TREP_02h;
                    break;
            }

            scanData.AddIgnoredDataNode(trepId, trep2Item.CurrentDateTime.DateValue, IgnoredDataReason.InvalidSignature);
        }

        private void AddVuActivities2(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog, ActuatorsLog actuatorsCoDriverLog)
        {
            // Card insertions run first because they fill both logs; the remaining steps look up
            // the driver for their events in those logs.
            AddCardInsertWidthdrawals(events, dataNode, scanData, actuatorsLog, actuatorsCoDriverLog);
            AddVuSpecificConditions(events, dataNode, scanData, actuatorsLog);
            AddVuActivityChangeInfo(events, dataNode, scanData, actuatorsLog, actuatorsCoDriverLog);
            AddVuPlaceEntry(events, dataNode, scanData, actuatorsLog);
            AddGnssAccumulatedDriving(events, dataNode, scanData, actuatorsLog);
            AddBorderCrossings(events, dataNode, scanData, actuatorsLog);
            AddLoadUnloads(events, dataNode, scanData, actuatorsLog);
        }

        /// <summary>
        /// One load or unload event per record, credited by time and carrying the operation type,
        /// the co-driver card bytes, the GNSS place and the odometer. A null list adds nothing.
        /// </summary>
        private void AddLoadUnloads(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            if (dataNode?.VuLoadUnloadRecordList == null)
                return;

            foreach (var luRec in dataNode.VuLoadUnloadRecordList)
            {
                Event vuLoadUnload = Event.CreateDeep();
                vuLoadUnload.DateTime = luRec.TimeStamp;
                SetEventSourceInEventForVehicleData(vuLoadUnload, scanData, null);
                vuLoadUnload.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                vuLoadUnload.ValidationState = dataNode.SignatureValidationState;
                vuLoadUnload.EventSubType = EventSubtypes.LoadUnloadOperation;
                vuLoadUnload.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, vuLoadUnload.DateTime);
                vuLoadUnload.LoadUnloadOperation = new EventLoadUnloadOperation()
                {
                    OperationType = luRec.OperationType,
                    CardNumberCoDriver = luRec.CardNumberAndGenCoDriverSlot?.FullCardNumber.Native,
                };
                // The GNSS place of each record is dereferenced, so it must be present.
                vuLoadUnload.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(luRec.GnssPlaceAuth, luRec.TimeStamp, null);
                vuLoadUnload.GnssPlaces.VehicleOdometer = luRec.VehicleOdometerValue;

                events.Add(vuLoadUnload);
            }
        }

        /// <summary>
        /// One border crossing event per record, dated at its GNSS time, with the countries left
        /// and entered. A null list adds nothing.
        /// </summary>
        private void AddBorderCrossings(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            if (dataNode?.VuBorderCrossingList == null)
                return;

            foreach (var bcRec in dataNode.VuBorderCrossingList)
            {
                Event vuBorderCrossing = Event.CreateDeep();
                vuBorderCrossing.DateTime = bcRec.GnssPlaceAuth.TimeStamp;
                SetEventSourceInEventForVehicleData(vuBorderCrossing, scanData, null);
                vuBorderCrossing.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                vuBorderCrossing.ValidationState = dataNode.SignatureValidationState;
                vuBorderCrossing.EventSubType = EventSubtypes.VEHICLEUNITBORDER;
                vuBorderCrossing.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, vuBorderCrossing.DateTime);
                vuBorderCrossing.BorderCrossing = new EventBorderCrossing()
                {
                    CardNumberCoDriver = bcRec.CardNumberAndGenCoDriverSlot?.FullCardNumber.Native,
                    CountryEntered = bcRec.CountryEntered,
                    CountryLeft = bcRec.CountryLeft,
                };
                vuBorderCrossing.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(bcRec.GnssPlaceAuth, bcRec.GnssPlaceAuth.TimeStamp, null);
                vuBorderCrossing.GnssPlaces.VehicleOdometer = bcRec.VehicleOdometerValue;
                events.Add(vuBorderCrossing);
            }
        }

        /// <summary>
        /// Processes the day's card insertion records. Each card gets a driver, reused when the
        /// ScanData already holds one with that card id. Each record yields an insertion event and
        /// a withdrawal event. The period is written to the driver-slot or co-driver-slot log,
        /// starting at the insertion minute and ending at the withdrawal time as corrected for
        /// overlaps.
        /// </summary>
        private void AddCardInsertWidthdrawals(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog, ActuatorsLog actuatorsCoDriverLog)
        {
            for (int i = 0; i < dataNode.VuCardIWRecordList.Count; i++)
            {
                var insertWithdraw = dataNode.VuCardIWRecordList[i];
                Actuator tmpActuator = Actuator.CreateDeep();
                tmpActuator.Type = ActuatorTypes.Driver;
                tmpActuator.CurrentIdentification.Name = insertWithdraw.CardHolderName.ToString();
                tmpActuator.CurrentIdentification.Identification = insertWithdraw.FullCardNumber.FullCardNumber.NativeNoType;
                tmpActuator.CurrentIdentification.ValidUntil = insertWithdraw.CardExpiryDate;

                // The start is derived as five years before expiry, plus 1 s and 20 ms. Example:
                // expiry at 23:59:59 gives a start five years earlier at 00:00:00.020 of the next
                // day.
                tmpActuator.CurrentIdentification.ValidFrom = insertWithdraw.CardExpiryDate.AddYears(-5).AddSeconds(1).AddMilliseconds(20);
                // Uses the first usage period, which must exist, or First throws.
                tmpActuator.CurrentIdentification.Comment = "from Vu " + scanData.VehicleUsagePeriods.First().Value.Labelling + " " + DateTime.UtcNow.ToShortDateString();

                // Drivers are matched by card id, so one card used on many days gives one driver.
                var dbDriver = scanData.Drivers.FindByCardId(tmpActuator.IdentityNumber).FirstOrDefault();
                if (dbDriver == null)
                {
                    dbDriver = CreateDriver(insertWithdraw, tmpActuator);
                    scanData.Drivers.Add(dbDriver);
                }

                Event evInsertCard = GetEvent(insertWithdraw.CardInsertionTime, dataNode.SignatureValidationState,
                    DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical, EventSubtypes.VU_CARD_INSERT_WITHDRAW);
                SetEventSourceInEventForVehicleData(evInsertCard, scanData, null);
                evInsertCard.Value = insertWithdraw.VehicleOdometerValueAtInsertion.ToString();
                evInsertCard.ActuatorIdentity = dbDriver.Actuator.CurrentIdentification;
                evInsertCard.VuCardIWRecord = GetEventVuCardInsertRecord(insertWithdraw);

                // The withdrawal time may still be moved by the overlap check below, before it is
                // logged.
                Event evWithDrawCard = GetEvent(insertWithdraw.CardWithdrawalTime, dataNode.SignatureValidationState,
                    DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical, EventSubtypes.CARDWITHDRAW);
                SetEventSourceInEventForVehicleData(evWithDrawCard, scanData, null);
                evWithDrawCard.Value = insertWithdraw.VehicleOdometerValueAtWithdrawal.ToString();
                evWithDrawCard.ActuatorIdentity = dbDriver.Actuator.CurrentIdentification;

                // GEN1: corrects data sets with overlapping times
                DetectOverlappingOfNextCardInsert(dataNode.VuCardIWRecordList, i, evWithDrawCard);

                // Store card start and end time in actuatorsLog
                if (insertWithdraw.CardSlotNumber == CardSlotNumber.CoDriverSlot)
                {
                    // Co-driver slot events get their own subtypes and go to the co-driver log, so
                    // driver-slot lookups never see them.
                    evInsertCard.EventSubType = EventSubtypes.INSCARD2;
                    evWithDrawCard.EventSubType = EventSubtypes.WDCARD2;
                    actuatorsCoDriverLog.Add(evInsertCard.DateTime.AddSeconds(-evInsertCard.DateTime.Second), evWithDrawCard.DateTime, dbDriver.Actuator);
                }
                else
                {
                    actuatorsLog.Add(evInsertCard.DateTime.AddSeconds(-evInsertCard.DateTime.Second), evWithDrawCard.DateTime, dbDriver.Actuator);
                }

                events.Add(evInsertCard);
                events.Add(evWithDrawCard);

            }
        }

        /// <summary>
        /// Looks for the next record in the same slot after currentIndex, in list order. When that
        /// card was inserted before this one was withdrawn, the withdrawal event moves to one
        /// second before that insertion, and the original time is appended to its value. Example: a
        /// withdrawal at 18:00:00 and a next insertion at 17:45:00 give an event at 17:44:59 with
        /// ";yyyyMMdd 18:00:00" added. Returns whether it moved the event.
        /// </summary>
        private bool DetectOverlappingOfNextCardInsert(List<VuCardIWRecord> records, int currentIndex, Event evntWithdrawal)
        {
            var currentRecord = records[currentIndex];
            VuCardIWRecord nextRecord = null;
            for (int i = currentIndex + 1; i < records.Count; i++)
            {
                if (records[i].CardSlotNumber == currentRecord.CardSlotNumber)
                {
                    nextRecord = records[i];
                    break;
                }
            }

            if (nextRecord is not null)
            {
                if (nextRecord.CardInsertionTime < currentRecord.CardWithdrawalTime)
                {
                    evntWithdrawal.DateTime = nextRecord.CardInsertionTime.AddSeconds(-1);
                    evntWithdrawal.Value += ";" + currentRecord.CardWithdrawalTime.ToString("yyyyMMdd HH:mm:ss");
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds a driver from the card holder name. The surname is prefixed with "? " unless
        /// police control or the licence flag says otherwise.
        /// </summary>
        private static Driver CreateDriver(VuCardIWRecord insertWithdraw, Actuator tmpActuator)
        {
            var driver = Driver.CreateDeep();
            driver.FirstName = insertWithdraw.CardHolderName.HolderFirstNames;
            if (LicenceFlags.IsPoliceControl || LicenceFlags.CreateVehicleDriversWithoutQuestionMark)
            {
                driver.SurName = insertWithdraw.CardHolderName.HolderSurname;
            }
            else
            {
                driver.SurName = "? " + insertWithdraw.CardHolderName.HolderSurname;
            }

            driver.CardName = tmpActuator.Name;
            driver.Actuator = tmpActuator;
            return driver;
        }

        /// <summary>
        /// Returns the identification of the actuator logged at the given time, or null when no
        /// entry covers it. When asked, it also marks that entry as having inserted events.
        /// </summary>
        private static ActuatorsIdentifications GetActuatorsIdFromActuatorLog(ActuatorsLog actuatorsLog, DateTime datetime, bool setHasInsertedEvents = false)
        {
            var aid = actuatorsLog.GetActuatorItemAtGivenTime(datetime);
            if (aid != null)
            {
                if (setHasInsertedEvents)
                    aid.HasInsertedEvents = true;
                return aid.Actuator.CurrentIdentification;
            }
            return null;
        }

        /// <summary>
        /// Turns the VU's specific conditions into events credited by time. The loop stops at the
        /// first record with a type of 0 or below, so any later records are ignored.
        /// </summary>
        private void AddVuSpecificConditions(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            foreach (SpecificConditionRecord specNode in dataNode.VuSpecificConditionsList)
            {
                if (specNode.SpecificConditionType <= 0)
                {
                    break;
                }
                Event ev = BuildSpecificCondition(specNode);
                ev.ValidationState = dataNode.SignatureValidationState;
                ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                SetEventSourceInEventForVehicleData(ev, scanData, null);

                // Example: an end at 10:15:30 is looked up at 10:14:59, the last second of the
                // previous minute.
                if (ev.EventSubType == EventSubtypes.RESTRICTEDCONTROL_VU)
                {
                    // restricted begin and end is set 1s after to avoid overlap with readCard/vu download 
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime.AddSeconds(-ev.DateTime.Second - 1));
                }
                else
                {
                    ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                }

                events.Add(ev);
            }
        }

        /// <summary>
        /// Turns the day's activity changes into events, one timeline per slot. Events are dated at
        /// the day's date plus the change time. An event at the same time as the previous event in
        /// its slot moves one second later. Manual entries get no driver; other events are credited
        /// through the slot's log.
        /// </summary>
        private void AddVuActivityChangeInfo(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog, ActuatorsLog actuatorsCoDriverLog)
        {
            Event lastEvent = null;
            Event lastEventCodriver = null;
            foreach (ActivityChangeInfo activChange in dataNode.VuActivityChangeInfoList)
            {
                Event ev = Event.CreateDeep();
                ev.DateTime = dataNode.CurrentDateTime.DateValue.Date.Add(activChange.Time);
                SetEventSourceInEventForVehicleData(ev, scanData, null);
                ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                ev.ValidationState = dataNode.SignatureValidationState;
                // The subtype comes from the change's bitmap through GetSubType.
                ev.EventSubType = GetSubType(activChange);

                if (activChange.Slot == ActivitiySlot.Driver)
                {
                    // Only the immediately preceding event of the same slot, after its own shift,
                    // is compared.
                    if (lastEvent?.DateTime == ev.DateTime)
                        ev.DateTime = lastEvent.DateTime.AddSeconds(1);

                    lastEvent = ev;
                    if (ev.EventSubType != EventSubtypes.MANUALWORKOFF
                        && ev.EventSubType != EventSubtypes.MANUALWORKON
                        && ev.EventSubType != EventSubtypes.MANUALDRIVEON)
                    {
                        ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime, true);
                    }
                }
                else
                {
                    if (lastEventCodriver?.DateTime == ev.DateTime)
                        ev.DateTime = lastEventCodriver.DateTime.AddSeconds(1);

                    lastEventCodriver = ev;
                    if (ev.EventSubType != EventSubtypes.MANUALWORKOFFCO
                        && ev.EventSubType != EventSubtypes.MANUALWORKONCO
                        && ev.EventSubType != EventSubtypes.MANUALDRIVEONCO)
                    {
                        ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsCoDriverLog, ev.DateTime, true);
                    }
                }
                events.Add(ev);
            }
        }

        /// <summary>
        /// Turns place records into entry or exit events with value "country;region;odometer".
        /// Entry types not listed below keep the subtype set by CreateDeep. GNSS data is added only
        /// when the record has it.
        /// </summary>
        private void AddVuPlaceEntry(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            foreach (VuPlaceDailyWorkPeriodRecord placeEntry in dataNode.VuPlaceDailyWorkPeriodRecordList)
            {
                Event ev = Event.CreateDeep();
                ev.DateTime = (DateTime)placeEntry.Place.EntryTime;
                SetEventSourceInEventForVehicleData(ev, scanData, null);
                ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                ev.ValidationState = dataNode.SignatureValidationState;
                switch (placeEntry.Place.EntryTypeDailyWorkPeriod)
                {
                    case DradeVik.Tplus.EntryTypeDailyWorkPeriod.Begin_related_time_card_insertion_time_or_time_of_entry:
                    case DradeVik.Tplus.EntryTypeDailyWorkPeriod.Begin_related_time_manually_entered_start_time:
                    case DradeVik.Tplus.EntryTypeDailyWorkPeriod.Begin_related_time_assumed_by_VU:
                        ev.EventSubType = EventSubtypes.DRIVERENTRYTIME;
                        break;
                    case DradeVik.Tplus.EntryTypeDailyWorkPeriod.End_related_time_card_withdrawal_time_or_time_of_entry:
                    case DradeVik.Tplus.EntryTypeDailyWorkPeriod.End_related_time_manually_entered_end_of_work_period:
                    case DradeVik.Tplus.EntryTypeDailyWorkPeriod.End_related_time_assumed_by_VU:
                        ev.EventSubType = EventSubtypes.DRIVEREXITTIME;
                        break;
                }

                ev.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, ev.DateTime);
                ev.Value = string.Format("{0};{1};{2}", placeEntry.Place.DailyWorkPeriodCountry,
                        placeEntry.Place.DailyWorkPeriodRegion, placeEntry.Place.VehicleOdometerValue);
                if (placeEntry.Place.EntryGNSSPlaceRecord != null)
                {
                    ev.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(placeEntry.Place.EntryGNSSPlaceRecord, placeEntry.Place.EntryTime, null);
                    ev.GnssPlaces.VehicleOdometer = placeEntry.Place.VehicleOdometerValue;
                }

                events.Add(ev);
            }
        }

        /// <summary>
        /// Turns accumulated-driving records into ODOMETER_GNSS events with GNSS place and
        /// odometer. A null list adds nothing. The value names the co-driver card when one is
        /// present and otherwise stays unset.
        /// </summary>
        private void AddGnssAccumulatedDriving(EventsCollection events, ITrepX2 dataNode, ScanData scanData, ActuatorsLog actuatorsLog)
        {
            if (dataNode?.GnssAccumulatedDrivingRecordList == null) return;

            foreach (VuGnssAccumulatedDrivingRecord gacRecord in dataNode.GnssAccumulatedDrivingRecordList)
            {
                Event gad = Event.CreateDeep();
                gad.DateTime = (DateTime)gacRecord.TimeStamp;
                SetEventSourceInEventForVehicleData(gad, scanData, null);
                gad.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Technical;
                gad.ValidationState = dataNode.SignatureValidationState;
                gad.EventSubType = EventSubtypes.ODOMETER_GNSS;
                gad.ActuatorIdentity = GetActuatorsIdFromActuatorLog(actuatorsLog, gad.DateTime);
                if (gacRecord.CardNumberCodriverSlot != null)
                {
                    gad.Value = "codriver:" + gacRecord.CardNumberCodriverSlot.FullCardNumber;
                }

                gad.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(gacRecord.GnssPlaceAuthRecord, gacRecord.TimeStamp, null);
                gad.GnssPlaces.VehicleOdometer = gacRecord.VehicleOdometerValue;

                events.Add(gad);
            }
        }

        /// <summary>
        /// Reads all events of a driver or workshop card. Dates and a possible cut are worked out
        /// first, then vehicles per generation, then events per generation. For a Version2 or later
        /// card the second-generation events are merged with the first-generation ones, and both
        /// vehicle lists are joined. The result is sorted by time and replaces the ScanData's
        /// events and vehicles.
        /// </summary>
        private void GetCardEvents(ScanData scanData, CardNode cardNode, ReferenceTypes refType, Actuator baseActuator, DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion gen)
        {
            EF0505VehiclesUsedNode vehiclesUsedGen1 = cardNode.GetChildNodeGen1<EF0505VehiclesUsedNode>();
            EF0505VehiclesUsedNode vehiclesUsedGen2 = cardNode.GetChildNodeGen2<EF0505VehiclesUsedNode>();
            EF0530LoadTypeEntries loadTypeEntriesNode = cardNode.GetChildNodeGen2<EF0530LoadTypeEntries>();

            var ecGen1 = new EventsCollection();
            var ecGen2 = new EventsCollection();

            bool needsCut;
            DateTime? irrelevantBefore;
            CalcFirstAndLastDates(scanData, cardNode, vehiclesUsedGen1, vehiclesUsedGen2, out needsCut, out irrelevantBefore);

            // Vehicles are filtered by the cut date only when the vehicle list needs a cut, while
            // events below are filtered whenever a cut date exists.
            GetVehiclesFromCardNode(scanData, baseActuator, gen, vehiclesUsedGen1, vehiclesUsedGen2, loadTypeEntriesNode, ecGen1, ecGen2, needsCut ? irrelevantBefore : null,
                out var vehiclesGen1, out var vehiclesGen2);

            // Without a first-generation vehicles-used EF, the first-generation events are left
            // empty.
            var jointEvents = vehiclesUsedGen1 == null ?
                new EventsCollection() :
                GetCardEvents(scanData, cardNode, DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version1, baseActuator, vehiclesGen1, ecGen1, irrelevantBefore);

            if (gen >= DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version2)
            {
                var ec = vehiclesUsedGen2 == null ?
                    new EventsCollection() :
                    GetCardEvents(scanData, cardNode, gen, baseActuator, vehiclesGen2, ecGen2, irrelevantBefore);
                // Events are merged into the second-generation collection, which then becomes the
                // joint list.
                ec.Merge(jointEvents);
                jointEvents = ec;

                // The first-generation list is extended in place and is the one stored in the
                // ScanData.
                vehiclesGen1.AddRange(vehiclesGen2);
            }

            // The last date is recalculated from the events only while it still holds the 2106
            // default.
            bool lastDateIsDefault = scanData.DateLast.Year == 2106;

            jointEvents.Sort((x, y) => x.DateTime.CompareTo(y.DateTime));

            scanData.SetEvents(jointEvents, calcDateLast: lastDateIsDefault);
            scanData.Vehicles = vehiclesGen1;
        }

        private void CalcFirstAndLastDates(ScanData scanData, CardNode cardNode, EF0505VehiclesUsedNode nodeVehiclesGen1, EF0505VehiclesUsedNode nodeVehiclesGen2, out bool cardVehicleRecordListNeedsCut, out DateTime? skipDataPreviousToThisDate)
        {
            // Activity records come from the first-generation EF, or the second-generation one
            // when the first is missing; vehicle records are chosen the same way.
            List<CardActivityDailyRecord> cardActivityDailyRecordList = cardNode.GetChildNodeGen1<EF0504DriverActivityDataNode>()?.CardActivityDailyRecordList;
            cardActivityDailyRecordList ??= cardNode.GetChildNodeGen2<EF0504DriverActivityDataNode>()?.CardActivityDailyRecordList;
            List<CardVehicleRecord> cardVehicleRecordList = nodeVehiclesGen1?.CardVehicleRecordList;
            cardVehicleRecordList ??= nodeVehiclesGen2?.CardVehicleRecordList;

            // Determine the start date.
            GetCardFirstAndLastDates(cardActivityDailyRecordList, cardVehicleRecordList, out DateTime? firstDate, out DateTime? lastDate, out cardVehicleRecordListNeedsCut);

            // These dates feed DateFirst and DateLast, which SetScanDates later reads.
            scanData.SetFirstAndLastDates(firstDate, lastDate);

            skipDataPreviousToThisDate = null;
            // Since | binds tighter than &&, this reads: a first-generation EF exists, and it is
            // wrapped or the list needs a cut. The cut date is also used only when the settings
            // exist and do not ask to keep earlier events.
            if ((nodeVehiclesGen1 != null && nodeVehiclesGen1.IsWrapped | cardVehicleRecordListNeedsCut)
                && ParserSettings != null
                && !ParserSettings.IncludeEventsPreviousToGen1Data
                )
            {
                skipDataPreviousToThisDate = firstDate;
            }
        }

        /// <summary>
        /// Determines the first and last dates of the card data
        /// </summary>
        /// <param name="cardActivityDailyRecordList"></param>
        /// <param name="cardVehicleRecordList"></param>
        /// <param name="firstDate"></param>
        /// <param name="lastDate"></param>
        /// <param name="cardVehicleRecordListNeedsCut"></param>
        private static void GetCardFirstAndLastDates(List<CardActivityDailyRecord> cardActivityDailyRecordList, List<CardVehicleRecord> cardVehicleRecordList,
            out DateTime? firstDate, out DateTime? lastDate, out bool cardVehicleRecordListNeedsCut)
        {
            // The first date is the earliest vehicle first use, and the last date the latest last
            // use. When activities begin on a later day than that first date, or no vehicle date
            // exists, the first date moves to the earliest vehicle first use on or after the first
            // activity, and the cut flag is set. Example: vehicles first used on days 1, 10 and 20
            // with activities from day 12 give the day-20 vehicle's first use.
            firstDate = lastDate = null;
            cardVehicleRecordListNeedsCut = false;

            // In Vehicles
            if (cardVehicleRecordList?.Count > 0)
            {
                firstDate = cardVehicleRecordList.Min(x => x.VehicleFirstUse);
                lastDate = cardVehicleRecordList.Max(x => x.VehicleLastUse);
            }

            // In Activities
            if (cardActivityDailyRecordList?.Count > 0)
            {
                var firstActivity = cardActivityDailyRecordList.Min(x => x.RecordDate);
                // In Activities -> In Vehicles need to cut it
                if (firstDate == null || firstActivity > firstDate.Value.Date)
                {
                    // Without vehicle records, or with none starting after the first activity, the
                    // first date stays as it was.
                    var recVehicle = cardVehicleRecordList?.OrderBy(x => x.VehicleFirstUse).FirstOrDefault(x => x.VehicleFirstUse >= firstActivity);
                    if (recVehicle != null)
                    {
                        firstDate = recVehicle.VehicleFirstUse;
                        cardVehicleRecordListNeedsCut = true;
                    }
                }
            }
        }

        private void GetVehiclesFromCardNode(ScanData scanData, Actuator baseActuator, DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion gen,
            EF0505VehiclesUsedNode nodeVehiclesGen1, EF0505VehiclesUsedNode nodeVehiclesGen2, EF0530LoadTypeEntries nodeLoadTypeEntries,
            EventsCollection vehiclesEventsGen1, EventsCollection vehiclesEventsGen2, DateTime? skipDataPreviousToThisDate,
            out VehiclesCollection vehiclesGen1, out VehiclesCollection vehiclesGen2)
        {
            // Without a vehicles-used EF the list is empty; second-generation lists are built only
            // for Version2 or later cards and stay null otherwise.
            vehiclesGen1 = nodeVehiclesGen1 == null ? new VehiclesCollection() : GetVehicles(scanData, nodeVehiclesGen1, null, baseActuator, vehiclesEventsGen1, skipDataPreviousToThisDate, false);

            // no vehiclesGen2 for Gen1 card
            vehiclesGen2 = null;
            if (gen >= DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version2)
            {
                vehiclesGen2 = nodeVehiclesGen2 == null ?
                    new VehiclesCollection() :
                    GetVehicles(scanData, nodeVehiclesGen2, nodeLoadTypeEntries, baseActuator, vehiclesEventsGen2, skipDataPreviousToThisDate, true);
            }

            // The dummy source must be registered because activity and day-distance events are
            // bound to it through the dictionary, which is indexed by Matric.
            scanData.EventSourcesDictionary.AddIfNotExists(DummyEventSource, DummyEventSource.Matric);
        }

        /// <summary>
        /// Parses the card's elementary files of the given generation and returns an EventsCollection
        /// </summary>
        /// <param name="cNode"></param>
        /// <param name="gen">Card Generation: GEN1 or GEN2. GEN2 includes old GEN1 records.</param>
        /// <param name="actuator"></param>
        /// <param name="vehicles">A collection of vehicles obtained from the EF_Vehicles_Used record from card</param>
        /// <param name="skipEventsPreviousToThisDate">Skip events that happened before this date. If not specified, no events are skipped.</param>
        /// <param name="includeEventsWithoutVehicleUsedEntry">Do not filter events using the vehicleUsed node. Do not include filtered out events in the 'Orphan events' list.</param>
        /// <returns></returns>
        private EventsCollection GetCardEvents(ScanData scanData, CardNode cNode, DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion gen, Actuator actuator, VehiclesCollection vehicles, EventsCollection vehiclesEvents, DateTime? skipEventsPreviousToThisDate = null, bool includeEventsWithoutVehicleUsedEntry = false)
        {
            // Reads the card's EFs of one generation into a fresh collection, in a fixed order.
            // Activities run first, which matters because DriverCardActivities sorts and prunes
            // the collection it is given. Border crossings, load and unload operations, and load
            // types are read only for Version3 or later. The vehicle start and end events built by
            // GetVehicles are appended last.
            var events = new EventsCollection();
            if (actuator == null)
            {
                throw new Exception("Driver should be parsed first");
            }

            if (vehicles == null)
            {
                throw new Exception("Vehicles should be parsed first");
            }

            // Each EF is read in the requested generation; a missing EF simply adds no events.
            var ef0504DriverActivityDataNode = cNode.GetChildNode<EF0504DriverActivityDataNode>(gen);
            if (ef0504DriverActivityDataNode != null)
            {
                DriverCardActivities(events, ef0504DriverActivityDataNode, actuator, vehicles, scanData, skipEventsPreviousToThisDate, includeEventsWithoutVehicleUsedEntry);
            }

            EF0526PlacesAuthentication placesAuthenticationNode = cNode.GetChildNode<EF0526PlacesAuthentication>(gen);
            EF0506PlacesDriverNode driverPlacesNode = cNode.GetChildNode<EF0506PlacesDriverNode>(gen);
            if (driverPlacesNode != null)
            {
                GetDriverPlaces(events, driverPlacesNode, actuator, vehicles, scanData.EventSourcesDictionary, placesAuthenticationNode);
            }

            EF0522SpecificConditionsNode specificCondNode = cNode.GetChildNode<EF0522SpecificConditionsNode>(gen);
            if (specificCondNode != null)
            {
                GetCardSpecificConditions(scanData, specificCondNode, actuator, vehicles, events);
            }

            var controlActivityNode = cNode.GetChildNode<EF0508ControlActivityDataNode>(gen);
            if (controlActivityNode != null)
            {
                GetDriverControlActivityData(scanData, controlActivityNode, actuator, vehicles, events);
            }

            EF0503FaultsDataNode faultsNode = cNode.GetChildNode<EF0503FaultsDataNode>(gen);
            if (faultsNode != null)
            {
                GetDriverFaultsData(events, faultsNode, actuator, vehicles, scanData.EventSourcesDictionary);
            }

            EF0502EventsDataNode eventsDataNode = cNode.GetChildNode<EF0502EventsDataNode>(gen);
            if (eventsDataNode != null)
            {
                GetDriverEventsData(events, eventsDataNode, actuator, vehicles, scanData.EventSourcesDictionary);
            }

            EF0527GNSSPlacesAuthentication gnssPlacesAuthenticationNode = cNode.GetChildNode<EF0527GNSSPlacesAuthentication>(gen);
            EF0524GNSSPlacesNode gnssPlacesNode = cNode.GetChildNode<EF0524GNSSPlacesNode>(gen);
            if (gnssPlacesNode != null)
            {
                GetDriverGnssPlaces(events, gnssPlacesNode, actuator, vehicles, scanData.EventSourcesDictionary, gnssPlacesAuthenticationNode);
            }

            EF0523VehicleUnitsUsedNode vehiclesUnitedUsedNode = cNode.GetChildNode<EF0523VehicleUnitsUsedNode>(gen);
            if (vehiclesUnitedUsedNode != null)
            {
                GetDriverVehiclesUnitsUsed(events, vehiclesUnitedUsedNode, actuator, vehicles, scanData.EventSourcesDictionary);
            }

            if (gen >= DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version3)
            {
                var borderCrossingsNode = cNode.GetChildNodeGen2<EF0528CardBorderCrossingsNode>();
                if (borderCrossingsNode != null)
                {
                    GetCardBorderCrossings(events, borderCrossingsNode, actuator, vehicles, scanData.EventSourcesDictionary);
                }

                var ef0529loadUnloadNode = cNode.GetChildNodeGen2<EF0529LoadUnloadOperations>();
                if (ef0529loadUnloadNode != null)
                {
                    GetLoadUnloadOperations(events, actuator, vehicles, scanData.EventSourcesDictionary, ef0529loadUnloadNode);
                }

                var ef0530LoadTypeEntriesNode = cNode.GetChildNodeGen2<EF0530LoadTypeEntries>();
                if (ef0530LoadTypeEntriesNode != null)
                {
                    GetLoadTypeEntries(events, actuator, vehicles, scanData.EventSourcesDictionary, ef0530LoadTypeEntriesNode);
                }

            }

            // The vehicle start and end events are attributed to the card holder and appended
            // here.
            SetEventSourceInVehicleUsedEvents(events, actuator, vehiclesEvents, vehicles, scanData.EventSourcesDictionary);
            return events;
        }

        private void GetDriverControlActivityData(ScanData scanData, EF0508ControlActivityDataNode controlActivityNode, Actuator actuator, VehiclesCollection vehicles, EventsCollection events)
        {
            // A control type of None means no control is stored, so no event is made.
            if (controlActivityNode?.CardControlActivityDataRecord.ControlType != GaltaFen.DataContract.TachographBaseTypes.Enums.ControlType.None)
            {
                Event evControlCard = Event.CreateDeep();
                evControlCard.ValidationState = controlActivityNode.SignatureValidationState;
                evControlCard.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity;
                evControlCard.EventSubType = EventSubtypes.ControlActivity;
                evControlCard.DateTime = controlActivityNode.CardControlActivityDataRecord.ControlTime;
                evControlCard.Value = ((int)controlActivityNode.CardControlActivityDataRecord.ControlType) + ";";
                evControlCard.Value += controlActivityNode.CardControlActivityDataRecord.ControlCardNumber + ";";
                evControlCard.Value += (controlActivityNode.CardControlActivityDataRecord.ControlDownloadPeriodBegin).ToString() + ";";
                evControlCard.Value += (controlActivityNode.CardControlActivityDataRecord.ControlDownloadPeriodEnd).ToString() + ";";
                evControlCard.Value += controlActivityNode.CardControlActivityDataRecord.ControlType.ToString();
                // The event is kept only when its year is before 2106 and a vehicle was used at
                // that time.
                if (evControlCard.DateTime.Year < 2106 && SetEventSourceInEvent(evControlCard, vehicles, scanData.EventSourcesDictionary))
                {
                    evControlCard.ActuatorIdentity = actuator.CurrentIdentification;
                    events.Add(evControlCard);
                }
            }
        }

        /// <summary>
        /// Turns the card's specific conditions into activity events credited to the holder. The
        /// loop stops at the first record with a type of 0 or below. Events need a year before 2106
        /// and a vehicle used at that time.
        /// </summary>
        private void GetCardSpecificConditions(ScanData scanData, EF0522SpecificConditionsNode specificCondNode, Actuator actuator, VehiclesCollection vehicles, EventsCollection events)
        {
            if (specificCondNode != null)
            {
                foreach (SpecificConditionRecord specNode in specificCondNode.SpecificConditionsList)
                {
                    if (specNode.SpecificConditionType <= 0)
                    {
                        break;
                    }
                    Event ev = BuildSpecificCondition(specNode);
                    ev.ValidationState = specificCondNode.SignatureValidationState;
                    ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity;
                    ev.ActuatorIdentity = actuator.CurrentIdentification;
                    if (ev.DateTime.Year < 2106 && SetEventSourceInEvent(ev, vehicles, scanData.EventSourcesDictionary))
                    {
                        events.Add(ev);
                    }
                }
            }
        }

        /// <summary>
        /// Turns daily activity records into events. Inserted activities must fall into a listed
        /// vehicle's use unless the flag allows orphans, and the first orphan is remembered. Other
        /// activities are bound to the dummy source. When an orphan was seen, manual activities up
        /// to its time are removed after the loop. The collection given must be the fresh one from
        /// GetCardEvents, because it is sorted and pruned here.
        /// </summary>
        private void DriverCardActivities(EventsCollection events, EF0504DriverActivityDataNode driverActDataNode, Actuator actuator, VehiclesCollection vehicles, ScanData scanData, DateTime? skipEventsPreviousToThisDate = null, bool includeEventsWithoutVehicleUsedEntry = false)
        {
            if (driverActDataNode == null) return;

            Event evSevasToRemove = null;

            // The last record is found up front so the day-distance event can treat it
            // differently.
            CardActivityDailyRecord lastRec = driverActDataNode.CardActivityDailyRecordList.LastOrDefault();

            foreach (CardActivityDailyRecord rec in driverActDataNode.CardActivityDailyRecordList)
            {
                DateTime recDay = (DateTime)rec.RecordDate;

                // Days before the cut date are skipped, compared by date only.
                if (skipEventsPreviousToThisDate != null && recDay < skipEventsPreviousToThisDate.Value.Date)
                {
                    continue;
                }

                // Day distances are recorded only for days on or after the card's validity begin.
                if (recDay >= actuator.CurrentIdentification.ValidFrom)
                {
                    AddDayDistanceForDailyRecord(events, driverActDataNode, actuator, rec, lastRec);
                }

                // Tracks the current change time and how many changes shared it, so repeated times
                // can be spread out.
                TimeSpan current = TimeSpan.MinValue;
                int counter = 0;
                foreach (ActivityChangeInfo info in rec.ActivityChangeInfoList)
                {
                    Event evAct = GetEvent(recDay.Add(info.Time), driverActDataNode.SignatureValidationState
                        , DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, GetSubType(info));

                    if (evAct.DateTime.Year < 2106)
                    {
                        if (evAct.IsInsertedActivity)
                        {
                            // An inserted activity without a vehicle is dropped unless orphans are
                            // allowed; these drops skip the counter update below.
                            if (!SetEventSourceInEvent(evAct, vehicles, scanData.EventSourcesDictionary) && !includeEventsWithoutVehicleUsedEntry)
                            {
                                if (evSevasToRemove == null)
                                    evSevasToRemove = evAct;
                                continue;
                            }
                        }
                        else
                        {
                            if (evSevasToRemove != null && evAct.IsManualActivity)
                            {
                                // After an orphan, manual activities dated before the earliest
                                // vehicle's first use day are dropped.
                                if (evAct.DateTime.Date < vehicles.GetEarliestVehicleFirstUse().Date)
                                {
                                    continue;
                                }
                            }
                            SetEventSourceInEvent(evAct, DummyEventSource, scanData.EventSourcesDictionary);
                        }

                        evAct.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(evAct);
                    }

                    // Same time as the previous change: the already-added event is shifted by the
                    // counter, capped at 59 s. Example: three changes at 10:10 become 10:10:00,
                    // 10:10:01 and 10:10:02.
                    if (info.Time == current)
                    {
                        // Handles when there is more than one event at the same time 10:10
                        if (counter < 59)
                            counter++;
                        evAct.DateTime = evAct.DateTime.AddSeconds(counter);
                    }
                    else
                    {
                        current = info.Time;
                        counter = 0;
                    }
                }
            }

            // Sorts by time, then nulls out every manual activity dated at or before the first
            // orphan, and removes the nulls. Example: with an orphan at 09:00, all manual
            // activities up to 09:00 are removed, including those of earlier days.
            if (evSevasToRemove != null)
            {
                events.Sort((x, y) => x.DateTime.CompareTo(y.DateTime));
                for (int i = 0; i < events.Count; i++)
                {
                    Event item = events[i];
                    if (item.DateTime > evSevasToRemove.DateTime) break;
                    if (item.IsManualActivity)
                        events[i] = null;
                }
                events.RemoveAll(x => x == null);
            }
        }

        /// <summary>
        /// Adds a distance event for a day. Earlier days always get one at 23:59, while the last
        /// day gets one only for a positive distance, using the LASTDAYDISTANCE subtype. The event
        /// is bound to the dummy source.
        /// </summary>
        private void AddDayDistanceForDailyRecord(EventsCollection events, EF0504DriverActivityDataNode driverActDataNode, Actuator actuator,
            CardActivityDailyRecord currentRecord, CardActivityDailyRecord lastRecord)
        {
            if (currentRecord != lastRecord || currentRecord.DayDistance > 0)
            {
                DateTime d = (DateTime)currentRecord.RecordDate;
                Event evDayDistance = GetEvent(d.AddDays(1).AddMinutes(-1), driverActDataNode.SignatureValidationState,
                    DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.DayDistance);

                // The last day is dated at its last activity change, or at midnight without
                // changes. Example: changes at 06:00 and 17:30 give 17:30.
                if (currentRecord == lastRecord)
                {
                    evDayDistance.EventSubType = EventSubtypes.LASTDAYDISTANCE;

                    if (lastRecord.ActivityChangeInfoList.Count > 0)
                    {
                        ActivityChangeInfo lastActInfo = lastRecord.ActivityChangeInfoList.Last();
                        evDayDistance.DateTime = d.Add(lastActInfo.Time);
                    }
                    else
                    {
                        evDayDistance.DateTime = d;
                    }
                }

                evDayDistance.Value = currentRecord.DayDistance.ToCSV();
                evDayDistance.EventsourceIdentity = DummyEventSource.CurrentIdentification;
                evDayDistance.ActuatorIdentity = actuator.CurrentIdentification;
                events.Add(evDayDistance);
            }
        }

        /// <summary>
        /// Turns place records into activity events with value "odometer;country" plus "(region)"
        /// unless the region is None. The subtype is PLACE offset by the entry type. Begin entries
        /// look up the vehicle in the mode GetVehicleMode returns for them. Events need a vehicle
        /// and a year strictly between 1970 and 2106.
        /// </summary>
        private void GetDriverPlaces(EventsCollection events, EF0506PlacesDriverNode placesNode, Actuator actuator, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionnary, EF0526PlacesAuthentication placesAuthenticationNode)
        {
            foreach (PlaceRecord pw in placesNode.PlaceRecordList)
            {
                string value = string.Format("{0};{1}", pw.VehicleOdometerValue, pw.DailyWorkPeriodCountry) + (
                    pw.DailyWorkPeriodRegion.ToString().Equals("None") ? "" : string.Format("({0})", pw.DailyWorkPeriodRegion));

                Event ev = Event.CreateDeep();
                ev.ValidationState = placesNode.SignatureValidationState;
                ev.DateTime = pw.EntryTime;
                ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity;
                ev.EventSubType = (EventSubtypes)((int)EventSubtypes.PLACE + (int)pw.EntryTypeDailyWorkPeriod);
                ev.Value = value;

                VehiclesCollection.GetVehicleMode getVehicleMode = GetVehicleMode(pw);

                if (SetEventSourceInEvent(ev, vehicles, eventSourcesDictionnary, getVehicleMode))
                {
                    if (pw.EntryGNSSPlaceRecord != null)
                    {
                        // The authentication status is matched by the entry time.
                        ev.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(pw.EntryGNSSPlaceRecord, pw.EntryTime, placesAuthenticationNode?.PlaceAuthStatusList);
                    }

                    ev.ActuatorIdentity = actuator.CurrentIdentification;

                    if (ev.DateTime.Year > 1970 && ev.DateTime.CompareTo(new DateTime(2106, 1, 1)) < 0)
                    {
                        events.Add(ev);
                    }
                }
            }
        }

        /// <summary>
        /// Begin entry types map to PreviousVehicle, and end and all other types map to
        /// NextVehicle.
        /// </summary>
        private static VehiclesCollection.GetVehicleMode GetVehicleMode(PlaceRecord placeEntry)
        {
            return placeEntry.EntryTypeDailyWorkPeriod switch
            {
                DradeVik.Tplus.EntryTypeDailyWorkPeriod.Begin_related_time_card_insertion_time_or_time_of_entry
                or DradeVik.Tplus.EntryTypeDailyWorkPeriod.Begin_related_time_manually_entered_start_time
                or DradeVik.Tplus.EntryTypeDailyWorkPeriod.Begin_related_time_assumed_by_VU => VehiclesCollection.GetVehicleMode.PreviousVehicle,
                DradeVik.Tplus.EntryTypeDailyWorkPeriod.End_related_time_card_withdrawal_time_or_time_of_entry
                or DradeVik.Tplus.EntryTypeDailyWorkPeriod.End_related_time_manually_entered_end_of_work_period
                or DradeVik.Tplus.EntryTypeDailyWorkPeriod.End_related_time_assumed_by_VU => VehiclesCollection.GetVehicleMode.NextVehicle,
                _ => VehiclesCollection.GetVehicleMode.NextVehicle,
            };
        }

        /// <summary>
        /// Sorts the event records in place by begin time. A power interruption gives two events:
        /// the down event at begin, or at end when begin is empty, and the recovery at end, or at
        /// begin when end is empty. Other records with a begin time give one event with value
        /// "type;0;duration seconds;type name". Example: type 7 from 10:00 to 10:05 gives
        /// "7;0;300;" plus the type name.
        /// </summary>
        private void GetDriverEventsData(EventsCollection events, EF0502EventsDataNode eventsDataNode, Actuator actuator, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionnary)
        {
            var evc = eventsDataNode.EventRecordList;
            evc.Sort((x, y) => ((DateTime)x.FaultBeginTime).CompareTo(y.FaultBeginTime.DateValue));
            for (int i = 0; i < evc.Count; i++)
            {
                var rec = evc[i];

                if (rec.FaultType == DradeVik.Tplus.EventFaultType.Power_supply_interruption)
                {
                    Event ev1 = GetEvent((DateTime)(rec.IsFaultBeginTimeEmpty ? rec.FaultEndTime : rec.FaultBeginTime), eventsDataNode.SignatureValidationState
                        , DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.SPECIFICPOWERDOWN);
                    ev1.Value = "";
                    // Each event is kept only when a vehicle was used at its time.
                    if (SetEventSourceInEvent(ev1, vehicles, eventSourcesDictionnary))
                    {
                        ev1.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(ev1);
                    }

                    Event ev2 = GetEvent((DateTime)(rec.IsFaultEndTimeEmpty ? rec.FaultBeginTime : rec.FaultEndTime), eventsDataNode.SignatureValidationState
                        , DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.SPECIFICPOWERRECOVER);
                    ev2.Value = "";
                    if (SetEventSourceInEvent(ev2, vehicles, eventSourcesDictionnary))
                    {
                        ev2.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(ev2);
                    }
                }
                else if (!rec.IsFaultBeginTimeEmpty)
                {
                    Event evEvent = GetEvent((DateTime)rec.FaultBeginTime, eventsDataNode.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.SPECIFICCONTROLBEGIN
                        );
                    if (SetEventSourceInEvent(evEvent, vehicles, eventSourcesDictionnary))
                    {
                        evEvent.Value = ((int)rec.FaultType) + ";0;";
                        evEvent.Value += (rec.FaultEndTime - rec.FaultBeginTime).TotalSeconds + ";";
                        evEvent.Value += rec.FaultType;
                        evEvent.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(evEvent);
                    }
                }
            }
        }

        /// <summary>
        /// One fault event per record with a begin time, with the record's CSV as value. It is kept
        /// only when a vehicle was used at that time.
        /// </summary>
        private void GetDriverFaultsData(EventsCollection events, EF0503FaultsDataNode faultsNode, Actuator actuator, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionnary)
        {
            foreach (DradeVik.Tplus.TachographBaseTypes.FaultRecord rec in faultsNode.FaultRecordList)
            {
                if (!rec.IsFaultBeginTimeEmpty)
                {
                    Event ev = GetEvent((DateTime)rec.FaultBeginTime, faultsNode.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.USEROCCUPATIONFAULT);
                    ev.Value = rec.ToCSV();
                    if (SetEventSourceInEvent(ev, vehicles, eventSourcesDictionnary))
                    {
                        ev.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(ev);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new event with common parameters
        /// </summary>
        /// <param name="datetime"></param>
        /// <param name="validationState"></param>
        /// <param name="eventType"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        private static Event GetEvent(DateTime datetime, ValidationStates validationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes eventType, EventSubtypes subType)
        {
            // Fields not set here keep the defaults from CreateDeep.
            Event ev = Event.CreateDeep();
            ev.ValidationState = validationState;
            ev.DateTime = datetime;
            ev.EventType = eventType;
            ev.EventSubType = subType;
            return ev;
        }

        /// <summary>
        /// Created once per Scanner. It is the source for activity and day-distance events that are
        /// not tied to a vehicle.
        /// </summary>
        private EventSource DummyEventSource { get; } = EventSourcesIdentifications.GetDummyEventSource();

        /// <summary>
        /// Stands in for the driver on events without one, such as downloads and calibrations, and
        /// for empty card numbers.
        /// </summary>
        private Actuator DummyActuator { get; } = ActuatorsIdentifications.GetDummyActuator();

        /// <summary>
        /// Builds vehicles from the card's vehicles-used records and, for each, a start event with
        /// the begin odometer and an end event with the end odometer. These go into the events
        /// collection passed in. Records first used before the cut day are skipped. An empty list
        /// returns at once, and a null EF gives an empty list.
        /// </summary>
        private VehiclesCollection GetVehicles(ScanData scanData, EF0505VehiclesUsedNode vehiclesUsedNode, EF0530LoadTypeEntries nodeLoadTypeEntries, Actuator actuator, EventsCollection events, DateTime? skipDataPreviousToThisDate, bool updateVinOfVehicle)
        {
            VehiclesCollection vehiclesCollection = new VehiclesCollection();

            if (vehiclesUsedNode?.CardVehicleRecordList.Count == 0)
            {
                return vehiclesCollection;
            }

            string label;
            byte[] registration;
            if (vehiclesUsedNode != null)
            {
                for (int i = 0; i < vehiclesUsedNode.CardVehicleRecordList.Count; i++)
                {
                    CardVehicleRecord rec = vehiclesUsedNode.CardVehicleRecordList[i];

                    if (skipDataPreviousToThisDate != null && rec.VehicleFirstUse.Date < skipDataPreviousToThisDate.Value.Date)
                    {
                        continue;
                    }

                    string vehicleComment = "";
                    // A record without a registration gets a synthetic NOREG_ plate; the comment
                    // uses today's local date.
                    if (IsNoRegistrationVehicle(rec.VehicleRegistration.VehicleRegistrationNumber.VehicleRegNumber))
                    {
                        byte nation = rec.VehicleRegistration.Native[0];
                        registration = GetNoRegistrationPlateId(rec.VehicleIdentificationNumber, nation, out label);
                        vehicleComment = "Created " + DateTime.Now.ToShortDateString() + " from card " + actuator.IdentityNumberStr;
                    }
                    else
                    {
                        registration = rec.VehicleRegistration.Native;
                        label = rec.VehicleRegistration.ToString();
                    }

                    var vehicle = GetNewVehicle(rec, registration, label, vehicleComment, rec.VehicleIdentificationNumber);

                    // The vehicle type is set only when a load entry matches the first use
                    // exactly: goods gives Truck and passengers gives Bus.
                    var loadTypeEntryForVehicleFirstUse = GetLoadTypeEntryForVehicleFirstUse(nodeLoadTypeEntries, rec.VehicleFirstUse);
                    if (loadTypeEntryForVehicleFirstUse != null)
                    {
                        if (loadTypeEntryForVehicleFirstUse.LoadTypeEntered == GaltaFen.DataContract.TachographBaseTypes.Enums.LoadType.Goods)
                        {
                            vehicle.VehicleType = VehicleTypes.Truck;
                        }
                        else if (loadTypeEntryForVehicleFirstUse.LoadTypeEntered == GaltaFen.DataContract.TachographBaseTypes.Enums.LoadType.Passengers)
                        {
                            vehicle.VehicleType = VehicleTypes.Bus;
                        }
                    }

                    vehiclesCollection.Add(vehicle);
                    // Second-generation vehicles pass true here.
                    scanData.AddVehicleToEventSourcesLists(vehicle, updateVinOfVehicle);

                    Event vehEv = GetEvent(rec.VehicleFirstUse, vehiclesUsedNode.SignatureValidationState
                        , DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.DRIVERSATART);
                    vehEv.Value = rec.VehicleOdometerBegin.ToString();
                    SetEventSourceInEvent(vehEv, vehicle.EventSource, scanData.EventSourcesDictionary);
                    events.Add(vehEv);

                    vehEv = GetEvent(rec.VehicleLastUse, vehiclesUsedNode.SignatureValidationState
                        , DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.DRIVEREND);
                    vehEv.Value = rec.VehicleOdometerEnd.ToString();
                    // An invalid last use year keeps the event but marks it with a comment.
                    if (DradeVik.Tplus.TachographBaseTypes.TimeReal.IsEmptyOrInvalidYear(rec.VehicleLastUse))
                        vehEv.Comment = "VehicleLastUse Invalid value";
                    SetEventSourceInEvent(vehEv, vehicle.EventSource, scanData.EventSourcesDictionary);
                    events.Add(vehEv);
                }
            }

            // Runs on the full list after every record is processed.
            vehiclesCollection.PerformCorrectionsToList();
            return vehiclesCollection;
        }

        /// <summary>
        /// Returns the load type entry that was created at the basis of card usage's start
        /// </summary>
        /// <param name="nodeLoadTypeEntries"></param>
        /// <param name="vehicleFirstUse"></param>
        /// <returns></returns>
        private static LoadTypeEntryRecord GetLoadTypeEntryForVehicleFirstUse(EF0530LoadTypeEntries nodeLoadTypeEntries, DateTime vehicleFirstUse)
        {
            // Returns the first load type entry whose timestamp exactly equals the vehicle's first
            // use, or null.
            if (nodeLoadTypeEntries?.LoadTypeEntryList.Count > 0)
            {
                return nodeLoadTypeEntries?.LoadTypeEntryList.Where(x => (x.TimeStamp == vehicleFirstUse)).FirstOrDefault();
            }
            return null;
        }

        private static Vehicle GetNewVehicle(CardVehicleRecord rec, byte[] registrationNumber, string label, string comment, string identificationNumber)
        {
            Vehicle vehicle = Vehicle.CreateDeep();
            // Without a VIN, the registration bytes read as ASCII serve as the identification
            // number.
            if (identificationNumber == null)
                identificationNumber = Encoding.ASCII.GetString(registrationNumber);
            vehicle.Labelling = label;
            vehicle.IdentificationNumber = identificationNumber;
            vehicle.SetNewRegistrationNumber(registrationNumber);
            vehicle.SetCountryOfEstablishmentFromRegistration();
            vehicle.Comment = comment;
            vehicle.Odometer = rec.VehicleOdometerEnd;
            vehicle.FirstUse = rec.VehicleFirstUse;
            vehicle.LastUse = rec.VehicleLastUse;

            // The source name is taken before the "? " prefix below, so it never carries the
            // prefix.
            vehicle.EventSource.Name = vehicle.Labelling;
            vehicle.EventSource.Type = DradeVik.Tplus.TachographBaseTypes.Enums.EventSourceTypes.Vehicle;
            vehicle.EventSource.CurrentIdentification.VehicleIdentificationNumber = identificationNumber;
            if (vehicle.CountryOfEstablishment != null)
            {
                vehicle.EventSource.CurrentIdentification.CountryOfEstablishment = (NationNumeric)vehicle.CountryOfEstablishment;
            }

            vehicle.SetTachographType(TachographTypes.DigitalTacho);
            // The label gets "? " unless police control, the licence flag or the personal build
            // says otherwise.
            if (!LicenceFlags.IsPoliceControl && !LicenceFlags.CreateVehicleDriversWithoutQuestionMark && !CompilationFlags.IsPersonal)
            {
                vehicle.Labelling = "? " + vehicle.Labelling;
            }

            return vehicle;
        }

        /// <summary>
        /// Turns non-empty accumulated-driving records into ODOMETER_GNSS events. GNSS data is
        /// added only when present, with authentication matched by timestamp. Events need a vehicle
        /// used at that time.
        /// </summary>
        private void GetDriverGnssPlaces(EventsCollection events, EF0524GNSSPlacesNode gnssPlacesNode, Actuator actuator,
            VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionnary, EF0527GNSSPlacesAuthentication gnssPlacesAuthenticationNode)
        {
            foreach (GnssAccumulatedDrivingRecord rec in gnssPlacesNode.GnssAccumulatedDrivingRecords)
            {
                if (!rec.IsEmpty)
                {
                    Event eGnssPlaces = Event.CreateDeep();
                    eGnssPlaces.ValidationState = gnssPlacesNode.SignatureValidationState;
                    eGnssPlaces.DateTime = rec.TimeStamp;
                    eGnssPlaces.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity;
                    eGnssPlaces.EventSubType = EventSubtypes.ODOMETER_GNSS;
                    if (rec.GnssPlaceRecord != null)
                    {
                        eGnssPlaces.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(rec.GnssPlaceRecord, rec.TimeStamp, gnssPlacesAuthenticationNode?.GNSSAuthStatusADList);
                        eGnssPlaces.GnssPlaces.VehicleOdometer = rec.VehicleOdometerValue;
                    }
                    if (SetEventSourceInEvent(eGnssPlaces, vehicles, eventSourcesDictionnary))
                    {
                        eGnssPlaces.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(eGnssPlaces);
                    }
                }
            }
        }

        /// <summary>
        /// One VEHICLEUNITS event per non-empty record, with the unit's device id, manufacturer
        /// code and software version. It is kept only when a vehicle was used at that time.
        /// </summary>
        private void GetDriverVehiclesUnitsUsed(EventsCollection events, EF0523VehicleUnitsUsedNode vehiclesUnitedUsedNode, Actuator actuator,
            VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionary)
        {
            foreach (VehicleUnitsUsedRecord rec in vehiclesUnitedUsedNode.VehicleUnitsUsedRecordList)
            {
                if (!rec.IsEmpty)
                {
                    Event vuEvent = GetEvent(rec.TimeStamp, vehiclesUnitedUsedNode.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.VEHICLEUNITS);
                    vuEvent.VehicleUnitsUsed = new EventVehicleUnitsUsed()
                    {
                        DeviceId = rec.DeviceId,
                        ManufacturerCode = rec.ManufacturerCode,
                        VuSoftwareVersion = (string)rec.VuSoftwareVersion,
                    };
                    if (SetEventSourceInEvent(vuEvent, vehicles, eventSourcesDictionary))
                    {
                        vuEvent.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(vuEvent);
                    }
                }
            }
        }

        /// <summary>
        /// One event per non-empty load or unload record, dated at the record's timestamp while the
        /// GNSS time comes from its place record. It needs a vehicle used at that time.
        /// </summary>
        private void GetLoadUnloadOperations(EventsCollection events, Actuator actuator, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionary, EF0529LoadUnloadOperations loadUnloadOperationsNode)
        {
            foreach (LoadUnloadRecord rec in loadUnloadOperationsNode.LoadUnloadOperationList)
            {
                if (!rec.IsEmpty)
                {
                    Event ev = GetEvent(rec.TimeStamp, loadUnloadOperationsNode.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.LoadUnloadOperation);
                    ev.LoadUnloadOperation = new EventLoadUnloadOperation()
                    {
                        OperationType = rec.OperationType,
                    };
                    if (rec.GnssPlaceAuth != null)
                    {
                        ev.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(rec.GnssPlaceAuth, rec.GnssPlaceAuth.TimeStamp, null);
                        ev.GnssPlaces.VehicleOdometer = rec.VehicleOdometerValue;
                    }
                    if (SetEventSourceInEvent(ev, vehicles, eventSourcesDictionary))
                    {
                        ev.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(ev);
                    }
                }
            }
        }

        /// <summary>
        /// One border crossing event per non-empty record, dated at its GNSS timestamp and carrying
        /// the countries left and entered. It needs a vehicle used at that time.
        /// </summary>
        private void GetCardBorderCrossings(EventsCollection events, EF0528CardBorderCrossingsNode borderCrossingsNode, Actuator actuator, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionary)
        {
            foreach (BorderCrossingRecord rec in borderCrossingsNode.CardBorderCrossingList)
            {
                if (!rec.IsEmpty)
                {
                    Event ev = GetEvent(rec.GnssPlaceAuth.TimeStamp, borderCrossingsNode.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.VEHICLEUNITBORDER);
                    ev.BorderCrossing = new EventBorderCrossing()
                    {
                        CountryEntered = rec.CountryEntered,
                        CountryLeft = rec.CountryLeft,
                    };
                    if (rec.GnssPlaceAuth != null)
                    {
                        ev.GnssPlaces = GetEventGnssPlacesFromGNSSPlaceRecord(rec.GnssPlaceAuth, rec.GnssPlaceAuth.TimeStamp, null);
                        ev.GnssPlaces.VehicleOdometer = rec.VehicleOdometerValue;
                    }
                    if (SetEventSourceInEvent(ev, vehicles, eventSourcesDictionary))
                    {
                        ev.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(ev);
                    }
                }
            }
        }

        /// <summary>
        /// One LoadTypeEntry event per non-empty record with the type entered. It needs a vehicle
        /// used at that time.
        /// </summary>
        private void GetLoadTypeEntries(EventsCollection events, Actuator actuator, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionary, EF0530LoadTypeEntries loadTypeEntriesNode)
        {
            foreach (LoadTypeEntryRecord rec in loadTypeEntriesNode.LoadTypeEntryList)
            {
                if (!rec.IsEmpty)
                {
                    Event ev = GetEvent(rec.TimeStamp, loadTypeEntriesNode.SignatureValidationState, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Activity, EventSubtypes.LoadTypeEntry);
                    ev.LoadTypeEntry = new EventLoadTypeEntry()
                    {
                        LoadTypeEntered = rec.LoadTypeEntered,
                    };
                    if (SetEventSourceInEvent(ev, vehicles, eventSourcesDictionary))
                    {
                        ev.ActuatorIdentity = actuator.CurrentIdentification;
                        events.Add(ev);
                    }
                }
            }
        }

        /// <summary>
        /// Turns company activity records with a year from 1991 to 2105 into events. Each event
        /// gets a fresh vehicle source and actuator identity built from the record's raw bytes and
        /// linked both ways; neither is registered in any dictionary. The value is "type
        /// number;type name;period begin;period end".
        /// </summary>
        private EventsCollection GetCompanyCardEvents(CardNode cNode)
        {
            var events = new EventsCollection();

            var comAct = cNode.GetChildNode<EF050DCompanyActivityNode>();
            if (comAct != null)
            {
                foreach (CompanyActivityRecord rec in comAct.CompanyActivityRecordList)
                {
                    if (rec.CompanyActivityTime.Year > 1990)
                    {
                        if (rec.CompanyActivityTime.Year < 2106)
                        {
                            var ev = Event.CreateDeep();
                            ev.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.CardChange;
                            ev.DateTime = rec.CompanyActivityTime;
                            EventSubtypes subType = 0;
                            // Both download types share one subtype; any type not listed keeps
                            // subtype 0.
                            switch (rec.CompanyActivityType)
                            {
                                case DradeVik.Tplus.CompanyActivityType.DardDownloading:
                                case DradeVik.Tplus.CompanyActivityType.VuDownloading:
                                    subType = EventSubtypes.DOWNLOADCARDFORCMPCOMP;
                                    break;
                                case DradeVik.Tplus.CompanyActivityType.VuLockIn:
                                    subType = EventSubtypes.LOCKINSTACMP;
                                    break;
                                case DradeVik.Tplus.CompanyActivityType.VuLockOut:
                                    subType = EventSubtypes.LOCKOUTSTACMP;
                                    break;
                            }

                            ev.EventSubType = subType;
                            ev.Value = ((int)rec.CompanyActivityType) + ";";
                            ev.Value += rec.CompanyActivityType.ToString() + ";";
                            ev.Value += (rec.DownloadPeriodBegin).ToString() + ";";
                            ev.Value += rec.DownloadPeriodEnd.ToString();
                            ev.EventsourceIdentity = EventSourcesIdentifications.CreateDeep(rec.VehicleRegistrationInformation.Native);
                            ev.EventsourceIdentity.EventSource = EventSource.CreateDeep(-1, DradeVik.Tplus.TachographBaseTypes.Enums.EventSourceTypes.Vehicle, rec.VehicleRegistrationInformation.ToString());
                            ev.EventsourceIdentity.EventSource.CurrentIdentification = ev.EventsourceIdentity;

                            ev.ActuatorIdentity = ActuatorsIdentifications.CreateDeep(rec.CardNumberInformation.CardNumber.Native);
                            ev.ActuatorIdentity.Actuator = Actuator.CreateDeep();
                            ev.ActuatorIdentity.Actuator.CurrentIdentification = ev.ActuatorIdentity;

                            events.Add(ev);
                        }
                    }
                }
            }
            return events;
        }

        /// <summary>
        /// Copies accuracy, time and coordinates from a GNSS record. Unknown or empty positions are
        /// flagged and their coordinates set to 0. When a list is given, the first entry with the
        /// same entry time supplies the authentication status.
        /// </summary>
        private EventGnssPlaces GetEventGnssPlacesFromGNSSPlaceRecord(GNSSPlaceRecord entryGNSSPlaceRecord, DateTime? entryTime, List<PlaceAuthStatusRecord> placesAuthenticationList)
        {
            var gnssPlaces = new EventGnssPlaces()
            {
                GnssAccuracy = entryGNSSPlaceRecord.GNSSAccuracy,
                GnssTime = (DateTime)entryGNSSPlaceRecord.TimeStamp,
                Latitude = entryGNSSPlaceRecord.GeoCoordinates.LatitudeDecimal,
                Longitude = entryGNSSPlaceRecord.GeoCoordinates.LongitudeDecimal,
            };

            if (entryGNSSPlaceRecord.GeoCoordinates.IsUnknown || entryGNSSPlaceRecord.IsEmpty)
            {
                gnssPlaces.IsUnknownPosition = true;
                gnssPlaces.Latitude = 0;
                gnssPlaces.Longitude = 0;
            }

            // try to get data auth of GNSS
            if (placesAuthenticationList?.Count > 0)
            {
                var entryTimeAuth = placesAuthenticationList.Where(x => x.EntryTime == entryTime).FirstOrDefault();
                if (entryTimeAuth != null)
                {
                    gnssPlaces.AuthenticationStatus = entryTimeAuth.AuthenticationStatus;
                }
            }

            return gnssPlaces;
        }

        /// <summary>
        /// Copies the insertion odometer and the previous-vehicle details of an insertion record;
        /// the previous withdrawal time is cast from its stored type.
        /// </summary>
        private EventVuCardIWRecord GetEventVuCardInsertRecord(VuCardIWRecord record)
        {
            return new EventVuCardIWRecord
            {
                VehicleOdometerValueAtInsertion = record.VehicleOdometerValueAtInsertion,
                PreviousVehicleCardWithdrawalTime = (DateTime)record.PreviousVehicleInfo.CardWithdrawalTime,
                PreviousVehicleGeneration = record.PreviousVehicleInfo.Generation,
                PreviousVehicleRegistrationIdentification = record.PreviousVehicleInfo.VehicleRegistrationIdentification.ToString(),
            };
        }

        /// <summary>
        /// Returns the bytes of the certificate's authority reference from tree
        /// </summary>
        /// <param name="cardNode"></param>
        /// <returns></returns>
        private byte[] GetCardCertificateHolderReferenceBytesFromTree(CardNode cardNode)
        {
            // Picks the certificate: for second-generation cards, company and workshop cards use
            // the C100 certificate and other cards use C101; first-generation cards always use
            // C100. The key identifier is read only when the certificate content is present.
            ulong val = 0;

            if (cardNode != null)
            {
                CertificateNode certNode;
                if (cardNode.Gen >= DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Version2)
                {
                    if (cardNode.ApplicationIdentificationNode.GetEquipmentType == DradeVik.Tplus.EquipmentType.CompanyCard
                        || cardNode.ApplicationIdentificationNode.GetEquipmentType == DradeVik.Tplus.EquipmentType.WorkshopCard)
                    {
                        certNode = cardNode.GetChildNode<EFC100CardMACertificateNode>()?.GetChildNode<TachoPlus.Parser.Nodes.CertificateNode>();
                    }
                    else
                    {
                        certNode = cardNode.GetChildNode<EFC101CardSignCertificate>()?.GetChildNode<TachoPlus.Parser.Nodes.CertificateNode>();
                    }

                    if (certNode?.CertificateContentGen2.Signature != null)
                    {
                        val = (ulong)certNode.CertificateContentGen2.Body.CertificateHolderReference.KeyIdentifier.KIDVal;
                    }
                }
                else
                {
                    certNode = cardNode.GetChildNode<EFC100CardMACertificateNode>()?.GetChildNode<TachoPlus.Parser.Nodes.CertificateNode>();
                    if (certNode?.CertificateGen1Content.CertContent != null)
                    {
                        val = certNode.CertificateGen1Content.CertContent.CertificateHolderReference.KIDVal;
                    }
                }
            }

            // Returns the value as upper-case hex text, or UNK when it is 0. Example: a value of
            // 0x1A2B gives the ASCII bytes of "1A2B".
            return val > 0 ? Encoding.ASCII.GetBytes(val.ToString("X")) : Encoding.ASCII.GetBytes("UNK");
        }

        /// <summary>
        /// For a driver card, marks the first actuator as referenced once and gives it the
        /// collection time. It also records the last inserted event time when that event belongs to
        /// the same card identification.
        /// </summary>
        private void UpdateActuatorIdentityValues(ScanData scanData)
        {
            if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard && scanData.Actuators.Count > 0)
            {
                var actuator = scanData.Actuators.First();
                actuator.CurrentIdentification.RefCount = 1;
                actuator.CurrentIdentification.LastCollectionDateTime = scanData.ReferenceData.CollectionDateTime;
                var lastEvent = scanData.Events.GetLastInsertedEventDateTime();
                if (lastEvent != null && ByteArrayComparer.Compare(lastEvent.ActuatorIdentification, actuator.CurrentIdentification.Identification))
                {
                    actuator.CurrentIdentification.LastInsertedEventDateTime = lastEvent.DateTime;
                }
            }
        }

        /// <summary>
        /// Maps the four listed condition types to subtypes and dates the event at the record's
        /// entry time. Other types keep the CreateDeep default subtype.
        /// </summary>
        private Event BuildSpecificCondition(SpecificConditionRecord specNode)
        {
            var eve = Event.CreateDeep();
            if (SpecificConditionType.Out_of_scope_Begin == specNode.SpecificConditionType)
            {
                eve.EventSubType = EventSubtypes.RESTRICTEDCONTROL_CARD;
            }
            else if (SpecificConditionType.Out_of_scope_End == specNode.SpecificConditionType)
            {
                eve.EventSubType = EventSubtypes.RESTRICTEDCONTROL_VU;
            }
            else if (SpecificConditionType.Ferry_or_train_crossing == specNode.SpecificConditionType)
            {
                eve.EventSubType = EventSubtypes.FERRYTRAIN;
            }
            else if (SpecificConditionType.Ferry_or_train_crossing_End == specNode.SpecificConditionType)
            {
                eve.EventSubType = EventSubtypes.FERRYTRAIN_VU;
            }
            eve.DateTime = specNode.EntryTime;
            return eve;
        }

        private EventSubtypes GetSubType(ActivityChangeInfo activityInfo)
        {
            // Takes the bitmap's high byte, keeps its top five bits and sets 0x400. Example: a
            // bitmap of 0xA3xx gives 0x400 | 0xA0 = 0x4A0.
            int val = 0x400 | ((activityInfo.Bitmap >> 8) & 0xF8);
            EventSubtypes substype = (EventSubtypes)val;
            return substype;
        }

        /// <summary>
        /// Sets the card name, first name and surname. The surname gets "? " unless police control
        /// or the licence flag says otherwise.
        /// </summary>
        private void SetDriverFromCardHolderName(Driver driver, DradeVik.Tplus.TachographBaseTypes.HolderName holderName)
        {
            driver.CardName = holderName.ToString();
            if (LicenceFlags.IsPoliceControl || LicenceFlags.CreateVehicleDriversWithoutQuestionMark)
            {
                driver.SurName = holderName.HolderSurname;
            }
            else
            {
                driver.SurName = "? " + holderName.HolderSurname;
            }
            driver.FirstName = holderName.HolderFirstNames;
        }

        private static bool SetEventSourceInEventForVehicleData(Event evnt, ScanData scanData, EventSourcesDictionary eventSourcesDictionnary)
        {
            // VU events are bound to the vehicle used at their time. The dictionary passed in is
            // null, so the vehicle's own identification is used.
            var vehicle = scanData.GetVehicleUsedInTime(evnt.DateTime);
            return SetEventSourceInEvent(evnt, vehicle?.EventSource, eventSourcesDictionnary);
        }

        /// <summary>
        /// Sets event source using vehicles/vehicle_used. Use this version for events based on other records, e.g. DN, DE, DA
        /// </summary>
        /// <param name="evnt"></param>
        /// <param name="vehicles"></param>
        /// <param name="eventSourcesDictionnary"></param>
        /// <param name="getVehicleMode"></param>
        /// <returns></returns>
        private bool SetEventSourceInEvent(Event evnt, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionnary, VehiclesCollection.GetVehicleMode getVehicleMode = VehiclesCollection.GetVehicleMode.NextVehicle)
        {
            // The mode decides which vehicle GetVehicle returns for times around a change of
            // vehicle; null means none applies.
            var vehicle = vehicles.GetVehicle(evnt.DateTime, getVehicleMode);
            return SetEventSourceInEvent(evnt, vehicle?.EventSource, eventSourcesDictionnary);
        }

        /// <summary>
        /// Appends the vehicle start and end events with a year before 2106 to the card events,
        /// credited to the holder. Events without a source are bound by time first.
        /// </summary>
        private void SetEventSourceInVehicleUsedEvents(EventsCollection events, Actuator actuator, EventsCollection vehiclesEvents, VehiclesCollection vehicles, EventSourcesDictionary eventSourcesDictionnary)
        {
            foreach (Event ev in vehiclesEvents)
            {
                if (ev.DateTime.Year < 2106)
                {
                    if (ev.EventSource == null)
                    {
                        SetEventSourceInEvent(ev, vehicles, eventSourcesDictionnary);
                    }

                    ev.ActuatorIdentity = actuator.CurrentIdentification;
                    events.Add(ev);
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the event untouched when there is no source. Without a
        /// dictionary, the source's own identification is used. With one, the entry under the
        /// source's Matric is used, so the source must already be registered there.
        /// </summary>
        private static bool SetEventSourceInEvent(Event evnt, EventSource eventSource, EventSourcesDictionary eventSourcesDictionnary)
        {
            if (eventSource != null)
            {
                if (eventSourcesDictionnary == null)
                {
                    evnt.EventsourceIdentity = eventSource.CurrentIdentification;
                }
                else
                {
                    evnt.EventsourceIdentity = eventSourcesDictionnary[eventSource.Matric].CurrentIdentification;
                }
                return true;
            }

            return false;
        }

        private byte[] GetCardChipIdFromTree(CardNode cNode)
        {
            // Returns "serial|references" as ASCII, or an empty array when the card node or EF is
            // missing.
            byte[] chipIdString = new byte[] { };
            if (cNode != null)
            {
                var ef0005 = cNode.GetChildNode<EF0005ICCommonNode>();
                if (ef0005 != null)
                {
                    chipIdString = Encoding.ASCII.GetBytes(ef0005.CardIcIdentificationVal.IcSerialNumber + "|" + ef0005.CardIcIdentificationVal.IcManufacturingReferences);
                }
            }
            return chipIdString;
        }

        /// <summary>
        /// This is the safety net.
        /// </summary>
        /// <param name="scanData"></param>
        private void SetScanDates(ScanData scanData)
        {
            // Missing first and last dates fall back to MinimumDate, and the first date is then
            // clamped so it never lies before MinimumDate.
            scanData.ReferenceData.FirstDateTime = (scanData.DateFirst == DateTime.MinValue) ? MinimumDate : scanData.DateFirst;
            scanData.ReferenceData.LastDateTime = (scanData.DateLast == DateTime.MinValue) ? MinimumDate : scanData.DateLast;
            scanData.ReferenceData.FirstDateTime = scanData.DateFirst;

            if (scanData.ReferenceData.FirstDateTime < MinimumDate)
            {
                scanData.ReferenceData.FirstDateTime = MinimumDate;
            }

            // A collection time before the last data date is moved up to it, but only when that
            // date is not in the future by local time.
            if (scanData.ReferenceData.CollectionDateTime > DateTime.MinValue
                && scanData.ReferenceData.CollectionDateTime < scanData.DateLast && scanData.DateLast <= DateTime.Now)
            {
                scanData.ReferenceData.CollectionDateTime = scanData.DateLast;
            }

            // Card dates are raised to the card's validity begin when they lie before it.
            if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard || scanData.ReferenceData.Type == ReferenceTypes.WorkshopCard)
            {
                DateTime? icDate = scanData.Actuators.FirstOrDefault()?.CurrentIdentification.ValidFrom;
                if (icDate != null)
                {
                    if (scanData.DateFirst < icDate.Value)
                    {
                        scanData.ReferenceData.FirstDateTime = icDate.Value;
                    }

                    if (scanData.DateLast < icDate.Value)
                    {
                        scanData.ReferenceData.LastDateTime = icDate.Value;
                    }
                }
            }
            else if (scanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
            {
                // For a VU, the first date is truncated to midnight. When collection falls on a
                // later day, the last date moves to the next midnight. Example: a last date at
                // 15:20 collected at 09:00 the next day becomes midnight between them.
                scanData.ReferenceData.FirstDateTime = scanData.ReferenceData.FirstDateTime.Date;
                if (scanData.ReferenceData.CollectionDateTime.Date > scanData.ReferenceData.LastDateTime)
                {
                    scanData.ReferenceData.LastDateTime = scanData.ReferenceData.LastDateTime.AddDays(1).Date;
                }
            }
            else if (scanData.ReferenceData.Type == ReferenceTypes.ControlCard)
            {
                // Control card dates span the earliest to latest control, or SqlDateTime.MinValue
                // when there is none.
                var list = from i in scanData.ControlCardActivityList
                           orderby i.ControlTime ascending
                           select i;
                scanData.ReferenceData.FirstDateTime = list.FirstOrDefault()?.ControlTime ?? (DateTime)SqlDateTime.MinValue;
                scanData.ReferenceData.LastDateTime = list.LastOrDefault()?.ControlTime ?? (DateTime)SqlDateTime.MinValue;
            }
        }

        /// <summary>
        /// Equal to SqlDateTime.MinValue, 1753-01-01; SetScanDates uses it as the lower bound for
        /// the first date.
        /// </summary>
        public static readonly DateTime MinimumDate = SqlDateTime.MinValue.Value;

    }
}
