/*
 * Reproduces the main window's PDF export outside the form. It sets the free-edition and silent
 * flags, writes a Gen1 test card to a temporary file, parses it with TransFile, and builds
 * DriverRules and an Illustrator as the day view does. A page callback then goes to the internal
 * PrinterAdapter.PrintDocument, which writes the PDF. The callback is called once per page and
 * returns true while days remain; pageCounter, printerLines and printerDate carry the progress
 * from one call to the next. The PDF is read back with PdfSharp, and each page's content stream is
 * searched for the notice and the holder's name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Utils;
using TachoPlus.Parser;
using DradeVik.Resources;
using Dradevik.Tplus.Printing;
using GaltaFen.DataContract.DayGraphics;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using TachoPlus.Infringements;
using TachoPlus.Personal;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using Xunit;
using Illustrator = TachoPlus.Personal.Illustrator;
using PageIllustrator = Dradevik.Tplus.Printing.Illustrator;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window's PDF export (019): FormPersonal2.PrintDocument(true, path, …) → PrinterAdapter.PrintDocument
    /// → PrinterAdapterPdfSharp + SharpPGraphics, with a page callback that draws what the form's Illustrate draws
    /// for the day view. The printing layer is internal: it is reached by reflection.
    /// </summary>
    [Collection("WinForms")]
    public class PdfExportTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Unlike MainWindow.Call, the type is given explicitly, so base-type methods can be called
        /// on a subclass instance, and Single demands exactly one matching overload without by-ref
        /// parameters. A null target calls a static method.
        /// </summary>
        private static object Call(Type type, object target, string name, params object[] args)
        {
            try
            {
                return type.GetMethods(Any).Single(m => m.Name == name && m.GetParameters().Length == args.Length
                    && !m.GetParameters().Any(p => p.ParameterType.IsByRef)).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Reads properties only, on the runtime type.
        /// </summary>
        private static T Get<T>(object target, string name) => (T)target.GetType().GetProperty(name, Any).GetValue(target);

        [Fact]
        public void DayViewOfAGen1CardPrintsToAPdfWithTheFreeEditionNoticeOnEveryPage()
        {
            // As Main for the free edition and the -pdf batch run (silent: errors go to the trace, no dialogs).
            CompilationFlags.IsFreeDriver = true;
            FleetProperties.SilentMode = true;
            string dir = Path.Combine(Path.GetTempPath(), "tp-pdf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string card = Path.Combine(dir, "C_20230314_1200_E_Mustermann_DF00000123456001.DDD");
            File.WriteAllBytes(card, ParserTests.Card(false));

            // LoadFile / ScanFile
            var tf = new TransFile();
            tf.ParseFile(card, MainProperties.GetCurrentParserSettings(false));
            ScanData scan = tf.ScanData;
            EventsCollection events = scan.Events;
            // Sorted before the cursor moves below read the first and last events.
            events.Sort();

            // InitViewMode(ViewModes.Leaves), the form's first view
            ViewModes vm = ViewModes.Leaves;
            // Opens the date range fully so that no event is filtered out by date.
            events._fromDate = DateTime.MinValue; events._toDate = DateTime.MaxValue;
            // MoveFirst then GetNext yields the first event, and MoveLast then GetPrevious the
            // last; their times bound the rules and the drawn range.
            events.MoveFirst(null); Event first = events.GetNext();
            events.MoveLast(null); Event last = events.GetPrevious();
            var rules = new DriverRules(MainProperties.ToCommonProperties(0), events, first.DateTime, last.DateTime, false, -1L, false, null);
            var illu = new Illustrator(96, rules, new PanelSpots(), new PanelSpots(), new PanelSpots(), vm, rules.DriveActivities);
            illu.CardLast = last.DateTime;
            // The day count comes from the layout settings, "14" when unset; a failed TryParse
            // leaves 0, which the next line turns back into 14.
            int.TryParse(MainProperties.GSetting.PaneLayoutView.GetShowDayCount((int)vm, "14"), out illu.NumberOfDays);
            if (illu.NumberOfDays == 0) illu.NumberOfDays = 14;
            illu.CardName = scan.Drivers[0].CardName;
            illu.CardIdentNb = scan.Drivers[0].Actuator.CurrentIdentification.IdentificationStr;
            // Only activity subtypes are drawn; MoveFirst resets the cursor after the filter
            // changes.
            events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
            events.MoveFirst(null);
            illu.CardFirst = first.DateTime;

            // Illustrate, print mode, day view: header/footer and notice on each page, the header on the first,
            // then one day graphic a day from the shown date backwards, a new page when one no longer fits.
            int pageCounter = 0, printerLines = 0;
            // Keeps only the date of the last event, by formatting and parsing in the current
            // culture; days are drawn from there backwards.
            DateTime printerDate = DateTime.Parse(string.Format("{0:d}", last.DateTime)); // anzDatum
            PageIllustrator illustrate = (graph, sender) =>
            {
                // The sender is a subclass of the adapter; Quiet and DrawHeaderFooter are found on
                // its base type.
                Type adapterType = sender.GetType().BaseType;
                adapterType.GetProperty("Quiet").SetValue(sender, FleetProperties.SilentMode || MainProperties.IfWebservice);
                // Page numbers are one-based: pageCounter 0 prints "1".
                var keywords = new PrinterKeywords { Page = (pageCounter + 1).ToString(), Title = illu.Title(vm), Name = illu.CardName, Cardname = illu.CardName, Cardid = illu.CardIdentNb };
                Call(adapterType, sender, "DrawHeaderFooter", graph, null, new PlaceholderReplacer(t => t.FormatWith(keywords)));
                Rectangle r = Get<Rectangle>(sender, "BodyBounds");
                // The body's bottom is taken before r is moved down by the notice lines.
                int bottom = r.Bottom;
                var notice = new Font(MainProperties.DefaultFontName, 14, FontStyle.Bold);
                graph.DrawString(TextResources.GetText(2982, "Diese Auswertung wurde mit TachoPlus FreeDriver erstellt (kostenfreie Version)"), notice, Brushes.Red, r.X, r.Y + 2);
                // Each notice line moves the drawing area down by the font height plus 5 px.
                r.Y += (int)notice.GetHeight() + 5;
                graph.DrawString(TextResources.GetText(2983, "Mehr Informationen über TachoPlus unter www.vendor.example"), notice, Brushes.Red, r.X, r.Y + 2);
                r.Y += (int)notice.GetHeight() + 5;
                illu.InitFontsAndFontSizeFactor(graph, true);
                r.X += 5; r.Y += 2; r.Width -= 10;
                illu.SetPos(r.Y, r.Width);
                illu.SetLeftBorder(r.X, r.Width);
                // The header is drawn only on the first page.
                if (pageCounter == 0)
                    Call(typeof(Illustrator), illu, "Header", graph, vm, true, scan.DateFirst, scan.DateLast, true);
                // printerLines is not reset per page, so each call resumes at the day that did not
                // fit before.
                for (; printerLines < illu.NumberOfDays; printerLines++, printerDate = printerDate.AddDays(-1))
                {
                    // Each day reserves 170 px; when that no longer fits, the callback asks for
                    // another page. printerDate is left unchanged, so the same day starts that
                    // page.
                    if (bottom < illu.pos.Y + 170) { pageCounter++; return true; }
                    Call(typeof(Illustrator), illu, "DaysGraphic", graph, printerDate, DateTime.MinValue, DateTime.MinValue, vm, true, events, false);
                    illu.pos.Y += 5;
                }
                // All days drawn: the counter is reset and false ends the document. printerLines
                // stays at the count, so a further call would draw nothing.
                pageCounter = 0;
                return false;
            };

            string pdf = Path.Combine(dir, "Mustermann.pdf");
            Type printerAdapter = typeof(PGraphics).Assembly.GetType("Dradevik.Tplus.Printing.PrinterAdapter");
            // The enum value 0 of the internal nested PageOrientation type, built with
            // Enum.ToObject because the type cannot be named.
            object fromSettings = Enum.ToObject(printerAdapter.GetNestedType("PageOrientation", Any), 0);
            Call(printerAdapter, null, "PrintDocument", illustrate, fromSettings, true, "_view" + (int)vm, pdf, 96f, 0, (bool?)false, false, null);

            // Import mode lets the page contents be read.
            PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import);
            // 14 days of 170 px do not fit one page; each page carries the notice (drawn word by word), the first the card holder.
            Assert.True(doc.PageCount >= 2);
            // Each content element is a reference to a stream dictionary; the unfiltered streams
            // are decoded as Windows-1252 and joined into one string per page.
            string[] pages = doc.Pages.Cast<PdfPage>().Select(page => string.Concat(page.Contents.Elements.Select(e => Encoding.GetEncoding(1252).GetString(
                ((PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)e).Value).Stream.UnfilteredValue)))).ToArray();
            // The notice is drawn word by word, so "(FreeDriver) Tj" is looked for after the
            // notice's first word. Substring throws if that word is missing from a page.
            Assert.All(pages, content => Assert.Contains("(FreeDriver) Tj", content.Substring(content.IndexOf("(Diese) Tj"))));
            // Only the first page must carry the holder's surname, drawn with its comma.
            Assert.Contains("(Mustermann,) Tj", pages[0]);
        }
    }
}
