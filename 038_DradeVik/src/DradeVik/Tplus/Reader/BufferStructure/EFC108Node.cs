/*
 * Wraps the EF C108 CA certificate in one CertificateNode child. When events are collected, it
 * copies that certificate's authority key identifier into the buffer's NationAuthorityKID.
 */
using System.Windows.Forms;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EFC108Node : FidBsNode
	{
        protected override void ValidateFidDetails()
        {
            Text = "EF C108: CA_Certificate";
            AddChild(new CertificateNode("CA"));
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            CertificateNode cn = (CertificateNode)GetNodeAtTypePath("CertificateNode");
            // Without a certificate child NationAuthorityKID stays at its initial "none", and true
            // is returned either way.
            if (cn != null)
            {
                list.NationAuthorityKID = cn.CertificateContentVal.Cert.CertificationAuthorityReference.CertificateAuthorityKIDVal.ToString();
            }

            return true;
        }
    }
}
