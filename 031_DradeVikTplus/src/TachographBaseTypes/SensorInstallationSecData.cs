/*
 * The security data of a workshop card's EF 050B Sensor_Installation_Data, used to pair a motion
 * sensor with a VU. Gen1 (Annex 1B): one TDesSessionKey, two 8-byte triple-DES key halves, 16 bytes.
 * Gen2 (Annex 1C): the three motion-sensor master keys KM-WC, one per key generation; the parser
 * skips the Gen2 file, so nothing is decoded into a KMWCKey yet.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public class TDesSessionKey
    {
        public const int SIZE = 16;

        public OCTET_STRING TDesKeyA { get; }

        public OCTET_STRING TDesKeyB { get; }

        public TDesSessionKey(IBsBuffer b)
        {
            TDesKeyA = new OCTET_STRING(b, 8);
            TDesKeyB = new OCTET_STRING(b, 8);
        }

        public override string ToString()
        {
            return "KeyA: " + TDesKeyA + " KeyB: " + TDesKeyB;
        }
    }

    /// <summary>
    /// One KM-WC key of a Gen2 workshop card (EF 050B holds three); not decoded, see above.
    /// </summary>
    public class KMWCKey
    {
    }
}
