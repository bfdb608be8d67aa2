/*
 * The certificates of a Gen2 VU overview (TREP 21 / 31): a record array of the member state
 * certificate or of the VU certificate, each record one ASN.1 certificate of record size bytes
 * (Annex 1C appendix 11), decoded by the Gen2 security part.
 */
using System;
using TachoPlus.Security.Gen2;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public sealed class CertificateRecordArray : RecordArray<TachographCertificate>
    {
        public CertificateRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
                new Tuple<TachographCertificate, bool>(TachographCertificate.GetInstance(bsBuffer, bsBuffer.Pos, size), true))
        {
            ReadRecords();
        }
    }
}
