/*
 * Turns a tachograph download, either a card image or a vehicle unit file, into a ScanData that
 * holds drivers, vehicles, actuators, event sources and a time-sorted event list. ParseData has a
 * Parser read the bytes, and ParseBuffer then builds the ScanData through GetScanDataFromTree.
 * That method branches on whether the tree has a card node or a vehicle unit node, and calls
 * either the card parsers (GetVehicles, GetCardEvents, DriverCardActivities) or GetVUEvents with
 * VUActivities. GetSubType and BuildSpecificCondition map raw records to event subtypes for both
 * branches, and FixScanDates finally settles the reference data's first, last and collection
 * times. CutVehicleActivities separately rebuilds a vehicle unit buffer without the byte ranges of
 * chosen records.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System;
using DradeVik.Logger;
using DradeVik.Server;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.Reader;
using DradeVik.Tplus.Reader.BufferStructure;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Scans;

namespace DradeVik.Tplus.Scan
{
    /// <summary>
    /// This class take IO tachograph data
    /// parse it and make an object for
    /// it.
    /// </summary>
    public class Scanner
    {             
        /// <summary>
        /// Set only by GetScanData(DBBuffer), to a fresh ScanData carrying that buffer's reference
        /// data; the parse results are returned separately and do not pass through this field.
        /// </summary>
        private ScanData _data;

        #region Events
        /// <summary>
        /// This event is raised everytime 
        /// a new data is scanned
        /// </summary>		
        public virtual event DataScanned OnDataScanned;		
        #endregion

        #region Public Functions
        /// <summary>
        /// Entry point for raw bytes; a new Parser is made per call, so no parse state is shared
        /// between calls on the same Scanner.
        /// </summary>
        public ScanData ParseData(byte[] data)
        {
            Parser parser = new Parser();
            return ParseData(data, parser);
        }
        private ScanData ParseData(byte[] data, Parser parser)
        {
            // read reports whether the bytes were recognised; only then are the database buffer
            // and the tree, both taken from this same parser, passed on, otherwise
            // UnknownDataFormat is thrown.
            if (parser.read(data))
            {
                return ParseBuffer(parser.GetDBBuffer(), parser);
            }

            throw new UnknownDataFormat();
        }

        /// <summary>
        /// This function make the FieldsCollection 
        /// of specific refrence data, then parse it and
        /// returns a data
        /// </summary>
        /// <param name="dbBuffer">RefernceData with ValidationState</param>
        /// <returns>Collected and parsed scan data</returns>
        protected ScanData ParseBuffer(DBAdapter.DBBuffer dbBuffer, Parser parser)
        {
            // The reference data object from the buffer is reused as is and gets the buffer's
            // validation state copied onto it before the scan data is built.
            ReferenceData referenceData = dbBuffer.RefData;
            referenceData.ValidationState = dbBuffer.ValidationState;
            // Starting value for the collection time, passed by ref: GetScanDataFromTree may move
            // it to a later card download time for a card, or replace it with the scan data's
            // DateLast for a vehicle unit.
            DateTime downloadDtime = DateTime.UtcNow;
            ScanData scanData = GetScanDataFromTree(parser.GetTreeRoot(), referenceData.Type, ref downloadDtime);

            scanData.ReferenceData = referenceData;

            // The validation time and the two authority key identifiers are recorded only when the
            // validation state is anything other than NotVerified.
            if (scanData.ReferenceData.ValidationState != ValidationStates.NotVerified)
            {
                scanData.ReferenceData.ValidationDateTime = DateTime.UtcNow;
                scanData.AuthorityKid = dbBuffer.CardAuthorityKID;
                scanData.AuthorityKidNation = dbBuffer.NationAuthorityKID;
            }

            // Source is chosen in this order: for a CardCertificate, the first vehicle's
            // registration; for a DriverCard, the first driver's 17-byte identification; for any
            // type with vehicles, the first vehicle's registration; for a CompanyCard without
            // vehicles, the certificate holder reference as hex text or UNK. In any other case
            // Source keeps the value the reference data already had.
            if (scanData.ReferenceData.Type == ReferenceTypes.CardCertificate && scanData.Vehicles.Count > 0)
            {
                scanData.ReferenceData.Source = scanData.Vehicles[0].RegistrationNumber;
            }
            else if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard && scanData.Drivers.Count > 0)
            {
                scanData.ReferenceData.Source = scanData.Drivers[0].Actuator.CurrentIdentification.Identification;
            }
            else if (scanData.Vehicles.Count > 0)
            {
                scanData.ReferenceData.Source = scanData.Vehicles[0].RegistrationNumber;
            }
            else if (scanData.ReferenceData.Type == ReferenceTypes.CompanyCard)
            {
                scanData.ReferenceData.Source = GetCardCertificateHolderReferenceBytesFromTree(parser.GetTreeRoot(), referenceData.Type);
            }

            // Set only after the tree walk, because downloadDtime is changed by ref inside
            // GetScanDataFromTree and holds its final value only now; FixScanDates reads it.
            scanData.ReferenceData.CollectionDateTime = downloadDtime;

            // FixScanDates has to run last, since it fills and clamps the reference dates from
            // DateFirst, DateLast and the collection time set just above.
            return FixScanDates(scanData);
        }

        /// <summary>
        /// Parses data into a new Parser and cuts through the Parser overload; the result is a new,
        /// shorter array, or the parser's own Buffer when nothing is cut.
        /// </summary>
        public byte[] CutVehicleActivities(byte[] data, DateTime from, DateTime to, bool cutSpeed)
        {
            Parser parser = new Parser(data);
            return CutVehicleActivities(parser, from, to, cutSpeed);
        }
        /// <summary>
        /// Builds a list of byte ranges to keep, as {offset, length} pairs, by walking the vehicle
        /// unit node's children in order and skipping each removed record from Start - 1 up to Pos;
        /// lastIndex marks where the next kept range begins. Speed records are removed when
        /// cutSpeed is set, and activity records when their date lies outside the window. Example:
        /// a 100-byte buffer with one removed record of Start 21 and Pos 40 keeps bytes 0..19 (20
        /// bytes) and 40..99 (60 bytes), giving 80 bytes.
        /// </summary>
        public byte[] CutVehicleActivities(Parser parser, DateTime from, DateTime to, bool cutSpeed)
        {
            ArrayList indexes = new ArrayList();
            int lastIndex = 0;
            int indexesCounter = 0;

            // Local path with the same value as the PATH_VU_NODE field; within this method it
            // hides that field.
            string PATH_VU_NODE = "/RootNode/DigtachoNode/FahreinheitNode";
            // A buffer without this node makes the foreach below throw NullReferenceException.
            BsNode fahreinheitNode = parser.GetTreeRoot().GetNodeAtTypePath(PATH_VU_NODE);
            TREP04Node speedNode;
            TREP02Node activitiesNode;
            foreach(object o in fahreinheitNode.Nodes)
            {
                speedNode = o as TREP04Node;
                if (cutSpeed && speedNode != null)
                {	// REMOVE  ALL ALSO MOVING DATA
                    // A kept range is recorded only if it holds bytes; when two removed records
                    // are adjacent, Start - 1 is not past lastIndex, so only lastIndex moves on.
                    if (lastIndex < speedNode.Start - 1)
                    {
                        indexes.Add(new int[] { lastIndex, speedNode.Start - 1 - lastIndex });
                        indexesCounter += speedNode.Start - 1 - lastIndex;
                    }
                    lastIndex = speedNode.Pos;
                }

                activitiesNode = o as TREP02Node;
                if (activitiesNode != null)
                {	// REMOVE ALL ACTIVITY DATA OUTSIDE THE PERIOD
                    // The window is half-open: a record dated exactly at from is kept, and one
                    // dated exactly at to is cut.
                    if (activitiesNode.CurrentDateTime < from || activitiesNode.CurrentDateTime >= to)
                    {	// CUT IT
                        if (lastIndex < activitiesNode.Start - 1)
                        {
                            indexes.Add(new int[] { lastIndex, activitiesNode.Start - 1 - lastIndex });
                            indexesCounter += activitiesNode.Start - 1 - lastIndex;
                        }
                        lastIndex = activitiesNode.Pos;
                    }
                }
            }
            // lastIndex stays 0 when no record was removed, so the parser's buffer itself is
            // returned rather than a copy.
            if (lastIndex == 0)
            {	// NOTHING TO CUT
                return parser.Buffer;
            }

            // Keeps the tail after the last removed record; if that record ended at the buffer's
            // end, no tail range is added.
            if (lastIndex < parser.Buffer.Length)
            {
                indexes.Add(new int[] { lastIndex, parser.Buffer.Length - lastIndex });
                indexesCounter += parser.Buffer.Length - lastIndex;
            }


            // indexesCounter first held the total kept length, which sizes the array, and is then
            // reused as the write offset while the ranges are copied in order.
            byte[] cutData = new byte[indexesCounter];
            indexesCounter = 0;
            foreach (int[] index in indexes)
            {
                Array.Copy(parser.Buffer, index[0], cutData, indexesCounter, index[1]);
                indexesCounter += index[1];
            }
            return cutData;
        }

        /// <summary>
        /// Returns the ASCII bytes of the chip serial number and the manufacturing references
        /// joined by '|', or an empty array when the card node or its EF0005 node is absent. The
        /// casts throw InvalidCastException if a node at those paths has another type.
        /// </summary>
        private byte[] GetCardChipIdFromTree(RootNode rNode, ReferenceTypes refType)
        {
            byte[] result = new byte[0];
            CardNode cNode = (CardNode)rNode.GetNodeAtTypePath(PATH_CARD_NODE);
            if (cNode != null)
            {
                EF0005Node efIccfNode = (EF0005Node)cNode.GetNodeAtTypePath("EF0005Node");
                if (efIccfNode != null)
                {
                    result = System.Text.Encoding.ASCII.GetBytes(efIccfNode.CardIcIdentificationVal.IcSerialNumber + "|" + efIccfNode.CardIcIdentificationVal.IcManufacturingReferences);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the certificate holder reference as uppercase hex text in ASCII bytes, without
        /// leading zeros, so a KID of 255 gives FF; a zero or missing reference gives UNK.
        /// </summary>
        private byte[] GetCardCertificateHolderReferenceBytesFromTree(RootNode rNode, ReferenceTypes refType)
        {
            ulong result = this.GetCardCertificateHolderReferenceFromTree(rNode, refType);
            if (result > 0UL)
            {
                return System.Text.Encoding.ASCII.GetBytes(result.ToString("X"));
            }
            return System.Text.Encoding.ASCII.GetBytes("UNK");
        }

        /// <summary>
        /// Follows the card node, then EFC100Node/CertificateNode, and returns the KID value as
        /// ulong. It returns 0 when the card node, the certificate node or its content is missing,
        /// and the bytes variant above turns that 0 into UNK.
        /// </summary>
        private ulong GetCardCertificateHolderReferenceFromTree(RootNode rNode, ReferenceTypes refType)
        {
            CardNode cNode = (CardNode)rNode.GetNodeAtTypePath(PATH_CARD_NODE);
            if (cNode != null)
            {
                CertificateNode efCNode = (CertificateNode)cNode.GetNodeAtTypePath("EFC100Node/CertificateNode");
                if (efCNode != null && efCNode.CertificateContentVal.CertContent != null)
                {
                    return (ulong)efCNode.CertificateContentVal.CertContent.CertificateHolderReference.KIDVal;
                }
            }
            return 0UL;
        }

        /// <summary>
        /// This function make the FieldsCollection of 
        /// specific refrence data, then parse it and
        /// returns a data 
        /// </summary>
        /// <param name="rNode">
        /// RootNode of buffer tree
        /// </param>
        /// <returns>
        /// Collected and parsed scan data
        /// </returns>
        protected ScanData GetScanDataFromTree(RootNode rNode, ReferenceTypes refType, ref DateTime downloadDtime)
        {
            // A card tree is read in the first branch and a vehicle unit tree in the second;
            // anything else throws UnknownDataFormat. The card node is tested first, so a tree
            // holding both nodes is read as a card. After the branch, event sources, actuators and
            // the first and last event times are gathered from what the branch produced.
            ScanData data = new ScanData();
            DriversCollection drivers = new DriversCollection();
            VehiclesCollection vehicles = new VehiclesCollection();
            // Receives the vehicles that GetVehicles flags by their label or by a last use that is
            // not in the past.
            VehiclesCollection vehiclesProblematic = new VehiclesCollection();
            if (rNode.GetNodeAtTypePath(PATH_CARD_NODE) != null)
            {
                Actuator dActuator = null;
                // The card identification node supplies the actuator. When this node is missing,
                // only a CompanyCard gets events, from GetCompanyCardEvents, and a company card
                // that does have this node gets no events here.
                EF0520Node efDriversNode = (EF0520Node)rNode.GetNodeAtTypePath(PATH_CARD_DRIVERS);
                if (efDriversNode != null)
                {
                    dActuator = new Actuator();
                    dActuator.CurrentIdentification.ValidFrom = efDriversNode.CardIdentification.CardValidityBegin;
                    dActuator.CurrentIdentification.ValidUntil = efDriversNode.CardIdentification.CardExpiryDate;
                    // Identification is 17 bytes: the issuing member state in byte 0, then the 16
                    // card number bytes in bytes 1 to 16. ParseBuffer uses it as the Source of a
                    // driver card.
                    dActuator.CurrentIdentification.Identification = new byte[17];
                    dActuator.CurrentIdentification.Identification[0] = (byte)(int)efDriversNode.CardIdentification.CardIssuingMemberState;
                    Array.Copy(efDriversNode.CardIdentification.CardNumber.Native, 0,
                        dActuator.CurrentIdentification.Identification, 1, 16);
                    if (refType == ReferenceTypes.DriverCard)
                    {
                        DriverCardHolderIdentificationNode nDriverIdentification = (DriverCardHolderIdentificationNode)efDriversNode.GetNodeAtTypePath("DriverCardHolderIdentificationNode");
                        if (nDriverIdentification != null)
                        {
                            Driver driver = new Driver();
                            driver.DateBirth = nDriverIdentification.DriverCardHolderIdentification.CardHolderBirthDate;
                            driver.CardName = nDriverIdentification.DriverCardHolderIdentification.CardHolderName.ToString();
                            // Surnames get a '? ' prefix unless the licence is for police control;
                            // the same rule is applied to names from vehicle unit records and to
                            // vehicle labels.
                            if (LicenceUtils.Licenceing.IsPoliceControl)
                            {
                                driver.SurName = nDriverIdentification.DriverCardHolderIdentification.CardHolderName.HolderSurname;
                            }
                            else
                            {
                                driver.SurName = "? " + nDriverIdentification.DriverCardHolderIdentification.CardHolderName.HolderSurname;
                            }
                            driver.FirstName = nDriverIdentification.DriverCardHolderIdentification.CardHolderName.HolderFirstNames;
                            driver.Actuator = dActuator;
                            driver.Actuator.Type = ActuatorTypes.Driver;
                            driver.Actuator.Name = driver.CardName;
                            drivers.Add(driver);
                        }
                        // drivers[0].Actuator is the same object as dActuator, now with its type
                        // and name set; without a holder identification node, the bare actuator
                        // from the card identification is used.
                        if (drivers.Count > 0)
                        {
                            dActuator = drivers[0].Actuator;
                        }

                        // GetVehicles fills vehiclesEvents with first-use and last-use events, and
                        // GetCardEvents needs the returned vehicles to attach event sources by
                        // time; it also adds those use events to the card events.
                        EventsCollection vehiclesEvents = new EventsCollection();
                        vehicles = this.GetVehicles(rNode, refType, ref vehiclesEvents, ref vehiclesProblematic);

                        // GetCardEvents throws if the actuator or the vehicles collection is null,
                        // so both must be built before this call.
                        data.Events = this.GetCardEvents(rNode, dActuator, vehicles, vehiclesEvents);
                    }
                }
                else if(refType == ReferenceTypes.CompanyCard)
                {
                    data.Events = this.GetCompanyCardEvents(rNode);
                }

                // Because ParseBuffer passes in the current UTC time, the card's last download
                // time replaces it only if it lies after that time.
                EF050ENode nAppIdentification = (EF050ENode)rNode.GetNodeAtTypePath(PATH_CARD_NODE + "/EF050ENode");
                if (nAppIdentification != null && downloadDtime < nAppIdentification.LastCardDownload)
                {
                    downloadDtime = nAppIdentification.LastCardDownload;
                }
            }
            else if (rNode.GetNodeAtTypePath(PATH_VU_NODE) != null)
            {
                // The vehicle starts with UNK placeholders, a zero odometer and the current time
                // as first use. The TREP01 identification, when present, replaces the numbers and
                // labels, and GetVUEvents raises the odometer to the highest midnight value.
                FahreinheitNode vuNode = (FahreinheitNode)rNode.GetNodeAtTypePath(PATH_VU_NODE);
                if (vuNode != null)
                {
                    Vehicle vuVehicle = new Vehicle();
                    vuVehicle.EventSource = new EventSource();
                    vuVehicle.EventSource.Matric = System.Text.Encoding.UTF8.GetBytes("UNK");
                    vuVehicle.EventSource.Name = "UNK";
                    vuVehicle.EventSource.Type = EventSourceTypes.RegNumber;
                    vuVehicle.Odometer = 0.0F;
                    vuVehicle.Labelling = vuVehicle.EventSource.Name;
                    vuVehicle.FirstUse = DateTime.UtcNow;

                    TREP01Node vuIdentification = (TREP01Node)vuNode.GetNodeAtTypePath("TREP01Node");
                    if (vuIdentification != null)
                    {
                        vuVehicle.IdentificationNumber = vuIdentification.VehicleIdentificationNumber.Native;
                        vuVehicle.RegistrationNumber = vuIdentification.VehicleRegistrationIdentificationVal.Native;
                        vuVehicle.Labelling = vuIdentification.VehicleRegistrationIdentificationVal.ToString();
                        vuVehicle.TachographType = TachographTypes.Card;
                        vuVehicle.EventSource.Name = vuIdentification.VehicleIdentificationNumber.ToString();
                    }
                    ActuatorsLog actuatorsLog = new ActuatorsLog();
                    // GetVUEvents adds the drivers found in card records to drivers and fills
                    // actuatorsLog with card insert and withdraw times. It also uses that log to
                    // attach an actuator to each event by its time.
                    data.Events = this.GetVUEvents(vuNode, ref drivers, ref vuVehicle, ref actuatorsLog);

                    vehicles.Add(vuVehicle);

                    if (data.Actuators == null)
                    {
                        data.Actuators = new ActuatorsCollection();
                    }
                    // Copies the logged actuators into the scan data's actuator collection, which
                    // was created just above if it was still null.
                    if (actuatorsLog.Count > 0)
                    {
                        for (int i = 0; i < actuatorsLog.Count; i++)
                        {
                            data.Actuators.Add(actuatorsLog[i]);
                        }
                    }
                    // For a vehicle unit, the collection time becomes the scan data's DateLast as
                    // it stands here, before the event-based filling further down, rather than the
                    // clock or a card field.
                    downloadDtime = data.DateLast;
                }
            }
            else
            {
                throw new UnknownDataFormat();
            }

            // Vehicles and drivers are attached first; their event sources and actuators are then
            // flattened into the ScanData collections, which are created only when needed.
            data.Vehicles = vehicles;
            if (data.Vehicles.Count > 0)
            {
                if (data.EventSources == null)
                {
                    data.EventSources = new EventSourcesCollection();
                }

                foreach (EventSource es in data.Vehicles.EventSources)
                {
                    data.EventSources.Add(es);
                }
            }

            data.Drivers = drivers;
            if (data.Drivers.Count > 0)
            {
                if (data.Actuators == null)
                {
                    data.Actuators = new ActuatorsCollection();
                }

                foreach (Actuator dActuator in data.Drivers.Actuators)
                {
                    data.Actuators.Add(dActuator);
                }
            }

            // Events are sorted before DateFirst and DateLast are read from the first and last
            // entries. Each of those two dates is filled only while it still equals
            // DateTime.MinValue.
            if (data.Events.Count > 0)
            {
                data.Events.Sort();
                if (data.DateFirst == DateTime.MinValue)
                {
                    data.DateFirst = data.Events[0].DateTime;
                }
                if (data.DateLast == DateTime.MinValue)
                {
                    data.DateLast = data.Events[data.Events.Count - 1].DateTime;
                }
            }

            return data;
        }

        // THIS FUNCTION READ THE DATA FROM SCREENED DATA FROM THE DATABASE
        // SHOULD BE AVOIDED IF AT ALL POSSIBLE
        protected ScanData GetScanData(DBAdapter.DBBuffer dbBuffer)
        {
            // Rebuilds scan data from bytes already stored with the reference data. _data only
            // keeps that reference data, while a separate ScanData comes back from ParseData,
            // which throws UnknownDataFormat if the stored bytes are not recognised.
            _data = new ScanData();
            _data.ReferenceData = dbBuffer.RefData;

            return ParseData(dbBuffer.RefData.Data);
        }

        /// <summary>
        /// This function parse one tachograph data to a tree these 
        /// function will  be used while decomposing the list of scanned
        /// data in database.
        /// </summary>
        private ScanData GetScanData(byte[] dataBuffer, Parser parser)
        {
            // After read, the buffer's stored reference bytes are parsed again from scratch,
            // through GetScanData and ParseData with a new parser.
            parser.read(dataBuffer);
            return GetScanData(parser.GetDBBuffer());
        }
        #endregion
        
        #region Data Parsers
        
        /// <summary>
        /// This function parse all company card events
        /// </summary>
        /// <param name="rNode">Identifies the root node</param>
        private EventsCollection GetCompanyCardEvents(RootNode rNode)
        {
            // Walks the company activity records as siblings. Each kept record becomes one
            // CompanyCard event, with the card number as the actuator's identity and the vehicle
            // registration as the event source.
            EventsCollection events = new EventsCollection();
            Event tEvent;
            string PATH_COMPANY_CARD_EVENTS = "/RootNode/DigtachoNode/CardNode/EF050DNode/CompanyActivityNode";

            CompanyActivityNode activityNode = (CompanyActivityNode)rNode.GetNodeAtTypePath(PATH_COMPANY_CARD_EVENTS);
            if (activityNode != null)
            {
                // Sibling loop pattern used throughout this class: NextNode is cast to the record
                // type, a null ends the loop normally, and a sibling of another type throws
                // InvalidCastException, which is caught as the end of the records.
                while (activityNode != null)
                {
                    // Records whose year lies outside 1991 to 2105 are skipped, but the walk goes
                    // on to the next sibling.
                    if (activityNode.CompanyActivityRecord.CompanyActivityTime.Year > 1990 &&
                        activityNode.CompanyActivityRecord.CompanyActivityTime.Year < 2106)
                    {
                        tEvent = new Event();
                        tEvent.EventType = EventTypes.CompanyCard;
                        tEvent.DateTime = activityNode.CompanyActivityRecord.CompanyActivityTime;
                        // Activity types other than the four listed keep the NoOperation subtype,
                        // but their events are still added.
                        EventSubtypes me = EventSubtypes.NoOperation;
                        switch (activityNode.CompanyActivityRecord.CompanyActivityType)
                        {
                            case CompanyActivityType.LoadingOfData:
                            case CompanyActivityType.DownloadingToTechnForCalibration:
                                me = EventSubtypes.CompanyCardDownload;
                                break;
                            case CompanyActivityType.Lock:
                                me = EventSubtypes.CompanyCardIn;
                                break;
                            case CompanyActivityType.Unlock:
                                me = EventSubtypes.CompanyCardOut;
                                break;
                        }

                        tEvent.EventSubType = me;
                        // Value is 'numeric type;type name;period begin;period end', with the
                        // dates in their default string form.
                        tEvent.Value = ((int)activityNode.CompanyActivityRecord.CompanyActivityType) + ";";
                        tEvent.Value += activityNode.CompanyActivityRecord.CompanyActivityType.ToString() + ";";
                        tEvent.Value += activityNode.CompanyActivityRecord.DownloadPeriodBegin + ";";
                        tEvent.Value += activityNode.CompanyActivityRecord.DownloadPeriodEnd;
                        tEvent.EventSource = new EventSource(EventSourceTypes.RegNumber, 
                            activityNode.CompanyActivityRecord.VehicleRegistrationInformation.ToString(),
                            activityNode.CompanyActivityRecord.VehicleRegistrationInformation.Native
                            );
                        tEvent.Actuator = new Actuator();
                        tEvent.Actuator.IdentityNumber = activityNode.CompanyActivityRecord.CardNumberInformation.CardNumber.Native;

                        events.Add(tEvent);
                    }

                    try
                    {
                        activityNode = (CompanyActivityNode)activityNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            return events;
        }


        /// <summary>
        /// This function parse all vehicle events
        /// </summary>
        /// <param name="vuNode">Identifies the vehicle unit node</param>
        private EventsCollection GetVUEvents(FahreinheitNode vuNode, ref DriversCollection drivers,
            ref Vehicle vehicle, ref ActuatorsLog actuatorsLog)
        {
            // Builds the vehicle unit events from the unit node's children in a fixed order: daily
            // activity records, speed blocks, over-speeding, faults, other events, identification,
            // calibrations, download, controls and company locks. The speed, over-speeding, fault
            // and other event records read their actuator from actuatorsLog, so the daily records,
            // which fill that log, must be walked first.
            EventsCollection events = new EventsCollection();
            Event tEvent;
            TREP02Node trepNode = (TREP02Node)vuNode.GetNodeAtTypePath("TREP02Node");
            Event lastRecordEvent = new Event();
            if (trepNode != null)
            {
                lastRecordEvent.DateTime = trepNode.CurrentDateTime;
            }
            // Each daily record adds its events through VUActivities, then one 0x5101 event
            // carrying the midnight odometer.
            while (trepNode != null)
            {
                // The vehicle odometer ends as the largest midnight odometer over all daily
                // records, and never drops below its starting value.
                vehicle.Odometer = Math.Max(trepNode.OdometerValueMidnight, vehicle.Odometer);
                // VUActivities returns the latest-timed event of the day, or an event holding the
                // record's date-time when nothing later was found.
                lastRecordEvent = VUActivities(ref events, trepNode, vehicle, ref drivers, ref actuatorsLog);
                tEvent = new Event();
                tEvent.EventType = EventTypes.Vehicle;
                tEvent.EventSubType = (EventSubtypes)(ushort)0x5101;
                tEvent.Value = trepNode.OdometerValueMidnight.ToString();
                tEvent.ValidationState = trepNode.SignatureValidationState;
                tEvent.EventSource = vehicle.EventSource;
                // The actuator is whichever one the log holds for the record's date-time.
                tEvent.Actuator = actuatorsLog[trepNode.CurrentDateTime];
                // Timing of the odometer event: if the day's latest event is a work change, single
                // or crew, the event goes at 23:59 of that day; otherwise it goes at that latest
                // event's time. Example: a day ending with work at 14:30 gets 23:59, and a day
                // ending with rest at 18:00 gets 18:00.
                if (lastRecordEvent.EventSubType == EventSubtypes.VUActivityWorkSingle ||
                    lastRecordEvent.EventSubType == EventSubtypes.VUActivityWorkMulti)
                {
                    tEvent.DateTime = lastRecordEvent.DateTime.Date.AddHours(23.00).AddMinutes(59.00);
                }
                else
                {
                    tEvent.DateTime = lastRecordEvent.DateTime;
                }
                events.Add(tEvent);

                try
                {
                    trepNode = (TREP02Node)trepNode.NextNode;
                }
                    // END OF RECORDS
                catch (InvalidCastException) { break; }
            }

            // SPEED RECORDS
            TREP04Node speedNode = (TREP04Node)vuNode.GetNodeAtTypePath("TREP04Node");
            if (speedNode != null)
            {
                // Each detailed speed block under TREP04 becomes one 0x7101 event at the block's
                // begin date, with the block's CSV as value and the TREP04 signature state.
                VuDetailedSpeedBlockRecordNode detailedSpeedNode = (VuDetailedSpeedBlockRecordNode)speedNode.GetNodeAtTypePath("VuDetailedSpeedBlockRecordNode");
                while (detailedSpeedNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x7101;
                    tEvent.DateTime = detailedSpeedNode.SpeedBlockBeginDate;
                    tEvent.Value = detailedSpeedNode.Csv;
                    tEvent.ValidationState = speedNode.SignatureValidationState;
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = actuatorsLog[tEvent.DateTime];
                    events.Add(tEvent);
                    try
                    {
                        detailedSpeedNode = (VuDetailedSpeedBlockRecordNode)detailedSpeedNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // SPEED EVENT RECORDS
            VuOverSpeedingEventRecordNode overSpeedNode = (VuOverSpeedingEventRecordNode)vuNode.GetNodeAtTypePath("TREP03Node/VuOverSpeedingEventRecordNode");
            // Over-speeding records under TREP03 become 0x6400 events at the fault begin time with
            // the record's CSV. No validation state is set on these events or on the fault and
            // other event records that follow.
            if (overSpeedNode != null)
            {
                while (overSpeedNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x6400;
                    tEvent.DateTime = overSpeedNode.VuOverSpeedingEventRecord.FaultBeginTime;
                    tEvent.Value = overSpeedNode.VuOverSpeedingEventRecord.ToCSV();
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = actuatorsLog[tEvent.DateTime];
                    events.Add(tEvent);
                    try
                    {
                        overSpeedNode = (VuOverSpeedingEventRecordNode)overSpeedNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // FAULT EVENT RECORDS
            VuFaultRecordNode faultNode = (VuFaultRecordNode)vuNode.GetNodeAtTypePath("TREP03Node/VuFaultRecordNode");
            if (faultNode != null)
            {
                while (faultNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x6200;
                    tEvent.DateTime = faultNode.VuFaultRecordVal.FaultBeginTime;
                    // Value is the numeric fault type, then ';', then the fault type's name.
                    tEvent.Value = ((int)faultNode.VuFaultRecordVal.FaultType) + ";" + faultNode.VuFaultRecordVal.FaultType;
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = actuatorsLog[tEvent.DateTime];
                    events.Add(tEvent);
                    try
                    {
                        faultNode = (VuFaultRecordNode)faultNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // OTHER EVENT RECORDS
            VuEventRecordNode otherNode = (VuEventRecordNode)vuNode.GetNodeAtTypePath("TREP03Node/VuEventRecordNode");
            if (otherNode != null)
            {
                while (otherNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x6100;
                    tEvent.DateTime = otherNode.VuEventRecordVal.FaultBeginTime;
                    tEvent.Value = ((int)otherNode.VuEventRecordVal.FaultType) + ";";
                    tEvent.Value += ((int)otherNode.VuEventRecordVal.FaultPurpose) + ";";
                    // The third field is the duration in seconds; a record running from 10:00:00
                    // to 10:05:00 gives 300.
                    tEvent.Value += (otherNode.VuEventRecordVal.FaultEndTime - otherNode.VuEventRecordVal.FaultBeginTime).TotalSeconds + ";";
                    tEvent.Value += otherNode.VuEventRecordVal.FaultType;
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = actuatorsLog[tEvent.DateTime];
                    events.Add(tEvent);
                    try
                    {
                        otherNode = (VuEventRecordNode)otherNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // GENERAL INFO - OBLIGATORY - VU Identification
            TREP05Node sNode = (TREP05Node)vuNode.GetNodeAtTypePath("TREP05Node");
            // TREP05 gives two 0x7401 events told apart by their leading text. The 'VI;' event
            // holds identification fields and is dated at the software installation date; the
            // 'SP;' event holds paired sensor fields and is dated at the first pairing date. Value
            // is built with +=, and a null starting Value concatenates as empty in C#.
            if (sNode != null)
            {
                tEvent = new Event();
                tEvent.EventType = EventTypes.Vehicle;
                tEvent.EventSubType = (EventSubtypes)(ushort)0x7401;
                tEvent.DateTime = sNode.VuIdentificationVal.VuSoftwareIdentificationVal.VuSoftInstallationDate;
                tEvent.Value += "VI;";
                tEvent.Value += sNode.VuIdentificationVal.VuManufacturerName.ToString() + ";";
                tEvent.Value += sNode.VuIdentificationVal.VuManufacturerAddress.ToString() + ";";
                tEvent.Value += sNode.VuIdentificationVal.VuPartNumber.ToString() + ";";
                tEvent.Value += sNode.VuIdentificationVal.VuSerialNumber.ToString() + ";";
                tEvent.Value += sNode.VuIdentificationVal.VuManufacturingDate.ToString() + ";";
                tEvent.Value += sNode.VuIdentificationVal.VuSoftwareIdentificationVal.VuSoftwareVersion.ToString() + ";";
                tEvent.Value += sNode.VuIdentificationVal.VuApprovalNumber.ToString();
                tEvent.EventSource = vehicle.EventSource;
                // Identification, sensor, calibration, download, control and lock events carry no
                // actuator.
                tEvent.Actuator = null;

                events.Add(tEvent);

                tEvent = new Event();
                tEvent.EventType = EventTypes.Vehicle;
                tEvent.EventSubType = (EventSubtypes)(ushort)0x7401;
                tEvent.DateTime = sNode.SensorPairedVal.SensorPairingDateFirst;
                tEvent.Value += "SP;";
                tEvent.Value += sNode.SensorPairedVal.SensorApprovalNumber.ToString() + ";";
                tEvent.Value += sNode.SensorPairedVal.SensorSerialNumber.ToString() + ";";
                tEvent.Value += sNode.VuCalibrations.ToString();
                tEvent.EventSource = vehicle.EventSource;
                tEvent.Actuator = null;

                events.Add(tEvent);
            }

            // OTHER INFO - VU CALIBRATIONS GOES HERE

            VuCalibrationRecordNode calibNode = (VuCalibrationRecordNode)vuNode.GetNodeAtTypePath("TREP05Node/VuCalibrationRecordNode");
            if (calibNode != null)
            {
                // offset adds 100 ms per calibration record and counts across all records, so
                // records sharing an old time value still get distinct, ordered timestamps: the
                // first at +0 ms, the third at +200 ms.
                int offset = 0;
                while (calibNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x7401;
                    tEvent.DateTime = calibNode.VuCalibrationRecordVal.CalibrationRecordVal.OldTimeValue.AddMilliseconds(offset);
                    // The fields are 'CA;', then workshop data, purpose, new time, next
                    // calibration date, old and new odometer, authorised speed, the constants,
                    // tyre data, and vehicle identification and registration, separated by ';'.
                    tEvent.Value += "CA;";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.WorkshopName.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.WorkshopAddress.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.WorkshopCardNumber.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.WorkshopCardExpiryDate.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationPurposeVal + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.NewTimeValue.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.NextCalibrationDate.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.OldOdometerValue.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.NewOdometerValue.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.AuthorisedSpeed.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.KConstantOfRecordingEquipment.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.LTyreCircumference.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.TyreSize.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.WVehicleCharacteristicConstant.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.VehicleIdentificationNumber.ToString() + ";";
                    tEvent.Value += calibNode.VuCalibrationRecordVal.CalibrationRecordVal.VehicleRegistrationIdentificationVal.ToString();
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = null;
                    events.Add(tEvent);
                    offset += 100;
                    try
                    {
                        calibNode = (VuCalibrationRecordNode)calibNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            TREP01Node oneTreop2 = (TREP01Node)vuNode.GetNodeAtTypePath("TREP01Node");
            if (oneTreop2 != null)
            {
                // The download record becomes a 0x4601 event only when its year is 1971 to 2105;
                // its value is the company card number and the name.
                if (oneTreop2.VuDownloadActivityDataVal.DownloadingTime.Year > 1970 &&
                    oneTreop2.VuDownloadActivityDataVal.DownloadingTime.Year < 2106)
                {

                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x4601;
                    tEvent.DateTime = oneTreop2.VuDownloadActivityDataVal.DownloadingTime;
                    tEvent.Value = oneTreop2.VuDownloadActivityDataVal.CompanyCardNumber.ToString() + ";";
                    tEvent.Value += oneTreop2.VuDownloadActivityDataVal.CompanyOrWorkshopName.ToString();

                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = null;
                    events.Add(tEvent);
                }
            }
            VuControlActivityRecordNode vControlNode = (VuControlActivityRecordNode)vuNode.GetNodeAtTypePath("TREP01Node/VuControlActivityRecordNode");
            if (vControlNode != null)
            {
                // Each control record becomes a 0x4801 event at the control time, with value
                // 'numeric type;card;period begin;period end;type name'.
                while (vControlNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x4801;
                    tEvent.DateTime = vControlNode.VuControlActivityRecordVal.ControlTime;
                    tEvent.Value = ((int)vControlNode.VuControlActivityRecordVal.ControlTypeVal) + ";";
                    tEvent.Value += vControlNode.VuControlActivityRecordVal.ControlCardNumber.ToString() + ";";
                    tEvent.Value += vControlNode.VuControlActivityRecordVal.ControlDownloadPeriodBegin.ToString() + ";";
                    tEvent.Value += vControlNode.VuControlActivityRecordVal.ControlDownloadPeriodEnd.ToString() + ";";
                    tEvent.Value += vControlNode.VuControlActivityRecordVal.ControlTypeVal;
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = null;

                    events.Add(tEvent);
                    try
                    {
                        vControlNode = (VuControlActivityRecordNode)vControlNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // EINTRITT, AUSTRITT
            VuCompanyLockRecordNode vCompanyLockNode = (VuCompanyLockRecordNode)vuNode.GetNodeAtTypePath("TREP01Node/VuCompanyLockRecordNode");
            if (vCompanyLockNode != null)
            {
                // Each company lock gives a 0x4701 event at lock-in time, carrying the lock-out
                // time in its value. A 0x4702 event at lock-out time, carrying the lock-in time,
                // is added only when the lock-out year is before 2106.
                while (vCompanyLockNode != null)
                {
                    tEvent = new Event();
                    tEvent.EventType = EventTypes.Vehicle;
                    tEvent.EventSubType = (EventSubtypes)(ushort)0x4701;
                    tEvent.DateTime = vCompanyLockNode.VuCompanyLocksRecordVal.LockInTime;
                    tEvent.Value = vCompanyLockNode.VuCompanyLocksRecordVal.CompanyCardNumber.ToString() + ";";
                    tEvent.Value += vCompanyLockNode.VuCompanyLocksRecordVal.CompanyName.ToString() + ";";
                    tEvent.Value += vCompanyLockNode.VuCompanyLocksRecordVal.CompanyAddress.ToString() + ";";
                    tEvent.Value += vCompanyLockNode.VuCompanyLocksRecordVal.LockOutTime;
                    tEvent.EventSource = vehicle.EventSource;
                    tEvent.Actuator = null;

                    events.Add(tEvent);

                    if (vCompanyLockNode.VuCompanyLocksRecordVal.LockOutTime.Year < 2106)
                    {
                        tEvent = new Event();
                        tEvent.EventType = EventTypes.Vehicle;
                        tEvent.EventSubType = (EventSubtypes)(ushort)0x4702;
                        tEvent.DateTime = vCompanyLockNode.VuCompanyLocksRecordVal.LockOutTime;
                        tEvent.Value = vCompanyLockNode.VuCompanyLocksRecordVal.CompanyCardNumber.ToString() + ";";
                        tEvent.Value += vCompanyLockNode.VuCompanyLocksRecordVal.CompanyName.ToString() + ";";
                        tEvent.Value += vCompanyLockNode.VuCompanyLocksRecordVal.CompanyAddress.ToString() + ";";
                        tEvent.Value += vCompanyLockNode.VuCompanyLocksRecordVal.LockInTime;
                        tEvent.EventSource = vehicle.EventSource;
                        tEvent.Actuator = null;

                        events.Add(tEvent);
                    }

                    try
                    {
                        vCompanyLockNode = (VuCompanyLockRecordNode)vCompanyLockNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            return events;
        }


        private Event VUActivities(ref EventsCollection events, TREP02Node dataNode, Vehicle vehicle, ref DriversCollection drivers, ref ActuatorsLog actuatorsLog)
        {
            // Returns null for a null node; the loop in GetVUEvents only calls this with a
            // non-null node.
            if (dataNode == null)
            {
                return null;
            }

            // trepEvent tracks the latest time seen for this daily record. It starts at the
            // record's date-time, moves to card insert or withdraw times on the same calendar day,
            // and is replaced by any later activity change event, which lets the caller read that
            // event's subtype.
            Event trepEvent = new Event();
            trepEvent.DateTime = dataNode.CurrentDateTime;
            Event tacho;

            Driver driver = null;

            // Each card insert and withdraw record yields a driver, found or newly created, plus
            // an insert event and a withdraw event.
            VuCardIWRecordNode ciNode = (VuCardIWRecordNode)dataNode.GetNodeAtTypePath("VuCardIWRecordNode");
            while (ciNode != null)
            {
                Actuator actuator = new Actuator();
                actuator.Type = ActuatorTypes.Driver;
                actuator.Name = ciNode.VuCardIWRecordVal.CardHolderName.ToString();
                actuator.CurrentIdentification.Identification = ciNode.VuCardIWRecordVal.FullCardNumberVal.Native;
                actuator.CurrentIdentification.ValidUntil = ciNode.VuCardIWRecordVal.CardExpiryDate;

                // ITERATE THE NAMES, WHEN WE HAVE T1.. T982 CARDS AND ALL HAVE THE SAME NAME
                for (int i = 2; i < 100; i++)
                {
                    driver = drivers.GetByCardName(actuator.Name);
                    if (driver == null || driver.CurrentCardIdStr == actuator.IdentityNumberStr)
                    {
                        break;
                    }

                    actuator.Name = ciNode.VuCardIWRecordVal.CardHolderName.ToString() + " " + i.ToString();
                }

                // A driver found by name keeps its own actuator; a new driver is created around
                // this actuator only when no name matched.
                if (driver == null)
                {
                    driver = new Driver();
                    driver.FirstName = ciNode.VuCardIWRecordVal.CardHolderName.HolderFirstNames;
                    if (LicenceUtils.Licenceing.IsPoliceControl)
                    {
                        driver.SurName = ciNode.VuCardIWRecordVal.CardHolderName.HolderSurname;
                    }
                    else
                    {
                        driver.SurName = "? " + ciNode.VuCardIWRecordVal.CardHolderName.HolderSurname;
                    }
                    driver.CardName = actuator.Name;
                    driver.Actuator = actuator;
                    drivers.Add(driver);
                }

                tacho = new Event();
                tacho.EventSource = vehicle.EventSource;
                tacho.EventType = EventTypes.Vehicle;
                tacho.DateTime = ciNode.VuCardIWRecordVal.CardInseritionTime;
                tacho.Value = ciNode.VuCardIWRecordVal.VehicleOdometerValueAtInsertion + "";
                tacho.ValidationState = dataNode.SignatureValidationState;
                // DRIVER_IN  (ENTER VEHICLE)
                tacho.EventSubType = (EventSubtypes)(ushort)0x01;
                // Only events from a slot other than Passenger go into the events and the actuator
                // log, with true for the insert and false for the withdraw below; that log is what
                // actuatorsLog[time] reads later.
                if (ciNode.VuCardIWRecordVal.CardSlotNumberVal == CardSlotNumber.Passenger)
                {	// SET EVENT AS CO-DRIVER
                    tacho.EventSubType = (EventSubtypes)(ushort)0x02;
                }
                else
                {
                    actuatorsLog.Add(tacho.DateTime, driver.Actuator, true);

                    // AddNoDuplicates is used for these card events, unlike the plain Add used for
                    // the other events built in this method.
                    events.AddNoDuplicates(tacho);
                }

                tacho.Actuator = driver.Actuator;

                Event tachoOut = new Event();
                tachoOut.EventSource = vehicle.EventSource;
                tachoOut.EventType = EventTypes.Vehicle;
                tachoOut.DateTime = ciNode.VuCardIWRecordVal.CardWithdrawalTime;
                tachoOut.Value = ciNode.VuCardIWRecordVal.VehicleOdometerValueAtWithdrawal + "";
                tachoOut.ValidationState = dataNode.SignatureValidationState;
                // DRIVER_OUT (LEAVE VEHICLE)
                tachoOut.EventSubType = (EventSubtypes)(ushort)0x03;
                if (ciNode.VuCardIWRecordVal.CardSlotNumberVal == CardSlotNumber.Passenger)
                {	// SET EVENT AS CO-DRIVER
                    tachoOut.EventSubType = (EventSubtypes)(ushort)0x04;
                }
                else
                {
                    actuatorsLog.Add(tachoOut.DateTime, driver.Actuator, false);

                    tachoOut.Actuator = driver.Actuator;

                    events.AddNoDuplicates(tachoOut);
                }

                // Only insert and withdraw times on the record's own calendar day can move
                // trepEvent, so a session that crosses midnight cannot push it into another day.
                if (ciNode.VuCardIWRecordVal.CardInseritionTime.Date == dataNode.CurrentDateTime.Date)
                {
                    if (ciNode.VuCardIWRecordVal.CardInseritionTime > trepEvent.DateTime)
                    {
                        trepEvent.DateTime = ciNode.VuCardIWRecordVal.CardInseritionTime;
                    }
                }

                if (ciNode.VuCardIWRecordVal.CardWithdrawalTime.Date == dataNode.CurrentDateTime.Date)
                {
                    if (ciNode.VuCardIWRecordVal.CardWithdrawalTime > trepEvent.DateTime)
                    {
                        trepEvent.DateTime = ciNode.VuCardIWRecordVal.CardWithdrawalTime;
                    }
                }

                try
                {
                    ciNode = (VuCardIWRecordNode)ciNode.NextNode;
                }
                    // END OF RECORDS
                catch (InvalidCastException) { break; }
            }

            // Conditions are read only when the record's count is above zero, and the walk stops
            // at the first record whose type is zero.
            if (dataNode.VuSpecificConditions > 0)
            {
                SpecificConditionRecordNode scNode = (SpecificConditionRecordNode)dataNode.GetNodeAtTypePath("SpecificConditionRecordNode");
                while (scNode != null && scNode.SpecificCondition.SpecificConditionType > 0)
                {
                    tacho = BuildSpecificCondition(scNode);
                    tacho.EventType = EventTypes.Vehicle;
                    tacho.EventSource = vehicle.EventSource;
                    tacho.Actuator = actuatorsLog[tacho.DateTime];

                    events.Add(tacho);
                    try
                    {
                        scNode = (SpecificConditionRecordNode)scNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            VuActivityChangeInfoNode infoNode = (VuActivityChangeInfoNode)dataNode.GetNodeAtTypePath("VuActivityChangeInfoNode");
            while (infoNode != null)
            {
                // Entries for slot None are skipped; every other change is dated at the record's
                // midnight plus the entry's time offset.
                if (infoNode.Info.Slot != ActivitiySlot.None)
                {
                    tacho = new Event();
                    tacho.EventSource = vehicle.EventSource;
                    tacho.EventType = EventTypes.Vehicle;
                    tacho.ValidationState = dataNode.SignatureValidationState;
                    tacho.EventSubType = GetSubType(infoNode.Info);
                    tacho.DateTime = dataNode.CurrentDateTime.Date.Add(infoNode.Info.Time);

                    // The four single-driver control subtypes get no actuator. Every other change,
                    // including the crew control subtypes, takes the actuator the log holds at
                    // that time.
                    if (tacho.EventSubType != EventSubtypes.VUActivityWorkControlSingle &&
                        tacho.EventSubType != EventSubtypes.VUActivityRestControlSingle &&
                        tacho.EventSubType != EventSubtypes.VUActivityAvailableControlSingle &&
                        tacho.EventSubType != EventSubtypes.VUActivityOtherControlSingle
                        )
                    {
                        tacho.Actuator = actuatorsLog[tacho.DateTime];
                    }
                    // A change later than anything seen so far replaces trepEvent, so the caller
                    // sees its subtype.
                    if (tacho.DateTime > trepEvent.DateTime)
                    {
                        trepEvent = tacho;
                    }
                    events.Add(tacho);
                }
                try
                {
                    infoNode = (VuActivityChangeInfoNode)infoNode.NextNode;
                }
                    // END OF RECORDS
                catch (InvalidCastException) { break; }
            }

            // Places become SelectorPositionStart events at their entry time, with value
            // 'country;region;odometer'.
            VuPlaceDailyWorkPeriodRecordNode placeNode = (VuPlaceDailyWorkPeriodRecordNode)dataNode.GetNodeAtTypePath("VuPlaceDailyWorkPeriodRecordNode");
            while (placeNode != null)
            {
                tacho = new Event();
                tacho.EventSource = vehicle.EventSource;
                tacho.EventType = EventTypes.Vehicle;
                tacho.ValidationState = dataNode.SignatureValidationState;
                tacho.EventSubType = EventSubtypes.SelectorPositionStart; // INSERT
                tacho.DateTime = placeNode.Place.EntryTime;
                tacho.Actuator = actuatorsLog[tacho.DateTime];
                tacho.Value = placeNode.Place.DailyWorkPeriodCountry
                    + ";" + placeNode.Place.DailyWorkPeriodRegion
                    + ";" + placeNode.Place.VehicleOdometerValue;
                events.Add(tacho);

                try
                {
                    placeNode = (VuPlaceDailyWorkPeriodRecordNode)placeNode.NextNode;
                }
                    // END OF RECORDS
                catch (InvalidCastException) { break; }
            }

            return trepEvent;
        }

        /// <summary>
        /// Maps the three handled condition types to subtypes; any other type keeps whatever
        /// subtype a new Event has. The callers set the event type, the source and the actuator.
        /// </summary>
        private Event BuildSpecificCondition(SpecificConditionRecordNode specNode)
        {
            Event tEvent = new Event();
            if (SpecificConditionType.OutOfScope_Begin == specNode.SpecificCondition.SpecificConditionType)
            {
                tEvent.EventSubType = EventSubtypes.BoundryCrossOut;
            }
            else if (SpecificConditionType.OutOfScope_End == specNode.SpecificCondition.SpecificConditionType)
            {
                tEvent.EventSubType = EventSubtypes.BoundryCrossIn;
            }
            else if (SpecificConditionType.RefuelEvent == specNode.SpecificCondition.SpecificConditionType)
            {
                tEvent.EventSubType = EventSubtypes.SpecialCondRefuel;
            }

            tEvent.DateTime = specNode.SpecificCondition.EntryTime;

            return tEvent;
        }

        private EventSubtypes GetSubType(ActivityChangeInfo activityInfo)
        {
            // Fallback used when the activity is none of the four handled types: 0x400 ORed with
            // bits 3 to 7 of the bitmap's high byte. Example: Bitmap 0xA800 gives 0xA8 & 0xF8 =
            // 0xA8, so the subtype is 0x4A8.
            EventSubtypes res = (EventSubtypes)(ushort)(0x400 | (ushort)((activityInfo.Bitmap >> 8) & 0xf8));
            // For each activity the subtype is chosen in two steps. Crew guidance picks the multi
            // variant over the single one, then a card status other than Inserted turns it into
            // the matching control variant. Example: Work with Crew and no inserted card gives
            // VUActivityWorkControlMulti.
            switch (activityInfo.Activitiy)
            {
                case ActivitiyType.Work:
                    res = EventSubtypes.VUActivityWorkSingle;
                    if (activityInfo.VehicleGuidance == ActivitiyVehicleGuidance.Crew)
                    {
                        res = EventSubtypes.VUActivityWorkMulti;
                    }

                    if (activityInfo.CardStatus != ActivitiyCardStatus.Inserted)
                    {
                        if (res == EventSubtypes.VUActivityWorkMulti)
                        {
                            res = EventSubtypes.VUActivityWorkControlMulti;
                        }
                        else
                        {
                            res = EventSubtypes.VUActivityWorkControlSingle;
                        }
                    }
                    break;

                case ActivitiyType.Other:
                    res = EventSubtypes.VUActivityOtherSingle;
                    if (activityInfo.VehicleGuidance == ActivitiyVehicleGuidance.Crew)
                    {
                        res = EventSubtypes.VUActivityOtherMulti;
                    }
                    if (activityInfo.CardStatus != ActivitiyCardStatus.Inserted)
                    {
                        if (res == EventSubtypes.VUActivityOtherMulti)
                        {
                            res = EventSubtypes.VUActivityOtherControlMulti;
                        }
                        else
                        {
                            res = EventSubtypes.VUActivityOtherControlSingle;
                        }
                    }
                    break;

                case ActivitiyType.Availability:
                    res = EventSubtypes.VUActivityAvailableSingle;
                    if (activityInfo.VehicleGuidance == ActivitiyVehicleGuidance.Crew)
                    {
                        res = EventSubtypes.VUActivityAvailableMulti;
                    }
                    if (activityInfo.CardStatus != ActivitiyCardStatus.Inserted)
                    {
                        if (res == EventSubtypes.VUActivityAvailableMulti)
                        {
                            res = EventSubtypes.VUActivityAvailableControlMulti;
                        }
                        else
                        {
                            res = EventSubtypes.VUActivityAvailableControlSingle;
                        }
                    }
                    break;

                case ActivitiyType.Rest:
                    res = EventSubtypes.VUActivityRestSingle;
                    if (activityInfo.VehicleGuidance == ActivitiyVehicleGuidance.Crew)
                    {
                        res = EventSubtypes.VUActivityRestMulti;
                    }
                    if (activityInfo.CardStatus != ActivitiyCardStatus.Inserted)
                    {
                        if (res == EventSubtypes.VUActivityRestMulti)
                        {
                            res = EventSubtypes.VUActivityRestControlMulti;
                        }
                        else
                        {
                            res = EventSubtypes.VUActivityRestControlSingle;
                        }
                    }
                    break;
            }

            return res;
        }
        #endregion

        #region Card Parser
        /// <summary>
        /// This function parse all card events
        /// </summary>
        /// <param name="rNode">Identifies the root node</param>
        private EventsCollection GetCardEvents(RootNode rNode, Actuator actuator, VehiclesCollection vehicles, EventsCollection vehiclesEvents)
        {
            // Collects all card-side events for one actuator: activities, places, specific
            // conditions, card event records, and finally the vehicle use events from GetVehicles.
            // Most of them get the event source of the vehicle that the vehicles collection
            // returns for their time.
            EventsCollection events = new EventsCollection();
            if (actuator == null)
            {
                // Both preconditions are checked before any parsing; GetScanDataFromTree calls
                // this only after building the actuator and the vehicles.
                throw new Exception("Driver should be parsed first");
            }
            if (vehicles == null)
            {
                throw new Exception("Vehicles should be parsed first");
            }
            Vehicle veh;
            // READING DRIVER CARD ACTIVITY
            EF0504Node activityNode = (EF0504Node)rNode.GetNodeAtTypePath(PATH_CARD_DRIVER_ACTIVITIES);
            if (activityNode != null)
            {
                this.DriverCardActivities(ref events, activityNode, actuator, vehicles);
            }

            // READING DRIVER CARD PLACES
            EF0506Node EFPlacesNode = (EF0506Node)rNode.GetNodeAtTypePath(PATH_CARD_PLACES);
            if (EFPlacesNode != null)
            {
                string lastOdometer = String.Empty;
                PlaceRecordNode PlacesNode = (PlaceRecordNode)EFPlacesNode.GetNodeAtTypePath("PlaceRecordNode");
                while (PlacesNode != null)
                {
                    lastOdometer = String.Empty;
                    // Value is 'odometer;country', plus ' (region)' unless the region's name is
                    // None. The subtype is 0x600 plus the entry type, so entry type 1 gives 0x601.
                    lastOdometer = PlacesNode.Place.VehicleOdometerValue + ";" + PlacesNode.Place.DailyWorkPeriodCountry +
                                   (PlacesNode.Place.DailyWorkPeriodRegion.ToString().Equals("None") ? "" : " (" + PlacesNode.Place.DailyWorkPeriodRegion + ")");
                    Event TachoEvent = new Event();
                    TachoEvent.DateTime = PlacesNode.Place.EntryTime;
                    TachoEvent.EventType = EventTypes.DriverCard;
                    TachoEvent.EventSubType = (EventSubtypes)(ushort)(0x600 + (int)PlacesNode.Place.EntryTypeDailyWorkPeriod);
                    TachoEvent.Value = lastOdometer;
                    // When the vehicles collection returns null for the time, the event keeps
                    // whatever source a new Event has.
                    veh = vehicles[TachoEvent.DateTime];
                    if (veh != null)
                    {
                        TachoEvent.EventSource = veh.EventSource;
                    }
                    TachoEvent.Actuator = actuator;
                    // A place is kept only when its year is after 1970 and its time is before now;
                    // other places are dropped, but the walk goes on.
                    if (TachoEvent.DateTime.Year > 1970 &&
                        TachoEvent.DateTime.CompareTo(DateTime.UtcNow) < 0)
                    {
                        events.Add(TachoEvent);
                    }
                    try
                    {
                        PlacesNode = (PlaceRecordNode)PlacesNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // SPECIFIC CONDITIONS
            EF0522Node specConNode = (EF0522Node)rNode.GetNodeAtTypePath(PATH_CARD_SPECON);
            if (specConNode != null)
            {
                SpecificConditionRecordNode scNode = (SpecificConditionRecordNode)specConNode.GetNodeAtTypePath("SpecificConditionRecordNode");
                while (scNode != null && scNode.SpecificCondition.SpecificConditionType > 0)
                {
                    Event tEvent = this.BuildSpecificCondition(scNode);
                    tEvent.EventType = EventTypes.DriverCard;
                    tEvent.Actuator = actuator;
                    // Conditions are added whatever their time; only those not in the future get a
                    // vehicle event source.
                    if (tEvent.DateTime.CompareTo(DateTime.UtcNow) <= 0)
                    {
                        veh = vehicles[tEvent.DateTime];
                        if (veh != null)
                        {
                            tEvent.EventSource = veh.EventSource;
                        }
                    }
                    events.Add(tEvent);
                    try
                    {
                        scNode = (SpecificConditionRecordNode)scNode.NextNode;
                    }
                        // END OF RECORDS
                    catch (InvalidCastException) { break; }
                }
            }

            // READING DRIVER CARD FAULTS
            EF0503Node EFFaultsND____ = (EF0503Node)rNode.GetNodeAtTypePath(PATH_CARD_FAULTS);

            // READING DRIVER CARD EVENTS 
            EF0502Node EFEventsNode = (EF0502Node)rNode.GetNodeAtTypePath(PATH_CARD_EVENTS_DATA);
            if (EFEventsNode != null)
            {
                // Card event records sit in groups. Each group is walked until a record of a type
                // other than CardEvents, and each record gives a 0x23C1 event at its begin time
                // and a 0x23C0 event at its end time.
                FaultRecordsNode frn =
                    (FaultRecordsNode)EFEventsNode.GetNodeAtTypePath("FaultRecordsNode");
                while (frn != null)
                {
                    FaultRecordNode EventsNode = (FaultRecordNode)frn.GetNodeAtTypePath("FaultRecordNode");
                    while (EventsNode != null && EventsNode.Fault.FaultType == EventFaultType.CardEvents)
                    {
                        Event TachoEvent = new Event();
                        TachoEvent.DateTime = EventsNode.Fault.FaultBeginTime;
                        // A begin time at or before the start of 1970, or after the start of 2100,
                        // is replaced by the end time, and the end event below does the reverse;
                        // so when one end of a record is out of range, it takes the other end's
                        // time.
                        if (TachoEvent.DateTime.CompareTo(new DateTime(1970, 1, 1)) <= 0
                            || TachoEvent.DateTime.CompareTo(new DateTime(2100, 1, 1)) > 0)
                        {
                            TachoEvent.DateTime = EventsNode.Fault.FaultEndTime;
                        }
                        TachoEvent.EventType = EventTypes.DriverCard;
                        TachoEvent.EventSubType = (EventSubtypes)(ushort)0x23C1;
                        TachoEvent.Value = "";
                        veh = vehicles[TachoEvent.DateTime];
                        if (veh != null)
                        {
                            TachoEvent.EventSource = veh.EventSource;
                        }
                        TachoEvent.Actuator = actuator;

                        events.Add(TachoEvent);

                        TachoEvent = new Event();
                        TachoEvent.DateTime = EventsNode.Fault.FaultEndTime;
                        if (TachoEvent.DateTime.CompareTo(new DateTime(1970, 1, 1)) <= 0
                            || TachoEvent.DateTime.CompareTo(new DateTime(2100, 1, 1)) > 0)
                        {
                            TachoEvent.DateTime = EventsNode.Fault.FaultBeginTime;
                        }
                        TachoEvent.EventType = EventTypes.DriverCard;
                        TachoEvent.EventSubType = (EventSubtypes)(ushort)0x23C0;
                        TachoEvent.Value = "";
                        veh = vehicles[TachoEvent.DateTime];
                        if (veh != null)
                        {
                            TachoEvent.EventSource = veh.EventSource;
                        }
                        TachoEvent.Actuator = actuator;

                        events.Add(TachoEvent);
                        // These loops treat any exception, not only InvalidCastException, as the
                        // end of the records.
                        try
                        {
                            EventsNode = (FaultRecordNode)EventsNode.NextNode;
                        }
                            // END OF RECORDS
                        catch { break; }
                    }

                    try
                    {
                        frn = (FaultRecordsNode)frn.NextNode;
                    }
                        // END OF RECORDS
                    catch { break; }
                }
            }
            // Vehicle use events from GetVehicles are added last, and only when they are not in
            // the future, after getting the driver's actuator and a vehicle event source found by
            // their time.
            foreach (Event tEvent in vehiclesEvents)
            {
                if (tEvent.DateTime.CompareTo(DateTime.UtcNow) <= 0)
                {
                    veh = vehicles[tEvent.DateTime];
                    if (veh != null)
                    {
                        tEvent.EventSource = veh.EventSource;
                    }
                    tEvent.Actuator = actuator;
                    events.Add(tEvent);
                }
            }
            return events;
        }


        /// <summary>
        /// Adds one event per activity change of each daily record, dated at the record date plus
        /// the change's time offset, with the EF0504 signature state.
        /// </summary>
        private void DriverCardActivities(ref EventsCollection events,
            EF0504Node driverActDataNode, Actuator actuator, VehiclesCollection vehicles)
        {
            if (driverActDataNode == null)
            {
                return;
            }

            Event activityEvent;
            Vehicle veh;
            CardActivityDailyRecordBufferNode activityEntireNode =
                (CardActivityDailyRecordBufferNode)driverActDataNode.GetNodeAtTypePath("CardActivityDailyRecordBufferNode");

            if (activityEntireNode != null)
            {
                DateTime recordDate;
                CardActivityDailyRecordNode activityRecord =
                    (CardActivityDailyRecordNode)activityEntireNode.GetNodeAtTypePath("CardActivityDailyRecordNode");
                while (activityRecord != null)
                {
                    recordDate = activityRecord.RecordDate;
                    ActivityChangeInfoNode aiNode =
                        (ActivityChangeInfoNode)activityRecord.GetNodeAtTypePath("ActivityChangeInfoNode");
                    // lastTime starts at TimeSpan.MinValue, so the first change of each day never
                    // counts as a repeat.
                    TimeSpan lastTime = TimeSpan.MinValue;
                    int secCounter = 0;
                    while (aiNode != null)
                    {
                        activityEvent = new Event();
                        activityEvent.ValidationState = driverActDataNode.SignatureValidationState;
                        activityEvent.DateTime =
                            recordDate.Add(aiNode.Info.Time);
                        activityEvent.EventType = EventTypes.DriverCard;
                        activityEvent.EventSubType = GetSubType(aiNode.Info);
                        // Changes at the same time offset get increasing seconds, so they stay
                        // distinct and ordered: three changes at 08:00 become 08:00:00, 08:00:01
                        // and 08:00:02. secCounter stops at 59, so the 60th repeat and any later
                        // ones also get 59 seconds.
                        if (aiNode.Info.Time == lastTime)
                        {
                            if (secCounter < 59)
                            {
                                secCounter++;
                            }
                            activityEvent.DateTime = activityEvent.DateTime.AddSeconds(secCounter);
                        }
                        else
                        {
                            lastTime = aiNode.Info.Time;
                            secCounter = 0;
                        }
                        // Changes dated after now are dropped.
                        if (activityEvent.DateTime.CompareTo(DateTime.UtcNow) <= 0)
                        {
                            veh = vehicles[activityEvent.DateTime];
                            if (veh != null)
                            {
                                activityEvent.EventSource = veh.EventSource;
                            }
                            activityEvent.Actuator = actuator;
                            events.Add(activityEvent);
                        }
                        try
                        {
                            aiNode = (ActivityChangeInfoNode)aiNode.NextNode;
                        }
                            // END OF RECORDS
                        catch { break; }
                    }

                    try
                    {
                        activityRecord = (CardActivityDailyRecordNode)activityRecord.NextNode;
                    }
                        // END OF RECORDS
                    catch { break; }
                }
            }
        }

        /// <summary>
        /// Reads the card's vehicle records only for All or DriverCard. It returns the vehicles and
        /// adds to events a first-use (0x0500) and a last-use (0x0501) event per kept record.
        /// </summary>
        private VehiclesCollection GetVehicles(RootNode rNode, ReferenceTypes refType, ref EventsCollection events,
            ref VehiclesCollection vehiclesProblematic)
        {
            VehiclesCollection vehicles = new VehiclesCollection();
            if (refType == ReferenceTypes.All || refType == ReferenceTypes.DriverCard)
            {
                // GET LAST USED VEHICLES            
                EF0505Node EFVehiclesNode = (EF0505Node)rNode.GetNodeAtTypePath(PATH_CARD_VEHICLES);
                if (EFVehiclesNode != null)
                {
                    VehicleRecordNode VehicleNode = (VehicleRecordNode)EFVehiclesNode.GetNodeAtTypePath("VehicleRecordNode");
                    while (VehicleNode != null)
                    {
                        Event TachoEvent;
                        Vehicle veh = new Vehicle();
                        veh.Labelling = VehicleNode.Vehicle.VehicleRegistration.ToString();
                        veh.Odometer = VehicleNode.Vehicle.VehicleOdometerEnd;
                        veh.FirstUse = VehicleNode.Vehicle.VehicleFirstUse;
                        veh.LastUse = VehicleNode.Vehicle.VehicleLastUse;

                        // A record counts only when the record buffer has wrapped or its number is
                        // not past the newest-record pointer, and only when its first-use year is
                        // after 1999.
                        if (EFVehiclesNode.IsWrapped ||
                            VehicleNode.RecordNr <= EFVehiclesNode.VehiclePointerNewestRecord)
                        {
                            if (veh.FirstUse.Year > 1999)
                            {
                                // A vehicle is flagged as problematic when its label starts with
                                // '??', ends with '( UNK )', or its last use is not before now;
                                // flagged vehicles are still added below.
                                if (veh.Labelling.StartsWith("??") ||
                                    veh.Labelling.EndsWith("( UNK )") ||
                                    veh.LastUse >= DateTime.UtcNow)
                                {
                                    vehiclesProblematic.AddNoDuplicates(veh);
                                }
                                // Only a label with text besides '( UNK )', and not starting with
                                // '??', sets the identification, registration and event source
                                // from the record; other vehicles keep the defaults a new Vehicle
                                // has.
                                if (veh.Labelling.Replace("( UNK )", "").Trim().Length > 0 &&
                                    !veh.Labelling.StartsWith("??"))
                                {
                                    veh.IdentificationNumber = VehicleNode.Vehicle.VehicleRegistration.Native;
                                    veh.RegistrationNumber = VehicleNode.Vehicle.VehicleRegistration.Native;
                                    veh.EventSource.Name = veh.Labelling;
                                    veh.EventSource.Matric = veh.IdentificationNumber;
                                    veh.EventSource.Type = EventSourceTypes.RegNumber;
                                    veh.TachographType = TachographTypes.Card;
                                    if (LicenceUtils.Licenceing.IsPoliceControl)
                                    {
                                        veh.Labelling = veh.Labelling;
                                    }
                                    else
                                    {
                                        veh.Labelling = "? " + veh.Labelling;
                                    }
                                }
                                vehicles.Add(veh);

                                TachoEvent = new Event();
                                TachoEvent.DateTime = VehicleNode.Vehicle.VehicleFirstUse;
                                TachoEvent.EventType = EventTypes.DriverCard;
                                TachoEvent.EventSubType = (EventSubtypes)(ushort)0x0500;
                                TachoEvent.Value = VehicleNode.Vehicle.VehicleOdometerBegin.ToString();
                                TachoEvent.EventSource = veh.EventSource;
                                events.Add(TachoEvent);

                                TachoEvent = new Event();
                                TachoEvent.DateTime = VehicleNode.Vehicle.VehicleLastUse;
                                TachoEvent.EventType = EventTypes.DriverCard;
                                TachoEvent.EventSubType = (EventSubtypes)(ushort)0x0501;
                                TachoEvent.Value = VehicleNode.Vehicle.VehicleOdometerEnd.ToString();
                                TachoEvent.EventSource = veh.EventSource;
                                events.Add(TachoEvent);
                            }
                        }

                        try
                        {
                            VehicleNode = (VehicleRecordNode)VehicleNode.NextNode;
                        }
                            // END OF RECORDS
                        catch { break; }
                    }
                }
            }
            return vehicles;
        }

        #endregion

        #region Scan File Data Parsers

        protected ScanData FixScanDates(ScanData scanData)
        {
            // Lower bound for plausible dates: the start of 1990, or, for a driver card with
            // actuators, the first actuator's validity start.
            DateTime minDate = new DateTime(1990, 1, 1);
            if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard && scanData.Actuators.Count > 0)
            {
                minDate = scanData.Actuators[0].CurrentIdentification.ValidFrom;
            }

            // The steps run in this order: the last date falls back to DateLast and then to the
            // collection time; the first date is filled from DateFirst while it still equals
            // MaxValue and is then raised to the bound; finally the collection time is raised to
            // DateLast. The collection time used as the fallback for the last date is the value
            // before that final raise.
            if (scanData.ReferenceData.LastDateTime < minDate)
            {
                scanData.ReferenceData.LastDateTime = scanData.DateLast;
            }

            if (scanData.ReferenceData.LastDateTime < minDate)
            {
                scanData.ReferenceData.LastDateTime = scanData.ReferenceData.CollectionDateTime;
            }

            if (scanData.ReferenceData.FirstDateTime == DateTime.MaxValue)
            {
                scanData.ReferenceData.FirstDateTime = scanData.DateFirst;
            }

            if (scanData.ReferenceData.FirstDateTime < minDate)
            {
                scanData.ReferenceData.FirstDateTime = minDate;
            }

            if (scanData.ReferenceData.CollectionDateTime.CompareTo(scanData.DateLast) < 0)
            {
                scanData.ReferenceData.CollectionDateTime = scanData.DateLast;
            }

            return scanData;
        } 
        #endregion

        /// <summary>
        /// Type paths into the parse tree. The other paths are built from PATH_CARD_NODE, which,
        /// being const, is already available when these static fields are initialised.
        /// </summary>
        private const string PATH_CARD_NODE = "/RootNode/DigtachoNode/CardNode";
        private static string PATH_VU_NODE = "/RootNode/DigtachoNode/FahreinheitNode";
        private static string PATH_VU_OVERSPEED = "";
        private static string PATH_CARD_DRIVER_ACTIVITIES = PATH_CARD_NODE + "/EF0504Node";
        private static string PATH_CARD_EVENTS_DATA = PATH_CARD_NODE + "/EF0502Node";
        private static string PATH_CARD_PLACES = PATH_CARD_NODE + "/EF0506Node";
        private static string PATH_CARD_FAULTS = PATH_CARD_NODE + "/EF0503Node";
        private static string PATH_CARD_SPECON = PATH_CARD_NODE + "/EF0522Node";
        /// <summary>
        /// The one public path, which points to the card identification node.
        /// </summary>
        public static string PATH_CARD_DRIVERS = PATH_CARD_NODE + "/EF0520Node";
        private static string PATH_CARD_VEHICLES = PATH_CARD_NODE + "/EF0505Node";
    }
}
