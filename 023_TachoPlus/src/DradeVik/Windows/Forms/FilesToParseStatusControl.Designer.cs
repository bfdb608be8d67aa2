namespace DradeVik.Windows.Forms
{
    partial class FilesToParseStatusControl
    {
        private System.ComponentModel.IContainer components = null;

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

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.olvFileList = new DradeVik.Windows.Forms.Controls.ObjectListView();
            ((System.ComponentModel.ISupportInitialize)(this.olvFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // olvFileList
            // 
            this.olvFileList.CellEditUseWholeCell = false;
            this.olvFileList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvFileList.FullRowSelect = true;
            this.olvFileList.Location = new System.Drawing.Point(0, 0);
            this.olvFileList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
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
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "FilesToParseStatusControl";
            this.Size = new System.Drawing.Size(995, 412);
            ((System.ComponentModel.ISupportInitialize)(this.olvFileList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DradeVik.Windows.Forms.Controls.ObjectListView olvFileList;
    }
}
