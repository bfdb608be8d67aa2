/*
 * Parses an identification elementary file and turns it into the scan's current actuator.
 * ValidateFidDetails reads a CardIdentification first, then chooses one of three holder
 * identifications from how many bytes of Header.Size are still unread. AddNodeDetails later
 * derives a name and actuator type from whichever holder was parsed, stores them on the ScanData,
 * and then verifies the signature. Parsing must run before AddNodeDetails, because the actuator
 * code dereferences CardIdentification with the null-forgiving operator.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.EF
{
    public class EF0520IdentificationNode : FidBsNode
    {
        #region Properties
        public CardIdentification? CardIdentification { get; private set; }
        public DriverCardHolderIdentification? DriverCardHolderIdentification { get; private set; }
        public CardHolderIdentification? CardHolderIdentification { get; private set; }
        public CompanyCardHolderIdentification? CompanyCardHolderIdentification { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Precondition: CardIdentification must already be set by ParseRawData. The card number
        /// becomes the actuator's identification, and the caller supplies the name and type.
        /// </summary>
        public Actuator GetActuator(ActuatorTypes actuatorType, string actuatorName)
        {
            log.Debug2(": storing default Actuator to list: ");
            var actuator = Actuator.CreateDeep();
            actuator.CurrentIdentification.Identification = CardIdentification!.CardNumber.Native;
            actuator.CurrentIdentification.Name = actuatorName;
            actuator.Type = actuatorType;
            return actuator;
        }

        public void AddActuatorToBuffer(ScanData buffer)
        {
            // When no holder name is found, the result is null and the buffer's actuator and name
            // are left untouched.
            var nameAndType = GetActuatorNameType(buffer.ReferenceData.Type);
            if (nameAndType != null)
            {
                // The tuple stores the name first and the type second, so the items are swapped
                // here to match GetActuator's parameter order.
                var actuator = GetActuator(nameAndType.Item2, nameAndType.Item1);
                buffer.CurrentActuator = actuator;

                //Set de name of the Scan
                buffer.BufferName = $"{nameAndType.Item1} ({CardIdentification!.CardNumber})";
            }
        }

        /// <summary>
        /// Checks the holders in priority order: driver, then company, then the generic holder.
        /// Only the generic holder can produce UnknownLocked, and only when the reference type is
        /// UnknownLocked. A null or empty name gives null, so a company holder with an empty
        /// CompanyName yields no actuator.
        /// </summary>
        public Tuple<string, ActuatorTypes> GetActuatorNameType(ReferenceTypes refDataType)
        {
            string name = null;
            // This default type is returned only if one of the branches below also finds a name.
            ActuatorTypes basicType = ActuatorTypes.Driver;
            if (DriverCardHolderIdentification != null)
            {
                basicType = ActuatorTypes.Driver;
                name = DriverCardHolderIdentification.CardHolderName.ToString();
            }
            else if (CompanyCardHolderIdentification != null)
            {
                basicType = ActuatorTypes.Company;
                name = CompanyCardHolderIdentification.CompanyName;
            }
            else if (CardHolderIdentification != null)
            {
                if (refDataType == ReferenceTypes.UnknownLocked)
                    basicType = ActuatorTypes.UnknownLocked;
                else
                    basicType = ActuatorTypes.Driver;
                name = CardHolderIdentification.Name;
            }

            if (!string.IsNullOrEmpty(name))
                return new Tuple<string, ActuatorTypes>(name, basicType);

            return null;
        }

        /// <summary>
        /// Holder fields are read from this node while CardIdentification is read from the buffer
        /// argument. ValidateFidDetails passes this, so both reads come from the same data.
        /// </summary>
        private void ParseRawData(IBsBuffer buffer)
        {
            var startPos = Pos;
            CardIdentification = new CardIdentification(buffer);
            // The remainder is Header.Size minus the bytes CardIdentification consumed. For
            // example, if the card identification took N bytes and Header.Size is N + 78, the
            // driver holder is read. Any remainder other than 146, 74 or 78 leaves all three
            // holders null.
            switch ((ushort)Header.Size - (Pos - startPos))
            {
                case 146: // DataUnknownLocked, but we do not try to lock it !!!!
                    CardHolderIdentification = new CardHolderIdentification(this);
                    break;
                case 74: // Company
                    CompanyCardHolderIdentification = new CompanyCardHolderIdentification(this);
                    break;
                case 78: //Driver
                    DriverCardHolderIdentification = new DriverCardHolderIdentification(this);
                    break;
            }
        }

        protected override void ValidateFidDetails()
        {
            Text = "EF 0520: Identification";
            ParseRawData(this);
            this.Message = CardIdentification.ToString();
        }

        public override string ToString()
        {
            // Missing holders print as empty strings, so the separators remain even when only one
            // holder is present.
            return $"{CardIdentification}, {DriverCardHolderIdentification?.ToString() ?? ""} {CompanyCardHolderIdentification?.ToString() ?? ""} {CardHolderIdentification?.ToString() ?? ""}";
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // The actuator is stored before the signature check, so it is set whatever
            // VerifySignature returns.
            AddActuatorToBuffer(buffer);
            return VerifySignature(buffer);
        }

        #endregion Methods
    }
}
