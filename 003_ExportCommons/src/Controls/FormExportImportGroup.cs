/*
 * Lets the user pick a group and export its data to a zip file, or pick a zip file and merge its
 * contents into a chosen parent group. The two group selections live in properties whose setters
 * refresh the bold labels, and the button handlers read them. Export writes the library's output
 * to a random temp folder, zips every file with paths relative to it, then deletes the folder.
 * Import unzips to another temp folder, runs the merge import, hands any files found under its DDD
 * subfolder to ParseFilesFunc, logs, then deletes the folder. The last used import and export
 * folders are kept in the global settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using DradeVik.Windows;
using DradeVik.Windows.Forms;
using TachoPlus.SharedControls;
using TachoPlus.Properties;
using TPlus.Wrapper.Logging;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Logging;


namespace ExportCommons.Controls
{
    public partial class FormExportImportGroup : Form
    {
        /// <summary>
        /// Builds the designer layout first, because the lines below use controls that
        /// InitializeComponent creates. It then clears the "_" placeholder label texts, sets the
        /// picker button images, and creates the logger with the connection string and the current
        /// Windows user name.
        /// </summary>
        public FormExportImportGroup()
        {
            InitializeComponent();

            Icon = ResourceTPlusV3.symb_tachoplusv3;

            this.labelGroupForExport.Text = "";
            this.labelParentGroupForImport.Text = "";

            this.buttonSelectGroup.Image = ResourceTPlusV3.gruppen_20;
            this.buttonSelectParentGroupForImport.Image = ResourceTPlusV3.gruppen_20;

            _logger = new TPlus.Wrapper.Logging.Logger(TextResources.GetText(0, "Gruppen-Import/Export", [])!, MainProperties.ConnectionString, Environment.UserName);
        }


        /// <summary>
        /// Called from the SelectedParentGroupForImport setter, so the label always shows the
        /// current selection's GroupName, or nothing when the selection is null.
        /// </summary>
        private void UpdateParentGroupForImportLabel()
        {
            if (this.SelectedParentGroupForImport == null)
            {
                this.labelParentGroupForImport.Text = "";
            }
            else
            {
                this.labelParentGroupForImport.Text = this.SelectedParentGroupForImport.GroupName;
            }
        }

        /// <summary>
        /// Counterpart for the export selection, called from the SelectedGroupForExport setter.
        /// </summary>
        private void UpdateGroupForExportLabel()
        {
            if (this.SelectedGroupForExport == null)
            {
                this.labelGroupForExport.Text = "";
            }
            else
            {
                this.labelGroupForExport.Text = this.SelectedGroupForExport.GroupName;
            }
        }

        /// <summary>
        /// click event for the close button
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void buttonSelectGroup_Click(object sender, EventArgs e)
        {
            // Assigning through the property rather than the field refreshes the label; cancelling
            // the picker sets the selection back to null.
            this.SelectedGroupForExport = this.SelectGroup();
        }

        private void buttonSelectParentGroupForImport_Click(object sender, EventArgs e)
        {
            this.SelectedParentGroupForImport = this.SelectGroup();
        }

        /// <summary>
        /// Opens the shared entity picker for groups with an empty pre-selection and keeps only the
        /// first picked entry. A null result list, an empty list, or a first entry with a negative
        /// Key all give null.
        /// </summary>
        private EntityFilter? SelectGroup()
        {
            var preSelection = new List<EntityFilter>();
            var selectedEntities = EntitiesControlsUtils.SelectNewEntities(EntityType.Group, preSelection, this, CurrentFilterCondition, 1);
            if (selectedEntities != null)
            {
                EntityFilter? filter = selectedEntities.FirstOrDefault();
                // For an empty list, filter is null, so filter?.Key is null and the lifted
                // comparison is false; a Key of -1 is also rejected here.
                if (filter?.Key >= 0)
                {
                    return filter;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the suggested export name from the group name, an underscore, 14 digits of the
        /// current local time from year down to second, and ".zip". Callers must make sure
        /// SelectedGroupForExport is not null.
        /// </summary>
        private string GetGroupZipFileName()
        {
            return string.Format("{0}_{1:yyyyMMddHHmmss}.zip", this.SelectedGroupForExport.GroupName, DateTime.Now);
        }

        private string GetLastImportDirectory()
        {
            string? path = MainProperties.GSetting.ExportImportGroup.LastUsedImportPath;

            // if setting not found use "My Documents" path
            if (string.IsNullOrEmpty(path))
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal); 
            }

            return path;
        }

        private void SetLastImportDirectory(string path)
        {
            MainProperties.GSetting.ExportImportGroup.LastUsedImportPath = path;
        }

        /// <summary>
        /// Lets the user pick one existing file, zip or any other, starting in the last import
        /// folder. On OK it stores that file's folder for next time and returns the full path; on
        /// cancel it returns null.
        /// </summary>
        private string? GetImportZipFilePath()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.InitialDirectory = GetLastImportDirectory();
                dlg.Title = TextResources.GetText(0, "Gruppedatei eröffnen", []);
                dlg.Filter = TextResources.GetText(7144, "Zip Dateien", []) + " (*.zip)|*.zip|" + TextResources.GetText(1817, "Alle", []) + "( *.*)|*.*";
                dlg.CheckFileExists = true;
                dlg.Multiselect = false;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    SetLastImportDirectory(Path.GetDirectoryName(dlg.FileName)!);
                    return dlg.FileName;
                }
            }

            return null;
        }

        /// <summary>
        /// Only a null argument triggers the settings lookup and the Documents fallback; a passed
        /// path, even an empty one, is used as given. On OK the chosen file's folder becomes the
        /// new last export folder and the full file path is returned; on cancel null is returned
        /// and the setting stays unchanged.
        /// </summary>
        private string? GetZipFileDestinationPath(string? baseSavePath = null)
        {
            if (baseSavePath == null)
            {
                baseSavePath = MainProperties.GSetting.ExportImportGroup.LastUsedExportPath;

                // if setting not found use "My Documents" path
                if (string.IsNullOrEmpty(baseSavePath))
                {
                    baseSavePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
            }

            string groupName = GetGroupZipFileName();

            using SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = TextResources.GetText(0, "Gruppedateien (*.ZIP)|*.ZIP", []);
            dlgSave.FileName = groupName;
            dlgSave.InitialDirectory = baseSavePath;
            dlgSave.ValidateNames = true;
            // AddExtension makes the dialog append the filter's extension when the user types a
            // name without one.
            dlgSave.AddExtension = true;

            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                baseSavePath = Path.GetDirectoryName(dlgSave.FileName);
                MainProperties.GSetting.ExportImportGroup.LastUsedExportPath = baseSavePath;
                groupName = dlgSave.FileName;

                return groupName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A group must be selected first, and a cancelled save dialog returns without doing
        /// anything. The finally block restores the cursor even if ExportGroup throws. The marquee
        /// dialog is disposed by the using block once the export and the optional logging are done.
        /// </summary>
        private async void buttonGroupExport_Click(object sender, EventArgs e)
        {
            if (this.SelectedGroupForExport == null)
            {
                MessageBox.Show(this, TextResources.GetText(0, "Bitte eine Gruppe wählen.", []), TextResources.GetText(0, "Info", []), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                string? zipFile = GetZipFileDestinationPath();
                if (string.IsNullOrEmpty(zipFile))
                {
                    return;
                }

                try
                {
                    Cursor = Cursors.WaitCursor;

                    using (PrinterStatusDialog2 status = new PrinterStatusDialog2())
                    {
                        status.ProgressStyle = ProgressBarStyle.Marquee;
                        status.LabelStatus = string.Concat(TextResources.GetText(0, "Gruppe exportieren", []), "...");
                        status.LabelInfo = TextResources.GetText(0, "Gruppe exportieren", []);
                        status.Show(this);
                        status.BringToFront();

                        if (await ExportGroup(zipFile))
                        {
                            // The export is logged only when the data-export log setting is on.
                            if (MainProperties.GSetting.PaneLog.LogDataExport)
                            {
                                await this._logger.LogGroup(MainProperties.UserId, MainProperties.UserName, SelectedGroupForExport.GroupId, SelectedGroupForExport.GroupName, LogTypes.DataExport, LogLevel.Debug, LogAction.Read, TextResources.GetText(0, "Gruppe exportiert", []));
                            }

                            MessageBox.Show(TextResources.GetText(0, "Gruppendateien erfolgreich exportiert", []), TextResources.GetText(0, "Export erfolgreich", []), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private async void buttonImportGroup_Click(object sender, EventArgs e)
        {
            string? zipFile = GetImportZipFilePath();
            // The extra File.Exists check returns silently if the file is gone after the dialog
            // closed.
            if ((string.IsNullOrEmpty(zipFile)) || (!File.Exists(zipFile)))
            {
                return;
            }

            List<Tuple<string, string>>? errors;

            try
            {
                UseWaitCursor = true;
                // Without a selected parent group the import targets group id 0.
                errors = await ImportGroup(zipFile, this.SelectedParentGroupForImport?.Key ?? 0);
            }
            finally
            {
                UseWaitCursor = false;
            }

            // ImportGroup has already shown its error box when it returns null.
            if (errors == null)
            {
                return;
            }

            // Each error tuple is shown as "Item1: Item2" on its own line below the heading text.
            if (errors.Count > 0)
            {
                MessageBoxEx.Show(this, TextResources.GetText(7227, "Fehler beim importieren", []) + Environment.NewLine + string.Join(Environment.NewLine, errors.Select(err => err.Item1 + ": " + err.Item2)));
                return;
            }

            MessageBox.Show(TextResources.GetText(0, "Gruppendateien erfolgreich importiert", []), TextResources.GetText(0, "Import erfolgreich", []), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns null only after showing its own error box, when the extraction folder does not
        /// exist. Otherwise it returns whatever ParseFilesFunc produced, which the caller treats as
        /// the list of errors.
        /// </summary>
        private async Task<List<Tuple<string, string>>?> ImportGroup(string fileName, long baseGroupId = 0)
        {
            string pathToUnzippedFiles = this.UnzipGroupFile(fileName);

            if (!Directory.Exists(pathToUnzippedFiles))
            {
                MessageBoxEx.Show(this, TextResources.GetText(7227, "Fehler beim importieren", []));
                return null;
            }

            List<string> listOfFiles;
            List<Tuple<string, string>>? errorList;

            try
            {
                Cursor = Cursors.WaitCursor;

                using (PrinterStatusDialog2 status = new PrinterStatusDialog2())
                {
                    status.ProgressStyle = ProgressBarStyle.Marquee;
                    status.LabelStatus = string.Concat(TextResources.GetText(0, "Gruppe importieren", []), "...");
                    status.LabelInfo = TextResources.GetText(0, "Gruppe importieren", []);
                    status.Show(this);
                    status.BringToFront();

                    listOfFiles = new List<string>();

                    // The merge import and the file scan run on a pool thread, so the UI stays
                    // responsive. listOfFiles is filled there and read only after the await
                    // completes.
                    await Task.Run(async () =>
                    {
                        new DradeVik.Tplus.ExportMergeLibrary.Import(MainProperties.ConnectionString, pathToUnzippedFiles, DradeVik.Tplus.ExportMergeLibrary.Import.Mode.Merge)
                            .ImportToGroup(baseGroupId, Credential.NewGroup);

                        // Only files in the DDD subfolder of the extracted data are collected for
                        // parsing; if that folder is absent the list stays empty.
                        string fileToParse = Path.Combine(pathToUnzippedFiles, "DDD");
                        if (Directory.Exists(fileToParse))
                        {
                            // A file qualifies when its upper-cased extension is a substring of
                            // any entry in FileExtensionsDTCO; for example ".DDD" matches an entry
                            // that contains ".DDD".
                            listOfFiles.AddRange(DirectoryUtils.GetAllFiles(fileToParse, "*.*", info => TachoPlus.Parser.ScanData.FileExtensionsDTCO.Any(extension => extension.Contains(Path.GetExtension(info.Name).ToUpper()))).ToList());
                        }
                    });

                    // feed the extracted tachograph files to the parser
                    errorList = await ParseFilesFunc?.Invoke(listOfFiles);
                }

                // The import is logged together with the zip file name only when the data-read log
                // setting is on.
                if (MainProperties.GSetting.PaneLog.LogDataRead)
                {
                    await this._logger.Log(MainProperties.UserId,
                                           MainProperties.UserName, null, null, null, null, null, null, GaltaFen.DataContract.Logging.LogTypes.FileParse,
                                           GaltaFen.DataContract.Logging.LogLevel.Debug,
                                           GaltaFen.DataContract.Logging.LogAction.Write,
                                           TextResources.GetText(0, "Gruppe importiert", []) + ": " + fileName);

                }

                // The extracted folder is removed recursively only after parsing and logging have
                // finished.
                if (Directory.Exists(pathToUnzippedFiles))
                {
                    Directory.Delete(pathToUnzippedFiles, true);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            return errorList;
        }

        /// <summary>
        /// Exports the selected group's data, from the fixed 1970 start value to one year after
        /// now, into a random folder under the temp path, then packs that folder into the
        /// destination zip.
        /// </summary>
        private async Task<bool> ExportGroup(string destionationFileName)
        {
            string tempZipPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            var exporter = new DradeVik.Tplus.ExportMergeLibrary.Export(MainProperties.ConnectionString, tempZipPath, MainProperties.UserName, null);

            DateTime from = new DateTime(1970, 1, 1);
            DateTime to = DateTime.Now.AddYears(1);
            var group = SelectedGroupForExport.Key;
            var drivers = -1L;
            var vehicles = -1L;
            Action<string> onProgress = null;

            // Runs on a pool thread. ConfigureAwait(true) resumes on the UI context, so the
            // caller's logging and MessageBox run on the UI thread.
            await Task.Run(() =>
            {
                exporter.ExporttoFile(from, to, group, drivers, vehicles, onProgress);

                using (ZipStorer storer = ZipStorer.Create(destionationFileName, string.Empty))
                {
                    foreach (var pathFiles in DirectoryUtils.GetAllFiles(tempZipPath, "*.*"))
                    {
                        // Each entry keeps its path relative to the temp folder: a file in
                        // tempfolder\DDD\x.ddd is stored as DDD\x.ddd, and a file directly in the
                        // temp folder is stored under its bare name.
                        string relativePath = DirectoryUtils.MakeRelativePath(tempZipPath, Path.GetDirectoryName(pathFiles));
                        var zipEntry = string.IsNullOrEmpty(relativePath) ? Path.GetFileName(pathFiles) : Path.Combine(relativePath, Path.GetFileName(pathFiles));
                        storer.AddFile(ZipStorer.Compression.Deflate, pathFiles, zipEntry, "");
                    }
                }

                // The temp folder is deleted only after the using block has closed the zip.
                if (Directory.Exists(tempZipPath))
                {
                    Directory.Delete(tempZipPath, true);
                }
            }).ConfigureAwait(true);

            // Returns true whenever the work completes; failures reach the caller as exceptions
            // from the awaited task, not as false.
            return true;
        }

        /// <summary>
        /// unzipping the group files in a temporary folder
        /// </summary>
        /// <param name="pathToZipFile">path to the group file</param>
        /// <returns>returns a path to the folder containing the group contents</returns>
        private string UnzipGroupFile(string pathToZipFile)
        {
            string unzippedPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The trailing separator matters for the prefix check below: without it, a path in a
            // sibling folder whose name starts with the same random name would also pass
            // StartsWith.
            string unzippedRoot = Path.GetFullPath(unzippedPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (ZipStorer storer = ZipStorer.Open(pathToZipFile, FileAccess.Read))
            {
                foreach (ZipStorer.ZipFileEntry entry in storer.ReadCentralDir())
                {
                    // Splits the entry name into a folder part and a file name. Only the file name
                    // goes through GetSafeFilename, with "_" as its second argument; the folder
                    // part is kept as it is.
                    FileUtils.GetFileName(entry.FilenameInZip, out string pathTo, out string fileName);
                    fileName = FileUtils.GetSafeFilename(fileName, "_");

                    string currentZipPath = Path.Combine(pathTo, fileName);
                    // GetFullPath collapses segments such as "..", so an entry named ..\x.txt
                    // resolves outside the extraction folder and fails the check below.
                    string pathToPrint = Path.GetFullPath(Path.Combine(unzippedPath, currentZipPath));

                    // only extract entries that stay inside the extraction folder
                    if (!pathToPrint.StartsWith(unzippedRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    storer.ExtractFile(entry, pathToPrint);
                }
            }

            // Returns the folder path even when no entry was extracted; ImportGroup checks that
            // the folder exists.
            return unzippedPath;
        }
    }
}
