/*
 * Wraps one certificate in the parsed buffer as a tree node. When its parent validates it, the
 * node labels itself with the name given to the constructor, reads a Certificate at the shared
 * position and builds a TachoCertificate from it. Callers such as TREP01Node read that content
 * back through CertificateContentVal.
 */
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Security;
using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// Certificate Node
    /// </summary>
    public class CertificateNode : BsNode
    {
        #region Attributes
        private string name;

        private Certificate certificate;
        private TachoCertificate certificateContent;
        #endregion

        #region Properties
        /// <summary>
        /// Node Name
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Certificate Content Value
        /// </summary>
        public TachoCertificate CertificateContentVal
        {
            get { return certificateContent; }
        }
        #endregion

        /// <summary>
        /// returns CertificateNode element
        /// </summary>
        public CertificateNode(string name)
            : base()
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = name + " Certificate";

            // The Certificate is built on this node, so the bytes it consumes must move this
            // node's Pos forward. Otherwise AddOptionalChild sees no progress and discards the
            // node; an exception here is caught by LocValidate and marks the node as failed.
            certificate = new Certificate(this);
            certificateContent = new TachoCertificate(certificate);
        }
    }
}
