using System;
using System.Reflection;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Export
{
    /// <summary>
    /// Definition of a column that an export can contain. The string constants are the column names
    /// in the database table.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ExportColumn
    {

        public const string IdColumn = "id";
        public const string ColumnNameColumn = "column_name";
        public const string HelperNameColumn = "helper_name";
        public const string ParameterNameColumn = "parameter_name";
        public const string DataSourceFieldNameColumn = "data_source_field_name";
        public const string DataSourceTypeColumn = "data_source_type";
        public const string SupplementBaseTypeIdColumn = "supplement_base_type_id";
        public const string ExpressionColumn = "expression";
        public const string IsLineToBeProcessExpressionColumn = "is_line_to_be_processed_expression";
        public const string SpecialValueColumn = "special_value";
        public const string FormatColumn = "format";
        public const string ExportCodeColumn = "export_code";
        public const string GroupNameColumn = "group_name";
        public const string IsSystemColumn = "is_system";

        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// The unaltered column name
        /// </summary>
        [DataMember]
        public string? ColumnName { get; set; }

        /// <summary>
        /// The helper name for the readable value for driver name, vehicle name... i.e. for joins to other data sources
        /// </summary>
        [DataMember]
        public string? HelperName { get; set; }

        /// <summary>
        /// The parameter name for parameter columns (surcharge, etc.)
        /// </summary>
        [DataMember]
        public string? ParameterName { get; set; }

        /// <summary>
        /// Field of the datasource referenced by id for grouping by join
        /// </summary>
        [DataMember]
        public string? DataSourceFieldName { get; set; }

        /// <summary>
        /// Data source type for joins, calculations, etc.
        /// </summary>
        [DataMember]
        public AdvancedExportDataSourceType? DataSourceType { get; set; }

        /// <summary>
        /// Used by supplement columns to point at their supplement base type.
        /// </summary>
        [DataMember]
        public int? SupplementBaseTypeId { get; set; }

        [DataMember] 
        public string? Expression { get; set; }

        /// <summary>
        /// Holds an expression text that decides whether a line is processed. The shown code does
        /// not evaluate it.
        /// </summary>
        [DataMember] 
        public string? IsLineToBeProcessExpression { get; set; }

        [DataMember]
        public SpecialColumnValue? SpecialValue { get; set; }

        /// <summary>
        /// <para>DateTime ex: dd.MM.yyyy</para>
        /// <para>String ex: {0}\&quot;</para>
        /// <para>int etc.</para>
        /// </summary>
        [DataMember]
        public string? Format { get; set; }

        [DataMember]
        public string? ExportCode { get; set; }
        
        [DataMember]
        public string? GroupName { get; set; }
        
        [DataMember]
        public bool IsSystem { get; set; }

        /// <summary>
        /// These three properties have no DataMember attribute, so they are not serialized. They
        /// must be set again on the receiving side.
        /// </summary>
        public Type? DataSourceFieldType { get; set; }
        
        public PropertyInfo? DataSourceFieldPropertyInfo { get; set; }

        public string? TranslatedName { get; set; }
        
        /// <summary>
        /// This method has no override keyword, so it hides object.ToString. Calls through an
        /// object reference do not reach it. It returns TranslatedName, which may be null.
        /// </summary>
        public string ToString()
        {
            return TranslatedName;
        }

    }
}
