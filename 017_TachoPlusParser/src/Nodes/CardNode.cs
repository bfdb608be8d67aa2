/*
 * Parses a card download into a tree of elementary-file nodes, then checks the second-generation
 * certificate chain. The parse loop looks at a 2-byte file identifier and a 1-byte tag at the
 * current position, then rewinds so the chosen child node reads the whole file itself. Each file
 * goes either straight under the card or into a Gen1 or Gen2 container, chosen by the current
 * generation. The application identification file can override that generation for every file
 * after it. Lookups and missing-file checks go through DataNode. DataNode prefers the Gen2
 * container when it holds files and parsed without error, and otherwise uses Gen1.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using TachoPlus.Parser.Nodes.EF;
using TachoPlus.Security;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;
using ParseError = DradeVik.Tplus.Exceptions.ParseError;

namespace TachoPlus.Parser.Nodes;

/// <summary>
/// Root node for one card image; its children are the ICC-level files plus at most one Gen1 and one
/// Gen2 container node.
/// </summary>
public class CardNode : BsNode
{
    /// <summary>
    /// Written only by ValidateCertificatesGen2, which runs only when the Gen2 container received
    /// at least one file.
    /// </summary>
    public ValidationStates GlobalCertificateValidationStatus { get; protected set; }

    public TachographGen1Node Gen1 { get; private set; }

    public TachographGen2Node Gen2 { get; private set; }

    public EF0501ApplicationIdentificationNode ApplicationIdentificationNode { get; private set; }

    /// <summary>
    /// Returns false on an unknown file identifier outside debug mode, or when the generic debug
    /// node consumes nothing; a ParseError raised by a child ends the loop but still returns true.
    /// </summary>
    protected override bool ValidateDetails()
    {
        // Both containers are rebuilt on every validation and attached to the tree only at the
        // end, and only if they hold files.
        Gen1 = new TachographGen1Node(this)
        {
            Text = "Gen1"
        };
        Gen2 = new TachographGen2Node(this)
        {
            Text = "Gen2"
        };
        Text = "Card";
        // Needs at least four unread bytes: with a 100-byte buffer the loop runs at Pos 96 (99 <
        // 100) and stops at Pos 97.
        while (Pos + 3 < Buffer.Length && !ParseError)
        {
            var fileStartPos = Pos;
            // Reading the identifier and tag advances Pos by three bytes; this is only a peek,
            // undone below.
            var fid = (FID)(ushort)new INTEGER_U16(this);
            var tagGen = EFHeaderNode.GetTagGen((byte)new INTEGER_U8(this));

            // The tag can only raise the generation: once Gen reaches V2_0, a later
            // first-generation tag does not move files back to Gen1.
            if (Gen < DataStructureVersion.V2_0)
            {
                Gen = tagGen;
            }

            // Rewinding lets every child node parse its own file header from the first byte.
            Pos = fileStartPos;

            // Remembers the offset of the first file treated as second generation; later files
            // leave it unchanged.
            if (Gen >= DataStructureVersion.V2_0 && !Gen2.FileStartPosition.HasValue)
            {
                Gen2.FileStartPosition = fileStartPos;
            }

            switch (fid)
            {
                case FID.ICCCommon:
                    AddChild(new EF0002ICCCommonNode());
                    break;
                case FID.ICCCommon2:
                    AddChild(new EF0005ICCommonNode());
                    break;
                case FID.ICCCommonExtendedLengthFiles:
                    AddChild(new EF0006ExtendedLength());
                    break;
                case FID.DirectoryElementaryFile:
                    AddChild(new EF2F00DIR());
                    break;
                case FID.ATRInformation:
                    AddChild(new EF2F01ATRINFO());
                    break;
                case FID.ApplicationIdentificationFile:
                    ApplicationIdentificationNode = new EF0501ApplicationIdentificationNode();
                    // The file is first placed by the generation known so far, and may then be
                    // moved.
                    AddChildToGenerationNode(ApplicationIdentificationNode);

                    // When the tags said V1 but the card reports a different structure, the node
                    // moves to Gen2, and Gen is then taken from the card for all remaining files.
                    if (Gen != ApplicationIdentificationNode.ApplicationIdentification.CardStructure && Gen == DataStructureVersion.V1)
                    {
                        Gen1.RemoveChild(ApplicationIdentificationNode);
                        Gen2.AddChild(ApplicationIdentificationNode);
                    }

                    Gen = ApplicationIdentificationNode.ApplicationIdentification.CardStructure;
                    // The card node's display text becomes the card type read from this file.
                    Text = ApplicationIdentificationNode.ApplicationIdentification.TypeOfTachographCardId.ToString();
                    break;
                case FID.EventsDataBackwards:
                    AddChildToGenerationNode(new EF0502EventsDataNode());
                    break;
                case FID.FaultsDataBackwards:
                    AddChildToGenerationNode(new EF0503FaultsDataNode());
                    break;
                case FID.DriverActivityData:
                    AddChildToGenerationNode(new EF0504DriverActivityDataNode());
                    break;
                case FID.VehiclesUsedBackwards:
                    AddChildToGenerationNode(new EF0505VehiclesUsedNode());
                    break;
                case FID.PlacesCard:
                    AddChildToGenerationNode(new EF0506PlacesDriverNode());
                    break;
                case FID.CurrentUsage:
                    AddChildToGenerationNode(new EF0507CurrentUsageNode());
                    break;
                case FID.ControlActivityData:
                    AddChildToGenerationNode(new EF0508ControlActivityDataNode());
                    break;
                case FID.WorkshopCardDownloads:
                    AddChildToGenerationNode(new EF0509WorkshopCardDownloadNode());
                    break;
                case FID.CalibrationData:
                    AddChildToGenerationNode(new EF050ACalibrationNode());
                    break;
                case FID.VuSerialNumberData:
                    AddChildToGenerationNode(new EF050BSensorInstallationNode(Gen));
                    break;
                case FID.ControlActivityCounters:
                    AddChildToGenerationNode(new EF050CControlActivityNode());
                    break;
                case FID.CompanyActivity:
                    AddChildToGenerationNode(new EF050DCompanyActivityNode());
                    break;
                case FID.CardDownload:
                    AddChildToGenerationNode(new EF050ECardDownloadDriverNode());
                    break;
                case FID.CardIdentification:
                    AddChildToGenerationNode(new EF0520IdentificationNode());
                    break;
                case FID.CardDrivingLicenceInformation:
                    AddChildToGenerationNode(new EF0521DrivingLicenceInfoNode());
                    break;
                case FID.SpecificConditionsData:
                    AddChildToGenerationNode(new EF0522SpecificConditionsNode());
                    break;
                case FID.VusUsedData:
                    AddChildToGenerationNode(new EF0523VehicleUnitsUsedNode(Gen));
                    break;
                case FID.GNSSPlacesRecords:
                    AddChildToGenerationNode(new EF0524GNSSPlacesNode(Gen));
                    break;
                case FID.CardApplicationIdentificationV2:
                    // EF0525 needs the card type from EF0501, so the files must appear in that
                    // order or parsing aborts with an exception.
                    if (ApplicationIdentificationNode == null)
                    {
                        throw new ParseError("ApplicationIdentificationNode needs to be read before EF0525ApplicationIdentificationV2", (byte[])null);
                    }

                    AddChildToGenerationNode(new EF0525ApplicationIdentificationV2(Gen, ApplicationIdentificationNode.ApplicationIdentification.TypeOfTachographCardId));
                    break;
                case FID.CardPlacesAuthenticationStatus:
                    AddChildToGenerationNode(new EF0526PlacesAuthentication(Gen));
                    break;
                case FID.CardGnssPlacesAuthenticationRecords:
                    AddChildToGenerationNode(new EF0527GNSSPlacesAuthentication(Gen));
                    break;
                case FID.CardBorderCrossingRecord:
                    AddChildToGenerationNode(new EF0528CardBorderCrossingsNode(Gen));
                    break;
                case FID.CardLoadUnloadRecords:
                    AddChildToGenerationNode(new EF0529LoadUnloadOperations(Gen));
                    break;
                case FID.CardLoadTypeEntryRecords:
                    AddChildToGenerationNode(new EF0530LoadTypeEntries(Gen));
                    break;
                case FID.CardVu_DataBlockMarkerRecords:
                    AddChildToGenerationNode(new EF0531CalibrationAddData(Gen));
                    break;
                case FID.CardMAsignedbyMember_state:
                    AddChildToGenerationNode(new EFC100CardMACertificateNode());
                    break;
                case FID.CardSignCertificate:
                    AddChildToGenerationNode(new EFC101CardSignCertificate());
                    break;
                case FID.CA_Certificate:
                    AddChildToGenerationNode(new EFC108CACertificate());
                    break;
                case FID.LinkCertificate:
                    // Only the link certificate is added as optional.
                    AddChildToGenerationNode(new EFC109LinkCertificate(), true);
                    break;
                case FID.DLC:
                    AddChildToGenerationNode(new DlcHeaderNode());
                    break;
                case FID.TGD:
                    AddChildToGenerationNode(new TgdHeaderNode());
                    break;
                default:
                    // In debug mode unknown files are kept as generic nodes; if that node consumes
                    // no bytes, returning false stops the loop from spinning on the same position.
                    if (Debug)
                    {
                        var posBeforeChild = Pos;

                        AddOptionalChild(new EFGenericNode());

                        if (posBeforeChild == Pos)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        ParseError = true;
                        // The error is also raised on whichever container DataNode picks at this
                        // moment: Gen2 if it has files and no error, otherwise Gen1.
                        DataNode.ParseError = true;
                        return false;
                    }

                    break;
            }
        }

        if (Gen1.Nodes.Count > 0)
        {
            // The containers are added without validation because their children were already
            // parsed through AddChildToGenerationNode.
            AddChildNoValidate(Gen1);
        }

        if (Gen2.Nodes.Count > 0)
        {
            AddChildNoValidate(Gen2);

            // Certificate checks run only after the Gen2 container is in place, because they look
            // up certificate files inside it.
            ValidateCertificatesGen2();
        }

        return true;
    }

    public List<T> GetChildNodeListGen1<T>()
    {
        return Gen1.GetChildNodeList<T>();
    }

    public List<T> GetChildNodeListGen2<T>()
    {
        return Gen2.GetChildNodeList<T>();
    }

    public T GetChildNodeGen1<T>()
    {
        return Gen1.GetChildNode<T>();
    }

    public T GetChildNodeGen2<T>()
    {
        return Gen2.GetChildNode<T>();
    }

    /// <summary>
    /// Any version at or above V2_0 goes to the Gen2 container; everything lower goes to Gen1.
    /// </summary>
    public T GetChildNode<T>(DataStructureVersion gen)
    {
        if (gen >= DataStructureVersion.V2_0)
        {
            return GetChildNodeGen2<T>();
        }

        return GetChildNodeGen1<T>();
    }

    /// <summary>
    /// Unlike the generation-specific overload, this one follows DataNode.
    /// </summary>
    public override T GetChildNode<T>()
    {
        return DataNode.GetChildNode<T>();
    }


    /// <summary>
    /// Hands the shared read position to the container, parses the file there, and copies the new
    /// position back so the loop resumes after the file; skipping the copy would re-read the same
    /// bytes. A container parse error also ends the card loop.
    /// </summary>
    private void AddChildToGenerationNode(BsNode childNode, bool isOptional = false)
    {
        TachographNode tachographNode;

        if (Gen < DataStructureVersion.V2_0)
        {
            tachographNode = Gen1;
        }
        else
        {
            tachographNode = Gen2;
        }

        tachographNode.Pos = Pos;
        tachographNode.AddNode(childNode, isOptional);

        if (tachographNode.ParseError)
        {
            ParseError = true;
        }

        Pos = tachographNode.Pos;
    }

    /// <summary>
    /// Gen1 is the fallback even when it is empty, so callers always receive a container.
    /// </summary>
    private BsNode DataNode
    {
        get
        {
            BsNode result = Gen1;

            if (!Gen2.ParseError && Gen2.Nodes.Count > 0)
            {
                result = Gen2;
            }

            return result;
        }
    }

    /// <summary>
    /// Collects the names of absent required files in miss and returns Error if any is absent. The
    /// application identification is always required. Workshop and company cards stop there. Other
    /// non-driver cards also need the CA certificate and identification, plus the sign certificate
    /// from V2_0 on. Driver cards need the full list. When no application identification exists,
    /// every check runs, as for a driver card.
    /// </summary>
    public MissNodeResult GetMissingRequiredNodes(ref string miss, DataStructureVersion gen)
    {
        var rsl = MissNodeResult.Ok;

        // A null accumulator becomes empty so TestExist always receives a string.
        if (miss == null)
            miss = "";

        // The card type is read from the DataNode container, the same one TestExist searches.
        var appIdNode = DataNode.GetChildNode<EF0501ApplicationIdentificationNode>();

        if (!TestExist<EF0501ApplicationIdentificationNode>("Application_Information", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (appIdNode != null)
        {
            if (appIdNode.ApplicationIdentification.TypeOfTachographCardId == EquipmentType.WORKSHOP_CARD
                || appIdNode.ApplicationIdentification.TypeOfTachographCardId == EquipmentType.COMPANY_CARD)
            { 
                return rsl;
            }
        }
        
        // For non-driver cards this is the only place the sign certificate is demanded; driver
        // cards reach the second check further down as well.
        if (gen >= DataStructureVersion.V2_0 && !TestExist<EFC101CardSignCertificate>("CardSignCertificate", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (!TestExist<EFC108CACertificate>("CA_Certificate", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (!TestExist<EF0520IdentificationNode>("Identification", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }
        
        if (appIdNode != null )
        {
            if ( appIdNode.ApplicationIdentification.TypeOfTachographCardId != EquipmentType.DRIVER_CARD)
            { 
                return rsl;
            }
        }

        if (!TestExist<EF0502EventsDataNode>("Events_Data", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (!TestExist<EF0503FaultsDataNode>("Faults_Data", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (!TestExist<EF0504DriverActivityDataNode>("Driver_Activity_Data", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }


        if (!TestExist<EF0505VehiclesUsedNode>("Vehicles_Used", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (!TestExist<EF0506PlacesDriverNode>("Places", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }
        
        if (!TestExist<EF0508ControlActivityDataNode>("Control_Activity_Data", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        if (!TestExist<EF0522SpecificConditionsNode>("Specific Conditions", ref miss, false))
        {
            rsl = MissNodeResult.Error;
        }

        // Second-generation driver cards additionally need the vehicle-unit and GNSS place files.
        if (gen >= DataStructureVersion.V2_0)
        {
            if (!TestExist<EFC101CardSignCertificate>("CardSignCertificate", ref miss, false))
            {
                rsl = MissNodeResult.Error;
            }
            
            if (!TestExist<EF0523VehicleUnitsUsedNode>("VehicleUnits_Used", ref miss, false))
            {
                rsl = MissNodeResult.Error;
            }

            if (!TestExist<EF0524GNSSPlacesNode>("GNSS Places", ref miss, false))
            {
                rsl = MissNodeResult.Error;
            }
        }

        return rsl;
    }

    /// <summary>
    /// Existence checks always run against the DataNode container, not against the card's own
    /// ICC-level children.
    /// </summary>
    public override bool TestExist<T>(string name, ref string missNodes, bool warnOnly)
    {
        return DataNode.TestExist<T>(name, ref missNodes, warnOnly);
    }

    #region ValidateDetails

    /// <summary>
    /// Builds the status step by step: CA certificate against the root key (or through the link
    /// certificate), then the MA certificate against the CA, then the card sign certificate against
    /// the CA. A later step runs only while the status is at or above SignatureOk, and its result
    /// replaces the earlier one.
    /// </summary>
    private void ValidateCertificatesGen2()
    {
        // Every chain is anchored to this single root certificate.
        TachographCertificate caAuthCertificate = ErcaPublicKeys.ErcaAnnex1CProdCertificate1;

        var caCertificateNode = Gen2.GetChildNode<EFC108CACertificate>();
        TachographCertificate caCertificate = caCertificateNode?.GetChildNode<CertificateNode>().CertificateContentGen2;

        if (caCertificate == null)
        {
            // Without a CA certificate nothing else is checked, so later steps can rely on
            // caCertificate being non-null.
            GlobalCertificateValidationStatus = ValidationStates.NotVerified;
            return;
        }


        string errorDescription;
        var caValidation = caCertificate.Verify(caAuthCertificate, out errorDescription);
        if (caValidation >= ValidationStates.SignatureOk)
        {
            GlobalCertificateValidationStatus = caValidation;
        }
        else
        {
            // If the CA certificate fails against the root key, the link certificate is tried
            // against the same root key instead, and the CA certificate is then checked against the
            // link certificate; the first failing result, or MISSING, becomes the status.
            var linkCertificateNode = Gen2.GetChildNode<EFC109LinkCertificate>();
            TachographCertificate linkCertificate = linkCertificateNode?.GetChildNode<CertificateNode>()?.CertificateContentGen2;

            if (linkCertificate != null)
            {
                GlobalCertificateValidationStatus = linkCertificate.Verify(caAuthCertificate, out errorDescription);

                if (GlobalCertificateValidationStatus >= ValidationStates.SignatureOk)
                {
                    GlobalCertificateValidationStatus = caCertificate.Verify(linkCertificate, out errorDescription);
                }
            }
            else
            {
                GlobalCertificateValidationStatus = ValidationStates.NoCertificate;
            }
        }

        if (GlobalCertificateValidationStatus >= ValidationStates.SignatureOk)
        {
            // A missing MA certificate returns null and leaves the CA-derived status unchanged.
            var MAValidation = GetCardMaCertificateValidation(Gen2, caCertificate, out errorDescription);

            if (MAValidation != null)
            {
                GlobalCertificateValidationStatus = MAValidation.Value;
            }
        }
        else if (caCertificate.IsTestCertificate())
        {
            caCertificate.Status = ValidationStates.ValidTest;
            GlobalCertificateValidationStatus = ValidationStates.ValidTest;
            GetCardMaCertificateValidation(Gen2, caCertificate, out errorDescription);
        }

        if (GlobalCertificateValidationStatus >= ValidationStates.SignatureOk)
        {
            // The card sign certificate is checked against the CA certificate, never against the
            // link certificate.
            var cardSignNode = Gen2.GetChildNode<EFC101CardSignCertificate>();
            TachographCertificate cardSignCertificate = cardSignNode?.GetChildNode<CertificateNode>().CertificateContentGen2;

            if (cardSignCertificate != null)
            {
                GlobalCertificateValidationStatus = cardSignCertificate.Verify(caCertificate, out errorDescription);
            }
        }
    }

    /// <summary>
    /// Returns null rather than a state when no MA certificate was parsed, so the caller can tell
    /// "absent" from "failed"; errorDescription is then empty.
    /// </summary>
    private ValidationStates? GetCardMaCertificateValidation(TachographGen2Node gen2Node, TachographCertificate caCertificate, out string errorDescription)
    {
        var caMaCertificateNode = gen2Node.GetChildNode<EFC100CardMACertificateNode>();
        TachographCertificate caMaCertificate = caMaCertificateNode?.GetChildNode<CertificateNode>()?.CertificateContentGen2;

        if (caMaCertificate != null)
        {
            return caMaCertificate.Verify(caCertificate, out errorDescription);
        }

        errorDescription = "";
        return null;
    }

    /// <summary>
    /// Writes the state onto the node's signature child when one exists and does nothing otherwise.
    /// </summary>
    private void SetValidationInSignatureNodeIfExists(FidBsNode node, ValidationStates validationState)
    {
        var cardSignNode = node.GetChildNode<CardSignatureNode>();
        if (cardSignNode != null)
        {
            cardSignNode.SignatureValidationState = validationState;
        }
    }

    #endregion
}
