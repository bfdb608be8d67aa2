/*
 * What one scanned analogue chart disc yields: its activity and odometer events, the vehicle and
 * the drivers they belong to, and the Uri of the disc's picture in the chart archive.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Scans
{
    /// <summary>Handles a chart disc that has been scanned and imported.</summary>
    public delegate void ChartDiscScannedHandler(ChartDiscData disc);

    public class ChartDiscData
    {
        public ChartDiscData(Uri uri)
        {
            Uri = uri;
        }

        /// <summary>The disc's file in the chart archive.</summary>
        public Uri Uri { get; private set; }

        public List<Event> Events { get; } = new List<Event>();

        public List<Vehicle> Vehicles { get; } = new List<Vehicle>();

        public List<Driver> Drivers { get; } = new List<Driver>();
    }
}
