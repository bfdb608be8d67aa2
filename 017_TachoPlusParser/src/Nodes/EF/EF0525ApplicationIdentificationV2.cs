/*
 * Parses the ApplicationIdentificationV2 card file into one of four card-specific records and
 * exposes the filled one through a common interface. The card type given to the constructor
 * decides which record is read, so it must be set before ValidateFidDetails runs. Signature
 * verification decides whether the node is added.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

using TachoPlus.Security.Gen2;

using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.EF {
    public class EF0525ApplicationIdentificationV2 : FidBsNode {

      public CompanyCardApplicationIdentificationV2 CompanyCardApplicationIdentification { get; private set; }

      public DriverCardApplicationIdentificationV2 DriverCardApplicationIdentification { get; private set; }

      public WorkshopCardApplicationIdentificationV2 WorkshopCardApplicationIdentification { get; private set; }

      public ControlCardApplicationIdentificationV2 ControlCardApplicationIdentification { get; private set; }

      /// <summary>
      /// Returns the one record that ParseRawData filled. Returns null before parsing, or when the
      /// card type is none of the four.
      /// </summary>
      public IApplicationIdentificationV2 ApplicationIdentificationV2 {
        get {
          if (CompanyCardApplicationIdentification != null) {
            return CompanyCardApplicationIdentification;
          }
          if (DriverCardApplicationIdentification != null) {
            return DriverCardApplicationIdentification;
          }
          if (WorkshopCardApplicationIdentification != null) {
            return WorkshopCardApplicationIdentification;
          }
          if (ControlCardApplicationIdentification != null) {
            return ControlCardApplicationIdentification;
          }
          return null;
        }
      }
      public EquipmentType TypeOfTachographCardId { get; }

      public EF0525ApplicationIdentificationV2(DataStructureVersion gen, EquipmentType typeOfTachographCardId) {
        Gen = gen;
        TypeOfTachographCardId = typeOfTachographCardId;
      }

      protected override void ValidateFidDetails() {
        Text = "EF 0525: ApplicationIdentificationV2";
        // A failed parse sets ParseError. The trailing OR keeps any error already raised by
        // earlier steps.
        ParseError = !ParseRawData(this) || ParseError;
      }

      private bool ParseRawData(IBsBuffer buffer) {
        Data = buffer.Buffer;
        Pos = buffer.Pos;

        var result = true;
        switch (TypeOfTachographCardId) {
          case EquipmentType.CompanyCard:
            CompanyCardApplicationIdentification = new CompanyCardApplicationIdentificationV2(buffer);
            break;
          case EquipmentType.ControlCard:
            ControlCardApplicationIdentification = new ControlCardApplicationIdentificationV2(buffer);
            break;
          case EquipmentType.DriverCard:
            DriverCardApplicationIdentification = new DriverCardApplicationIdentificationV2(buffer);
            break;
          case EquipmentType.WorkshopCard:
            WorkshopCardApplicationIdentification = new WorkshopCardApplicationIdentificationV2(buffer);
            break;
          // Any other EquipmentType reads nothing and returns false, which ValidateFidDetails
          // turns into a parse error.
          default:
            result = false;
            break;
        }
        return result;
      }

      protected override bool AddNodeDetails(ScanData buffer) {
        // Security Check
        var v = VerifySignature(buffer);
        return v;
      }

      /// <summary>
      /// Gives the card type, a hyphen and the filled record, e.g. "DriverCard-" followed by the
      /// driver record's own text. Returns an empty string, not just the type, when no record is
      /// set.
      /// </summary>
      public override string ToString() {
        var v = $"{TypeOfTachographCardId}";
        if (CompanyCardApplicationIdentification != null) {
          return $"{v}-{CompanyCardApplicationIdentification}";
        }
        if (DriverCardApplicationIdentification != null) {
          return $"{v}-{DriverCardApplicationIdentification}";
        }
        if (WorkshopCardApplicationIdentification != null) {
          return $"{v}-{WorkshopCardApplicationIdentification}";
        }
        if (ControlCardApplicationIdentification != null) {
          return $"{v}-{ControlCardApplicationIdentification}";
        }
        return "";
      }
    }
  }
