/*
 * Computes fleet risk scores per calendar period from drivers' tachograph infringements. Each
 * counted infringement adds a weight by severity (MSI 90, VSI 30, SI 10, MI 1), and the sum is
 * divided by the number of vehicles the driver group used in that period. CalculateRiskPeriods
 * forwards to CalculateRiskPeriods2. That method has prepareRiskPeriods build every period with
 * its vehicle count, then loads each driver's infringements once and spreads them across the
 * periods. The older path loads all drivers per period through CalculateRiskFromInfringement and
 * lets CalculateTotalRisk divide the summed weights afterwards. CompanyRiskDetail holds per-driver
 * figures and CompanyRiskPeriod holds their period totals.
 */
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus;
using System;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Infringements;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Entities;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.Calendar;

namespace TPlus.Wrapper.Infringement
{
    public class CompanyRiskFormula
    {
        /// <summary>
        /// Public entry point; it delegates to CalculateRiskPeriods2, so callers get the
        /// single-load computation.
        /// </summary>
        public static List<CompanyRiskPeriod> CalculateRiskPeriods(List<DriverItem> driverList, DateTime startMonth, DateTime endDate,
            int numberOfMonthsForEachPeriod, CommonProperties properties, UpdateInfo infoHandler) {

            return CalculateRiskPeriods2(driverList, startMonth, endDate, numberOfMonthsForEachPeriod, properties, infoHandler);
        }

        public static List<CompanyRiskPeriod> CalculateRiskPeriodsOld(List<DriverItem> driverList, DateTime startMonth, DateTime endDate,
            int numberOfMonthsForEachPeriod, CommonProperties properties, UpdateInfo infoHandler) {

            List<CompanyRiskPeriod> toReturn = new List<CompanyRiskPeriod>();

            // Snapping to the first of the month makes periods start on month boundaries. For
            // example, a start of 17 Mar with 3-month periods gives 1 Mar to 1 Jun, then 1 Jun to
            // 1 Sep, and so on while a period start is before endDate, so the last period can run
            // past endDate.
            startMonth = new DateTime(startMonth.Year, startMonth.Month, 1);

            for (DateTime periodStart = startMonth; periodStart < endDate; periodStart = periodStart.AddMonths(numberOfMonthsForEachPeriod)) {

                // Each period triggers its own infringement load and its own vehicle query.
                toReturn.Add(CalculateRiskFromInfringement(driverList, periodStart, periodStart.AddMonths(numberOfMonthsForEachPeriod), properties, infoHandler));
            }
            return toReturn;
        }

        /// <summary>
        /// Loads the infringements of all drivers for the half-open range fromDate to toDate and
        /// builds one CompanyRiskDetail per driver holding raw weighted sums. CalculateTotalRisk
        /// then divides those sums by the vehicle count.
        /// </summary>
        public static CompanyRiskPeriod CalculateRiskFromInfringement(List<DriverItem> driverList, DateTime fromDate,
            DateTime toDate, CommonProperties properties, UpdateInfo infoHandler) {
            List<CompanyRiskDetail> companyRiskDetail = new List<CompanyRiskDetail>();

            DataStoreService dataStore = new DataStoreService(properties.ConnectionString);

            var loadInfr = new InfringementPersist(properties, null, null, true);

            var list = loadInfr.LoadInfringements(dataStore, driverList, fromDate, toDate, false,
                InfringementBaseLoader.BlindOutMode.ShowAll, true, true, true,
                null, false, properties.GSettings.PaneUser.TimeZone, infoHandler);

            // Drivers are told apart by HeaderValues.Longname, and a new detail starts whenever
            // the name changes. The grouping therefore relies on each driver's infringements
            // arriving consecutively; a name that reappears later gets a second detail entry.
            string lastDriverIdentNum = "";
            CompanyRiskDetail detail = null;
            foreach (var infr in list) {

                //Einmalige Infringements ausschließen, damit diese nicht von GP_MSI/MI/SI extra gezählt werden!!!
                if (infr.Start < fromDate || infr.Start >= toDate || infr.Type == InfringementType.IT_SegmentOfBreakPeriod) {
                    continue;
                }

                if (infr.HeaderValues.Longname != lastDriverIdentNum) {
                    if (detail != null) {
                        companyRiskDetail.Add(detail);
                    }

                    detail = new CompanyRiskDetail();
                    lastDriverIdentNum = infr.HeaderValues.Longname;
                    detail.DriverName = infr.HeaderValues.Longname;
                }

                // Entries with no infringement number, and the no-activity, rest-segment and
                // combined-rest-minus types, are not counted. A counted infringement whose
                // severity is outside the four classes raises NumberOfInfractions but adds no
                // risk.
                if (infr.Number != InfringementNumber.I0_NoInfri
                    && infr.Type != InfringementType.IS_NoActivity && infr.Type != InfringementType.IS_SegmentRest && infr.Type != InfringementType.CombinedRestTimeMinus) {

                    if (infr.SeverityClass == InfringementSeverity.MSI) {
                        detail.NumberMSI++;
                        detail.RiskValue += 90;
                    } else if (infr.SeverityClass == InfringementSeverity.VSI) {
                        detail.NumberVSI++;
                        detail.RiskValue += 30;
                    } else if (infr.SeverityClass == InfringementSeverity.SI) {
                        detail.NumberSI++;
                        detail.RiskValue += 10;
                    } else if (infr.SeverityClass == InfringementSeverity.MI) {
                        detail.NumberMI++;
                        detail.RiskValue += 1;
                    }

                    detail.NumberOfInfractions++;
                }
            }

            // Flushes the last driver's detail, which the name-change check never reaches. If
            // nothing passed the date filter, detail stays null and the list stays empty.
            if (detail != null) {
                companyRiskDetail.Add(detail);
            }

            return CalculateTotalRisk(driverList, fromDate, toDate, properties, companyRiskDetail);
        }

        /// <summary>
        /// Divides each driver's raw sum by the group's used-vehicle count and adds the results
        /// into one period. Example: with 4 vehicles, a driver with one MSI and two MI has 90 + 1 +
        /// 1 = 92, stored as 23.
        /// </summary>
        private static CompanyRiskPeriod CalculateTotalRisk(List<DriverItem> driverList, DateTime fromDate, DateTime toDate,
            CommonProperties properties, List<CompanyRiskDetail> companyRiskDetails) {
            List<Int64> driverIds = new List<long>();
            foreach (var driver in driverList) {
                driverIds.Add(driver.IxDriver);
            }

            List<VehicleUsage> nbOfUsedVehicles;
            using (SqlConnection sqlConn = new SqlConnectionWrapper(properties.ConnectionString, System.Data.IsolationLevel.Unspecified).Connection) {
                // The end bound is one second before toDate's midnight, matching the reported period end.
                nbOfUsedVehicles = DriverItemSet.GetNbOfUsedVehiclesbyDriversGroup(driverIds, fromDate.Date.ToUniversalTime(), toDate.Date.AddSeconds(-1).ToUniversalTime(), sqlConn);
            }

            Int64 nbOfVehicles = nbOfUsedVehicles.Count();
            var toReturn = new CompanyRiskPeriod();

            foreach (var item in companyRiskDetails) {
                // With no used vehicles every risk value becomes 0 rather than dividing by zero,
                // while the severity counts are still totalled.
                if (nbOfVehicles == 0) {
                    item.RiskValue = 0;
                } else {
                    item.RiskValue /= nbOfVehicles;
                }

                toReturn.RiskValue += item.RiskValue;
                toReturn.NbMI += item.NumberMI;
                toReturn.NbSI += item.NumberSI;
                toReturn.NbVSI += item.NumberVSI;
                toReturn.NbMSI += item.NumberMSI;
                toReturn.NbInfractions += item.NumberOfInfractions;
            }
            toReturn.NbOfUsedVehicles = nbOfVehicles;
            toReturn.RiskDetail = companyRiskDetails;
            toReturn.UsedVehicles = nbOfUsedVehicles;
            toReturn.PeriodStart = fromDate.Date;
            toReturn.PeriodEnd = toDate.Date.AddSeconds(-1);

            return toReturn;
        }

        public static List<CompanyRiskPeriod> CalculateRiskPeriods2(List<DriverItem> driverList, DateTime fromMonth, DateTime endDate,
            int numberOfMonthsForEachPeriod, CommonProperties properties, UpdateInfo infoHandler) {

            fromMonth = new DateTime(fromMonth.Year, fromMonth.Month, 1);
            DateTime toMonth = fromMonth;
            // The empty-bodied loop finds the first period boundary at or after endDate, so whole
            // periods cover the range. Example: fromMonth 1 Jan, endDate 15 Apr, 3-month periods;
            // 1 Apr is still before 15 Apr, so toMonth becomes 1 Jul and two periods result.
            for (; toMonth < endDate; toMonth = toMonth.AddMonths(numberOfMonthsForEachPeriod)) ;

            // Every period is created up front, so a driver's infringements can be added to any of
            // them by looking up the period start.
            var riskPeriods = prepareRiskPeriods(driverList, fromMonth, toMonth, properties, numberOfMonthsForEachPeriod);

            DataStoreService dataStore = new DataStoreService(properties.ConnectionString);
            foreach (var driver in driverList) {

                // Each driver's header supplies the law settings used when loading that driver's
                // day infringements.
                DriverHeaderValues head = DriverItemSet.LoadHeader(dataStore, driver.IxDriver, properties.GSettings.MilogObj);
                LawSettings loadedDriverLaw = new LawSettings(properties.GSettings, head.Law);

                List<InfringementIllustrated> infringementList = new List<InfringementIllustrated>();
                var loadInfr = new InfringementPersist(properties, null, null, true);
                loadInfr.LoadDriverDayInfringements(dataStore, infringementList, driver.IxDriver, fromMonth, toMonth,
                    false, InfringementBaseLoader.BlindOutMode.ShowAll, head, loadedDriverLaw, true, true, true, false, properties.GSettings.PaneUser.TimeZone, infoHandler, false, null);

                CompanyRiskDetail detail = new CompanyRiskDetail();
                detail.DriverName = head.Longname;

                // Period tracking restarts at the first period for every driver. value is the risk
                // weight per vehicle, 1 divided by the period's used vehicles, or 0 when the
                // period has none; infringements in such a period are still counted but add no
                // risk.
                DateTime periodStart = fromMonth;
                DateTime periodEnd = periodStart.AddMonths(numberOfMonthsForEachPeriod);
                CompanyRiskPeriod actualRiskPeriod = riskPeriods[fromMonth];
                float value = actualRiskPeriod.NbOfUsedVehicles > 0 ? 1f / actualRiskPeriod.NbOfUsedVehicles : 0f;

                foreach (var infr in infringementList) {
                    //Einmalige Infringements ausschließen, damit diese nicht von GP_MSI/MI/SI extra gezählt werden!!!
                    if (infr.Start < fromMonth || infr.Type == InfringementType.IT_SegmentOfBreakPeriod) {
                        continue;
                    }
                    //Es dürfen keine Infringements berücksichtigt werden, die außerhalb der gesamten Zeitspanne liegen.
                    if (infr.Start >= toMonth) {
                        continue;
                    }
                    //Zwischenwerte speichern + bei neuem Zeitabschnitt wieder neuanfangen.
                    while (infr.DayDate >= periodEnd) {
                        if (detail != null && detail.NumberOfInfractions > 0) {
                            actualRiskPeriod.RiskDetail.Add(detail);
                        }

                        detail = new CompanyRiskDetail();
                        detail.DriverName = infr.HeaderValues.Longname;

                        periodStart = periodEnd;
                        periodEnd = periodStart.AddMonths(numberOfMonthsForEachPeriod);
                        actualRiskPeriod = riskPeriods[periodStart];
                        value = actualRiskPeriod.NbOfUsedVehicles > 0 ? 1f / actualRiskPeriod.NbOfUsedVehicles : 0f;
                    }

                    if (infr.Number != InfringementNumber.I0_NoInfri
                        && infr.Type != InfringementType.IS_NoActivity && infr.Type != InfringementType.IS_SegmentRest && infr.Type != InfringementType.CombinedRestTimeMinus) {

                        float riskValue = 0f;

                        if (infr.SeverityClass == InfringementSeverity.MSI) {
                            detail.NumberMSI++;
                            actualRiskPeriod.NbMSI++;
                            // Example with 3 used vehicles: an MSI adds 30, a VSI 10, an SI about
                            // 3.33 and an MI about 0.33, both to the driver detail and to the
                            // period total.
                            riskValue = value * 90;

                        } else if (infr.SeverityClass == InfringementSeverity.VSI) {
                            detail.NumberVSI++;
                            actualRiskPeriod.NbVSI++;
                            riskValue = value * 30;

                        } else if (infr.SeverityClass == InfringementSeverity.SI) {
                            detail.NumberSI++;
                            actualRiskPeriod.NbSI++;
                            riskValue = value * 10;

                        } else if (infr.SeverityClass == InfringementSeverity.MI) {
                            detail.NumberMI++;
                            actualRiskPeriod.NbMI++;
                            riskValue = value * 1;
                        }

                        detail.RiskValue += riskValue;
                        actualRiskPeriod.RiskValue += riskValue;
                        detail.NumberOfInfractions++;
                        actualRiskPeriod.NbInfractions++;
                    }
                }
                // The detail of the last period reached is added even when it counted nothing. A
                // driver without any infringements therefore still appears with zeros in the first
                // period.
                if (detail != null) {
                    actualRiskPeriod.RiskDetail.Add(detail);
                }
            }

            // Returns one CompanyRiskPeriod per period, each already holding its divided risk
            // value and its per-driver details.
            return riskPeriods.Values.ToList();
        }

        /// <summary>
        /// Builds the period dictionary keyed by each period start, using the same AddMonths
        /// stepping that CalculateRiskPeriods2 uses when it looks periods up. One SQL connection
        /// serves the vehicle query of every period.
        /// </summary>
        private static Dictionary<DateTime, CompanyRiskPeriod> prepareRiskPeriods(List<DriverItem> driverList, DateTime startMonth,
            DateTime endMonth, CommonProperties properties, int numberOfMonthsForEachPeriod) {
            List<Int64> driverIds = new List<long>();
            foreach (var driver in driverList) {
                driverIds.Add(driver.IxDriver);
            }
            Dictionary<DateTime, CompanyRiskPeriod> riskPeriods = new Dictionary<DateTime, CompanyRiskPeriod>();
            using (SqlConnection sqlConn = new SqlConnectionWrapper(properties.ConnectionString, System.Data.IsolationLevel.Unspecified).Connection) {
                for (; startMonth < endMonth; startMonth = startMonth.AddMonths(numberOfMonthsForEachPeriod)) {
                    var actualEndMonth = startMonth.AddMonths(numberOfMonthsForEachPeriod);
                    var periodRiskValue = new CompanyRiskPeriod();
                    periodRiskValue.PeriodStart = startMonth.Date;
                    // PeriodEnd is one second before the next period's start, making it an
                    // inclusive end bound; the vehicle query uses the same bound.
                    periodRiskValue.PeriodEnd = actualEndMonth.Date.AddSeconds(-1d);
                    periodRiskValue.UsedVehicles = DriverItemSet.GetNbOfUsedVehiclesbyDriversGroup(driverIds,
                        startMonth.Date.ToUniversalTime(), actualEndMonth.AddSeconds(-1).ToUniversalTime(), sqlConn);
                    periodRiskValue.NbOfUsedVehicles = periodRiskValue.UsedVehicles.Count();
                    periodRiskValue.RiskDetail = new List<CompanyRiskDetail>();
                    riskPeriods.Add(startMonth, periodRiskValue);
                }
            }

            return riskPeriods;
        }
    }

    /// <summary>
    /// Per-driver counts by severity class, plus a risk value, for one period.
    /// </summary>
    public class CompanyRiskDetail
    {
        public string DriverName;
        public string GroupFullName;
        public string DriverPersonalNumber;
        public Int32 NumberMI;
        public Int32 NumberSI;
        public Int32 NumberVSI;
        public Int32 NumberMSI;
        public Int32 NumberOfInfractions;
        /// <summary>
        /// In the older path this holds the raw weighted sum until CalculateTotalRisk divides it.
        /// In CalculateRiskPeriods2 it is summed from values already divided by the period's
        /// vehicle count.
        /// </summary>
        public float RiskValue;
    }

    /// <summary>
    /// Totals over all drivers for one period, together with the vehicles behind the divisor and
    /// the per-driver breakdown.
    /// </summary>
    public class CompanyRiskPeriod
    {
        public DateTime PeriodStart;
        public DateTime PeriodEnd;
        public Int32 NbMI;
        public Int32 NbSI;
        public Int32 NbVSI;
        public Int32 NbMSI;
        public Int32 NbInfractions;
        public float RiskValue;
        /// <summary>
        /// Equals the number of entries in UsedVehicles and is the divisor applied to risk values.
        /// </summary>
        public Int64 NbOfUsedVehicles;
        public List<CompanyRiskDetail> RiskDetail;
        public List<VehicleUsage> UsedVehicles;
    }
}
