/*
 * Builds a form with a hidden menu panel holding settings and close buttons, and a toolbar with
 * one save button. When a StartupForm is the MDI parent, both buttons go through it: close hides
 * the view, and settings are shown by the parent. Otherwise close shuts the form and settings use
 * the static call.
 */
namespace DradeVik.Tplus.Forms {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DradeVik.Data;


    public class TplusView : Form {
        private ImageList _imageList;
        protected Panel pn_InnerMenu;
        protected Button bt_settings;
        protected Button bt_close;
        protected Panel _pn_toolBar;
        protected ToolBar _toolBar;
        /// <summary>
        /// Its ImageIndex 0 picks the first image from the resource stream in _imageList.
        /// </summary>
        private ToolBarButton toolBarButton_save;
        private IContainer components;

        public TplusView() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TplusView));
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this.pn_InnerMenu = new System.Windows.Forms.Panel();
            this.bt_settings = new System.Windows.Forms.Button();
            this.bt_close = new System.Windows.Forms.Button();
            this._pn_toolBar = new System.Windows.Forms.Panel();
            this._toolBar = new System.Windows.Forms.ToolBar();
            this.toolBarButton_save = new System.Windows.Forms.ToolBarButton();
            this.pn_InnerMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _imageList
            // 
            this._imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this._imageList.ImageSize = new System.Drawing.Size(24, 24);
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pn_InnerMenu
            // 
            this.pn_InnerMenu.AutoScroll = true;
            this.pn_InnerMenu.BackColor = System.Drawing.Color.Transparent;
            this.pn_InnerMenu.Controls.Add(this.bt_settings);
            this.pn_InnerMenu.Controls.Add(this.bt_close);
            this.pn_InnerMenu.Location = new System.Drawing.Point(720, 240);
            this.pn_InnerMenu.Name = "pn_InnerMenu";
            this.pn_InnerMenu.Size = new System.Drawing.Size(168, 248);
            this.pn_InnerMenu.TabIndex = 41;
            this.pn_InnerMenu.Visible = false;
            // 
            // bt_settings
            // 
            this.bt_settings.Anchor = System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.bt_settings.BackColor = System.Drawing.SystemColors.Control;
            this.bt_settings.Image = ((System.Drawing.Image)(resources.GetObject("bt_settings.Image")));
            this.bt_settings.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_settings.Location = new System.Drawing.Point(8, 8);
            this.bt_settings.Name = "bt_settings";
            this.bt_settings.Size = new System.Drawing.Size(152, 32);
            this.bt_settings.TabIndex = 20;
            this.bt_settings.Text = DradeVik.Resources.TextResources.GetText(255, "Einstellung", new object[0]);
            this.bt_settings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_settings.Click += new System.EventHandler(this.OnClick_bt_settings);
            // 
            // bt_close
            // 
            this.bt_close.Anchor = System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.bt_close.BackColor = System.Drawing.SystemColors.Control;
            this.bt_close.Image = ((System.Drawing.Image)(resources.GetObject("bt_close.Image")));
            this.bt_close.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_close.Location = new System.Drawing.Point(8, 40);
            this.bt_close.Name = "bt_close";
            this.bt_close.Size = new System.Drawing.Size(152, 32);
            this.bt_close.TabIndex = 19;
            this.bt_close.Text = DradeVik.Resources.TextResources.GetText(78, "Ende", new object[0]);
            this.bt_close.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_close.Click += new System.EventHandler(this.OnClick_bt_close);
            // 
            // _pn_toolBar
            // 
            this._pn_toolBar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._pn_toolBar.Location = new System.Drawing.Point(904, 0);
            this._pn_toolBar.Name = "_pn_toolBar";
            this._pn_toolBar.Size = new System.Drawing.Size(48, 518);
            this._pn_toolBar.TabIndex = 42;
            // 
            // _toolBar
            // 
            this._toolBar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                this.toolBarButton_save});
            this._toolBar.ButtonSize = new System.Drawing.Size(38, 38);
            this._toolBar.Dock = System.Windows.Forms.DockStyle.None;
            this._toolBar.DropDownArrows = true;
            this._toolBar.ImageList = this._imageList;
            this._toolBar.Location = new System.Drawing.Point(848, 8);
            this._toolBar.Name = "_toolBar";
            this._toolBar.ShowToolTips = true;
            this._toolBar.Size = new System.Drawing.Size(36, 42);
            this._toolBar.TabIndex = 0;
            // 
            // toolBarButton_save
            // 
            this.toolBarButton_save.ImageIndex = 0;
            this.toolBarButton_save.ToolTipText = "Speichern";
            // 
            // TplusView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(952, 518);
            this.Controls.Add(this._pn_toolBar);
            this.Controls.Add(this.pn_InnerMenu);
            this.Controls.Add(this._toolBar);
            this.Name = "TplusView";
            this.Text = DradeVik.Resources.TextResources.GetText(332, "TplusView", new object[0]);
            this.pn_InnerMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void OnClick_bt_close(object sender, System.EventArgs e) {
            // The exact type check means a subclass of StartupForm as MDI parent takes the else
            // branch, so the view closes instead of being hidden.
            if (MdiParent != null
                && MdiParent.GetType() == typeof(TachoPlus.Fleet.StartupForm)) {
                ((TachoPlus.Fleet.StartupForm)MdiParent).HideView(this);
            } else {
                Close();
            }
        }

        private void OnClick_bt_settings(object sender, System.EventArgs e) {
            if (MdiParent != null
                && MdiParent.GetType() == typeof(TachoPlus.Fleet.StartupForm)) {
                ((TachoPlus.Fleet.StartupForm)MdiParent).ShowSettings();
            } else {
                // Without that parent, this form itself is handed to the static settings method.
                TachoPlus.Fleet.StartupForm.ShowSettings(this);
            }
        }
    }
}
