/*
 * Wraps a DateTimePicker in a group box with two buttons that step the shown date back or forward
 * one day. Every change to the picker value goes through dateTimePicker_ValueChanged, whether it
 * comes from the buttons, the DateTime setter or the user. That handler moves the last value into
 * _previous, stores the new one and raises DateChanged with both. DateFormatPattern turns a
 * pattern choice into the current thread culture's format string and applies it to the picker as
 * its custom format.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using DradeVik.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for Calendar.
    /// </summary>
    public class Calendar : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Button _bt_dayNext;
        private System.Windows.Forms.Button _bt_dayPrev;
        private System.Windows.Forms.GroupBox _groupBox_Date;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.Container components = null;
        private DateFormatPatterns _defaultDateFormatPattern;

        // Events
        public event DateChangeHandler DateChanged;


        /// <summary>
        /// _current and _previous keep the last two picker values for DateChanged; both are seeded
        /// when the control is created.
        /// </summary>
        private DateTime _current = DateTime.Now;
        private DateTime _previous = DateTime.Now;
        /// <summary>
        /// This default is replaced in the constructor, which sets DateFormatPattern.
        /// </summary>
        private string _dateFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public Control CalendarParentControl { get; set; }

        public Calendar()
        {
            // This call is required by the Windows.Forms Control Designer.
            InitializeComponent();
            // This replaces the designer's fixed "dd.MM.yyyy" custom format with the culture's
            // short date pattern.
            this.DateFormatPattern = DateFormatPatterns.ShortDate;

            // If this differs from the picker's own starting value, ValueChanged fires and
            // DateChanged is raised while the constructor is still running.
            dateTimePicker.Value = this._current;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Control Designers generated code
        /// <summary>
        /// REQUIRED METHOD VARIABLE FOR DESIGNER SUPPORT
        /// DO NOT MODIFY CONTENTS WITH EDITOR
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calendar));
            this._groupBox_Date = new System.Windows.Forms.GroupBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._bt_dayNext = new System.Windows.Forms.Button();
            this._bt_dayPrev = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this._groupBox_Date.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox_Date
            // 
            this._groupBox_Date.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox_Date.Controls.Add(this.dateTimePicker);
            this._groupBox_Date.Controls.Add(this._bt_dayNext);
            this._groupBox_Date.Controls.Add(this._bt_dayPrev);
            this._groupBox_Date.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox_Date.Location = new System.Drawing.Point(0, 0);
            this._groupBox_Date.Name = "_groupBox_Date";
            this._groupBox_Date.Size = new System.Drawing.Size(168, 45);
            this._groupBox_Date.TabIndex = 46;
            this._groupBox_Date.TabStop = false;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.dateTimePicker.CustomFormat = "dd.MM.yyyy";
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(3, 15);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(109, 20);
            this.dateTimePicker.TabIndex = 47;
            this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // _bt_dayNext
            // 
            this._bt_dayNext.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._bt_dayNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this._bt_dayNext.Image = ((System.Drawing.Image)(resources.GetObject("_bt_dayNext.Image")));
            this._bt_dayNext.Location = new System.Drawing.Point(144, 14);
            this._bt_dayNext.Name = "_bt_dayNext";
            this._bt_dayNext.Size = new System.Drawing.Size(20, 20);
            this._bt_dayNext.TabIndex = 46;
            this._bt_dayNext.Click += new System.EventHandler(this.OnClick_bt_dayNext);
            // 
            // _bt_dayPrev
            // 
            this._bt_dayPrev.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._bt_dayPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this._bt_dayPrev.Image = ((System.Drawing.Image)(resources.GetObject("_bt_dayPrev.Image")));
            this._bt_dayPrev.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._bt_dayPrev.Location = new System.Drawing.Point(118, 14);
            this._bt_dayPrev.Name = "_bt_dayPrev";
            this._bt_dayPrev.Size = new System.Drawing.Size(20, 20);
            this._bt_dayPrev.TabIndex = 44;
            this._bt_dayPrev.Click += new System.EventHandler(this.OnClick_bt_dayPrev);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._groupBox_Date);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(168, 45);
            this.panel1.TabIndex = 48;
            // 
            // Calendar
            // 
            this.Controls.Add(this.panel1);
            this.Name = "Calendar";
            this.Size = new System.Drawing.Size(168, 45);
            this._groupBox_Date.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void FireOnDateChanged()
        {
            // Raises the event only when there are subscribers, passing the value before the
            // change and the value after it.
            if ((this.DateChanged != null) && (this.DateChanged.GetInvocationList().Length > 0))
            {
                this.DateChanged(this, this._previous, this._current);
            }
        }

        public DateFormatPatterns DateFormatPattern
        {
            get { return this._defaultDateFormatPattern; }
            set
            {
                this._defaultDateFormatPattern = value;
                // Any value outside these four cases leaves _dateFormat as it was, but that format
                // is still applied to the picker below.
                switch (value)
                {
                    case DateFormatPatterns.LongDate:
                        this._dateFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongDatePattern;
                        break;
                    case DateFormatPatterns.LongDateTime:
                        this._dateFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                        break;
                    case DateFormatPatterns.ShortDate:
                        this._dateFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
                        break;
                    case DateFormatPatterns.ShortDateTime:
                        // Joins the date and time patterns with one space; under en-US this gives
                        // "M/d/yyyy h:mm tt".
                        this._dateFormat = string.Format("{0} {1}", Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern, Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern);
                        break;
                }
                // CustomFormat only takes effect while Format is Custom, so both are set.
                this.dateTimePicker.Format = DateTimePickerFormat.Custom;
                this.dateTimePicker.CustomFormat = this._dateFormat;
            }
        }

        public DateTime DateTime
        {
            // The getter reads the picker directly rather than _current, so it matches what is on
            // screen.
            get { return this.dateTimePicker.Value; }
            set { this.SetDateTime(value); }
        }


        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker picker = (DateTimePicker)sender;
            // The order matters: the old current value must be copied into _previous before it is
            // overwritten.
            this._previous = this._current;
            this._current = picker.Value;
            this.FireOnDateChanged();
        }

        /// <summary>
        /// Sets the Control Date to the date passed
        /// </summary>
        /// <param name="dtime"></param>
        private void SetDateTime(DateTime dtime)
        {
            this.dateTimePicker.Value = dtime;
        }


        public string Label
        {
            get { return this._groupBox_Date.Text; }
            set { this._groupBox_Date.Text = value; }
        }

        /// <summary>
        /// Add Days to the currently selected date
        /// </summary>
        /// <param name="days"> No. of days to add
        /// </param>
        private void AddDays(int days)
        {
            // Changes the date through the picker so that ValueChanged, and with it DateChanged,
            // fires; a step past the picker's MinDate or MaxDate throws
            // ArgumentOutOfRangeException.
            this.dateTimePicker.Value = this.dateTimePicker.Value.AddDays(days);
        }

        #region CalanderButton Click Handlers
        private void OnClick_bt_dayNext(object sender, System.EventArgs e)
        {
            this.AddDays(1);
        }

        private void OnClick_bt_dayPrev(object sender, System.EventArgs e)
        {
            this.AddDays(-1);
        }
        #endregion
    }
}
