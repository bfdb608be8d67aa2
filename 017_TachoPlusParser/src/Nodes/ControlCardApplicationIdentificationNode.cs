/*
 * Reads a control card application identification from the current position into a private field,
 * exposed read-only, and shows its string form as the node message.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes
{
	public class ControlCardApplicationIdentificationNode: BsNode
	{
		public ControlCardApplicationIdentification ControlCardApplicationIdentificationVal { get { return controlCardApplicationIdentification; } }
		
		private ControlCardApplicationIdentification controlCardApplicationIdentification;

		protected override bool ValidateDetails()
		{
			Text = "ControlCardApplicationIdentification";

			controlCardApplicationIdentification = new ControlCardApplicationIdentification(this);
			Message = controlCardApplicationIdentification.ToString(); 

			return true;
		}
	}
}
