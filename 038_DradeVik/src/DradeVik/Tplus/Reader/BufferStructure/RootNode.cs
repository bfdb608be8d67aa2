using System;


using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// class representing top object in buffer
    /// </summary>
    public class RootNode : BsNode
    {
        #region Constructor
        /// <summary>
        /// returns root element in DigiTacho data
        /// </summary>        
        /// <param name="buffer">bytes with data</param>
        public RootNode(byte[] buffer)
            : base(buffer)
        {
            // Progress runs from byte 0 to the buffer length, matching the Pos values reported by
            // children.
            this.progress = new Progress("Parser", 0, buffer.Length);
        }
        #endregion

        protected override void ValidateDetails()
        {
            this.Text = "Root";

            // AddChild propagates a DigtachoNode failure to the root, so Validate returns false
            // for the whole download.
            AddChild(new DigtachoNode());

            progress.End();
        }
    }

}
