/*
 * Parses the record block tagged 0x16 into input-state and odometer records. A 16-bit count is
 * followed by that many records, each made of a packed state byte, a time, and a 32-bit distance.
 * The state byte is split into input number and state by nibble accessors. AddNodeDetails only
 * tags the scan data's reference type as BS.
 */
namespace TachoPlus.Parser
{
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using DradeVik.Tplus.Entities;

    /// <summary>
    /// VuInputStates and Odometer
    /// </summary>
    public class STREP16Node : TachoPlus.Parser.Nodes.BsNode
    {
        public OCTET_STRING Header { get; private set; }
        public ushort NoOfBufferEntryRecords { get; private set; }
        public List<StateInputAndOdometerRecord> BufferRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 16: Inputs States and Odometer";
            if (!this.Check(1, 0x16))
            {
                return false;
            }

            this.NoOfBufferEntryRecords = new INTEGER_U16(this);
            this.BufferRecordList = new List<StateInputAndOdometerRecord>(this.NoOfBufferEntryRecords);
            // Reading stops at the first ParseError, but the method still reports success with the
            // partial list.
            for (ushort i = 0; i < this.NoOfBufferEntryRecords && !this.ParseError; i++)
            {
                this.BufferRecordList.Add(new StateInputAndOdometerRecord(this));
            }
            return true;
        }


        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }
    }
    /// <summary>
    /// StateInputAndOdometerRecord
    /// </summary>
    public class StateInputAndOdometerRecord
    {
        public byte InputState { get; private set; }
        /// <summary>
        /// The high four bits give the input number. For example, 0x31 gives input 3.
        /// </summary>
        public byte NumberOfInput { get { return (byte)(this.InputState >> 4); } }
        /// <summary>
        /// The low four bits give the state. For example, 0x31 gives state 1, so both values range
        /// from 0 to 15.
        /// </summary>
        public byte StateOfInput { get {return (byte)(this.InputState & 0x0f); } }
        public TimeReal StateRecordTime { get; private set; }
        public uint HighResolutionTotalVehicleDistance { get; private set; }

        /// <summary>
        /// The record is read in this order: state byte, time, then a 32-bit distance. Each read
        /// advances the shared buffer.
        /// </summary>
        public StateInputAndOdometerRecord(IBsBuffer buffer)
        {
            this.InputState = (byte)new INTEGER_U8(buffer);
            this.StateRecordTime = new TimeReal(buffer);
            this.HighResolutionTotalVehicleDistance = new INTEGER_U32(buffer);
        }
        public override string ToString()
        {
            return "Nr Input " + this.NumberOfInput + " State " + this.StateOfInput + " " + this.StateRecordTime.ToDateTimeString() + " Odo: " + this.HighResolutionTotalVehicleDistance;
        }
    }
}
