/*
 * Writes report pages into a PdfSharp document and saves it to a PDF file or into a byte array.
 * The constructor runs InitPrinter, which lays out A4 bounds through the base class and picks the
 * target file. It asks with a save dialog when the destination lacks a .pdf extension, remembers
 * the chosen folder in the registry and deletes an existing file; only then is the adapter valid.
 * InnerPrint adds A4 pages and lets the Illustrator draw each one, scaled from _dpi units to PDF
 * points. Close(ref) saves the document, may open the file, and disposes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

using DradeVik.Resources;
using DradeVik.Windows.Forms;
using DradeVik.Tplus.Utils;

using TachoPlus.Properties;

using GaltaFen.DataContract;

namespace Dradevik.Tplus.Printing
{
    /// <summary>
    /// Prints to a PDF file using PdfSharp
    /// </summary>
    internal sealed class PrinterAdapterPdfSharp : PrinterAdapter
    {
        /// <summary>
        /// PDF drawing units per inch (points); GetScale divides _dpi by it.
        /// </summary>
        private const int SharpUnitspi = 72;

        public PdfDocument Document { get; private set; }
        /// <summary>
        /// Reads and writes the title in the document metadata; it is null while no document
        /// exists.
        /// </summary>
        public string DocumentTitle { get { return Document?.Info.Title; } set { if (Document != null) Document.Info.Title = value; } }

        Stopwatch stp = new Stopwatch();
        /// <summary>
        ///   constructor
        ///
        ///  will open an dialog, if destination is not .../*.PDF
        /// </summary>
        /// <param name="illustrator"></param>
        /// <param name="orientation"></param>
        /// <param name="settingsTrailer"></param>
        /// <param name="destination"></param>
        /// <param name="currentDpi"></param>
        /// <param name="cyrillicFont"></param>
        /// <param name="title"></param>
        internal PrinterAdapterPdfSharp(Illustrator illustrator, PageOrientation orientation, 
            string settingsTrailer, string destination, float currentDpi = 96, bool cyrillicFont = false, string title = null) :
            base(illustrator, orientation, settingsTrailer, destination, currentDpi, cyrillicFont)
        {
            InitPrinter();
            // A title given here replaces the empty title set by GetNewDocument.
            if (title != null)
            {
                DocumentTitle = title;
            }
        }

        protected override void InitPrinter()
        {
            stp.Restart();
            // Stays false on every early return below, so a cancelled dialog or an undeletable
            // file leaves an adapter that PreparePrint discards.
            _isValid = false;

            base.InitPrinter();

            // Pdf
            Document = GetNewDocument();

            // Without a destination a base name is used, which has no extension and so leads into
            // the save dialog.
            if (String.IsNullOrEmpty(Destination))
                Destination = "Tplus";
            // The extension test matches exactly .PDF or .pdf, so mixed case such as .Pdf also
            // opens the dialog.
            if (!Destination.EndsWith(".PDF") && !Destination.EndsWith(".pdf") && !Quiet)
            {
                stp.Stop();
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Portable Document Format (*.PDF)|*.PDF";
                // The suggested name is the destination plus a timestamp, with characters that
                // file names cannot hold stripped by AdjustPath.
                string filename = AdjustPath((Destination ?? "Tplus") + DateTime.Now.ToString("_yyyy_MM_dd_HH_mm_ss"));
                if (filename.Length > 255)
                    filename = filename.Substring(0, 255);
                saveFileDialog.FileName = filename;

                // Initial folder: the export directory if set, otherwise the stored savePathPDF
                // value. InitialSavePath is used when that value is missing or the folder no
                // longer exists. CreateDirectory makes sure the folder exists before the dialog
                // opens.
                string initialDir = FleetProperties.ExportCurrentMasterDirectory;
                if (String.IsNullOrEmpty(FleetProperties.ExportCurrentMasterDirectory))
                {
                    // PDF Working Directory is not defined default value is used.
                    initialDir = (string)RegistryUtils.ReadValue(
                      RegistryRootKeys.HKEY_CURRENT_USER,
                      "Software\\Dradevik\\TachoPlus",
                      "savePathPDF", InitialSavePath);

                    if (initialDir == null || !Directory.Exists(initialDir))
                        // Default Save Path
                        initialDir = InitialSavePath;
                }
                saveFileDialog.InitialDirectory = initialDir;
                saveFileDialog.ValidateNames = true;
                saveFileDialog.AddExtension = true;
                Directory.CreateDirectory(saveFileDialog.InitialDirectory);
                DialogResult result = DialogResult.Cancel;
                // With IfScout set no dialog is shown and the result stays Cancel, so the adapter
                // ends without a destination.
                if (!FleetProperties.IfScout) 
                {
                    result = saveFileDialog.ShowDialog();
                    filename = saveFileDialog.FileName;
                }
                if (result == DialogResult.OK)
                {
                    // Store Save Path
                    Cursor.Current = Cursors.WaitCursor;
                    Destination = filename;

                    // Keeps only the folder of the chosen file for the registry:
                    // "C:\Reports\a.pdf" becomes "C:\Reports", while a drive root such as "C:\"
                    // keeps its backslash. Destination is then set back to the full file name.
                    Destination = Destination.Substring(0, Destination.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                    if (!Destination.EndsWith(@":\"))
                        Destination = Destination.Substring(0, Destination.Length - 1);

                    RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", 
                        "savePathPDF", Destination, true);

                    Cursor.Current = Cursors.Default;
                    Destination = filename;
                }
                else 
                { 
                    Destination = null; 
                    return ; 
                }

                stp.Start();
            }

            // An existing file is deleted now, so saving later does not meet it. If deletion
            // fails, the user is told (except under the web service) and the adapter stays
            // invalid.
            if (File.Exists(Destination))
            {
              try
              {
                File.Delete(Destination);
              }
              catch
              {
                if (!MainProperties.IfWebservice)
                  MessageBoxEx.Show(TextResources.GetText("PdfDestinationFileLockedByWindows", "Die PDF Datei {0} kann nicht überschrieben werden!", Destination));

                Destination = null;

                return;
              }
            }

            _isValid = true;

            stp.Stop();
        }

        protected override bool InnerPrint()
        {
            stp.Start();
            if (!_isValid)
                return false;
            
            // The status dialog is shown only when not quiet and when it already exists; its title
            // is the file-name part of Destination.
            if (!Quiet)
            if (_statusDialog != null)
            {
              _statusDialog.Text = TextResources.GetText("PrinterPDF", "PDF:") + " " + Destination.Substring(Destination.LastIndexOf("\\") + 1); 
              _statusDialog.Show();
              Application.DoEvents();
            }
            bool  documentFinished;
            // One pass per page: each page is A4 in the configured orientation. The graphics is
            // scaled by 72 / _dpi so layout units become points, e.g. at 96 dpi the factor is 0.75
            // and the 793-dot A4 width becomes about 595 points.
            do
            {
                PdfPage page = Document.AddPage();
                page.Size = PdfSharp.PageSize.A4;
                page.Orientation = LoadLandscape() ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
                SharpPGraphics graph = new SharpPGraphics(XGraphics.FromPdfPage(page), CyrillicFont);
                graph.PointToEm = GetScale();
                graph.ScaleTransform(1.0f / GetScale(), 1.0f / GetScale());

                // The callback returns true while more pages follow. An abort in the status dialog
                // also ends the loop after the current page.
                documentFinished = !Illustrator(graph, this);
                if (!documentFinished)
                if (_statusDialog != null)
                {
                  if (_statusDialog.Abort)
                    documentFinished = true;
                  else
                    _statusDialog.updatePrinterSiteStatus();
                }
            
            } while (!documentFinished);
            stp.Stop();
            // True here means the page loop ran, even if the user aborted it.
            return true;
        }

        private PdfDocument GetNewDocument()
        {
            return new PdfDocument
            {
                // Set properties of the document
                Info = {
          Title = "",
          Author = "Dradevik AG"
        }
            };
        }


        /// <summary>
        /// returns the dpi to PDF-points factor
        /// </summary>
        /// <returns></returns>
        private float GetScale()
        {
            return _dpi / SharpUnitspi;
        }

        /// <summary>
        /// Removes \ / : * ? " &lt; &gt; | from the text, so "A/B:C" becomes "ABC". This also drops
        /// any folder part.
        /// </summary>
        private static string AdjustPath(string Input)
        {
            return Regex.Replace(Input, @"[\\/:*?""<>|]", string.Empty);
        }

        internal override void Close()
        {
            byte[] printedToBinary = null;
            Close(ref printedToBinary);
        }

        /// <summary>
        /// A non-null printedToBinary sends the document to memory and replaces the array with its
        /// bytes; otherwise the document is written to Destination. The file is opened with its
        /// associated program only when Autolaunch is on, Quiet is off and the file exists. Dispose
        /// at the end makes this the last useful call on the adapter.
        /// </summary>
        internal void Close(ref byte[] printedToBinary)
        {
            stp.Start();

            if (printedToBinary != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Document.Save(ms, false);
                    printedToBinary = ms.ToArray();
                }
            }
            else
                Document.Save(Destination);

            stp.Stop();
            stp.Start();

            if (Autolaunch && !Quiet && Destination != null && File.Exists(Destination))
                System.Diagnostics.Process.Start(Destination);

            Dispose();

            stp.Stop();
        }

        /// <summary>
        /// Closes and drops the document before the base releases the dialog. Document is null
        /// afterwards, so a second Dispose skips this part.
        /// </summary>
        public override void Dispose()
        {
            if (Document != null)
                Document.Close();
            Destination = null;
            Document = null;

            base.Dispose();
        }
    }
}
