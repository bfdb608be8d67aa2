/*
 * Reads the EF 0521 card file as a single CardDrivingLicenceInformation record and exposes it; at
 * event collection it adds no events and just returns the result of the inherited signature check.
 */
using System.Windows.Forms;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Reader.FileStructure;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0521Node : FidBsNode
	{
        private CardDrivingLicenceInformation cardDrivingLicenceInformation;
        public CardDrivingLicenceInformation CardDrivingLicenceInformation { get { return cardDrivingLicenceInformation; } }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0521: Driving_Licence_Info";
            // msg takes the record's text once it has been parsed.
            cardDrivingLicenceInformation = new CardDrivingLicenceInformation(this);
            msg = cardDrivingLicenceInformation.ToString();
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            return VerifySignature(list);
        }

        public ValidationStates SignatureValidationState { get { return signatureValidationState; } }
    }
}
