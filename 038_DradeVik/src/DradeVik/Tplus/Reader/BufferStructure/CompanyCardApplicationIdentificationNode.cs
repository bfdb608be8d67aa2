/*
 * Parses the company-card application identification record, added by EF0501Node when the card
 * type it read is a company card, and keeps the record's text form as the node message.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class CompanyCardApplicationIdentificationNode:BsNode
	{
		
		CompanyCardApplicationIdentification companyCardApplicationIdentification;

		
		public CompanyCardApplicationIdentification CompanyCardApplicationIdentificationVal
		{
			get
			{
				return companyCardApplicationIdentification;
			}
		}

		
		protected override void ValidateDetails()
		{
			Text="CompanyCardApplicationIdentification";
			companyCardApplicationIdentification = new CompanyCardApplicationIdentification(this);
			msg=companyCardApplicationIdentification.ToString();
		}
	}
}
