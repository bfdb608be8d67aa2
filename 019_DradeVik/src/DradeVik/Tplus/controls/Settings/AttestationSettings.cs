/*
 * A Windows Forms settings pane for attestation companies, built on PropertyPane and ISettings.
 * The constructor builds a group box around a one-column table that holds a hint label over a
 * button, then gives the button its image. Its ISettings members change nothing, and validation
 * always passes. LoadAttestations only empties PaneNodes.
 */
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings
{
    /// <summary>
    /// Einstellungen für Attestierungen.
    /// </summary>
    public class AttestationSettings : PropertyPane, ISettings
    {
        /// <summary>
        /// Root-Key der Attestierungsfirmen in den Policies
        /// </summary>
        private const string ATTESTATIONHEADER = "pane_attestationCompany_";

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public AttestationSettings()
        {
            // InitializeComponent has to run first because it creates
            // button_NewAttestationCompany, and setting Image before that would throw a
            // NullReferenceException.
            InitializeComponent();
            // With ImageAlign MiddleLeft and TextAlign MiddleRight, the icon and the caption sit
            // at opposite ends of the button.
            button_NewAttestationCompany.Image = ResourceTPlusV3.hinzufuegen_20;
        }

        #region Implementierung von ISettings

        public void HidePaneNodes()
        {
        }

        public void LoadSettings()
        {
        }

        /// <summary>
        /// Eine Seite wurde aktiviert
        /// </summary>
        public void PaneActivated()
        {
        }

        public void SaveSettings()
        {
        }

        public bool ValidateEntries()
        {
            // Nothing on this pane is editable, so validation never blocks a save.
            return true;
        }

        #endregion

        /// <summary>
        /// Leaves PaneNodes empty and adds nothing back.
        /// </summary>
        private void LoadAttestations()
        {
            // Clean up:
            PaneNodes.Clear();
        }

        #region Helfer

        /// <summary>
        ///  Neues Unternehmen erstellen
        /// </summary>
        private void button_NewAttestationCompany_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox_Companies;
        /// <summary>
        /// A single full-width column, with the label in row 0 and the button in row 1, and both
        /// rows sized to their content.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Companies;
        private System.Windows.Forms.Label label_EditCompaniesDescription;
        private System.Windows.Forms.Button button_NewAttestationCompany;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check is what keeps the call
            // from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // This runs whether or not disposing is true, so the base class always does its own
            // cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_Companies = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_Companies = new System.Windows.Forms.TableLayoutPanel();
            this.label_EditCompaniesDescription = new System.Windows.Forms.Label();
            this.button_NewAttestationCompany = new System.Windows.Forms.Button();
            this.groupBox_Companies.SuspendLayout();
            this.tableLayoutPanel_Companies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_Companies
            // 
            this.groupBox_Companies.AutoSize = true;
            this.groupBox_Companies.Controls.Add(this.tableLayoutPanel_Companies);
            this.groupBox_Companies.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_Companies.Location = new System.Drawing.Point(3, 3);
            this.groupBox_Companies.Name = "groupBox_Companies";
            this.groupBox_Companies.Size = new System.Drawing.Size(352, 70);
            this.groupBox_Companies.TabIndex = 0;
            this.groupBox_Companies.TabStop = false;
            this.groupBox_Companies.Text = TextResources.GetText(4881, "Bescheinigende Unternehmen");
            // 
            // tableLayoutPanel_Companies
            // 
            this.tableLayoutPanel_Companies.AutoSize = true;
            this.tableLayoutPanel_Companies.ColumnCount = 1;
            this.tableLayoutPanel_Companies.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Companies.Controls.Add(this.label_EditCompaniesDescription, 0, 0);
            this.tableLayoutPanel_Companies.Controls.Add(this.button_NewAttestationCompany, 0, 1);
            this.tableLayoutPanel_Companies.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_Companies.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_Companies.Name = "tableLayoutPanel_Companies";
            this.tableLayoutPanel_Companies.RowCount = 2;
            this.tableLayoutPanel_Companies.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Companies.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Companies.Size = new System.Drawing.Size(346, 51);
            this.tableLayoutPanel_Companies.TabIndex = 0;
            // 
            // label_EditCompaniesDescription
            // 
            this.label_EditCompaniesDescription.AutoSize = true;
            this.label_EditCompaniesDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_EditCompaniesDescription.Location = new System.Drawing.Point(3, 3);
            this.label_EditCompaniesDescription.Margin = new System.Windows.Forms.Padding(3);
            this.label_EditCompaniesDescription.Name = "label_EditCompaniesDescription";
            this.label_EditCompaniesDescription.Size = new System.Drawing.Size(340, 13);
            this.label_EditCompaniesDescription.TabIndex = 0;
            this.label_EditCompaniesDescription.Text = TextResources.GetText(4882, "Knoten erweitern um bereits bestehende Unternehmen zu bearbeiten");
            // 
            // button_NewAttestationCompany
            // 
            this.button_NewAttestationCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_NewAttestationCompany.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_NewAttestationCompany.Location = new System.Drawing.Point(3, 22);
            this.button_NewAttestationCompany.Name = "button_NewAttestationCompany";
            this.button_NewAttestationCompany.Size = new System.Drawing.Size(340, 26);
            this.button_NewAttestationCompany.TabIndex = 1;
            this.button_NewAttestationCompany.Text = TextResources.GetText(4883, "Neues Unternehmen hinzufügen");
            this.button_NewAttestationCompany.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_NewAttestationCompany.UseVisualStyleBackColor = true;
            this.button_NewAttestationCompany.Click += new System.EventHandler(this.button_NewAttestationCompany_Click);
            // 
            // AttestationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox_Companies);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "AttestationSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 76);
            this.groupBox_Companies.ResumeLayout(false);
            this.groupBox_Companies.PerformLayout();
            this.tableLayoutPanel_Companies.ResumeLayout(false);
            this.tableLayoutPanel_Companies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
