/*
 * Holds an IC identification read from a byte buffer: a 4-byte serial number and 4-byte
 * manufacturing references, built in that order from the same buffer.
 */
using DradeVik.Tplus.TachographBaseTypes;
namespace DradeVik.Tplus
{
    public struct CardIcIdentification
    {
        OCTET_STRING _icSerialNumber;
        OCTET_STRING _icManufacturingReferences;

        public CardIcIdentification(IBsBuffer b)
        {
            _icSerialNumber = new OCTET_STRING(b, 4);
            _icManufacturingReferences = new OCTET_STRING(b, 4);
        }

        public OCTET_STRING IcSerialNumber
        {
            get { return _icSerialNumber; }
        }

        public OCTET_STRING IcManufacturingReferences
        {
            get { return _icManufacturingReferences; }
        }

        public override string ToString()
        {
            // Formats as the serial number followed by the manufacturing references in
            // parentheses.
            return _icSerialNumber.ToString() + "(" + _icManufacturingReferences.ToString() + ")";
        }
    }
}
