/*
 * Prints a vehicle master-data list as a paginated table on top of ScaledList. ReloadList resolves
 * each vehicle in a filter array into a VehiclesListItem with its group path and reports progress
 * to the printer status dialog. DrawList then draws rows page by page, and _dsIdx carries the
 * position between calls so each call continues where the previous page stopped.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;

using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using Dradevik.Tplus.CustomConfig;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
	/// <summary>
	/// Summary description for VehiclesList.
	/// </summary>
	internal class VehiclesList: ScaledList
	{
		/// <summary>
		/// Stays -1 until ReloadList completes; while it is negative DrawList draws nothing.
		/// </summary>
		private VehiclesListItem[] _dsList;
		private int _dsIdx = -1;

		internal VehiclesList(DateTime from, DateTime to, EntityFilter[] vehiclesFilter, PrinterStatusDialog2 p): base()
		{
            // Two lines for the header and for each row, which leaves room for the headers that
            // contain a line break.
            _headerLines = 2;
            _rowLines = 2;
            // The order of these columns must match the order of the DrawCol calls in DrawList.
            InitCol(true, TextResources.GetText(1989, "Bezeichnung"), ScaledList.Align.leftAlignClipCenter, 150);
            InitCol(false, TextResources.GetText(381, "Kennzeichen"), ScaledList.Align.leftAlignClipCenter, 60);
            InitCol(true, TextResources.GetText(2288, "Marke + Typ"), ScaledList.Align.leftAlignClipCenter, 150);
            InitCol(true, TextResources.GetText(1295, "Aufbau"), ScaledList.Align.leftAlignClipCenter, 100);
            InitCol(false, TextResources.GetText(2289, "Matrikelnr."), ScaledList.Align.leftAlignClipCenter, 80);
            InitCol(true, TextResources.GetText(2347, "Inverkehrs-\nsetzung"), ScaledList.Align.rightAlign);
            InitCol(true, TextResources.GetText(878, "Km Stand"), ScaledList.Align.rightAlign);
            InitCol(true, TextResources.GetText(2348, "Inbetrieb-\nnahme"), ScaledList.Align.rightAlign);
            InitCol(true, TextResources.GetText(2349, "Ausser\nBetrieb seit"), ScaledList.Align.rightAlign);
            InitCol(true, TextResources.GetText(2350, "Tachotyp"), ScaledList.Align.leftAlignClipCenter, 100);
            InitCol(true, TextResources.GetText(361, "Gruppe"), ScaledList.Align.leftAlignClipCenter, 180);
            ReloadList(from, to, vehiclesFilter, p);
		}

        internal void ReloadList(DateTime from, DateTime to, EntityFilter[] vehiclesFilter, PrinterStatusDialog2 p)
		{
			this._dsIdx = -1;

			DataStoreService dss = new DataStoreService(CustomConfig.DefaultDbConnectionString);

			// With more than one filter entry the first entry is skipped; a single entry is used
			// as it is. Example: four entries give three items from indexes 1 to 3, and an empty
			// array gives none.
			int addEntries = (vehiclesFilter.Length > 1) ? 1 : 0;
			this._dsList = new VehiclesListItem[vehiclesFilter.Length - addEntries];

			for (int i = 0; i < this._dsList.Length; i++)
			{
				EntityFilter vehFilter = vehiclesFilter[i+addEntries];
				Vehicle vehicle = dss.RetrieveVehicleByPk(vehFilter.Key);
				string fullpath;
				// A new connection is opened for each vehicle and disposed after its group path is
				// read.
				using (SqlConnection conn = dss.GetSqlConnection())
					fullpath = GroupItemSet.GetUnrestrictedFullPath(vehicle.Groupid, conn);

				_dsList[i] = new VehiclesListItem(vehFilter.Value, fullpath, vehicle);
				// Progress in percent: item i of n reports (i + 1) * 100 / n, so the second of
				// four reports 50.
				p.updatePrinterSiteStatus(((i + 1) * 100) / this._dsList.Length, -1);
			}
			this._dsIdx = 0;
		}

		internal bool DrawList(Graphics graph, ref Rectangle zf, int maxY)
		{
			// Nothing loaded returns false, meaning no more pages.
			if (this._dsIdx < 0)return false;

			this.InitPage(graph, zf.X, zf.Y, zf.Width - zf.X);
			while (this._dsIdx < this._dsList.Length)
			{
				// When the next row does not fit above maxY, zf.Y takes the current position and
				// true asks for another page; _dsIdx still points at the row not yet drawn.
				if (!this.NextLine(maxY))
				{
					zf.Y = this._posY;
					return true;
				}

				VehiclesListItem vehiclesRows = this._dsList[this._dsIdx];
				int colDex = 0;
				this.DrawCol(colDex++, vehiclesRows.Vehicle.Labelling);
				this.DrawCol(colDex++, EventSourceIdentificationUtils.IdToText(vehiclesRows.Vehicle.RegistrationNumber));
				this.DrawCol(colDex++, vehiclesRows.Vehicle.Model);
				this.DrawCol(colDex++, vehiclesRows.Vehicle.Superstructure);
				this.DrawCol(colDex++, vehiclesRows.Vehicle.IdentificationNumber);
				this.DrawCol(colDex++, vehiclesRows.Vehicle.FirstUse);
				int icol = colDex++;
                // A negative odometer value is drawn as an empty cell.
                this.DrawCol(icol, !(vehiclesRows.Vehicle.Odometer >= 0) ? null : (int)vehiclesRows.Vehicle.Odometer);
				this.DrawCol(colDex++, vehiclesRows.Vehicle.StartDate);
				this.DrawCol(colDex++, vehiclesRows.Vehicle.EndDate);
                this.DrawCol(colDex++, vehiclesRows.Vehicle.TachographType.ToString());
				this.DrawCol(colDex++, vehiclesRows.Fullpath);

				this._dsIdx++;
			}
			// Once all rows are drawn the index goes back to 0, so the list can be printed again,
			// and false ends the page sequence.
			this._dsIdx = 0;
			zf.Y = this._posY;
			return false;
		}
	}

	internal class VehiclesListItem
	{
		public string Fullname;
		public string Fullpath;
        public Vehicle Vehicle;

		public VehiclesListItem(string fullname, string fullpath, Vehicle vehicle)
		{
			this.Fullname = fullname;
			this.Fullpath = fullpath;
            this.Vehicle = vehicle;
		}
	}


}
