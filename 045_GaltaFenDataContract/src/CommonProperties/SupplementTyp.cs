/*
 * Describes one supplement type as a serializable record: category, code, position, short and long
 * text, explanation, colour, flags, value and default value, language, quick-entry settings,
 * external number, payroll type and cost center. Alongside the properties it declares a column-key
 * constant for each property and length limits for three texts. GetQuickEntryDisplayText returns
 * the quick-entry text when set and otherwise falls back to ToString.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.Calendar
{
    [DataContract, Serializable]
    public class SupplementTyp
    {
        /// <summary>
        /// These are const, so their values are copied into every assembly that uses them at
        /// compile time; after one changes, those assemblies must be rebuilt to see the new key.
        /// </summary>
        public const string IdColumn = "id";
        public const string TypeIdColumn = "stpTyp";
        public const string PositionColumn = "stpPosition";
        public const string ShortNameColumn = "stpShort";
        public const string TextColumn = "stpLText";
        public const string ExplanationColumn = "stpExplanation";
        public const string ColorColumn = "stpColor";
        public const string AttestationColumn = "stpAttest";
        public const string AccountFlagColumn = "stpAcountFlag";
        public const string LawFlagColumn = "stpLawFlag";
        public const string ValueColumn = "stpValue";
        public const string DefaultValueColumn = "stpdefaultvalue";
        public const string IsInQuickEntryColumn = "isInQuickEntry";
        public const string QuickEntryDisplayTextColumn = "quickEntryDisplayText";
        public const string ExternalNumberColumn = "externalNumber";
        public const string PayrollTypeColumn = "payrollType";
        public const string CostCenterColumn = "CostCenter";

        public const string CodeIdColumn = "stpCode";
        public const string LangCodeColumn = "stpLangCode";
        /// <summary>
        /// The three length limits are only declared here; no setter in this class checks them, so
        /// a four-character ShortName is stored as given.
        /// </summary>
        public const int ShortNameMaxLength = 3;
        public const int TextMaxLength = 20;
        public const int ExplanationMaxLength = 100;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public SupplementsCategory TypeId { get; set; }

        [DataMember]
        public int CodeId { get; set; }

        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public string ShortName { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public string Explanation { get; set; }

        [DataMember]
        public int Color { get; set; }

        [DataMember]
        public int Attestation { get; set; }

        [DataMember]
        public int AccountFlag { get; set; }

        [DataMember]
        public int LawFlag { get; set; }

        [DataMember]
        public double Value { get; set; }

        /// <summary>
        /// DefaultValue is nullable while Value is not, so only the default can be recorded as
        /// absent.
        /// </summary>
        [DataMember]
        public double? DefaultValue { get; set; }

        [DataMember]
        public string LangCode { get; set; }

        [DataMember]
        public bool IsInQuickEntry { get; set; }

        [DataMember]
        public string QuickEntryDisplayText { get; set; }

        [DataMember]
        public int? ExternalNumber { get; set; }

        [DataMember]
        public string PayrollType { get; set; }

        [DataMember]
        public string CostCenter { get; set; }

        /// <summary>
        /// Gets the quick entry specific text of the Supplement Type or the default ToString if not set.
        /// </summary>
        /// <returns></returns>
        public string GetQuickEntryDisplayText()
        {
            // IsNullOrEmpty treats null and an empty string alike, so either one falls through to
            // ToString.
            if (!string.IsNullOrEmpty(this.QuickEntryDisplayText))
            {
                return this.QuickEntryDisplayText;
            }

            return this.ToString();
        }

        public override string ToString()
        {
            // Concatenation turns a null part into nothing, so Text Sick with ShortName S gives
            // Sick (S), while a null Text gives a leading space before (S).
            return this.Text + " (" + this.ShortName + ")";
        }


    }
}
