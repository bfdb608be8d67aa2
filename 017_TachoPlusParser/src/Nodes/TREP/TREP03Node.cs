/*
 * Parses the first-generation events and faults transfer of a vehicle unit download. Its repeated
 * groups each start with a one-byte count and are read in order from the node's position, with the
 * overspeeding control data between them, and a 128-byte signature follows. AddNodeDetails only
 * verifies that signature.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    /// <summary>
    /// TREP 03: Events and Faults
    /// </summary>
    public class TREP03Node : TrepBsNode, ITrepX3
    {
        public TREP03Node()
            : base(DataStructureVersion.ASN_1_Gen1)
        { }

        public int VuFaults { get; private set; }
        public List<VuFaultRecord> VuFaultRecordList { get; private set; }
        public int VuEvents { get; private set; }
        /// <summary>
        /// Event records share the VuFaultRecord type with faults; events are parsed with true as
        /// the second argument and faults with false.
        /// </summary>
        public List<VuFaultRecord> VuEventRecordList { get; private set; }
        public VuOverSpeedingControlData VuOverSpeedingControlData { get; private set; }
        /// <summary>
        /// Builds a new one-element list on each call.
        /// </summary>
        public List<VuOverSpeedingControlData> VuOverSpeedingControlDataList => new List<VuOverSpeedingControlData>() { VuOverSpeedingControlData };
        public int VuOverSpeedingEvents { get; private set; }
        public List<VuOverSpeedingEventRecord> VuOverSpeedingEventRecordList { get; private set; }
        public int VuTimeAdjustments { get; private set; }
        public List<VuTimeAdjustmentRecord> VuTimeAdjustmentRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            Text = "TREP 03: Events and Faults";
            if (!BsUtil.Check(this, 1, TREP_EventsAndFaultsNode))
                return false;

            SignDataOffset = Pos;
            VuFaults = (byte)new INTEGER_U8(this);
            VuFaultRecordList = new List<VuFaultRecord>(VuEvents);
            // Each count here is one byte, so a group holds at most 255 records, and each loop
            // stops early once ParseError is set.
            for (var i = 0; i < VuFaults && !ParseError; i++)
            {
                VuFaultRecordList.Add(new VuFaultRecord(this, false, Gen));
            }
            VuEvents = (byte)new INTEGER_U8(this);
            VuEventRecordList = new List<VuFaultRecord>(VuEvents);
            for (var i = 0; i < VuEvents && !ParseError; i++)
            {
                VuEventRecordList.Add(new VuFaultRecord(this, true, Gen));
            }
            VuOverSpeedingControlData = new VuOverSpeedingControlData(this);
            VuOverSpeedingEvents = (byte)new INTEGER_U8(this);
            VuOverSpeedingEventRecordList = new List<VuOverSpeedingEventRecord>(VuOverSpeedingEvents);
            for (var i = 0; i < VuOverSpeedingEvents && !ParseError; i++)
            {
                VuOverSpeedingEventRecordList.Add(new VuOverSpeedingEventRecord(this, Gen));
            }
            VuTimeAdjustments = (byte)new INTEGER_U8(this);
            VuTimeAdjustmentRecordList = new List<VuTimeAdjustmentRecord>(VuTimeAdjustments);
            for (var i = 0; i < VuTimeAdjustments && !ParseError; i++)
            {
                VuTimeAdjustmentRecordList.Add(new VuTimeAdjustmentRecord(this, Gen));
            }

            // The signed span runs from the fault count to the end of the time adjustment records.
            SignDataLength = Pos - SignDataOffset;
            Signature = new OCTET_STRING(this, 128);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Nothing from this transfer is added to the scan buffer; only the signature is
            // checked.
            VerifySignature(buffer);
            return true;
        }


    }
}
