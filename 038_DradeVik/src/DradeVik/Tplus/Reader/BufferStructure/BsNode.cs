using System;
using System.Windows.Forms;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// base class for buffer node
    /// </summary>
    public class BsNode : TreeNode, IBsBuffer
    {
        #region Attributes
        protected Log log;
        protected Progress progress;
        private bool parseError;

        private static bool debug;

        private byte[] buffer;
        private int pos;
        protected int start;
        protected string msg;
        #endregion

        #region Properties

        #region Debug
        public static bool Debug
        {
            get { return debug; }
            set { debug = value; }
        }

        #endregion

        #region ParseError
        public bool ParseError
        {
            get { return parseError; }
            set { parseError = value; }
        }
        #endregion

        #region Buffer
        /// <summary>
        /// Underlying Byte Buffer
        /// </summary>
        public byte[] Buffer
        {
            get { return buffer; }
        }
        #endregion

        #region Pos
        /// <summary>
        /// Current Pointer to Byte Buffer
        /// </summary>
        public int Pos
        {
            get { return pos; }
            set { pos = value; }
        }
        #endregion

        /// <summary>
        /// Starting position in data buffer
        /// </summary>
        public int Start
        {
            get { return start; }
        }
        #endregion

        #region BsNode Constructor
        /// <summary>
        /// returns root element in buffer
        /// </summary>        
        /// <param name="buffer">Byte Buffer with data</param>
        protected BsNode(byte[] buffer)
        {
            //Init other Attributes
            log = new Log(this);

            // init buffer pointer
            this.buffer = buffer;
            this.pos = 0;
        }

        /// <summary>
        /// returns child or empty (no text, not parent) node
        /// </summary>
        protected BsNode()
        {
            //Init other Attributes
            log = new Log(this);
            log.Debug3("New child: {0}", this.GetType());

        }
        #endregion

        /// <summary>
        /// gets path in BufferStructure tree
        /// 
        /// nodes are separated by '/'
        /// </summary>
        /// <returns>path of BsNode youngest child</returns>
        public string GetTypePath()
        {
            string path = "/" + this.GetType().Name;
            if (this.Parent != null)
            {
                path = ((BsNode)this.Parent).GetTypePath() + path;
            }
            return path;
        }

        #region TypeInTree
        /// <summary>
        /// returns node at typePath
        /// 
        /// null if not found
        /// empty if multiple nodes
        /// </summary>
        public BsNode GetNodeAtTypePath(string typePath)
        {
            return GetNodeAtTypePath(typePath.Split('/'), 0);
        }

        /// <summary>
        /// returns node at typePath
        /// 
        /// null if not found
        /// empty if multiple nodes
        /// </summary>
        public BsNode GetNodeAtTypePath(string[] types, int pos)
        {
            // A leading empty segment means the path began with '/', so the walk is handed up to
            // the root before matching.
            if (pos == 0 && types[pos]=="")
            {
                // is absolute path, start at root
                if (this.Parent != null)
                {
                    return ((BsNode)this.Parent).GetNodeAtTypePath(types, pos);
                }
                // At the root, skip the empty segment and the root's own type name:
                // "/RootNode/DigtachoNode" splits into "", "RootNode", "DigtachoNode", so matching
                // resumes at index 2.
                pos+=2;
            }
            // All segments consumed, so this node is the match.
            if (pos >= types.Length)
            {
                 return this;
            }
            if (types[pos].Equals(".."))
            {
                // back to parent
                if (this.Parent == null)
                {
                    //no parents
                    return null;
                }
                return ((BsNode)this.Parent).GetNodeAtTypePath(types, pos + 1);
            }
            // Several children may share a type name; the first one whose remaining path resolves
            // wins, and a dead end falls through to the next sibling.
            foreach (object node in this.Nodes)
            {
                if (node.GetType().Name.Equals(types[pos]))
                {
                    BsNode result = ((BsNode)node).GetNodeAtTypePath(types, pos + 1);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Validate Buffer Element (an its children) from current position
        /// 
        /// expects buffer and pos to be set
        /// </summary>
        /// <returns>true if element was OK</returns>
        public bool Validate()
        {

            // Reads from whatever Buffer and Pos are already set; the root constructor sets Pos to
            // 0.
            LocValidate(null);

            return !this.ParseError;
        }

        /// <summary>
        /// Validate Buffer Element (an its children) within data at specified position
        /// </summary>
        /// <param name="buffer">bytes with data</param>
        /// <returns>true if element was OK</returns>
        public bool Validate(byte[] buffer)
        {
            return Validate(buffer,0);
        }

        /// <summary>
        /// Validate Buffer Element (an its children) within data at specified position
        /// </summary>
        /// <param name="buffer">bytes with data</param>
        /// <param name="pos">starting point</param>
        /// <returns>true if element was OK</returns>
        public bool Validate(byte[] buffer, int pos)
        {
            this.buffer = buffer;
            this.pos = pos;
            this.start = pos;

            LocValidate(null);

            return !this.ParseError;
        }

        /// <summary>
        /// Checks buffer buffer-item and its children
        /// Validate Buffer Element (an its children) from item
        /// </summary>
        /// <param name="item">bytes with data</param>
        protected void LocValidate(IBsBuffer item)
        {
            // update from parent
            if (item != null)
            {
                // A child inherits the parent's buffer and continues at the parent's current
                // position, which also becomes its Start for the node text.
                buffer = item.Buffer;
                pos = item.Pos;
                start = item.Pos;
            }

            log.Debug3("Validating New child: {0} at 0x{1}-{2}", this.GetType(), start, Pos);

            // Any exception while reading, such as running past the end of the buffer, is turned
            // into ParseError so one bad record does not abort the whole tree.
            try
            {
                ValidateDetails();
            }
            catch (Exception e)
            {

                parseError = true;
                msg = "Exception: " + e.ToString();
                log.Debug2(msg + " (" + e.Message + ")");
            }
            // Appends the byte range consumed, e.g. a node read from 0x10 to 0x2A shows "
            // (0x10-0x2A): ".
            Text += " (0x" + start.ToString("X") + "-" + Pos.ToString("X") + "): " + ((parseError) ? " ERROR " : "") + msg;
            log.Debug2("Validated New child: {0}({1})", Text, this.GetType());
        }

        /// <summary>
        /// Checks BStructure  for childClass
        /// </summary>
        protected virtual void ValidateDetails()
        {
        }

        /// <summary>
        /// Like AddOptionalChild, but a failing child also marks this node as failed.
        /// </summary>
        protected virtual void AddChild(BsNode child)
        {
            // The error flag is set even when the child was not added to Nodes.
            this.AddOptionalChild(child);
            if (child.ParseError)
            {
                this.parseError = true;
            }
        }

        /// <summary>
        /// Adds child after validating it, ignores it if it is invalid
        /// </summary>
        /// <param name="child">unvalidated child node</param>
        protected virtual void AddOptionalChild(BsNode child)
        {
            // The shared progress object is handed down so nested nodes report the same byte
            // position.
            if (this.progress != null)
            {
                child.progress = progress;
                this.progress.Update(pos);
            }
            child.LocValidate(this);
            // A child that failed or consumed no bytes is dropped and this node's Pos stays
            // unchanged, so the next reader retries from the same offset.
            if (child.ParseError || child.Pos <= pos)
            {
                // ignore invalid
                return;
            }
            else
            {
                this.Nodes.Add(child);
                log.Debug2("Added Node: " + child.GetType());
                // Advance past the bytes the child consumed.
                pos = child.Pos;
            }
        }

        #region AddEvent
        /// <summary>
        /// Add Reader Events to reader Event List
        /// </summary>
        public virtual bool AddReaderEvent(DBBuffer list)
        {
            // Parent details are stored before children, so list state set here (current
            // validation state, event source) is in place when the children add their events.
            if (AddReaderEventDetails(list) == false)
                return false;

            // The first child that returns false stops the walk; events already added stay in the
            // list.
            foreach (TreeNode node in this.Nodes)
            {
                if (((BsNode)node).AddReaderEvent(list) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// adds event details for node
        /// </summary>
        protected virtual bool AddReaderEventDetails(DBBuffer list)
        {
            return true;
        }
        #endregion
    }
}
