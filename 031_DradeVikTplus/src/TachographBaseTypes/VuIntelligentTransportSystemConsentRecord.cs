/*
 * Reads intelligent transport system consent entries and wraps them in a RecordArray that reads
 * them in turn from one shared buffer. Each entry is a card number in Gen2 layout followed by one
 * consent byte.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class VuIntelligentTransportSystemConsentRecord
    {
        public FullCardNumberAndGeneration CardNumberAndGen { get; }
        public bool Consent { get; }

        public VuIntelligentTransportSystemConsentRecord(IBsBuffer b)
        {
            this.CardNumberAndGen = new FullCardNumberAndGeneration(b, true);
            // Any nonzero byte counts as consent: 0 gives false, while 1 or 255 give true.
            this.Consent = (byte)new INTEGER_U8(b) != 0;
        }

        public override string ToString()
        {
            return $"CardNumberAndGen {CardNumberAndGen} Consent {Consent}";
        }
    }

    public sealed partial class VuIntelligentTransportSystemConsentRecordArray : RecordArray<VuIntelligentTransportSystemConsentRecord>
    {
        public VuIntelligentTransportSystemConsentRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return new Tuple<VuIntelligentTransportSystemConsentRecord, bool>(new VuIntelligentTransportSystemConsentRecord(bsBuffer), true);
            })
        {
            ReadRecords();
        }
    }
}
