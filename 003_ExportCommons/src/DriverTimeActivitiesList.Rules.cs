using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Infringements.DriverRules;
using Tplus.Server.DBEntities.SqlLoaders;

namespace ExportCommons
{
    /// <summary>
    /// The driver-rules times of a row and the supplements the rows carry.
    /// </summary>
    public partial class DriverTimeActivitiesList
    {
        private static readonly TraficActivity.enumActivity[] RowActivities =
        {
            TraficActivity.enumActivity.Drive, TraficActivity.enumActivity.Work, TraficActivity.enumActivity.Standby, TraficActivity.enumActivity.Paus
        };

        /// <summary>
        /// The drive, work, standby and pause times of the driver's activities from start to end (display time), of
        /// the vehicle's records only when a vehicle day is given; presence is the row's period.
        /// </summary>
        private static void CalcTimesDriverRules(DriverTimeActivities activity, DriverInfringementRules rules, DateTime start, DateTime end, DriverVehicleDay driverVehiclePerDay)
        {
            var times = rules.Duration(RowActivities, start, end, driverVehiclePerDay?.EventSourceId);
            activity.DriveTime = times[TraficActivity.enumActivity.Drive];
            activity.WorkTime = times[TraficActivity.enumActivity.Work];
            activity.StandbyTime = times[TraficActivity.enumActivity.Standby];
            activity.PauseTime = times[TraficActivity.enumActivity.Paus];
            activity.ActivityWorkTime = activity.DriveTime + activity.WorkTime;
            activity.DriverWorkStandbyTime = activity.ActivityWorkTime + activity.StandbyTime;
            activity.PresenceTime = activity.PeriodEnd - activity.PeriodStart;
        }

        /// <summary>
        /// The driver's wage, inconvenience and expense supplements from dateStart to dateEnd, in date order (the
        /// kinds AddSupplementsForDay puts on a row); null when the settings load no supplements.
        /// </summary>
        private static List<DriverSupplement> LoadDriverSupplements(DriverTimeActivitiesListSettings listSettings, long driverId, DateTime dateStart, DateTime dateEnd,
                                                                    DriverSupplementLoader driverSupplementLoader, SqlConnection conn)
        {
            if (!listSettings.LoadSupplements)
            {
                return null;
            }

            var categories = new[] { SupplementsCategory.Suplylon, SupplementsCategory.Inconveniences, SupplementsCategory.SupplementExpence };
            return driverSupplementLoader.GetList(driverId, categories, dateStart, dateEnd, null, null, conn, DriverSupplementLoader.OrderByDateAsc);
        }
    }
}
