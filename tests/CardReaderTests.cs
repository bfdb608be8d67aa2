using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galvira.SmartCard;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Parser;
using TachoPlus.Personal;
using TachoPlus.Properties;
using TachoPlus.SmartCardApi;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// A driver card read from the main window's reader button to the scan data: ScanForm (019) with 024's
    /// SmartcardServer over 010's PC/SC layer, 038's SmartCardScanner/ScardAdapter and 017's parser. The reader
    /// is pcscd's virtual reader vpcd (started by .ci/run), the card the stand-in stubs/TachoCard/tachocard.py
    /// serving a card file of TachoFileWriter.
    /// </summary>
    [Collection("WinForms")]
    public class CardReaderTests
    {
        private static readonly DateTime Day = DateTime.UtcNow.Date.AddDays(-10);
        private const int Driving = 3, Minute = 7 * 60 + 30;

        /// <summary>
        /// This process's PC/SC socket (pcsc-lite's PCSCLITE_CSOCK_NAME, read once a process): a link to pcscd's,
        /// which the no-reader test takes away. Set before the first PC/SC call of the test run.
        /// </summary>
        private static readonly string PcscSocket = Path.Combine(Path.GetTempPath(), "tplus-pcscd-" + Process.GetCurrentProcess().Id);

        static CardReaderTests()
        {
            Environment.SetEnvironmentVariable("PCSCLITE_CSOCK_NAME", PcscSocket);
            PlugReader();
        }

        private static string Reinsert => DradeVik.Resources.TextResources.GetText(578, "Karte neu einlegen !");

        private static string Aborted => DradeVik.Resources.TextResources.GetText(7377, "Lesevorgang abgebrochen!");

        /// <summary>pcscd's socket for this process; a server started without it restarts as on a reader's arrival.</summary>
        private static void PlugReader()
        {
            if (!File.Exists(PcscSocket))
                Process.Start("ln", "-s /run/pcscd/pcscd.comm " + PcscSocket).WaitForExit();
        }

        private static byte[] Card() =>
            TachoFileWriter.DriverCard(false, "DF00000123456001", "Mustermann", "Erika", Day, Driving, Minute, "M-AB 123", cardSize: true);

        private static bool Pump(Func<bool> done, int seconds = 60)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
            return done();
        }

        /// <summary>
        /// The card in the reader: the stand-in, connected to vpcd, serving the card file; pulled when the reader
        /// sends its pullAt-th command.
        /// </summary>
        private static Process InsertCard(byte[] card, string file, int pullAt = 0)
        {
            File.WriteAllBytes(file, card);
            string dir = new Uri(typeof(CardReaderTests).Assembly.CodeBase).LocalPath;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "TachoCard")))
                dir = Path.GetDirectoryName(dir);
            string script = Path.Combine(dir, "stubs", "TachoCard", "tachocard.py");
            return Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" \"" + file + "\"" + (pullAt > 0 ? " " + pullAt : ""))
            {
                UseShellExecute = false,
            });
        }

        /// <summary>The card out of the reader, and its removal taken by the card server.</summary>
        private static void PullCard(Process card, ScanForm form)
        {
            if (!card.HasExited)
                card.Kill();
            card.WaitForExit();
            Pump(() => !MainWindow.Get<SmartcardServer>(form, "_server").HasValidCard(), 10);
            // the removal's last notice comes to the form (Invoke) after the card is let go
            Pump(() => false, 1);
        }

        /// <summary>The main window's reader button: its ScanForm, once the card server is up.</summary>
        private static ScanForm OpenReader(out FormPersonal2 window)
        {
            MainWindow.Start();
            window = MainWindow.Create();
            MainWindow.Call(window, "bt_cardReader_Click", null, EventArgs.Empty);
            var form = MainWindow.Get<ScanForm>(window, "CardReaderForm");
            Assert.True(Pump(() => MainWindow.Get<SmartcardServer>(form, "_server") != null, 10), "no card server");
            var server = MainWindow.Get<SmartcardServer>(form, "_server");
            if (File.Exists(PcscSocket) && server.CardTerminalSlotCount == 0)
                server.StartupCardTerminalManager();
            return form;
        }

        [Fact]
        public void DriverCardInTheReaderGivesTheWindowItsHolderNumberAndActivities()
        {
            var form = OpenReader(out var window);
            string file = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N") + ".bin");
            var card = InsertCard(Card(), file);
            try
            {
                Assert.True(Pump(() => MainWindow.Get<ScanData>(window, "_currentScanData") != null), "no card read");
                ScanData scan = MainWindow.Get<ScanData>(window, "_currentScanData");

                Assert.Equal("Mustermann, Erika (DF00000123456001)", scan.BufferName);
                Assert.Contains(scan.Events, e => e.EventSubType == EventSubtypes.DriverDrive && e.DateTime == Day.AddMinutes(Minute));
                Assert.Contains("Mustermann", MainWindow.Get<Label>(form, "lb_name").Text);
                Assert.Contains("DF00000123456001", MainWindow.Get<Label>(form, "lb_id").Text);
            }
            finally
            {
                PullCard(card, form);
                File.Delete(file);
                form.Dispose();
                window.Dispose();
            }
        }

        /// <summary>
        /// A contactless reader, named as the ccid driver names it, with a card on it: it answers the PC/SC GET DATA of
        /// the card's UID (FF CA 00 00), as such a reader does itself, and nothing else.
        /// </summary>
        private sealed class ContactlessReader : CardPcScTerminal
        {
            public ContactlessReader() { m_sInternalName = "SCM Microsystems Inc. SCL01x Contactless Reader 00 00"; }

            protected override CardActivationResult InternalConnectCard(int nSlot, out byte[] vbATR)
            {
                vbATR = new byte[] { 0x3B, 0x80, 0x80, 0x01, 0x01 };
                return CardActivationResult.Success;
            }

            protected override CardResponseAPDU InternalSendCommand(int nSlot, CardCommandAPDU aCommand) =>
                aCommand.CLA == 0xFF && aCommand.INS == 0xCA ? new CardResponseAPDU(new byte[] { 0x04, 0xA2, 0x3B, 0x7C }, 0x9000) : new CardResponseAPDU(0x6D00);

            protected override void InternalDisconnectCard(int nSlot) { }
        }

        [Fact]
        public void CardOnAContactlessReaderGivesItsUidOnly()
        {
            var form = OpenReader(out var window);
            var server = MainWindow.Get<SmartcardServer>(form, "_server");
            // the reader's card as the card terminal manager reports it to the card server
            var slot = (CardTerminalSlot)Activator.CreateInstance(typeof(CardTerminalSlot), MainWindow.Any, null, new object[] { new ContactlessReader(), 1 }, null);
            try
            {
                server.InsertedEvent(CardTerminalManager.Singleton, new CardTerminalEventArgs(slot));
                var status = MainWindow.Get<Label>(form, "statusRow");
                Assert.True(Pump(() => status.Text.StartsWith("RFID"), 10), status.Text);
                Assert.Equal("RFID UID: 7C-3B-A2-04", status.Text);
                Assert.Null(MainWindow.Get<ScanData>(window, "_currentScanData"));
            }
            finally
            {
                server.RemovedEvent(CardTerminalManager.Singleton, new CardTerminalEventArgs(slot));
                Pump(() => false, 1);
                form.Dispose();
                window.Dispose();
            }
        }

        [Fact]
        public void AWindowRegisteredAndReleasedWithACardInTheReaderSendsTheCardNothing()
        {
            var form = OpenReader(out var window);
            var server = MainWindow.Get<SmartcardServer>(form, "_server");
            var slot = (CardTerminalSlot)Activator.CreateInstance(typeof(CardTerminalSlot), MainWindow.Any, null, new object[] { new ContactlessReader(), 1 }, null);
            try
            {
                server.InsertedEvent(CardTerminalManager.Singleton, new CardTerminalEventArgs(slot));

                // the window's registration and release are command texts without APDU bytes
                MainWindow.Call(server, "RegisterWnd", form.Handle, 0x401);
                MainWindow.Call(server, "ReleaseWnd", form.Handle);
                Assert.True(server.HasValidCard());
            }
            finally
            {
                server.RemovedEvent(CardTerminalManager.Singleton, new CardTerminalEventArgs(slot));
                Pump(() => false, 1);
                form.Dispose();
                window.Dispose();
            }
        }

        [Fact]
        public void CardPulledMidReadEndsInTheReinsertMessageWithNothingRead()
        {
            var form = OpenReader(out var window);
            string file = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N") + ".bin");
            // pulled while its vehicles file, after the holder's identification, is read
            var card = InsertCard(Card(), file, 40);
            try
            {
                // the read's end ("aborted") and the removal ("insert again") come in either order, both in red
                var status = MainWindow.Get<Label>(form, "statusRow");
                Assert.True(Pump(() => card.HasExited && !MainWindow.Get<SmartcardServer>(form, "_server").HasValidCard()
                    && status.BackColor == Color.Red && (status.Text == Aborted || status.Text == Reinsert)),
                    status.Text);
                Assert.Null(MainWindow.Get<ScanData>(window, "_currentScanData"));
                Assert.Contains("Mustermann", MainWindow.Get<RichTextBox>(form, "CardInfoBox").Text + MainWindow.Get<Label>(form, "lb_name").Text);
            }
            finally
            {
                PullCard(card, form);
                File.Delete(file);
                form.Dispose();
                window.Dispose();
            }
        }

        [Fact]
        public void NoReaderAtAllStartsNoSlotAndAReadEndsAborted()
        {
            // the reader unplugged: the manager shut down as 024's device watch does, then no PC/SC service
            if (CardTerminalManager.Singleton.StartedUp)
                CardTerminalManager.Singleton.Shutdown();
            File.Delete(PcscSocket);
            try
            {
                var form = OpenReader(out var window);
                try
                {
                    var server = MainWindow.Get<SmartcardServer>(form, "_server");
                    Assert.False(server.StartupCardTerminalManager());
                    Assert.Equal(0, server.CardTerminalSlotCount);

                    // a read as the form starts one, with no reader and no card
                    var parser = new DataParser(null);
                    var read = System.Threading.Tasks.Task.Run(() => form.SmartCardScanner.ReadCardIncremental(parser,
                        new Tplus.Reader.ScardAdapter(server, parser), (step, text) => { }));
                    Assert.True(Pump(() => read.IsCompleted, 20));
                    Assert.Equal(Color.Red, MainWindow.Get<Label>(form, "statusRow").BackColor);
                    Assert.Equal(Aborted, MainWindow.Get<Label>(form, "statusRow").Text);
                    Assert.Null(MainWindow.Get<ScanData>(window, "_currentScanData"));
                }
                finally
                {
                    form.Dispose();
                    window.Dispose();
                }
            }
            finally
            {
                PlugReader();
            }
        }

        [Fact]
        public void AServerWhoseStartFailsLeavesNoHandlerOnTheCardEvents()
        {
            // a PC/SC service that takes each connection and drops it: the manager's start throws
            if (CardTerminalManager.Singleton.StartedUp)
                CardTerminalManager.Singleton.Shutdown();
            File.Delete(PcscSocket);
            var service = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-c \"import socket,sys; s=socket.socket(socket.AF_UNIX); s.bind(sys.argv[1]); s.listen(5); "
                + "print('ready', flush=True); [c.close() for c, a in iter(s.accept, None)]\" \"" + PcscSocket + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            FieldInfo theOne = typeof(SmartcardServer).GetField("_theOneSmartcardServer", MainWindow.Any);
            object started = theOne.GetValue(null);
            Func<int> handlers = () => MainWindow.Get<Delegate>(CardTerminalManager.Singleton, "CardInsertedEvent")?.GetInvocationList().Length ?? 0;
            int before = handlers();
            try
            {
                Assert.Equal("ready", service.StandardOutput.ReadLine());
                theOne.SetValue(null, null);
                // the reader window opened twice
                Assert.Null(SmartcardServer.getInstance());
                Assert.Null(SmartcardServer.getInstance());
                Assert.Equal(before, handlers());
            }
            finally
            {
                theOne.SetValue(null, started);
                service.Kill();
                service.WaitForExit();
                File.Delete(PcscSocket);
                PlugReader();
            }
        }
    }
}
