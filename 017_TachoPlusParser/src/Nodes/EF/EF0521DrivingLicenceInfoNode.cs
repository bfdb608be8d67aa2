/*
 * Parses a driving licence information file into one CardDrivingLicenceInformation read from the
 * node's own position. The record is exposed read-only and its text becomes the node message.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes.EF
{
    public class EF0521DrivingLicenceInfoNode : FidBsNode
    {
        #region Fields
        private CardDrivingLicenceInformation cardDrivingLicenceInformation;
        #endregion Fields

        #region Properties
        public CardDrivingLicenceInformation CardDrivingLicenceInformation => cardDrivingLicenceInformation;
        #endregion Properties

        #region Methods
        protected override void ValidateFidDetails()
        {
            Text = "EF 0521: Driving_Licence_Info";
            cardDrivingLicenceInformation = new CardDrivingLicenceInformation(this);
            Message = cardDrivingLicenceInformation.ToString();
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Only the signature check reaches the ScanData; the licence data is not copied into
            // it.
            return VerifySignature(buffer);
        }
        #endregion Methods
    }
}
