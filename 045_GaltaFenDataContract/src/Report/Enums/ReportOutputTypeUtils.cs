/*
 * Maps a report output type to the file extension of its result. The two Excel kinds give .xlsx,
 * the two Word kinds .docx, both CSV kinds .csv, and every other value, including numbers outside
 * the enum, gives .pdf.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace GaltaFen.DataContract.Report.Enums
{
    public static class ReportOutputTypeUtils
    {
        public static string GetReportOutputTypeExtension(ReportOutputType outputType)
        {
            var extension = ".pdf";

            switch (outputType)
            {
                case ReportOutputType.Excel:
                case ReportOutputType.ExcelOpenXml:
                    extension = ".xlsx";
                    break;
                case ReportOutputType.Word:
                case ReportOutputType.WordOpenXml:
                    extension = ".docx";
                    break;
                case ReportOutputType.Csv:
                case ReportOutputType.CsvRaw:
                    extension = ".csv";
                    break;
                // The default case catches every other member, so an output type added later gets
                // .pdf until it is given its own case.
                default:
                    extension = ".pdf";
                    break;
            }

            return extension;
        }
    }
}
