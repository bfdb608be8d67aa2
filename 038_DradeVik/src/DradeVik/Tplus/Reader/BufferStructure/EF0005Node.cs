/*
 * Parses elementary file 0005 into a CardIcIdentification record after the base class has read the
 * file header, and shows the record's text as the node message.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0005Node:FidBsNode
	{
		
		private CardIcIdentification cardIcIdentification;

		
		public CardIcIdentification CardIcIdentificationVal
		{
			get
			{
				return cardIcIdentification;
			}
		}

		
		protected override void  ValidateFidDetails()
		{
			Text="EF 0005: CardChipIdentification";
			cardIcIdentification=new CardIcIdentification(this);
			msg=cardIcIdentification.ToString();
		}
	}
}
