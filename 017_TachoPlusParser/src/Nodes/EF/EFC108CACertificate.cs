/*
 * Adds one child CertificateNode labelled CA that spans Header.Size bytes of this file.
 */
namespace TachoPlus.Parser.Nodes.EF
{
    public class EFC108CACertificate : FidBsNode
    {
        protected override void ValidateFidDetails()
        {
            Text = "EF C108: CA_Certificate";
            AddChild(new CertificateNode("CA", (ushort) Header.Size));
        }
    }
}
