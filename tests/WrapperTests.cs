/*
 * Tests the mail helpers and the day-view conversions against real inputs. Mail is sent to
 * SmtpSink, a one-thread SMTP server on a free loopback port. The sink records each command line
 * and the last message body, and a test reads them only after Wait has seen the session end. The
 * conversion tests build driver-card events or day activities from a fixed Monday, 4 March 2024
 * UTC. They trace them through the infringement rules and the ConversionRules and
 * ConversionfromClassic helpers, with times moved between UTC and a user zone of UTC+2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper.DayGraphics;
using TPlus.Wrapper.Email;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 044's helpers the program uses: the mail of the send dialogs (EmailSettings + MailWorker, MailKit)
    /// against a small SMTP sink on this machine, and the day view's rest end (ConversionfromClassic)
    /// over the infringement rules of a driver's events.
    /// </summary>
    public class WrapperTests
    {
        /// <summary>
        /// One SMTP session on 127.0.0.1: advertises SIZE and AUTH PLAIN, accepts everything and records
        /// the commands and the message; every read times out after 10 s.
        /// </summary>
        private sealed class SmtpSink
        {
            /// <summary>
            /// Port 0 lets the system pick a free port; Port reads it back once the listener has
            /// started.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Commands = new List<string>();
            public string Data = "";
            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
            public Task Session;

            /// <summary>
            /// The listener starts before the constructor returns, so a client can connect at once.
            /// Sessions are served one after another, and the listener stops after the last one,
            /// even if a session throws.
            /// </summary>
            public SmtpSink(int sessions = 1)
            {
                _listener.Start();
                Session = Task.Run(() =>
                {
                    try
                    {
                        for (int i = 0; i < sessions; i++)
                            Serve();
                    }
                    finally { _listener.Stop(); }
                });
            }

            private void Serve()
            {
                using (var client = _listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    // A read that waits longer than 10 s throws, which faults Session. Wait then
                    // throws rather than returning false.
                    client.ReceiveTimeout = 10000;
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    // SMTP lines end in CRLF, and AutoFlush sends each reply before the sink
                    // blocks on its next read.
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 sink ESMTP");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Commands.Add(line);
                        var verb = line.Split(' ')[0].ToUpperInvariant();
                        if (verb == "EHLO") writer.Write("250-sink\r\n250-SIZE 1048576\r\n250-AUTH PLAIN\r\n250 OK\r\n");
                        else if (line.ToUpperInvariant() == "AUTH PLAIN") { writer.WriteLine("334 "); Commands.Add(reader.ReadLine()); writer.WriteLine("235 ok"); }
                        else if (verb == "AUTH") writer.WriteLine("235 ok");
                        else if (verb == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            var data = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".") data.AppendLine(line);
                            Data = data.ToString();
                            writer.WriteLine("250 queued");
                        }
                        else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            }

            /// <summary>
            /// Up to 20 s for every session to reach QUIT or end, so that Commands and Data are
            /// complete before asserting.
            /// </summary>
            public void Wait() => Assert.True(Session.Wait(TimeSpan.FromSeconds(20)), "SMTP session did not end");
        }

        [Fact]
        public void AMailFromTheUserSmtpSettingsReachesTheServerWithItsAttachment()
        {
            var sink = new SmtpSink();
            var settings = new CommonSettings();
            settings.PaneSmtp.Host = "127.0.0.1";
            settings.PaneSmtp.Port = sink.Port;
            settings.PaneSmtp.MailSender = "office@example.org";
            var account = EmailSettings.GetEmailAccountFromSettings(new CommonProperties { GSettings = settings });
            var file = Path.Combine(Path.GetTempPath(), "Fahrer_" + Guid.NewGuid().ToString("N") + ".ddd");
            File.WriteAllBytes(file, new byte[] { 0x76, 0x01, 0x02 });
            try
            {
                // The dialog sends from the account's address, a missing attachment is skipped.
                var msg = MailWorker.GetEmailObject(account.EmailAddress.Account, new List<string> { "boss@example.org" }, "Fahrerkarte", "anbei",
                    filePathAttachmentList: new List<string> { file, file + ".missing" });
                MailWorker.SendEmail(account, new List<MimeKit.MimeMessage> { msg });
                // The attachment streams are released after sending, before the temp file is
                // deleted in finally.
                MailWorker.DisposeStreamsInMimeMessage(msg);
                sink.Wait();
            }
            finally { File.Delete(file); }

            Assert.Equal(MailCredential.SMTPAuthenticationType.None, account.MailCredentials.AuthenticationType);
            Assert.DoesNotContain(sink.Commands, c => c.StartsWith("AUTH"));
            Assert.Contains(sink.Commands, c => c.StartsWith("MAIL FROM:<office@example.org>"));
            Assert.Contains(sink.Commands, c => c.StartsWith("RCPT TO:<boss@example.org>"));
            Assert.Contains("Subject: Fahrerkarte", sink.Data);
            // The attachment's file name appears in the message data, while the name of the file
            // that does not exist does not.
            Assert.Contains(Path.GetFileName(file), sink.Data);
            Assert.DoesNotContain(".missing", sink.Data);
        }

        [Fact]
        public void WithAuthenticationTheStoredPasswordIsDecryptedForTheLoginAndTheSizeLimitIsRead()
        {
            // Two sessions: the size query and the send each open a connection of their own.
            var sink = new SmtpSink(sessions: 2);
            var credential = EmailSettings.GetEmailCredential("127.0.0.1", sink.Port, "disponent", "geheim", true, false);
            Assert.NotEqual("geheim", credential.Password);                  // stored encrypted
            var account = new EmailAccount(credential, new EmailAddress("disponent@example.org"));

            Assert.Equal(1048576u, MailWorker.GetSmtpMessageMaxSize(account));
            MailWorker.SendEmail(account, new List<MimeKit.MimeMessage> {
                MailWorker.GetEmailObject("disponent@example.org", new List<string> { "a@example.org" }, "s", "b") });
            sink.Wait();

            // AUTH PLAIN carries "\0user\0password" in base64, with or without an initial response.
            var i = sink.Commands.FindIndex(c => c.StartsWith("AUTH PLAIN"));
            // The client may send the base64 credential on the AUTH line itself or as the answer
            // to the sink's 334 challenge; both forms are handled here.
            var auth = sink.Commands[i] == "AUTH PLAIN" ? sink.Commands[i + 1] : sink.Commands[i].Substring("AUTH PLAIN ".Length);
            Assert.Equal("\0disponent\0geheim", Encoding.UTF8.GetString(Convert.FromBase64String(auth)));
        }

        [Fact]
        public void AnAttachmentCarriesTheMediaTypeOfItsExtension()
        {
            var file = Path.Combine(Path.GetTempPath(), "Bericht_" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(file, new byte[] { 0x25, 0x50, 0x44, 0x46 });
            try
            {
                var msg = MailWorker.GetEmailObject("a@example.org", new List<string> { "b@example.org" }, "s", "b", filePathAttachmentList: new List<string> { file });
                MailWorker.DisposeStreamsInMimeMessage(msg);
                // The media type follows the ".pdf" extension and not the file's bytes.
                Assert.Equal("application/pdf", msg.Attachments.Single().ContentType.MimeType);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void AShortPlainDownloadIsReadBackWithoutTrailingBytes()
        {
            var file = Path.Combine(Path.GetTempPath(), "Fahrer_" + Guid.NewGuid().ToString("N") + ".ddd");
            var bytes = new byte[] { 0x76, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 };
            File.WriteAllBytes(file, bytes);
            try
            {
                // The bytes come back as written, with nothing added after them, and no correction
                // list is given back for this file.
                Assert.Equal(bytes, DradeVik.TPlus.Wrapper.Parser.DddFileEncryption.GetFileContent(file, out var corrections));
                Assert.Null(corrections);
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// 4 March 2024 is a Monday. The DateTime is UTC, so the tests that use TimeZoneInfo.Utc
        /// need no conversion.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Every test event is a driver-card event. Only its time and subtype differ, and callers
        /// set Value or GnssPlaces where needed.
        /// </summary>
        private static Event Ev(DateTime time, EventSubtypes subtype)
        {
            var e = Event.CreateDeep();
            e.DateTime = time;
            e.EventType = EventTypes.DriverCard;
            e.EventSubType = subtype;
            return e;
        }

        [Fact]
        public void AnInsertionWithoutAReadableOdometerGivesTheNextWithdrawalNoDistance()
        {
            // km and actuator are state that EventCommentText carries by ref from one event to the
            // next; -1 starts with no odometer reading.
            long km = -1;
            string actuator = "";
            var insertion = Ev(Monday.AddHours(6), EventSubtypes.CardInsertionSlot1);
            insertion.Value = "x";
            var withdrawal = Ev(Monday.AddHours(9), EventSubtypes.CardWithdrawalSlot1);
            withdrawal.Value = "120350";

            // The text is discarded; only what the call leaves in km and actuator matters for the
            // withdrawal.
            ConversionfromClassic.EventCommentText(insertion, false, ref km, ref actuator, TimeZoneInfo.Utc);

            // The comment ends with the withdrawal's odometer reading alone, 120350, and not a
            // distance from the insertion.
            Assert.EndsWith(": Km 120350", ConversionfromClassic.EventCommentText(withdrawal, false, ref km, ref actuator, TimeZoneInfo.Utc));
        }

        [Fact]
        public void TheDayViewShowsTheEndOfTheDailyRestThatEndsOnThatDay()
        {
            // Monday 06:00-14:45 and Tuesday from 05:00: 4 h driving, 45 min break, 4 h driving.
            var events = new EventsCollection();
            // Each day gives driving from start to start+4 h, a pause of 0.75 h, driving to
            // start+8.75 h, then a pause. Monday: 06:00–10:00, 10:45–14:45, then rest.
            foreach (var start in new[] { Monday.AddHours(6), Monday.AddDays(1).AddHours(5) })
            {
                events.Add(Ev(start, EventSubtypes.DriverDrive));
                events.Add(Ev(start.AddHours(4), EventSubtypes.DriverPause));
                events.Add(Ev(start.AddHours(4.75), EventSubtypes.DriverDrive));
                events.Add(Ev(start.AddHours(8.75), EventSubtypes.DriverPause));
            }
            events.Sort();
            var rules = new DriverInfringementRules();
            // Rules run over Monday 00:00 to Thursday 00:00 under EU 561/2006 in UTC, so both
            // working days and the rest between them are covered.
            rules.ComputeInfris(events, Monday, Monday.AddDays(3), false, -1, false, new LawSettings(new CommonSettings(), Laws.EU_561_2006), null, true, TimeZoneInfo.Utc);

            var tuesday = ConversionfromClassic.ComputeResttime(rules, Monday.AddDays(1), TimeZoneInfo.Utc);
            Assert.NotNull(tuesday);
            Assert.Equal(Monday.AddDays(1).AddHours(5), tuesday.End);         // Monday 14:45 to Tuesday 05:00
            // Monday has no period that started in the 30 hours before it.
            Assert.Null(ConversionfromClassic.ComputeResttime(rules, Monday, TimeZoneInfo.Utc));
            Assert.Null(ConversionfromClassic.ComputeResttime(null, Monday, TimeZoneInfo.Utc));
        }
        private static DriverDayActivityInfo Activity(int startMinute, int minutes, ActivityDetailFlags flag, EventSubtypes subtype)
        {
            // StartMinute counts from Monday 00:00, so 360 is 06:00 and 570 is 09:30.
            return new DriverDayActivityInfo { StartDay = Monday, StartMinute = startMinute, DurationMinutes = minutes, ActivityDetailFlag = flag,
                SourceEventSubType = subtype, SourceEventType = EventTypes.DriverCard, ShiftInfo = DriverDayShiftItem.InfoFlags.None };
        }

        [Fact]
        public void TheDayBarJoinsEqualActivitiesAndDrawsTimeWithoutCardAsAHatchedUndocumentedPause()
        {
            var bars = ConversionRules.ConvertDriverDayActivityDetails(new List<DriverDayActivityInfo> {
                    Activity(360, 120, ActivityDetailFlags.Drive, EventSubtypes.DriverDrive),
                    Activity(480, 60, ActivityDetailFlags.Work, EventSubtypes.DriverWork),
                    Activity(540, 30, ActivityDetailFlags.Work, EventSubtypes.DriverWork),
                    Activity(570, 30, ActivityDetailFlags.Work, EventSubtypes.CardWithdraw) },
                Monday, new LawSettings(new CommonSettings(), Laws.EU_561_2006), true, true, TimeZoneInfo.Utc);

            // Four activities give three bars: 06:00–08:00 driving, 08:00–09:30 work (two
            // DriverWork runs joined), and 09:30–10:00 from a card withdrawal.
            Assert.Equal(new[] { BarGraphActivityType.Drive, BarGraphActivityType.Work, BarGraphActivityType.NotDocumentedPause }, bars.Select(b => b.ActivityType).ToArray());
            Assert.Equal(TimeSpan.FromMinutes(90), bars[1].Duration);                // 08:00-09:30 as one bar
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), bars[0].ArgbColor);
            Assert.True(bars[2].IsHashed);
            // The stretch with no card is drawn at 40 relative height, hatched and yellow, unlike
            // the red full-height driving bar.
            Assert.Equal(40, bars[2].RelativeHeight);
            Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), bars[2].ArgbColor);
        }

        [Fact]
        public void TwoHoursBetweenTwoDayItemsGiveOneGapFromTheFirstEndToTheNextStart()
        {
            var gaps = ConversionRules.GetDayDataGap(new List<DayData> {
                new DayData { Start = Monday.AddHours(6), End = Monday.AddHours(8) },
                new DayData { Start = Monday.AddHours(10), End = Monday.AddHours(11) } });

            var gap = Assert.Single(gaps);
            // The first item ends at 08:00 and the next starts at 10:00. The gap runs 08:01 to
            // 10:01, so both ends are one minute later.
            Assert.Equal((Monday.AddHours(8).AddMinutes(1), Monday.AddHours(10).AddMinutes(1)), (gap.Start, gap.End));
        }

        [Fact]
        public void ADriverIdSeenAgainKeepsItsColorNumberAndIsNotAddedTwice()
        {
            var map = new List<int>();
            // The number is the ID's place in the list plus one. ID 7 gets 1 and ID 3 gets 2.
            Assert.Equal(1, ConversionRules.GetPersistentColorId(7, map));
            Assert.Equal(2, ConversionRules.GetPersistentColorId(3, map));

            Assert.Equal(1, ConversionRules.GetPersistentColorId(7, map));
            // Asking for 7 again returns its old number and leaves the list at two entries.
            Assert.Equal(new[] { 7, 3 }, map);
        }

        [Fact]
        public void ThePlacesOfADayTakeEventsWithoutGnssDataAndLeaveOtherDaysEventsAsTheyAre()
        {
            var plusTwo = TimeZoneInfo.CreateCustomTimeZone("UTC+2", TimeSpan.FromHours(2), "UTC+2", "UTC+2");
            // Both events carry the same subtype; they differ in day, in Value and in whether they
            // have GNSS data.
            var monday = Ev(Monday.AddHours(6), (EventSubtypes)1536);
            monday.Value = "120;D";
            var tuesday = Ev(Monday.AddDays(1).AddHours(6), (EventSubtypes)1536);
            tuesday.Value = "250;F";
            tuesday.GnssPlaces = new EventGnssPlaces { GnssTime = tuesday.DateTime };

            // The day asked for is Monday in UTC+2. The Tuesday event has GNSS data and falls on
            // another day, so only Monday's is converted.
            var places = ConversionRules.ConvertPlaceEvents(new List<Event> { monday, tuesday }, new GraphicsParams { OfDay = Monday }, plusTwo);

            // The code "D" is the part of the Monday event's Value after the semicolon.
            Assert.Equal("D", Assert.Single(places).Code);
            // The Tuesday event's GNSS time is not shifted into the UTC+2 zone.
            Assert.Equal(tuesday.DateTime, tuesday.GnssPlaces.GnssTime);
        }

        [Fact]
        public void AManualPauseAfterTheStartOfAUsagePeriodInTheUserZoneLastsToTheEndOfTheDay()
        {
            var settings = new CommonSettings();
            settings.PaneUser.TimeZone = "Etc/GMT-2";                        // UTC+2
            var pause = Ev(Monday.AddHours(7), EventSubtypes.ManualFunctionEntryExitPause);   // 09:00 user time
            // The usage period starts at 08:00 user time, which is 06:00 UTC. The pause at 07:00
            // UTC is 09:00 user time and falls after it.
            var day = new DayDataCollection { DayUsagePeriods = new List<DayUsagePeriods> { new DayUsagePeriods { Start = Monday.AddHours(8), StartUtc = Monday.AddHours(6) } } };

            ConversionRules.ConvertAndFillEvents(day, new EventsCollection { pause }, Monday, settings, GaltaFen.DataContract.CommonProperties.DriverVehicle.Driver);

            var item = Assert.Single(day.DayManualPause);
            // The pause starts at 09:00, in user time, and runs to Monday 23:59:59, the last
            // second of the day.
            Assert.Equal((Monday.AddHours(9), Monday.AddDays(1).AddSeconds(-1)), (item.Start, item.End));
        }

        [Fact]
        public void DayEventsInUserTimeBecomeEventsInUtc()
        {
            var plusTwo = TimeZoneInfo.CreateCustomTimeZone("UTC+2", TimeSpan.FromHours(2), "UTC+2", "UTC+2");

            var events = ConversionRules.ConvertToEvents(new List<DayEvents> { new DayEvents { Start = new DateTime(2024, 3, 4, 8, 0, 0) } }, plusTwo);

            // 08:00 in UTC+2 becomes 06:00 UTC.
            Assert.Equal(Monday.AddHours(6), Assert.Single(events).DateTime);
        }
    }
}
