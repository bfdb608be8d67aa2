/*
 * Parses the workshop-card application identification record, which EF0501Node adds for both old
 * and new workshop card types, and keeps its text form as the node message.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class WorkshopCardApplicationIdentificationNode:BsNode
	{
		
		WorkshopCardApplicationIdentification workshopCardApplicationIdentification;

		
		public WorkshopCardApplicationIdentification WorkshopCardApplicationIdentificationVal
		{
			get
			{
				return workshopCardApplicationIdentification;
			}
		}

		
		protected override void  ValidateDetails()
		{
			Text="WorkshopCardApplicationIdentification";
			workshopCardApplicationIdentification=new WorkshopCardApplicationIdentification(this);
			msg=workshopCardApplicationIdentification.ToString();
		}
	}
}
