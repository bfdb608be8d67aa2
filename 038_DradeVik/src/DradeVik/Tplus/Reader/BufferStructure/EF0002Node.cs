/*
 * Parses elementary file 0002 into a CardIccIdentification record after the base class has read
 * the file header, and shows the record's text as the node message.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0002Node:FidBsNode
	{
		
		private CardIccIdentification cardIccIdentification;

		
		public CardIccIdentification CardIccIdentificationVal
		{
			get
			{
				return cardIccIdentification;
			}
		}

		
		protected override void  ValidateFidDetails()
		{
			Text="EF 0002: CardIccIdentification";
			cardIccIdentification=new CardIccIdentification(this);
			msg=cardIccIdentification.ToString();
		}
	}
}
