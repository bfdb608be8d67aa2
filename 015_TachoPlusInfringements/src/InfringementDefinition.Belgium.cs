/*
 * Computes a Belgian fine amount for one infringement from its number and measured values. Belgium
 * switches on the infringement number. Overrun cases are charged per started hour and card cases
 * per started half hour. Break cases get a flat amount, and continuous-drive cases are looked up
 * in one of two fixed tables through the private index helpers below. Any number without an
 * assignment, listed or not, leaves the fine at 0.
 */
using System;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        public static int Belgium(InfringementBaseWithFines infri)
        {
            int fine = 0;
            switch (infri.Number)
            {
                case InfringementNumber.MaxProlDaily:
                case InfringementNumber.RespectMaxProl:
                case InfringementNumber.WorkOutsideNationalBand:
                case InfringementNumber.WorkOutsideInternationalBand:
                    // Adding 0.9999 before truncation rounds the injury hours up to whole started
                    // hours: 2.5 h gives 3, so 110 × 3 = 330, while exactly 2 h stays 2 and gives
                    // 220.
                    int qtyHours = (int)(infri.InjuryValue.TotalHours + 0.9999);
                    fine = 110 * qtyHours;
                    break;
                case InfringementNumber.MaxProlWeeklyPer2Weeks:
                case InfringementNumber.MaxProlWeeklyPer3Weeks:
                    int q1 = (int)(infri.InjuryValue.TotalHours + 0.9999);
                    fine = 110 * q1;
                    break;
                case InfringementNumber.CumulativeMaxProlPerMonth:
                    int q2 = (int)(infri.InjuryValue.TotalHours + 0.9999);
                    fine = 110 * q2;
                    break;
                case InfringementNumber.CumulativeMaxProlPerYear:
                    int q3 = (int)(infri.InjuryValue.TotalHours + 0.9999);
                    fine = 110 * q3;
                    break;
                case InfringementNumber.NoDriverCard:
                case InfringementNumber.NoWorkCard:
                case InfringementNumber.DifferentWorkCardUsed:
                    // Counts started 30-minute blocks the same way: 70 minutes is 2.33 blocks,
                    // rounded up to 3, so the fine is 55 × 3 = 165.
                    int q4 = (int)(infri.InjuryValue.TotalMinutes / 30.0 + 0.9999);
                    fine = 55 * q4;
                    break;
                case InfringementNumber.DriveWithContinuously4hourOrLessThan15MinBreak:
                case InfringementNumber.DriveWithContinuously4hourOrLessThan30MinBreak:
                    // Only the part of Overtime beyond Over hours counts as the exceedance that
                    // picks the table row.
                    TimeSpan overtime = infri.Overtime - TimeSpan.FromHours(infri.Over);
                    // Without a recorded rest, TimeSpan.Zero selects the lowest rest column, the
                    // one for under 15 minutes.
                    if (infri.MaxRestDuration.HasValue)
                    {
                        fine = GetBelgiumQuantityContDrive(infri.MaxRestDuration.Value, overtime);
                    }
                    else
                    {
                        fine = GetBelgiumQuantityContDrive(TimeSpan.Zero, overtime);
                    }
                    break;
                case InfringementNumber.DriveWithContinuously4to45hour30min:
                case InfringementNumber.DriveWithContinuously45hour30minOrMore:
                case InfringementNumber.CumulativeContDriveAfter6Hours:
                    overtime = infri.Overtime - TimeSpan.FromHours(infri.Over);
                    // BigPausTime selects the column and the reduced overtime selects the row of
                    // the daily-drive table.
                    fine = GetBelgiumQuantityDailyDrive(infri.BigPausTime, overtime);
                    break;
                case InfringementNumber.CumulativeContDriveWithoutRespectBreak:
                case InfringementNumber.BreakInMoreThanTwoPeriodsStandingWithoutRespect:
                    fine = 55;
                    break;
                case InfringementNumber.BreakDurationLessThan30Min:
                case InfringementNumber.BreakDurationLessThan45Min:
                    fine = 55;
                    break;
                // The cases from here to the end of the switch carry no Belgian amount, so they
                // return 0 just as unlisted numbers do.
                case InfringementNumber.RestLossEquipment:
                    break;
                case InfringementNumber.AbsenceOfWork_DifferentCompany:
                    break;
                case InfringementNumber.OneWeeklyRestFor2Weeks:
                    break;
                case InfringementNumber.ManualEntryNotRespected:
                    break;
                case InfringementNumber.ActivityModeNotRespected:
                    break;
                case InfringementNumber.ManualEntryNotRespectedDriver:
                    break;
                case InfringementNumber.ManualEntryNotRespectedAssistant:
                    break;
                case InfringementNumber.BreakNotRespectAfterEcoCrewException:
                    break;
                case InfringementNumber.DriveOutsideRegulationControl:
                    break;
                case InfringementNumber.DailyRestOutsideRegulation:
                    break;
                case InfringementNumber.OvertimeDriveOnOneWeekOver8hr:
                    break;
                case InfringementNumber.SumOfDailyRestartTimesExceedBreak:
                    break;
                case InfringementNumber.ThreeUninterruptedRestarts:
                    break;
                case InfringementNumber.SevenOrEightDailyDrives:
                    break;
                case InfringementNumber.FourOrMoreDailyRestarts:
                    break;
                case InfringementNumber.TotalDailyRestDuringWeek:
                    break;
                case InfringementNumber.ConsecutiveActivityTime:
                    break;
            }
            return fine;
        }

        /// <summary>
        /// Maps the exceedance to a row of belgQuantitiesContDrive. Each bound is inclusive, so
        /// exactly 15 minutes is row 0 and 15 min 1 s is row 1, and anything over 8 hours is row 7.
        /// </summary>
        private static int GetIxBelgiumContDriveY(TimeSpan exceed)
        {
            if (exceed <= TimeSpan.FromMinutes(15))
                return 0;
            else if (exceed <= TimeSpan.FromMinutes(30))
                return 1;
            else if (exceed <= TimeSpan.FromHours(1))
                return 2;
            else if (exceed <= TimeSpan.FromHours(2))
                return 3;
            else if (exceed <= TimeSpan.FromHours(3))
                return 4;
            else if (exceed <= TimeSpan.FromHours(5))
                return 5;
            else if (exceed <= TimeSpan.FromHours(8))
                return 6;
            else return 7;
        }


        /// <summary>
        /// Maps the longest rest to a column. Bounds are exclusive here, so exactly 15 minutes
        /// already falls in column 1, and 30 minutes or more in column 2.
        /// </summary>
        private static int GetIxBelgiumContDriveX(TimeSpan maxRest)
        {
            if (maxRest < TimeSpan.FromMinutes(15))
                return 0;
            else if (maxRest < TimeSpan.FromMinutes(30))
                return 1;
            else return 2;
        }

        /// <summary>
        /// Daily-drive amounts, with rows reached through belgQuantitiesDailyDriveY (exceedance)
        /// and columns through belgQuantitiesDailyDriveX (rest); the last two columns repeat the
        /// third.
        /// </summary>
        private static int[,] belgQuantitiesDailyDrive = new int[7, 5]
        { { 132, 110, 88, 88,  88 },
          { 198, 170, 143, 143, 143 },
          { 330, 286, 242, 242, 242 },
          { 495, 418, 341, 341, 341 },
          { 968, 825, 682, 682, 682 },
          { 1452, 1243, 1034, 1034, 1034 },
          { 1760, 1496, 1232, 1232, 1232 } };

        /// <summary>
        /// Lookup arrays turning whole rest hours 0–9 into a column and exceedance hour buckets
        /// 0–12 into a row, so several hour counts share one table cell.
        /// </summary>
        private static int[] belgQuantitiesDailyDriveX = new int[10] { 0, 0, 0, 1, 1, 2, 2, 3, 3, 4 };
        private static int[] belgQuantitiesDailyDriveY = new int[13] { 0,1, 2, 3, 3, 4, 4, 4, 5, 5, 5, 5, 6 };

        /// <summary>
        /// Continuous-drive amounts, with rows from GetIxBelgiumContDriveY and columns from
        /// GetIxBelgiumContDriveX; along each row the amount falls as the rest taken grows.
        /// </summary>
        private static int[,] belgQuantitiesContDrive = new int[8, 3] {
            {44, 33, 22},
            {88, 66, 44},
            {132, 99, 66},
            {264, 198 ,132},
            {440 ,330, 220},
            {660, 495, 330},
            {1452, 968, 660},
            {2200, 1606, 1100} };

        /// <summary>
        /// Rest hours above 9 clamp to the last X entry. Exceedance is bucketed so that (h, h+1]
        /// hours lands at index h: 2 h 00 m gives index 1, 2 h 10 m gives 2, and more than 12 whole
        /// hours clamps to 12. Example: 3 h rest and 2 h 10 m exceedance give X[3] = 1 and Y[2] =
        /// 2, so the result is belgQuantitiesDailyDrive[2, 1] = 286.
        /// </summary>
        private static int GetBelgiumQuantityDailyDrive(TimeSpan maxRest, TimeSpan exceed)
        {
            int ix = 0;
            int ix2 = 0;

            ix2 = (int)maxRest.TotalHours > belgQuantitiesDailyDriveX.Length - 1 ? belgQuantitiesDailyDriveX.Length - 1 : maxRest.Hours;
            if ((int)exceed.TotalHours > belgQuantitiesDailyDriveY.Length - 1)
            {
                ix = belgQuantitiesDailyDriveY.Length - 1;

            }
            else
            if (exceed.Minutes == 0)
            {
                if ((int)exceed.TotalHours > 0)
                    ix = (int)exceed.TotalHours - 1;
                else
                    ix = 0;
            }
            else
                ix = (int)exceed.TotalHours;
            return belgQuantitiesDailyDrive[belgQuantitiesDailyDriveY[ix], belgQuantitiesDailyDriveX[ix2]];

        }

        /// <summary>
        /// Example: 20 minutes of rest and 45 minutes over give row 2 and column 1, so the result
        /// is 99.
        /// </summary>
        private static int GetBelgiumQuantityContDrive(TimeSpan maxRest, TimeSpan exceed) =>
            belgQuantitiesContDrive[GetIxBelgiumContDriveY(exceed), GetIxBelgiumContDriveX(maxRest)];



    }
}
