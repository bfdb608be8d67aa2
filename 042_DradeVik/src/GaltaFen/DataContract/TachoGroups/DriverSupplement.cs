/*
 * Holds one driver supplement row as a serializable object, pairing each property with a const for
 * its column name. A row ties a driver to a supplement base type and category on one date.
 */
using System;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.TachoGroups
{
  // <summary>
  // This object represents the properties and methods of a DriverSupplement.
  // </summary>

  [Serializable]
  public class DriverSupplement
  {
    public const string IdColumn = "id";
    public int Id { get; set; }
    public const string DriverIdColumn = "ix_driver";
    /// <summary>
    /// DriverId is a long, unlike the int ids beside it.
    /// </summary>
    public long DriverId { get; set; }
    public const string SupplementBaseTypeIdColumn = "basetypeid";
    public int SupplementBaseTypeId { get; set; }
    public const string SupplementCategoryColumn = "type";
    public SupplementsCategory SupplementCategory { get; set; }
    public const string ModeColumn = "mode";
    public short Mode { get; set; }
    public const string CodeColumn = "code";
    public int Code { get; set; }
    public const string DateColumn = "date_d";
    public DateTime Date { get; set; }
    public const string ValueColumn = "value";
    /// <summary>
    /// Value is held as text, while ExpenseValue and ValueMinutes are nullable numbers that stay
    /// null when unset.
    /// </summary>
    public string Value { get; set; }
    public const string IsSystemEntryColumn = "is_system_entry";
    public bool IsSystemEntry { get; set; }
    public const string ExpenseValueColumn = "expense_value";
    public double? ExpenseValue { get; set; }
    public const string ValueMinutesColumn = "value_minutes";
    public int? ValueMinutes { get; set; }
    public const string RemarksColumn = "remarks";
    public string Remarks { get; set; }
    public const string StampColumn = "stamp";
    /// <summary>
    /// Stamp holds the raw bytes of the stamp column with no conversion in this class.
    /// </summary>
    public byte[] Stamp { get; set; }
  }
}
