/*
 * Holds one driver supplement entry. It is marked only Serializable, without the DataContract or
 * DataMember attributes that its sibling types use. Its snake_case column constants differ from
 * the property names: DriverId pairs with "ix_driver" and Date with "date_d".
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    public class DriverSupplement
    {
        #region Columns
        public const string IdColumn = "id";
        public const string DriverIdColumn = "ix_driver";
        public const string SupplementBaseTypeIdColumn = "basetypeid";
        public const string SupplementCategoryColumn = "type";
        public const string ModeColumn = "mode";
        public const string CodeColumn = "code";
        public const string DateColumn = "date_d";
        public const string ValueColumn = "value";
        public const string IsSystemEntryColumn = "is_system_entry";
        public const string ExpenseValueColumn = "expense_value";
        public const string ValueMinutesColumn = "value_minutes";
        public const string RemarksColumn = "remarks";
        public const string StampColumn = "stamp";
        #endregion

        public Int32 Id { get; set; } 
        public Int64 DriverId { get; set; }
        public Int32 SupplementBaseTypeId { get; set; }
        public SupplementsCategory SupplementCategory { get; set; }
        /// <summary>
        /// Mode is an Int16, so it holds values from -32768 to 32767.
        /// </summary>
        public Int16 Mode { get; set; }
        public Int32 Code { get; set; }
        public DateTime Date { get; set; }
        public String Value { get; set; }
        public Boolean IsSystemEntry { get; set; }
        /// <summary>
        /// ExpenseValue and ValueMinutes are nullable, so "not recorded" stays apart from 0. Value
        /// is a free string.
        /// </summary>
        public Double? ExpenseValue { get; set; }
        public Int32? ValueMinutes { get; set; }
        public String Remarks { get; set; }
        /// <summary>
        /// Stamp is a byte array, which is null until it is assigned.
        /// </summary>
        public byte[] Stamp { get; set; }
    }
}
