/*
 * Names the kinds of configuration error an advanced export can report, from missing columns or
 * data sources to script failures.
 */
using DradeVik.Resources;
using System.Dynamic;

namespace ExportCommons
{
    public enum AdvancedExportConfigurationErrors
    {
        NoSpecialColumnsForExportCodeMode,
        NoRowForExportCodeMode,
        NoExportColumnDataSourceSpecified,
        DataSourceTypeMissingValue,
        DataSourceTypeIncorrect,
        FixedLengthMissingInColumns,
        ExpressionError,
        PostCalculationScriptError
    }
}
