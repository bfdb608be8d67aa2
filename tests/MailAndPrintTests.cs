using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MimeKit;
using TachoPlus.Personal;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window's e-mail and print jobs (019), from the window's own handlers: the mail goes through FormMail
    /// to the SMTP server of the settings (a local sink, Debian's python3-aiosmtpd, started here), the print through
    /// PrinterAdapterWin to the printer of the settings (CUPS' cups-pdf queue "PDF", set up by .ci/run).
    /// </summary>
    [Collection("WinForms")]
    public class MailAndPrintTests
    {
        /// <summary>An SMTP sink on a free local port that keeps each message it receives in a Maildir.</summary>
        internal sealed class SmtpSink : IDisposable
        {
            private readonly Process _process;
            internal readonly int Port;
            private readonly string _maildir = Path.Combine(Path.GetTempPath(), "tp-mail-" + Guid.NewGuid().ToString("N"));

            internal SmtpSink()
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                Port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                _process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                    "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + _maildir) { UseShellExecute = false });
                for (int i = 0; i < 100; i++, Thread.Sleep(100))
                    try { using (new TcpClient("127.0.0.1", Port)) return; } catch (SocketException) { }
                throw new InvalidOperationException("the SMTP sink did not start");
            }

            internal List<MimeMessage> Received()
            {
                string dir = Path.Combine(_maildir, "new");
                return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(p => MimeMessage.Load(p)).ToList() : new List<MimeMessage>();
            }

            public void Dispose()
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        /// <summary>
        /// Plays the user while the window's code runs (a modal dialog would hang the run): a forms timer, polled from
        /// the modal loops, closes each message box (keeping its text) and hands every other open dialog to answer once.
        /// </summary>
        internal static List<string> Run(Action windowCode, Action<Form> answer = null)
        {
            var texts = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add(MainWindow.Get<string>(open, "msgbox_text"));
                        open.Close();
                    }
                    else if (answer != null && open.Visible && answered.Add(open))
                        // after this tick, so the answer's own dialogs are met by the next ticks
                        open.BeginInvoke(answer, open);
                }
            };
            timer.Start();
            try { windowCode(); }
            finally { timer.Dispose(); }
            return texts;
        }

        /// <summary>The main window with a Gen1 driver card read by ScanFile, the card archive in a folder of its own.</summary>
        private static FormPersonal2 WindowWithCard()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tp-job-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "archive"));
            MainProperties.GSetting.PaneBackup.CardArchivePath = Path.Combine(dir, "archive");
            string card = Path.Combine(dir, "C_20230314_1200_E_Mustermann_DF00000123456001.DDD");
            File.WriteAllBytes(card, ParserTests.Card(false));
            FormPersonal2 f = MainWindow.Create();
            Run(() => f.ScanFile(card)); // without the root keys the card's signature is not checked: the warning is closed
            return f;
        }

        internal static void SmtpSettings(int port)
        {
            MainProperties.GSetting.PaneSmtp.Host = "127.0.0.1";
            MainProperties.GSetting.PaneSmtp.Port = port;
            MainProperties.GSetting.PaneSmtp.MailSender = "fahrer@localhost";
            MainProperties.GSetting.PaneSmtp.Recipients = "disponent@localhost;";
        }

        [Fact]
        public void TheEMailButtonMailsTheLoadedCardAsAFileToTheRecipientOfTheSettings()
        {
            using (var sink = new SmtpSink())
            {
                SmtpSettings(sink.Port);
                FormPersonal2 f = WindowWithCard();
                string sent = null;

                // The e-mail button saves the card to the archive and opens FormMail on it; the user sends it. Behind
                // the send button's registration check (no licence here) it hands the dialog's file to SendFiles.
                List<string> texts = Run(() => MainWindow.Call(f, "bt_email_Click", null, EventArgs.Empty), open =>
                {
                    var mail = (FormMail)open;
                    sent = mail.textBox_Datei.Text;
                    Assert.Equal("disponent@localhost", mail.comboBox_Empfaenger.Text);
                    mail.SendFiles(new List<FileInfo> { new FileInfo(sent) });
                    mail.DialogResult = DialogResult.OK;
                });

                Assert.Contains("E-Mail erfolgreich versandt", texts);
                MimeMessage received = Assert.Single(sink.Received());
                Assert.Equal("fahrer@localhost", received.From.Mailboxes.Single().Address);
                Assert.Equal("disponent@localhost", received.To.Mailboxes.Single().Address);
                Assert.StartsWith("Tplus Fahrerkartendatei", received.Subject);
                MimePart attachment = received.Attachments.OfType<MimePart>().Single();
                Assert.Equal(Path.GetFileName(sent), attachment.FileName);
                // The attached file is the card as read.
                var bytes = new MemoryStream();
                attachment.Content.DecodeTo(bytes);
                Assert.Equal(ParserTests.Card(false), bytes.ToArray());
                // The archive copy made for the mail is removed once the dialog closes.
                Assert.False(File.Exists(sent));
            }
        }

        [Fact]
        public void WithoutARegistrationTheSendButtonSaysSoAndSendsNothing()
        {
            using (var sink = new SmtpSink())
            {
                SmtpSettings(sink.Port);
                FormPersonal2 f = WindowWithCard();
                DialogResult result = DialogResult.None;

                List<string> texts = Run(() => MainWindow.Call(f, "bt_email_Click", null, EventArgs.Empty), open =>
                {
                    var mail = (FormMail)open;
                    ((Button)mail.Controls.Find("bt_senden", true)[0]).PerformClick();
                    result = mail.DialogResult;
                });

                Assert.Equal(DialogResult.Cancel, result);
                Assert.Contains(texts, t => t.Contains("Registrierung"));
                Thread.Sleep(500);
                Assert.Empty(sink.Received());
            }
        }

        [Fact]
        public void AMailServerThatCannotBeReachedIsReportedInPlaceOfTheSuccess()
        {
            int closed;
            using (var sink = new SmtpSink()) closed = sink.Port; // a local port nothing listens on any more
            SmtpSettings(closed);
            FormPersonal2 f = WindowWithCard();

            List<string> texts = Run(() => MainWindow.Call(f, "bt_email_Click", null, EventArgs.Empty), open =>
            {
                var mail = (FormMail)open;
                mail.SendFiles(new List<FileInfo> { new FileInfo(mail.textBox_Datei.Text) });
                mail.DialogResult = DialogResult.OK;
            });

            // SendFiles catches the failure and shows the server's answer, not the success message.
            Assert.Contains("refused", Assert.Single(texts));
        }

        internal static string Output(string program, string args)
        {
            var p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        private static HashSet<string> PdfJobs(string which) =>
            new HashSet<string>(Output("lpstat", "-W " + which + " -o PDF").Split('\n').Where(l => l.StartsWith("PDF-")).Select(l => l.Split(' ')[0]));

        [Fact]
        public void ThePrintButtonPrintsTheShownCardOnThePrinterOfTheSettings()
        {
            FormPersonal2 f = WindowWithCard();
            var printers = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().ToList();
            Assert.Contains("PDF", printers);
            // The settings name the view's printer by its place among the installed ones (1 = the first).
            MainProperties.GSetting.PanePrintView.SetSelectedPrinter_idx(((int)f.ViewModeCurrent).ToString(), printers.IndexOf("PDF") + 1);
            HashSet<string> before = PdfJobs("all");

            List<string> texts = Run(() => MainWindow.Call(f, "bt_print_Click", null, EventArgs.Empty));

            Assert.Empty(texts);
            string job = null;
            for (int i = 0; i < 300 && job == null; i++, Thread.Sleep(100))
                job = PdfJobs("completed").Except(before).SingleOrDefault();
            Assert.NotNull(job);
            // cups-pdf writes the job to PDF/ in the printing user's home, named after the job's number.
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string pdf = null;
            for (int i = 0; i < 100 && pdf == null; i++, Thread.Sleep(100))
                pdf = Directory.Exists(Path.Combine(home, "PDF")) ? Directory.GetFiles(Path.Combine(home, "PDF"), "*job_" + job.Substring(4) + ".pdf").SingleOrDefault() : null;
            Assert.NotNull(pdf);
            string printed = Output("pdftotext", "\"" + pdf + "\" -");
            Assert.Contains("Diese Auswertung wurde mit TachoPlus", printed);
            Assert.Contains("Mustermann, Erika", printed);

            // The pages themselves, laid out as the PDF export lays them: their words with their boxes (points).
            string[] pages = Output("pdftotext", "-bbox \"" + pdf + "\" -").Split(new[] { "<page " }, StringSplitOptions.None).Skip(1).ToArray();
            float width = float.Parse(Regex.Match(pages[0], "width=\"([0-9.]+)\"").Groups[1].Value, CultureInfo.InvariantCulture);
            var words = Regex.Matches(pages[0], "<word xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\" xMax=\"([0-9.]+)\" yMax=\"([0-9.]+)\">([^<]*)<").Cast<Match>()
                .ToLookup(m => m.Groups[5].Value, m => Enumerable.Range(1, 4).Select(i => (int)float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray());
            // The first day's hour scale ends with its 24 h mark on the page, and every page's scale ends where it does.
            Assert.Contains(words["24"], b => b[2] <= width);
            Func<string, string> mark24 = p => Regex.Match(p, "xMax=\"([0-9.]+)\" yMax=\"[0-9.]+\">24<").Groups[1].Value;
            Assert.All(pages, p => Assert.Equal(mark24(pages[0]), mark24(p)));
            // The page's drawing without its text (one pixel a point): the header lines lie on blank paper, the first
            // day's line on no more than its own light row box, not on the bar or the hour scale.
            string drawing = pdf + ".png";
            Output("gs", "-q -dBATCH -dNOPAUSE -dFILTERTEXT -dFirstPage=1 -dLastPage=1 -r72 -sDEVICE=pnggray -sOutputFile=\"" + drawing + "\" \"" + pdf + "\"");
            using (var under = new Bitmap(drawing))
            {
                Func<string, int> darkest = word =>
                {
                    int[] b = words[word].First();
                    return Enumerable.Range(b[0], b[2] - b[0] + 1).SelectMany(x => Enumerable.Range(b[1], b[3] - b[1] + 1).Select(y => (int)under.GetPixel(x, y).R)).Min();
                };
                Assert.All(new[] { "Fahrerkarte:", "Aktivitäten:", "Validierung:" }, w => Assert.Equal(255, darkest(w)));
                Assert.InRange(darkest("Tuesday"), 200, 255);
            }
        }

        [Fact]
        public void WithNoPrinterInTheSettingsThePrintButtonPrintsOnThePrinterPickedInThePrintDialog()
        {
            FormPersonal2 f = WindowWithCard();
            MainProperties.GSetting.PanePrintView.SetSelectedPrinter_idx(((int)f.ViewModeCurrent).ToString(), 0); // no printer
            HashSet<string> before = PdfJobs("all");
            string shown = null;

            // Mono's print dialog: the user picks "PDF" in its printer list and confirms.
            List<string> texts = Run(() => MainWindow.Call(f, "bt_print_Click", null, EventArgs.Empty), open =>
            {
                IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(k => all(k).Prepend(k));
                ComboBox printers = all(open).OfType<ComboBox>().SingleOrDefault();
                if (printers == null) return;
                shown = open.Text;
                printers.SelectedItem = "PDF";
                ((Button)open.AcceptButton).PerformClick();
            });

            Assert.Equal("Print", shown);
            Assert.Empty(texts);
            string job = null;
            for (int i = 0; i < 300 && job == null; i++, Thread.Sleep(100))
                job = PdfJobs("completed").Except(before).SingleOrDefault();
            Assert.NotNull(job);
        }
    }
}
