/*
 * Places one ExportColumn in an export configuration, with its order and per-configuration
 * settings for quoting, prefix and suffix, format, export code, fixed width and a post-calculation
 * script. Only ExportColumnId is serialized, because the ExportColumn object is not a DataMember;
 * assigning that object keeps the id in step.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Export
{
    [Serializable]
    [DataContract]
    public class ExportConfigurationColumn 
    {
        private ExportColumn? _exportColumn;

        public const string ExportConfigurationIdColumn = "export_configuration_id";
        public const string OrderNrColumn = "order_nr";
        public const string ExportColumnIdColumn = "export_column_id";
        public const string PrefixStringColumn = "prefix_string";
        public const string SufixStringColumn = "sufix_string";
        public const string IsQuoteColumn = "is_quote";
        public const string FormatColumn = "format";
        public const string ExportCodeColumn = "export_code";
        public const string FixedWidthLengthColumn = "fixed_width_length";
        public const string ColumnNameColumn = "column_name";
        public const string PostCalculationScriptColumn = "post_calculation_script";

        [DataMember]
        public int ExportConfigurationId { get; set; }

        /// <summary>
        /// OrderNr is a short, so positions cannot go past 32767.
        /// </summary>
        [DataMember]
        public short OrderNr { get; set; }

        [DataMember]
        public int ExportColumnId { get; set; }

        /// <summary>
        /// Assigning a column copies its Id into ExportColumnId, and assigning null sets the id to
        /// 0; the link runs one way, since assigning ExportColumnId leaves this property untouched.
        /// </summary>
        public ExportColumn? ExportColumn
        {
            get => _exportColumn;
            set
            {
                ExportColumnId = value?.Id ?? 0;
                _exportColumn = value;
            }
        }

        [DataMember]
        public string? PrefixString { get; set; }

        [DataMember]
        public string? SufixString { get; set; }

        [DataMember]
        public bool IsQuote { get; set; }

        [DataMember]
        public string? Format { get; set; }

        [DataMember]
        public string? ExportCode { get; set; }

        /// <summary>
        /// A null FixedWidthLength means no width is set for this column.
        /// </summary>
        [DataMember]
        public short? FixedWidthLength { get; set; }

        [DataMember]
        public string? ColumnName { get; set; }

        [DataMember]
        public string? PostCalculationScript { get; set; }
    }
}
