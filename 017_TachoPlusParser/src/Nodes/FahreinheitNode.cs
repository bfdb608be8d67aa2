/*
 * Parses a vehicle unit download into a node tree. Records are read one after another; each must
 * start with the byte 0x76, followed by a tag byte. The tag sets the data structure generation
 * (Gen) and picks the record node to build. Data records are parsed into a Gen1 or Gen2 container,
 * chosen by Gen at the moment each record is added. S-record tags become direct children of this
 * node. After the loop, only the container matching the final Gen is attached and Gen2
 * certificates are checked. DataNode, TestExist, GetMissingRequiredNodes and the vehicle getters
 * then read through that container and the Trep properties.
 */
using DradeVik.Tplus;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;
using TachoPlus.Parser.Nodes.EF;
using TachoPlus.Parser.Nodes.TREP;
using TachoPlus.Security;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Security.Gen1;

namespace TachoPlus.Parser.Nodes
{
    /// <summary>
    /// This is the main node for the common device
    /// </summary>
    /// <seealso cref="BsNode" />
    public class FahreinheitNode : BsNode
	{

        /// <summary>
        /// Written only by ValidateCertificatesGen2, so it keeps its default value when no Gen2
        /// container is attached or when TrepX1 is null.
        /// </summary>
        public ValidationStates GlobalCertificateValidationStatus { get; protected set; }
        /// <summary>
        /// Unlike the single Trep properties, which keep only the last record of their kind, this
        /// list gains one entry per activities record, in file order. GetMissingRequiredNodes uses
        /// an empty list to recognise S files.
        /// </summary>
        public List<ITrepX2> TrepX2List { get; private set; } = new List<ITrepX2>();

        /// <summary>
        /// Gets the gen1 node.
        /// </summary>
        protected TachographGen1Node Gen1 { get; private set; }

        /// <summary>
        /// Gets the gen2 node.
        /// </summary>
        protected TachographGen2Node Gen2 { get; private set; }  
        
        /// <summary>
        /// Gets a flag indicating if we can read the InterchangeDeviceSerialNumberNode 
        /// and MemberStateNameNode ind the head of buffer. 
        /// In any other case, it means that we are reading with remote operation
        /// </summary>
        public bool TraceBufferRead { get; private set; } = false;

        /// <summary>
        /// Gets the tag 01 node
        /// </summary> 
        public ITrepX1 TrepX1 { get; private set; }       
        
        /// <summary>
        /// Gets the tag 03 node
        /// </summary>
        public ITrepX3 TrepX3 { get; private set; }

        /// <summary>
        /// Gets the tag 04 node
        /// </summary>
        public ITrepX4 TrepX4 { get; private set; }
        
        /// <summary>
        /// Gets the tag 05 node
        /// </summary>
        public ITrepX5 TrepX5 { get; private set; }

        /// <summary>
        /// Validates specific details of the node.
        /// </summary>      
        protected override bool ValidateDetails()
		{
            // create new nodes
            this.Gen1 = new TachographGen1Node(this) { Text = "Gen1" };
            // Both containers are created on every parse and share this node's data, but only one
            // of them is attached to the tree at the end.
            this.Gen2 = new TachographGen2Node(this) { Text = "Gen2" };

            Text = "Fahreinheit";
            // The loop needs at least two unread bytes, for the 0x76 marker and the tag. It stops
            // once any child has set ParseError.
            while (this.Pos + 1 < this.Buffer.Length && !ParseError)
            {
                // Debug mode reads the marker as an INTEGER_U8, which advances Pos. The normal
                // path uses BsUtil.Check instead.
                if (Debug)
                {
                    // On a marker mismatch, Pos steps back onto the byte that was read and the
                    // method returns true at once. Neither generation container is attached and no
                    // certificate check runs.
                    if ((byte)(new INTEGER_U8(this)) != 0x76)
                    {
                        // precaution for streams on remote data
                        Pos -= 1;
                        return true;
                    }
                }
                else if (!BsUtil.Check(this, 1, 0x76u))
                {
                    // Leaving by break, unlike the Debug return above, still runs the container
                    // attachment and certificate check below.
                    break;
                }

                // The tag is peeked, and Pos is restored so that the chosen child node starts
                // reading at the tag byte itself.
                var start = Pos;
                var nodeTag = (TREPID)(byte)(new INTEGER_U8(this));
                Pos = start;
                // attach to the corresponding node 
                switch (nodeTag)
                {
                    // Gen must be set before AddChildToGenerationNode, because that call picks the
                    // container from Gen. Here the download interface version record always goes
                    // to the Gen2 container.
                    case TREPID.Date:
                        Gen = DataStructureVersion.Gen2Version2; // only member state Gen1 or VU Gen2 v2
                        var downloadInterfaceVersionNode = new DownloadInterfaceVersionNode();
                        this.AddChildToGenerationNode(downloadInterfaceVersionNode);
                        break;

                    // Each data record tag follows one pattern: set Gen for its generation, parse
                    // the node into the matching container, then store it in the shared Trep
                    // property. A later record of the same kind replaces the earlier reference.
                    case TREPID.TREPX1:
                        Gen = DataStructureVersion.Gen1;
                        var t01 = new TREP01Node();
                        this.AddChildToGenerationNode(t01);
                        this.TrepX1 = t01;
                        break;
                        
                    case TREPID.TREP21:
                        Gen = DataStructureVersion.Gen2Version1;
                        var t21 = new TREP21Node();
                        this.AddChildToGenerationNode(t21);
                        this.TrepX1 = t21;
                        break;

                    case TREPID.TREP31:
                        Gen = DataStructureVersion.Gen2Version2;
                        var t31 = new TREP31Node();
                        this.AddChildToGenerationNode(t31);
                        this.TrepX1 = t31;
                        break;

                    // Activities records are appended to TrepX2List rather than replacing a single
                    // reference.
                    case TREPID.TREPX2:
                        Gen = DataStructureVersion.Gen1;
                        var t02 = new TREP02Node();
                        this.AddChildToGenerationNode(t02);
                        this.TrepX2List.Add(t02);
                        break;

                    case TREPID.TREP22:
                        Gen = DataStructureVersion.Gen2Version1;
                        var t22 = new TREP22Node();
                        this.AddChildToGenerationNode(t22);
                        this.TrepX2List.Add(t22);
                        break;

                    case TREPID.TREP32:
                        Gen = DataStructureVersion.Gen2Version2;
                        var t32 = new TREP32Node();
                        this.AddChildToGenerationNode(t32);
                        this.TrepX2List.Add(t32);
                        break;

                    case TREPID.TREPX3:
                        Gen = DataStructureVersion.Gen1;
                        var t03 = new TREP03Node();
                        this.AddChildToGenerationNode(t03);
                        this.TrepX3 = t03;
                        break;

                    case TREPID.TREP23:
                        Gen = DataStructureVersion.Gen2Version1;
                        var t23 = new TREP23Node();
                        this.AddChildToGenerationNode(t23);
                        this.TrepX3 = t23;
                        break;

                    case TREPID.TREP33:
                        Gen = DataStructureVersion.Gen2Version2;
                        var t33 = new TREP33Node();
                        this.AddChildToGenerationNode(t33);
                        this.TrepX3 = t33;
                        break;

                    case TREPID.TREPX4:
                        Gen = DataStructureVersion.Gen1;
                        var t04 = new TREP04Node();
                        this.AddChildToGenerationNode(t04);
                        this.TrepX4 = t04;
                        break;

                    // This tag leaves Gen unchanged. The node receives the Gen set by an earlier
                    // record and is parsed into that generation's container.
                    case TREPID.TREP24:
                        // @"04" VEHICLE UNIT LIST DETAILS
                        var t24 = new TREP24Node(Gen);
                        this.AddChildToGenerationNode(t24);
                        this.TrepX4 = t24;
                        break;

                    case TREPID.TREPX5:
                        Gen = DataStructureVersion.Gen1; // only MemberState Gen1
                        var t05 = new TREP05Node();
                        this.AddChildToGenerationNode(t05);
                        this.TrepX5 = t05;
                        break;
                                                                        
                    case TREPID.TREP25:
                        // @"05" VEHICLE UNIT DETAILS
                        Gen = DataStructureVersion.Gen2Version1;
                        var t25 = new TREP25Node();
                        this.AddChildToGenerationNode(t25);
                        this.TrepX5 = t25;
                        break;

                    case TREPID.TREP35:
                        // @"05" VEHICLE UNIT DETAILS
                        Gen = DataStructureVersion.Gen2Version2;
                        var t35 = new TREP35Node();
                        this.AddChildToGenerationNode(t35);
                        this.TrepX5 = t35;
                        break;

                    // start S file area
                    case TREPID.TREP11:
                        //authenticity, integrity=Cprod, Sign Gen1 Member State
                        this.AddChild(new STREP11Node());
                        break;

                    // Like TREP11 above, this and the other S-record tags add their node directly
                    // to this node, outside the generation containers. They leave Gen untouched,
                    // so they do not change which container is attached.
                    case TREPID.TREP12:
                        // authenticity, integrity Cprod, Sign Gen2 Member State extended
                        this.AddChild(new STREP12Node());
                        break;

                    case TREPID.TREP13:
                        // authenticity, integrity Cprod, Gen2 Member State extended
                        this.AddChild(new STREP13Node());
                        break;

                    case TREPID.TREP14:
                        // authenticity, integrity Cprod, Sign Gen2 Member State
                        this.AddChild(new STREP14Node());
                        break;

                    // This is the only place that sets TraceBufferRead, and nothing resets it
                    // afterwards during the parse.
                    case TREPID.TREP15:
                        // information only
                        this.AddChild(new STREP15Node());
                        // only trust reads to parsed buffer, not reads from device
                        this.TraceBufferRead = true;
                        break;

                    case TREPID.TREP16:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP16Node());
                        break;
                        
                    case TREPID.TREP17:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP17Node());
                        break;

                    case TREPID.TREP18:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP18Node());
                        break;

                    case TREPID.TREP19:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP19Node());
                        break;

                    case TREPID.TREP1a:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP1aNode());
                        break;

                    case TREPID.TREP1b:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP1bNode());
                        break;

                    case TREPID.TREP1c:
                        // authenticity, integrity Gen2, Sign European Commission
                        this.AddChild(new STREP1cNode());
                        break;
                    // end S file area

                    case TREPID.EOF:
                        // The EOF tag ends parsing with false, before any container is attached or
                        // certificates are checked.
                        return false;

                    // Any tag not listed above is parsed as an STREP17Node child.
                    default:
                        {
                            var nodeS1 = new STREP17Node();
                            this.AddChild(nodeS1);
                        }
                        break;
                }
            }
            
            // S Node exists only in rest of previous TREP lines. 
            // It works the same in Gen1 and Gen2. It is not considered in the Gen attribute of parsing
            // unless all nodes are Gen2v2.
            if (Gen >= DataStructureVersion.Gen2Version1)
            {
                // Gen now holds the value set by the last data record, so records added to the
                // other generation's container are not attached. An empty Gen2 container is not
                // attached either.
                if (this.Gen2.Nodes.Count > 0)
                {
                    // The container's children were already parsed during the loop, so it is
                    // attached without validating again.
                    this.AddChildNoValidate(this.Gen2);
                    // The certificate check needs the TrepX1 of this parse, so it runs only after
                    // the loop and only on the Gen2 path.
                    ValidateCertificatesGen2();
                }
            }
            else if (this.Gen1?.Nodes.Count > 0) // there may not be Gen1 nodes on vu -j download file.
            {
                // The null-conditional also covers the case where Gen1 was never created; a Gen1
                // container with no nodes is skipped.
                this.AddChildNoValidate(this.Gen1);
            }

            return true;
		}

        /// <summary>
        /// Gets the data node depending on the generation of the file.
        /// </summary>
        public BsNode DataNode
        {
            // Uses the same threshold as AddChildToGenerationNode, so it returns the container
            // that received the data records. It applies the same rule as the attachment step
            // above.
            get { return Gen < DataStructureVersion.Gen2Version1 ? Gen1 : this.Gen2; }
        }
        
        /// <summary>
        /// Gets the last vehicle registration identification.
        /// </summary>
        /// <returns></returns>
        public VehicleRegistrationIdentification GetLastVehicleRegistrationIdentification()
        {
            // Only the Gen2 version 1 layout tries the technical data record first. Every other
            // generation reads the identification straight from TrepX1.
            VehicleRegistrationIdentification identification;
            if (Gen == DataStructureVersion.Gen2Version1)
            {
                // The result is null when TrepX5 is absent or is not a TREP25Node. It also counts
                // as missing when its registration number is undefined, and either case falls
                // through to the overview record.
                identification = (this.TrepX5 as TREP25Node)?.GetLastVehicleRegistrationIdentification();
                if (identification == null || identification.VehicleRegistrationNumber.IsUndefined)
                {
                    var node21 = (this.TrepX1 as TREP21Node);
                    if (node21 != null)
                    {
                        // A TREP21Node supplies only the registration number, so the nation is set
                        // to NationNumeric.UNK.
                        identification = new VehicleRegistrationIdentification(NationNumeric.UNK, node21.VehicleRegistrationNumber);
                    }
                    else
                    {
                        identification = TrepX1?.VehicleRegistrationIdentification;
                    }
                }
            }
            else
            {
                identification = this.TrepX1?.VehicleRegistrationIdentification;
            }

            // This can be null when no overview record was parsed.
            return identification;
        }

        /// <summary>
        /// Gets the registration number.
        /// </summary>
        /// <returns></returns>
        public VehicleRegistrationNumber GetRegistrationNumber()
        {
            // Returns null when no overview record was parsed.
            return this.TrepX1?.VehicleRegistrationNumber;
        }

        /// <summary>
        /// Gets the last vehicle identification number.
        /// </summary>
        /// <returns></returns>
        public string GetLastVehicleIdentificationNumber()
        {
            // Returns null when no overview record was parsed.
            return this.TrepX1?.VehicleIdentificationNumber;
        }

        /// <summary>
        /// Adds a Node to Parent.
        /// </summary>
        /// <param name="childNode">The child.</param>
        /// <param name="isOptional">if set to <c>true</c> [is optional].</param>
        /// <exception cref="ParseException"></exception>
        private void AddChildToGenerationNode(BsNode childNode, bool isOptional = false)
        {
            // The container is chosen from the current Gen, so every case in the loop must set Gen
            // before calling here.
            var node = ((int)this.Gen < (int)DataStructureVersion.Gen2Version1) ? (TachographNode)this.Gen1 : this.Gen2;
            // The container parses from its own Pos. Copying this node's position in, and copying
            // it back at the end, makes the loop continue right after the child. For example, a
            // child starting at 100 and reading 40 bytes leaves Pos at 140.
            node.Pos = Pos;
            node.AddNode(childNode, isOptional);
            if (node.ParseError)
            {
                // A parse error in the container stops the loop in ValidateDetails on its next
                // check.
                ParseError = true;
            }
            Pos = node.Pos;
        }

        public MissNodeResult GetMissingRequiredNodes(ref string miss)
        {
            // Starts at Warn, and each failing check below overwrites the result, so the last
            // failing check decides. If only events are missing the result is Error. If activities
            // or the overview are also missing it becomes MissMandatory.
            var error = MissNodeResult.Warn;
            // A null message becomes empty so that TestExist can append the names of missing
            // records.
            miss = miss ?? "";

            // A download with no activities records, no parse error and at least one S-record node
            // is judged only by its overview record.
            if (TrepX2List.Count == 0 && !ParseError && IsSFile())
            {
                if (!this.TestExist<ITrepX1>("Overview", ref miss, false))
                {
                    error = MissNodeResult.MissMandatory;
                }
                else
                {

                    log.Info("Siemens manufacturer specific File");
                    error = MissNodeResult.SFile;
                }
                return error;
            }

            // Missing technical data is MissMandatory only for Gen2 version 1. Otherwise it is
            // Error, and this check passes true for warnOnly.
            if (!this.TestExist<ITrepX5>("Technical Data", ref miss, true))
            {
                error = Gen == DataStructureVersion.Gen2Version1 ? MissNodeResult.MissMandatory : MissNodeResult.Error;
            }

            if (!this.TestExist<ITrepX3>("Events and Faults", ref miss, true))
            {
                error = MissNodeResult.Error;
            }

            if (!this.TestExist<ITrepX2>("Activities", ref miss, false))
            {
                error = MissNodeResult.MissMandatory;
            }

            if (!this.TestExist<ITrepX1>("Overview", ref miss, false))
            {
                error = MissNodeResult.MissMandatory;
            }

            return error;
        }

        public bool IsSFile()
        {
            // True when any one of the listed S-record types is found. STREP17Node, which the loop
            // also uses for unknown tags, is not among them, so such nodes alone do not make a
            // file count as an S file.
            return this.GetChildNode<STREP11Node>() != null ||
                   this.GetChildNode<STREP12Node>() != null ||
                   this.GetChildNode<STREP13Node>() != null ||
                   this.GetChildNode<STREP14Node>() != null ||
                   this.GetChildNode<STREP15Node>() != null ||
                   this.GetChildNode<STREP16Node>() != null ||
                   
                   this.GetChildNode<STREP18Node>() != null ||
                   this.GetChildNode<STREP19Node>() != null ||
                   this.GetChildNode<STREP1aNode>() != null ||
                   this.GetChildNode<STREP1bNode>() != null ||
                   this.GetChildNode<STREP1cNode>() != null;
        }

        public override bool TestExist<T>(string name, ref string missNodes, bool warnOnly)
        {
            // Existence checks look only inside the container chosen by DataNode, never at the
            // S-record children of this node.
            return DataNode.TestExist<T>(name, ref missNodes, warnOnly);
        }

		private void ValidateCertificatesGen2()
        {
            // Returns early, leaving the status unchanged, when no overview record was parsed.
            // Otherwise the member state certificate is verified against this fixed public key.
            var publicKey = ErcaPublicKeys.ErcaAnnex1CProdCertificate1;
            string msg;
            if (TrepX1 == null)
            {
                return;
            }
            GlobalCertificateValidationStatus = TrepX1.MemberStateLastCertificate.Verify(publicKey, out msg);
            if (GlobalCertificateValidationStatus >= ValidationStates.SignatureOk)
            {
                // The vehicle unit certificate is verified with the member state certificate, so
                // this step runs only after that certificate reaches at least SignatureOk. Its
                // result replaces the earlier status.
                GlobalCertificateValidationStatus = TrepX1.VuLastCertificate.Verify(TrepX1.MemberStateLastCertificate, out msg);
            }
            else
            {
                // A failed member state certificate that is a test certificate is marked
                // ValidTest, both on the certificate and globally. Any other failure keeps the
                // failed status from the member state check.
                if (TrepX1.MemberStateLastCertificate.IsTestCertificate())
                {
                    TrepX1.MemberStateLastCertificate.Status = ValidationStates.ValidTest;
                    this.GlobalCertificateValidationStatus = ValidationStates.ValidTest;
                }
            }
        }

    }
}
