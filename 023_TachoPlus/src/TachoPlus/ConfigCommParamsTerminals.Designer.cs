namespace TachoPlus
{
    partial class ConfigCommParamsTerminals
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupCommParams = new System.Windows.Forms.GroupBox();
            this.txtOnlineTo = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOnline_from = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOnlineIntervall = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxJobs = new System.Windows.Forms.GroupBox();
            this.checkPolling = new System.Windows.Forms.CheckBox();
            this.checkSendTime = new System.Windows.Forms.CheckBox();
            this.checkMessages = new System.Windows.Forms.CheckBox();
            this.checkCalc = new System.Windows.Forms.CheckBox();
            this.txtJob1 = new System.Windows.Forms.MaskedTextBox();
            this.line1 = new DradeVik.Windows.Forms.Controls.Line();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupCommParams.SuspendLayout();
            this.groupBoxJobs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupCommParams
            // 
            this.groupCommParams.Controls.Add(this.txtOnlineTo);
            this.groupCommParams.Controls.Add(this.label3);
            this.groupCommParams.Controls.Add(this.txtOnline_from);
            this.groupCommParams.Controls.Add(this.label2);
            this.groupCommParams.Controls.Add(this.txtOnlineIntervall);
            this.groupCommParams.Controls.Add(this.label1);
            this.groupCommParams.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupCommParams.Location = new System.Drawing.Point(0, 274);
            this.groupCommParams.Name = "groupCommParams";
            this.groupCommParams.Size = new System.Drawing.Size(368, 96);
            this.groupCommParams.TabIndex = 11;
            this.groupCommParams.TabStop = false;
            this.groupCommParams.Text = global::DradeVik.Resources.TextResources.GetText(4573, "Kommunikation");
            // 
            // txtOnlineTo
            // 
            this.txtOnlineTo.Location = new System.Drawing.Point(233, 57);
            this.txtOnlineTo.Mask = "90:00";
            this.txtOnlineTo.Name = "txtOnlineTo";
            this.txtOnlineTo.Size = new System.Drawing.Size(47, 20);
            this.txtOnlineTo.TabIndex = 10;
            this.txtOnlineTo.ValidatingType = typeof(System.DateTime);
            this.txtOnlineTo.Validating += new System.ComponentModel.CancelEventHandler(this.txtOnlineTo_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(202, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = global::DradeVik.Resources.TextResources.GetText(252, "bis");
            // 
            // txtOnline_from
            // 
            this.txtOnline_from.Location = new System.Drawing.Point(135, 57);
            this.txtOnline_from.Mask = "90:00";
            this.txtOnline_from.Name = "txtOnline_from";
            this.txtOnline_from.Size = new System.Drawing.Size(47, 20);
            this.txtOnline_from.TabIndex = 8;
            this.txtOnline_from.ValidatingType = typeof(System.DateTime);
            this.txtOnline_from.Validating += new System.ComponentModel.CancelEventHandler(this.txtOnline_from_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = global::DradeVik.Resources.TextResources.GetText(4574, "Online von");
            // 
            // txtOnlineIntervall
            // 
            this.txtOnlineIntervall.Location = new System.Drawing.Point(135, 19);
            this.txtOnlineIntervall.Mask = "000";
            this.txtOnlineIntervall.Name = "txtOnlineIntervall";
            this.txtOnlineIntervall.Size = new System.Drawing.Size(47, 20);
            this.txtOnlineIntervall.TabIndex = 6;
            this.txtOnlineIntervall.Validating += new System.ComponentModel.CancelEventHandler(this.txtOnlineIntervall_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = global::DradeVik.Resources.TextResources.GetText(4575, "Online Intervall in s");
            // 
            // groupBoxJobs
            // 
            this.groupBoxJobs.Controls.Add(this.checkPolling);
            this.groupBoxJobs.Controls.Add(this.checkSendTime);
            this.groupBoxJobs.Controls.Add(this.checkMessages);
            this.groupBoxJobs.Controls.Add(this.checkCalc);
            this.groupBoxJobs.Controls.Add(this.txtJob1);
            this.groupBoxJobs.Controls.Add(this.line1);
            this.groupBoxJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxJobs.Location = new System.Drawing.Point(0, 0);
            this.groupBoxJobs.Name = "groupBoxJobs";
            this.groupBoxJobs.Size = new System.Drawing.Size(368, 274);
            this.groupBoxJobs.TabIndex = 10;
            this.groupBoxJobs.TabStop = false;
            this.groupBoxJobs.Text = global::DradeVik.Resources.TextResources.GetText(4576, "Jobs");
            // 
            // checkPolling
            // 
            this.checkPolling.AutoSize = true;
            this.checkPolling.Location = new System.Drawing.Point(18, 172);
            this.checkPolling.Name = "checkPolling";
            this.checkPolling.Size = new System.Drawing.Size(57, 17);
            this.checkPolling.TabIndex = 5;
            this.checkPolling.Text = global::DradeVik.Resources.TextResources.GetText(4577, "Polling");
            this.checkPolling.UseVisualStyleBackColor = true;
            // 
            // checkSendTime
            // 
            this.checkSendTime.AutoSize = true;
            this.checkSendTime.Location = new System.Drawing.Point(18, 137);
            this.checkSendTime.Name = "checkSendTime";
            this.checkSendTime.Size = new System.Drawing.Size(82, 17);
            this.checkSendTime.TabIndex = 3;
            this.checkSendTime.Text = global::DradeVik.Resources.TextResources.GetText(4578, "Zeit senden");
            this.checkSendTime.UseVisualStyleBackColor = true;
            // 
            // checkMessages
            // 
            this.checkMessages.AutoSize = true;
            this.checkMessages.Location = new System.Drawing.Point(18, 102);
            this.checkMessages.Name = "checkMessages";
            this.checkMessages.Size = new System.Drawing.Size(117, 17);
            this.checkMessages.TabIndex = 2;
            this.checkMessages.Text = global::DradeVik.Resources.TextResources.GetText(4579, "Meldungen senden");
            this.checkMessages.UseVisualStyleBackColor = true;
            // 
            // checkCalc
            // 
            this.checkCalc.AutoSize = true;
            this.checkCalc.Location = new System.Drawing.Point(18, 67);
            this.checkCalc.Name = "checkCalc";
            this.checkCalc.Size = new System.Drawing.Size(84, 17);
            this.checkCalc.TabIndex = 1;
            this.checkCalc.Text = global::DradeVik.Resources.TextResources.GetText(4580, "Berechnung");
            this.checkCalc.UseVisualStyleBackColor = true;
            // 
            // txtJob1
            // 
            this.txtJob1.Location = new System.Drawing.Point(18, 31);
            this.txtJob1.Mask = "90:00";
            this.txtJob1.Name = "txtJob1";
            this.txtJob1.Size = new System.Drawing.Size(48, 20);
            this.txtJob1.TabIndex = 0;
            this.txtJob1.ValidatingType = typeof(System.DateTime);
            this.txtJob1.Validating += new System.ComponentModel.CancelEventHandler(this.txtJob1_Validating);
            // 
            // line1
            // 
            this.line1.BorderColor = System.Drawing.SystemColors.ControlText;
            this.line1.Location = new System.Drawing.Point(24, 47);
            this.line1.Name = "line1";
            this.line1.Orientation = DradeVik.Windows.Forms.Controls.LineOrientation.Vertical;
            this.line1.Size = new System.Drawing.Size(1, 142);
            this.line1.TabIndex = 4;
            this.line1.TabStop = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ConfigCommParamsTerminals
            // 
            this.Controls.Add(this.groupBoxJobs);
            this.Controls.Add(this.groupCommParams);
            this.Name = "ConfigCommParamsTerminals";
            this.Size = new System.Drawing.Size(368, 370);
            this.Load += new System.EventHandler(this.ConfigCommParamsTerminals_Load);
            this.groupCommParams.ResumeLayout(false);
            this.groupCommParams.PerformLayout();
            this.groupBoxJobs.ResumeLayout(false);
            this.groupBoxJobs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupCommParams;
        private System.Windows.Forms.MaskedTextBox txtOnlineTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox txtOnline_from;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox txtOnlineIntervall;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxJobs;
        private System.Windows.Forms.CheckBox checkPolling;
        private System.Windows.Forms.CheckBox checkSendTime;
        private System.Windows.Forms.CheckBox checkMessages;
        private System.Windows.Forms.CheckBox checkCalc;
        private System.Windows.Forms.MaskedTextBox txtJob1;
        private DradeVik.Windows.Forms.Controls.Line line1;
        public System.Windows.Forms.ErrorProvider errorProvider;
    }
}
