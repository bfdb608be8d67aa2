/*
 * Serves dashboard data for one user by delegating to helper loaders and a manager handle built
 * from the shared CommonProperties. The stored dashboard manager is a JSON string that is saved
 * and read through the handle, and GetInitialDashboardInfo parses it to find the selected group.
 * That group's parent list then drives the driver lookup in the group tree. Subscription totals
 * are counts of group-tree nodes, grouped by their Nt codes. The drive-time, ride-without-card and
 * week-value helpers are created once per wrapper, while KeyFigureDataLoader and LoadTree are
 * created fresh on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Queries;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DashboardManagement;
using GaltaFen.DataContract.RestDriveTimeCalculation;
using GaltaFen.DataContract.RideWithoutCard;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.WeekValues;

namespace TPlus.Wrapper.DashboardManagement
{
    public class DashboardManagementWrapper
    {
        private readonly CommonProperties _commonProperties;
        private readonly DashboardManagerHandle _handle;
        private readonly DriveTimesCalculator _driveTimesCalculator;
        private readonly RideWithoutCardLoader _rideWithoutCardLoader;
        private readonly WeekValuesLoader _weekValuesLoader;

        /// <summary>
        /// commonProperties must be non-null, because its connection string and IxUser are read
        /// here. Each helper built here keeps those values for the wrapper's whole lifetime.
        /// </summary>
        public DashboardManagementWrapper(CommonProperties commonProperties)
        {
            _commonProperties = commonProperties;
            _handle = new DashboardManagerHandle(_commonProperties.ConnectionString, _commonProperties.IxUser);
            _driveTimesCalculator = new DriveTimesCalculator(_commonProperties);
            _rideWithoutCardLoader = new RideWithoutCardLoader(_commonProperties);
            _weekValuesLoader = new WeekValuesLoader(_commonProperties);
        }

        public bool SetDashboardManager(string manager)
        {
            // Returns the handle's own success flag for storing the manager string in the GSetting
            // store.
            return _handle.SaveManagerToGSetting(manager);
        }

        public string GetDashboardManager()
        {
            return _handle.GetDashboardManager();
        }

        public List<KeyFigureEntry> GetKeyFigureEntries(long userId, string parentList)
        {
            // A new loader is built per call because it is bound to this parentList and userId.
            var loader = new KeyFigureDataLoader(_commonProperties.ConnectionString, parentList, userId);
            return loader.GetKeyFigureEntries();
        }

        public List<VehicleWithoutCard> GetRidesWithoutCard(long userId, string parentList, DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            return _rideWithoutCardLoader.GetRidesWithoutCard(userId, parentList, startDate, endDate, cancellationToken);
        }

        public RestDriveTimes[] GetRestDriveTimes(List<DriverBase> drivers, CancellationToken cancellationToken)
        {
            // Only the ids are passed on. The calculator skips drivers that have no reference
            // time, so the result can be shorter than the list.
            var driverIds = drivers.Select(x => x.DriverId).ToArray();
            return _driveTimesCalculator.GetRestDriveTimesForDrivers(driverIds, cancellationToken);
        }

        public DriverWeekMinuteValue[] GetDriverWeekValues(long userId, string parentList, CancellationToken cancellationToken)
        {
            // Materializes the loader's sequence so callers get a fixed array.
            return _weekValuesLoader.GetLastCollectionTimeDriverWeekValues(userId, parentList, cancellationToken).ToArray();
        }

        public InitialDashboardInfo GetInitialDashboardInfo(long userId, bool showInactive, bool showWithoutData, bool onlyGroup, bool forReport, bool forExport, string driverGroupName, string vehicleGroupName, string companyGroupName, string dateFormatCulture, DateTime lastEventFromDriverCard, int numberOfDrivers)
        {
            var manager = _handle.GetDashboardManager();
            long groupId = 0;
            // When no manager is stored, groupId stays 0, and the initial info falls back to the
            // "0," parent list.
            if (manager != null)
            {
                dynamic managerObject = JsonConvert.DeserializeObject(manager);
                if (managerObject != null)
                {
                    // Requires the JSON to have a Dashboards array, a SelectedIndex and
                    // GroupSelection.SelectedGroupId on the selected entry. For example,
                    // SelectedIndex 1 with Dashboards[1].GroupSelection.SelectedGroupId 42 gives
                    // groupId 42.
                    groupId = managerObject.Dashboards[(int)managerObject.SelectedIndex].GroupSelection.SelectedGroupId;
                }
            }

            var loadTree = new LoadTree(_commonProperties.ConnectionString);
            var groupTreeViews = loadTree.GetGroupTreeView(userId, showInactive, showWithoutData, onlyGroup, forReport, forExport, driverGroupName, vehicleGroupName, companyGroupName, dateFormatCulture, lastEventFromDriverCard, numberOfDrivers);

            // Each node Id is expected to be at least three characters long with a numeric rest,
            // because the first three characters are dropped before parsing. For example, an Id of
            // "ABC42" parses to 42. Find returns the first node that matches.
            var group = groupTreeViews.Find(c => long.Parse(c.Id.Substring(3)) == groupId);
            var pl = group != null ? group.Pl : "0,";
            // Only id, active flag and names are copied into DriverBase for the dashboard.
            var drivers = loadTree.GetDrivers(userId, pl).Select(x => new DriverBase() { DriverId = x.DriverId, Active = x.Active, FirstName = x.FirstName, LastName = x.LastName }).ToList();
            return new InitialDashboardInfo() { Groups = groupTreeViews, Drivers = drivers };
        }

        public TreeSubscriptionInfo GetTreeSubscriptionInfo(long userId, string driverGroupName, string vehicleGroupName, string companyGroupName, string dateFormatCulture, DateTime lastEventFromDriverCard, int numberOfDrivers)
        {
            LoadTree loadTree = new LoadTree(_commonProperties.ConnectionString);
            // The fixed flags include inactive entries and entries without data, so every node
            // counts toward the totals below.
            List<GroupTreeView> list = loadTree.GetGroupTreeView(userId, true, true, false, true, false, driverGroupName, vehicleGroupName, companyGroupName, dateFormatCulture, lastEventFromDriverCard, numberOfDrivers);
            // The four codes DD1, DN1, DD0 and DN0 count as drivers. "With data" means Dl > 0, and
            // "licensed" means Ol == 0.
            int allDrivers = list.Count(x => x.Nt.Equals("DD1") || x.Nt.Equals("DN1") || x.Nt.Equals("DD0") || x.Nt.Equals("DN0"));
            int allDriversWithData = list.Count(x => (x.Nt.Equals("DD1") || x.Nt.Equals("DN1") || x.Nt.Equals("DD0") || x.Nt.Equals("DN0")) && x.Dl > 0);
            // The active counts keep only the codes that end in 1.
            int activeDrivers = list.Count(x => x.Nt.Equals("DD1") || x.Nt.Equals("DN1"));
            int activeDriversWithData = list.Count(x => (x.Nt.Equals("DD1") || x.Nt.Equals("DN1")) && x.Dl > 0);
            int licensedDrivers = list.Count(x => (x.Nt.Equals("DD1") || x.Nt.Equals("DN1") || x.Nt.Equals("DD0") || x.Nt.Equals("DN0")) && x.Ol == 0);
            // The codes VV1, VN1, VV0 and VN0 count as vehicles. A vehicle counts as having data
            // unless its Na ends with "***".
            int allVehicles = list.Count(x => x.Nt.Equals("VV1") || x.Nt.Equals("VN1") || x.Nt.Equals("VV0") || x.Nt.Equals("VN0"));
            int allVehiclesWithData = list.Count(x => (x.Nt.Equals("VV1") || x.Nt.Equals("VN1") || x.Nt.Equals("VV0") || x.Nt.Equals("VN0")) && !x.Na.EndsWith("***"));
            int activeVehicles = list.Count(x => x.Nt.Equals("VV1") || x.Nt.Equals("VN1"));
            int activeVehiclesWithData = list.Count(x => (x.Nt.Equals("VV1") || x.Nt.Equals("VN1")) && !x.Na.EndsWith("***"));
            return new TreeSubscriptionInfo
            {
                AllDrivers = allDrivers,
                AllDriversWithData = allDriversWithData,
                ActiveDrivers = activeDrivers,
                ActiveDriversWithData = activeDriversWithData,
                LicensedDrivers = licensedDrivers,
                AllVehicles = allVehicles,
                AllVehiclesWithData = allVehiclesWithData,
                ActiveVehicles = activeVehicles,
                ActiveVehiclesWithData = activeVehiclesWithData
            };
        }
    }
}
