using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace TachoPlus.Parser.Nodes
{
	/// <summary>
	/// The WorkshopCardApplicationIdentification.
	/// </summary>
	/// <seealso cref="TachoPlus.Parser.Nodes.BsNode" />
	public class WorkshopCardApplicationIdentificationNode : BsNode
	{
		/// <summary>
		/// Gets the WorkshopCardApplicationIdentification.
		/// </summary>
		public WorkshopCardApplicationIdentification WorkshopCardApplicationIdentification { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkshopCardApplicationIdentificationNode"/> class.
		/// </summary>
		/// <param name="gen">The data structure version.</param>
		public WorkshopCardApplicationIdentificationNode(DataStructureVersion gen)
		{
			this.Gen = gen;
		}

		/// <summary>
		/// Validates specific details of the node.
		/// </summary>
		protected override bool ValidateDetails()
		{
			Text = "WorkshopCardApplicationIdentification";
			WorkshopCardApplicationIdentification = new WorkshopCardApplicationIdentification(this, this.Gen);
			Message = WorkshopCardApplicationIdentification.ToString();
			return true;
		}
	}
}
