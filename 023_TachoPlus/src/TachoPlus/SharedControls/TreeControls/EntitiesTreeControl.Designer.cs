namespace TachoPlus.SharedControls.TreeControls
{
    partial class EntitiesTreeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataSearchTreeView1 = new DradeVik.Windows.Forms.Controls.DataSearchTreeView();
            this.SuspendLayout();
            // 
            // dataSearchTreeView1
            // 
            this.dataSearchTreeView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataSearchTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataSearchTreeView1.Location = new System.Drawing.Point(0, 0);
            this.dataSearchTreeView1.MaxNumberOfSelectedItems = null;
            this.dataSearchTreeView1.Name = "dataSearchTreeView1";
            this.dataSearchTreeView1.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.SearchResultsList;
            this.dataSearchTreeView1.SelectedObjects = new System.Collections.Generic.List<object>();
            this.dataSearchTreeView1.Size = new System.Drawing.Size(409, 490);
            this.dataSearchTreeView1.TabIndex = 1;
            this.dataSearchTreeView1.UniqueItemsSelection = true;
            this.dataSearchTreeView1.Load += new System.EventHandler(this.Control_Load);
            // 
            // EntitiesTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataSearchTreeView1);
            this.Name = "EntitiesTreeControl";
            this.Size = new System.Drawing.Size(409, 490);
            this.ResumeLayout(false);

        }

        #endregion

        private DradeVik.Windows.Forms.Controls.DataSearchTreeView dataSearchTreeView1;
    }
}
