/*
 * Parses elementary file 0501, the card application identification, and uses the card type it
 * contains to pick the type-specific identification node that is parsed next as a child. When
 * events are collected, it verifies the signature and stores the card type in the list's reference
 * data.
 */
using System;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class EF0501Node:FidBsNode
	{
		
		private ApplicationIdentification applicationIdentification;

		
		public ApplicationIdentification ApplicationIdentification
		{
			get
			{
				return applicationIdentification;
			}
		}

		
		protected override void  ValidateFidDetails()
		{
			this.Text="EF 0501: CardApplicationIdentification";
			applicationIdentification=new ApplicationIdentification(this);

			// Old and new workshop cards share one child type; any other card type sets ParseError
			// and returns before msg is set.
			switch((int)applicationIdentification.TypeOfTachographCardId)
			{
				case (int)EquipmentType.CompanyCard :
					AddChild(new CompanyCardApplicationIdentificationNode());break;
				case (int)EquipmentType.ControlCard :
					AddChild(new ControlCardApplicationIdentificationNode());break;
				case (int)EquipmentType.DriverCard :
					AddChild(new DriverCardApplicationIdentificationNode());break;
				case (int)EquipmentType.OldWorkshopCard :
				case (int)EquipmentType.WorkshopCard :
					AddChild(new WorkshopCardApplicationIdentificationNode());break;
				default:
					this.ParseError = true;return;
			}
			this.msg=ApplicationIdentification.ToString();
		}
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			VerifySignature(list);

			//Add ref data
			log.Debug2(": storing ReferenceTypes");
			// RefData is read, changed and assigned back so that the new type is kept on the list.
			ReferenceData refData=list.RefData;
			refData.Type=applicationIdentification.TypeOfTachographCardId;
			list.RefData=refData;
			return true;
		}
		
		public ValidationStates SignatureValidationState
		{
			get
			{
				return signatureValidationState;
			}
		
		}
	}
}
