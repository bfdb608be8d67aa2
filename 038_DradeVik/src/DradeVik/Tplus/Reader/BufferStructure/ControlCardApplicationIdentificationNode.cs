/*
 * Parses the control-card application identification record, added by EF0501Node when the card
 * type it read is a control card, and keeps the record's text form as the node message.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class ControlCardApplicationIdentificationNode:BsNode
	{
		
		ControlCardApplicationIdentification controlCardApplicationIdentification;

		
		public ControlCardApplicationIdentification ControlCardApplicationIdentificationVal
		{
			get
			{
				return controlCardApplicationIdentification;
			}
		}

		
		protected override void  ValidateDetails()
		{
			Text="ControlCardApplicationIdentification";
			controlCardApplicationIdentification=new ControlCardApplicationIdentification(this);
			msg=controlCardApplicationIdentification.ToString();
		}
	}
}
