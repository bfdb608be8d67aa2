/*
 * Parses the elementary files of a tachograph card image into typed record lists and values. Each
 * class derives from FidBsNode. Its ValidateFidDetails reads fields from the current position Pos,
 * and most stop at Pos plus Header.Size. Most classes also override AddNodeDetails, which copies
 * results into a ScanData and returns the outcome of VerifySignature. Cyclic files follow one
 * pattern: read a newest-record pointer, build records until the file end or ParseError, drop
 * empty ones, and reorder with ReorderListEndingOnIndex. Several record layouts depend on the
 * generation passed to the constructor, so ValidateFidDetails must run before AddNodeDetails reads
 * the lists it fills.
 */
using DradeVik.Commons;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.StringComparison;

namespace TachoPlus.Parser.Nodes.EF
{
    /// <summary>
    /// Cyclic file of load/unload records, read with the shared pointer-then-records pattern.
    /// </summary>
    public class EF0529LoadUnloadOperations : FidBsNode
    {
        public ushort PointerNewestRecord { get; private set; }
        public List<LoadUnloadRecord> LoadUnloadOperationList { get; private set; }

        /// <summary>
        /// The generation is kept in Gen because ValidateFidDetails passes it to every
        /// LoadUnloadRecord constructor.
        /// </summary>
        public EF0529LoadUnloadOperations(DataStructureVersion gen)
        {
            Gen = gen;
        }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0526: LoadUnloadOperations ";
            // The file end is fixed before any field is read, because Pos moves forward as each
            // field is parsed; the record loop stops at this mark.
            int endOfNode = Pos + Header.Size;

            // The two-byte pointer comes before the records, so it must be read first; it is used
            // only after all records are collected.
            PointerNewestRecord = new INTEGER_U16(this);

            LoadUnloadOperationList = new List<LoadUnloadRecord>();
            // The loop relies on each record constructor either advancing Pos or setting
            // ParseError; otherwise the condition would never change.
            while (Pos < endOfNode && ParseError == false)
            {
                LoadUnloadRecord newList = new LoadUnloadRecord(this, Gen, false);
                // Empty slots of the cyclic area are skipped, so the list holds only filled
                // records.
                if (!newList.IsEmpty)
                {
                    LoadUnloadOperationList.Add(newList);
                }
            }
            // Reordering uses the stored newest-record pointer and runs after empty records were
            // filtered out.
            LoadUnloadOperationList = LoadUnloadOperationList.ReorderListEndingOnIndex(PointerNewestRecord);

            // Pos is forced to the file end so the next file starts at the right place, whatever
            // the last record consumed.
            Pos = endOfNode;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }

    /// <summary>
    /// Cyclic file of load type entries, parsed the same way as EF0529LoadUnloadOperations.
    /// </summary>
    public class EF0530LoadTypeEntries : FidBsNode
    {
        public ushort PointerNewestRecord { get; private set; }
        public List<LoadTypeEntryRecord> LoadTypeEntryList { get; private set; }

        public EF0530LoadTypeEntries(DataStructureVersion gen)
        {
            this.Gen = gen;
        }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0530: LoadTypeEntries";

            int endOfNode = Pos + Header.Size;
            // Two-byte pointer read ahead of the record area and applied after the loop.
            PointerNewestRecord = new INTEGER_U16(this);

            LoadTypeEntryList = new List<LoadTypeEntryRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                LoadTypeEntryRecord newList = new LoadTypeEntryRecord(this, Gen);
                if (!newList.IsEmpty)
                {
                    LoadTypeEntryList.Add(newList);
                }
            }
            // The list is reordered around the pointer, then Pos is set to the end of the file.
            LoadTypeEntryList = LoadTypeEntryList.ReorderListEndingOnIndex(PointerNewestRecord);
            Pos = endOfNode;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    /// <summary>
    /// Workshop calibration additional data: the pointer is stored, but the record list stays in
    /// the order the records appear in the file, without empty ones.
    /// </summary>
    public class EF0531CalibrationAddData : FidBsNode
    {
        public ushort PointerNewestRecord { get; private set; }
        public List<WorkshopCardCalibrationAddDataRecord> WorkshopCardCalibrationAddDataRecords { get; set; }
        public EF0531CalibrationAddData(DataStructureVersion gen)
        {
            this.Gen = gen;
        }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0531: CalibrationAddData";

            int endOfNode = Pos + Header.Size;
            PointerNewestRecord = new INTEGER_U16(this);

            WorkshopCardCalibrationAddDataRecords = new List<WorkshopCardCalibrationAddDataRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                // Unlike the other cyclic files here, the record constructor gets no generation
                // argument.
                var newList = new WorkshopCardCalibrationAddDataRecord(this);
                if (!newList.IsEmpty)
                {
                    WorkshopCardCalibrationAddDataRecords.Add(newList);
                }
            }
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    /// <summary>
    /// The content of this file is not interpreted; ValidateFidDetails only moves Pos past the file
    /// body.
    /// </summary>
    public class EF0540VuConfiguration : FidBsNode
    {
        public EF0540VuConfiguration(DataStructureVersion gen)
        {
            this.Gen = gen;
        }
        protected override void ValidateFidDetails()
        {
            Text = "EF 0540: VuConfigurations";

            int endOfNode = Pos + Header.Size;
            // Skipping exactly Header.Size bytes keeps the following file aligned even though
            // nothing is read.
            Pos = endOfNode;

        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }

    public class EF2F01ATRINFO : FidBsNode
    {
        public OCTET_STRING Data { get; private set; }
        protected override void ValidateFidDetails()
        {
            Text = "EF ATR/INFO";
            // The whole file body, Header.Size bytes, is kept as one octet string; this class has
            // no AddNodeDetails override, so the base behaviour applies.
            Data = new OCTET_STRING(this, Header.Size);
        }
    }

    public class EFC101CardSignCertificate : FidBsNode
    {
        protected override void ValidateFidDetails()
        {
            Text = "EF C101: CardSignCertificate";

            // The file body is parsed entirely by a child CertificateNode sized to Header.Size.
            AddChild(new CertificateNode("Card", Header.Size, false));
        }
    }



    public class EFC109LinkCertificate : FidBsNode
    {
        protected override void ValidateFidDetails()
        {
            Text = "EF C109: LinkCertificate";

            // IgnoreParseError is set before the child is attached, and the child is added with
            // AddOptionalChild rather than the AddChild used for EFC101. The last CertificateNode
            // argument is true here and false there.
            IgnoreParseError = true;
            CertificateNode newChild = new CertificateNode("Card", Header.Size, true);
            AddOptionalChild(newChild);
        }
    }
    /// <summary>
    /// Cyclic file of GNSS accumulated driving records, read with the shared pointer-then-records
    /// pattern.
    /// </summary>
    public class EF0524GNSSPlacesNode : FidBsNode
    {
        public ushort PointerNewestRecord { get; private set; }
        public List<GnssAccumulatedDrivingRecord> GnssAccumulatedDrivingRecords { get; set; }
        public EF0524GNSSPlacesNode(DataStructureVersion gen)
        {
            this.Gen = gen;
        }
        protected override void ValidateFidDetails()
        {
            Text = "EF 0524: GNSS Places";

            int endOfNode = Pos + Header.Size;
            PointerNewestRecord = new INTEGER_U16(this);

            GnssAccumulatedDrivingRecords = new List<GnssAccumulatedDrivingRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                // Each record gets the generation, which the constructor takes from the caller.
                var newList = new GnssAccumulatedDrivingRecord(this, Gen);
                if (!newList.IsEmpty)
                {
                    GnssAccumulatedDrivingRecords.Add(newList);
                }
            }
            // Reordering happens after empty records are dropped; Pos is then set to the file end.
            GnssAccumulatedDrivingRecords = GnssAccumulatedDrivingRecords.ReorderListEndingOnIndex(PointerNewestRecord);
            Pos = endOfNode;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    /// <summary>
    /// Keeps the raw bytes of the ICC identification so AddNodeDetails can pass them on unchanged.
    /// </summary>
    public class EF0002ICCCommonNode : FidBsNode
    {
        private byte[] _techdata;

        public CardIccIdentification CardIccIdentification { get; private set; }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0002: CardIccIdentification";
            // startPos marks where the structure begins, so the bytes it consumed can be copied
            // out after parsing.
            var startPos = Pos;
            this.CardIccIdentification = new CardIccIdentification(this);
            // The copy length is the distance the parser moved. For example, startPos 10 and Pos
            // 35 after parsing copy 25 bytes from offset 10.
            _techdata = new byte[Pos - startPos];
            Array.Copy(Buffer, startPos, _techdata, 0, Pos - startPos);
            this.Message = CardIccIdentification.ToString();
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Only the raw bytes are handed over, and the method returns true without calling
            // VerifySignature.
            buffer.Techdata = this._techdata;
            return true;
        }
    }


    /// <summary>
    /// Parses one chip identification structure and shows it as the node message; there is no
    /// AddNodeDetails override.
    /// </summary>
    public class EF0005ICCommonNode : FidBsNode
    {
        CardIcIdentification cardIcIdentification;
        public CardIcIdentification CardIcIdentificationVal { get => cardIcIdentification; }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0005: CardChipIdentification";
            cardIcIdentification = new CardIcIdentification(this);
            Message = cardIcIdentification.ToString();
        }
    }

    public class EF0501ApplicationIdentificationNode : FidBsNode
    {
        public ApplicationIdentification ApplicationIdentification { get; private set; }

        /// <summary>
        /// Valid only after parsing, because it dereferences ApplicationIdentification, which is
        /// null before then.
        /// </summary>
        public EquipmentType GetEquipmentType => ApplicationIdentification.TypeOfTachographCardId;


        public EF0501ApplicationIdentificationNode() { }

        /// <summary>
        /// Creates a new instance of <see cref="EF0501ApplicationIdentificationNode"/>
        /// </summary>
        /// <param name="data">
        /// Raw data (without EF header).
        /// </param>
        public EF0501ApplicationIdentificationNode(System.IO.MemoryStream data)
        {
            // MemoryStream.GetBuffer returns the stream's underlying array, which can be longer
            // than the written Length.
            BsBufferItem buffer = new BsBufferItem(data.GetBuffer());
            ParseRawData(buffer);
        }

        private bool ParseRawData(IBsBuffer buffer)
        {
            // Binds this node to the given buffer and position. When called from
            // ValidateFidDetails, the buffer is the node itself.
            Data = buffer.Buffer;
            Pos = buffer.Pos;

            bool success = true;

            ApplicationIdentification = new ApplicationIdentification(buffer);
            // The generation comes from the parsed card structure. Header.Gen is used only when
            // ApplicationIdentification is null. The driver and workshop child nodes receive this
            // value.
            Gen = ApplicationIdentification?.CardStructure ?? Header.Gen;

            // The card type picks which application identification child follows. Company and
            // control nodes take no generation. Any other type adds no child and returns false.
            switch (ApplicationIdentification.TypeOfTachographCardId)
            {
                case EquipmentType.COMPANY:
                    {
                        AddOptionalChild(new CompanyCardApplicationIdentificationNode());
                        break;
                    }
                case EquipmentType.CONTROL:
                    {
                        AddOptionalChild(new ControlCardApplicationIdentificationNode());
                        break;
                    }
                case EquipmentType.DRIVER:
                    {
                        AddOptionalChild(new DriverCardApplicationIdentificationNode(Gen));
                        break;
                    }
                case EquipmentType.WORKSHOP:
                    {
                        AddOptionalChild(new WorkshopCardApplicationIdentificationNode(Gen));
                        break;
                    }
                default:
                    {
                        success = false;
                        break;
                    }
            }

            return success;
        }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0501: CardApplicationIdentification";

            // A false result from ParseRawData, meaning an unrecognised card type, becomes
            // ParseError. Message is still set afterwards.
            ParseError = !ParseRawData(this);
            Message = ApplicationIdentification.ToString();
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            log.Debug2(": storing ReferenceTypes");
            // The cast is numeric, so it depends on ReferenceTypes and EquipmentType sharing the
            // same underlying values.
            buffer.ReferenceData.Type = (GaltaFen.DataContract.ReferenceTypes)ApplicationIdentification.TypeOfTachographCardId;
            buffer.Generation = ApplicationIdentification.CardStructure;
            return VerifySignature(buffer);
        }
    }

    /// <summary>
    /// Represents the EF Event Data (0x0502) node.
    /// 
    /// Contains a list of all event types and their occurrences within the tachograph.
    /// 
    /// Update Cycle: each time an event begins/terminates
    /// </summary>
    public class EF0502EventsDataNode : FidBsNode
    {
        /// <summary>
        /// Filled after parsing with only the records whose fault begin time is set.
        /// </summary>
        public List<FaultRecord> EventRecordList { get; private set; }


        protected override void ValidateFidDetails()
        {
            Text = "EF 0502: Events_Data";

            var endOfNode = Pos + Header.Size;
            EventRecordList = new List<FaultRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                // Every record is kept during the loop, including empty slots; filtering happens
                // once afterwards.
                EventRecordList.Add(new FaultRecord(this));
            }

            // An event record counts as empty when its begin time is empty, regardless of its
            // other fields.
            EventRecordList = EventRecordList.RemoveEmptyObjects(record => record.IsFaultBeginTimeEmpty);
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    /// <summary>
    /// Represents the EF Fault Data (0x0503) node.
    /// 
    /// Contains a list of all fault types and their occurrences within the tachograph.
    /// 
    /// Update Cycle: each time a faults begins/terminates
    /// </summary>
    public class EF0503FaultsDataNode : FidBsNode
    {
        /// <summary>
        /// Same layout and filtering as EF0502EventsDataNode, using FaultRecord for faults.
        /// </summary>
        public List<FaultRecord> FaultRecordList { get; private set; }


        protected override void ValidateFidDetails()
        {
            Text = "EF 0503: Faults_Data";

            var endOfNode = Pos + Header.Size;
            FaultRecordList = new List<FaultRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                FaultRecordList.Add(new FaultRecord(this));
            }
            // Records whose begin time is empty are removed after the loop.
            FaultRecordList = FaultRecordList.RemoveEmptyObjects(record => record.IsFaultBeginTimeEmpty);
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    /// <summary>
    /// The daily activity area is a ring of variable-length records addressed by byte offsets. It
    /// is unrolled into a linear buffer starting at the oldest record before parsing.
    /// </summary>
    public class EF0504DriverActivityDataNode : FidBsNode
    {
        public INTEGER_U16 ActivityPointerOldestDayRecord { get; private set; }
        public INTEGER_U16 ActivityPointerNewestRecord { get; private set; }

        // Calculated value of the bytes in the range
        public int ValidDataRange { get; private set; }

        /// <summary>
        ///     Contains the activities, recorded for the last 28 days a vehicle (i.e. a driver or a workshop card) has been source of data to the VU.
        /// </summary>
        public List<CardActivityDailyRecord> CardActivityDailyRecordList { get; private set; }



        protected override void ValidateFidDetails()
        {
            Text = "EF 0504: Driver_Activity_Data";

            var endOfNode = Pos + Header.Size;
            // Both pointers are byte offsets into the record area, not record indexes.
            ActivityPointerOldestDayRecord = new INTEGER_U16(this);
            ActivityPointerNewestRecord = new INTEGER_U16(this);

            // Remaining bytes after the two pointers
            int remainingBytes = endOfNode - Pos;

            // Both pointers have to point into the record area of this file
            if (ActivityPointerOldestDayRecord > remainingBytes || ActivityPointerNewestRecord > remainingBytes)
            {
                this.CardActivityDailyRecordList = new List<CardActivityDailyRecord>();
                ParseError = true;
                Pos = endOfNode;
                return;
            }

            // If the remaining bytes is not completely used when we use the data block from the oldest pointer... then "we need to wrap around".
            int wrapMissingBytes = remainingBytes - ActivityPointerOldestDayRecord;

            // Calculate the valid range where we can read the records sequencelly in the buffer
            ValidDataRange = ActivityPointerNewestRecord >= ActivityPointerOldestDayRecord
                ? ActivityPointerNewestRecord - ActivityPointerOldestDayRecord
                : (remainingBytes + ActivityPointerNewestRecord - ActivityPointerOldestDayRecord);

            // Prepare the buffer for parsing. New buffer with missing parts of the orginal buffer
            byte[] tachographArray = new byte[remainingBytes];
            // Bytes before the oldest pointer are placed after the wrap part. With oldest 80 of
            // 100 bytes, area bytes 0 to 79 land at offsets 20 to 99.
            Array.Copy(Buffer, Pos, tachographArray, wrapMissingBytes, ActivityPointerOldestDayRecord);
            Pos += ActivityPointerOldestDayRecord;

            // Copy rest of buffer into new buffer if data is wrapped.
            Array.Copy(Buffer, Pos, tachographArray, 0, wrapMissingBytes);
            BsBufferItem newData = new BsBufferItem(tachographArray);

            this.CardActivityDailyRecordList = new List<CardActivityDailyRecord>();
            try
            {
                // The comparison uses <= so a record starting exactly at ValidDataRange is read.
                // In the unrolled buffer, that is where the newest record begins.
                while (newData.Pos <= ValidDataRange && ParseError == false)
                {
                    this.CardActivityDailyRecordList.Add(new CardActivityDailyRecord(newData));
                }
            }
            catch (Exception)
            {
                ParseError = true;
            }
            // Pos was moved past the pointers and part of the area, so it is reset to the file
            // end.
            Pos = endOfNode;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            log.Debug2(": storing logged date range to list: ");
            // The list runs oldest to newest, so the first and last entries give the covered date
            // range.
            if (CardActivityDailyRecordList.Count > 0)
            {
                buffer.ReferenceData.FirstDateTime = CardActivityDailyRecordList.First().RecordDate;
                buffer.ReferenceData.LastDateTime = CardActivityDailyRecordList.Last().RecordDate;
            }
            else
            {
                log.Debug2(":  no Day activities");
                // With no day records, both ends of the range are set to 1 January 1970.
                buffer.ReferenceData.FirstDateTime = new DateTime(1970, 1, 1);
                buffer.ReferenceData.LastDateTime = new DateTime(1970, 1, 1);
            }
            log.Debug2(":  date range: " + buffer.ReferenceData.FirstDateTime.ToString() +
                       " - " + buffer.ReferenceData.LastDateTime.ToString());
            return VerifySignature(buffer);
        }
    }
    public class EF0505VehiclesUsedNode : FidBsNode
    {
        /// <summary>
        ///     Pointer to the newest vehicle Record
        /// </summary>
        public ushort VehiclePointerNewestRecord { get; private set; }

        /// <summary>
        ///     Vehicle record list
        /// </summary>
        public List<CardVehicleRecord> CardVehicleRecordList { get; private set; }

        /// <summary>
        ///     true if the currently parsed buffer seems wrapped around
        /// </summary>
        public bool IsWrapped { get; private set; }

        /// <summary>
        ///     Parse the bytes in the file and fill the BsObject.
        /// </summary>
        protected override void ValidateFidDetails()
        {
            Text = "EF 0505: Vehicles_Used";

            var endOfNode = Pos + Header.Size;
            VehiclePointerNewestRecord = new INTEGER_U16(this);

            CardVehicleRecordList = new List<CardVehicleRecord>();
            // The counter counts every slot read, empty ones included, so it matches slot indexes
            // in the file.
            var counter = 0;
            while (Pos < endOfNode && ParseError == false)
            {
                var newVehicle = new CardVehicleRecord(this, Gen);

                // Check for "wrapping" vehicle record
                if (counter == (VehiclePointerNewestRecord + 1))
                {
                    IsWrapped = !newVehicle.IsEmpty;
                }

                if (!newVehicle.IsEmpty)
                {
                    CardVehicleRecordList.Add(newVehicle);
                }

                counter++;
            }

            // Only non-empty vehicles are in the list when it is reordered around the pointer.
            CardVehicleRecordList = CardVehicleRecordList.ReorderListEndingOnIndex(VehiclePointerNewestRecord);
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF0506PlacesDriverNode : FidBsNode
    {
        /// <summary>
        ///     Pointer of the last place record written
        /// </summary>
        public ushort PointerNewestRecord { get; private set; }

        /// <summary>
        ///     Place records list
        /// </summary>
        public List<PlaceRecord> PlaceRecordList { get; private set; }

        /// <summary>
        ///     Parse the bytes in the file and fill the BsObject.
        /// </summary>
        protected override void ValidateFidDetails()
        {
            Text = "EF 0506: Places";

            var endOfNode = Pos + Header.Size;

            // The pointer is one byte for generation 1 and two bytes otherwise, which shifts where
            // the first place record starts.
            if (Gen == DataStructureVersion.Gen1)
                PointerNewestRecord = new INTEGER_U8(this);
            else
                PointerNewestRecord = new INTEGER_U16(this);
            PlaceRecordList = new List<PlaceRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                // Empty place records are kept here. The reorder call below receives an IsEmpty
                // predicate instead of filtering in the loop.
                PlaceRecordList.Add(new PlaceRecord(this, Gen, false));
            }

            PlaceRecordList = PlaceRecordList.ReorderListEndingOnIndex(PointerNewestRecord, record => record.IsEmpty);
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF0507CurrentUsageNode : FidBsNode
    {
        public CardCurrentUse CardCurrentUse { get; private set; }
        protected override void ValidateFidDetails()
        {
            Text = "EF 0507: Current_Usage";
            // A single structure fills the file; its text becomes the node message.
            CardCurrentUse = new CardCurrentUse(this);
            Message = CardCurrentUse.ToString();
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF0508ControlActivityDataNode : FidBsNode
    {
        public CardControlActivityDataRecord CardControlActivityDataRecord { get; private set; }
        protected override void ValidateFidDetails()
        {
            Text = "EF 0508: Control_Activity_Data";
            // Holds one control activity record, not a list; EF050C holds the list form.
            CardControlActivityDataRecord = new CardControlActivityDataRecord(this);
            Message = CardControlActivityDataRecord.ToString();
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF050ACalibrationNode : FidBsNode
    {
        /// <summary>
        ///     Total number od calibration records in this file
        /// </summary>
        public ushort CalibrationTotalNumber { get; private set; }

        /// <summary>
        ///     Pointer to the newest calibration record
        /// </summary>
        public ushort CalibrationPointerNewestRecord { get; private set; }

        /// <summary>
        ///     Calibration record list
        /// </summary>
        public List<WorkshopCardCalibrationRecord> WorkshopCardCalibrationRecordList { get; private set; }

        /// <summary>
        ///     Parse the bytes in the file and fill the BsObject.
        /// </summary>
        protected override void ValidateFidDetails()
        {
            Text = "EF 050A: Calibration";

            var endOfNode = Pos + Header.Size;

            // The total number also bounds the loop below, so slots beyond it are never parsed
            // even if bytes remain.
            CalibrationTotalNumber = new INTEGER_U16(this);

            // Pointer width depends on Header.Gen here, not on Gen: two bytes from generation 2
            // on, one byte before.
            if (Header.Gen >= DataStructureVersion.Gen2)
                CalibrationPointerNewestRecord = new INTEGER_U16(this);
            else
                CalibrationPointerNewestRecord = new INTEGER_U8(this);

            // The total number is used as the initial capacity; with 0 the loop reads nothing and
            // the list stays empty.
            WorkshopCardCalibrationRecordList = new List<WorkshopCardCalibrationRecord>(CalibrationTotalNumber);
            int counter = 0;
            // The counter includes empty slots. For example, a total of 5 reads at most five
            // records, however many of them are empty.
            while (Pos < endOfNode && ParseError == false && counter < CalibrationTotalNumber)
            {
                var newCalibration = new WorkshopCardCalibrationRecord(this, Header.Gen);

                if (!newCalibration.IsEmpty)
                {
                    WorkshopCardCalibrationRecordList.Add(newCalibration);
                }

                counter++;
            }

            WorkshopCardCalibrationRecordList =
                WorkshopCardCalibrationRecordList.ReorderListEndingOnIndex(CalibrationPointerNewestRecord);
            // Pos jumps to the file end because the loop may stop early on the total number.
            Pos = endOfNode;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF050BSensorInstallationNode : FidBsNode
    {
        public TDesSessionKey SensorInstallationSecData { get; private set; }

        public KMWCKey KMWCKey1 { get; private set; }
        public KMWCKey KMWCKey2 { get; private set; }
        public KMWCKey KMWCKey3 { get; private set; }

        /// <summary>
        ///     Creates a new instance of <see cref="EF050BSensorInstallationNode" />
        /// </summary>
        /// <param name="gen">
        /// Generation of the card.
        /// </param>
        public EF050BSensorInstallationNode(DataStructureVersion gen)
        {
            Gen = gen;
        }

        /// <summary>
        ///     Parse the bytes in the file and fill the BsObject.
        /// </summary>
        protected override void ValidateFidDetails()
        {
            Text = "EF 050B: Sensor_Installation_Data";
            // An empty file leaves the key properties null and sets the message "No data" without
            // reading.
            if (Header.Size == 0)
            {
                SensorInstallationSecData = null;
                KMWCKey3 = KMWCKey2 = KMWCKey1 = null;
                Message = "No data";
                return;
            }

            // Only generation 1 is parsed, as a TDES session key. Other generations skip the body
            // so Pos stays aligned.
            if (Gen == DataStructureVersion.Gen1)
            {
                SensorInstallationSecData = new TDesSessionKey(this);
                Message = SensorInstallationSecData.ToString();
            }
            else
                Pos += Header.Size;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF050CControlActivityNode : FidBsNode
    {
        /// <summary>
        ///     Pointer to the newest control record
        /// </summary>
        public ushort ControlPointerNewestRecord { get; private set; }

        public List<CardControlActivityDataRecord> CardControlActivityDataRecordList { get; private set; }

        protected override void ValidateFidDetails()
        {
            Text = "EF 050C: ControllerActivityDataNode";

            var endOfNode = Pos + Header.Size;
            // The pointer is stored, but the records stay in file order, including empty slots.
            ControlPointerNewestRecord = new INTEGER_U16(this);

            CardControlActivityDataRecordList = new List<CardControlActivityDataRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                // The loop ends at the file end or on ParseError, and Pos is not reset afterwards.
                CardControlActivityDataRecordList.Add(new CardControlActivityDataRecord(this));
            }
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }
    public class EF050DCompanyActivityNode : FidBsNode
    {
        /// <summary>
        ///     Pointer of the newest company record
        /// </summary>
        public ushort CompanyPointerNewestRecord { get; private set; }

        /// <summary>
        ///     List of company locks
        /// </summary>
        public List<CompanyActivityRecord> CompanyActivityRecordList { get; private set; }

        /// <summary>
        ///     Parse the bytes in the file and fill the BsObject.
        /// </summary>
        protected override void ValidateFidDetails()
        {
            Text = "EF 050D: CompanyActivityNode";

            var endOfNode = Pos + Header.Size;
            // As in EF050C, the pointer is stored and the records are kept in file order without
            // filtering.
            CompanyPointerNewestRecord = new INTEGER_U16(this);

            CompanyActivityRecordList = new List<CompanyActivityRecord>();
            while (Pos < endOfNode && ParseError == false)
            {
                CompanyActivityRecordList.Add(new CompanyActivityRecord(this));
            }
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
    }

    /// <summary>
    ///     This file stores the Date and Time of the last card download performed with this card.
    ///     Contains either the time of the last download of this driver card, or binary zero after personalisation or completion of security related operations.
    /// </summary>
    public class EF050ECardDownloadDriverNode : FidBsNode
    {
        /// <summary>
        ///     date of the last download (real date encoding)
        /// </summary>
        public TimeReal LastCardDownload { get; private set; }

        /// <summary>
        ///     Parse the bytes in the file and fill the BsObject.
        /// </summary>
        protected override void ValidateFidDetails()
        {
            Text = "EF 050E: Card_Download";

            // A single real-time value fills the file; its text becomes the node message.
            this.LastCardDownload = new TimeReal(this);
            this.Message = this.LastCardDownload.ToString();
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Without a CardSignatureNode child the method returns true, and VerifySignature runs
            // only when a signature child exists.
            var certNode = GetChildNode<CardSignatureNode>();
            if (certNode == null) // Old format without signature
                return true;
            return VerifySignature(buffer);
        }
    }
}
