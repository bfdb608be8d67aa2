/*
 * Writes a chosen part of a SQL Server database (groups, vehicles, drivers and event sources
 * without a vehicle) into a folder of BinaryFormatter files. ExporttoFile builds one ExportInfo
 * record, writes the group subtree to Groups.BIN, reads vehicles, drivers and orphans through a
 * single SqlSelector, then writes one file per vehicle under Vehicles and one per driver under
 * Drivers, and ExportInfo.BIN last. ExportGroupTreeToFile fills connection details and the root
 * group path into the shared ExportInfo, so it has to run before that record is written. File
 * names come from CleanFileName and CleanPath, which swap out characters the file system rejects.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using DradeVik.Tplus.ExportMergeLibrary.TableClasses;
using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    /// <summary>
    /// Header record of one export run, read back by Import through ExportInfo.BIN; the connection
    /// fields and SelectedRootGroupPath are filled in only after the group tree has been read.
    /// </summary>
    [Serializable]
    public class ExportInfo
    {
        public DateTime ExportDateTime { get; set; }
        public string   ConnectionString { get; set; }
        public string   WorkstationId { get; set; }
        public DateTime   StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public long SelectedRootGroup { get; set; }
        public string SelectedRootGroupPath { get; set; }
        public long SelectedDriver { get; set; }
        public long SelectedVehicle { get; set; }
        public string User { get; set; }
        public string AdditionalInfo { get; set; }

    }

    public class Export
    {
        Log Lg;

        string _connectionString;
        string _exportPath;
        string _dddExportPath;
        string _user;
        string _additionalInfo;
        /// <summary>
        /// Static cache for the regex pattern built by FileNameChars; it is shared by all instances
        /// and built on first use.
        /// </summary>
        static string _fileNameChars = null;
        
        /// <summary>
        /// Set once in the constructor from the target database, not per export call.
        /// </summary>
        internal bool IsVer210 { get; set; }

        public Export(string connnectionString, string exportPath, string user = null, string additionalInfo = null)
        {
            Lg = new Log(this);
            _connectionString = connnectionString;
            _exportPath = exportPath;
            _user = user;
            _additionalInfo = additionalInfo;
            if (!_exportPath.EndsWith("\\")) _exportPath += "\\";
            Directory.CreateDirectory(_exportPath);
            _dddExportPath = _exportPath + "\\DDD";
            Directory.CreateDirectory(_dddExportPath);
            // The constructor opens a connection, so a bad connection string or an unreachable
            // server makes construction itself throw, after the directories have already been
            // created.
            using (SqlConnection connection = new SqlConnection(_connectionString)) {
                connection.Open();
                IsVer210 = EventItem.IsVer210(connection);
            }
        }
        /// <summary>
        /// Export der SubTree einer Gruppe nach Dateien (public, von der UI aufzurufen)
        /// </summary>
        /// <param name="group">Die Stammgruppe</param>
        /// <param name="driver">ausgewählte(r) Fahrer </param>
        /// <param name="vehicle">Ausgewähltes Fahrzeug </param>
        public void ExporttoFile(DateTime startDate, DateTime endDate, long group, long driver, long vehicle, Action<String> progress = null)
        {
            var exportInfo = new ExportInfo
            {
                ExportDateTime = DateTime.Now,
                StartDate = startDate,
                EndDate = endDate,
                SelectedRootGroup = group,
                SelectedDriver = driver,
                SelectedVehicle = vehicle,
                User = _user,
                AdditionalInfo = _additionalInfo
            };
            // Must come before Serialize(exportInfo) at the end, because it sets ConnectionString,
            // WorkstationId and SelectedRootGroupPath on exportInfo.
            ExportGroupTreeToFile(group, exportInfo);
            List<VehicleItem> vehicles;
            List<DriverItem> drivers;
            List<OrphanEvntsource> orphans;
            // Driver and vehicle ids go to the selector as strings; the same selector and
            // connection are shared by all three readers, which also write into the DDD folder.
            using (SqlSelector sq = new SqlSelector(_connectionString, progress,startDate, endDate, group, driver.ToString(), vehicle.ToString()))
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                vehicles = VehicleItem.ReadAll(connection: connection, sel: sq, dddExportPath: _dddExportPath);
                drivers = DriverItem.ReadAll(connection: connection, sel: sq, dddExportPath: _dddExportPath);
                orphans = OrphanEvntsource.ReadOrphans(connection, sq, _dddExportPath); // vehicleless cards
            }
            // ExportInfo.BIN is written only after every group, vehicle and driver file, so an
            // exception during the export leaves the folder without it.
            ExportVehiclesToFile(vehicles, orphans);
            ExportDriversToFile(drivers);
            Serialize(exportInfo, Path.Combine(_exportPath, "ExportInfo"));
        }

        private void ExportVehiclesToFile(List<VehicleItem> vehicles, List<OrphanEvntsource> orphans)
        {
            var exportpath = Path.Combine(_exportPath, "Vehicles\\");
            Directory.CreateDirectory(exportpath);
            foreach (var vehicle in vehicles)
            {
                // Each part is split on spaces and joined with "_", e.g. Fullpath "Nord.Flotte",
                // Label "LKW 1", plate "AB 12", index 7 give
                // "M_Nord.Flotte_LKW_1_AB_12_7_vehicle", and Serialize adds ".BIN"; Import picks
                // vehicle files by the ending "_vehicle.BIN", so that suffix must stay.
                var filename = exportpath + "M_" + CleanFileName(separator: "_", vehicle.Fullpath, vehicle.Label, vehicle.Id_plate, vehicle.Ix_vehicle.ToString()) + "_vehicle";
                Lg.Info("Fahrzeug Serialisieren: " + Path.GetFileName(filename));
                Serialize(vehicle, filename);
            }
            if (vehicles.Count() == 0) Lg.Warning("Fahrzeug: Kein Fahrzeug exportiert");
            else Lg.Info("Fahrzeug: {0} Fahrzeuge exportiert", vehicles.Count());
            // Written even when there are no orphans; Import recognises this file by the ending
            // "M_Orphan_Evntsources.BIN".
            var filenameOrphans = exportpath + CleanFileName("M_Orphan_Evntsources");
            Lg.Info("Kennzeichen ohne Fahrzeug (" + orphans.Count + ") Serialisieren: " + Path.GetFileName(filenameOrphans));
            Serialize(orphans, filenameOrphans);
        }

        private void ExportDriversToFile(List<DriverItem> drivers)
        {
            var exportpath = Path.Combine(_exportPath, "Drivers\\");
            Directory.CreateDirectory(exportpath);
            foreach (var driver in drivers)
            {
                // Import only reads files in Drivers ending in "_driver.BIN", so that suffix must
                // stay.
                var filename = exportpath + "D_" + CleanFileName("_", driver.Fullpath, driver.Surname, driver.Fname, driver.Ix_driver.ToString()) + "_driver";
                Lg.Info("Fahrer Serialisieren: " + Path.GetFileName(filename));
                Serialize(driver, filename);
            }
            if (drivers.Count() == 0) Lg.Warning("Fahrer: Keine Fahrer exportiert");
            else Lg.Info("Fahrer: {0} Fahrer exportiert", drivers.Count());
        }

        private void ExportGroupTreeToFile(long group, ExportInfo exportInfo)
        {
            List<GroupItem> groupChildList;
            var groupfilename = Path.Combine(_exportPath, "Groups");
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                groupChildList = GroupItem.ReadAll(connection, group);
                exportInfo.ConnectionString = connection.ConnectionString;
                exportInfo.WorkstationId = connection.WorkstationId;
            }
            Lg.Info("Gruppen, Anzahl: " + groupChildList.Count + " Stammgruppe: " + (groupChildList.Count > 0 ? groupChildList[0].Fullpath : "-") + " nach: " + Path.GetFileName(groupfilename) + ".BIN");
            // Find returns null if the selected root is not in the list, and the null-conditional
            // then leaves SelectedRootGroupPath null.
            exportInfo.SelectedRootGroupPath = groupChildList.Find(t => t.Ix_group == group)?.Fullpath;
            Serialize(groupChildList, groupfilename);
        }

        /// <summary>
        /// Serialize an object of type T to file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="path"></param>
        internal static void Serialize<T>(T source, string path)
        {
            // Every object in the graph must be [Serializable]; FileMode.Create overwrites an
            // existing file of the same name, and ".BIN" is always appended to the path given.
            var formatter = new BinaryFormatter();
            using (var destStream = new FileStream(path + ".BIN", FileMode.Create))
                formatter.Serialize(destStream, source);
        }

        /// <summary>
        /// Builds a regex character class "[...]" from Path.GetInvalidFileNameChars, so CleanPath
        /// can replace single invalid characters with "_".
        /// </summary>
        private static string FileNameChars
        {
            get
            {
                if (_fileNameChars == null)
                {
                    var arr = Path.GetInvalidFileNameChars();
                    _fileNameChars = "[";
                    foreach (char c in arr)
                        _fileNameChars += c;
                    _fileNameChars += "]";
                }
                return _fileNameChars;
            }
        }

        public static string CleanFileName(string filename)
        {
            // Uses "_" as the separator, so spaces in the name become "_" too.
            return CleanFileName("_", filename);
        }


        /// <summary>
        /// Entfernt alle unzulässigen Zeichen für Pfade und Dateinamen und fügt jedes filenames mit separator zusammen
        /// </summary>
        /// <param name="filenames">beliebige Anzahl von Pfadteilen oder Dateinamen</param>
        /// <returns></returns>
        public static string CleanFileName(string separator, params string[] filenames)
        {
            // Any backslash left after cleaning becomes "_", so the result is one file name rather
            // than a path.
            return CleanPath(separator, filenames).Replace("\\", "_");
        }

        public static string CleanPath(string filename)
        {
            // Forward slashes are first turned into backslashes before the parts are cleaned.
            return CleanPath("_", filename.Replace("/", "\\"));
        }

        /// <summary>
        /// Entfernt alle unzulässigen Zeichen für Dateinamen und kombiniert die restlichen mit separator
        /// </summary>
        /// <param name="separator">Die Zeichen, die kombiniert werden sollen, z.B. _</param>
        /// <param name="filenames">beliebige Anzahl von Pfaden, ohne ungültige Zeichen</param>
        /// <returns></returns>
        internal static string CleanPath(string separator, params string[] filenames)
        {
            // Every argument is split on spaces, blank pieces are dropped, invalid characters in
            // each piece become "_", and the trimmed pieces are joined with separator; e.g. ("_",
            // "a  b", null, "c:d") gives "a_b_c_d". Null or blank arguments are skipped, and if
            // all are blank the result is "".
            var commonFilename = "";
            foreach (var filename in filenames)
            {
                if (string.IsNullOrWhiteSpace(filename)) continue; // skip empty string
                foreach (var part in filename.Split(' ')) /* clean on each component seperately */
                {
                    if (string.IsNullOrWhiteSpace(part)) continue;
                    var subpart = System.Text.RegularExpressions.Regex.Replace(part, FileNameChars, "_");
                    if (commonFilename.Length > 0) commonFilename += separator;
                    commonFilename += subpart.Trim();
                }
            }
            return commonFilename;
        }

    }
}
