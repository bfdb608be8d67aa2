/*
 * Parses binary download data into a tree of nodes and turns parsed records into reader events.
 * Each node's ValidateDetails reads its fields from the shared buffer in order, advancing Pos, and
 * adds child nodes for repeated records. The TREP block nodes mark where signed data starts, read
 * a count byte or word followed by that many child records, and then read a trailing 128-byte
 * signature. When the tree is stored, AddReaderEventDetails on each node builds an Event with the
 * DBBuffer's current validation state and appends it to the buffer's EventList. CardNode
 * dispatches on a three-byte identifier so that each elementary file gets its own node type.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.SCard;



namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// Holds one daily work period place entry: a full card number followed by a place record, read
    /// in that order from the buffer.
    /// </summary>
    public class VuPlaceDailyWorkPeriodRecordNode : BsNode
    {
        private string name;
        private FullCardNumber fullCardNumber;
        private PlaceRecord place;
        private ReaderEvent revnt = null;

        public string Name { get => this.name; }
        public FullCardNumber FullCardNumberVal { get => this.fullCardNumber; }
        public PlaceRecord Place { get => this.place; }

        public VuPlaceDailyWorkPeriodRecordNode(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The card number must be read before the place record because both constructors consume
        /// bytes from this node's current position.
        /// </summary>
        protected override void ValidateDetails()
        {
            this.Text = "VuPlaceDailyWorkPeriodRecord " + this.name + ":";
            this.fullCardNumber = new FullCardNumber(this);
            this.place = new PlaceRecord(this);
        }

        /// <summary>
        /// Emits one event dated at the place entry time, with the card number as actor and the
        /// odometer reading as the value.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing place to list: ", new object[0]);
            Actuator act = new Actuator();
            act.IdentityNumber = this.fullCardNumber.Native;
            act.Name = "";
            act.Type = this.fullCardNumber.CardType;
            Event evnt = new Event();
            evnt.Actuator = act;
            evnt.EventSource = new EventSource();
            evnt.DateTime = this.place.EntryTime;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = this.place.ToString();
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            // The subtype is offset from 0x0600 by the entry type, so an entry type of 1 yields
            // subtype 0x0601; the ushort cast keeps the sum within 16 bits before it is converted
            // to the enum.
            evnt.EventSubType = (EventSubtypes)(ushort)(0x0600 + this.place.EntryTypeDailyWorkPeriod);
            evnt.Value = this.place.VehicleOdometerValue.ToString();
            this.revnt = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt);
            return true;
        }
    }
    /// <summary>
    /// Parses a block of four record lists, each preceded by its own one-byte count: faults,
    /// events, over-speeding events and time adjustments. A single over-speeding control record
    /// sits between the event list and the over-speeding event list.
    /// </summary>
    public class TREP03Node : TrepBsNode
    {

        private int vuFaults;

        private int vuEvents;

        private VuOverSpeedingControlData vuOverSpeedingControlData;

        private int vuOverSpeedingEvents;

        private int vuTimeAdjustments;

        private ReaderEvent revnt1 = null;
        public int VuFaults { get => this.vuFaults; }
        public int VuEvents { get => this.vuEvents; }
        public VuOverSpeedingControlData VuOverSpeedingControlDataVal { get => this.vuOverSpeedingControlData; }
        public int VuOverSpeedingEvents { get => this.vuOverSpeedingEvents; }
        public int VuTimeAdjustments { get => this.vuTimeAdjustments; }
        public ValidationStates SignatureValidationState { get => this.signatureValidationState; }
        public OCTET_STRING Signature { get => this.signature; }

        /// <summary>
        /// Each count is a single byte, so a list holds at most 255 records. Every loop stops early
        /// once a child sets ParseError, which leaves the remaining counts to be read from wherever
        /// the buffer position ended up.
        /// </summary>
        protected override void ValidateDetails()
        {
            this.Text = "TREP 03: Events and Faults";
            // Checks the block's leading identifier before anything else is read; the signed data
            // begins only after this check.
            BsUtil.Check(this, 1, 3u);
            // The offset is captured after the identifier, so the identifier lies outside the
            // range the signature covers.
            this.signDataOffset = this.Pos;
            this.vuFaults = (int)((byte)new INTEGER_U8(this));
            for (int i = 1; i <= this.VuFaults && !this.ParseError; i++)
            {
                this.AddChild(new VuFaultRecordNode("Fault" + i.ToString()));
            }
            this.vuEvents = (int)((byte)new INTEGER_U8(this));
            for (int j = 1; j <= this.VuEvents && !this.ParseError; j++)
            {
                this.AddChild(new VuEventRecordNode("Event" + j.ToString()));
            }
            this.vuOverSpeedingControlData = new VuOverSpeedingControlData(this);
            this.vuOverSpeedingEvents = (int)((byte)new INTEGER_U8(this));
            for (int k = 1; k <= this.VuOverSpeedingEvents && !this.ParseError; k++)
            {
                this.AddChild(new VuOverSpeedingEventRecordNode(k.ToString()));
            }
            this.vuTimeAdjustments = (int)((byte)new INTEGER_U8(this));
            for (int l = 1; l <= this.VuTimeAdjustments && !this.ParseError; l++)
            {
                this.AddChild(new VuTimeAdjustmentRecordNode(l.ToString()));
            }
            // The length is computed before the signature is read, so the signed range spans from
            // the first count through the last time adjustment record.
            this.signDataLength = this.Pos - this.signDataOffset;
            this.signature = new OCTET_STRING(this, 128);
        }

        /// <summary>
        /// Verifies the signature first so that the validation state on the DBBuffer is updated
        /// before this block's event takes it from CurrentValidationState.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.VerifySignature(list);
            this.log.Debug2(": storing item to list: ", new object[0]);
            Event evnt = new Event();
            evnt.Actuator = new Actuator();
            evnt.EventSource = new EventSource();
            // Only the over-speeding control data becomes an event here; the child record nodes
            // add their own events separately.
            evnt.DateTime = this.vuOverSpeedingControlData.LastOverspeedControlTime;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = EventSubtypes.CONTROL_ACTIVITY_OVERSPEED + " " + this.vuOverSpeedingControlData.ToString();
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;

            evnt.EventSubType = EventSubtypes.CONTROL_ACTIVITY_OVERSPEED;
            evnt.Value = vuOverSpeedingControlData.ToCSV();

            this.revnt1 = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt1);
            return true;
        }
    }
    /// <summary>
    /// Wraps one fault record and reports it as a device malfunction event.
    /// </summary>
    public class VuFaultRecordNode : BsNode
    {
        private string name;
        private VuFaultRecord vuFaultRecord;
        private ReaderEvent revnt1 = null;

        public string Name { get => this.name; }
        public VuFaultRecord VuFaultRecordVal { get => this.vuFaultRecord; }

        public VuFaultRecordNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuFaultRecordNode " + this.name + ":";
            this.vuFaultRecord = new VuFaultRecord(this);
        }

        /// <summary>
        /// The actor is taken from the card in the driver slot at the time the fault began; its
        /// owner identification text serves as the actor name.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing item to list: ", new object[0]);
            Actuator act = new Actuator();
            act.IdentityNumber = this.vuFaultRecord.CardNumberDriverSlotBegin.Native;
            act.Name = this.vuFaultRecord.CardNumberDriverSlotBegin.CardNumber.OwnerIdentification.ToString();
            act.Type = this.vuFaultRecord.CardNumberDriverSlotBegin.CardType;
            Event evnt = new Event();
            evnt.Actuator = act;
            evnt.EventSource = new EventSource();
            evnt.DateTime = this.vuFaultRecord.FaultBeginTime;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = EventSubtypes.DEVICE_MALFUNCTION_FAULT + " " + this.vuFaultRecord.FaultType;
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            evnt.EventSubType = EventSubtypes.DEVICE_MALFUNCTION_FAULT;
            evnt.Value = this.vuFaultRecord.ToCSV();
            this.revnt1 = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt1);
            return true;
        }
    }
    /// <summary>
    /// Wraps one event record, read the same way as a fault record, and reports it as a
    /// driving-without-right event.
    /// </summary>
    public class VuEventRecordNode : BsNode
    {
        private string name;
        private VuEventRecord vuEventRecord;
        private ReaderEvent revnt1 = null;

        public string Name { get => this.name; }
        public VuEventRecord VuEventRecordVal { get => this.vuEventRecord; }

        public VuEventRecordNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuEventRecordNode " + this.name + ":";
            this.vuEventRecord = new VuEventRecord(this);
        }
        /// <summary>
        /// Follows the same pattern as the fault node: the actor comes from the driver-slot card at
        /// the start, and the record's CSV form becomes the event value.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing item to list: ", new object[0]);
            Actuator act = new Actuator();
            act.IdentityNumber = this.vuEventRecord.CardNumberDriverSlotBegin.Native;
            act.Name = this.vuEventRecord.CardNumberDriverSlotBegin.CardNumber.OwnerIdentification.ToString();
            act.Type = this.vuEventRecord.CardNumberDriverSlotBegin.CardType;
            Event evnt = new Event();
            evnt.Actuator = act;
            evnt.EventSource = new EventSource();
            evnt.DateTime = this.vuEventRecord.FaultBeginTime;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = EventSubtypes.DRIVING_WITHOUT_RIGHT + " " + this.vuEventRecord.FaultType;
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            evnt.EventSubType = EventSubtypes.DRIVING_WITHOUT_RIGHT;
            evnt.Value = this.vuEventRecord.ToCSV();
            this.revnt1 = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt1);
            return true;
        }
    }
    /// <summary>
    /// Wraps one over-speeding event record; its event carries the record's text as the comment and
    /// its CSV form as the value.
    /// </summary>
    public class VuOverSpeedingEventRecordNode : BsNode
    {
        private string name;
        private VuOverSpeedingEventRecord vuOverSpeedingEventRecord;
        private ReaderEvent revnt1 = null;
        public string Name { get => this.name; }
        public VuOverSpeedingEventRecord VuOverSpeedingEventRecord { get => this.vuOverSpeedingEventRecord; }

        public VuOverSpeedingEventRecordNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuOverSpeedingEventRecordNode " + this.name + ":";
            this.vuOverSpeedingEventRecord = new VuOverSpeedingEventRecord(this);
        }
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing item to list: ", new object[0]);
            // The actor name is left empty here, unlike the fault and event nodes, so only the
            // card number and card type identify the actor.
            Actuator act = new Actuator();
            act.IdentityNumber = this.vuOverSpeedingEventRecord.CardNumberDriverSlotBegin.Native;
            act.Name = "";
            act.Type = this.vuOverSpeedingEventRecord.CardNumberDriverSlotBegin.CardType;
            Event evnt = new Event();
            evnt.Actuator = act;
            evnt.EventSource = new EventSource();
            evnt.DateTime = this.vuOverSpeedingEventRecord.FaultBeginTime;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = this.vuOverSpeedingEventRecord.ToString();
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            evnt.EventSubType = EventSubtypes.OVERSPEED;
            evnt.Value = this.vuOverSpeedingEventRecord.ToCSV();
            this.revnt1 = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt1);
            return true;
        }
    }
    /// <summary>
    /// Reads one clock adjustment in this field order: old time, new time, workshop name, workshop
    /// address, workshop card number.
    /// </summary>
    public class VuTimeAdjustmentRecordNode : BsNode
    {
        private string name;
        private TimeReal oldTimeValue;
        private TimeReal newTimeValue;
        private NameCP workshopName;
        private NameCP workshopAddress;
        private FullCardNumber workshopCardNumber;
        private ReaderEvent revnt1 = null;
        private ReaderEvent revnt2 = null;
        public string Name { get => this.name; }
        /// <summary>
        /// Both properties convert the stored TimeReal to DateTime on every access.
        /// </summary>
        public DateTime OldTimeValue { get => (DateTime)this.oldTimeValue; }
        public DateTime NewTimeValue { get => (DateTime)this.newTimeValue; }
        public NameCP WorkshopName { get => this.workshopName; }
        public NameCP WorkshopAddress { get => this.workshopAddress; }
        public FullCardNumber WorkshopCardNumber { get => this.workshopCardNumber; }
        public VuTimeAdjustmentRecordNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuTimeAdjustmentRecordNode " + this.name + ":";
            this.oldTimeValue = new TimeReal(this);
            this.newTimeValue = new TimeReal(this);
            this.workshopName = new NameCP(this);
            this.workshopAddress = new NameCP(this);
            this.workshopCardNumber = new FullCardNumber(this);
        }
        /// <summary>
        /// Produces two events sharing one actor. The first is dated at the old time and carries
        /// the new time as its value; the second is dated at the new time and carries the old time.
        /// This lets either end of the adjustment be found by date.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing item to list: ", new object[0]);
            Actuator act = new Actuator();
            act.IdentityNumber = this.workshopCardNumber.Native;
            // The actor name concatenates the workshop name and address with no separator between
            // them.
            act.Name = this.workshopName.ToString() + this.workshopAddress.ToString();
            act.Type = this.workshopCardNumber.CardType;
            Event evnt = new Event();
            evnt.Actuator = act;
            evnt.EventSource = new EventSource();
            evnt.DateTime = (DateTime)this.oldTimeValue;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = EventSubtypes.VuTimeAdjustmentDataOldTime + " newTime:" + this.NewTimeValue.ToString();
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            evnt.EventSubType = EventSubtypes.VuTimeAdjustmentDataOldTime;
            evnt.Value = this.newTimeValue.ToCSV();
            this.revnt1 = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt1);
            Event evnt2 = new Event();
            evnt2.Actuator = act;
            evnt2.EventSource = new EventSource();
            evnt2.DateTime = (DateTime)this.newTimeValue;
            evnt2.ValidationState = list.CurrentValidationState;
            evnt2.Comment = EventSubtypes.VuTimeAdjustmentDataNewTime + " oldTime:" + this.OldTimeValue.ToString();
            evnt2.Reference = new ReferenceData();
            evnt2.EventType = EventTypes.DriverCard;
            evnt2.EventSubType = EventSubtypes.VuTimeAdjustmentDataNewTime;
            evnt2.Value = this.oldTimeValue.ToCSV();
            this.revnt2 = new ReaderEvent(evnt2);
            list.EventList.Add(this.revnt2);
            return true;
        }
    }

    /// <summary>
    /// Parses a block made of a two-byte count followed by that many speed block records, then the
    /// 128-byte signature over the count and the records.
    /// </summary>
    public class TREP04Node : TrepBsNode
    {
        private int vuDetailedSpeedBlocks;

        public int VuDetailedSpeedBlocks { get => this.vuDetailedSpeedBlocks; }
        public ValidationStates SignatureValidationState { get => this.signatureValidationState; }
        public OCTET_STRING Signature { get => this.signature; }

        protected override void ValidateDetails()
        {
            this.Text = "TREP 04: Detailed Speed";
            BsUtil.Check(this, 1, 4u);
            this.signDataOffset = this.Pos;
            // The count is a 16-bit value, so up to 65535 blocks can be listed, far more than the
            // one-byte counts in the other blocks allow.
            this.vuDetailedSpeedBlocks = (int)((ushort)new INTEGER_U16(this));
            for (int i = 1; i <= this.VuDetailedSpeedBlocks && !this.ParseError; i++)
            {
                this.AddChild(new VuDetailedSpeedBlockRecordNode(i.ToString()));
            }
            this.signDataLength = this.Pos - this.signDataOffset;
            this.signature = new OCTET_STRING(this, 128);
        }

        /// <summary>
        /// Only the signature is checked here; each speed block child adds its own event.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.VerifySignature(list);
            return true;
        }
    }
    /// <summary>
    /// Holds one block made of a start time and 60 single-byte speed samples, and derives the
    /// maximum and average speed from those samples while parsing.
    /// </summary>
    public class VuDetailedSpeedBlockRecordNode : BsNode
    {
        private string name;
        private DateTime speedBlockBeginDate;
        private byte speedMax;
        private byte speedAvg;
        private OCTET_STRING speedsPerSecond;
        private ReaderEvent revnt = null;

        public string Name { get => this.name; }
        public DateTime SpeedBlockBeginDate { get => this.speedBlockBeginDate; }
        public byte SpeedMax { get => this.speedMax; }
        public byte SpeedAvg { get => this.speedAvg; }
        public OCTET_STRING SpeedsPerSecond { get => this.speedsPerSecond; }
        /// <summary>
        /// Joins maximum, average and the sample string's CSV form with semicolons, giving a value
        /// such as "90;72;&lt;samples&gt;".
        /// </summary>
        public string Csv
        {
            get
            {
                string separator = ";";

                string[] values =
                {
                    speedMax.ToString(),
                    speedAvg.ToString(),
                    speedsPerSecond.ToCSV()
                };
                return string.Join(separator, values);
            }
        }
        /// <summary>
        /// Splits Csv back into its three fields and expects the third to be Base64, decoding it
        /// into one line per sample; it throws if the sample field is not valid Base64.
        /// </summary>
        public string CsvTest
        {
            get
            {
                String st = "Csv decoded:";
                string[] strValues = this.Csv.Split(';');
                Byte max = Byte.Parse(strValues[0]);
                Byte avg = Byte.Parse(strValues[1]);
                Byte[] chain = Convert.FromBase64String(strValues[2]);
                st += "\n\tMax speed: " + max.ToString();
                st += "\n\tAvg speed: " + avg.ToString();
                for (int i = 0; i<chain.Length;i++)
                {
                    st += "\n\tspeed " + i.ToString() + ": "+chain[i].ToString();
                }
                return st;
            }
        }

        public VuDetailedSpeedBlockRecordNode(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The samples are read as an OCTET_STRING, but the statistics loop reads the raw Buffer
        /// directly from the offset saved before that read, so both cover the same 60 bytes.
        /// </summary>
        protected override void ValidateDetails()
        {
            this.Text = "VuDetailedSpeedBlockRecordNode " + this.name + ":";
            this.speedBlockBeginDate = (DateTime)new TimeReal(this);
            int offset = this.Pos;
            this.speedsPerSecond = new OCTET_STRING(this, 60);
            // Sixty samples fit in a byte counter, and the largest possible sum, 60 × 255 = 15300,
            // fits easily in an Int32.
            byte nonZeroSecondsCount = 0;
            Int32 speedsSum = 0;
            for (int second = 0; second < 60; second++)
            {
                byte theSpeed = Buffer[offset + second];
                // speedMax starts from the field's default of zero and is raised by each sample,
                // so a block of all zeros leaves it at 0.
                speedMax = Math.Max(speedMax, theSpeed);
                // Zero samples are left out of the average, so it reflects only seconds with
                // motion. For example, 30 samples of 50 and 30 of 0 give 1500 / 30 = 50, not 25.
                if (theSpeed > 0)
                {
                    speedsSum += theSpeed;
                    nonZeroSecondsCount++;
                }
            }
            // When every sample is zero, speedAvg keeps its default of 0 and the division by zero
            // is avoided.
            if (nonZeroSecondsCount > 0)
            {
                speedAvg = (byte)(speedsSum / nonZeroSecondsCount);
            }
        }

        public ReaderEvent Revnt { get => revnt; }

        /// <summary>
        /// The event's value is the Csv string, and its comment is the raw sample string's text
        /// form.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing DetailedSpeedBlockRecord item to list: ", new object[0]);
            Event evnt = new Event();
            evnt.Actuator = new Actuator();
            evnt.EventSource = new EventSource();
            evnt.DateTime = this.speedBlockBeginDate;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            evnt.EventSubType = EventSubtypes.VuDetailedSpeedBlockRecord;
            evnt.Value = this.Csv;
            evnt.Comment = this.speedsPerSecond.ToString();
            this.revnt = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt);
            return true;
        }
    }
    /// <summary>
    /// Parses a technical data block: vehicle unit identification, then paired sensor data, then a
    /// one-byte count of calibration records and those records, all covered by the trailing
    /// signature.
    /// </summary>
    public class TREP05Node : TrepBsNode
    {
        private VuIdentification vuIdentification;

        private SensorPaired sensorPaired;

        private int vuCalibrations;

        public VuIdentification VuIdentificationVal { get => this.vuIdentification; }
        public SensorPaired SensorPairedVal { get => this.sensorPaired; }
        public int VuCalibrations { get => this.vuCalibrations; }
        public ValidationStates SignatureValidationState { get => this.signatureValidationState; }
        public OCTET_STRING Signature { get => this.signature; }

        protected override void ValidateDetails()
        {
            this.Text = "TREP 05: Technical Data";
            BsUtil.Check(this, 1, 5u);
            this.signDataOffset = this.Pos;
            this.vuIdentification = new VuIdentification(this);
            this.sensorPaired = new SensorPaired(this);
            this.vuCalibrations = (int)((byte)new INTEGER_U8(this));
            for (int i = 1; i <= this.VuCalibrations && !this.ParseError; i++)
            {
                this.AddChild(new VuCalibrationRecordNode(i.ToString()));
            }
            this.signDataLength = this.Pos - this.signDataOffset;
            this.signature = new OCTET_STRING(this, 128);
        }

        /// <summary>
        /// Only the signature is checked here; each calibration child adds its own event.
        /// </summary>
        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.VerifySignature(list);
            return true;
        }
    }
    /// <summary>
    /// Wraps one calibration record and reports it as an event. The workshop is the actor and the
    /// vehicle registration is the event source.
    /// </summary>
    public class VuCalibrationRecordNode : BsNode
    {
        private string name;

        private VuCalibrationRecord vuCalibrationRecord;

        private ReaderEvent revnt1;

        public string Name { get => this.name; }
        public VuCalibrationRecord VuCalibrationRecordVal { get => this.vuCalibrationRecord; }

        public VuCalibrationRecordNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuCalibrationRecordNode " + this.name + ":";
            this.vuCalibrationRecord = new VuCalibrationRecord(this);
        }

        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing item to list: ", new object[0]);
            Actuator act = new Actuator();
            act.IdentityNumber = this.vuCalibrationRecord.WorkshopCardNumber.Native;
            act.Name = this.vuCalibrationRecord.WorkshopName.ToString() + this.vuCalibrationRecord.WorkshopAddress.ToString();
            act.Type = this.vuCalibrationRecord.WorkshopCardNumber.CardType;
            Event evnt = new Event();
            evnt.Actuator = act;
            evnt.EventSource = new EventSource();
            // The registration is used twice: its text form becomes the source name and its native
            // form becomes the source identification.
            evnt.EventSourceName = vuCalibrationRecord.CalibrationRecordVal.VehicleRegistrationIdentificationVal.ToString();
            evnt.EventSourceIdentification = vuCalibrationRecord.CalibrationRecordVal.VehicleRegistrationIdentificationVal.Native;
            // The event is dated at the old time value stored in the calibration record.
            evnt.DateTime = this.vuCalibrationRecord.CalibrationRecordVal.OldTimeValue;
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = vuCalibrationRecord.CalibrationPurposeVal.ToString();
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.DriverCard;
            evnt.EventSubType = EventSubtypes.SETTING_CLOCK;
            // The purpose is cast to a byte so that the value holds its numeric code, while the
            // comment holds its text form.
            evnt.Value = ((byte)vuCalibrationRecord.CalibrationPurposeVal).ToString();
            this.revnt1 = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt1);
            return true;
        }
    }
    /// <summary>
    /// Only checks the block identifier and reads nothing else; the card content is parsed by the
    /// card node.
    /// </summary>
    public class TREP06Node : TrepBsNode
    {
        protected override void ValidateDetails()
        {
            this.Text = "TREP 06: Card download, content moved to root card node";
            BsUtil.Check(this, 1, 6u);
        }
    }
    /// <summary>
    /// Splits card data into elementary file nodes by peeking at each three-byte identifier and
    /// choosing the node type that matches it.
    /// </summary>
    public class CardNode : BsNode
    {
        protected override void ValidateDetails()
        {
            this.Text = "Card";
            // The loop runs only while more than three bytes remain past Pos, so a trailing
            // fragment of three bytes or fewer is left unparsed.
            while ((this.Pos + 3 < this.Buffer.Length) && !this.ParseError)
            {
                int pos = this.Pos;
                uint s = (uint)new INTEGER_U24(this);
                // Pos is restored after the peek so that the chosen child node reads the
                // identifier again as part of its own header.
                this.Pos = pos;
                // Each matching case adds a child and uses continue to move to the next
                // identifier; only an unmatched value falls through to the code below the switch.
                switch (s)
                {
                    case 12_648_448u:
                        this.AddChild(new EFC100Node());
                        continue;
                    case 12_650_496u:
                        this.AddChild(new EFC108Node());
                        continue;
                    case 512u:
                        this.AddChild(new EF0002Node());
                        continue;
                    case 0u:
                        this.AddChild(new DlcHeaderNode());
                        continue;
                    case 7_734_784u:
                        this.AddChild(new TgdHeaderNode());
                        continue;
                    case 1280u:
                        this.AddChild(new EF0005Node());
                        continue;
                    case 327_936u:
                        this.AddChild(new EF0501Node());
                        continue;
                    case 328_192u:
                        this.AddChild(new EF0502Node());
                        continue;
                    case 328_448u:
                        this.AddChild(new EF0503Node());
                        continue;
                    case 328_704u:
                        this.AddChild(new EF0504Node());
                        continue;
                    case 328_960u:
                        this.AddChild(new EF0505Node());
                        continue;
                    case 329_216u:
                        this.AddChild(new EF0506Node());
                        continue;
                    case 329_472u:
                        this.AddChild(new EF0507Node());
                        continue;
                    case 329_728u:
                        this.AddChild(new EF0508Node());
                        continue;
                    case 329_984u:
                        this.AddChild(new EF0509Node());
                        continue;
                    case 330_240u:
                        this.AddChild(new EF050ANode());
                        continue;
                    case 330_496u:
                        this.AddChild(new EF050BNode());
                        continue;
                    case 330_752u:
                        this.AddChild(new EF050CNode());
                        continue;
                    case 331_008u:
                        this.AddChild(new EF050DNode());
                        continue;
                    case 331_264u:
                        this.AddChild(new EF050ENode());
                        continue;
                    case 335_872u:
                        this.AddChild(new EF0520Node());
                        continue;
                    case 336_128u:
                        this.AddChild(new EF0521Node());
                        continue;
                    case 336_384u:
                        this.AddChild(new EF0522Node());
                        continue;
                }
                // An unknown identifier is parsed as a generic node when Debug is set. Otherwise
                // the parse is marked failed and the loop stops, so later files are not read.
                if (Debug)
                {
                    this.AddChild(new EFGenericNode());
                }
                else
                {
                    this.ParseError = true;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Parses a signature file: a header whose identifier must be one more than the id given to the
    /// constructor, followed by a 128-byte signature.
    /// </summary>
    public class CardSignatureNode : BsNode
    {
        private int refid;
        private OCTET_STRING signature;

        public int Id { get => this.refid; }
        public OCTET_STRING Signature { get => this.signature; }

        /// <summary>
        /// The unsigned identifier is cast to int, so values above int.MaxValue become negative.
        /// </summary>
        public CardSignatureNode(uint id)
           : this((int)id)
        {
        }

        public CardSignatureNode(int id)
        {
            // The stored value is the given id plus one. For example, constructing with 5 makes
            // the header expect identifier 6.
            this.refid = id + 1;
        }

        protected override void ValidateDetails()
        {
            this.Text = "EF CardSignature";
            EFHeaderNode header = new EFHeaderNode(this.refid);
            this.AddChild(header);
            this.signature = new OCTET_STRING(this, 128);
        }
    }
    /// <summary>
    /// Reads a fixed 54-byte header as one opaque octet string without interpreting its fields.
    /// </summary>
    public class DlcHeaderNode : BsNode
    {
        private OCTET_STRING val;

        public OCTET_STRING Val { get => this.val; }

        protected override void ValidateDetails()
        {
            this.Text = "DlcHeader";
            this.val = new OCTET_STRING(this, 54);
            this.msg = "TODO";
        }
    }
    /// <summary>
    /// Reads a fixed 2-byte header as one opaque octet string.
    /// </summary>
    public class TgdHeaderNode : BsNode
    {
        private OCTET_STRING val;

        public OCTET_STRING Val { get => this.val; }

        protected override void ValidateDetails()
        {
            this.Text = "TgdHeader";
            this.val = new OCTET_STRING(this, 2);
            this.msg = "TODO";
        }
    }
    /// <summary>
    /// Reads an elementary file header: a three-byte identifier and a two-byte size. Either
    /// identifier is accepted, or one specific value is expected.
    /// </summary>
    public class EFHeaderNode : BsNode
    {
        private int refid;
        private INTEGER_U24 id;
        private INTEGER_U16 size;

        public INTEGER_U24 Id { get => this.id; }
        public INTEGER_U16 Size { get => this.size; }

        /// <summary>
        /// The value -1 marks that no specific identifier is expected.
        /// </summary>
        public EFHeaderNode()
            : this(-1)
        {
        }

        public EFHeaderNode(uint id)
            : this((int)id)
        {
        }

        public EFHeaderNode(int id)
        {
            this.refid = id;
        }

        protected override void ValidateDetails()
        {
            this.Text = "EF Header";
            // A non-negative refid is passed to the INTEGER_U24 constructor as the expected value;
            // otherwise the identifier is read as it stands.
            if (this.refid > -1)
            {
                this.id = new INTEGER_U24(this, (uint)this.refid);
            }
            else
            {
                this.id = new INTEGER_U24(this);
            }
            this.size = new INTEGER_U16(this);
        }
    }
    /// <summary>
    /// Wraps one activity change entry and turns it into an event dated from the parent daily
    /// record's date plus the entry's time.
    /// </summary>
    public class ActivityChangeInfoNode : BsNode
    {
        private ActivityChangeInfo info;

        private ReaderEvent revnt;
        public ActivityChangeInfo Info { get => this.info; }

        protected override void ValidateDetails()
        {
            this.Text = "ActivityChangeInfo";
            this.info = new ActivityChangeInfo(this);
            // The text form of the parsed entry is stored in msg and later reused as the event
            // comment.
            this.msg = this.info.ToString();
        }

        public ReaderEvent Revnt { get => this.revnt; }

        protected override bool AddReaderEventDetails(DradeVik.Tplus.Reader.DBAdapter.DBBuffer list)
        {
            this.log.Debug2(": storing activity to list: ", new object[0]);
            Event evnt = new Event();
            evnt.Actuator = new Actuator();
            evnt.EventSource = new EventSource();
            // The cast requires the parent to be a CardActivityDailyRecordNode; under any other
            // parent this line throws an InvalidCastException.
            evnt.DateTime = ((CardActivityDailyRecordNode)this.Parent).RecordDate.Add(this.info.Time);
            evnt.ValidationState = list.CurrentValidationState;
            evnt.Comment = this.msg;
            evnt.Reference = new ReferenceData();
            evnt.EventType = EventTypes.CHANGED_ACTIVITY;
            // Shifts the bitmap right by 8, keeps the top five bits of the low byte (mask 0xF8),
            // and ORs in 1024. For example, a bitmap of 0x8A00 gives 0x8A & 0xF8 = 0x88, and the
            // subtype becomes 0x488.
            evnt.EventSubType = (EventSubtypes)(ushort)((1024 | (this.info.Bitmap >> 8 & 0xF8)));
            evnt.Value = "-";
            this.revnt = new ReaderEvent(evnt);
            list.EventList.Add(this.revnt);
            return true;
        }
    }

    /// <summary>
    /// Parses a run of fault records that fills a byte length given by the creator rather than a
    /// record count.
    /// </summary>
    public class FaultRecordsNode : BsNode
    {
        private string name;
        private int size;

        public string Name { get => this.name; }
        public int Size { get => this.size; }

        public FaultRecordsNode(string name, int size)
        {
            this.name = name;
            this.size = size;
        }
        protected override void ValidateDetails()
        {
            this.Text = "FaultRecordsNode " + this.name + ":";
            // The end position is fixed before the loop starts. The loop adds records while Pos is
            // below it, so a record that crosses the end is still read in full and leaves Pos past
            // the limit.
            int EndOfRecords = this.Pos + this.size;
            while (this.Pos < EndOfRecords && !this.ParseError)
            {
                this.AddChild(new FaultRecordNode());
            }
        }
    }
}
