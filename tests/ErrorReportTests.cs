/*
 * Drives ExceptionHandler end to end: an exception from the UI thread or from the domain is logged
 * through the LogHandler singleton and shown in an ErrorBox, and the report can be sent by mail.
 * IgnoreTheErrorBox plays the user with a forms timer that waits for the box, copies its text and
 * presses Ignore, so the raising call can return. Each logging test subscribes to the shared log
 * event and unsubscribes in finally, so later tests do not collect its entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DradeVik.Configuration;
using DradeVik.Tplus.Logger;
using DradeVik.Windows.Forms;
using Xunit;

namespace TachoPlus.Tests
{
    // ErrorBox's report names the entry assembly: the tests run in the test host's own domain
    // (xunit.runner.json: appDomain denied), which has one.
    [Collection("WinForms")]
    public class ErrorReportTests
    {
        /// <summary>
        /// Builds the installation data the report prints: a support contact, a client with a
        /// licence number, and default report settings.
        /// </summary>
        private static Installation NewInstallation()
        {
            return new Installation(
                new SupportCenter { Mail = "support@localhost", Fax = "0000 111" },
                new ClientInfo { Company = "Spedition Muster", LicNumber = "12-4711" },
                new ErrorReportSettings(), false);
        }

        // Plays the user: once the ErrorBox is open, keeps its report text and presses Ignore.
        private static string IgnoreTheErrorBox(Action raise)
        {
            string report = null;
            // A forms timer ticks through the UI thread's message loop, which keeps running while
            // the modal ErrorBox is open, so it can find and close the box from inside raise().
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                ErrorBox box = Application.OpenForms.OfType<ErrorBox>().FirstOrDefault();
                // Ticks before the box opens do nothing, so the timer keeps polling every 50 ms.
                if (box == null) return;
                // The timer stops before the click, so no later tick handles the same box again.
                timer.Stop();
                report = ((TextBox)box.Controls.Find("textBox_msg", true)[0]).Text;
                ((Button)box.Controls.Find("button_Ignore", true)[0]).PerformClick();
            };
            timer.Start();
            raise();
            // raise() has returned by this point, and the report stays null if no box ever opened.
            timer.Dispose();
            return report;
        }

        [Fact]
        public void AnExceptionOnTheUiThreadIsLoggedAndShownInTheErrorBoxWithTheLicenceNumber()
        {
            var logged = new List<LogEventArgs>();
            // Only entries sent by an ExceptionHandler are kept, so other traffic on the singleton
            // cannot break the single-entry assertion.
            LogEventHandler listen = (sender, e) => { if (sender is ExceptionHandler) logged.Add(e); };
            LogHandler.getInstance().LogEvent += listen;
            try
            {
                var handler = new ExceptionHandler(true, NewInstallation());
                string report = IgnoreTheErrorBox(() => handler.OnThreadException(null,
                    new ThreadExceptionEventArgs(new InvalidOperationException("Kartenleser getrennt"))));

                Assert.StartsWith("Kartenleser getrennt", report);
                // The licence number from ClientInfo appears in the report in its label-and-colon
                // layout.
                Assert.Contains("LicNr    :12-4711", report);
                // A UI-thread exception is logged exactly once, at Error level.
                Assert.Equal(LevelTypes.Error, Assert.Single(logged).Level);
            }
            finally
            {
                LogHandler.getInstance().LogEvent -= listen;
            }
        }

        [Fact]
        public void AThrownObjectThatIsNoExceptionEndingTheProgramIsReportedByItsTextAndLoggedFatal()
        {
            var logged = new List<LogEventArgs>();
            LogEventHandler listen = (sender, e) => { if (sender is ExceptionHandler) logged.Add(e); };
            LogHandler.getInstance().LogEvent += listen;
            try
            {
                var handler = new ExceptionHandler(true, NewInstallation());
                // The thrown object is a plain string, not an Exception, and IsTerminating is
                // true: the report starts with the string's text and the log entry is Fatal.
                string report = IgnoreTheErrorBox(() => handler.OnDomainException(null,
                    new UnhandledExceptionEventArgs("Fehler im Lesethread", true)));

                Assert.StartsWith("Fehler im Lesethread", report);
                Assert.Equal(LevelTypes.Fatal, Assert.Single(logged).Level);
            }
            finally
            {
                LogHandler.getInstance().LogEvent -= listen;
            }
        }

        [Fact]
        public void SendReportThroughAServerWithLoginDecryptsThePasswordAsTheSmtpSettingsStoredIt()
        {
            using (var sink = new MailAndPrintTests.SmtpSink())
            {
                Installation install = NewInstallation();
                install.ErrorReportSettings.Host = "127.0.0.1";
                install.ErrorReportSettings.Port = sink.Port;
                install.ErrorReportSettings.NeedsAuthentication = true;
                install.ErrorReportSettings.LoginName = "disponent";
                // The password is stored encrypted, in the same form the SMTP settings keep it, so
                // the handler has to decrypt it to log in to the sink.
                install.ErrorReportSettings.Password = new DradeVik.CryptIO("CRYPT_KEY_PLACEHOLDER").encryptString("geheim 123");
                var handler = new ExceptionHandler(false, install);

                // The second callback presses Send Report on the opened window instead of Ignore.
                List<string> texts = MailAndPrintTests.Run(() => handler.OnThreadException(null,
                    new ThreadExceptionEventArgs(new InvalidOperationException("Kartenleser getrennt"))),
                    open => ((Button)open.Controls.Find("button_SendReport", true)[0]).PerformClick());

                Assert.Empty(texts);
                // The sink receives exactly one mail, and its subject starts with the report
                // title.
                Assert.StartsWith("TPlus Fehlerbericht", Assert.Single(sink.Received()).Subject);
            }
        }
    }
}
