namespace TPlus.controls
{
    partial class WorkLawParam
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox_checkWorktimeDay = new System.Windows.Forms.CheckBox();
            this.textBox_workTimeDay = new System.Windows.Forms.TextBox();
            this.textBox_workTimeWeek = new System.Windows.Forms.TextBox();
            this.checkBox_checkWorkTimeWeek = new System.Windows.Forms.CheckBox();
            this.textBox_workTimePause = new System.Windows.Forms.TextBox();
            this.checkBox_checkWorkTimePause = new System.Windows.Forms.CheckBox();
            this.textBox_minWorkPause = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox_checkMinPauseTime1 = new System.Windows.Forms.CheckBox();
            this.textBox_minPausTime1 = new System.Windows.Forms.TextBox();
            this.textBox_pausWorkTime1 = new System.Windows.Forms.TextBox();
            this.textBox_pausWorkTime2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_minPausTime2 = new System.Windows.Forms.TextBox();
            this.checkBox_checkMinPauseTime2 = new System.Windows.Forms.CheckBox();
            this.textBox_pausWorkTime3 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_minPausTime3 = new System.Windows.Forms.TextBox();
            this.checkBox_checkMinPauseTime3 = new System.Windows.Forms.CheckBox();
            this.textBox_workForbiddenTo1 = new System.Windows.Forms.TextBox();
            this.checkBox_checkWorkForbidden1 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_workForbiddenFrom1 = new System.Windows.Forms.TextBox();
            this.textBox_workForbiddenFrom2 = new System.Windows.Forms.TextBox();
            this.textBox_workForbiddenTo2 = new System.Windows.Forms.TextBox();
            this.checkBox_checkWorkForbidden2 = new System.Windows.Forms.CheckBox();
            this.textBox_workForbiddenWeekTo = new System.Windows.Forms.TextBox();
            this.textBox_workForbiddenWeekFrom = new System.Windows.Forms.TextBox();
            this.checkBox_checkWorkForbiddenWeek = new System.Windows.Forms.CheckBox();
            this.comboBox_workForbiddenWeekDayFrom = new System.Windows.Forms.ComboBox();
            this.comboBox__workForbiddenWeekDayTo = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_ruleName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_checkWeekOrdinary = new System.Windows.Forms.TextBox();
            this.checkBox_checkWeekOrdinary = new System.Windows.Forms.CheckBox();
            this.textBox_checkWeekReduced = new System.Windows.Forms.TextBox();
            this.checkBox_checkWeekReduced = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel_workLawParam = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_workLawParam.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label1, 4);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 29);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(244, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = DradeVik.Resources.TextResources.GetText(3830, "Maximale Arbeitszeit");
            // 
            // checkBox_checkWorktimeDay
            // 
            this.checkBox_checkWorktimeDay.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWorktimeDay, 3);
            this.checkBox_checkWorktimeDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWorktimeDay.Location = new System.Drawing.Point(3, 48);
            this.checkBox_checkWorktimeDay.Name = "checkBox_checkWorktimeDay";
            this.checkBox_checkWorktimeDay.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkWorktimeDay.TabIndex = 1;
            this.checkBox_checkWorktimeDay.Text = DradeVik.Resources.TextResources.GetText(6195, "Pro Tag");
            this.checkBox_checkWorktimeDay.UseVisualStyleBackColor = true;
            // 
            // textBox_workTimeDay
            // 
            this.textBox_workTimeDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workTimeDay.Location = new System.Drawing.Point(189, 48);
            this.textBox_workTimeDay.Name = "textBox_workTimeDay";
            this.textBox_workTimeDay.Size = new System.Drawing.Size(58, 20);
            this.textBox_workTimeDay.TabIndex = 2;
            this.textBox_workTimeDay.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // textBox_workTimeWeek
            // 
            this.textBox_workTimeWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workTimeWeek.Location = new System.Drawing.Point(189, 74);
            this.textBox_workTimeWeek.Name = "textBox_workTimeWeek";
            this.textBox_workTimeWeek.Size = new System.Drawing.Size(58, 20);
            this.textBox_workTimeWeek.TabIndex = 4;
            this.textBox_workTimeWeek.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkWorkTimeWeek
            // 
            this.checkBox_checkWorkTimeWeek.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWorkTimeWeek, 3);
            this.checkBox_checkWorkTimeWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWorkTimeWeek.Location = new System.Drawing.Point(3, 74);
            this.checkBox_checkWorkTimeWeek.Name = "checkBox_checkWorkTimeWeek";
            this.checkBox_checkWorkTimeWeek.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkWorkTimeWeek.TabIndex = 3;
            this.checkBox_checkWorkTimeWeek.Text = DradeVik.Resources.TextResources.GetText(6196, "Pro Woche");
            this.checkBox_checkWorkTimeWeek.UseVisualStyleBackColor = true;
            // 
            // textBox_workTimePause
            // 
            this.textBox_workTimePause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workTimePause.Location = new System.Drawing.Point(189, 100);
            this.textBox_workTimePause.Name = "textBox_workTimePause";
            this.textBox_workTimePause.Size = new System.Drawing.Size(58, 20);
            this.textBox_workTimePause.TabIndex = 6;
            this.textBox_workTimePause.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkWorkTimePause
            // 
            this.checkBox_checkWorkTimePause.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWorkTimePause, 3);
            this.checkBox_checkWorkTimePause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWorkTimePause.Location = new System.Drawing.Point(3, 100);
            this.checkBox_checkWorkTimePause.Name = "checkBox_checkWorkTimePause";
            this.checkBox_checkWorkTimePause.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkWorkTimePause.TabIndex = 5;
            this.checkBox_checkWorkTimePause.Text = DradeVik.Resources.TextResources.GetText(6197, "Bis zur Teil-Arbeitspause");
            this.checkBox_checkWorkTimePause.UseVisualStyleBackColor = true;
            // 
            // textBox_minWorkPause
            // 
            this.textBox_minWorkPause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_minWorkPause.Location = new System.Drawing.Point(189, 145);
            this.textBox_minWorkPause.Name = "textBox_minWorkPause";
            this.textBox_minWorkPause.Size = new System.Drawing.Size(58, 20);
            this.textBox_minWorkPause.TabIndex = 8;
            this.textBox_minWorkPause.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label2, 4);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 126);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(244, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = DradeVik.Resources.TextResources.GetText(6198, "Arbeitspausen");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label3, 3);
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.Location = new System.Drawing.Point(19, 171);
            this.label3.Margin = new System.Windows.Forms.Padding(19, 3, 3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(164, 20);
            this.label3.TabIndex = 10;
            this.label3.Text = DradeVik.Resources.TextResources.GetText(6199, "Ab Arbeitszeit von");
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_checkMinPauseTime1
            // 
            this.checkBox_checkMinPauseTime1.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkMinPauseTime1, 3);
            this.checkBox_checkMinPauseTime1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkMinPauseTime1.Location = new System.Drawing.Point(3, 197);
            this.checkBox_checkMinPauseTime1.Name = "checkBox_checkMinPauseTime1";
            this.checkBox_checkMinPauseTime1.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkMinPauseTime1.TabIndex = 7;
            this.checkBox_checkMinPauseTime1.Text = DradeVik.Resources.TextResources.GetText(6200, "Min. Arbeitspause total");
            this.checkBox_checkMinPauseTime1.UseVisualStyleBackColor = true;
            // 
            // textBox_minPausTime1
            // 
            this.textBox_minPausTime1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_minPausTime1.Location = new System.Drawing.Point(189, 197);
            this.textBox_minPausTime1.Name = "textBox_minPausTime1";
            this.textBox_minPausTime1.Size = new System.Drawing.Size(58, 20);
            this.textBox_minPausTime1.TabIndex = 8;
            this.textBox_minPausTime1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // textBox_pausWorkTime1
            // 
            this.textBox_pausWorkTime1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_pausWorkTime1.Location = new System.Drawing.Point(189, 171);
            this.textBox_pausWorkTime1.Name = "textBox_pausWorkTime1";
            this.textBox_pausWorkTime1.Size = new System.Drawing.Size(58, 20);
            this.textBox_pausWorkTime1.TabIndex = 11;
            this.textBox_pausWorkTime1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // textBox_pausWorkTime2
            // 
            this.textBox_pausWorkTime2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_pausWorkTime2.Location = new System.Drawing.Point(189, 223);
            this.textBox_pausWorkTime2.Name = "textBox_pausWorkTime2";
            this.textBox_pausWorkTime2.Size = new System.Drawing.Size(58, 20);
            this.textBox_pausWorkTime2.TabIndex = 15;
            this.textBox_pausWorkTime2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label4, 3);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label4.Location = new System.Drawing.Point(19, 223);
            this.label4.Margin = new System.Windows.Forms.Padding(19, 3, 3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(164, 20);
            this.label4.TabIndex = 14;
            this.label4.Text = DradeVik.Resources.TextResources.GetText(6199, "Ab Arbeitszeit von");
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_minPausTime2
            // 
            this.textBox_minPausTime2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_minPausTime2.Location = new System.Drawing.Point(189, 249);
            this.textBox_minPausTime2.Name = "textBox_minPausTime2";
            this.textBox_minPausTime2.Size = new System.Drawing.Size(58, 20);
            this.textBox_minPausTime2.TabIndex = 13;
            this.textBox_minPausTime2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkMinPauseTime2
            // 
            this.checkBox_checkMinPauseTime2.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkMinPauseTime2, 3);
            this.checkBox_checkMinPauseTime2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkMinPauseTime2.Location = new System.Drawing.Point(3, 249);
            this.checkBox_checkMinPauseTime2.Name = "checkBox_checkMinPauseTime2";
            this.checkBox_checkMinPauseTime2.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkMinPauseTime2.TabIndex = 12;
            this.checkBox_checkMinPauseTime2.Text = DradeVik.Resources.TextResources.GetText(6200, "Min. Arbeitspause total");
            this.checkBox_checkMinPauseTime2.UseVisualStyleBackColor = true;
            // 
            // textBox_pausWorkTime3
            // 
            this.textBox_pausWorkTime3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_pausWorkTime3.Location = new System.Drawing.Point(189, 275);
            this.textBox_pausWorkTime3.Name = "textBox_pausWorkTime3";
            this.textBox_pausWorkTime3.Size = new System.Drawing.Size(58, 20);
            this.textBox_pausWorkTime3.TabIndex = 19;
            this.textBox_pausWorkTime3.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label5, 3);
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label5.Location = new System.Drawing.Point(19, 275);
            this.label5.Margin = new System.Windows.Forms.Padding(19, 3, 3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(164, 20);
            this.label5.TabIndex = 18;
            this.label5.Text = DradeVik.Resources.TextResources.GetText(6199, "Ab Arbeitszeit von");
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_minPausTime3
            // 
            this.textBox_minPausTime3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_minPausTime3.Location = new System.Drawing.Point(189, 301);
            this.textBox_minPausTime3.Name = "textBox_minPausTime3";
            this.textBox_minPausTime3.Size = new System.Drawing.Size(58, 20);
            this.textBox_minPausTime3.TabIndex = 17;
            this.textBox_minPausTime3.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkMinPauseTime3
            // 
            this.checkBox_checkMinPauseTime3.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkMinPauseTime3, 3);
            this.checkBox_checkMinPauseTime3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkMinPauseTime3.Location = new System.Drawing.Point(3, 301);
            this.checkBox_checkMinPauseTime3.Name = "checkBox_checkMinPauseTime3";
            this.checkBox_checkMinPauseTime3.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkMinPauseTime3.TabIndex = 16;
            this.checkBox_checkMinPauseTime3.Text = DradeVik.Resources.TextResources.GetText(6200, "Min. Arbeitspause total");
            this.checkBox_checkMinPauseTime3.UseVisualStyleBackColor = true;
            // 
            // textBox_workForbiddenTo1
            // 
            this.textBox_workForbiddenTo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workForbiddenTo1.Location = new System.Drawing.Point(189, 417);
            this.textBox_workForbiddenTo1.Name = "textBox_workForbiddenTo1";
            this.textBox_workForbiddenTo1.Size = new System.Drawing.Size(58, 20);
            this.textBox_workForbiddenTo1.TabIndex = 21;
            this.textBox_workForbiddenTo1.Visible = false;
            this.textBox_workForbiddenTo1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkWorkForbidden1
            // 
            this.checkBox_checkWorkForbidden1.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWorkForbidden1, 2);
            this.checkBox_checkWorkForbidden1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWorkForbidden1.Location = new System.Drawing.Point(3, 417);
            this.checkBox_checkWorkForbidden1.Name = "checkBox_checkWorkForbidden1";
            this.checkBox_checkWorkForbidden1.Size = new System.Drawing.Size(118, 20);
            this.checkBox_checkWorkForbidden1.TabIndex = 20;
            this.checkBox_checkWorkForbidden1.Text = DradeVik.Resources.TextResources.GetText(6201, "Täglich von / bis");
            this.checkBox_checkWorkForbidden1.UseVisualStyleBackColor = true;
            this.checkBox_checkWorkForbidden1.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label6, 4);
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 398);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(244, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = DradeVik.Resources.TextResources.GetText(6202, "Arbeitsverbot");
            this.label6.Visible = false;
            // 
            // textBox_workForbiddenFrom1
            // 
            this.textBox_workForbiddenFrom1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workForbiddenFrom1.Location = new System.Drawing.Point(127, 417);
            this.textBox_workForbiddenFrom1.Name = "textBox_workForbiddenFrom1";
            this.textBox_workForbiddenFrom1.Size = new System.Drawing.Size(56, 20);
            this.textBox_workForbiddenFrom1.TabIndex = 23;
            this.textBox_workForbiddenFrom1.Visible = false;
            this.textBox_workForbiddenFrom1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // textBox_workForbiddenFrom2
            // 
            this.textBox_workForbiddenFrom2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workForbiddenFrom2.Location = new System.Drawing.Point(127, 443);
            this.textBox_workForbiddenFrom2.Name = "textBox_workForbiddenFrom2";
            this.textBox_workForbiddenFrom2.Size = new System.Drawing.Size(56, 20);
            this.textBox_workForbiddenFrom2.TabIndex = 26;
            this.textBox_workForbiddenFrom2.Visible = false;
            this.textBox_workForbiddenFrom2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // textBox_workForbiddenTo2
            // 
            this.textBox_workForbiddenTo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workForbiddenTo2.Location = new System.Drawing.Point(189, 443);
            this.textBox_workForbiddenTo2.Name = "textBox_workForbiddenTo2";
            this.textBox_workForbiddenTo2.Size = new System.Drawing.Size(58, 20);
            this.textBox_workForbiddenTo2.TabIndex = 25;
            this.textBox_workForbiddenTo2.Visible = false;
            this.textBox_workForbiddenTo2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkWorkForbidden2
            // 
            this.checkBox_checkWorkForbidden2.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWorkForbidden2, 2);
            this.checkBox_checkWorkForbidden2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWorkForbidden2.Location = new System.Drawing.Point(3, 443);
            this.checkBox_checkWorkForbidden2.Name = "checkBox_checkWorkForbidden2";
            this.checkBox_checkWorkForbidden2.Size = new System.Drawing.Size(118, 20);
            this.checkBox_checkWorkForbidden2.TabIndex = 24;
            this.checkBox_checkWorkForbidden2.Text = DradeVik.Resources.TextResources.GetText(6201, "Täglich von / bis");
            this.checkBox_checkWorkForbidden2.UseVisualStyleBackColor = true;
            this.checkBox_checkWorkForbidden2.Visible = false;
            // 
            // textBox_workForbiddenWeekTo
            // 
            this.textBox_workForbiddenWeekTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workForbiddenWeekTo.Location = new System.Drawing.Point(189, 496);
            this.textBox_workForbiddenWeekTo.Name = "textBox_workForbiddenWeekTo";
            this.textBox_workForbiddenWeekTo.Size = new System.Drawing.Size(58, 20);
            this.textBox_workForbiddenWeekTo.TabIndex = 29;
            this.textBox_workForbiddenWeekTo.Visible = false;
            this.textBox_workForbiddenWeekTo.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // textBox_workForbiddenWeekFrom
            // 
            this.textBox_workForbiddenWeekFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workForbiddenWeekFrom.Location = new System.Drawing.Point(189, 469);
            this.textBox_workForbiddenWeekFrom.Name = "textBox_workForbiddenWeekFrom";
            this.textBox_workForbiddenWeekFrom.Size = new System.Drawing.Size(58, 20);
            this.textBox_workForbiddenWeekFrom.TabIndex = 28;
            this.textBox_workForbiddenWeekFrom.Visible = false;
            this.textBox_workForbiddenWeekFrom.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_All_Validating);
            // 
            // checkBox_checkWorkForbiddenWeek
            // 
            this.checkBox_checkWorkForbiddenWeek.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWorkForbiddenWeek, 2);
            this.checkBox_checkWorkForbiddenWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWorkForbiddenWeek.Location = new System.Drawing.Point(3, 469);
            this.checkBox_checkWorkForbiddenWeek.Name = "checkBox_checkWorkForbiddenWeek";
            this.checkBox_checkWorkForbiddenWeek.Size = new System.Drawing.Size(118, 21);
            this.checkBox_checkWorkForbiddenWeek.TabIndex = 27;
            this.checkBox_checkWorkForbiddenWeek.Text = DradeVik.Resources.TextResources.GetText(6203, "Wöchentlich von");
            this.checkBox_checkWorkForbiddenWeek.UseVisualStyleBackColor = true;
            this.checkBox_checkWorkForbiddenWeek.Visible = false;
            // 
            // comboBox_workForbiddenWeekDayFrom
            // 
            this.comboBox_workForbiddenWeekDayFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_workForbiddenWeekDayFrom.FormattingEnabled = true;
            this.comboBox_workForbiddenWeekDayFrom.Items.AddRange(new object[] {
            "Montag",
            "Dienstag",
            "Mittwoch",
            "Donnerstag",
            "Freitag",
            "Samstag",
            "Sonntag"});
            this.comboBox_workForbiddenWeekDayFrom.Location = new System.Drawing.Point(127, 469);
            this.comboBox_workForbiddenWeekDayFrom.Name = "comboBox_workForbiddenWeekDayFrom";
            this.comboBox_workForbiddenWeekDayFrom.Size = new System.Drawing.Size(56, 21);
            this.comboBox_workForbiddenWeekDayFrom.TabIndex = 30;
            this.comboBox_workForbiddenWeekDayFrom.Visible = false;
            // 
            // comboBox__workForbiddenWeekDayTo
            // 
            this.comboBox__workForbiddenWeekDayTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox__workForbiddenWeekDayTo.FormattingEnabled = true;
            this.comboBox__workForbiddenWeekDayTo.Items.AddRange(new object[] {
            "Montag",
            "Dienstag",
            "Mittwoch",
            "Donnerstag",
            "Freitag",
            "Samstag",
            "Sonntag"});
            this.comboBox__workForbiddenWeekDayTo.Location = new System.Drawing.Point(127, 496);
            this.comboBox__workForbiddenWeekDayTo.Name = "comboBox__workForbiddenWeekDayTo";
            this.comboBox__workForbiddenWeekDayTo.Size = new System.Drawing.Size(56, 21);
            this.comboBox__workForbiddenWeekDayTo.TabIndex = 31;
            this.comboBox__workForbiddenWeekDayTo.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label7, 2);
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label7.Location = new System.Drawing.Point(18, 496);
            this.label7.Margin = new System.Windows.Forms.Padding(18, 3, 3, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(103, 21);
            this.label7.TabIndex = 32;
            this.label7.Text = DradeVik.Resources.TextResources.GetText(6204, "Wöchentlich bis");
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label8, 3);
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label8.Location = new System.Drawing.Point(20, 145);
            this.label8.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(163, 20);
            this.label8.TabIndex = 33;
            this.label8.Text = DradeVik.Resources.TextResources.GetText(6205, "Min. Teil-Arbeitspause");
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_ruleName
            // 
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.textBox_ruleName, 2);
            this.textBox_ruleName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_ruleName.Location = new System.Drawing.Point(127, 3);
            this.textBox_ruleName.Name = "textBox_ruleName";
            this.textBox_ruleName.Size = new System.Drawing.Size(120, 20);
            this.textBox_ruleName.TabIndex = 35;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label9, 2);
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label9.Location = new System.Drawing.Point(3, 3);
            this.label9.Margin = new System.Windows.Forms.Padding(3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(118, 20);
            this.label9.TabIndex = 34;
            this.label9.Text = DradeVik.Resources.TextResources.GetText(6206, "Name der Regel");
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.label10, 4);
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 327);
            this.label10.Margin = new System.Windows.Forms.Padding(3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(244, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = DradeVik.Resources.TextResources.GetText(6298, "Wöchentliche Ruhezeit");
            // 
            // textBox_checkWeekOrdinary
            // 
            this.textBox_checkWeekOrdinary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_checkWeekOrdinary.Location = new System.Drawing.Point(189, 346);
            this.textBox_checkWeekOrdinary.Name = "textBox_checkWeekOrdinary";
            this.textBox_checkWeekOrdinary.Size = new System.Drawing.Size(58, 20);
            this.textBox_checkWeekOrdinary.TabIndex = 38;
            // 
            // checkBox_checkWeekOrdinary
            // 
            this.checkBox_checkWeekOrdinary.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWeekOrdinary, 3);
            this.checkBox_checkWeekOrdinary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWeekOrdinary.Location = new System.Drawing.Point(3, 346);
            this.checkBox_checkWeekOrdinary.Name = "checkBox_checkWeekOrdinary";
            this.checkBox_checkWeekOrdinary.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkWeekOrdinary.TabIndex = 37;
            this.checkBox_checkWeekOrdinary.Text = DradeVik.Resources.TextResources.GetText(6299, "Regelmässig pro 2 Wochen\r\n");
            this.checkBox_checkWeekOrdinary.UseVisualStyleBackColor = true;
            // 
            // textBox_checkWeekReduced
            // 
            this.textBox_checkWeekReduced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_checkWeekReduced.Location = new System.Drawing.Point(189, 372);
            this.textBox_checkWeekReduced.Name = "textBox_checkWeekReduced";
            this.textBox_checkWeekReduced.Size = new System.Drawing.Size(58, 20);
            this.textBox_checkWeekReduced.TabIndex = 40;
            // 
            // checkBox_checkWeekReduced
            // 
            this.checkBox_checkWeekReduced.AutoSize = true;
            this.tableLayoutPanel_workLawParam.SetColumnSpan(this.checkBox_checkWeekReduced, 3);
            this.checkBox_checkWeekReduced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkWeekReduced.Location = new System.Drawing.Point(3, 372);
            this.checkBox_checkWeekReduced.Name = "checkBox_checkWeekReduced";
            this.checkBox_checkWeekReduced.Size = new System.Drawing.Size(180, 20);
            this.checkBox_checkWeekReduced.TabIndex = 39;
            this.checkBox_checkWeekReduced.Text = DradeVik.Resources.TextResources.GetText(6300, "Reduziert dazwischen");
            this.checkBox_checkWeekReduced.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel_workLawParam
            // 
            this.tableLayoutPanel_workLawParam.AutoSize = true;
            this.tableLayoutPanel_workLawParam.ColumnCount = 4;
            this.tableLayoutPanel_workLawParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_workLawParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_workLawParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_workLawParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workForbiddenWeekTo, 3, 20);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.comboBox__workForbiddenWeekDayTo, 2, 20);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label7, 0, 20);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_checkWeekReduced, 3, 15);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_ruleName, 2, 0);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.comboBox_workForbiddenWeekDayFrom, 2, 19);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workForbiddenWeekFrom, 3, 19);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWeekReduced, 0, 15);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_checkWeekOrdinary, 3, 14);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWorkForbiddenWeek, 0, 19);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWorktimeDay, 0, 2);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workForbiddenTo2, 3, 18);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workForbiddenFrom2, 2, 18);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWeekOrdinary, 0, 14);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workTimeDay, 3, 2);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWorkForbidden2, 0, 18);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label10, 0, 13);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workForbiddenTo1, 3, 17);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workForbiddenFrom1, 2, 17);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWorkTimeWeek, 0, 3);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label6, 0, 16);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWorkForbidden1, 0, 17);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label8, 0, 6);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workTimeWeek, 3, 3);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkWorkTimePause, 0, 4);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_workTimePause, 3, 4);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label2, 0, 5);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_minWorkPause, 3, 6);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label3, 0, 7);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_pausWorkTime1, 3, 7);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkMinPauseTime1, 0, 8);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_minPausTime1, 3, 8);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label4, 0, 9);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_pausWorkTime2, 3, 9);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkMinPauseTime2, 0, 10);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_minPausTime3, 3, 12);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_pausWorkTime3, 3, 11);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.checkBox_checkMinPauseTime3, 0, 12);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.textBox_minPausTime2, 3, 10);
            this.tableLayoutPanel_workLawParam.Controls.Add(this.label5, 0, 11);
            this.tableLayoutPanel_workLawParam.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_workLawParam.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_workLawParam.Margin = new System.Windows.Forms.Padding(19, 3, 3, 3);
            this.tableLayoutPanel_workLawParam.Name = "tableLayoutPanel_workLawParam";
            this.tableLayoutPanel_workLawParam.RowCount = 21;
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_workLawParam.Size = new System.Drawing.Size(250, 520);
            this.tableLayoutPanel_workLawParam.TabIndex = 41;
            // 
            // WorkLawParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel_workLawParam);
            this.Name = "WorkLawParam";
            this.Size = new System.Drawing.Size(250, 523);
            this.tableLayoutPanel_workLawParam.ResumeLayout(false);
            this.tableLayoutPanel_workLawParam.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox_checkWorktimeDay;
        private System.Windows.Forms.TextBox textBox_workTimeDay;
        private System.Windows.Forms.TextBox textBox_workTimeWeek;
        private System.Windows.Forms.CheckBox checkBox_checkWorkTimeWeek;
        private System.Windows.Forms.TextBox textBox_workTimePause;
        private System.Windows.Forms.CheckBox checkBox_checkWorkTimePause;
        private System.Windows.Forms.TextBox textBox_minWorkPause;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBox_checkMinPauseTime1;
        private System.Windows.Forms.TextBox textBox_minPausTime1;
        private System.Windows.Forms.TextBox textBox_pausWorkTime1;
        private System.Windows.Forms.TextBox textBox_pausWorkTime2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_minPausTime2;
        private System.Windows.Forms.CheckBox checkBox_checkMinPauseTime2;
        private System.Windows.Forms.TextBox textBox_pausWorkTime3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_minPausTime3;
        private System.Windows.Forms.CheckBox checkBox_checkMinPauseTime3;
        private System.Windows.Forms.TextBox textBox_workForbiddenTo1;
        private System.Windows.Forms.CheckBox checkBox_checkWorkForbidden1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_workForbiddenFrom1;
        private System.Windows.Forms.TextBox textBox_workForbiddenFrom2;
        private System.Windows.Forms.TextBox textBox_workForbiddenTo2;
        private System.Windows.Forms.CheckBox checkBox_checkWorkForbidden2;
        private System.Windows.Forms.TextBox textBox_workForbiddenWeekTo;
        private System.Windows.Forms.TextBox textBox_workForbiddenWeekFrom;
        private System.Windows.Forms.CheckBox checkBox_checkWorkForbiddenWeek;
        private System.Windows.Forms.ComboBox comboBox_workForbiddenWeekDayFrom;
        private System.Windows.Forms.ComboBox comboBox__workForbiddenWeekDayTo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_ruleName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox_checkWeekOrdinary;
        private System.Windows.Forms.CheckBox checkBox_checkWeekOrdinary;
        private System.Windows.Forms.TextBox textBox_checkWeekReduced;
        private System.Windows.Forms.CheckBox checkBox_checkWeekReduced;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_workLawParam;
    }
}
