/*
 * Holds one supplement type row as a plain serializable object, pairing each property with a const
 * that names its database column so mapping code can refer to columns without repeating string
 * literals. The MaxLength constants record limits for the short name, text and explanation, but
 * nothing in the class checks them. Display text comes either from ToString or from the
 * quick-entry text.
 */
using System;

namespace GaltaFen.DataContract.Calendar
{
  // <summary>
  // This object represents the properties and methods of a SupplementTyp.
  // </summary>

  [Serializable]
  public class SupplementTyp
  {
    public const string IdColumn = "id";
    public int Id { get; set; }
    public const string TypeIdColumn = "stpTyp";
    /// <summary>
    /// TypeId is typed as the SupplementsCategory enum even though its column is stpTyp;
    /// DriverSupplement.SupplementCategory uses the same enum.
    /// </summary>
    public SupplementsCategory TypeId { get; set; }
    public const string PositionColumn = "stpPosition";
    public int Position { get; set; }
    public const string ShortNameColumn = "stpShort";
    public const int ShortNameMaxLength = 3;
    public string ShortName { get; set; }
    public const string TextColumn = "stpLText";
    public const int TextMaxLength = 20;
    public string Text { get; set; }
    public const string ExplanationColumn = "stpExplanation";
    public const int ExplanationMaxLength = 100;
    public string Explanation { get; set; }
    public const string ColorColumn = "stpColor";
    public int Color { get; set; }
    public const string AttestationColumn = "stpAttest";
    public int Attestation { get; set; }
    public const string AccountFlagColumn = "stpAcountFlag";
    public int AccountFlag { get; set; }
    public const string LawFlagColumn = "stpLawFlag";
    public int LawFlag { get; set; }
    public const string ValueColumn = "stpValue";
    public double Value { get; set; }
    public const string DefaultValueColumn = "stpdefaultvalue";
    /// <summary>
    /// Unlike Value, DefaultValue is nullable, so a missing default stays distinct from 0.
    /// </summary>
    public double? DefaultValue { get; set; }
    public const string IsInQuickEntryColumn = "isInQuickEntry";
    public bool IsInQuickEntry { get; set; }
    public const string QuickEntryDisplayTextColumn = "quickEntryDisplayText";
    public string QuickEntryDisplayText { get; set; }
    public const string ExternalNumberColumn = "externalNumber";
    public int? ExternalNumber { get; set; }
    public const string PayrollTypeColumn = "payrollType";
    public string PayrollType { get; set; }
    public const string CostCenterColumn = "CostCenter";
    public string CostCenter { get; set; }

    public const string CodeIdColumn = "stpCode";
    public const string LangCodeColumn = "stpLangCode";

    public int CodeId { get; set; }
    public string LangCode { get; set; }

    /// <summary>
    /// Falls back to ToString when QuickEntryDisplayText is null or empty, so quick entry always
    /// gets some text; a whitespace-only value is returned unchanged.
    /// </summary>
    public string GetQuickEntryDisplayText()
    {
      return string.IsNullOrEmpty(QuickEntryDisplayText) ? ToString() : QuickEntryDisplayText;
    }

    /// <summary>
    /// With Text "Night" and ShortName "N" this gives "Night (N)"; string.Format prints a null Text
    /// as empty, giving " (N)".
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0} ({1})", Text, ShortName);
    }
  }
}
