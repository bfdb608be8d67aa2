/*
 * Reads a driver card application identification whose layout depends on the generation passed to
 * the constructor, and shows its string form as the message.
 */
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace TachoPlus.Parser.Nodes
{
	public class DriverCardApplicationIdentificationNode: BsNode
	{
		public DriverCardApplicationIdentification DriverCardApplicationIdentification { get; set; }

		public DriverCardApplicationIdentificationNode(DataStructureVersion gen)
		{
			// Gen is set before parsing so that ValidateDetails can pass it to the reader.
			Gen = gen;
		}

		protected override bool ValidateDetails()
		{
			Text = "DriverCardApplicationIdentification";

			DriverCardApplicationIdentification = new DriverCardApplicationIdentification(this, Gen);
			Message = DriverCardApplicationIdentification.ToString();

			return true;
		}
	}
}
