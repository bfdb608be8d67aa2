/*
 * Counts how often the unattended conversion (-pdf, -print) produced output, per driver card and
 * per vehicle, with the time of each output. MainApp loads it before such a run and exits with
 * NoLicense when there is no valid counter file; each output of the batch adds the card number of
 * the first driver and the label of the last used vehicle; a successful exit saves the file. The
 * weekly licence validation sends the totals of three month windows to the licence service.
 *
 * The file holds one record a line: "D" or "V", the time (round-trip format) and the counted
 * value, separated by tabs. A file that is missing or has a line of another form is not valid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TachoPlus.Properties;

namespace TachoPlus.Licensing
{
    public class UsingCounter
    {
        private const string DRIVER = "D";
        private const string VEHICLE = "V";

        private readonly List<Usage> _drivers = new List<Usage>();
        private readonly List<Usage> _vehicles = new List<Usage>();

        /// <summary>
        /// The counter file in the product's application data folder.
        /// </summary>
        public string Filename
        {
            get { return Path.Combine(FleetProperties.AppDataDir.FullName, "UsingCounter.dat"); }
        }

        /// <summary>
        /// Reads the counter file. False, with nothing counted, when the file is missing or a line
        /// is not a record.
        /// </summary>
        public bool Load()
        {
            _drivers.Clear();
            _vehicles.Clear();
            if (!File.Exists(Filename))
                return false;
            foreach (string line in File.ReadAllLines(Filename, Encoding.UTF8))
            {
                if (line.Length == 0)
                    continue;
                string[] parts = line.Split(new[] { '\t' }, 3);
                DateTime time;
                if (parts.Length != 3 || (parts[0] != DRIVER && parts[0] != VEHICLE)
                    || !DateTime.TryParseExact(parts[1], "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time))
                {
                    _drivers.Clear();
                    _vehicles.Clear();
                    return false;
                }
                (parts[0] == DRIVER ? _drivers : _vehicles).Add(new Usage(time, parts[2]));
            }
            return true;
        }

        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Usage u in _drivers)
                sb.Append(DRIVER).Append('\t').Append(u.Time.ToString("o", CultureInfo.InvariantCulture)).Append('\t').Append(u.Value).Append("\n");
            foreach (Usage u in _vehicles)
                sb.Append(VEHICLE).Append('\t').Append(u.Time.ToString("o", CultureInfo.InvariantCulture)).Append('\t').Append(u.Value).Append("\n");
            Directory.CreateDirectory(Path.GetDirectoryName(Filename));
            File.WriteAllText(Filename, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Counts one output for the driver card (an empty number when the data had no driver).
        /// </summary>
        public void CountDriver(string cardNumber)
        {
            _drivers.Add(new Usage(DateTime.Now, Clean(cardNumber)));
        }

        /// <summary>
        /// Counts one output for the vehicle label ("---" when the data had no vehicle).
        /// </summary>
        public void CountVehicle(string vehicle)
        {
            _vehicles.Add(new Usage(DateTime.Now, Clean(vehicle)));
        }

        /// <summary>
        /// Totals of the outputs in the calendar months from the month of from up to and including
        /// the month of to; from and to in the same month give that one month.
        /// </summary>
        public UsageTotals UniqueDriversVehicles(DateTime from, DateTime to)
        {
            DateTime start = new DateTime(from.Year, from.Month, 1);
            DateTime end = new DateTime(to.Year, to.Month, 1).AddMonths(1);
            List<Usage> drivers = _drivers.Where(u => u.Time >= start && u.Time < end).ToList();
            List<Usage> vehicles = _vehicles.Where(u => u.Time >= start && u.Time < end).ToList();
            return new UsageTotals(
                drivers.Count,
                drivers.Select(u => u.Value).Distinct().Count(),
                vehicles.Count,
                vehicles.Select(u => u.Value).Distinct().Count());
        }

        /// <summary>
        /// Tabs and line breaks would break the record.
        /// </summary>
        private static string Clean(string value)
        {
            return (value ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        private class Usage
        {
            public Usage(DateTime time, string value)
            {
                Time = time;
                Value = value;
            }

            public DateTime Time { get; }
            public string Value { get; }
        }

        public class UsageTotals
        {
            public UsageTotals(int totalDrivers, int totalUniqueDrivers, int totalVehicles, int totalUniqueVehicles)
            {
                TotalDrivers = totalDrivers;
                TotalUniqueDrivers = totalUniqueDrivers;
                TotalVehicles = totalVehicles;
                TotalUniqueVehicles = totalUniqueVehicles;
            }

            /// <summary>Outputs counted for a driver card.</summary>
            public int TotalDrivers { get; }
            /// <summary>Different driver cards among them.</summary>
            public int TotalUniqueDrivers { get; }
            public int TotalVehicles { get; }
            public int TotalUniqueVehicles { get; }
        }
    }
}
