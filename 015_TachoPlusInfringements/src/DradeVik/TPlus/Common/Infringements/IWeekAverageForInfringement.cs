using System;

namespace DradeVik.TPlus.Common.Infringements
{
    /// <summary>
    /// A driver's working-time average over a law period (rows of t_driver_week_average_law), as
    /// DriverInfringementRules.CheckWeekAverages reads it: a negative LawReserveMinutes is the
    /// time over the average allowed up to Upto_date, over Wks weeks.
    /// </summary>
    public interface IWeekAverageForInfringement
    {
        long Driverid { get; }
        DateTime Upto_date { get; }
        int Wks { get; }
        int LawReserveMinutes { get; }
        int LawWeekAverageMinutes { get; }
    }
}
