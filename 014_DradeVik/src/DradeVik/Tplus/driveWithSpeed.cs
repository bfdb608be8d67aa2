using System;
using DradeVik.Tplus.Roules;
using DradeVik.Resources;
using DayChart = DradeVik.Tplus.ChartDesigns.DayChart;
using System.Drawing.Drawing2D;

namespace DradeVik.Tplus
{
    public class DriveWithSpeed : TraficActivity
    {
        /// <summary>
        /// Since the tacho C3 does not record zero speed values it is not clear if there has been zero speed or if there
        /// is no speed recorded.
        /// Rule: no speed recorded is interpreted to be zero speed if the driver card is inserted. If the driver card was
        /// not inserted then there will be no activity at that time.
        /// So assume: any gap in the driving activity means that there was zero speed during that time.
        /// </summary>
        public bool hasSpeed;
        public double averageSpeed;

        public DriveWithSpeed(DateTime start, bool Speed) : base(enumActivity.Drive, start, start)
        {
            hasSpeed = Speed;
            averageSpeed = -500;
        }
    }
}
