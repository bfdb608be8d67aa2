/*
 * Lists tachograph download files from a source folder in a checkbox list and converts the checked
 * ones into a folder the user picks. The radio buttons set _opt. Changing the path, the subfolder
 * option or the direction, or pressing F5, clears the list and refills it through
 * textBox_path_TextChanged, which calls the get*Files method for the current direction. Each row
 * holds the file name in subitem 1 and its folder in subitem 2, and the convert loop joins them
 * back into the source path. The source and target folders are stored as registry values under the
 * local machine key and offered again next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Personal
{
    public partial class FormFolderConvert : Form
    {
        /// <summary>
        /// Selected direction, read by both the listing and the convert loop; it starts as DSE to
        /// DDD to match the radio button the designer checks by default.
        /// </summary>
        private ConvertOption _opt = ConvertOption.DSE2DDD;
        public FormFolderConvert()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load the last source folder.
        /// </summary>
        private void FormFolderConvert_Load(object sender, EventArgs e)
        {
            // Removes the placeholder row the designer adds before any folder has been read.
            listView_files.Items.Clear();
            // An empty string comes back when no source folder has been stored yet, so the card
            // archive folder is used instead.
            String path = (String)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                              "Software\\Dradevik\\TachoPlus",
                              "convertSource", "");
            // Either branch sets the text, which fires textBox_path_TextChanged and fills the list
            // for that folder.
            if (path != "")
            {
                this.textBox_path.Text = path;
            }
            else
            {
                this.textBox_path.Text = MainApp.CardArchiveDir.FullName.ToString();
            }
        }

        /// <summary>
        /// Rebuilds the file list for the current path and direction. Text that is not an existing
        /// folder, such as a half-typed path, leaves the list as it was. The other handlers call
        /// this method directly to refresh the list.
        /// </summary>
        private void textBox_path_TextChanged(object sender, EventArgs e)
        {
            if (Directory.Exists(this.textBox_path.Text))
            {
                this.listView_files.Items.Clear();
                if (_opt == ConvertOption.DSE2DDD)
                {
                    this.getDseFiles(this.textBox_path.Text, this.checkBox_subfolders.Checked);
                }
                else if (_opt == ConvertOption.DDD2DSE)
                {
                    this.getDddFiles(this.textBox_path.Text, this.checkBox_subfolders.Checked);
                }
                else if (_opt == ConvertOption.CCF2DDD)
                {
                    this.getCcfFiles(this.textBox_path.Text, this.checkBox_subfolders.Checked);
                }

                // Widens the name and folder columns to fit the entries just added.
                this.listView_files.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                this.listView_files.Columns[2].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        /// <summary>
        /// Asks for a target folder, then converts each checked row in list order on the UI thread.
        /// In the first two directions a row that converts is removed. A row that throws is
        /// coloured red and unchecked, so a later run skips it unless the user checks it again. The
        /// controls are disabled for the run and enabled again afterwards.
        /// </summary>
        private void button_convert_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog formFolder = new FolderBrowserDialog();
            formFolder.ShowNewFolderButton = true;
            String convDest = (String)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                   "Software\\Dradevik\\TachoPlus",
                   "convertDest", "");
            // The last target folder is preselected when one is stored.
            if (convDest != "")
            {
                formFolder.SelectedPath = convDest;
            }
            formFolder.Description = "Wählen Sie den Ordner aus in welchen exportiert werden soll:";

            if (formFolder.ShowDialog(this) == DialogResult.OK)
            {
                // The inputs are disabled because the DoEvents calls in the loop let other events
                // run; this stops the path, direction or list from changing mid-run.
                this.Cursor = Cursors.WaitCursor;
                this.button_abort.Enabled = false;
                this.button_convert.Enabled = false;
                this.listView_files.Enabled = false;
                this.textBox_path.Enabled = false;
                this.button_browse.Enabled = false;
                this.checkBox_subfolders.Enabled = false;
                this.radioButton_ddd2dse.Enabled = false;
                this.radioButton_dse2ddd.Enabled = false;
                this.radioButton_ccf2ddd.Enabled = false;

                String destFolder = formFolder.SelectedPath;

                // The target is stored before converting, so it is remembered even if every file
                // fails.
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                                "Software\\Dradevik\\TachoPlus",
                                "convertDest", destFolder, true);

                this.progressBar.Value = 0;
                // One step per checked row; each branch increments once, whether the file converts
                // or fails.
                this.progressBar.Maximum = this.listView_files.CheckedItems.Count;

                foreach (ListViewItem f in this.listView_files.Items)
                {
                    if (f.Checked == true)
                    {
                        if (_opt == ConvertOption.DSE2DDD)
                        {
                            TransFile tFile = new TransFile();
                            // The folder comes from subitem 2 and the name from subitem 1, so
                            // folder C:\Cards and name A.DSE give C:\Cards\A.DSE.
                            String sourceFile = f.SubItems[2].Text + "\\" + f.SubItems[1].Text;
                            // Only the all-upper and all-lower forms of the extension are swapped,
                            // e.g. A.DSE becomes A.DDD and a.dse becomes a.ddd; a name like A.Dse
                            // keeps its extension.
                            String destFile = destFolder + "\\" + f.SubItems[1].Text.Replace(".DSE", ".DDD").Replace(".dse", ".ddd");
                            try
                            {
                                Application.DoEvents();
                                tFile.ParseFile(sourceFile, null);
                                Application.DoEvents();
                                tFile.SaveFileAnnex1b(destFile);

                                f.Remove();
                            }
                            catch
                            {
                                f.BackColor = Color.Red;
                                f.Checked = false;
                            }

                            this.progressBar.Increment(1);
                            Application.DoEvents();
                        }
                        else if (_opt == ConvertOption.DDD2DSE)
                        {
                            TransFile tFile = new TransFile();
                            String sourceFile = f.SubItems[2].Text + "\\" + f.SubItems[1].Text;
                            try
                            {
                                Application.DoEvents();
                                tFile.ParseFile(sourceFile, null);
                                // The target name is built from the parsed scan data, so it can
                                // only be formed after ParseFile has succeeded.
                                String destFile = destFolder + "\\" + tFile.ScanData.GetExportName(TachoPlus.Parser.ScanData.CountrySpec.DAS);
                                Application.DoEvents();
                                tFile.SaveFile(destFile);

                                f.Remove();
                            }
                            catch
                            {
                                f.BackColor = Color.Red;
                                f.Checked = false;
                            }

                            this.progressBar.Increment(1);
                            Application.DoEvents();
                        }
                        else if (_opt == ConvertOption.CCF2DDD)
                        {
                            String sourceFile = f.SubItems[2].Text + "\\" + f.SubItems[1].Text;
                            // Both outputs take the packed file's name, e.g. A.CCF gives A.INFO
                            // and A.DDD in the target folder.
                            String destFileINFO = destFolder + "\\" + Path.ChangeExtension(f.SubItems[1].Text, Path.GetExtension(f.SubItems[1].Text) == ".ccf" ? ".info" : ".INFO");
                            String destFile = destFolder + "\\" + Path.ChangeExtension(f.SubItems[1].Text, Path.GetExtension(f.SubItems[1].Text) == ".ccf" ? ".ddd" : ".DDD");
                            try
                            {
                                Tplus.ZipUtils.ZipFile zf = new Tplus.ZipUtils.ZipFile();
                                // Unpacks into the card archive folder. The next steps expect
                                // referenceData.dat and ident.cfg there, and the extracted data
                                // file is moved out under the target name.
                                zf.ExtractFiles(sourceFile, MainApp.CardArchiveDir.FullName);

                                //Datei verschieben                                
                                File.Move(MainApp.CardArchiveDir.FullName + "\\referenceData.dat", destFile);

                                // The first four lines of ident.cfg are copied in order as company
                                // name, card number, download date and certificate holder. The
                                // ident.cfg file is then deleted from the archive folder.
                                using (TextReader tr = new StreamReader(MainApp.CardArchiveDir.FullName + "\\ident.cfg", Encoding.UTF8))
                                {
                                    StreamWriter sw = new StreamWriter(destFileINFO, false, Encoding.UTF8);
                                    sw.WriteLine("Company Name     : " + tr.ReadLine());
                                    sw.WriteLine("Card Number      : " + tr.ReadLine());
                                    sw.WriteLine("Download Date    : " + tr.ReadLine());
                                    sw.WriteLine("CertificateHolder: " + tr.ReadLine());
                                    sw.Close();
                                }
                                File.Delete(MainApp.CardArchiveDir.FullName + "\\ident.cfg");
                            }
                            catch
                            {
                                f.BackColor = Color.Red;
                                f.Checked = false;
                            }
                            this.progressBar.Increment(1);
                            Application.DoEvents();
                        }
                    }
                }

                this.button_abort.Enabled = true;
                // After a run the button is relabelled, but it still closes the dialog through
                // button_abort_Click.
                this.button_abort.Text = "Beenden";
                this.button_convert.Enabled = true;
                this.listView_files.Enabled = true;
                this.textBox_path.Enabled = true;
                this.button_browse.Enabled = true;
                this.checkBox_subfolders.Enabled = true;
                this.radioButton_ddd2dse.Enabled = true;
                this.radioButton_dse2ddd.Enabled = true;
                this.radioButton_ccf2ddd.Enabled = true;

                this.Cursor = Cursors.Default;
            }
        }

        private void button_abort_Click(object sender, EventArgs e)
        {
            // Disposing the form closes it. The designer also gives this button a Cancel dialog
            // result and makes it the form's cancel button, so Escape reaches it too.
            this.Dispose();
        }

        private void checkBox_subfolders_CheckedChanged(object sender, EventArgs e)
        {
            // Refills the list so the subfolder option takes effect at once.
            this.textBox_path_TextChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Reload the file list on F5.
        /// </summary>
        private void FormFolderConvert_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyCode.ToString() gives "F5" for that key, and the comparison ignores case. The
            // designer wires this handler to the form and to most of its controls.
            if (String.Equals(e.KeyCode.ToString(), "f5", StringComparison.OrdinalIgnoreCase)) {
                this.textBox_path_TextChanged(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Adds every file ending in .ccf in any case, then recurses into each subfolder when
        /// asked. The recursive calls pass true, so the whole tree below the path is walked.
        /// </summary>
        private void getCcfFiles(String path, bool withSubFolders)
        {
            foreach (String file in Directory.GetFiles(path))
            {
                if (file.EndsWith(".ccf", StringComparison.OrdinalIgnoreCase) == true)
                {
                    ListViewItem f = new ListViewItem();
                    f.ImageIndex = 0;
                    f.Text = "";
                    f.SubItems.Add(file.Substring(file.LastIndexOf('\\') + 1));
                    f.SubItems.Add(file.Substring(0, file.LastIndexOf('\\')));
                    f.Checked = true;
                    this.listView_files.Items.Add(f);
                    
                }
            }
            if ((withSubFolders == true) && (Directory.GetDirectories(path).Length > 0))
            {
                foreach (String subPath in Directory.GetDirectories(path))
                {
                    getCcfFiles(subPath, true);
                }
            }
        }

        /// <summary>
        /// Lists the files whose extension is one of the ScanData.FileExtensionsDTCO patterns or
        /// .XDT. Subfolders are handed to addDddFiles, which walks the rest of the tree.
        /// </summary>
        private void getDddFiles(String path, bool withSubFolders)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(path);

            // Liste an Suchendungen
            List<string> extensions = new List<string>(TachoPlus.Parser.ScanData.FileExtensionsDTCO);
            extensions.Add("*.XDT");

            for (int i = 0; i < extensions.Count; i++)
            {
                string entry = extensions[i];
                // Turns each pattern into a bare extension, e.g. "*.XDT" becomes ".xdt", so it
                // matches the lowercased FileInfo.Extension below.
                extensions[i] = entry.Replace("*", "").ToLower();
            }

            // Alle passenden Dateien
            FileInfo[] filesNew = dirInfo.EnumerateFiles().Where(f => extensions.Contains(f.Extension.ToLower())).ToArray();
            foreach (var fileEntry in filesNew)
            {
                String file = fileEntry.FullName;
                ListViewItem f = new ListViewItem();
                f.ImageIndex = 0;
                f.Text = "";
                f.SubItems.Add(file.Substring(file.LastIndexOf('\\') + 1));
                f.SubItems.Add(file.Substring(0, file.LastIndexOf('\\')));
                f.Checked = true;
                this.listView_files.Items.Add(f);
            }

            if ((withSubFolders == true) && (Directory.GetDirectories(path).Length > 0))
            {
                foreach (String subPath in Directory.GetDirectories(path))
                {
                    addDddFiles(subPath);
                }
            }
        }

        /// <summary>
        /// Lists the .dse files in this folder, in any case, and hands each subfolder to
        /// addDseFiles when subfolders are wanted.
        /// </summary>
        private void getDseFiles(String path, bool withSubFolders)
        {
            foreach (String file in Directory.GetFiles(path))
            {
                if (file.EndsWith(".dse", StringComparison.OrdinalIgnoreCase) == true)
                {
                    ListViewItem f = new ListViewItem();
                    f.ImageIndex = 0;
                    f.Text = "";
                    f.SubItems.Add(file.Substring(file.LastIndexOf('\\') + 1));
                    f.SubItems.Add(file.Substring(0, file.LastIndexOf('\\')));
                    f.Checked = true;
                    this.listView_files.Items.Add(f);
                }
            }
            if ((withSubFolders == true) && (Directory.GetDirectories(path).Length > 0))
            {
                foreach (String subPath in Directory.GetDirectories(path))
                {
                    addDseFiles(subPath);
                }
            }
        }

        /// <summary>
        /// Uses the same matching as getDddFiles but always recurses, since it is only reached when
        /// subfolders are wanted.
        /// </summary>
        private void addDddFiles(String path)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(path);

            // Liste an Suchendungen
            List<string> extensions = new List<string>(TachoPlus.Parser.ScanData.FileExtensionsDTCO);
            extensions.Add("*.XDT");

            for (int i = 0; i < extensions.Count; i++)
            {
                string entry = extensions[i];
                extensions[i] = entry.Replace("*", "").ToLower();
            }

            // Alle passenden Dateien
            FileInfo[] filesNew = dirInfo.EnumerateFiles().Where(f => extensions.Contains(f.Extension.ToLower())).ToArray();
            foreach (var fileEntry in filesNew)
            {
                String file = fileEntry.FullName;
                ListViewItem f = new ListViewItem();
                f.ImageIndex = 0;
                f.Text = "";
                f.SubItems.Add(file.Substring(file.LastIndexOf('\\') + 1));
                f.SubItems.Add(file.Substring(0, file.LastIndexOf('\\')));
                f.Checked = true;
                this.listView_files.Items.Add(f);
            }

            if (Directory.GetDirectories(path).Length > 0)
            {
                foreach (String subPath in Directory.GetDirectories(path))
                {
                    addDddFiles(subPath);
                }
            }
        }

        /// <summary>
        /// Recursive form of getDseFiles for subfolders; it descends into every subfolder without
        /// checking the option.
        /// </summary>
        private void addDseFiles(String path)
        {
            foreach (String file in Directory.GetFiles(path))
            {
                if (file.ToLower().EndsWith(".dse", StringComparison.OrdinalIgnoreCase) == true)
                {

                    ListViewItem f = new ListViewItem();
                    f.ImageIndex = 0;
                    f.Text = "";
                    f.SubItems.Add(file.Substring(file.LastIndexOf('\\') + 1));
                    f.SubItems.Add(file.Substring(0, file.LastIndexOf('\\')));
                    f.Checked = true;
                    this.listView_files.Items.Add(f);
                }
            }
            if (Directory.GetDirectories(path).Length > 0)
            {
                foreach (String subPath in Directory.GetDirectories(path))
                {
                    addDseFiles(subPath);
                }
            }
        }

        /// <summary>
        /// Starts the dialog at the current path if that folder exists. A chosen folder is put into
        /// the text box, which refills the list, and is stored as the next source folder.
        /// </summary>
        private void button_browse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog formFolder = new FolderBrowserDialog();
            if (Directory.Exists(this.textBox_path.Text) == true)
            {
                formFolder.SelectedPath = this.textBox_path.Text;
            }
            if (formFolder.ShowDialog(this) == DialogResult.OK)
            {
                this.textBox_path.Text = formFolder.SelectedPath;

                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                                "Software\\Dradevik\\TachoPlus",
                                "convertSource", this.textBox_path.Text, true);
            }
        }

        /// <summary>
        /// When the selection moves, both the old and the new button raise CheckedChanged, so the
        /// list is refilled twice. Only the button that became checked changes _opt.
        /// </summary>
        private void radioButton_dse2ddd_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_dse2ddd.Checked)
            {
                _opt = ConvertOption.DSE2DDD;
            }
            this.textBox_path_TextChanged(sender, new EventArgs());
        }

        private void radioButton_ddd2dse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_ddd2dse.Checked)
            {
                _opt = ConvertOption.DDD2DSE;
            }
            this.textBox_path_TextChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Once this direction is chosen, getCcfFiles lists the packed card files.
        /// </summary>
        private void radioButton_ccf2ddd_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_ccf2ddd.Checked)
            {
                _opt = ConvertOption.CCF2DDD;
            }
            this.textBox_path_TextChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Chooses which listing method and which branch of the convert loop are used.
        /// </summary>
        private enum ConvertOption
        {
            DSE2DDD = 0,
            DDD2DSE = 1,
            CCF2DDD = 2
        }

    } // class END
}
