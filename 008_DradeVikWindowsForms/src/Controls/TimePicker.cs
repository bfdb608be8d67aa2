/*
 * Keeps a single minute count behind an hour box, a minute box and a spin control, and keeps the
 * three in step through the Value setter. Every path funnels into Value: arrow keys, leaving a box
 * and the spinner's ValueChanged each parse or adjust and then assign it, which clamps by Mode,
 * renders per Format and writes the count back to the spinner. Mode decides the upper bound (1440
 * or 59999) or, in ModeNoValue, blanks the boxes until a digit or a spin restores the mode saved
 * in _prevMode. Static helpers convert between minute counts and DateTime, TimeSpan or text.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace DradeVik.Windows.Forms.Controls
{
    public partial class TimePicker : UserControl
    {
        /// <summary>
        /// The authoritative value in minutes; the text boxes and the spinner are only views of it.
        /// </summary>
        private int _minutes;
        private TimePickerMode _mode;
        /// <summary>
        /// LeadingZero is the default, so a fresh control shows "00" hours.
        /// </summary>
        private TimePickerFormat _format = TimePickerFormat.LeadingZero;
        /// <summary>
        /// Mode in effect before Backspace on an empty minute box switched to ModeNoValue; digits
        /// or a spin return to it.
        /// </summary>
        private TimePickerMode _prevMode;
        /// <summary>
        /// One-shot flag set by the period key in the hour box so the matching KeyPress is
        /// swallowed and the separator character is not typed into a box.
        /// </summary>
        private bool notHandledInput;

        #region Function

        public TimePicker()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes into the designer-created
            // controls.
            SetDefaultDesignerValues();
        }

        public DateTime ValueAsDateTime {
            get => ConvertToDateTime(Value);
        }

        public TimeSpan ValueAsTimeSpan {
            get => ConvertToTimeSpan(Value);
        }

        public TimePickerMode Mode {
            get => _mode;
            set {
                _mode = value;
                switch (value) {
                    case TimePickerMode.ModeTime:
                        // The spinner's value is pulled down before its Maximum shrinks, so it
                        // never sits above the new limit.
                        if (numericUpDown.Value > 1440)
                            numericUpDown.Value = 1440;
                        numericUpDown.Maximum = 1440;
                        label_timeSeparator.Visible = true;
                        // Re-assigning the stored minutes re-clamps them to the new bound and
                        // redraws the boxes.
                        Value = _minutes;
                        break;
                    case TimePickerMode.ModeTimeSpan:
                        numericUpDown.Maximum = 59999;
                        label_timeSeparator.Visible = true;
                        Value = _minutes;
                        break;
                    case TimePickerMode.ModeNoValue:
                        // Only the display is blanked; _minutes keeps its value.
                        textBox_hour.Text = "";
                        textBox_minute.Text = "";
                        label_timeSeparator.Visible = false;
                        break;
                }
            }
        }

        public TimePickerFormat Format {
            get => _format;
            set {
                _format = value;
                // Re-renders the current value in the new format.
                Value = _minutes;
            }
        }

        /// <summary>
        /// Gets or sets the value of the TimePicker
        /// </summary>
        /// <remarks>
        /// Take care that the input value is only measured in minutes; dates will be ignored. This means that the
        /// value must be between 0 and 1440 if you select Mode=ModeTime, otherwise it can also be bigger than 1440
        /// up to a maximum of 59,999.
        /// </remarks>
        public int Value {
            get => _minutes;
            set {
                // In ModeNoValue the value is stored without clamping and the boxes stay blank.
                if (Mode != TimePickerMode.ModeNoValue) {
                    if (Mode == TimePickerMode.ModeTime && value > 1440)
                        value = 1440;
                    else if (Mode == TimePickerMode.ModeTimeSpan && value > 59999)
                        value = 59999;
                    else if (value < 0)
                        value = 0;
                    // Splits the count into hours and remainder, e.g. 135 gives minutes 15 and
                    // hours 2, shown as "02" and "15" with LeadingZero or "2" and "15" with None.
                    int minutes = value % 60;
                    int hours = (value - minutes) / 60;
                    switch (Format) {
                        case TimePickerFormat.None:
                            textBox_hour.Text = hours.ToString();
                            textBox_minute.Text = (minutes.ToString().Length == 1) ? "0" + minutes.ToString() : minutes.ToString();
                            break;
                        case TimePickerFormat.LeadingZero:
                            textBox_hour.Text = (hours.ToString().Length == 1) ? "0" + hours.ToString() : hours.ToString() ;
                            textBox_minute.Text = (minutes.ToString().Length == 1) ? "0" + minutes.ToString() : minutes.ToString() ;
                            break;
                    }
                }

                _minutes = value;
                // Assigning the spinner raises its ValueChanged when the number differs, which
                // re-enters this setter with the same value; the second pass leaves the spinner
                // unchanged, so the loop stops there.
                numericUpDown.Value = value;
                if (ValueChanged != null)
                    ValueChanged(this, new System.EventArgs());
            }
        }

        public void SetValueFromTimeSpan(TimeSpan time)
        {
            // Seconds are dropped by flooring, e.g. 90.5 minutes becomes 90; a negative span
            // floors below zero and is then raised to 0 by the setter outside ModeNoValue.
            Value = Convert.ToInt32(Math.Floor(time.TotalMinutes));
        }

        /// <summary>
        /// Incremental value when "Up" or "Down" button is pressed
        /// </summary>
        public int Increment {
            // The spinner's decimal increment is cast to int.
            get => (int)numericUpDown.Increment;
            set => numericUpDown.Increment = value;
        }

        #endregion Function

        #region EventHandler

        public event EventHandler<EventArgs> ValueChanged;

        #endregion EventHandler

        #region Convert

        /// <summary>
        /// Converts a DateTime into its respective number of minutes
        /// </summary>
        /// <param name="value">DateTime to convert</param>
        /// <returns>Number of minutes</returns>
        public static int ConvertToMinutes(DateTime value)
        {
            // The date part is ignored and seconds are truncated, e.g. 14:30 gives 870.
            return (value.Hour * 60) + value.Minute;
        }

        /// <summary>
        /// Converts a TimeSpan into its respective number of minutes
        /// </summary>
        /// <param name="value">TimeSpan to convert</param>
        /// <returns>Number of minutes</returns>
        public static int ConvertToMinutes(TimeSpan value)
        {
            // Whole days count as 1440 minutes each and seconds are dropped, e.g. 1 day 02:03
            // gives 1563.
            return (value.Days * 24 * 60) + (value.Hours * 60) + value.Minutes;
        }

        /// <summary>
        /// Converts the number of minutes into a DateTime representation
        /// </summary>
        /// <param name="value">Number of minutes</param>
        /// <returns>DateTime</returns>
        public static DateTime ConvertToDateTime(int value)
        {
            if (value > 1439 || value < 0)
                throw new ArgumentOutOfRangeException("value", "Es können nur Werte im Bereich 0-1439 konvertiert werden");

            // The hours and minutes are joined with the current culture's time separator and
            // parsed back, so the result carries DateTime.Parse's date for a time-only string,
            // e.g. 90 gives hours "1" and minutes "30".
            var minutes = (value % 60).ToString();
            var hours = ((value - value % 60) / 60).ToString();

            return DateTime.Parse(string.Format(
                "{0:00}{1}{2:00}",
                hours,
                CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator,
                minutes));
        }

        /// <summary>
        /// Converts the number of minutes into a TimeSpan representation
        /// </summary>
        /// <param name="value">Number of minutes</param>
        /// <returns>TimeSpan</returns>
        public static TimeSpan ConvertToTimeSpan(int value)
        {
            // Hours above 23 are allowed; TimeSpan folds them into days, e.g. 1500 becomes 1 day
            // 01:00.
            return new TimeSpan(0, (value - value % 60) / 60, value % 60, 0, 0);
        }

        public static string ConvertTo24TimeString(int value) {

            // Accepts up to 1440, so a full day renders as "24" hours.
            if (value > 1440)
                throw new ArgumentOutOfRangeException("value", "Ein Tag kann nicht mehr als 24h resp 1440min haben");

            if (value < 0)
                throw new ArgumentOutOfRangeException("value", "Es gibt keine negativen Zeitdarstellung wenn es sich nicht um eine Menge handelt");

            var minutes = (value % 60).ToString();
            // Each part is padded by hand to two digits, e.g. 65 becomes "01" and "05" joined by
            // the culture's separator.
            if (minutes.Length == 1) minutes = "0" + minutes;

            var hours = ((value - value % 60) / 60).ToString();
            if (hours.Length == 1) hours = "0" + hours;

            return string.Format(
                "{0:00}{1}{2:00}",
                hours,
                CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator,
                minutes);
        }

        #endregion Convert

        #region Private

        private void SetDefaultDesignerValues()
        {
            // Replaces the designer's fixed ":" with the current culture's separator, then renders
            // the initial value.
            label_timeSeparator.Text = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
            Value = _minutes;
        }

        private bool CheckEntry(Keys KeyCode)
        {
            // Accepts both the top-row digit keys and the numeric keypad digits.
            if (KeyCode >= Keys.D0 && KeyCode <= Keys.D9 || KeyCode >= Keys.NumPad0 && KeyCode <= Keys.NumPad9)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Normalizes whatever was typed and commits it through Value; on empty boxes it
        /// substitutes zeros, and if either box does not parse as an integer the previous value is
        /// re-applied.
        /// </summary>
        private void ParseTextBox()
        {
            if (Mode != TimePickerMode.ModeNoValue) {
                // Minutes always get two digits; hours get a leading zero only under LeadingZero.
                if (textBox_minute.Text.Length >= 1) {
                    if (textBox_minute.Text.Length == 1)
                        textBox_minute.Text = "0" + textBox_minute.Text;
                }
                else
                    textBox_minute.Text = "00";

                if (textBox_hour.Text.Length >= 1) {
                    if (textBox_hour.Text.Length == 1 && Format == TimePickerFormat.LeadingZero)
                        textBox_hour.Text = "0" + textBox_hour.Text;
                }
                else
                    textBox_hour.Text = (Format == TimePickerFormat.LeadingZero) ? "00" : "0";
                // For example "7" and "5" with LeadingZero become "07" and "05" and commit 425;
                // the setter then clamps by Mode.
                Value = (int.TryParse(textBox_hour.Text, out int hours) && int.TryParse(textBox_minute.Text, out int minutes)) ? hours * 60 + minutes : _minutes;
            }
        }

        #endregion Private

        #region Events

        private void numericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            // Spinning out of the blank state restores the previous mode before the value is
            // shown.
            if (Mode == TimePickerMode.ModeNoValue)
                Mode = _prevMode;
            Value = (int)numericUpDown.Value;
        }

        private void textBox_cosmetic_Enter(object sender, System.EventArgs e)
        {
            // The background text box takes no tab stop; any focus it gets is passed on to the
            // hour box.
            textBox_hour.Focus();
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (notHandledInput) {
                notHandledInput = false;
                e.Handled = true;
            }
        }

        private void textBox_hour_Enter(object sender, System.EventArgs e)
        {
            textBox_hour.SelectAll();
        }

        private void textBox_hour_Click(object sender, System.EventArgs e)
        {
            textBox_hour.SelectAll();
        }

        /// <summary>
        /// Digits fall through to the box itself; other keys step the value, move to the minute box
        /// or handle the separator key.
        /// </summary>
        private void textBox_hour_KeyDown(object sender, KeyEventArgs e)
        {
            if (CheckEntry(e.KeyCode)) {
                if (Mode == TimePickerMode.ModeNoValue) {
                    Mode = _prevMode;
                    textBox_minute.Text = "00";
                }
            }
            else {
                switch (e.KeyCode) {
                    case Keys.Up:
                        // The typed text is committed first so the step of 60 minutes applies to
                        // what is shown, and e.Handled keeps the box from moving the caret.
                        ParseTextBox();
                        Value += 60;
                        e.Handled = true;
                        textBox_hour.SelectAll();
                        break;
                    case Keys.Down:
                        ParseTextBox();
                        Value -= 60;
                        e.Handled = true;
                        textBox_hour.SelectAll();
                        break;
                    case Keys.Right:
                        if (textBox_hour.Text.Length >= 1) {
                            // Right only leaves the hour box when the caret is at the end or all
                            // text is selected; otherwise the box moves the caret itself.
                            if (textBox_hour.Text.Length == 2 && (textBox_hour.SelectionStart == 1 || (textBox_hour.SelectionStart == 0 && textBox_hour.SelectionLength == 0)) || (textBox_hour.Text.Length == 1 && textBox_hour.SelectionStart == 0 && textBox_hour.SelectionLength == 0))
                                break;
                            if (textBox_hour.Text.Length == 1 && Format == TimePickerFormat.LeadingZero)
                                textBox_hour.Text = "0" + textBox_hour.Text;
                            ParseTextBox();
                            textBox_minute.Focus();
                        }
                        else if (Mode == TimePickerMode.ModeNoValue)
                            break;
                        else {
                            textBox_hour.Text = (Format == TimePickerFormat.LeadingZero) ? "00" : "0";
                            ParseTextBox();
                            textBox_minute.Focus();
                        }

                        break;

                    case Keys.OemPeriod:
                    case Keys.OemPeriod | Keys.Shift:
                        if (textBox_hour.Text.Length >= 1) {
                            if (textBox_hour.Text.Length == 1 && Format == TimePickerFormat.LeadingZero)
                                textBox_hour.Text = "0" + textBox_hour.Text;
                            ParseTextBox();
                        }
                        else {
                            textBox_hour.Text = (Format == TimePickerFormat.LeadingZero) ? "00" : "0";
                            ParseTextBox();
                        }

                        // The period key acts like a separator: the hour is committed and focus
                        // jumps to minutes.
                        notHandledInput = true;
                        label_timeSeparator.Visible = true;
                        textBox_minute.Focus();
                        break;
                }
            }
        }

        private void textBox_hour_Leave(object sender, System.EventArgs e)
        {
            ParseTextBox();
        }

        private void textBox_minute_Enter(object sender, System.EventArgs e)
        {
            // A blank control sends focus back to the hour box, where typing a digit leaves
            // ModeNoValue.
            if (Mode == TimePickerMode.ModeNoValue)
                textBox_hour.Focus();
            else
                textBox_minute.SelectAll();
        }

        private void textBox_minute_Click(object sender, System.EventArgs e)
        {
            textBox_minute.SelectAll();
        }

        private void textBox_minute_KeyDown(object sender, KeyEventArgs e)
        {
            // Digits are left to the box unchanged.
            if (CheckEntry(e.KeyCode)) {
                return;
            }
            switch (e.KeyCode) {
                case Keys.Up:
                    ParseTextBox();
                    // Up and Down step by 10 minutes, carrying into the hours through the minute
                    // count.
                    Value += 10;
                    e.Handled = true;
                    textBox_minute.SelectAll();
                    break;
                case Keys.Down:
                    ParseTextBox();
                    Value -= 10;
                    e.Handled = true;
                    textBox_minute.SelectAll();
                    break;
                case Keys.Right:
                    break;
                case Keys.Left:
                    // Left returns to the hour box only when the caret sits at the start with no
                    // selection; a full selection or any other caret position is left to the box.
                    if (textBox_minute.SelectionLength == 2 && textBox_minute.SelectionStart == 0)
                        break;
                    if (textBox_minute.Text.Length >= 1) {
                        if (textBox_minute.Text.Length == 2 && (textBox_minute.SelectionStart == 1 || (textBox_minute.SelectionStart == 2 && textBox_minute.SelectionLength == 0)) || (textBox_minute.Text.Length == 1 && textBox_minute.SelectionStart == 1 && textBox_minute.SelectionLength == 0))
                            break;
                        ParseTextBox();
                        textBox_hour.Focus();
                    }
                    else {
                        ParseTextBox();
                        textBox_minute.Text = (Format == TimePickerFormat.LeadingZero) ? "00" : "0";
                        textBox_hour.Focus();
                    }
                    break;
                case Keys.Back:
                    // Backspace on an already empty minute box blanks the whole control: the mode
                    // is saved, the value zeroed, then the mode switched, and focus moves to the
                    // spinner.
                    if (textBox_minute.Text == "") {
                        _prevMode = Mode;
                        Value = 0;
                        Mode = TimePickerMode.ModeNoValue;
                        numericUpDown.Focus();
                    }

                    break;
            }
        }

        private void textBox_minute_Leave(object sender, System.EventArgs e)
        {
            ParseTextBox();
        }

        #endregion Events

        #region Enum

        public enum TimePickerMode
        {
            ModeTime,
            ModeTimeSpan,
            ModeNoValue
        }

        public enum TimePickerFormat
        {
            None,
            LeadingZero
        }

        #endregion Enum
    }
}
