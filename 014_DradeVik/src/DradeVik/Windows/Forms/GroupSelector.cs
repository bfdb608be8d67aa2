/*
 * A dialog that lists group names and hands back the one the user picks. The constructor copies
 * only the Text of each passed item into a single-select list and preselects the first entry. OK
 * stores the selected text, which getSelectedGroup then returns, and sets DialogResult to OK. The
 * abort button closes with DialogResult.Abort and leaves the empty string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// Eine Auswahlliste der Gruppen
    /// </summary>
    public class GroupSelector : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView lsv_groups;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Label lb_groups;
        private System.Windows.Forms.ImageList imageListSelector;
        private System.Windows.Forms.Button bt_abort;
        private System.ComponentModel.IContainer components;

        public GroupSelector(ListViewItem[] groups)
        {
            // Must run first because it creates the controls whose texts are set next.
            InitializeComponent();

            //Texte einsetzen
            this.Text = DradeVik.Resources.TextResources.GetText(1491, "Gruppe wählen");
            lb_groups.Text = DradeVik.Resources.TextResources.GetText(737, "Gruppen");
            bt_OK.Text = DradeVik.Resources.TextResources.GetText(175, "OK");
            bt_abort.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen");

            lsv_groups.Clear();
            for (int i = 0; i < groups.Length; i++)
            {
                // Image index 0 shows the first image of imageListSelector for every group. Other
                // data on the passed items is not kept.
                lsv_groups.Items.Add(groups[i].Text, 0);
            }
            if (lsv_groups.Items.Count != 0)
            {
                // This lets OK succeed without a click. With an empty array nothing is selected,
                // so OK only shows the warning.
                lsv_groups.Items[0].Selected = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupSelector));
            this.lsv_groups = new System.Windows.Forms.ListView();
            this.bt_OK = new System.Windows.Forms.Button();
            this.lb_groups = new System.Windows.Forms.Label();
            this.imageListSelector = new System.Windows.Forms.ImageList(this.components);
            this.bt_abort = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lsv_groups
            // 
            this.lsv_groups.FullRowSelect = true;
            this.lsv_groups.HideSelection = false;
            this.lsv_groups.Location = new System.Drawing.Point(8, 24);
            this.lsv_groups.MultiSelect = false;
            this.lsv_groups.Name = "lsv_groups";
            this.lsv_groups.Size = new System.Drawing.Size(240, 272);
            this.lsv_groups.SmallImageList = this.imageListSelector;
            this.lsv_groups.TabIndex = 0;
            this.lsv_groups.View = System.Windows.Forms.View.List;
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(136, 312);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(112, 24);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = DradeVik.Resources.TextResources.GetText(175, "OK");
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // lb_groups
            // 
            this.lb_groups.Location = new System.Drawing.Point(8, 8);
            this.lb_groups.Name = "lb_groups";
            this.lb_groups.Size = new System.Drawing.Size(96, 16);
            this.lb_groups.TabIndex = 3;
            this.lb_groups.Text = DradeVik.Resources.TextResources.GetText(737, "Gruppen");
            // 
            // imageListSelector
            // 
            this.imageListSelector.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListSelector.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSelector.ImageStream")));
            this.imageListSelector.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bt_abort
            // 
            this.bt_abort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.bt_abort.Location = new System.Drawing.Point(8, 312);
            this.bt_abort.Name = "bt_abort";
            this.bt_abort.Size = new System.Drawing.Size(112, 24);
            this.bt_abort.TabIndex = 4;
            this.bt_abort.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
            // 
            // GroupSelector
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(256, 346);
            this.Controls.Add(this.bt_abort);
            this.Controls.Add(this.lb_groups);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.lsv_groups);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GroupSelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = DradeVik.Resources.TextResources.GetText(1491, "Gruppe wählen");
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// gibt die gewählte Gruppe zurück
        /// </summary>
        public string getSelectedGroup()
        {
            return _returnedGroup;
        }
        /// <summary>
        /// Stays "" unless OK was accepted with a selection, so callers should check DialogResult
        /// first.
        /// </summary>
        private string _returnedGroup="";

        /// <summary>
        /// Der Benutzer hat auf OK geklickt, das Dialogergebnis ist jetzt OK
        /// </summary>
        private void bt_OK_Click(object sender, System.EventArgs e)
        {
            // MultiSelect is false, so the count is 0 or 1. With 0 the warning appears and the
            // dialog stays open.
            if (lsv_groups.SelectedItems.Count == 1)
            {
                this._returnedGroup = lsv_groups.SelectedItems[0].Text;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Sie müssen zuerst eine Gruppe auswählen", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
