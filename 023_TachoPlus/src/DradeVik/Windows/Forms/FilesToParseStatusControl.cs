/*
 * Shows parse status for a list of files in a four-column ObjectListView: the file name, a state
 * icon, the error text and a folder icon that opens Explorer. The caller hands over its list once
 * with SetList, then reports each processed file through AddUpdateFileStatus. That call adds
 * unknown files to the shared list, selects and redraws the row, and scrolls to it unless a filter
 * is active. ShowOnlyFilesWithError switches a filter on or off, and FinishedProcessing removes
 * the selection highlight once work ends.
 */
using DradeVik.Resources;
using DradeVik.Windows.Forms.Controls;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TachoPlus.Parser;

namespace DradeVik.Windows.Forms
{
    public partial class FilesToParseStatusControl : UserControl
    {
        /// <summary>
        /// The three icon bitmaps belong to this control and are disposed in Dispose; all three
        /// share the error icon's size.
        /// </summary>
        private Bitmap _errorIcon;
        private Bitmap _okIcon;
        private Bitmap _folderIcon;
        /// <summary>
        /// Kept so the click handler can tell whether a click hit the folder column, by comparing
        /// column indexes.
        /// </summary>
        private OLVColumn _folderColumn;

        /// <summary>
        /// The same list instance that was passed to SetList, so items added here also appear in
        /// the caller's list.
        /// </summary>
        public List<FileInformation> List { get; private set; }    

        public FilesToParseStatusControl()
        {
            InitializeComponent();

            // All three icons are scaled to the error icon's size, so the state and folder
            // columns, which are sized from it, fit any of them.
            // Each resource read makes a new bitmap, so the three sources are read once and released.
            using (Bitmap error = ResourceTPlusV3.fehler_20, ok = ResourceTPlusV3.ok_20, folder = ResourceTPlusV3.ordner_zu_20)
            {
                _errorIcon = new Bitmap(error, error.Size);
                _okIcon = new Bitmap(ok, error.Size);
                _folderIcon = new Bitmap(folder, error.Size);
            }

            SetupGrid(olvFileList);
        }

        public void SetList(List<FileInformation> list)
        {
            this.List = list;
            olvFileList.SetObjects(this.List);            
        }

        /// <summary>
        /// Returns the item's position found before any add, so a newly added item returns -1
        /// rather than its new position.
        /// </summary>
        public int AddUpdateFileStatus(FileInformation item)
        {
            int index = List.IndexOf(item);
            if(index == -1)
            {
                List.Add(item);
            }
            olvFileList.SelectedIndices.Clear();
            olvFileList.SelectObject(item);
            olvFileList.RefreshObject(item);
            // While a filter hides rows, positions in the view no longer match List indexes, so
            // scrolling is skipped.
            if(olvFileList.UseFiltering == false)
            {
                olvFileList.EnsureVisible(index == -1 ? List.Count - 1 : index);
            }

            return index;
        }

        public void FinishedProcessing()
        {
            olvFileList.SelectedIndices.Clear();
            olvFileList.SelectedRowDecoration = null;
        }

        public void ShowOnlyFilesWithError(bool onlyWithError)
        {
            if (onlyWithError)
            {
                olvFileList.UseFiltering = true;
                // Rows whose HasError is null (not yet parsed) or false are hidden; only true
                // passes.
                olvFileList.ModelFilter = new ModelFilter(x => ((FileInformation)x).HasError == true);
            }
            else
            {
                // The old ModelFilter stays assigned but unused; the next call with true replaces
                // it.
                olvFileList.UseFiltering = false;
            }
        }

        private void SetupGrid(ObjectListView olvList)
        {
            // A row is two font lines tall, so wrapped file names and error texts get a second
            // line.
            olvList.RowHeight = olvList.Font.Height * 2;
            olvList.ShowImagesOnSubItems = true;

            // The name and error columns both have FreeSpaceProportion 50, so they split the spare
            // width equally.
            OLVColumn column = new OLVColumn()
            {
                Name = "FileName",
                AspectGetter = new AspectGetterDelegate(FileNameGetter),
                Text = TextResources.GetText(7818, "Dateinamen"),
                FreeSpaceProportion = 50,
                UseFiltering = false,
                WordWrap = true
            };
            olvList.Columns.Add(column);

            column = new OLVColumn()
            {
                Text = "",
                ImageGetter = new ImageGetterDelegate(FileParseStateImageGetter),
                Width = _errorIcon.Width
            };
            olvList.Columns.Add(column);

            // Bound by aspect name to the row object's ErrorMessage member instead of a getter
            // delegate.
            column = new OLVColumn(TextResources.GetText(7819, "Fehler Beschreibung"), "ErrorMessage");
            column.WordWrap = true;
            column.FreeSpaceProportion = 50;
            olvList.Columns.Add(column);

            // Returns the same icon for every row; its width equals the error icon's width because
            // all icons are scaled alike.
            _folderColumn = new OLVColumn()
            {
                Text = "",
                ImageGetter = new ImageGetterDelegate(
                rowObject =>
                {
                    return _folderIcon;
                }),
                Width = _okIcon.Width
            };
            olvList.Columns.Add(_folderColumn);
            olvList.CellClick += OlvListOnCellClick;
        }

        private void OlvListOnCellClick(object sender, CellClickEventArgs e)
        {
            // Only single clicks on the folder column open Explorer; clicks elsewhere and double
            // clicks do nothing.
            if (e.ClickCount == 1 && e.ColumnIndex == _folderColumn.Index)
            {
                var resultEntity = e.Item.RowObject as FileInformation;
                if (resultEntity != null)
                {
                    OpenFolderInExplorer(resultEntity);
                }
            }
        }

        private void OpenFolderInExplorer(FileInformation entity)
        {
            // Nothing happens if the file no longer exists at its path.
            if (File.Exists(entity.FilePath) == false)
                return;

            // "/select," makes Explorer open the containing folder with the file highlighted; the
            // quotes keep paths with spaces as one argument.
            var parameters = "/e, /select, \"" + entity.FilePath + "\"";
            System.Diagnostics.Process.Start("explorer.exe", parameters);
        }

        private object FileNameGetter(object rowobject)
        {
            var item = rowobject as FileInformation;
            if (item != null)
            {
                return Path.GetFileName(item.FilePath);
            }
            return "";
        }

        private object FileParseStateImageGetter(object rowObject)
        {
            Bitmap img = null;
            FileInformation file = rowObject as FileInformation;
            if (file != null)
            {
                // A null HasError means no result yet, so no icon is drawn; true gives the error
                // icon and false the OK icon.
                if (file.HasError.HasValue)
                {
                    img = file.HasError.Value ? _errorIcon : _okIcon;
                }
            }
            return img;
        }
    }
}
