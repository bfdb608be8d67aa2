namespace TachoPlus.SharedControls.TreeControls;

partial class FilterByVehiclesDrivenControl
{
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        dataSearchTreeView1 = new DradeVik.Windows.Forms.Controls.DataSearchTreeView();
        SuspendLayout();
        // 
        // dataSearchTreeView1
        // 
        dataSearchTreeView1.Cursor = System.Windows.Forms.Cursors.Default;
        dataSearchTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
        dataSearchTreeView1.Location = new System.Drawing.Point(0, 0);
        dataSearchTreeView1.Name = "dataSearchTreeView1";
        dataSearchTreeView1.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.SearchResultsList;
        dataSearchTreeView1.Size = new System.Drawing.Size(414, 450);
        dataSearchTreeView1.TabIndex = 0;
        dataSearchTreeView1.UniqueItemsSelection = true;
        // 
        // FilterByVehiclesDrivenControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(dataSearchTreeView1);
        Name = "FilterByVehiclesDrivenControl";
        Size = new System.Drawing.Size(414, 450);
        Load += new System.EventHandler(FilterByVehiclesDrivenControl_Load);
        ResumeLayout(false);
    }

    private DradeVik.Windows.Forms.Controls.DataSearchTreeView dataSearchTreeView1;
}
