/*
 * Parses a byte buffer into a tree of nodes that share the buffer as their data. A parent
 * validates each child at its own read position, and the child moves that position forward as it
 * reads. The parent keeps a child only if it produced sub-nodes or read bytes without failing,
 * then continues from where that child stopped. A shared tracker learns of each node when its
 * validation ends. A later depth-first pass lets nodes add details to scan data, and presence
 * checks report missing blocks.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TachoPlus.Parser.Nodes
{
	public class BsNode:TreeNode<byte[]>, IBsBuffer
	{
		/// <summary>
		/// this a generation containing this node!
		/// </summary>
		public DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion Gen { get; protected set; }
		protected Log log;
		public Log Log { get{ return log; } }
		public static bool Debug { get; set; }
		public ValidateInfo ValidateInfo { get; protected set; }
		public bool ParseError { get; set; }
		public bool IgnoreParseError { get; protected set; }
		public string Message { get; protected set; }
		public byte[] Buffer { get{ return Data; } }
		public int Pos { get; set; }
		public int Start { get; private set; }

		protected BsNode(byte[] buffer)
			:base(buffer)
		{
			this.log = new Log(this);
			this.Pos = 0;
		}

		protected BsNode()
			:base(null)
		{
			this.log = new Log(this);
			this.log.Info2("Parser(" + Pos.ToString("X") + ")New child: {0}", GetType()); 
		}


		/// <summary>
		/// Builds the chain of class names from the root down, such as "/Outer/Inner".
		/// </summary>
		public string GetTypePath()
		{
			string res = "/" + GetType().Name;
			if (Parent != null)
				res = ((BsNode)Parent).GetTypePath() + res;
			return res;
		}

		public virtual List<T> GetChildNodeList<T>()
		{
			List<T> res = new List<T>();
			foreach (var child in this.Nodes)
				if (child is T)
					res.Add((T)(object)child);
			return res;
		}

		public virtual T GetChildNode<T>()
		{
			foreach (var child in this.Nodes)
				if (child is T)
					return (T)(object)child;
			return default(T);
		}

		/// <summary>
		/// Searches this node and its descendants depth-first, parent before children.
		/// </summary>
		public T FindNode<T>()
		{
			return (T)(object)GetNodeAndDescendants().FirstOrDefault(n => n is T);
		}

		public IEnumerable<BsNode> GetNodeAndDescendants()
		{
			return
				new[] { this }
				.Concat(Nodes.SelectMany(child => ((BsNode)child).GetNodeAndDescendants()));
		}

		/// <summary>
		/// Validate this instance!
		/// </summary>
		public bool Validate()
		{
			LocValidate();
			return !ParseError;
		}

		public bool Validate(byte[] buffer)
		{
			return Validate(buffer, 0);
		}

		/// <summary>
		/// Starts a standalone parse: Start marks where this node's bytes begin and Pos advances as
		/// they are read.
		/// </summary>
		public bool Validate(byte[] buffer, int pos)
		{
			this.Data = buffer;
			this.Pos = pos;
			this.Start = pos;
			LocValidate();
			return !ParseError;
		}

		protected void LocValidate(IBsBuffer b=null)
		{
			// A parent passes itself, so the child reads the parent's buffer from the parent's
			// current position.
			if (b != null)
			{
				this.Data = b.Buffer;
				this.Pos = b.Pos;
				this.Start = b.Pos;
			}
			log.Info("Parser: validating New child {0} at 0x{1}-{2}", this.GetType(), this.Start.ToString("X"), this.Pos.ToString("X"));
			// Fails at once when fewer than two bytes remain; with a length of 10, position 9
			// fails while 8 proceeds.
			if(Pos >= Buffer.Length - 1)
				this.ParseError = true;
			else
				try
				{
					if (!ValidateDetails())
						ParseError = true;
				}
				catch (Exception ex)
				{
					// A missing file is rethrown; any other exception becomes a parse error with
					// its message.
					if (ex is FileNotFoundException)
						throw;
					Message = "Parser (" + Pos.ToString("X") + ") exception " + ex.Message;
					ParseError = true;
				}
			if (ParseError && !IgnoreParseError && (!string.IsNullOrEmpty(Message)))
				log.Warning(Message);
			this.Text = Text + string.Format(" (0x{0:X}-{1:X}): {2}{3}", Start, Pos, (ParseError ? " ERROR " : ""), Message);
			log.Info2("Parser: Validated New child {0}({1})", this.Text, this.GetType());
			// Children report before their parent finishes, so the first failure reported after
			// the last valid node is the deepest one.
			if (ValidateInfo != null)
				ValidateInfo.AddInfo(this);
		}

		protected virtual bool ValidateDetails()
		{
			return true;
		}

		/// <summary>
		/// Unlike the optional variant, a failing child marks this node as failed even when the
		/// child is dropped.
		/// </summary>
		protected virtual void AddChild(BsNode child)
		{
			AddOptionalChild(child);
			if (child.ParseError)
				this.ParseError = true;
		}

		protected virtual void AddOptionalChild(BsNode child)
		{
			child.ValidateInfo = ValidateInfo;
			child.LocValidate(this);
			// A leaf that failed or read no bytes is dropped, and this node's position stays where
			// it was.
			if (child.Nodes.Count == 0)
				if (child.ParseError || child.Pos <= Pos)
					return;
			AddChildNoValidate(child);
			log.Info("Parser(" + Pos.ToString("X") + ")Added Node: " + child.GetType());
			// Resumes reading right after the child's bytes.
			Pos = child.Pos;
		}
		protected virtual void AddChildNoValidate(BsNode child)
		{
			base.AddChild(child);
		}

		/// <summary>
		/// Visits this node before its children and stops at the first node that returns false.
		/// </summary>
		public virtual bool AddPostParsingDetails(ScanData list)
		{
			if (!AddNodeDetails(list))
				return false;
			foreach (var child in Nodes)
				if (!((BsNode)child).AddPostParsingDetails(list))
					return false;
			return true;
		}

		protected virtual bool AddNodeDetails(ScanData buffer)
		{
			return true;
		}

		/// <summary>
		/// Passes only if a child of type T exists, is a node and parsed without error; a child
		/// that is not a node fails too.
		/// </summary>
		public virtual bool TestExist<T>(string name, ref string missNodes, bool warnOnly=false)
		{
			var f = GetChildNode<T>();
			if (f != null)
				if (((object)f as BsNode)?.ParseError == false)
					return true;
			var n = typeof(T).Name + " (" + name + ")";
			// Builds a comma list, such as "A (x)" becoming "A (x), B (y)".
			if (missNodes.Length > 0)
				missNodes += ", ";
			missNodes += n;
			var msg = (warnOnly ? "Missing required Datablock " + n : "Missing mandatory Datablock " + n);
			// The debug flag downgrades mandatory misses from errors to warnings.
			if (warnOnly || BsNode.Debug)
				log.Warning(msg);
			else
				log.Error(msg);
			return false;
		}
	}
}
