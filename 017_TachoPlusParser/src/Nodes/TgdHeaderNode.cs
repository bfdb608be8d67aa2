using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes
{
	/// <summary>
	/// The TgdHeader node.
	/// </summary>
	/// <seealso cref="TachoPlus.Parser.Nodes.BsNode" />
	public class TgdHeaderNode : BsNode
	{
		private OCTET_STRING val;

		/// <summary>
		/// Gets the value.
		/// </summary>
		public OCTET_STRING Val
		{
			get { return val; }
		}

		/// <summary>
		/// Validates specific details of the node.
		/// </summary>
		protected override bool ValidateDetails()
		{
			Text = "TgdHeader";
			val = new OCTET_STRING(this, 2);
			Message = "";
			return true;
		}
	}
}
