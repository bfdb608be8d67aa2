using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using DradeVik.Tplus.ExportMergeLibrary.TableClasses;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    public class Import
    {
        /// <summary>
        /// Flags for Import
        /// </summary>
        [Flags]
        public enum Mode
        {
            /// <summary>No ImporttMode at all</summary>  
            KeepLocal = 0,        
            /// <summary>OverwiteOldImportMetadata</summary>  
            OverwiteOldImportMetadata = 0x1,
            /// <summary>imported import time and souce will overwrite local</summary>  
            OverwriteLocalData = 0x2,
            /// <summary>Local data will be deleted before import, all evntfiles and downloads will be removed from the server too</summary>  
            ReplaceLocalData = 0x4,
            /// <summary>imported data will be copied in t_ix_objects_download for further imports (aggregation) but the data will be lost locally in <see cref="ReplaceLocalData"/> mode</summary>  
            KeepMetadataCopy = 0x10,
            /// <summary>grab a dependend file from CSC to compensate missing evntfiles or downloads, necessary for police purpose (evntfiles are needed)</summary>  
            GrabDependent = 0x20,
            /// <summary><see cref="ReplaceLocalData"/> + delete also history</summary>
            ClearHistory = 0x40,
            /// <summary>Allow boolean add</summary>
            KeepLocalMask = ~(KeepLocal | OverwiteOldImportMetadata | OverwriteLocalData | ReplaceLocalData),  
            /// <summary>imports only new data, local data will be kept, while import time, source and history will be overwritten</summary>
            Merge = OverwiteOldImportMetadata | KeepMetadataCopy,
            /// <summary>Police report, after deleting old data all data will be imported, old locations will be merged</summary>
            Police = OverwiteOldImportMetadata | OverwriteLocalData | ReplaceLocalData | ClearHistory,
        }

        Log Lg;
        /// <summary>
        /// Import Modus bestimmt Aktionen wie Daten löschen, Herkunft überschreiben, Herkunft kopieren
        /// </summary>
        public Mode ImportMode { get; private set; }
        /// <summary>
        /// Callback for Persisting Infringements
        /// </summary>
        public Func<long, DateTime, DateTime, ulong> InfriPersister { get; set; } 

        public static bool HasModeFlag(Mode mode, Mode mask)
        {
            return ((mode & mask) > 0);
        }


        string _connectionString;
        string _path;
        List<GroupItem> _groups;
        GroupItem _destGroup;
        string _sourceGroupHeader;

        public Import(string ConString, string path, Mode importMode= Mode.Merge)
        {
            Lg = new Log(this);
            _connectionString = ConString;
            _path = path;
            ImportMode = importMode;
        }

        /// <summary>
        /// Import der SubTree der in der Serialisierten Gruppenliste enthaltenen Gruppen in Hirarchie an lokale Gruppendatenbank <paramref name="ix_group"/> enthaltene Fahrzeug- und Fahrerlisten
        /// # Lokale Gruppen werden *neu* vergeben und an den Export angehängt
        /// # Fahrzeuge und Fahrer werden hierarchisch an die Importgruppen angehängt
        /// # Fahrzuordnungen unter den Fahrern werden zugeordnet
        /// # Tätigkeiten werden nach Herkunft eingeordnet:
        ///   - Bei erst lokal xerstellten Daten "überschreiben" werden die importierten Daten als Herkunft vermerkt
        ///   - Andernfalls geht die Herkunft verloren, Historie bleibt erhalten
        /// </summary>
        /// <param name ="ix_group"> Local group database id, exported groups will be subpath 
        /// </param>
        public List<DriverItem> ImportToGroup(long ix_group, long outsideOfTreeGroup = -1)
        {
            LoaderHelpers.CreateSpGetNextIdIfNotExists(_connectionString);
            string[] parts = _path.Split('\\');

            string basename = parts[parts.Length - 2];
            long ix_log;
            using (var connection = new SqlConnection(_connectionString))
            {
                ix_log = ImportLog.GetSourceId(connection, basename, HasModeFlag(ImportMode, Mode.ClearHistory));
            }
            ImportExportInfo();
            ImportGroupList(ix_group);
            CreateDummyIfNotExists();
            ImportVehicles(ix_group, (int)ix_log, outsideOfTreeGroup);
            return ImportDrivers(ix_group, (int)ix_log, outsideOfTreeGroup, GetDeleteInfo());
        }

        private ExportInfo  GetDeleteInfo()
        {
            if (!HasModeFlag(ImportMode, Mode.ReplaceLocalData)) return null;
            return ImportExportInfo();
        }

      

        private void CreateDummyIfNotExists()
        {
            // Create DUMMY, if not exists...
            var ix_actuator = LoaderHelpers.AllocateIds("t_actuators", 1,  _connectionString);
            var ix_eventsource = LoaderHelpers.AllocateIds("t_evntsources", 1, _connectionString);
            var sqlCreateSPGetNextId = @"
            if not exists (select 1 from t_actuators_ids where ix_identification = 'DUMMY')
	            begin 
                  insert into t_actuators (ix_actuator, atype) values (@ix_actuator,255); 
                  insert into t_actuators_ids ([actuator] ,[ix_identification],[id_name],[validfrom],[validuntil],[barredsince],[comment],[refcount],[disccount],[lastCollectionDateTime]) 
                                       values (@ix_actuator,'DUMMY'            ,'DUMMY'  , '19700101', '99991231' ,'99991231'   , ''      , 0        , 0         , NULL); 
                end
            if not exists (select 1 from t_evntsources_ids where ix_identification = 'DUMMY')
	            begin 
                  insert into t_evntsources(ix_eventsource, etype, ename) values (@ix_eventsource, 0, 'DUMMY'); 
                  insert into t_evntsources_ids ([eventsource] ,[ix_identification],[hasref],[validfrom],[validuntil],[comment],[lastCollectionDateTime], vehicle_identification_number) 
                                       values  (@ix_eventsource, 'DUMMY'           , 0      , '19700101', '99991231' , ''      , NULL, NULL); 
                end
            ";
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                SqlTransaction transaction = connection.BeginTransaction();
                SqlCommand command = new SqlCommand(sqlCreateSPGetNextId, connection,transaction);
                command.Parameters.AddWithValue("@ix_actuator", ix_actuator);
                command.Parameters.AddWithValue("@ix_eventsource", ix_eventsource);
                command.ExecuteNonQuery();
                transaction.Commit();
                transaction.Dispose();
            }
        }



        private void ImportVehicles(long ix_group, int sourceId, long outsideOfTreeGroup)
        {
            var path = "Vehicles\\";
            var fullpath = Path.Combine(_path, path);
            if (!Directory.Exists(fullpath))
            {
                var mesg = "Fahrzeugliste " + path + " in " + _path + " nicht gefunden";
                Lg.Error(mesg);
                return;
            }
            int vehicleCount = 0;
            foreach (var filename in Directory.GetFiles(fullpath))
            {
                if (File.Exists(filename))
                {
                    if (filename.EndsWith("_vehicle.BIN")) ImportVehicle(filename, ix_group, sourceId, outsideOfTreeGroup);
                    else if (filename.EndsWith("M_Orphan_Evntsources.BIN")) ImportOrphanEvntsources(filename, sourceId); 
                    vehicleCount++;
                }
            }
            if (vehicleCount == 0) Lg.Warning("Fahrzeug: Kein Fahrzeug zum importieren");
            else Lg.Info("Fahrzeug: {0} Fahrzeuge importiert", vehicleCount);
        }

        /// <summary>
        /// Un-Serialize a vehicle and import it to base <paramref name="destGroupId"/>
        /// </summary>
        /// <param name="filename">Name of the serialized file</param>
        /// <param name="destGroupId">Destination group Id</param>
        /// <param name="sourceId">Import metadata source reference (log)</param>
        /// <param name="outsideOfTreeGroup">Fallback, if destGropupId is not part of the exported group tree. If vehicle is imported outside destGroupId, all ImportMode flags concerning metadata (underlaying parent data) will be reset</param>
        private void ImportVehicle(string filename, long destGroupId, int sourceId, long outsideOfTreeGroup)
        {
            var vehicle = (VehicleItem)Deserialize(filename);
            Lg.Info("Fahrzeug: " + Export.CleanFileName(" ",vehicle.Label, vehicle.Id_plate, vehicle.Id_chassi) + " aus: " + Path.GetFileName(filename));
            GroupItem currentGroup = null;
            Mode outsideOfTreeMode = ImportMode;

            using (var connection = new SqlConnection(_connectionString))
            {

                if (!string.IsNullOrWhiteSpace(_sourceGroupHeader))
                {
                    vehicle.Fullpath = GroupItem.ReplacePathPrefix(vehicle.Fullpath, _sourceGroupHeader, _destGroup.Fullpath + ".");
                }
                if (_groups != null)
                    currentGroup = _groups.Find(x => x.Fullpath == vehicle.Fullpath);

                if (vehicle.Id_plate =="DUMMY") // this is just dataless dummy placeholder for kiosk
                {
                    currentGroup = _groups[0];                    
                }
                else if (currentGroup == null) // group not found in new header (replace source header with destination heade), this remains outside of current tree, if local database wasn't empty
                {
                    currentGroup = GroupItem.GetForOriginOutsideOfTree(connection, outsideOfTreeGroup);
                    outsideOfTreeMode = outsideOfTreeMode & Mode.KeepLocalMask; // this vehicle wasn't deleted, so metadata has to be overwritten, as local metadata may be deleted every time
                }

                Lg.Info( " Importieren in lokaler Gruppe: " + currentGroup.Fullpath + " id:" + currentGroup.Ix_group);
                vehicle.Store(connection, currentGroup, filename, sourceId, outsideOfTreeMode);
            }
        }

        private void ImportOrphanEvntsources(string filename, int sourceId)
        {
            var orphans = (List<OrphanEvntsource>)Deserialize(filename);
            Lg.Info( "Kennzeichen ohne Fahrzeug: " + orphans.Count + " aus: " + Path.GetFileName(filename));
            var count = 0;
            using (var connection = new SqlConnection(_connectionString))
            {
                foreach (var orphan in orphans)
                {
                    orphan.StoreIfNotExist(connection, filename, sourceId);
                }
            }
            Lg.Info( "  Kennzeichen ohne Fahrzeug: " + count + " hinzugefügt");

        }

        private List<DriverItem> ImportDrivers(long ix_group, int sourceId, long outsideOfTreeGroup, ExportInfo deleteInfo)
        {
            var path = "Drivers\\";
            var fullpath = Path.Combine(_path, path);
            var returnlist = new List<DriverItem>();
            if (!Directory.Exists(fullpath))
            {
                var mesg = "Fahrerliste " + path + " in " + _path + " nicht gefunden";
                Lg.Error(mesg);
                return returnlist;
            }
            int driverCount = 0;
            foreach (var filename in Directory.GetFiles(fullpath))
            {
                if (File.Exists(filename) && filename.EndsWith("_driver.BIN"))
                {
                    DriverItem driver = ImportDriver(filename, ix_group, sourceId, outsideOfTreeGroup, deleteInfo);
                    if (driver.BlindOutOverrideInfriItems?.Count > 0)                         returnlist.Add(driver);
                    driverCount++;
                }
            }
            if (driverCount == 0) Lg.Warning("Fahrer: Keine Fahrer zum importieren");
            else Lg.Info("Fahrer: {0} Fahrer importiert", driverCount);
            return returnlist;
        }

        /// <summary>
        /// Un-Serialize a driver and import it incl. activities to base <paramref name="destGroupId"/>
        /// </summary>
        /// <param name="filename">Name of the serialized file</param>
        /// <param name="destGroupId">Destination group Id</param>
        /// <param name="sourceId">Import metadata source reference (log)</param>
        /// <param name="outsideOfTreeGroup">Fallback, if destGropupId is not part of the exported group tree. If vehicle is imported outside destGroupId, all ImportMode flags concerning metadata (underlaying parent data) will be reset</param>
        private DriverItem ImportDriver(string filename, long destGroupId, int sourceId, long outsideOfTreeGroup, ExportInfo deleteInfo)
        {
            var driver = (DriverItem)Deserialize(filename);
            Lg.Info("Fahrer: " + driver.Fname + " " + driver.Surname + " " + driver.Date_b + " aus: " + Path.GetFileName(filename));
            GroupItem currentGroup = null;
            Mode outsideOfTreeMode = ImportMode;

            using (var connection = new SqlConnection(_connectionString))
            {

                connection.ConnectionString = _connectionString;
                if (!string.IsNullOrWhiteSpace(_sourceGroupHeader))
                {
                    driver.Fullpath = GroupItem.ReplacePathPrefix(driver.Fullpath, _sourceGroupHeader, _destGroup.Fullpath + ".");
                }
                if (_groups != null)
                    currentGroup = _groups.Find(x => x.Fullpath.EndsWith(driver.Fullpath));

                if (currentGroup == null) // group not found in new header (replace source header with destination heade), this remains outside of current tree, if local database wasn't empty
                {
                    currentGroup = GroupItem.GetForOriginOutsideOfTree(connection, outsideOfTreeGroup);
                    outsideOfTreeMode = outsideOfTreeMode & Mode.KeepLocalMask; // this driver wasn't deleted, so metadata has to be overwritten, as local metadata may be deleted every time
                    deleteInfo = null; // cannot delete in outside of tree group
                }

                Lg.Info( " Importiert in lokaler Gruppe: " + currentGroup.Fullpath + " id:" + currentGroup.Ix_group);

                driver.Store(connection, currentGroup, filename, sourceId, outsideOfTreeMode, deleteInfo);
            }
            return driver;
        }

        private ExportInfo ImportExportInfo()
        {
            var filename = "ExportInfo.BIN";
            var groupfilename = Path.Combine(_path, filename);
            if (!File.Exists(groupfilename))
            {
                return null;
            }
            else return (ExportInfo)Deserialize(groupfilename);
        }

        private void ImportGroupList(long ix_group)
        {
            var filename = "Groups.BIN";
            var groupfilename = Path.Combine(_path, filename);
            if (!File.Exists(groupfilename))
            {
                var mesg = "Gruppenliste " + filename + " in " + _path + " nicht gefunden";
                Lg.Fatal(mesg);
                throw new ApplicationException(mesg);
            }
            DeserializeGroups(groupfilename, ix_group);
        }

        private void DeserializeGroups(string filename, long destGroupId)
        {
            _groups = (List<GroupItem>)Deserialize(filename);
            Lg.Info("Gruppen, Anzahl: " + _groups.Count + " aus: " + Path.GetFileName(filename));
            using (var connection = new SqlConnection(_connectionString))
            {
                _destGroup = CheckLoadGroup(connection, destGroupId);
                _sourceGroupHeader = GroupItem.AssignToNewGroup(connection, _groups, _destGroup);
            }
        }

 
        private GroupItem CheckLoadGroup(SqlConnection connection, long destGroupId)
        {
            if (connection.State == System.Data.ConnectionState.Closed) connection.Open();
            GroupItem currentGroup = GroupItem.Read(connection, destGroupId);
            if (currentGroup == null)
            {
                var mesg = "Keine Lokale Gruppe mit Id: " + destGroupId + " gefunden";
                Lg.Fatal(mesg);
                throw new ApplicationException(mesg);
            }
            connection.Close();
            Lg.Info("Angefügt an lokale Zielgruppe: " + currentGroup.Fullpath + " Id: " + currentGroup.Ix_group);
            return currentGroup;
        }


        internal static object Deserialize(string path)
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ExportTypesBinder() };
            object res;
            using (var sourceStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                res = formatter.Deserialize(sourceStream);
            return res;
        }

        /// <summary>
        /// Reads only the types Export writes: this library's classes, and the lists, nullables, enums, dates,
        /// strings and numbers in them, whatever program version wrote them. Any other type in a file ends the
        /// import with a SerializationException.
        /// </summary>
        private class ExportTypesBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName,
                    name => new[] { typeof(Import).Assembly, typeof(object).Assembly }.FirstOrDefault(a => a.GetName().Name == name.Name),
                    (assembly, name, ignoreCase) => assembly?.GetType(name, false, ignoreCase), false);
                if (type == null || !IsExportType(type))
                    throw new System.Runtime.Serialization.SerializationException("Type not written by the export: " + typeName + ", " + assemblyName);
                return type;
            }

            private static bool IsExportType(Type type)
            {
                if (type.IsArray)
                    return IsExportType(type.GetElementType());
                if (type.IsGenericType)
                    return (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Nullable<>))
                        && type.GetGenericArguments().All(IsExportType);
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
                    || type.Assembly == typeof(Import).Assembly && type.FullName.StartsWith(typeof(Import).Namespace + ".");
            }
        }

    }
}
