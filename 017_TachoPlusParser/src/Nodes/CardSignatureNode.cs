/*
 * Parses one signature file: a header built from the given identifier supplies the size, and that
 * many bytes are read as the signature when the header parses without error.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using TachoPlus.Parser.Nodes.EF;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes;

public class CardSignatureNode : BsNode
{
    public ushort Id { get; private set; }

    public byte Tag { get; private set; }

    public OCTET_STRING Signature { get; private set; }
    public ValidationStates SignatureValidationState { get; set; }

    protected override bool ValidateDetails()
    {
        Text = "EF CardSignature";

        var efHeaderNode = new EFHeaderNode(Id, true);
        AddChild(efHeaderNode);
        if (!efHeaderNode.ParseError)
        {
            // Signature stays null when the header failed.
            Signature = new OCTET_STRING(this, (ushort)efHeaderNode.Size);
        }

        return true;
    }

    public CardSignatureNode(ushort id)
    {
        Id = id;
    }

}
