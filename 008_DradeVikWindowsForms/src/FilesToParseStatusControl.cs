/*
 * Shows the batch in an ObjectListView with four columns: file name, a status icon, the error text
 * and a folder icon. It keeps the list object it is given, appends unknown items to it, and
 * selects and refreshes the row of each reported file. A filter can hide every file that has not
 * failed. A single click in the folder column opens Explorer with that file selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using System.IO;
using System.Diagnostics;

namespace DradeVik.Windows.Forms
{
    public class FilesToParseStatusControl : UserControl
    {
        Bitmap _errorIcon;
        Bitmap _okIcon;
        Bitmap _folderIcon;
        Controls.OLVColumn _folderColumn;

        public List<FileParseInfo> List
        {
            get; private set;
        }

        System.ComponentModel.IContainer components;
        Controls.ObjectListView olvFileList;

        public FilesToParseStatusControl()
        {
            InitializeComponent();
            // All three icons are redrawn at the error icon's size, so the two icon columns sized
            // from them match.
            // Each resource read makes a new bitmap, so the three sources are read once and released.
            using (Bitmap error = ResourceTPlusV3.fehler_20, ok = ResourceTPlusV3.ok_20, folder = ResourceTPlusV3.ordner_zu_20)
            {
                this._errorIcon = new Bitmap(error, error.Size);
                this._okIcon = new Bitmap(ok, error.Size);
                this._folderIcon = new Bitmap(folder, error.Size);
            }

            SetupGrid(olvFileList);
        }

        public void SetList(List<FileParseInfo> list)
        {
            List = list;
            olvFileList.SetObjects(List);
        }

        /// <summary>
        /// Returns list index of item
        /// </summary>
        public int AddUpdateFileStatus(FileParseInfo item)
        {
            // IndexOf compares references because FileParseInfo does not override Equals. An
            // update must therefore pass the very instance already in the list; another instance
            // with the same path is appended as a new row. The index returned is the one found
            // before any append.
            var ix = List.IndexOf(item);
            if(ix == -1)
            {
                List.Add(item);
            }

            // Clearing first leaves only the current file selected, which marks progress in the
            // grid.
            olvFileList.SelectedIndices.Clear();
            olvFileList.SelectObject(item);
            olvFileList.RefreshObject(item);
            if (!olvFileList.UseFiltering)
            {
                //Get issue via tests, where the items seems to be not in the correct positon. Probably https://sourceforge.net/p/objectlistview/bugs/163/
                olvFileList.EnsureVisible(ix == -1 ? List.Count - 1 : ix);
            }
            return ix;
        }

        public void FinishedProcessing()
        {
            olvFileList.SelectedIndices.Clear();
            // Dropping the decoration along with the selection leaves no row highlighted after the
            // run.
            olvFileList.SelectedRowDecoration = null;
        }

        public void ShowOnlyFilesWithError(bool onlyWithError)
        {
            if (onlyWithError)
            {
                olvFileList.UseFiltering = true;
                // Keeps only rows whose HasError is true; unprocessed (null) and successful files
                // are hidden.
                olvFileList.ModelFilter = new Controls.ModelFilter(x => ((FileParseInfo) x).HasError == true);
            }
            else
            {
                // Turning filtering off shows all rows again; the old filter stays assigned but is
                // unused.
                olvFileList.UseFiltering = false;
            }
        }


        private void SetupGrid(Controls.ObjectListView olvList)
        {
            // Double row height leaves room for the word-wrapped name and error columns.
            olvList.RowHeight = olvList.Font.Height * 2;
            olvList.ShowImagesOnSubItems = true;

            // The name and error columns each take 50 parts of the free width, so they split it
            // equally.
            var colFileName = new Controls.OLVColumn
            {
                Name = "FileName",
                AspectGetter = FileNameGetter,
                Text = TextResources.GetText(7818, "Dateinamen"),
                FreeSpaceProportion = 50,
                UseFiltering = false,
                WordWrap = true
            };
            olvList.Columns.Add(colFileName);

            //Parse state
            var colParseStatus = new Controls.OLVColumn
            {
                Text = "",
                ImageGetter = FileParseStateImageGetter,
                Width = _errorIcon.Width
            };
            olvList.Columns.Add(colParseStatus);

            // The "ErrorMessage" aspect is read by property name, so renaming that property
            // empties this column.
            var colParseError = new Controls.OLVColumn(TextResources.GetText(7819, "Fehler Beschreibung"), "ErrorMessage");
            colParseError.WordWrap = true;
            colParseError.FreeSpaceProportion = 50;
            olvList.Columns.Add(colParseError);

            //Open file
            _folderColumn = new Controls.OLVColumn
            {
                Text = "",
                ImageGetter = rowObject => _folderIcon,
                Width = _okIcon.Width
            };
            // Kept in a field because the click handler finds folder clicks by this column's
            // index. Every row shows the folder icon.
            olvList.Columns.Add(_folderColumn);
            olvList.CellClick += OlvListOnCellClick;
        }

        private void OlvListOnCellClick(object sender, Controls.CellClickEventArgs e)
        {
            // Clicks with a count other than one, such as the second click of a double click, do
            // nothing.
            if (e.ClickCount == 1)
            {

                if (e.ColumnIndex == _folderColumn.Index)
                {
                    var item = e.Item.RowObject as FileParseInfo;
                    if (item != null)
                    {
                        OpenFolderInExplorer(item);
                    }
                }
            }
        }

        private void OpenFolderInExplorer(FileParseInfo entity)
        {
            // Does nothing when the file no longer exists, or when FilePath is null or empty,
            // since File.Exists returns false for those.
            if (!File.Exists(entity.FilePath)) return;

            // /select opens the containing folder with the file highlighted; the quotes keep paths
            // that contain spaces in one piece.
            var args = "/e, /select, \"" + entity.FilePath + "\"";
            System.Diagnostics.Process.Start("explorer.exe", args);
        }


        private object FileNameGetter(object rowobject)
        {
            var o = rowobject as FileParseInfo;
            if (o != null)
            {
                // Reads FilePath directly instead of the cached FileName, so a changed path shows
                // after the next refresh.
                return Path.GetFileName(o.FilePath);
            }
            return "";
        }


        private object FileParseStateImageGetter(object rowObject)
        {
            Bitmap img = null;
            var doc = rowObject as FileParseInfo;
            if (doc != null)
            {
                if (doc.HasError.HasValue)
                {
                    // A null HasError leaves the cell without an image, which marks a file not yet
                    // processed.
                    img = doc.HasError.Value ? _errorIcon : _okIcon;
                }
            }
            return img;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (_errorIcon != null) _errorIcon.Dispose();
                if (_okIcon != null) _okIcon.Dispose();
                if (_folderIcon != null) _folderIcon.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.olvFileList = new DradeVik.Windows.Forms.Controls.ObjectListView();
            ((System.ComponentModel.ISupportInitialize)(this.olvFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // olvFileList
            // 
            this.olvFileList.CellEditUseWholeCell = false;
            this.olvFileList.Cursor = Cursors.Default;
            this.olvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvFileList.FullRowSelect = true;
            this.olvFileList.Location = new System.Drawing.Point(0, 0);
            this.olvFileList.Margin = new System.Windows.Forms.Padding(4);
            this.olvFileList.Name = "olvFileList";
            this.olvFileList.ShowGroups = false;
            this.olvFileList.Size = new System.Drawing.Size(995, 412);
            this.olvFileList.TabIndex = 46;
            this.olvFileList.UseCellFormatEvents = true;
            this.olvFileList.UseCompatibleStateImageBehavior = false;
            this.olvFileList.View = System.Windows.Forms.View.Details;
            // 
            // FilesToParseStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.olvFileList);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FilesToParseStatusControl";
            this.Size = new System.Drawing.Size(995, 412);
            ((System.ComponentModel.ISupportInitialize)(this.olvFileList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
