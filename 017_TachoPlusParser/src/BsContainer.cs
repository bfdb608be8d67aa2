/*
 * Builds a generic tree in which each node keeps a parent link, an ordered child list and a search
 * index of itself plus every node attached beneath it through its own add methods. Nodes are
 * enumerated depth-first, parent before children, and sibling navigation goes through the parent's
 * child list. The file also reads a card number as four consecutive fixed-width strings from a
 * buffer. A small tracker follows a validation run and keeps the last two valid nodes and the
 * first failing node reported since the last valid one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser
{
	public class TreeNode <T>: IEnumerable<TreeNode<T>>
	{
		public string Text { get; set; }
		public T Data { get; set; }
		public TreeNode<T> Parent { get;  private set; }
		/// <summary>
		/// Finds this node's position in the parent's list; with three children, index 1 yields
		/// index 2, and index 2 yields null because 3 &gt; 3 fails.
		/// </summary>
		public TreeNode <T> NextNode { 
			get { 
				TreeNode<T> res = null;
				if (Parent != null)
					if (Parent._nodes.Count > Parent._nodes.IndexOf (this) + 1)
						res = Parent._nodes [Parent._nodes.IndexOf (this) + 1];
				return res;
			}
		}
		public TreeNode<T> PrevNode {
			get { 
				TreeNode<T> res = null;
				if (Parent != null) {
					int c = Parent._nodes.IndexOf (this) - 1;
					if (c >= 0)
						res = Parent._nodes [c];
				}
				return res;
			}
		}

		/// <summary>
		/// Holds the direct children in insertion order, which sets enumeration and sibling order.
		/// </summary>
		List<TreeNode<T>> _nodes { get; set; }

		/// <summary>
		/// Wraps the live list, so callers see later additions but cannot change it.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<TreeNode<T>> Nodes {
			get {
				return new System.Collections.ObjectModel.ReadOnlyCollection<TreeNode<T>> (_nodes);
			}
		}

		public bool IsRoot { get { return Parent == null; } }
		public bool IsLeaf { get { return Nodes.Count == 0; } }
		/// <summary>
		/// Counts steps up to the root: root is 0, its children 1, their children 2.
		/// </summary>
		public int Level { get { return (IsRoot ? 0 : Parent.Level + 1); } }
		public TreeNode(T data)
		{
			
			Data = data;
			_nodes = new List<TreeNode<T>>();
			// Each node's index starts with the node itself, so FindTreeNode can match the node it
			// is called on.
			ElementsIndex = new List<TreeNode<T>> ();
			ElementsIndex.Add (this);
		}

		public TreeNode<T> this [int i] { get { return Nodes [i]; } }

		public virtual void AddChild(TreeNode<T> childNode)
		{
			childNode.Parent = this;
			_nodes.Add(childNode);
			RegisterChildForSearch(childNode);
		}

		/// <summary>
		/// Creates the child node with this node as parent and registers it here and in every
		/// ancestor's index.
		/// </summary>
		public virtual TreeNode<T> AddChild(T child)
		{
			var childNode = new TreeNode<T>(child) { Parent = this };
			_nodes.Add(childNode);
			RegisterChildForSearch(childNode);
			return childNode;
		}

		/// <summary>
		/// Attaches to the given parent, not to this node, so registration climbs from that parent
		/// upward.
		/// </summary>
		public virtual TreeNode<T> InsertChild(TreeNode<T> parent, T value)
		{
			var childNode = new TreeNode<T>(value) { Parent = parent };
			parent._nodes.Add(childNode);
			parent.RegisterChildForSearch(childNode);
			return childNode;
		}

		/// <summary>
		/// Clears the parent link, then removes the child and each of its descendants from this
		/// node's index and from every ancestor's index.
		/// </summary>
		public virtual bool RemoveChild(TreeNode<T> childNode)
		{
			childNode.Parent = null;
			foreach (TreeNode<T> node in childNode)
				UnregisterChildForSearch(node);
			return _nodes.Remove(childNode);
		}

		public void Traverse(Action<T> action)
		{
			action(Data);
			foreach (var child in Nodes)
				child.Traverse(action);
		}

		public override string ToString()
		{
			return (Text == null ? "" : Text);
		}

		#region Element SEARCH
		/// <summary>
		/// Search index: this node, then nodes in the order they were registered from below.
		/// </summary>
		List<TreeNode<T>> ElementsIndex { get; set; }

		/// <summary>
		/// Climbs the parent chain so the same node ends up in the index of each ancestor as well.
		/// </summary>
		void RegisterChildForSearch(TreeNode<T> node)
		{
			ElementsIndex.Add(node);
			if (Parent != null)
				Parent.RegisterChildForSearch(node);
		}

		void UnregisterChildForSearch(TreeNode<T> node)
		{
			ElementsIndex.Remove(node);
			if (Parent != null)
				Parent.UnregisterChildForSearch(node);
		}

		/// <summary>
		/// Searches the flat index in registration order instead of walking the tree.
		/// </summary>
		public TreeNode<T> FindTreeNode(Func<TreeNode<T>, bool> predicate)
		{
			return ElementsIndex.FirstOrDefault(predicate);
		}
		#endregion

		#region IEnumerable<TreeNode<T>> Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Yields this node, then each subtree in child order, so a leaf yields only itself.
		/// </summary>
		public IEnumerator<TreeNode<T>> GetEnumerator()
		{
			yield return this;
			foreach (TreeNode<T> downNode in _nodes)
				foreach (TreeNode<T> node in downNode)
					yield return node;
		}

		#endregion
	}

	public class CardNumber
	{
		private readonly BsBufferItem thisItem;
		private readonly IA5_STRING ownerIdentification;
		public IA5_STRING OwnerIdentification { get{ return ownerIdentification; } }
		private readonly IA5_STRING cardConsecutiveIndex;
		public IA5_STRING CardConsecutiveIndex { get{ return cardConsecutiveIndex; } }
		internal readonly IA5_STRING cardReplacementIndex;
		public IA5_STRING CardReplacementIndex { get{ return cardReplacementIndex; } }
		private readonly IA5_STRING cardRenewalIndex;
		public IA5_STRING CardRenewalIndex { get{ return cardRenewalIndex; } }

		/// <summary>
		/// Reads the four fields in order, 13, 1, 1 and 1 long, advancing the buffer's position;
		/// the item then records the span up to the position after the last field.
		/// </summary>
		public CardNumber(IBsBuffer b)
		{
			thisItem = new BsBufferItem(b);
			ownerIdentification = new IA5_STRING(b, 13);
			cardConsecutiveIndex = new IA5_STRING(b, 1);
			cardReplacementIndex = new IA5_STRING(b, 1);
			cardRenewalIndex = new IA5_STRING(b, 1);
			thisItem.SetEndPos(b.Pos);
		}

		public byte[] Native { get { return thisItem.Native; } }
		public int Length { get { return thisItem.Length; } }

		/// <summary>
		/// Joins only the owner identification and the consecutive index, leaving out the
		/// replacement and renewal indexes.
		/// </summary>
		public string DriverIdentification { get { return ownerIdentification + cardConsecutiveIndex; } } 
		public string ToCSV()
		{
			return string.Join(";", ownerIdentification.ToCSV(), 
				cardConsecutiveIndex.ToCSV(), 
				cardReplacementIndex.ToCSV(), 
				cardRenewalIndex.ToCSV());
		}
	
		public override string ToString()
		{
			return ownerIdentification + cardConsecutiveIndex + cardReplacementIndex + cardRenewalIndex;
		}
		public static implicit operator string(CardNumber bsval)
		{
			return bsval.ToString();
		}
	}

	public class ValidateInfo
	{
		public TachoPlus.Parser.Nodes.BsNode LastValidNode { get; set; }
		public TachoPlus.Parser.Nodes.BsNode BeforeLastValidNode { get; set; }
		public TachoPlus.Parser.Nodes.BsNode InnerMostErrorNode { get; set; }

		/// <summary>
		/// A valid node moves the previous valid node into BeforeLastValidNode and clears the
		/// error; a failing node is kept only if no error has been recorded since then.
		/// </summary>
		public void AddInfo(TachoPlus.Parser.Nodes.BsNode node)
		{
			if (node.ParseError)
			{
				if (InnerMostErrorNode == null)
					InnerMostErrorNode = node;
			}else
			{
				if (LastValidNode != null)
					BeforeLastValidNode = LastValidNode;
				LastValidNode = node;
				InnerMostErrorNode = null;
			}
		}
	}
}
