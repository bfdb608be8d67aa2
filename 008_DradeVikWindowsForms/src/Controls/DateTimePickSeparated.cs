/*
 * Lets the user pick a start moment and an optional end moment, each split into a date picker and
 * an HH:mm up-down time picker. The public properties read full values from the time pickers, so
 * the date pickers only steer their date part. ValueChanged handlers keep the halves in step and
 * keep start no later than end, and each write may fire further handlers.
 */
using DradeVik.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    public class DateTimePickSeparated : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DateTimePicker dateTimePicker_from1;
        private Label label_start;
        private DateTimePicker dateTimePicker_from2;
        private DateTimePicker dateTimePicker_to2;
        private Label label_end;
        private DateTimePicker dateTimePicker_to1;

        /// <summary>
        /// to2 carries the whole end value. The setter writes the date picker first, whose handler
        /// may rewrite to2, then sets to2 so the exact value is kept.
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                return dateTimePicker_to2.Value;
            }
            set
            {
                this.dateTimePicker_to1.Value = value.Date;
                this.dateTimePicker_to2.Value = value;
            }
        }

        public DateTime StartDateTime
        {
            get
            {
                return dateTimePicker_from2.Value;
            }
            set
            {
                this.dateTimePicker_from1.Value = value.Date;
                this.dateTimePicker_from2.Value = value;
            }
        }

        public DateTimePickSeparated()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Single-moment mode hides the end controls, but EndDateTime still returns whatever to2
        /// holds.
        /// </summary>
        public void setLabels(string start)
        {
            label_start.Text = start;
            label_end.Visible = false;
            dateTimePicker_to1.Visible = false;
            dateTimePicker_to2.Visible = false;
        }

        public void setLabels(string start, string end)
        {
            this.label_start.Text = start;
            this.label_end.Text = end;
            label_end.Visible = true;
            dateTimePicker_to1.Visible = true;
            dateTimePicker_to2.Visible = true;
        }

        /// <summary>
        /// End gets the same value as start, so the ordering checks in the handlers find nothing to
        /// correct.
        /// </summary>
        public void setDateTime(DateTime start)
        {
            this.StartDateTime = start;
            this.EndDateTime = start;

            setTimes();

        }

        public void setDateTime(DateTime start, DateTime end)
        {
            this.StartDateTime = start;
            this.EndDateTime = end;

            setTimes();
        }

        private void setTimes()
        {
            dateTimePicker_from1.Value = this.StartDateTime;
            dateTimePicker_from2.Value = this.StartDateTime;
            dateTimePicker_to1.Value = this.EndDateTime;
            dateTimePicker_to2.Value = this.EndDateTime;
        }

        /// <summary>
        /// Grafts the new date onto the start time's clock value, so 08:15 stays 08:15 on the
        /// picked day. If the start date now passes the end date, the end pickers are moved up to
        /// the start.
        /// </summary>
        private void dateTimePicker_from1_ValueChanged(object sender, EventArgs e)
        {
            this.dateTimePicker_from2.Value = this.dateTimePicker_from1.Value.Date + this.dateTimePicker_from2.Value.TimeOfDay;

            if (this.dateTimePicker_from1.Value.Date > this.dateTimePicker_to1.Value)
            {
                this.dateTimePicker_to1.Value = this.dateTimePicker_from1.Value.Date;
                this.dateTimePicker_to2.Value = this.dateTimePicker_from2.Value;
            }
        }

        private void dateTimePicker_to1_ValueChanged(object sender, EventArgs e)
        {
            this.dateTimePicker_to2.Value = this.dateTimePicker_to1.Value.Date + this.dateTimePicker_to2.Value.TimeOfDay;

            if (this.dateTimePicker_from1.Value.Date > this.dateTimePicker_to1.Value)
            {
                this.dateTimePicker_from1.Value = this.dateTimePicker_to1.Value.Date;
                this.dateTimePicker_from2.Value = this.dateTimePicker_to2.Value;
            }
        }

        /// <summary>
        /// A start time later than the end time drags the end time up, so start 14:30 against end
        /// 09:00 makes end 14:30.
        /// </summary>
        private void dateTimePicker_from2_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePicker_from2.Value > this.dateTimePicker_to2.Value)
            {
                this.dateTimePicker_to2.Value = this.dateTimePicker_from2.Value;
            }
        }

        /// <summary>
        /// An end moved before the start pulls the start back: the date picker takes the end's date
        /// and the time picker the end's full value.
        /// </summary>
        private void dateTimePicker_to2_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePicker_from2.Value > this.dateTimePicker_to2.Value)
            {
                this.dateTimePicker_from1.Value = this.dateTimePicker_to1.Value.Date;
                this.dateTimePicker_from2.Value = this.dateTimePicker_to2.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the start row at y 20 and the end row at y 58, each with its date picker left of
        /// its time picker.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker_from1 = new DateTimePicker();
            this.label_start = new Label();
            this.dateTimePicker_from2 = new DateTimePicker();
            this.dateTimePicker_to2 = new DateTimePicker();
            this.label_end = new Label();
            this.dateTimePicker_to1 = new DateTimePicker();
            this.SuspendLayout();
            //
            // dateTimePicker_from1
            //
            this.dateTimePicker_from1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.dateTimePicker_from1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_from1.Location = new Point(0, 20);
            this.dateTimePicker_from1.Name = "dateTimePicker_from1";
            this.dateTimePicker_from1.Size = new Size(104, 20);
            this.dateTimePicker_from1.TabIndex = 0;
            this.dateTimePicker_from1.ValueChanged += new EventHandler(this.dateTimePicker_from1_ValueChanged);
            //
            // label_start
            //
            this.label_start.AutoSize = true;
            this.label_start.Location = new Point(3, 4);
            this.label_start.Name = "label_start";
            this.label_start.Size = new Size(27, 13);
            this.label_start.TabIndex = 1;
            this.label_start.Text = TextResources.GetText(6655, "from");
            //
            // dateTimePicker_from2
            //
            this.dateTimePicker_from2.CustomFormat = "HH:mm";
            this.dateTimePicker_from2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.dateTimePicker_from2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker_from2.Location = new Point(110, 20);
            this.dateTimePicker_from2.Name = "dateTimePicker_from2";
            this.dateTimePicker_from2.ShowUpDown = true;
            this.dateTimePicker_from2.Size = new Size(62, 20);
            this.dateTimePicker_from2.TabIndex = 2;
            this.dateTimePicker_from2.ValueChanged += new EventHandler(this.dateTimePicker_from2_ValueChanged);
            //
            // dateTimePicker_to2
            //
            this.dateTimePicker_to2.CustomFormat = "HH:mm";
            this.dateTimePicker_to2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.dateTimePicker_to2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker_to2.Location = new Point(110, 58);
            this.dateTimePicker_to2.Name = "dateTimePicker_to2";
            this.dateTimePicker_to2.ShowUpDown = true;
            this.dateTimePicker_to2.Size = new Size(62, 20);
            this.dateTimePicker_to2.TabIndex = 5;
            this.dateTimePicker_to2.ValueChanged += new EventHandler(this.dateTimePicker_to2_ValueChanged);
            //
            // label_end
            //
            this.label_end.AutoSize = true;
            this.label_end.Location = new Point(3, 42);
            this.label_end.Name = "label_end";
            this.label_end.Size = new Size(16, 13);
            this.label_end.TabIndex = 4;
            this.label_end.Text = TextResources.GetText(6656, "to");
            //
            // dateTimePicker_to1
            //
            this.dateTimePicker_to1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.dateTimePicker_to1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_to1.Location = new Point(0, 58);
            this.dateTimePicker_to1.Name = "dateTimePicker_to1";
            this.dateTimePicker_to1.Size = new Size(104, 20);
            this.dateTimePicker_to1.TabIndex = 3;
            this.dateTimePicker_to1.ValueChanged += new EventHandler(this.dateTimePicker_to1_ValueChanged);
            //
            // DateTimePickSeparated
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.dateTimePicker_to2);
            this.Controls.Add(this.dateTimePicker_to1);
            this.Controls.Add(this.dateTimePicker_from2);
            this.Controls.Add(this.dateTimePicker_from1);
            this.Controls.Add(this.label_end);
            this.Controls.Add(this.label_start);
            this.Name = "DateTimePickSeparated";
            this.Size = new Size(175, 82);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
