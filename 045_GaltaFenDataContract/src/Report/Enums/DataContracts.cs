using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace GaltaFen.DataContract.Report.Enums
{
    /// <summary>
    /// Implicit values 0..4; reordering changes saved values.
    /// </summary>
    public enum ReportType
    {
        ArchiveView, //  HTML-view
        AnalyseView, //  //PDF-view from an previous aggregation
        TPR, //PDF-view from an old TPR format
        Filebased, //PDF-view from an old tacho format 
        Export,

        // Names the tree uses that have no counterpart above: members of their own.
        Driver_Card_Offences_Translate = 5
    }

    /// <summary>
    /// Stored as a short; Undefined (0) is the default when the origin is not set.
    /// </summary>
    public enum OriginSource : short
    {
        Undefined = 0,
        AdHocReport = 1,
        JobPlanReport = 2,
        ImportAutoReport = 3
    }

    /// <summary>
    /// Implicit values; PDF is 0 and so the default output.
    /// </summary>
    public enum ReportOutputType
    {
        PDF, //ReportViewerPDF,
        Excel, //ReportViewerExcelExport,
        Word, //ReportViewerWordExport,
        ExcelOpenXml,
        WordOpenXml,
        Csv,
        CsvRaw,
        // No output type chosen (JobResultSet.Store's default); stored as -1, apart from the real types.
        Undefined = -1
    }

    public enum ExportTypes
    {
        ExportInfringements = 1,

        // Names the tree uses that have no counterpart above: members of their own.
        DriversExpertView = 2
    }
}
