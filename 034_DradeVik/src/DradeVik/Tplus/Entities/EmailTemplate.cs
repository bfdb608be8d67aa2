using GaltaFen.DataContract.Report.Enums;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// The texts of an e-mail sent with files (subject, body, copy and summary addresses, zipping), kept per language,
    /// report and user (t_email_templates, read and saved by EmailTemplateLoader). A report or user left null is the
    /// template for any.
    /// </summary>
    public class EmailTemplate
    {
        /// <summary>Zero or less until the template is saved.</summary>
        public long Id { get; set; }
        public string LanguageCode { get; set; }
        public ReportType? ReportType { get; set; }
        public int? ReportNumber { get; set; }
        public long? UserId { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Cc { get; set; }
        public string SummaryEmail { get; set; }
        public bool IsAttachmentCompressed { get; set; }
    }
}
