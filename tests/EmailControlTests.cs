/*
 * Tests SendEmailControl end to end in a shown window. Control builds it with drivers, an extra
 * file and a report factory that writes per-driver files into a temporary folder. Each test then
 * sets text boxes and check boxes by field name and calls the private send handler through
 * MainWindow.Call inside MailAndPrintTests.Run, whose returned texts are compared with the
 * expected messages. The mails the local SmtpSink received are then checked, using Content and
 * ZipEntry to decode attachments and open zip archives. The last test swaps the shared connection
 * string and restores it in finally, so later tests keep the original.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract;
using MimeKit;
using TachoPlus.Properties;
using TachoPlus.SharedControls.EmailControls;
using Xunit;
using SmtpSink = TachoPlus.Tests.MailAndPrintTests.SmtpSink;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 023's SendEmailControl (no host in the repository creates it): made as its caller would, with drivers, the report
    /// made per driver and an extra file; its send button mails through 044's MailWorker to a local SMTP sink (as in
    /// MailAndPrintTests). Its e-mail template is read and saved in SQL Server (EmailTemplateLoader): without a server
    /// the save before sending refuses.
    /// </summary>
    [Collection("WinForms")]
    public class EmailControlTests
    {
        /// <summary>
        /// Nothing listens on port 1 of the loopback address, so the connection is refused quickly,
        /// and Connect Timeout=3 caps any wait at three seconds.
        /// </summary>
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3";
        /// <summary>
        /// xUnit makes a new instance for each test, so each test writes its reports and extra file
        /// into its own folder and cannot see another test's files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tp-email-" + Guid.NewGuid().ToString("N"));

        /// <summary>The control in a window, two drivers, the report "Monatsbericht" made per driver and an extra file.</summary>
        private SendEmailControl Control(int port, params EntityFilter[] drivers)
        {
            MainWindow.Start();
            // Points the SMTP settings at this test's sink port, so every mail the control sends
            // lands in that sink.
            MailAndPrintTests.SmtpSettings(port);
            Directory.CreateDirectory(_dir);
            string extra = Path.Combine(_dir, "Hinweise.txt");
            File.WriteAllText(extra, "Hinweise");
            var control = new SendEmailControl { Dock = DockStyle.Fill };
            var form = new Form { ClientSize = new Size(642, 514) };
            form.Controls.Add(control);
            form.Show();
            control.SetEntities(drivers.ToList());
            control.SetAttachments("Monatsbericht", new List<string> { extra });
            // Called with a driver. The assertions expect Value to be the driver's name, so
            // Driver(1, "Muster", ...) gives _dir/Muster.pdf containing "Bericht Muster", which
            // lets each attachment be traced back to its driver.
            control.GetAttachmentFilePathFunc = e =>
            {
                string report = Path.Combine(_dir, e.Value + ".pdf");
                File.WriteAllText(report, "Bericht " + e.Value);
                return report;
            };
            return control;
        }

        /// <summary>
        /// Every driver is put in group "Nord", which is what the [Groupe] keyword is expected to
        /// become in the first test.
        /// </summary>
        private static EntityFilter Driver(long key, string name, string email) =>
            new EntityFilter(key, name, EntityType.Driver) { Email = email, GroupName = "Nord" };

        /// <summary>
        /// Finds the TextBox by its field name and sets its text directly, as typing would.
        /// </summary>
        private static void Type(SendEmailControl control, string field, string text) => MainWindow.Get<TextBox>(control, field).Text = text;

        /// <summary>
        /// Decodes the part's transfer encoding into the raw file bytes, so text and zip contents
        /// can be compared as written.
        /// </summary>
        private static byte[] Content(MimePart part)
        {
            var bytes = new MemoryStream();
            part.Content.DecodeTo(bytes);
            return bytes.ToArray();
        }

        /// <summary>
        /// Single throws unless the archive holds exactly one entry, so this also checks that each
        /// driver's zip carries only that driver's report.
        /// </summary>
        private static string ZipEntry(MimePart zip, out string name)
        {
            using (var archive = new ZipArchive(new MemoryStream(Content(zip))))
            {
                ZipArchiveEntry entry = archive.Entries.Single();
                name = entry.FullName;
                using (var reader = new StreamReader(entry.Open())) return reader.ReadToEnd();
            }
        }

        [Fact]
        public void TheSendButtonMailsEachDriverHisReportZippedWithTheExtraFileAndTheKeywordsFilled()
        {
            using (var sink = new SmtpSink())
            {
                var control = Control(sink.Port, Driver(1, "Muster", "muster@localhost"), Driver(2, "Beispiel", "beispiel@localhost"));
                // [Title] should become the title "Monatsbericht" given to SetAttachments, and
                // [Name] the driver's name.
                Type(control, "textBoxSubject", "[Title] für [Name]");
                Type(control, "textBoxBody", "Hallo [Name] ([Groupe]), anbei [Title].");
                MainWindow.Get<CheckBox>(control, "checkBoxZipFiles").Checked = true;

                // The handler is called directly with a null sender, and Run returns the texts
                // collected while it ran.
                List<string> texts = MailAndPrintTests.Run(() => MainWindow.Call(control, "buttonSend_Click", null, EventArgs.Empty));

                Assert.Equal(new[] { "Alle E-Mails mit Erfolg versendet" }, texts);
                // ToDictionary throws on a repeated address, so this also checks that each
                // recipient received a single mail.
                var mails = sink.Received().ToDictionary(m => m.To.Mailboxes.Single().Address);
                Assert.Equal(2, mails.Count);
                MimeMessage mail = mails["muster@localhost"];
                Assert.Equal("fahrer@localhost", mail.From.Mailboxes.Single().Address);
                Assert.Equal("Monatsbericht für Muster", mail.Subject);
                Assert.Equal("Hallo Muster (Nord), anbei Monatsbericht.", mail.TextBody.Trim());
                var attachments = mail.Attachments.OfType<MimePart>().ToList();
                // The order checks that the zipped report comes first and the extra file follows
                // it unzipped.
                Assert.Equal(new[] { "Muster.zip", "Hinweise.txt" }, attachments.Select(a => a.FileName));
                Assert.Equal("Bericht Muster", ZipEntry(attachments[0], out string inZip));
                Assert.Equal("Muster.pdf", inZip);
                Assert.Equal("Hinweise", System.Text.Encoding.UTF8.GetString(Content(attachments[1])));
                // The second driver's zip must hold his own report, not the first driver's.
                Assert.Equal("Bericht Beispiel", ZipEntry(mails["beispiel@localhost"].Attachments.OfType<MimePart>().First(), out _));
                // The reports made for the mails are deleted once sent; the extra file stays.
                Assert.False(File.Exists(Path.Combine(_dir, "Muster.pdf")));
                Assert.True(File.Exists(Path.Combine(_dir, "Hinweise.txt")));
            }
        }

        [Fact]
        public void ADriverWithoutAddressGetsNoMailButHisReportGoesInTheSummaryZipWithTheOthers()
        {
            using (var sink = new SmtpSink())
            {
                // An empty address means this driver gets no mail of his own, but his report is
                // still made for the summary.
                var control = Control(sink.Port, Driver(1, "Muster", "muster@localhost"), Driver(2, "Ohne", ""));
                Type(control, "textBoxSubject", "[Title]");
                Type(control, "textBoxSummaryEmailTo", "disponent@localhost");

                List<string> texts = MailAndPrintTests.Run(() => MainWindow.Call(control, "buttonSend_Click", null, EventArgs.Empty));

                // The driver without an address is reported (the log is offered, not opened here).
                Assert.Equal(new[] { "Protokoll anzeigen?" }, texts);
                var mails = sink.Received().ToDictionary(m => m.To.Mailboxes.Single().Address);
                // The keys are sorted so the check does not depend on the order in which the mails
                // were sent.
                Assert.Equal(new[] { "disponent@localhost", "muster@localhost" }, mails.Keys.OrderBy(k => k));
                // Unzipped for the driver (the zip box is off); the summary zips every report made.
                Assert.Equal(new[] { "Muster.pdf", "Hinweise.txt" }, mails["muster@localhost"].Attachments.OfType<MimePart>().Select(a => a.FileName));
                var summary = mails["disponent@localhost"].Attachments.OfType<MimePart>().ToList();
                // The summary zip is named after the title, here Monatsbericht.zip, and the extra
                // file follows it unzipped.
                Assert.Equal(new[] { "Monatsbericht.zip", "Hinweise.txt" }, summary.Select(a => a.FileName));
                // The entries are sorted, so both reports are expected whatever order they were
                // added in, including the one for the driver without an address.
                using (var archive = new ZipArchive(new MemoryStream(Content(summary[0]))))
                    Assert.Equal(new[] { "Muster.pdf", "Ohne.pdf" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
            }
        }

        [Fact]
        public void WithZippedMailsTheSummaryStillZipsEveryReportAndTheDriversZipsAreRemoved()
        {
            using (var sink = new SmtpSink())
            {
                var control = Control(sink.Port, Driver(1, "Muster", "muster@localhost"), Driver(2, "Beispiel", "beispiel@localhost"));
                Type(control, "textBoxSubject", "[Title]");
                Type(control, "textBoxSummaryEmailTo", "disponent@localhost");
                MainWindow.Get<CheckBox>(control, "checkBoxZipFiles").Checked = true;

                List<string> texts = MailAndPrintTests.Run(() => MainWindow.Call(control, "buttonSend_Click", null, EventArgs.Empty));

                Assert.Equal(new[] { "Alle E-Mails mit Erfolg versendet" }, texts);
                var mails = sink.Received().ToDictionary(m => m.To.Mailboxes.Single().Address);
                // Three mails are expected: one per driver plus the summary.
                Assert.Equal(new[] { "beispiel@localhost", "disponent@localhost", "muster@localhost" }, mails.Keys.OrderBy(k => k));
                Assert.Equal(new[] { "Muster.zip", "Hinweise.txt" }, mails["muster@localhost"].Attachments.OfType<MimePart>().Select(a => a.FileName));
                // The reports are still there for the summary, which zips them all.
                var summary = mails["disponent@localhost"].Attachments.OfType<MimePart>().ToList();
                Assert.Equal(new[] { "Monatsbericht.zip", "Hinweise.txt" }, summary.Select(a => a.FileName));
                using (var archive = new ZipArchive(new MemoryStream(Content(summary[0]))))
                    Assert.Equal(new[] { "Beispiel.pdf", "Muster.pdf" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
                // The zip made for each driver's mail is removed once sent.
                string zips = DradeVik.Tplus.Utils.FileUtils.GetLocalTemporaryPath("tplusemail");
                Assert.False(File.Exists(Path.Combine(zips, "Muster.zip")) || File.Exists(Path.Combine(zips, "Beispiel.zip")));
            }
        }

        [Fact]
        public void AHandedInTemplateIsShownAndWithoutAServerItsSaveStopsTheSendingBeforeAnyMail()
        {
            // MainProperties.ConnectionString is shared state, so its value is kept here and put
            // back in finally.
            string connection = MainProperties.ConnectionString;
            try
            {
                using (var sink = new SmtpSink())
                {
                    MainProperties.ConnectionString = NoServer;
                    var control = Control(sink.Port, Driver(1, "Muster", "muster@localhost"));
                    // Id keeps its default of 0, and the check below expects it to stay 0 because
                    // the save never reaches a server.
                    var template = new EmailTemplate { LanguageCode = "DEU", Subject = "[Title] für [Name]", Body = "Anbei [Title].", Cc = "chef@localhost", IsAttachmentCompressed = true };
                    control.SetTemplate(template);
                    // SetTemplate copies the subject, Cc and compression flag into the text boxes
                    // and the zip check box.
                    Assert.Equal("[Title] für [Name]", MainWindow.Get<TextBox>(control, "textBoxSubject").Text);
                    Assert.Equal("chef@localhost", MainWindow.Get<TextBox>(control, "textBoxCC").Text);
                    Assert.True(MainWindow.Get<CheckBox>(control, "checkBoxZipFiles").Checked);

                    Exception refused = null;
                    // Record.Exception catches the handler's exception, so Run still returns the
                    // texts shown and the assertions below can run.
                    List<string> texts = MailAndPrintTests.Run(() => refused = Record.Exception(() => MainWindow.Call(control, "buttonSend_Click", null, EventArgs.Empty)));

                    // The template is saved first (EmailTemplateLoader.Save): the refused connection is shown and nothing
                    // is sent; the handler's save after sending meets the same refusal and throws it.
                    Assert.IsType<SqlException>(refused);
                    // The single text shown must begin with the first line of the exception
                    // message; splitting on CR and LF drops the rest of a multi-line message.
                    Assert.StartsWith(refused.Message.Split('\r', '\n')[0], Assert.Single(texts));
                    Assert.Equal(0, template.Id);
                    // Gives the sink time to receive any mail that might still arrive, so the
                    // empty check does not pass only because a mail was late.
                    System.Threading.Thread.Sleep(500);
                    Assert.Empty(sink.Received());
                }
            }
            finally
            {
                // Runs even when an assertion fails, so later tests use the original connection
                // string.
                MainProperties.ConnectionString = connection;
            }
        }
    }
}
