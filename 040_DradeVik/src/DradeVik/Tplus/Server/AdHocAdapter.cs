/*
 * Builds per-driver daily activity rows on demand from an in-memory tariff table. A caller creates
 * the adapter on a connection, fills a table from NewTariffTable through AddTariff, and then calls
 * LoadData once per driver. Every call appends rows to the one Driver_day_activitiesTbl exposed as
 * ResultSet. AdHocExample runs that sequence with a fixed set of twelve tariff rows. Inside
 * LoadData, the driver's activities and periods are loaded once, and then each day is filled in
 * turn, with running totals carried from one day's row to the next.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Data;
using Tplus.Server.DBEntities.SqlLoaders;

namespace DradeVik.Tplus.Server
{
    public class AdHocAdapter
    {
        /// <summary>
        /// Shared with the result table and with every loader that LoadData creates, so all of them
        /// use this one connection.
        /// </summary>
        SqlConnection _sqlc;
        /// <summary>
        /// Created once in the constructor and never replaced, so rows from every LoadData call on
        /// this adapter pile up here, one driver after another.
        /// </summary>
        Driver_day_activitiesTbl _driverActivities;

        /// <summary>
        /// Returns the live table, not a snapshot, so later LoadData calls keep adding to what a
        /// caller already holds.
        /// </summary>
        public Driver_day_activitiesTbl ResultSet { get { return _driverActivities; } }

        /// <summary>
        /// 以Adhoc方式計算司機時間區間
        /// </summary>
        public static DradeVik.Tplus.Data.Driver_day_activitiesTbl AdHocExample(SqlConnection conn, List<long> keys, DateTime fromDay, DateTime toDay)
        {
            AdHocAdapter adapter = new AdHocAdapter(conn);

            // The twelve rows below go into one table shared by all drivers; the minute column
            // gets 0, 5*60 = 300, 22*60 = 1320 and 24*60 = 1440.
            DataTable tariff = adapter.NewTariffTable();
            ActivityMap all = (ActivityMap)0xFF;
            adapter.AddTariff(tariff, 1, 0, 0, all, 1, 127, 0);
            adapter.AddTariff(tariff, 1, 0, 0, all, 1, 62, 2);
            adapter.AddTariff(tariff, 1, 0, 1, all, 1, 62, 3);

            adapter.AddTariff(tariff, 0, 5 * 60, 0, all, 1, 62, 2);
            adapter.AddTariff(tariff, 0, 5 * 60, 1, all, 1, 62, 3);
            adapter.AddTariff(tariff, 1, 5 * 60, 0, all, 1, 62, 1);

            adapter.AddTariff(tariff, 0, 22 * 60, 0, all, 1, 62, 1);
            adapter.AddTariff(tariff, 1, 22 * 60, 0, all, 1, 62, 2);
            adapter.AddTariff(tariff, 1, 22 * 60, 0, all, 1, 62, 3);

            adapter.AddTariff(tariff, 0, 24 * 60, 0, all, 1, 127, 2);
            adapter.AddTariff(tariff, 0, 24 * 60, 0, all, 1, 127, 3);
            adapter.AddTariff(tariff, 0, 24 * 60, 0, all, 1, 127, 0);

            // With an empty key list no rows are loaded and the empty result table is returned.
            foreach (long ix in keys)
            {
                adapter.LoadData(tariff, ix, fromDay, toDay);
            }
            return adapter.ResultSet;
        }

        public AdHocAdapter(SqlConnection sqlc)
        {
            _sqlc = sqlc;
            _driverActivities = new Driver_day_activitiesTbl(_sqlc);
        }

        public DataTable NewTariffTable()
        {
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add();
            // Column order matters because AddTariff fills rows by position, so a new or moved
            // column here must be matched there.
            t.Columns.Add("active", typeof(int));
            t.Columns.Add("minute", typeof(int));
            t.Columns.Add("day_shift", typeof(int));
            t.Columns.Add("activity", typeof(byte));
            t.Columns.Add("factor", typeof(double));
            t.Columns.Add("weekdays", typeof(byte));
            t.Columns.Add("reportcolumnid", typeof(int));
            return t;
        }

        public void AddTariff(DataTable t, int active, int minute, int dayShift, ActivityMap activityMap, double factor, byte weekdayMap, int reportColumnId)
        {
            // Values are passed in NewTariffTable's column order, and the ActivityMap is cast to a
            // byte to match the activity column.
            t.Rows.Add(active, minute, dayShift, (byte)activityMap, factor, weekdayMap, reportColumnId);
        }

        public void LoadData(DataTable tariffs, long ix_driver, DateTime fromDay, DateTime toDay)
        {
            // Seed row for the day before fromDay with every total at zero; it is never added to
            // the result and only supplies the first day's carried totals.
            Driver_day_activitieRow h = _driverActivities.NewItem();
            h.Driverid = ix_driver;
            h.Day_date = fromDay.Date.AddDays(-1);
            h.Drive = 0;
            h.Work = 0;
            h.Standby = 0;
            h.Short_pause = 0;
            h.DriveExternal = 0;
            h.WorkExternal = 0;
            h.StandbyExternal = 0;
            h.ShortPauseExternal = 0;
            h.Report_0 = 0;
            h.Report_1 = 0;
            h.Report_2 = 0;
            h.Report_3 = 0;
            h.Report_4 = 0;
            h.S_report_0 = 0;
            h.S_report_1 = 0;
            h.S_report_2 = 0;
            h.S_report_3 = 0;
            h.S_report_4 = 0;
            h.S_drive = 0;
            h.S_work = 0;
            h.S_standby = 0;
            h.S_short_pause = 0;
            h.S_DriveExternal = 0;
            h.S_WorkExternal = 0;
            h.S_StandbyExternal = 0;
            h.S_ShortPauseExternal = 0;
            h.Timawork = 0;
            h.Timashortwork = 0;
            h.Timapending = 0;

            // The activity data and the periods built from it are loaded once for the whole range
            // before the day loop, which then only reads them through FillNext.
            DriverActivity dao = new DriverActivity(_sqlc, null, null);
            var cardCircleId = EventLoaderServer.GetLastCardDownloadDate(_sqlc, ix_driver, "");
            dao.Load(ix_driver, fromDay.Date.ToUniversalTime(), cardCircleId);
            DriverPeriods periods = new DriverPeriods(_sqlc);
            periods.Load(tariffs, fromDay.Date, dao);

            // The loop visits one day past toDay: for fromDay D and toDay D+2 it fills D to D+3,
            // but the check below stores only D to D+2.
            for (DateTime from = fromDay.Date; from <= toDay.AddDays(1); from = from.AddDays(1))
            {
                DateTime to = from.AddDays(1).ToUniversalTime();
                Driver_day_activitieRow currH = _driverActivities.NewItem();
                currH.Driverid = ix_driver;
                currH.Day_date = from;
                currH.Drive = 0;
                currH.Work = 0;
                currH.Standby = 0;
                currH.Short_pause = 0;
                currH.DriveExternal = 0;
                currH.WorkExternal = 0;
                currH.StandbyExternal = 0;
                currH.ShortPauseExternal = 0;
                currH.Report_0 = 0;
                currH.Report_1 = 0;
                currH.Report_2 = 0;
                currH.Report_3 = 0;
                currH.Report_4 = 0;

                // Running S_ totals and the Tima values are copied from the previous day's row, so
                // each day starts from where the last one ended.
                currH.S_report_0 = h.S_report_0;
                currH.S_report_1 = h.S_report_1;
                currH.S_report_2 = h.S_report_2;
                currH.S_report_3 = h.S_report_3;
                currH.S_report_4 = h.S_report_4;
                currH.S_drive = h.S_drive;
                currH.S_work = h.S_work;
                currH.S_standby = h.S_standby;
                currH.S_short_pause = h.S_short_pause;
                currH.S_DriveExternal = h.S_DriveExternal;
                currH.S_WorkExternal = h.S_WorkExternal;
                currH.S_StandbyExternal = h.S_StandbyExternal;
                currH.S_ShortPauseExternal = h.S_ShortPauseExternal;

                currH.S_drive = h.S_drive;
                currH.S_work = h.S_work;
                currH.S_standby = h.S_standby;
                currH.S_short_pause = h.S_short_pause;

                currH.Timawork = h.Timawork;
                currH.Timashortwork = h.Timashortwork;
                currH.Timapending = h.Timapending;

                // FillNext gets both the current row and the previous one; whatever it leaves in
                // the day fields is then added onto the carried running totals.
                periods.FillNext(from, to, currH, h);
                currH.S_drive += currH.Drive;
                currH.S_work += currH.Work;
                currH.S_standby += currH.Standby;
                currH.S_short_pause += currH.Short_pause;
                currH.S_DriveExternal += currH.DriveExternal;
                currH.S_WorkExternal += currH.WorkExternal;
                currH.S_StandbyExternal += currH.StandbyExternal;
                currH.S_ShortPauseExternal += currH.ShortPauseExternal;

                // The finished row becomes the previous row for the next day, whether or not it is
                // stored.
                h = currH;

                if (from <= toDay)
                {
                    _driverActivities.Add(currH);
                }
            }
        }
    }
}
