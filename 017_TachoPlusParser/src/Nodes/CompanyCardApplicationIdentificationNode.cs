/*
 * Reads a company card application identification from the current position and shows its string
 * form as the node message.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes
{
	public class CompanyCardApplicationIdentificationNode: BsNode
	{
		public CompanyCardApplicationIdentification CompanyCardApplicationIdentification { get; private set; }

		protected override bool ValidateDetails()
		{
			Text = "CompanyCardApplicationIdentification";

			CompanyCardApplicationIdentification = new CompanyCardApplicationIdentification(this);
			Message = CompanyCardApplicationIdentification.ToString(); 

			return true;
		}
	}
}
