using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DradeVik.Windows.Forms.Controls {
    partial class TimePicker {
        private IContainer components;
        private Timer timer_validate;
        private TextBox textBox_hour;
        private Label label_timeSeparator;
        private TextBox textBox_minute;
        private NumericUpDown numericUpDown;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            this.timer_validate = new Timer(this.components);
            this.textBox_hour = new TextBox();
            this.label_timeSeparator = new Label();
            this.textBox_minute = new TextBox();
            this.numericUpDown = new NumericUpDown();
            TextBox textBox_cosmetic = new TextBox();
            ((ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();

            textBox_cosmetic.AccessibleRole = AccessibleRole.None;
            textBox_cosmetic.CausesValidation = false;
            textBox_cosmetic.Cursor = Cursors.Arrow;
            textBox_cosmetic.Dock = DockStyle.Fill;
            textBox_cosmetic.Location = new System.Drawing.Point(0, 0);
            textBox_cosmetic.Name = "textBox_cosmetic";
            textBox_cosmetic.ShortcutsEnabled = false;
            textBox_cosmetic.Size = new Size(58, 20);
            textBox_cosmetic.TabIndex = 5;
            textBox_cosmetic.TabStop = false;
            textBox_cosmetic.WordWrap = false;
            textBox_cosmetic.Enter += new EventHandler(this.textBox_cosmetic_Enter);

            this.textBox_hour.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBox_hour.BorderStyle = BorderStyle.None;
            this.textBox_hour.Cursor = Cursors.Arrow;
            this.textBox_hour.Location = new System.Drawing.Point(1, 4);
            this.textBox_hour.MaximumSize = new Size(26, 13);
            this.textBox_hour.MaxLength = 3;
            this.textBox_hour.MinimumSize = new Size(15, 13);
            this.textBox_hour.Name = "textBox_hour";
            this.textBox_hour.ShortcutsEnabled = false;
            this.textBox_hour.Size = new Size(21, 13);
            this.textBox_hour.TabIndex = 1;
            this.textBox_hour.Text = "00";
            this.textBox_hour.TextAlign = HorizontalAlignment.Right;
            this.textBox_hour.Click += new EventHandler(this.textBox_hour_Click);
            this.textBox_hour.Enter += new EventHandler(this.textBox_hour_Enter);
            this.textBox_hour.KeyDown += new KeyEventHandler(this.textBox_hour_KeyDown);
            this.textBox_hour.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
            this.textBox_hour.Leave += new EventHandler(this.textBox_hour_Leave);

            this.label_timeSeparator.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label_timeSeparator.BackColor = SystemColors.Window;
            this.label_timeSeparator.FlatStyle = FlatStyle.Popup;
            this.label_timeSeparator.Location = new System.Drawing.Point(21, 4);
            this.label_timeSeparator.Name = "label_timeSeparator";
            this.label_timeSeparator.Size = new Size(8, 13);
            this.label_timeSeparator.TabIndex = 4;
            this.label_timeSeparator.Text = ":";
            this.label_timeSeparator.TextAlign = ContentAlignment.MiddleCenter;

            this.textBox_minute.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBox_minute.BorderStyle = BorderStyle.None;
            this.textBox_minute.Cursor = Cursors.Arrow;
            this.textBox_minute.Location = new System.Drawing.Point(26, 4);
            this.textBox_minute.MaximumSize = new Size(15, 13);
            this.textBox_minute.MaxLength = 2;
            this.textBox_minute.MinimumSize = new Size(15, 13);
            this.textBox_minute.Name = "textBox_minute";
            this.textBox_minute.ShortcutsEnabled = false;
            this.textBox_minute.Size = new Size(15, 13);
            this.textBox_minute.TabIndex = 2;
            this.textBox_minute.Text = "00";
            this.textBox_minute.Click += new EventHandler(this.textBox_minute_Click);
            this.textBox_minute.Enter += new EventHandler(this.textBox_minute_Enter);
            this.textBox_minute.KeyDown += new KeyEventHandler(this.textBox_minute_KeyDown);
            this.textBox_minute.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
            this.textBox_minute.Leave += new EventHandler(this.textBox_minute_Leave);

            this.numericUpDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.numericUpDown.BorderStyle = BorderStyle.None;
            this.numericUpDown.Increment = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown.Location = new System.Drawing.Point(42, 2);
            this.numericUpDown.Maximum = new decimal(new int[] { 144000, 0, 0, 0 });
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new Size(15, 16);
            this.numericUpDown.TabIndex = 3;
            this.numericUpDown.ValueChanged += new EventHandler(this.numericUpDown_ValueChanged);

            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.textBox_minute);
            this.Controls.Add(this.textBox_hour);
            this.Controls.Add(this.label_timeSeparator);
            this.Controls.Add(this.numericUpDown);
            this.Controls.Add(textBox_cosmetic);
            this.DoubleBuffered = true;
            this.Margin = new Padding(0);
            this.MaximumSize = new Size(600, 20);
            this.MinimumSize = new Size(58, 20);
            this.Name = "TimePicker";
            this.Size = new Size(58, 20);
            ((ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
