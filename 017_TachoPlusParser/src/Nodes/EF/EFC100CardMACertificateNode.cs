/*
 * Puts the whole file, Header.Size bytes long, into one child CertificateNode labelled Card.
 */
namespace TachoPlus.Parser.Nodes.EF
{
    public class EFC100CardMACertificateNode : FidBsNode
    {
        protected override void ValidateFidDetails()
        {
            Text = "EF C100: Card_Certificate";
            AddChild(new CertificateNode("Card", (ushort)Header.Size));
        }
    }
}
