/*
 * Base class for vehicle-unit download blocks that share signature handling. A subclass records
 * the signed byte range, assigns SignatureRecordArray, and then calls VerifySignature or the two
 * steps it combines. The certificate comes from a sibling node reached through Parent and chosen
 * by generation.
 */
using System;

using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;

using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP {
  public class TrepBsNode : BsNode {
    // The TREP byte after 0x76 that heads each Gen1 block (TREPID.TREPX1..TREPX5).
    protected const uint TREP_OverviewNode = 0x01;
    protected const uint TREP_ActivitiesNode = 0x02;
    protected const uint TREP_EventsAndFaultsNode = 0x03;
    protected const uint TREP_DetailedSpeedNode = 0x04;
    protected const uint TREP_TechnicalDataNode = 0x05;

    private OCTET_STRING _signature;
    private SignatureRecordArray _signatureRecordArray;

    public TrepBsNode(DataStructureVersion gen) {
      Gen = gen;
    }

    public ValidationStates SignatureValidationState { get; protected set; }

    public OCTET_STRING Signature {
      get => _signature;
      protected set => _signature = value;
    }

    /// <summary>
    /// Assigning the array also sets Signature to its last record. Subclasses therefore assign it
    /// after reading the signed data.
    /// </summary>
    public SignatureRecordArray SignatureRecordArray {
      get => _signatureRecordArray;
      protected set {
        _signatureRecordArray = value;
        _signature = SignatureRecordArray.GetLastRecord();
      }
    }


    public int SignDataOffset { get; protected set; }

    public int SignDataLength { get; protected set; }

    protected ValidationStates GetSignatureValidationState() {
      log.Debug2("Checking Signature for: " + Text);
      // NoCertificate is only a starting value. Either the verification result or CertificateError
      // always replaces it, so it is never returned.
      var status = ValidationStates.NoCertificate;
      var noCert = false;
      if (Gen >= DataStructureVersion.Gen2V1) {
        ITrepX1 cnode;

        if (Gen == DataStructureVersion.Gen2V1) {
          cnode = ((BsNode)Parent).GetChildNode<TREP21Node>();
        } else if (Gen == DataStructureVersion.Gen2V2) {
          cnode = ((BsNode)Parent).GetChildNode<TREP31Node>();
        } else {
          throw new ParseError("VerifySignature TREP unknown for Gen2");
        }
        if (cnode != null && !((BsNode)cnode).ParseError) {
          // noCert becomes true once a parsed certificate node is found.
          noCert = true;
          var s = new TachographCertificateSignature(Signature);
          status = cnode.VuLastCertificate.VerifyData(Buffer, SignDataOffset, SignDataLength, s);
        }
      } else {
        var cnode = ((BsNode)Parent).GetChildNode<TREP01Node>();
        if (cnode != null && !cnode.ParseError) {
          noCert = true;
          status = cnode.EquipmentCertificateGen1.VerifyData(Signature, Buffer, SignDataOffset, SignDataLength);
        }
      }
      if (!noCert) {
        status = ValidationStates.CertificateError;
        log.Warning("No Certificate Node found or Certificate Error");
      }
      return status;
    }

    /// <summary>
    /// Combines the two steps below and returns the state. TREP35Node calls them separately so it
    /// can adjust the state in between.
    /// </summary>
    protected ValidationStates VerifySignature(ScanData scanData) {
      // verify signature

      var state = GetSignatureValidationState();

      SetValidationStatus(scanData, state);

      return state;
    }

    protected void SetValidationStatus(ScanData scanData, ValidationStates status) {
      SignatureValidationState = status;

      // Relies on enum order: any state ranked below SignatureOk appends a space and its name to
      // Text and logs a warning.
      if (SignatureValidationState < ValidationStates.SignatureOk) {
        Text = $"{Text} {SignatureValidationState}";
        log.Warning("Signature Verification failed for:" + Text);
      }

      // The node's state is merged into the scan-wide state through GetValidationState on the
      // current value.
      scanData.ValidationState = scanData.ValidationState.GetValidationState(status);

    }
}
}
