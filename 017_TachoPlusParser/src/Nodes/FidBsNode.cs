/*
 * Parses one elementary file (EF) record from a card. An EFHeaderNode is read first; it supplies
 * the file id, tag, size and generation. The value is then read by ValidateFidDetails, which
 * derived classes override, and the end position is checked against the header size. An optional
 * CardSignatureNode is read right after the value. VerifySignature later checks that signature
 * with the certificate found in a sibling certificate node of the parent. Both SetValidationStatus
 * overloads store the outcome on the nodes and merge it into the shared ScanData state.
 */
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Parser.Nodes.EF;
using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes
{
    /// <summary>
    /// The FID EF node
    /// </summary>
    public class FidBsNode : BsNode
    {
        /// <summary>
        /// The name
        /// </summary>
        protected string name;

        /// <summary>
        /// Gets the EF fid.
        /// </summary>
        protected ushort Fid => Header.Id;

        /// <summary>
        /// Gets the fid tag.
        /// </summary>
        protected byte FidTag => Header.Tag;

        /// <summary>
        /// The value part.
        /// </summary>
        protected OCTET_STRING val;

        /// <summary>
        /// Gets the EF fid header.
        /// </summary>
        protected EFHeaderNode Header { get; set; }

        /// <summary>
        /// Gets the signature validation state.
        /// </summary>
        public ValidationStates SignatureValidationState { get; private set; }

        /// <summary>
        /// Validates this EF.
        /// </summary>
        protected override bool ValidateDetails()
        {
            // The header must be parsed first, because Fid, FidTag, the size and the generation
            // all come from it.
            this.Header = new EFHeaderNode();
            this.AddChild(this.Header);
            // A generation set before parsing is kept; only the default value 0 is replaced by the
            // header's generation.
            if (Gen == 0)
            {
                Gen = Header.Gen;
            }

            // The id and tag are written in hexadecimal with a literal 0 between them. For
            // example, Fid 0x501 with tag 1 gives "EF 50101 ".
            this.Text = string.Format($"EF {Fid:X}0{FidTag:X} ");

            // file size + file header size extra validation
            var endPos = this.Pos + (ushort)this.Header.Size;
            // Derived classes may read the value in several pieces; whatever they read must add up
            // to exactly the header size.
            this.ValidateFidDetails();
            if (Pos != endPos)
            {
                if (!Debug)
                {
                    this.ParseError = true;
                }
                if (!this.IgnoreParseError)
                {
                    log.Warning($"EF {Fid:X}0{FidTag:X} had error. Started at {Pos}.Advanced to position {endPos}");
                }
                // Pos is forced to the declared end even when the read overran or stopped short.
                // This keeps the following records aligned, and it happens in Debug mode too.
                Pos =  endPos;
            }

            // add a signature or certificate node if exists (reading the same position)
            this.AddOptionalChild(new CardSignatureNode(this.Fid));

            return true;
        }

        /// <summary>
        /// Validates the EF FID itself.
        /// </summary>
        protected virtual void ValidateFidDetails()
        {
            // By default the whole value is kept as raw bytes of the header's size.
            this.val = new OCTET_STRING(this, (ushort)this.Header.Size);
        }

        /// <summary>
        /// Verifies the node signature if found
        /// </summary>
        /// <param name="scanData">The scan data.</param>
        protected bool VerifySignature(ScanData scanData)
        {
            log.Debug2("Checking Signature for FID: " + Fid.ToString("X"));

            // Without a signature node, only Gen2 driver and workshop cards are set to
            // SignatureOk. Every other case only logs a warning and leaves all statuses unchanged.
            var card = this.GetChildNode<CardSignatureNode>();

            if (card == null)
            {
                if (scanData.ReferenceData.Generation.IsGen2()
                    && (scanData.ReferenceData.Type == ReferenceTypes.DriverCard 
                        || scanData.ReferenceData.Type == ReferenceTypes.WorkshopCard))
                {
                    SetValidationStatus(scanData, ValidationStates.SignatureOk);
                    
                }
                else
                {
                    log.Warning("No Signature Node found for FID: " + Fid.ToString("X"));
                }
            }
            else
            {
                if (this.Gen.IsGen2())
                {
                    // The Gen2 certificate comes from the parent's EFC101 node. The signed data
                    // passed in is the header-sized block starting at the header's position.
                    var c101 = ((BsNode)this.Parent).GetChildNode<EFC101CardSignCertificate>()?.GetChildNode<CertificateNode>();

                    if (c101 == null)
                    {
                        log.Warning("No Certificate Node found");
                    }
                    else
                    {
                        var ts = new TachographCertificateSignature((byte[])card.Signature);
                        var data = c101.CertificateContentGen2.VerifyData(this.Buffer, this.Header.Pos, (ushort)this.Header.Size, ts);
                        this.SetValidationStatus(scanData, card, data);
                    }

                }
                else
                {
                    // Gen1 uses the certificate under the parent's EFC100 node instead. A missing
                    // certificate only logs a warning, and the method returns true in every case.
                    var c100 = ((BsNode)this.Parent).GetChildNode<EFC100CardMACertificateNode>()?.GetChildNode<CertificateNode>();

                    if (c100 == null)
                    {
                        log.Warning("No Certificate Node found");
                    }
                    else
                    {
                        var data = c100.CertificateGen1Content.VerifyData((byte[])card.Signature, this.Buffer, this.Header.Pos, (ushort)this.Header.Size);
                        this.SetValidationStatus(scanData, card, data);
                    }
                }
            }
            return true;
        }

        private void SetValidationStatus(ScanData scanData, CardSignatureNode cardSignatureNode, ValidationStates status)
        {
            // The state is stored on the signature node before this node and the ScanData are
            // updated. A state below SignatureOk counts as a failure and is also appended to the
            // node text.
            cardSignatureNode.SignatureValidationState = status;

            if (cardSignatureNode.SignatureValidationState < ValidationStates.SignatureOk)
            {
                cardSignatureNode.Text = $"{cardSignatureNode.Text} {cardSignatureNode.SignatureValidationState}";

                log.Warning("Signature Verification failed for FID:" + Fid.ToString("X"));
            }
            else
            {
                log.Debug2("Signature OK for FID:" + Fid.ToString("X"));
            }

            this.SetValidationStatus(scanData, status);
        }

        private void SetValidationStatus(ScanData scanData, ValidationStates status)
        {
            // Any state below SignatureOk counts as a failure.
            this.SignatureValidationState = status;

            if (this.SignatureValidationState < ValidationStates.SignatureOk)
            {
                this.Text = $"{this.Text} {this.SignatureValidationState}";

                log.Warning("Signature Verification failed for:" + this.Text);
            }

            // always assigns the BAD status condition from signature problems
            scanData.ValidationState = ValidationStatesUtils.GetValidationState(scanData.ValidationState, status);
        }

    }

}
