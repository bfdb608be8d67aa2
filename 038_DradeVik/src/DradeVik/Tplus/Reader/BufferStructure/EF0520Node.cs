/*
 * Parses the EF 0520 identification file: a CardIdentification first, then one holder block whose
 * type is chosen from the bytes left in header.Size. When events are collected, each holder child
 * reads the card number from its EF0520Node parent, sets the buffer's CurrentActuator and builds
 * the BufferName for the whole download. The file node checks its signature only if a
 * CardSignatureNode is found beneath it; otherwise it just logs a warning.
 */
using System;
using System.Windows.Forms;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Reader.FileStructure;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0520Node : FidBsNode
	{
        private CardIdentification cardIdentification;
        public CardIdentification CardIdentification { get { return cardIdentification; } }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0520: Identification";

            // startPos lets the switch measure how many bytes CardIdentification consumed.
            int startPos = Pos;
            cardIdentification = new CardIdentification(this);

            // The remaining length picks the holder layout. For example, a header size of 140 with
            // 66 bytes read leaves 74, giving a company holder. Any length other than 74, 78 or
            // 146 adds no holder child, and so sets no actuator or buffer name.
            switch (header.Size - (Pos - startPos))
            {
                case 74:
                    AddChild(new CompanyCardHolderIdentificationNode());
                    break;
                case 78:
                    AddChild(new DriverCardHolderIdentificationNode());
                    break;
                case 146:
                    AddChild(new CardHolderIdentificationNode());
                    break;
            }
            msg = cardIdentification.ToString();
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            // A missing signature node is not treated as a failure: a warning is logged and true
            // is returned.
            CardSignatureNode signature = (CardSignatureNode)GetNodeAtTypePath("CardSignatureNode");
            if (signature == null)
            {
                log.Warning("No Signature Node found for FID: " + fid.ToString("X"));
                return true;
            }

            return VerifySignature(list);
        }

        public ValidationStates SignatureValidationState { get { return signatureValidationState; } }
    }

    public class CompanyCardHolderIdentificationNode : BsNode
    {
        private CompanyCardHolderIdentification companyCardHolderIdentification;
        public CompanyCardHolderIdentification CompanyCardHolderIdentification { get { return companyCardHolderIdentification; } }

        protected override void ValidateDetails()
        {
            Text = "CompanyCardHolderIdentification";
            companyCardHolderIdentification = new CompanyCardHolderIdentification(this);
            msg = companyCardHolderIdentification.ToString();
        }

        /// <summary>
        /// Replaces the buffer's current actuator with the company card holder. The identity is the
        /// card number and the name is the company name and address joined by a space; BufferName
        /// is the same text followed by the card number in parentheses.
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing default Actuator to list: ");
            
            // The cast relies on EF0520Node being the node that adds this child; its
            // CardIdentification is read before the child is added.
            CardIdentification cardId = ((EF0520Node)Parent).CardIdentification;
            
            DradeVik.Tplus.Entities.Actuator sDBActuator = new DradeVik.Tplus.Entities.Actuator();
            sDBActuator.IdentityNumber = cardId.CardNumber.Native;
            sDBActuator.Name = companyCardHolderIdentification.CompanyName.ToString() + " " + companyCardHolderIdentification.CompanyAddress.ToString();
            sDBActuator.Type = DradeVik.Tplus.Entities.ActuatorTypes.CompanyCardHolder;
            list.CurrentActuator = sDBActuator;

            list.BufferName = 
                companyCardHolderIdentification.CompanyName.ToString() + " " +
                companyCardHolderIdentification.CompanyAddress.ToString() + " (" +
                cardId.CardNumber.ToString() + ")";


            return true;
        }
    }


    public class DriverCardHolderIdentificationNode : BsNode
    {
        private DriverCardHolderIdentification driverCardHolderIdentification;
        public DriverCardHolderIdentification DriverCardHolderIdentification { get { return driverCardHolderIdentification; } }

        protected override void ValidateDetails()
        {
            Text = "DriverCardHolderIdentification";
            driverCardHolderIdentification = new DriverCardHolderIdentification(this);
            msg = driverCardHolderIdentification.ToString();
        }

        /// <summary>
        /// Works like the company holder, but the actuator and buffer name use only the card holder
        /// name, giving "&lt;holder name&gt; (&lt;card number&gt;)".
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing default Actuator to list: ");

            CardIdentification cardId = ((EF0520Node)Parent).CardIdentification;

            DradeVik.Tplus.Entities.Actuator sDBActuator = new DradeVik.Tplus.Entities.Actuator();
            sDBActuator.IdentityNumber = cardId.CardNumber.Native;
            sDBActuator.Name = driverCardHolderIdentification.CardHolderName.ToString();
            sDBActuator.Type = DradeVik.Tplus.Entities.ActuatorTypes.DriverCardHolder;
            list.CurrentActuator = sDBActuator;

            list.BufferName = driverCardHolderIdentification.CardHolderName.ToString() + " (" + cardId.CardNumber.ToString() + ")";

            return true;
        }
    }


    public class CardHolderIdentificationNode : BsNode
    {
        private CardHolderIdentification cardHolderIdentification;
        public CardHolderIdentification CardHolderIdentification { get { return cardHolderIdentification; } }

        protected override void ValidateDetails()
        {
            Text = "CardHolderIdentification";
            cardHolderIdentification = new CardHolderIdentification(this);
            msg = cardHolderIdentification.ToString();
        }

        /// <summary>
        /// Name, address and holder name are joined with spaces for both the actuator name and
        /// BufferName; BufferName also gets the card number in parentheses.
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing default Actuator to list: ");

            CardIdentification cardId = ((EF0520Node)Parent).CardIdentification;

            DradeVik.Tplus.Entities.Actuator sDBActuator = new DradeVik.Tplus.Entities.Actuator();
            sDBActuator.IdentityNumber = cardId.CardNumber.Native;
            sDBActuator.Name = cardHolderIdentification.Name.ToString() + " " +
                                    cardHolderIdentification.Address.ToString() + " " +
                                    cardHolderIdentification.CardHolderName.ToString();
            // ControlCardHolder is only a default; when a sibling EF0501Node is found, its
            // application's card type replaces it.
            sDBActuator.Type = ActuatorTypes.ControlCardHolder;           
      
            EF0501Node cardAppIdentifierNode = (EF0501Node)GetNodeAtTypePath("../EF0501Node");
            if (cardAppIdentifierNode != null)
                sDBActuator.Type = cardAppIdentifierNode.ApplicationIdentification.TypeOfTachographCardId;

            list.CurrentActuator = sDBActuator;

            list.BufferName =
                cardHolderIdentification.Name.ToString() + " " +
                cardHolderIdentification.Address.ToString() + " " +
                cardHolderIdentification.CardHolderName.ToString() +
                " (" + cardId.CardNumber.ToString() + ")";

            return true;
        }
    }
}
