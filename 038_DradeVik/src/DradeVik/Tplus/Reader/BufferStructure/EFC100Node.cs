/*
 * Wraps the EF C100 card certificate in one CertificateNode child. When events are collected, it
 * copies that certificate's authority key identifier into the buffer's CardAuthorityKID.
 */
using System.Windows.Forms;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EFC100Node : FidBsNode
	{
        protected override void ValidateFidDetails()
        {
            Text = "EF C100: Card_Certificate";
            AddChild(new CertificateNode("Card"));
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            CertificateNode cn = (CertificateNode)GetNodeAtTypePath("CertificateNode");
            // Without a certificate child the buffer keeps its initial value "none", and the
            // method still returns true.
            if (cn != null)
            {
                list.CardAuthorityKID = cn.CertificateContentVal.Cert.CertificationAuthorityReference.CertificateAuthorityKIDVal.ToString();
            }

            return true;
        }
    }
}
