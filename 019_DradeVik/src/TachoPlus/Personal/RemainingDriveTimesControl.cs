/*
 * The small panel the main window opens at the remaining-times mark of the day graphic: the
 * driving done in the current drive period, day, week and double week at ActualDateTime, what is
 * left of each under the EU limits (4:30 h without a break, 9 h a day or 10 h on at most two days
 * a week, 56 h a week, 90 h in two weeks, as the day report's remaining-time block counts them),
 * and the time since the last weekly rest with that rest's length. The window sets the values
 * after adding the panel; each one shows at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Personal
{
    public class RemainingDriveTimesControl : UserControl
    {
        private static readonly TimeSpan DriveWithoutBreak = TimeSpan.FromHours(4.5);
        private static readonly TimeSpan DayDrive = TimeSpan.FromHours(9);
        private static readonly TimeSpan ExtendedDayDriveTime = TimeSpan.FromHours(10);
        private const int ExtendedDaysPerWeek = 2;
        private static readonly TimeSpan WeekDrive = TimeSpan.FromHours(56);
        private static readonly TimeSpan DoubleWeekDrive = TimeSpan.FromHours(90);

        private readonly Label lb_caption = new Label();
        private readonly Label lb_pause = new Label();
        private readonly Label lb_day = new Label();
        private readonly Label lb_week = new Label();
        private readonly Label lb_doubleWeek = new Label();
        private readonly Label lb_weekRest = new Label();

        private DateTime _actualDateTime = DateTime.MinValue;
        private TimeSpan _driveTillPause = TimeSpan.MinValue;
        private TimeSpan _driveTillEndDay = TimeSpan.MinValue;
        private int _extendedDayDrive;
        private TimeSpan _driveTillEndWeek = TimeSpan.MinValue;
        private TimeSpan _driveLast2Weeks = TimeSpan.MinValue;
        private TimeSpan _lastWeekRest = TimeSpan.MinValue;
        private TimeSpan _lastWeekRestLenght = TimeSpan.MinValue;

        public RemainingDriveTimesControl()
        {
            BackColor = Color.Ivory;
            BorderStyle = BorderStyle.FixedSingle;
            Width = 330;
            Height = 130;

            lb_caption.Font = new Font(Font, FontStyle.Bold);
            lb_caption.SetBounds(5, 5, 320, 18);
            lb_pause.SetBounds(5, 25, 320, 18);
            lb_day.SetBounds(5, 45, 320, 18);
            lb_week.SetBounds(5, 65, 320, 18);
            lb_doubleWeek.SetBounds(5, 85, 320, 18);
            lb_weekRest.SetBounds(5, 105, 320, 18);
            Controls.AddRange(new Control[] { lb_caption, lb_pause, lb_day, lb_week, lb_doubleWeek, lb_weekRest });
            UpdateTexts();
        }

        /// <summary>The time the values are valid for (the last data).</summary>
        public DateTime ActualDateTime
        {
            get { return _actualDateTime; }
            set { _actualDateTime = value; UpdateTexts(); }
        }

        /// <summary>Driving in the current drive period, since the last qualifying break.</summary>
        public TimeSpan DriveTillPause
        {
            get { return _driveTillPause; }
            set { _driveTillPause = value; UpdateTexts(); }
        }

        /// <summary>Driving in the current daily driving period.</summary>
        public TimeSpan DriveTillEndDay
        {
            get { return _driveTillEndDay; }
            set { _driveTillEndDay = value; UpdateTexts(); }
        }

        /// <summary>Days of the week already driven with the extended daily driving time (10 h).</summary>
        public int ExtendedDayDrive
        {
            get { return _extendedDayDrive; }
            set { _extendedDayDrive = value; UpdateTexts(); }
        }

        /// <summary>Driving in the current week.</summary>
        public TimeSpan DriveTillEndWeek
        {
            get { return _driveTillEndWeek; }
            set { _driveTillEndWeek = value; UpdateTexts(); }
        }

        /// <summary>Driving in the current and the previous week.</summary>
        public TimeSpan DriveLast2Weeks
        {
            get { return _driveLast2Weeks; }
            set { _driveLast2Weeks = value; UpdateTexts(); }
        }

        /// <summary>Time since the end of the last weekly rest.</summary>
        public TimeSpan lastWeekRest
        {
            get { return _lastWeekRest; }
            set { _lastWeekRest = value; UpdateTexts(); }
        }

        /// <summary>Length of the last weekly rest.</summary>
        public TimeSpan lastWeekRestLenght
        {
            get { return _lastWeekRestLenght; }
            set { _lastWeekRestLenght = value; UpdateTexts(); }
        }

        private void UpdateTexts()
        {
            lb_caption.Text = TextResources.GetText(5240, "Lenkzeiten per") + " " +
                (_actualDateTime > DateTime.MinValue ? _actualDateTime.ToShortDateString() + " " + _actualDateTime.ToString("HH:mm") : "---");
            lb_pause.Text = Line(TextResources.GetText("RemainingDriveTimesControl.SincePause", "Seit Lenkpause:"), _driveTillPause, DriveWithoutBreak);
            // The 10 h day is allowed while fewer than two extended days were driven this week.
            TimeSpan dayLimit = _extendedDayDrive >= ExtendedDaysPerWeek ? DayDrive : ExtendedDayDriveTime;
            lb_day.Text = Line(TextResources.GetText(5241, "Aktueller Tag:"), _driveTillEndDay, dayLimit) + "  " +
                TextResources.GetText("RemainingDriveTimesControl.ExtendedDays", "(10 h: {0} von {1})", _extendedDayDrive, ExtendedDaysPerWeek);
            lb_week.Text = Line(TextResources.GetText(5242, "Laufende Woche:"), _driveTillEndWeek, WeekDrive);
            lb_doubleWeek.Text = Line(TextResources.GetText(5446, "Laufende Doppelwoche:"), _driveLast2Weeks, DoubleWeekDrive);
            lb_weekRest.Text = TextResources.GetText("RemainingDriveTimesControl.SinceWeekRest", "Seit Wochenruhezeit:") + " " + Format(_lastWeekRest) + "  (" +
                TextResources.GetText("RemainingDriveTimesControl.WeekRestLength", "Dauer") + " " + Format(_lastWeekRestLenght) + ")";
        }

        /// <summary>Caption, time done and what is left of limit (negative when exceeded).</summary>
        private string Line(string caption, TimeSpan done, TimeSpan limit)
        {
            if (done == TimeSpan.MinValue)
            {
                return caption + " " + Format(done);
            }
            return caption + " " + Format(done) + "   " + TextResources.GetText(2220, "Rest:") + " " + Format(limit - done);
        }

        /// <summary>[-]h:mm; a value never worked out (TimeSpan.MinValue) shows as --:--.</summary>
        private static string Format(TimeSpan value)
        {
            return value == TimeSpan.MinValue ? "--:--" : value.FormatTimeSpan();
        }
    }
}
