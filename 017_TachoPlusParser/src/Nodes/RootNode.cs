/*
 * Builds the top of the parse tree from a raw buffer. The root holds a single DigtachoNode child,
 * and the card and vehicle unit nodes are looked up beneath it. The lookups are cached on first
 * access. GetCurrentState and GetMissingRequiredNodes then combine the results of both parts into
 * one flag set or one overall result.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;

namespace TachoPlus.Parser.Nodes
{
	/// <summary>
	/// This is the main node of all nodes.
	/// </summary>
	public class RootNode : BsNode
	{
		// members
		private bool? _cardNodeExists;
		/// <summary>
		/// A null flag means that node has not been looked up yet. After the first read, the
		/// result, including null, is kept for good, so a read before ValidateDetails runs would
		/// keep null.
		/// </summary>
		private bool? _vuNodeExists;
		private CardNode _cardNode;
		private FahreinheitNode _currentVehicleUnitNode;

		/// <summary>
		/// Ctor
		/// </summary>        
		public RootNode(byte[] buffer) : base(buffer)
		{
		    this.ValidateInfo = new ValidateInfo();
		}

		protected override bool ValidateDetails()
		{
			// The card and vehicle unit nodes are found only beneath this DigtachoNode, never as
			// direct children of the root.
			Text = "Root";
			// Add the valid data
			AddChild(new DigtachoNode());
			return true;
		}

		/// <summary>
		/// Gets the card node, if not exists null
		/// </summary>
		public CardNode CardNode
		{
			get
			{
				if (!this._cardNodeExists.HasValue)
				{
					this._cardNode = this.GetChildNode<DigtachoNode>()?.GetChildNode<CardNode>();
					this._cardNodeExists = ( this._cardNode != null);
				}
				return this._cardNode;
			}
		}

		/// <summary>
		/// Gets the vu node or null, if not exists
		/// </summary>
		public FahreinheitNode VuNode
		{
			get
			{
				if (!this._vuNodeExists.HasValue)
				{
					this._currentVehicleUnitNode = this.GetChildNode<DigtachoNode>()?.GetChildNode<FahreinheitNode>();
					this._vuNodeExists = ( this._currentVehicleUnitNode != null);
				}

				return this._currentVehicleUnitNode;
			}
		}

		/// <summary>
		/// Gets the current state.
		/// </summary>
		/// <returns></returns>
		public RootNodeState GetCurrentState()
		{
			var currentState = RootNodeState.Unknown;
			// The result is built by OR-ing flags. For each part, a parse error gives NoNodesValid
			// when it has no nodes and PartialValid when it has some. A clean part with nodes
			// gives Valid, and a clean empty part adds nothing. For example, a clean Gen1 card
			// with nodes plus an empty failed Gen2 gives CardGen1Valid combined with
			// CardGen2NoNodesValid.
			if (this.CardNode != null)
			{
				if (this.CardNode.Gen1.ParseError)
				{
					if (this.CardNode.Gen1.Nodes.Count == 0)
					{
						currentState |= RootNodeState.CardGen1NoNodesValid;
					}
					else
					{
						currentState |= RootNodeState.CardGen1PartialValid;
					}
				}
				else
				{
					if (this.CardNode.Gen1.Nodes.Count > 0)
					{
						currentState |= RootNodeState.CardGen1Valid;
					}
				}

				if (this.CardNode.Gen2.ParseError)
				{
					if (this.CardNode.Gen2.Nodes.Count == 0)
					{
						currentState |= RootNodeState.CardGen2NoNodesValid;
					}
					else
					{
						currentState |= RootNodeState.CardGen2PartialValid;
					}
				}
				else
				{
					if (this.CardNode.Gen2.Nodes.Count > 0)
					{
						currentState |= RootNodeState.CardGen2Valid;
					}
				}
    }
			// If neither a card nor a vehicle unit node exists, the result stays Unknown.
			if (this.VuNode != null)
			{
				if (this.VuNode.ParseError)
				{
					if (this.VuNode.Nodes.Count == 0)
					{
						currentState |= RootNodeState.TachographNoNodesValid;
					}
					else
					{
						currentState |= RootNodeState.TachographNodePartialValid;
					}
				}
				else
				{
					if (this.VuNode.Nodes.Count > 0)
					{
						currentState |= RootNodeState.TachographNodeValid;
					}
				}
			}
			return currentState;
		}

		/// <summary>
		/// Gets the missing required nodes.
		/// </summary>
		/// <param name="miss">The miss message.</param>
		/// <returns>MissNodeResult</returns>
		public MissNodeResult GetMissingRequiredNodes(ref string miss)
		{
			var vuResult = MissNodeResult.Ok;
			var cardResult = MissNodeResult.Ok;

			// The message is cleared once here and then passed to both parts, so the card's
			// missing records are appended after the vehicle unit's.
			miss = "";
			if (this.VuNode != null)
			{
				vuResult = this.VuNode.GetMissingRequiredNodes(ref miss);
			}
			if (this.CardNode != null)
			{
				cardResult = this.CardNode.GetMissingRequiredNodes(ref miss, this.CardNode.Gen);
			}
			// The overall result is whichever of the two results has the larger enum value.
			return vuResult > cardResult ? vuResult : cardResult;
		}
	}
}
