/*
 * Holds a card chip identification read field by field from one byte buffer. The constructor's
 * order matches the layout: a 1-byte clock stop, an extended serial number, an 8-character
 * approval number, a 1-byte personaliser ID, a 5-byte embedder ID and a 2-byte IC identifier.
 */
using DradeVik.Tplus.TachographBaseTypes;
namespace DradeVik.Tplus
{
    public struct CardIccIdentification
    {
        OCTET_STRING _clockStop;
        ExtendedSerialNumber _cardExtendedSerialNumber;
        IA5_STRING _cardApprovalNumber;
        OCTET_STRING _cardPersonaliserID;
        OCTET_STRING _embedderIcAssemblerId;
        OCTET_STRING _icIdentifier;

        public CardIccIdentification(IBsBuffer b)
        {
            _clockStop = new OCTET_STRING(b, 1);
            _cardExtendedSerialNumber = new ExtendedSerialNumber(b);
            _cardApprovalNumber = new IA5_STRING(b, 8);
            _cardPersonaliserID = new OCTET_STRING(b, 1);
            _embedderIcAssemblerId = new OCTET_STRING(b, 5);
            _icIdentifier = new OCTET_STRING(b, 2);
        }

        public ExtendedSerialNumber CardExtendedSerialNumber
        {
            get { return _cardExtendedSerialNumber; }
        }

        public string CardApprovalNumber
        {
            get { return (string)_cardApprovalNumber; }
        }

        public OCTET_STRING CardPersonaliserID
        {
            get { return _cardPersonaliserID; }
        }

        public OCTET_STRING EmbedderIcAssemblerId
        {
            get { return _embedderIcAssemblerId; }
        }

        public OCTET_STRING IcIdentifier
        {
            get { return _icIdentifier; }
        }

        public override string ToString()
        {
            // Shows only the extended serial number; none of the other fields appear in the text.
            return CardExtendedSerialNumber.ToString();
        }
    }
}
