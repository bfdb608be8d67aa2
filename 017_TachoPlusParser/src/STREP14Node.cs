/*
 * Parses the record block tagged 0x14 into additional input records. Each record is one state byte
 * followed by a time. AddNodeDetails turns every record into an ExternalInputInfo with a pin
 * number and a 0 or 1 value, adds it to ScanData.ExternalInputs in read order, and then tags the
 * reference type as BS.
 */
namespace TachoPlus.Parser
{
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using DradeVik.Tplus.Entities;

    /// <summary>
    /// VuAdditionalInputStates
    /// </summary>
    public class STREP14Node : TachoPlus.Parser.Nodes.BsNode
    {
        /// <summary>
        /// The count is stored as an int but read from a 16-bit field, so it ranges from 0 to
        /// 65535.
        /// </summary>
        public int NoOfAdditionalInputRecords { get; private set; }
        public List<AdditionalInputRecord> AdditionalInputRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "TREP 14: VuAdditionalInputStates";
            if (!this.Check(1, 0x14))
            {
                return false;
            }

            this.NoOfAdditionalInputRecords = new INTEGER_U16(this);
            this.AdditionalInputRecordList = new List<AdditionalInputRecord>(this.NoOfAdditionalInputRecords);
            // Reading stops at the first ParseError, and validation still returns true with the
            // records read so far.
            for (int i = 0; i < this.NoOfAdditionalInputRecords && !this.ParseError; i++)
            {
                this.AdditionalInputRecordList.Add(new AdditionalInputRecord(this)); 
            }
            return true;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            foreach (var item in this.AdditionalInputRecordList)
            {
                item.AddNodeDetails(buffer);
            }
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }

    }
    /// <summary>
    /// AdditionalInputRecordArray
    /// </summary>
    public class AdditionalInputRecord
    {
        private InputStates _inputState;
        private TimeReal _inputStateRecordTime;
        public InputStates InputState { get { return this._inputState; } }
        public TimeReal InputStateRecordTime { get { return this._inputStateRecordTime; } }

        public AdditionalInputRecord(IBsBuffer buffer)
        {
            // The raw byte is cast directly to InputStates, so values outside the enum are kept as
            // they are.
            this._inputState = (InputStates)(byte)new INTEGER_U8(buffer);
            this._inputStateRecordTime = new TimeReal(buffer);
        }

        public void AddNodeDetails(ScanData buffer)
        { 
            
            // The entry starts at pin 0, value 0. A state not matched by the switch is still added
            // with those defaults.
            var extrnInput = new ExternalInputInfo(this._inputStateRecordTime, 0, 0);
            
            // Pin1High maps to pin 1, value 1. Pin2Low maps to pin 2, value 0. Each case sets both
            // fields.
            switch (this._inputState)
            {
                case InputStates.Pin1Low:
                    extrnInput.Pin = 1;
                    extrnInput.Value = 0;
                    break;
                case InputStates.Pin1High:
                    extrnInput.Pin = 1;
                    extrnInput.Value = 1;
                    break;
                case InputStates.Pin2Low:
                    extrnInput.Pin = 2;
                    extrnInput.Value = 0;
                    break;
                case InputStates.Pin2High:
                    extrnInput.Pin = 2;
                    extrnInput.Value = 1;
                    break;
            }

            buffer.ExternalInputs.Add(extrnInput);
        }
        public override string ToString()
        {
            return "AdditionalInputRecord (" + this._inputStateRecordTime.ToDateTimeString() + " " + this._inputState.ToString() + "):";
        }
    }
}
