using System;
using System.Data.SqlClient;
using DradeVik.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using TachoPlus.Fleet;
using ViewModes = GaltaFen.DataContract.DayGraphics.ViewModes;

namespace DradeVik.Tplus.Print
{
	/// <summary>
	/// Summary Description of Reports.
	/// </summary>
	public class ReportPrintInfo
	{
		/// <summary>
		/// Kinds of reports that can be printed
		/// </summary>
		public ReportPrintInfo(ViewModes viewMode, bool needsDriverList, bool needsVehicleList)
		{
			ViewMode = viewMode;
			NeedsDriverList  = needsDriverList;
			NeedsVehicleList = needsVehicleList;

            // The display name is looked up from settings by the numeric value of the view mode,
            // with an empty string as the default.
            Name = Settings.GetParam("title_view" + Convert.ToInt32(ViewMode), "");
		}

		/// <summary>
		/// Kinds of reports that can be printed
		/// </summary>
		public ReportPrintInfo(string name, ViewModes viewMode, bool needsDriverList, bool needsVehicleList)
		{
			Name = name;
			ViewMode = viewMode;
			NeedsDriverList  = needsDriverList;
			NeedsVehicleList = needsVehicleList;
		}


        /// <summary>
        /// Print or preview selected reports.
        /// </summary>
        /// <param name="from">Start date</param>
        /// <param name="to">End date</param>
        /// <exception cref="Exception">On database connection problem</exception>
        public bool Print(DateTime from, DateTime to, long key)
        {
            bool retVal = true;
            
            var con = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();
			var dlgPrinting = new PrinterStatusDialog2(500);			
            var repository = new ArchiveView();

			var analyse = new AnalyseView(NeedsVehicleList, ViewMode);
			analyse.StartDate = from;
            analyse.EndDate = to;
            analyse.ExpandedStartDate = from;
            analyse.ExpandedEndDate = to;

            // push the start back to the previous monday
			while (analyse.ExpandedStartDate.DayOfWeek != DayOfWeek.Monday)
            {
                // Step back one day at a time until Monday. A date already on a Monday stays as it
                // is, so the range always starts on a week boundary.
                analyse.ExpandedStartDate = analyse.ExpandedStartDate.AddDays(-1);
            }

            // jump to the following sunday and add three more weeks
			var t = analyse.ExpandedEndDate;
			// Set the end to 23:59 on the same day so the last selected day is fully inside the
			// expanded range. Seconds are dropped here.
			analyse.ExpandedEndDate = new DateTime(t.Year, analyse.ExpandedEndDate.Month, analyse.ExpandedEndDate.Day, 23, 59, 00);
            while (analyse.ExpandedEndDate.DayOfWeek != DayOfWeek.Sunday)
                analyse.ExpandedEndDate = analyse.ExpandedEndDate.AddDays(1);
            // Pad the expanded end by three further weeks after the next Sunday. Example: to = Wed
            // 10th gives Sun 14th 23:59, then Sun 4th of the following month at 23:59.
            analyse.ExpandedEndDate = analyse.ExpandedEndDate.AddDays(21);


            String sDriverSQL = "";
            int iTotal = 0;

            /* Check if there is any worksheet for selected driver in the selected period,
             * to avoid empty report page generation.
             */
			if (NeedsDriverList)
            {
                sDriverSQL = "SELECT COUNT(*) FROM t_drivers WHERE ix_driver = @key";
                sDriverSQL = sDriverSQL + " AND date_start <= @to AND date_end >= @from";
            }

			// When both flags are set, the vehicle query replaces the driver query, so only
			// vehicle records are counted.
			if (NeedsVehicleList)
            {
                sDriverSQL = "SELECT COUNT(*) FROM t_vehicles WHERE ix_vehicle = @key";
                sDriverSQL = sDriverSQL + " AND date_start <= @to AND date_end >= @from";
            }

            dlgPrinting.Show();
            try
            {

            // With neither flag set no query runs, iTotal stays 0 and the method returns false
            // without printing.
            if (sDriverSQL != "")
            {
                var cmd = new SqlCommand(sDriverSQL, con);
                cmd.Parameters.AddWithValue("@key", key);
                // Dates are passed as yyyyMMdd strings, so the comparison against date_start and
                // date_end follows that text form.
                cmd.Parameters.AddWithValue("@to", to.ToString("yyyyMMdd"));
                cmd.Parameters.AddWithValue("@from", @from.ToString("yyyyMMdd"));
                var dr = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                if( dr.Read() )
                    iTotal = dr.GetInt32(0);
                dr.Close();
            }

            // Print only when at least one record overlaps the period; otherwise report false so
            // the caller knows nothing was printed.
            if (iTotal > 0)
            {
                repository.GetDetailsData(analyse, key, NeedsDriverList, NeedsVehicleList);
                analyse.Print();
            }
            else
                retVal = false;

            }
            finally
            {
                // The status dialog is hidden on every path, including when the query or the
                // print throws.
                dlgPrinting.Hide();
            }

            return retVal;
        }

        /// <summary>
        /// Default printable reports
        /// </summary>
        public static ReportPrintInfo[] GetDefaultReports()
        {
            ReportPrintInfo[] retValue;
            // Driver reports set only the driver flag and vehicle reports only the vehicle flag,
            // matching the single query chosen in Print.
            retValue = new ReportPrintInfo[] {
                new ReportPrintInfo(ViewModes.Driver, true, false),
                new ReportPrintInfo(ViewModes.DriverWeek, true, false),
                new ReportPrintInfo(ViewModes.Vehicle, false, true),
                new ReportPrintInfo(ViewModes.VehicleWeek, false, true)};
            return retValue;
        }

        public override string ToString()
        {
            return Name;
        }
        
        public string Name;
		public ViewModes ViewMode;
		public bool NeedsDriverList;
		public bool NeedsVehicleList;

    }
}
