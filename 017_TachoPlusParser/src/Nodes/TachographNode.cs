using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace TachoPlus.Parser.Nodes
{
	/// <summary>
	/// Base tachograph generation node.
	/// </summary>
	/// <seealso cref="TachoPlus.Parser.Nodes.BsNode" />
	public class TachographNode : BsNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TachographNode" /> class.
		/// </summary>
		/// <param name="node">The node.</param>
		public TachographNode(BsNode node)
		{
			this.Data = node.Data;
		}

		/// <summary>
		/// Adds a Node to Parent.
		/// </summary>
		/// <param name="child">The child.</param>
		/// <param name="isOptional">if set to <c>true</c> [is optional].</param>
		/// <exception cref="ParseException"></exception>
		public void AddNode(BsNode child, bool isOptional = false)
		{
			if (isOptional)
			{
				this.AddOptionalChild(child);
			}
			else
			{
				this.AddChild(child);
				if (child.ParseError)
				{
					this.ParseError = true;
				}
			}
		}
	}

	/// <summary>
	/// The node specified for generation 1 tachograph data.
	/// </summary>
	/// <seealso cref="TachoPlus.Parser.Nodes.TachographNode" />
	public class TachographGen1Node : TachographNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TachographGen1Node"/> class.
		/// </summary>
		/// <param name="node">The node.</param>
		public TachographGen1Node(BsNode node) 
            : base(node)
		{
		}
	}

	/// <summary>
	/// The node specified for generation 2 tachograph data.
	/// </summary>
	/// <seealso cref="TachoPlus.Parser.Nodes.TachographNode" />
	public class TachographGen2Node : TachographNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TachographGen2Node"/> class.
		/// </summary>
		/// <param name="node">The node.</param>
		public TachographGen2Node(BsNode node)
            : base(node)
		{
		}

        /// <summary>
        /// Gets or sets the file start position in data of remote operation.
        /// </summary>
        /// <value>
        /// The file start position.
        /// </value>
        public int? FileStartPosition { get; set; }
	}
}
