/*
 * Lays out report pages and runs the print job for both the printer and the PDF output.
 * PreparePrint builds one adapter, and the subclass constructor calls InitPrinter. InitPrinter
 * fills PageBounds and PrintBounds in units of _dpi dots per inch from the print settings. Print
 * then calls InnerPrint, which in the subclasses hands each page to the Illustrator callback until
 * the callback returns false. Close finishes the output and disposes the adapter. Settings are
 * read per view through _settingsTrailerNumber and fall back to the general printer settings;
 * DrawHeaderFooter also sets the band height that BodyBounds subtracts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.ServiceProcess;
using System.Windows.Forms;

using DradeVik.Resources;
using DradeVik.Windows.Forms;
using DradeVik.Tplus;
using DradeVik.Tplus.Utils;
using TachoPlus.Properties;

namespace Dradevik.Tplus.Printing
{
    /// <summary>
    ///     Base class for printing to a printer or a PDF file
    /// </summary>
    internal class PrinterAdapter : IDisposable
    {
        /// <summary>
        /// Millimetres per inch: a millimetre value divided by it gives inches, as in Pdfpaper.
        /// </summary>
        protected const float MmPerInch = 25.4f;
        protected const float Inch2Mm = 25.4f;
        /// <summary>A4 paper size in inches</summary>
        protected static readonly SizeF Pdfpaper = new SizeF(210f / MmPerInch, 297f / MmPerInch);

        ///<summary>Paperformat</summary>
        internal enum PageOrientation
        {
            /// <summary>
            /// Reads landscape from the per-view setting, with the general printer setting as its
            /// default.
            /// </summary>
            fromSettings,
            portrait,
            landscape
        }

        protected PageOrientation _orientation;
        /// <summary>
        /// Dots per inch of the layout coordinate system; all bounds in this class and everything
        /// the Illustrator draws use these units.
        /// </summary>
        protected float _dpi = 100;
        protected string _settingsTrailer = "";
        /// <summary>
        /// Settings key without the "_view" suffix, so "3_view" becomes "3" and both forms read the
        /// same stored per-view settings.
        /// </summary>
        protected string _settingsTrailerNumber { get { return _settingsTrailer.Replace("_view", ""); } }
        /// <summary>
        /// Set only by the subclasses' InitPrinter, once a usable destination exists. InnerPrint
        /// does nothing while it is false, and Dispose clears it.
        /// </summary>
        protected bool _isValid = false;
        /// <summary>
        /// Fallback folder for the PDF save dialog when neither the export directory nor the stored
        /// folder gives an existing folder.
        /// </summary>
        internal static string InitialSavePath { get; set; }
        internal bool Autolaunch { get { return _autolaunch; } set { _autolaunch = value; } }
        internal bool IsValid { get { return _isValid; } }
        private Illustrator _illustrator;
        /// <summary>The callback method that does the actual drawing</summary>
        internal Illustrator Illustrator { get { return _illustrator; } set { _illustrator = value; } }
        protected bool _autolaunch = true;
        public string Destination { get; protected set; } // Printer (empty=default) or PDF-File
        /// <summary>Location and size of the media</summary>
        protected Rectangle _pageBounds = new Rectangle(0, 0, 840, 1100);
        internal Rectangle PageBounds { get { return _pageBounds; } }
        /// <summary>Printable area: Location and size relative to the PageBounds</summary>
        protected Rectangle _printBounds = new Rectangle(0, 0, 800, 1000);
        /// <summary>Printable area: Location and size relative to the PageBounds</summary>
        internal Rectangle PrintBounds { get { return _printBounds; } set { _printBounds = value; } }

        /// <summary>Printable area without header and footer</summary>
        internal Rectangle BodyBounds { get { return new Rectangle(_printBounds.X, _printBounds.Y + _headerHeight, _printBounds.Width, _printBounds.Height - 2 * _headerHeight); } }
        /// <summary>
        /// Stays 0 until DrawHeaderFooter runs, so until then BodyBounds equals PrintBounds.
        /// </summary>
        protected int _headerHeight = 0;
        protected PrinterStatusDialog2 _statusDialog;
        /// <summary>
        /// Created on first access with a 1 of 1 range and abort enabled. The subclasses only show
        /// the dialog and check Abort when it exists; PreparePrint creates it through
        /// StartProgress.
        /// </summary>
        internal PrinterStatusDialog2 StatusDialog
        {
            get
            {
                if (_statusDialog == null)
                {
                    _statusDialog = new PrinterStatusDialog2(1, 1);
                    _statusDialog.AllowAbort = true;
                }
                return _statusDialog;
            }
        }
        /// <summary>
        /// Sets both range values of the dialog to the expected page count, creating the dialog if
        /// needed.
        /// </summary>
        internal void StartProgress(int totPages)
        {
            StatusDialog.setMax(totPages, totPages);
        }
        /// <summary>
        /// When set, errors go to trace output instead of a message box. The PDF adapter then also
        /// skips its status dialog and does not open the finished file.
        /// </summary>
        private bool _quiet = false;
        public bool Quiet { get { return _quiet; } set { _quiet = value; } }
        public bool CyrillicFont { get; set; }
        /// <summary>
        ///   constructor
        /// </summary>
        /// <param name="illustrator"></param>
        /// <param name="orientation"></param>
        /// <param name="settingsTrailer"></param>
        /// <param name="destination"></param>
        /// <param name="currentDpi"></param>
        protected PrinterAdapter(Illustrator illustrator, PageOrientation orientation, string settingsTrailer, string destination, float currentDpi = 96, bool cyrillicFont = false)
        {
            // A null callback is replaced by TestIllustrate, which draws the page, print and clip
            // rectangles on a single page.
            if (illustrator == null)
                illustrator = new Illustrator(TestIllustrate);

            // A null trailer becomes empty, so the string operations in _settingsTrailerNumber and
            // LoadPrinterName can run.
            if (settingsTrailer == null)
                settingsTrailer = "";
            // The base constructor leaves the bounds at their defaults; each subclass constructor
            // calls InitPrinter afterwards, once these fields are set.
            _illustrator = illustrator;
            _orientation = orientation;
            _settingsTrailer = settingsTrailer;
            Destination = destination;
            _dpi = currentDpi;

            CyrillicFont = cyrillicFont;
        }

        /// <summary>
        /// The finaliser path only clears _isValid and marks the object disposed; it does not touch
        /// the dialog.
        /// </summary>
        ~PrinterAdapter()
        {
            Dispose(false);
        }

        /// <summary>True while printing</summary>
        bool _printing = false;
        /// <summary>Drucke</summary>
        internal bool Print()
        {
            // A nested call while InnerPrint is still running returns false at once.
            if (_printing)
                return false;
            _printing = true;
            bool canceled = false;
            try
            {
                // Passes on InnerPrint's result: the subclasses return true once their print loop
                // has run and false when the adapter is not valid. An exception is reported and
                // leaves the result false.
                canceled = InnerPrint();
            }
            catch (Exception ex)
            {
                if (Quiet)
                    System.Diagnostics.Trace.WriteLine(TextResources.GetText("Err_Printing", "Fehler beim Drucken {0}", ex.Message));
                else MessageBoxEx.Show(TextResources.GetText("Err_Printing", "Fehler beim Drucken {0}", ex.Message));
            }
            finally
            {
                _printing = false;
            }
            return canceled;
        }

        internal virtual void Close()
        {
            Dispose();
        }

        /// <summary>True after disposion</summary>
        private bool _disposed = false;
        /// <summary>Finalisieren Sie Ressourcen</summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless, because both the static Close and
            // PrinterAdapterPdfSharp.Close end in Dispose on the same adapter.
            if (!_disposed)
            {
                _isValid = false;
                // The dialog and the callback are released only on an explicit Dispose, and only
                // if a dialog was created.
                if (disposing && (_statusDialog != null))
                {
                    _statusDialog.Dispose();
                    _statusDialog = null;
                    this.Illustrator = null;
                }

                _disposed = true;
            }
        }

        /// <summary>Finalisieren Sie Ressourcen</summary>
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Resolves the six header and footer texts and then draws them. Each text is read from the
        /// per-view settings first. An empty result falls back to the general printer settings with
        /// a placeholder default such as "[datetime]" or "[title]". The replacer delegate is
        /// applied to every text before drawing, and a compilation flag swaps several texts for
        /// fixed ones.
        /// </summary>
        internal void DrawHeaderFooter(PGraphics graph, Font font, PlaceholderReplacer replacer)
        {
            // Without a font, a regular 7-point font in the default font family is used.
            bool ownFont = font == null;
            if (font == null)
                font = new Font(MainProperties.DefaultFontName, 7.0f, FontStyle.Regular);

            // Construct the Header/Footer
            string hl = MainProperties.GSetting.PanePrintView.GetHeaderLeft(_settingsTrailerNumber, "");
            if (hl == "")
                hl = MainProperties.GSetting.PanePrinter.GetHeaderLeft("[datetime]");

            if (CompilationFlags.IsFreeDriver)
                hl = "www.vendor.example - " + TextResources.GetText("FD_CustomerSlogan", "Sicher ist Sicher!");

            string hm = MainProperties.GSetting.PanePrintView.GetHeaderMiddle(_settingsTrailerNumber, "");
            if (hm == "")
                hm = MainProperties.GSetting.PanePrinter.GetHeaderMiddle("");
            string hr = MainProperties.GSetting.PanePrintView.GetHeaderRight(_settingsTrailerNumber, "");
            if (hr == "")
                hr = MainProperties.GSetting.PanePrinter.GetHeaderRight("[title]");

            string fl = MainProperties.GSetting.PanePrintView.GetFooterLeft(_settingsTrailerNumber, "");
            if (fl == "")
                fl = MainProperties.GSetting.PanePrinter.GetFooterLeft("[datetime]");

            if (CompilationFlags.IsFreeDriver)
                fl = "TachoPlus FreeDriver";

            string fm = MainProperties.GSetting.PanePrintView.GetFooterMiddle(_settingsTrailerNumber, "");
            if (fm == "")
                fm = MainProperties.GSetting.PanePrinter.FooterMiddle;

            if (CompilationFlags.IsFreeDriver)
                fm = TextResources.GetText("FD_CustomerLine", "Tachographenauswertung");

            string fr = MainProperties.GSetting.PanePrintView.GetFooterRight(_settingsTrailerNumber, "");
            // The right footer falls back twice: first to the general setting with a page-number
            // default, then to a fixed text if that is also empty.
            if (fr == "")
                fr = MainProperties.GSetting.PanePrinter.GetFooterRight(TextResources.GetText("PageWithNumbers", "Seite [page]"));
            if (fr == "")
                fr = "www.vendor.example";

            if (CompilationFlags.IsFreeDriver)
                fr = "www.vendor.example";

            DrawHeaderFooter(graph, font, Color.Black, replacer(hl), replacer(hm), replacer(hr), replacer(fl), replacer(fm), replacer(fr));
            if (ownFont)
                font.Dispose();
        }
        /// <summary>
        /// Draws three texts along the top of PrintBounds and three along its bottom: left-aligned,
        /// centred and right-aligned.
        /// </summary>
        internal void DrawHeaderFooter(PGraphics graph, Font font, Color color, string hl, string hm, string hr, string fl, string fm, string fr)
        {
            // The band is two font lines plus one dot, e.g. 1 + 2 * 12 = 25 for a 12-dot font.
            // BodyBounds removes it at the top and again at the bottom.
            _headerHeight = 1 + font.Height * 2;

            Brush brush = new SolidBrush(color);
            float x, y;

            // header
            x = _printBounds.X;
            y = _printBounds.Y;
            graph.DrawString(hl, font, brush, x, y);
            // Centres the middle text: X 39, width 748 and a text 100 wide give 39 + 374 - 50 =
            // 363.
            x = x + _printBounds.Width / 2 - graph.MeasureString(hm, font).Width / 2.0f;
            graph.DrawString(hm, font, brush, x, y);

            // The right text ends exactly at the right edge of the print bounds.
            x = _printBounds.Right - graph.MeasureString(hr, font).Width;
            graph.DrawString(hr, font, brush, x, y);

            // footer
            x = _printBounds.X;
            // The footer line sits one font height above the bottom of the print bounds.
            y = _printBounds.Bottom - font.Height;
            graph.DrawString(fl, font, brush, x, y);
            x = x + _printBounds.Width / 2 - graph.MeasureString(fm, font).Width / 2.0f;
            graph.DrawString(fm, font, brush, x, y);

            x = _printBounds.Right - graph.MeasureString(fr, font).Width;
            graph.DrawString(fr, font, brush, x, y);
            brush.Dispose();
        }

        /// <summary>
        /// Builds one adapter for the chosen output and sizes the progress dialog. A PDF adapter is
        /// kept only when its setup produced a valid destination, so a cancelled save dialog yields
        /// null. A printer adapter is always kept and later reports failure through InnerPrint
        /// returning false.
        /// </summary>
        internal static List<PrinterAdapter> PreparePrint(Illustrator illustrator, PageOrientation orientation, bool toPdf, string settingsTrailer,
            string destination, float currentDpi = 96, int documentHeightOrPages = 0, bool ? autolaunch = null, bool quiet = false, string pdfTitle = null)
        {
            List<PrinterAdapter> pas = new List<PrinterAdapter>();
            if (toPdf)
            {
                PrinterAdapterPdfSharp pa = new PrinterAdapterPdfSharp(illustrator, orientation, settingsTrailer, destination,
                    currentDpi, FleetProperties.IsCurrentCultureInfoCyrillic(), pdfTitle);
                // A null autolaunch takes the export autostart setting.
                pa.Autolaunch = autolaunch ?? MainProperties.GSetting.PanePrinter.ExportAutostart;
                pa.Quiet = quiet;
                if (pa.IsValid)
                    pas.Add(pa);
            }
            else
                pas.Add(new PrinterAdapterWin(illustrator,
                  orientation, settingsTrailer, destination, currentDpi, FleetProperties.IsCurrentCultureInfoCyrillic()));

            if (pas.Count > 0)
            {
                int pagesCount = documentHeightOrPages;
                // Values above 400 are treated as a document height in dots and converted to
                // pages: 2500 with a print height of 1000 gives 2500 / 1000 + 1 = 3. Smaller
                // values are used as the page count directly, and the conditional avoids dividing
                // by zero.
                if (documentHeightOrPages > 400)
                    pagesCount = documentHeightOrPages / (pas[0].PrintBounds.Height > 0 ? pas[0].PrintBounds.Height : 1) + 1;
                pas[0].StartProgress(pagesCount);
                return pas;
            }
            return null;
        }

        /// <summary>
        /// </summary>
        /// <param name="pas"></param>
        internal static bool Print(List<PrinterAdapter> pas, string statusLabel = null, Illustrator illustrator = null)
        {
            bool cancelled = false;
            foreach (PrinterAdapter pa in pas)
            {
                if (!String.IsNullOrWhiteSpace(statusLabel))
                    pa.StatusDialog.LabelInfo = statusLabel;
                if (illustrator != null)
                    pa.Illustrator = illustrator;
                cancelled |= pa.Print();
            }
            return cancelled;
        }

        /// <summary>
        /// Finishes each adapter. The PDF adapter writes its file, or fills the byte array when
        /// printedToBinary is not null; the others just dispose. The Dispose call afterwards does
        /// nothing for an adapter its Close already disposed.
        /// </summary>
        internal static void Close(List<PrinterAdapter> pas, ref byte[] printedToBinary)
        {
            foreach (PrinterAdapter pa in pas)
            {
                if (pa is PrinterAdapterPdfSharp)
                    ((PrinterAdapterPdfSharp)pa).Close(ref printedToBinary);
                else
                    pa.Close();

                pa.Dispose();
            }
        }

        /// <summary>
        /// No byte array is requested, so a PDF adapter saves to its file.
        /// </summary>
        internal static void Close(List<PrinterAdapter> pas)
        {
            byte[] printedToBinary = null;
            Close(pas, ref printedToBinary);
        }

        /// <summary>
        /// Baut ein Document zusammen auf Basis der übergebenen Werte. 
        /// </summary>
        /// <param name="illustrator">Die zu druckenden Daten</param>
        /// <param name="settingsTrailer"></param>
        /// <param name="destination">Soll auf PDF gedruckt werden, PDF-Dateiname, leer gibt Dialog</param>
        internal static void PrintDocument(Illustrator illustrator, PageOrientation orientation, bool toPdf, string settingsTrailer,
            string destination, ref byte[] outputToByteArray, float currentDpi = 96, int documentHeight = 0, bool ? autolaunch = null, bool quiet = false, string titlePdf = null)
        {
            // A null or empty list, for example after a cancelled save dialog, prints nothing. A
            // non-null outputToByteArray, whatever its length, asks for the PDF in memory, and the
            // array is replaced by the saved document.
            List<PrinterAdapter> pas = PreparePrint(illustrator, orientation, toPdf, settingsTrailer, destination,
                    currentDpi, documentHeight, autolaunch, quiet, titlePdf);
            if (pas != null && pas.Count > 0)
            {
                Print(pas);
                if (outputToByteArray != null)
                    Close(pas, ref outputToByteArray);
                else
                    Close(pas);
            }
        }
        /// <summary>
        /// Overload without byte output, so PDF output always goes to the file.
        /// </summary>
        public static void PrintDocument(Illustrator illustrator, PageOrientation orientation, bool toPdf, string settingsTrailer, string destination, 
            float currentDpi = 96, int documentHeight = 0, bool? autolaunch = null, bool quiet = false, string titlePdf = null)
        {
            byte[] outputToByteArray = null;
            PrintDocument(illustrator, orientation, toPdf, settingsTrailer, destination, ref outputToByteArray, currentDpi, documentHeight, autolaunch, quiet, titlePdf);
        }

        /// <summary>
        ///   initialize printer
        /// </summary>
        protected virtual void InitPrinter()
        {
            // Lays the page out as A4 at _dpi: at 100 dpi, 210 / 25.4 * 100 gives 826 dots wide
            // and 297 / 25.4 * 100 gives 1169 high. Landscape swaps the two.
            if (LoadLandscape())
                _pageBounds = new Rectangle(0, 0, (int)(Pdfpaper.Height * _dpi), (int)(Pdfpaper.Width * _dpi));
            else
                _pageBounds = new Rectangle(0, 0, (int)(Pdfpaper.Width * _dpi), (int)(Pdfpaper.Height * _dpi));

            // The print bounds are the page minus the margins, e.g. 39-dot margins on both sides
            // turn a width of 826 into 748.
            Margins m = LoadMargins();
            _printBounds = new Rectangle(m.Left, m.Top, _pageBounds.Width - m.Left - m.Right, _pageBounds.Height - m.Top - m.Bottom);
        }

        /// <summary>
        /// The base version prints nothing and reports false; the subclasses run the actual page
        /// loop.
        /// </summary>
        protected virtual bool InnerPrint() { return false; }

        protected Rectangle Scale(RectangleF r, float by)
        {
            return Rectangle.Round(ScaleF(r, by));
        }

        /// <summary>
        /// Multiplies each component and truncates it toward zero through the int cast, so Scale
        /// has no fraction left to round: 827 scaled by 100 / 96 (861.46) becomes 861.
        /// </summary>
        protected RectangleF ScaleF(RectangleF r, float by)
        {
            return new RectangleF((int)(r.X * by), (int)(r.Y * by), (int)(r.Width * by), (int)(r.Height * by));
        }

        /// <summary>
        /// The stored printer index is 1-based into the installed printers, so 2 picks the second
        /// one. An index of 0, the per-view default of -1, or one past the list throws inside the
        /// try and yields an empty name. PrinterAdapterWin answers an empty name with the print
        /// dialog.
        /// </summary>
        protected string LoadPrinterName()
        {
            int Index;
            if (_settingsTrailer != "")
                Index = MainProperties.GSetting.PanePrintView.GetSelectedPrinter_idx(_settingsTrailerNumber,
                  -1);
            else
                Index = MainProperties.GSetting.PanePrinter.SelectedPrinter_idx;

            try
            {
                return PrinterSettings.InstalledPrinters[Index - 1];
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// An explicit portrait or landscape wins. fromSettings reads the per-view value, with the
        /// general landscape setting as its default.
        /// </summary>
        protected bool LoadLandscape()
        {
            switch (_orientation)
            {
                case PageOrientation.fromSettings:
                    return MainProperties.GSetting.PanePrintView.GetLandscape(_settingsTrailerNumber,
                      MainProperties.GSetting.PanePrinter.Landscape);
                case PageOrientation.portrait:
                    return false;
                case PageOrientation.landscape:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Colour is the negation of the stored PrintSW value, which is read per view with the
        /// general value as its default.
        /// </summary>
        protected bool LoadColor()
        {
            return !MainProperties.GSetting.PanePrintView.GetPrintSW(_settingsTrailerNumber,
              MainProperties.GSetting.PanePrinter.PrintSW);
        }

        /// <summary>
        /// Unless a scale is given, border settings are multiplied by dots per millimetre (_dpi /
        /// 25.4) and truncated, so 10 at 100 dpi gives 39 dots. A scale of 0 selects this default.
        /// </summary>
        protected Margins LoadMargins(float scale = 0)
        {
            if (scale == 0) scale = _dpi / MmPerInch;
            return new Margins(
              (int)(scale * MainProperties.GSetting.PanePrintView.GetBorderLeft(_settingsTrailerNumber, MainProperties.GSetting.PanePrinter.BorderLeft)),
              (int)(scale * MainProperties.GSetting.PanePrintView.GetBorderRight(_settingsTrailerNumber, MainProperties.GSetting.PanePrinter.BorderRight)),
              (int)(scale * MainProperties.GSetting.PanePrintView.GetBorderTop(_settingsTrailerNumber, MainProperties.GSetting.PanePrinter.BorderTop)),
              (int)(scale * MainProperties.GSetting.PanePrintView.GetBorderBottom(_settingsTrailerNumber, MainProperties.GSetting.PanePrinter.BorderBottom)));
        }

        /// <summary>
        /// Default callback: draws PageBounds in black, PrintBounds in red and the visible clip in
        /// green. It returns false, so only one page is produced.
        /// </summary>
        protected bool TestIllustrate(PGraphics graph, object sender)
        {
            PrinterAdapter pa = sender as PrinterAdapter;
            if (pa == null) return false;

            TestDraw(graph, pa.PageBounds, Brushes.Black);
            TestDraw(graph, pa.PrintBounds, Brushes.Red);
            TestDraw(graph, new Rectangle((int)graph.VisibleClipBounds.X, (int)graph.VisibleClipBounds.Y,
                          (int)graph.VisibleClipBounds.Width, (int)graph.VisibleClipBounds.Height), Brushes.Green);
            return false;
        }

        /// <summary>
        /// Draws the rectangle inset by 100, 10, 2 and 0 dots, labelling each with its own
        /// coordinates at its top-left corner.
        /// </summary>
        private void TestDraw(PGraphics graph, Rectangle r, Brush b)
        {
            Pen pen = new Pen(b);
            Font font = new Font("Arial", 9);
            Rectangle r2 = shrink(r, 100);
            graph.DrawRectangle(pen, r2);
            graph.DrawString(r2.ToString(), font, b, r2.X + 1, r2.Y + 1);
            r2 = shrink(r, 10);
            graph.DrawRectangle(pen, r2);
            graph.DrawString(r2.ToString(), font, b, r2.X + 1, r2.Y + 1);
            r2 = shrink(r, 2);
            graph.DrawRectangle(pen, r2);
            graph.DrawString(r2.ToString(), font, b, r2.X + 1, r2.Y + 1);
            r2 = r;
            graph.DrawRectangle(pen, r2);
            graph.DrawString(r2.ToString(), font, b, r2.X + 1, r2.Y + 1);
            pen.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// Insets all four sides by the given amount. An inset larger than half the size gives a
        /// negative width or height.
        /// </summary>
        Rectangle shrink(Rectangle r, int by)
        {
            return new Rectangle(r.X + by, r.Y + by, r.Width - 2 * by, r.Height - 2 * by);
        }
    }
}
