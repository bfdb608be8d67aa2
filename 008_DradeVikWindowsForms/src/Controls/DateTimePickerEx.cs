using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// A date picker whose drop-down calendar can show the week numbers (the native month calendar
    /// style MCS_WEEKNUMBERS, set through DTM_SETMCSTYLE on Windows).
    /// </summary>
    public class DateTimePickerEx : DateTimePicker
    {
        private const int DTM_FIRST = 0x1000;
        private const int DTM_SETMCSTYLE = DTM_FIRST + 11;
        private const int DTM_GETMCSTYLE = DTM_FIRST + 12;
        private const int MCS_WEEKNUMBERS = 0x0004;

        private bool _displayWeekNumbers;

        [DefaultValue(false)]
        public bool DisplayWeekNumbers
        {
            get => _displayWeekNumbers;
            set
            {
                _displayWeekNumbers = value;
                ApplyCalendarStyle();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplyCalendarStyle();
        }

        private void ApplyCalendarStyle()
        {
            // The month calendar style is a message of the native control, which only Windows has.
            if (!IsHandleCreated || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            int style = (int)SendMessage(Handle, DTM_GETMCSTYLE, IntPtr.Zero, IntPtr.Zero);
            style = _displayWeekNumbers ? style | MCS_WEEKNUMBERS : style & ~MCS_WEEKNUMBERS;
            SendMessage(Handle, DTM_SETMCSTYLE, IntPtr.Zero, (IntPtr)style);
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
