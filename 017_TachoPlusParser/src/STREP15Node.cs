/*
 * Parses the record block tagged 0x15 into a trace buffer. A 16-bit count is followed by that many
 * fixed 65-byte records. Each record keeps only its raw bytes as an OCTET_STRING. AddNodeDetails
 * adds nothing to the scan data beyond tagging the reference type as BS.
 */
namespace TachoPlus.Parser
{
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using DradeVik.Tplus.Entities;

    /// <summary>
    /// VuTraceBuffer 
    /// </summary>
    public class STREP15Node : TachoPlus.Parser.Nodes.BsNode
    {
        public ushort NoOfTraceBufferEntryRecords { get; private set; }
        public List<TraceRecord> TraceRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 15: TraceBuffer";
            if (!this.Check(1, 0x15))
            {
                return false;
            }
            // The count comes from a 16-bit field, so the list capacity ranges from 0 to 65535
            // records.
            this.NoOfTraceBufferEntryRecords = new INTEGER_U16(this);
            this.TraceRecordList = new List<TraceRecord>(this.NoOfTraceBufferEntryRecords);
            for (ushort i = 0; i < this.NoOfTraceBufferEntryRecords && !this.ParseError; i++)
            {
                // Each record consumes exactly RecordSize bytes. A ParseError stops the loop, but
                // true is still returned.
                this.TraceRecordList.Add(new TraceRecord(this, this.Gen));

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
    /// TraceRecordArray 
    /// </summary>
    public class TraceRecord
    {
        /// <summary>
        /// Every trace record has this fixed length, so n records take n × 65 bytes. For example, 4
        /// records take 260 bytes.
        /// </summary>
        const int RecordSize = 65;
        public OCTET_STRING Data { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="TraceRecord"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="gen">The gen.</param>
        public TraceRecord(IBsBuffer buffer, DataStructureVersion gen)
        {
            this.Data = new OCTET_STRING(buffer, TraceRecord.RecordSize);
        }

        
    }
}
