/*
 * Sends report pages to a Windows printer through a PrintDocument. The constructor's InitPrinter
 * resolves the printer from the destination, the stored selection or a print dialog, and applies
 * orientation and colour. It derives PageBounds and PrintBounds in _dpi units from the printer's
 * page size and printable area; the adapter is valid only if all of this succeeds. InnerPrint
 * starts the job, and the PrintPage handler asks the Illustrator for each page until no more pages
 * follow or the user aborts.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ServiceProcess;
using System.Windows.Forms;

using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;

namespace Dradevik.Tplus.Printing
{
    /// <summary>
    ///     Prints to a Windows printer
    /// </summary>
    internal sealed class PrinterAdapterWin : PrinterAdapter
    {
        /// <summary>
        /// Shared by all instances: the printer last picked in the print dialog. It is first filled
        /// with the default printer's name and preselected the next time the dialog opens.
        /// </summary>
        private static string _lastPrinter = "";

        /// <summary>
        /// Reference resolution for the page values read from PageSettings. Bounds are scaled by
        /// _dpi / _winDpi, and drawing by the inverse.
        /// </summary>
        private const float _winDpi = 96.0f;
        private PrintDocument _printDocument;

        internal PrinterAdapterWin(Illustrator illustrator, PageOrientation orientation, string settingsTrailer,
            string destination, float currentDpi = 96, bool cyrillicFont = false)
            : base(illustrator, orientation, settingsTrailer, destination, currentDpi, cyrillicFont)
        {
            InitPrinter();
        }
        /// <summary>
        ///     initialize printer
        /// </summary>
        protected override void InitPrinter()
        {
            _isValid = false;
            _printDocument = new PrintDocument();
            // StandardPrintController prints without the framework's own progress window; the
            // status dialog shows progress instead.
            _printDocument.PrintController = new StandardPrintController();
            if (_lastPrinter == "")
                _lastPrinter = _printDocument.PrinterSettings.PrinterName;

            if (String.IsNullOrEmpty(Destination))
                Destination = LoadPrinterName();

            if ((Destination != null) && (Destination.Length > 0))
                _printDocument.PrinterSettings.PrinterName = Destination;

            // An empty name or an invalid printer leads to the print dialog, but only while the
            // spooler service runs. Cancelling, or a stopped spooler, returns with the adapter
            // still invalid.
            if ((Destination.Length == 0) || !_printDocument.PrinterSettings.IsValid)
            {
                if (CheckSpoolerServiceRunning())
                {
                    PrintDialog pfd = new PrintDialog();
                    // The dialog edits the document's own PrinterSettings object, so setting the
                    // name to _lastPrinter preselects that printer in the dialog.
                    pfd.PrinterSettings = _printDocument.PrinterSettings;
                    _printDocument.PrinterSettings.PrinterName = _lastPrinter; // already installed Printer
                    if (pfd.ShowDialog() == DialogResult.OK)
                    {
                        _lastPrinter = Destination = pfd.PrinterSettings.PrinterName;
                        _printDocument.PrinterSettings.PrinterName = Destination;
                    }
                    else
                        return;
                }
                else
                    return;
            }

            if (!_printDocument.PrinterSettings.IsValid)
            {
                MessageBoxEx.Show(
                    TextResources.GetText("ErrSelectingPrinter", "Fehler beim Auswählen des Druckers {0}", Destination),
                    TextResources.GetText("Drucken", "Drucken", Destination), MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            _printDocument.PrintPage += _printDocument_PrintPage;

            _printDocument.DefaultPageSettings.Landscape = LoadLandscape();
            _printDocument.DefaultPageSettings.Color = LoadColor();

            // Zero margins, the printable area limits the print bounds below
            _printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);

            _pageBounds = _printDocument.DefaultPageSettings.Bounds;
            Rectangle area;
            // The printable area is swapped for landscape, so its width and height follow the page
            // bounds.
            if (_printDocument.DefaultPageSettings.Landscape)
            {
                area = new Rectangle(0, 0, (int)_printDocument.DefaultPageSettings.PrintableArea.Height,
                    (int)_printDocument.DefaultPageSettings.PrintableArea.Width);
            }
            else
                area = new Rectangle(0, 0, (int)_printDocument.DefaultPageSettings.PrintableArea.Width,
                    (int)_printDocument.DefaultPageSettings.PrintableArea.Height);
            // Mono reports no printable area (empty, its printers give no hard margins): the page is the area.
            if (area.IsEmpty)
                area = new Rectangle(Point.Empty, _pageBounds.Size);

            // Both rectangles go from printer units to _dpi units: at 100 dpi a page 827 wide
            // becomes 861, and at 96 dpi nothing changes.
            _pageBounds = Scale(_pageBounds, _dpi / _winDpi);
            area = Scale(area, _dpi / _winDpi);

            Margins m = LoadMargins();
            _printBounds = new Rectangle(m.Left, m.Top, _pageBounds.Width - m.Left - m.Right,
                _pageBounds.Height - m.Top - m.Bottom);
            // Limits the right and bottom of the print bounds to the printable width and height.
            // Because area starts at 0, 0, the left and top margins are unchanged.
            _printBounds.Intersect(area);
            _isValid = true;
        }

        /// <summary>
        /// Queries the Windows print spooler service and shows a message when it is not running;
        /// the returned result reads the status again.
        /// </summary>
        public static bool CheckSpoolerServiceRunning()
        {
            ServiceController ssc = new ServiceController("Spooler");
            try
            {
                if (ssc.Status == ServiceControllerStatus.Running)
                    return true;
            }
            catch (NotImplementedException)
            {
                // No service manager to ask (Mono, which prints through CUPS): the print dialog opens.
                return true;
            }
            if (ssc.Status != ServiceControllerStatus.Running)
            {
                string message = TextResources.GetText("QueueServicIsntRunning",
                    "Der Dienst Druckerwarteschlange ist nicht gestartet und muss für das Drucken gestartet sein.");
                string messageTitle = TextResources.GetText("QueueServicIsntRunning_Title",
                    "Druckerwarteschlange Dienst läuft nicht");
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(message, messageTitle, buttons);
            }
            return (ssc.Status == ServiceControllerStatus.Running);
        }

        /// <summary>
        /// Called by PrintDocument once per page. An abort stops the job before the page is drawn.
        /// Otherwise progress advances, under Mono the graphics is set to 1/100 inch in points, it is
        /// scaled by _winDpi / _dpi (0.96 at 100 dpi), and the callback's result decides whether
        /// another page follows.
        /// </summary>
        private void _printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (_statusDialog != null)
            {
                if (_statusDialog.Abort)
                {
                    e.HasMorePages = false;
                    return;
                }
                _statusDialog.updatePrinterSiteStatus();
            }

            // Mono draws text on the printer's page in points, past the page unit that lines and shapes are converted
            // from (Display, 1/100 inch, as on .NET Framework): text and its measures came out 100/72 too far and wide.
            // In points scaled by 72/100 both keep 1/100 inch. Mono hands every page the same Graphics, so its scale
            // is reset first, not compounded page by page.
            if (Type.GetType("Mono.Runtime") != null)
            {
                e.Graphics.ResetTransform();
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }
            if (_winDpi != _dpi)
                e.Graphics.ScaleTransform(_winDpi / _dpi, _winDpi / _dpi);
            e.HasMorePages = Illustrator((PGraphics)e.Graphics, this);
        }

        /// <summary>
        /// Returns false without printing when InitPrinter did not succeed. Otherwise Print blocks
        /// until the PrintPage handler reports no more pages.
        /// </summary>
        protected override bool InnerPrint()
        {
            if (!_isValid)
                return false;
            if (_statusDialog != null)
            {
              _statusDialog.Text = TextResources.GetText("Printer", "Printer ") + ": " + Destination; 
              _statusDialog.Show();
              Application.DoEvents();
            }
            _printDocument.Print();
            return true;
        }

        /// <summary>
        /// Releases the print document before the base releases the dialog.
        /// </summary>
        public override void Dispose()
        {
            if (_printDocument != null)
            {
                _printDocument.Dispose();
                _printDocument = null;
            }
            base.Dispose();
        }
    }
}
