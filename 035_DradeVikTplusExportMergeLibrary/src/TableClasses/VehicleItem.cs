/*
 * Maps a vehicle row between the v_vehicles_tree view and the t_vehicles and t_evntsources tables,
 * together with its Evntsource, link items and Evntsources_ids. For export, ReadAll runs one
 * filtered query, builds items through Read and Fill, then loads each item's dependents. For
 * import, the public Store uses the ImportLog entry to choose between inserting, reusing a local
 * vehicle with the same Id_plate, overwriting, or skipping. It then stores the Evntsources_ids
 * under the chosen local id. Ix_eventsource is kept equal to Ix_vehicle, and most methods open a
 * closed connection and close it before returning.
 */
using DradeVik.Tplus.Factories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    /// <summary>
    /// Serializable lets an item be serialized together with its Evntsource and its lists.
    /// </summary>
    [Serializable]
    public class VehicleItem : DbBaseItem, IComparable<VehicleItem>
    {
        /// <summary>
        /// Set by AddDependent; the import paths rewrite its Ix_eventsource to the local vehicle id
        /// and the private Store inserts it, so it must be loaded before Store is called.
        /// </summary>
        public EvntsourceItem Evntsource { get; set; }


        /// <summary>
        /// Loaded by AddDependent; MatchExistingVehicle and the public Store both loop over it, so
        /// it must not be null at import.
        /// </summary>
        public List<Evntsources_idItem> Evntsources_ids { get; set; }

        /// <summary>
        /// As an OptionalField, this stays null when deserializing data written without it.
        /// </summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        private List<Driver_groupItem> _linkItems;
        public List<Driver_groupItem> LinkItems
        {
            get { return _linkItems; }
            set { _linkItems = value; }
        }

        private const string SQLUpdate = @"UPDATE [t_vehicles] set
             [id_chassi]             = @id_chassi
             ,[id_plate]             = @id_plate
             ,[label]                = @label
             ,[odometer]             = @odometer
             ,[groupid]              = @groupid
             ,[group_name]           = @group_name
             ,[tachograph_type]      = @tachograph_type
             ,[is_activ]             = @is_activ
             ,[t_model]              = @t_model
             ,[t_superstructure]     = @t_superstructure
             ,[t_startup]            = @t_startup
             ,[t_startupkm]          = @t_startupkm
             ,[firstuse]             = @firstuse
             ,[lastuse]              = @lastuse
             ,[comment]              = @comment
             ,[date_start]           = @date_start
             ,[date_end]             = @date_end
             ,[lang]                 = @lang
             ,[law]                  = @law
             ,[prop0]                = @prop0
             ,[prop1]                = @prop1
             ,[prop2]                = @prop2
             ,[prop3]                = @prop3
             ,[prop4]                = @prop4
             ,[tariffmodel]          = @tariffmodel
             ,[id_fleetnr]           = @id_fleetnr
             ,[vehicle_type]         = @vehicle_type
			 where [ix_vehicle]	= @ix_vehicle
        ";

        /// <summary>
        /// Backs LinkAccess, filled from link_access at ordinal 30; as an OptionalField it stays 0
        /// when absent from older serialized data.
        /// </summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        private int _linkAccess;

        /// <summary>
        /// Lists 31 columns in the order Fill reads them by ordinal, 0 to 30; the same list is
        /// repeated in ReadAll and both Read overloads, and all copies must change together.
        /// </summary>
        public const string SQLSELECT = @"SELECT
             [ix_vehicle]
             ,[id_chassi]
             ,[id_plate]
             ,[label]
             ,[odometer]
             ,[groupid]
             ,[group_name]
             ,[tachograph_type]
             ,[is_activ]
             ,[t_model]
             ,[t_superstructure]
             ,[t_startup]
             ,[t_startupkm]
             ,[firstuse]
             ,[lastuse]
             ,[comment]
             ,[date_start]
             ,[date_end]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_fleetnr]
             ,[vehicle_type]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_vehicles_tree";


        /// <summary>
        /// Writes the key too, so Ix_vehicle must already hold an allocated id; the private Store
        /// appends this after its t_evntsources insert so both run in one batch.
        /// </summary>
        public const string SQLINSERT = @"INSERT INTO [t_vehicles] (
             [ix_vehicle]
             ,[id_chassi]
             ,[id_plate]
             ,[label]
             ,[odometer]
             ,[groupid]
             ,[group_name]
             ,[tachograph_type]
             ,[is_activ]
             ,[t_model]
             ,[t_superstructure]
             ,[t_startup]
             ,[t_startupkm]
             ,[firstuse]
             ,[lastuse]
             ,[comment]
             ,[date_start]
             ,[date_end]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_fleetnr]
             ,[vehicle_type]
         ) VALUES (
             @ix_vehicle
             ,@id_chassi
             ,@id_plate
             ,@label
             ,@odometer
             ,@groupid
             ,@group_name
             ,@tachograph_type
             ,@is_activ
             ,@t_model
             ,@t_superstructure
             ,@t_startup
             ,@t_startupkm
             ,@firstuse
             ,@lastuse
             ,@comment
             ,@date_start
             ,@date_end
             ,@lang
             ,@law
             ,@prop0
             ,@prop1
             ,@prop2
             ,@prop3
             ,@prop4
             ,@tariffmodel
             ,@id_fleetnr
             ,@vehicle_type
         );";





        /// <summary>
        /// Reads the view rows with ix_user = 0, narrowed by the text sel.AffectedVehicles returns
        /// for the given prefix and suffix, then loads each vehicle's dependents; dddExportPath is
        /// only passed through to Evntsources_idItem.ReadAll.
        /// </summary>
        internal static List<VehicleItem> ReadAll(SqlConnection connection, SqlSelector sel, string dddExportPath)
        {
            string SQLSELECT = @"
                        SELECT
             [ix_vehicle]
             ,[id_chassi]
             ,[id_plate]
             ,[label]
             ,[odometer]
             ,[groupid]
             ,[group_name]
             ,[tachograph_type]
             ,[is_activ]
             ,[t_model]
             ,[t_superstructure]
             ,[t_startup]
             ,[t_startupkm]
             ,[firstuse]
             ,[lastuse]
             ,[comment]
             ,[date_start]
             ,[date_end]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_fleetnr]
             ,[vehicle_type]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_vehicles_tree v where ix_user = 0 
                            " + sel.AffectedVehicles(" and ix_vehicle in (", ")") + @"
                        ";

            if (connection.State == ConnectionState.Closed) connection.Open();
            // The 7200-second timeout allows up to two hours for large trees; Read closes its
            // reader but leaves the connection open.
            List<VehicleItem> items = Read(
                new SqlCommand(SQLSELECT.ToString(), connection) { CommandTimeout = 7200 });

            // Dependents load only after Read has disposed its reader, since another command on
            // this connection while that reader was open would fail unless multiple active result
            // sets are enabled.
            foreach (var item in items)
            {
                item.Lg.Info("  Fahrzeug {0} Gruppe {1}", item.Label, item.Fullpath);
                item.AddDependent(connection, sel, dddExportPath);
            }

            // Closed here for the caller, after all dependents are read.
            connection.Close();

            return items;
        }

        /// <summary>
        /// Queries by Ix_vehicle, so Fill must have run first; returns the same instance.
        /// </summary>
        private VehicleItem AddDependent(SqlConnection connection, SqlSelector sel, string dddExportPath)
        {
            Lg.Info(Export.CleanFileName("_", "Fahrzeug:", Label, " Kennzeichen", Id_plate, "id:", Ix_vehicle.ToString()));
            Evntsource = EvntsourceItem.Read(connection, Ix_vehicle);

            LinkItems = Driver_groupItem.ReadAll(connection, Ix_vehicle);
            if (LinkItems.Count > 0) Lg.Info("  Fahrzeuglinks: " + LinkItems.Count);
            Evntsources_ids = Evntsources_idItem.ReadAll(connection, Ix_vehicle, sel, dddExportPath);
            return this;
        }

        /// <summary>
        /// Imports this vehicle under destGroup and returns the local id used for its
        /// Evntsources_ids. A negative ilog.Stored, or a logged vehicle that is gone or has another
        /// Id_plate, counts as not yet imported. The method then inserts, redirects to a local
        /// vehicle with the same Id_plate, or overwrites it. A vehicle already imported is
        /// overwritten only in OverwiteOldImportMetadata mode.
        /// </summary>
        internal long Store(SqlConnection connection, GroupItem destGroup, string filename, int sourceId, Import.Mode mode)
        {
            // Overwrite keeps this value as the group to link to; branches that redirect to an
            // existing vehicle replace it with that vehicle's group.
            Groupid = destGroup.Ix_group;
            Fullpath = destGroup.Fullpath;

            var ilog = ImportLog.AllocateVehicle(connection, sourceId, Ix_vehicle);

            // die schon für ds nachfolgende driverid übergeben wird
            Ix_vehicle = ilog.Id_local;
            // Keeps Ix_eventsource equal to the allocated id, so each insert path writes matching
            // keys to both tables.
            Evntsource.Ix_eventsource = ilog.Id_local;

            VehicleItem localvehicle = null;

            // sicherheitshalber für den Fall, dass ein neuer href=veh:1,nn angelegt wurde und importiert werden soll nocheinmal zurücksetzen
            if (ilog.Stored >= 0)
                localvehicle = Read(connection, ilog.Id_local);

            // Fahrzeug in Log wurde gelöscht 
            if (localvehicle == null || localvehicle.Id_plate != this.Id_plate)
                ilog.Stored = -1;

            // Example: Stored was 100 but the local vehicle now has another Id_plate, so it was
            // reset to -1 and is handled here as a fresh import; reaching the later else-if thus
            // means localvehicle is non-null with the same Id_plate.
            if (ilog.Stored < 0)
            {
                // Eventsource von importiertem Fahrzeug mit gleichen ddd_filenamen finden
                long localEventsourceIdMatchedWithExchangedDddFiles = MatchExistingVehicle(connection);

                // Import ist nicht bereits durchgeführt worden
                // hier wird geprüft ob das ein Fahrzeug mit gleichem Kennzeichen bereits vorhanden ist
                var vehicle = Read(connection, Id_plate);
                // Inserting would create a second vehicle with this Id_plate, so this branch only
                // overwrites the existing one or redirects to it.
                if (vehicle != null)
                {
                    string vehicleexistWarn = string.Format(
                        "Ein Fahrzeug mit Kennzeichen {0}, id: {1} exisitiert bereits in {2}.{3}",
                        Export.CleanFileName(Id_plate),
                        vehicle.Ix_vehicle,
                        vehicle.Fullpath,
                        vehicle.Label
                        );

                    // Overwriting also requires the vehicle found by Id_plate to have the id
                    // MatchExistingVehicle found through the Evntsources_ids, which is 0 when none
                    // are known locally and -1 when they point at different vehicles.
                    if (Import.HasModeFlag(mode, Import.Mode.OverwriteLocalData | Import.Mode.ReplaceLocalData)
                      && vehicle.Ix_vehicle == localEventsourceIdMatchedWithExchangedDddFiles) // Sicherheit damit nicht zwei unterschiedliche Fahrzeuge überschrieben werden
                    {
                        Lg.Warning(vehicleexistWarn + ", die Fahrzeugstammdaten werden überschrieben");
                        Overwrite(connection, vehicle, ilog, true);
                    }
                    else
                    {
                        Lg.Warning(vehicleexistWarn + ", die Fahrzeugstammdaten werden nicht importiert, Fahrerkorrekturen und Tachoscheibendaten werden zum bestehenden Fahrzeug importiert",
                            Export.CleanFileName(Id_plate),
                            vehicle.Ix_vehicle,
                            vehicle.Fullpath,
                            vehicle.Label
                            );


                        // With KeepMetadataCopy the incoming record is still inserted under the
                        // allocated id, its label suffixed with _import_ and the current time in
                        // yyyyMM_ddHHmm form and its comment noting the clash; the log is then
                        // pointed at the existing vehicle below.
                        if (Import.HasModeFlag(mode, Import.Mode.KeepMetadataCopy))
                        {
                            Comment = Comment + " Import " + DateTime.Now.ToShortDateString() + " " + vehicleexistWarn;
                            Label = Label + "_import_" + DateTime.Now.ToString("yyyyMM_ddHHmm");
                            Id_plate = Id_plate.Trim();
                            Store(connection, ilog);
                        }

                        // From here Ix_vehicle, group and log all refer to the existing vehicle,
                        // so the Evntsources_ids below are handed a vehicle carrying its id rather
                        // than that of any copy.
                        Ix_vehicle = vehicle.Ix_vehicle;
                        Groupid = vehicle.Groupid;
                        Fullpath = vehicle.Fullpath;
                        ilog.Id_local = vehicle.Ix_vehicle;
                        ilog.Confirm(connection);
                    }



                }
                // Dummmyfahrzeug bereits vorhandnen
                // führt immer zu dem selben Fahrzeug für dummy - Fahrzeuge egal aus welcher Kunden
                else if (Id_plate == "DUMMY" && localEventsourceIdMatchedWithExchangedDddFiles > 0)
                {
                    // A DUMMY Id_plate with no row found by Id_plate reuses the vehicle its
                    // Evntsources_ids already point to; nothing is inserted, only the log is
                    // redirected.
                    Ix_vehicle = localEventsourceIdMatchedWithExchangedDddFiles;
                    ilog.Id_local = localEventsourceIdMatchedWithExchangedDddFiles;
                    ilog.Confirm(connection);
                    Lg.Info(" DUMMY Fahrzeug existiert bereits", Label, Ix_vehicle);
                }
                // Fahrzeug importieren
                else
                {
                    // Inserts under the allocated id and confirms the log in the same transaction.
                    Store(connection, ilog);
                    Lg.Info(" Fahrzeug {0} , mit neuer id: {1} gespeichert", Label, Ix_vehicle);
                }

            }


            else if (Import.HasModeFlag(mode, Import.Mode.OverwiteOldImportMetadata))
            {
                // Refreshes a vehicle imported earlier: its master data is overwritten, then
                // ReferenceItem.RemoveExisting runs with the log entry after that transaction has
                // committed.
                Lg.Warning("Ein Fahrzeug mit Kennzeichen {0}, id: {1} wurde bereits bereits in {2}.{3} importiert, die Fahrzeugdaten werden überschrieben",
                    Export.CleanFileName(Id_plate),
                    localvehicle.Ix_vehicle,
                    localvehicle.Fullpath,
                    localvehicle.Label);
                Overwrite(connection, localvehicle, ilog, true);
                ReferenceItem.RemoveExisting(connection, ilog);
            }
            else
            {
                // Nothing is rewritten, but the Evntsources_ids below are still offered to
                // StoreIfNotExist.
                Lg.Info(" Fahrzeug bereits mit Id: {0} gespeichert", Ix_vehicle);
            }



            // Counts only records for which StoreIfNotExist returns true, so the log may read 2 of
            // 5.
            int Evntsources_idsSaved = 0;

            foreach (Evntsources_idItem evntsources_id in Evntsources_ids)
            {
                if (evntsources_id.StoreIfNotExist(connection, this, filename, ilog, Import.HasModeFlag(mode, Import.Mode.GrabDependent)))
                    Evntsources_idsSaved++;
            }

            Lg.Info(" Fahrzeug {0} , neue id: {1}, {2} von {3} Kennzeichen hinzugefügt",
                Label, Ix_vehicle, Evntsources_idsSaved, Evntsources_ids.Count);


            // This is the allocated, overwritten or existing id, whichever branch ran.
            return Ix_vehicle;
        }

        /// <summary>
        /// Returns the Eventsource shared by every Evntsources_ids entry found locally, skipping
        /// ones starting with TACHODISCS. The result is 0 when none is found and -1 as soon as two
        /// found entries disagree. Entries not found locally do not spoil a match. Example: A→5, B
        /// unknown, C→5 gives 5; A→5, C→7 gives -1.
        /// </summary>
        private long MatchExistingVehicle(SqlConnection connection)
        {
            long candidateWithAllFilesFoundLocal = 0;

            // stelle sicher das immer eindeutig ist dass die ddd - Daten nur zu einem Fahrzeug gehören
            foreach (var evntsource_id in this.Evntsources_ids)
            {
                if (evntsource_id.Ix_identification.StartsWith("TACHODISCS")) continue;

                var matchingVehicle = Evntsources_idItem.Read(connection, evntsource_id.Ix_identification);
                if (matchingVehicle != null)
                {
                    if (candidateWithAllFilesFoundLocal == 0) candidateWithAllFilesFoundLocal = matchingVehicle.Eventsource;
                    if (matchingVehicle.Eventsource != candidateWithAllFilesFoundLocal)
                    {
                        // diese Fahrzeug liegt zu unterschiedlichen Fahrzeugen
                        candidateWithAllFilesFoundLocal = -1;
                        break;
                    }
                }

            }

            return candidateWithAllFilesFoundLocal;
        }

        /// <summary>
        /// Inserts this vehicle as new. The t_evntsources row is always written and the t_vehicles
        /// row only when Id_plate is not DUMMY, both in one batch inside a transaction that also
        /// passes 100 to ilog.Confirm. Prop0 to Prop4 are cleared first, and a Tariffmodel above 1
        /// becomes 0, e.g. 3 becomes 0 while 1 stays 1.
        /// </summary>
        private void Store(SqlConnection connection, ImportLog ilog)
        {
            Prop0 = 0; Prop1 = 0; Prop2 = 0; Prop3 = 0; Prop4 = 0;
            Tariffmodel = Tariffmodel > 1 ? 0 : Tariffmodel;

            if (connection.State == ConnectionState.Closed) connection.Open();

            string SQLINSERT = @"INSERT INTO [t_evntsources] (
             [ix_eventsource]
             ,[etype]
             ,[ename]
         ) VALUES (
             @ix_eventsource
             ,@etype
             ,@ename
         );";

            // For DUMMY the vehicle insert and its parameters are both left off, keeping statement
            // and parameters in step.
            if (Id_plate != "DUMMY") SQLINSERT += VehicleItem.SQLINSERT;

            using (SqlTransaction transaction = connection.BeginTransaction())
            using (SqlCommand command = new SqlCommand(SQLINSERT, connection, transaction))
            {

                // Both AddParm calls fill one parameter collection, so the Evntsource parameter
                // names must stay distinct from the vehicle's.
                Evntsource.AddParm(command);
                if (Id_plate != "DUMMY") this.AddParm(command);
                command.ExecuteNonQuery();
                // Confirming inside the transaction makes the log entry and inserted rows commit
                // together; an exception before Commit leaves the transaction to roll back when
                // disposed.
                ilog.Confirm(connection, 100, transaction);
                transaction.Commit();

                // Clean Up
                transaction.Dispose();
                command.Dispose();
            }

            connection.Close();
        }

        /// <summary>
        /// Überschreibt ein bestehendes Fahrzeug
        /// </summary>
        /// <param name="connection">Verbindung</param>
        /// <param name="oldVehicle">das bestehende Fahrzeug</param>
        /// <param name="ilog">der ImportLog</param>
        /// <param name="addLink">Fahrzeug zusätzlich mit der Zielgruppe verknüpfen</param>
        /// <returns>Anzahl der geänderten Zeilen</returns>
        private int Overwrite(SqlConnection connection, VehicleItem oldVehicle, ImportLog ilog, bool addLink)
        {
            // Takes over the old vehicle's Ix_vehicle, Ix_eventsource, primary group, Prop0 to
            // Prop4 and Tariffmodel, and appends an overwrite note to the incoming comment. It
            // then updates t_vehicles and, with addLink, links to the destination group in one
            // transaction.
            int result;

            // The destination group from the public Store is saved before Groupid takes the old
            // group, so the vehicle keeps its primary group and only gains a link; Groupid must be
            // non-null here, as .Value is read later.
            var newGroupId = Groupid;
            Ix_vehicle = oldVehicle.Ix_vehicle;
            Evntsource.Ix_eventsource = Ix_vehicle;
            Groupid = oldVehicle.Groupid;

            ilog.Id_local = Ix_vehicle;


            // alle min. Zurücksetzen

            Prop0 = oldVehicle.Prop0;
            Prop1 = oldVehicle.Prop1;
            Prop2 = oldVehicle.Prop2;
            Prop3 = oldVehicle.Prop3;
            Prop4 = oldVehicle.Prop4;
            Tariffmodel = oldVehicle.Tariffmodel;

            var srcName = ilog.GetSource(connection, ilog.Id_source_db);
            Comment = Comment + "\nDurch import " + srcName + " vom " + DateTime.Now.ToShortDateString() + " überschrieben";

            long vehiclegroupid = -1L;
            if (oldVehicle != null)
            {
                // The link id is requested before the transaction below begins, so that request is
                // not part of it.
                vehiclegroupid = LoaderHelpers.AllocateIds(AllocateIdTable.TVehicleGroup, 1, connection, null);
            }

            if (connection.State == ConnectionState.Closed) connection.Open();

            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                using (SqlCommand command = new SqlCommand(SQLUpdate, connection, transaction))
                {

                    AddParm(command);

                    result = command.ExecuteNonQuery();

                    // The update's command is reused; LinkVehicleToGroupIfNotExists replaces its
                    // text and parameters, so the update must run first.
                    if (addLink)
                        LinkVehicleToGroupIfNotExists(command, oldVehicle, newGroupId.Value, vehiclegroupid);

                    // Passes Stored + 100, unlike the fixed 100 of a fresh insert; e.g. Stored -1
                    // gives 99.
                    ilog.Confirm(connection, ilog.Stored + 100, transaction);
                    transaction.Commit();

                    // Clean Up
                    transaction.Dispose();
                    command.Dispose();
                }
            }

            connection.Close();

            return result;
        }

        /// <summary>
        /// Returns the view row with this id, or null; opens a closed connection and closes it
        /// before returning.
        /// </summary>
        public static VehicleItem Read(SqlConnection connection, long id)
        {
            VehicleItem result = null;
            if (connection.State == ConnectionState.Closed) connection.Open();

            using (SqlCommand comm = new SqlCommand(@"SELECT
             [ix_vehicle]
             ,[id_chassi]
             ,[id_plate]
             ,[label]
             ,[odometer]
             ,[groupid]
             ,[group_name]
             ,[tachograph_type]
             ,[is_activ]
             ,[t_model]
             ,[t_superstructure]
             ,[t_startup]
             ,[t_startupkm]
             ,[firstuse]
             ,[lastuse]
             ,[comment]
             ,[date_start]
             ,[date_end]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_fleetnr]
             ,[vehicle_type]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_vehicles_tree where ix_vehicle = " + id.ToString(), connection))
            {
                comm.CommandTimeout = 7200;

                using (SqlDataReader dr = comm.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        result = new VehicleItem().Fill(dr);
                    }
                    dr.Close();
                }
            }

            connection.Close();
            return result;
        }


        /// <summary>
        /// Looks up by Id_plate through a parameter; only the first row is used, so with several
        /// vehicles sharing an Id_plate the result depends on the view's row order.
        /// </summary>
        public static VehicleItem Read(SqlConnection connection, string id_plate)
        {
            VehicleItem result = null;
            if (connection.State == ConnectionState.Closed) connection.Open();

            using (SqlCommand comm = new SqlCommand(@"SELECT
             [ix_vehicle]
             ,[id_chassi]
             ,[id_plate]
             ,[label]
             ,[odometer]
             ,[groupid]
             ,[group_name]
             ,[tachograph_type]
             ,[is_activ]
             ,[t_model]
             ,[t_superstructure]
             ,[t_startup]
             ,[t_startupkm]
             ,[firstuse]
             ,[lastuse]
             ,[comment]
             ,[date_start]
             ,[date_end]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_fleetnr]
             ,[vehicle_type]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_vehicles_tree where id_plate = @id_plate", connection))
            {
                comm.CommandTimeout = 7200;

                Addnullable(comm, "@id_plate", id_plate);
                using (SqlDataReader dr = comm.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        result = new VehicleItem().Fill(dr);
                    }
                    dr.Close();
                }
            }

            connection.Close();
            return result;
        }

        /// <summary>
        /// Works on the caller's command, so connection and transaction are the caller's. An empty
        /// or NULL stored comment is replaced; otherwise a newline separates old and new, e.g. A
        /// then B gives A, newline, B. Returns the affected row count, 0 for an unknown id.
        /// </summary>
        internal static int AddCommentToVehicle(SqlCommand command, long vehicleId, string comment)
        {
            command.CommandText = @"
                UPDATE t_vehicles 
                    set [comment] =  case when LEN(COALESCE([comment],'')) > 0 then [comment] + @separator + @comment else @comment end
                    where [ix_vehicle]	= @ix_vehicle
            ";

            command.Parameters.Clear();
            DbBaseItem.Addnullable(command, "@ix_vehicle", vehicleId);
            DbBaseItem.Addnullable(command, "@separator", Environment.NewLine);
            DbBaseItem.Addnullable(command, "@comment", comment);

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Uses the caller's command, connection and transaction to add a t_vehicle_group row with
        /// access 0. No row is added when groupId is already the vehicle's Groupid, e.g. 12 and 12
        /// returns 0 with the command untouched, or when the link already exists. ixVehicleGroup
        /// must be an unused id.
        /// </summary>
        internal static int LinkVehicleToGroupIfNotExists(SqlCommand command, VehicleItem vehicle, long groupId, long ixVehicleGroup)
        {
            if (vehicle.Groupid == groupId)
                return 0; // keine Änderung notwendig

            command.CommandText = @"
                IF NOT EXISTS (SELECT 1 FROM [t_vehicle_group] where [vehicleid] = @vehicleid and [groupid] = @groupid )
                    INSERT INTO [t_vehicle_group] ( [ix_vehicle_group], [access], [vehicleid], [groupid]) 
                                            VALUES (@ix_vehicle_group,  @access,  @vehicleid,  @groupid)
            ";

            command.Parameters.Clear();
            DbBaseItem.Addnullable(command, "@ix_vehicle_group", ixVehicleGroup);
            DbBaseItem.Addnullable(command, "@access", 0);
            DbBaseItem.Addnullable(command, "@vehicleid", vehicle.Ix_vehicle);
            DbBaseItem.Addnullable(command, "@groupid", groupId);

            return command.ExecuteNonQuery();
        }

        public override string ToString()
        {
            return "vehicle " + Export.CleanFileName(" ", Label, Id_plate, Id_chassi, Ix_vehicle.ToString());
        }

        /// <summary>
        /// Orders by Ix_vehicle ascending; a null other throws.
        /// </summary>
        public int CompareTo(VehicleItem other)
        {
            return this.Ix_vehicle.CompareTo(other.Ix_vehicle);
        }

        public VehicleItem() { }

        /// <summary>
        /// Fill skips NULL columns, so nullable properties stay null while Ix_vehicle and
        /// Tariffmodel stay 0 on a fresh item.
        /// </summary>
        public long Ix_vehicle { get; set; }
        public String Id_chassi { get; set; }
        public String Id_plate { get; set; }
        public String Label { get; set; }
        public Double? Odometer { get; set; }
        public Int64? Groupid { get; set; }
        public String Group_name { get; set; }
        public Int16? Tachograph_type { get; set; }
        public Boolean? Is_activ { get; set; }
        public String T_model { get; set; }
        public String T_superstructure { get; set; }
        public String T_startup { get; set; }
        public String T_startupkm { get; set; }
        public DateTime? Firstuse { get; set; }
        public DateTime? Lastuse { get; set; }
        public String Comment { get; set; }
        public DateTime? Date_start { get; set; }
        public DateTime? Date_end { get; set; }
        public Int64? Lang { get; set; }
        public Int64? Law { get; set; }
        public Int64? Prop0 { get; set; }
        public Int64? Prop1 { get; set; }
        public Int64? Prop2 { get; set; }
        public Int64? Prop3 { get; set; }
        public Int64? Prop4 { get; set; }
        public Int32 Tariffmodel { get; set; }
        public String Id_fleetnr { get; set; }
        public Int16? Vehicle_type { get; set; }
        /// <summary>
        /// Fullpath and Parentlist come only from the view; AddParm never passes them back.
        /// </summary>
        public String Fullpath { get; set; }
        public String Parentlist { get; set; }

        public int LinkAccess { get { return _linkAccess; } set { _linkAccess = value; } }

        /// <summary>
        /// Copies the current reader row by ordinal, 0 to 30, so queries must list columns exactly
        /// like SQLSELECT; NULL columns leave the property as it was. The casts unbox, so SQL types
        /// must match, e.g. ix_vehicle must arrive as bigint and tariffmodel as int, or an
        /// InvalidCastException is thrown.
        /// </summary>
        public VehicleItem Fill(SqlDataReader dr)
        {
            if (!dr.IsDBNull(0))
                this.Ix_vehicle = (Int64)dr[0];
            if (!dr.IsDBNull(1))
                this.Id_chassi = (String)dr[1];
            if (!dr.IsDBNull(2))
                this.Id_plate = (String)dr[2];
            if (!dr.IsDBNull(3))
                this.Label = (String)dr[3];
            if (!dr.IsDBNull(4))
                this.Odometer = (Double?)dr[4];
            if (!dr.IsDBNull(5))
                this.Groupid = (Int64?)dr[5];
            if (!dr.IsDBNull(6))
                this.Group_name = (String)dr[6];
            if (!dr.IsDBNull(7))
                this.Tachograph_type = (Int16?)dr[7];
            if (!dr.IsDBNull(8))
                this.Is_activ = (Boolean?)dr[8];
            if (!dr.IsDBNull(9))
                this.T_model = (String)dr[9];
            if (!dr.IsDBNull(10))
                this.T_superstructure = (String)dr[10];
            if (!dr.IsDBNull(11))
                this.T_startup = (String)dr[11];
            if (!dr.IsDBNull(12))
                this.T_startupkm = (String)dr[12];
            if (!dr.IsDBNull(13))
                this.Firstuse = (DateTime?)dr[13];
            if (!dr.IsDBNull(14))
                this.Lastuse = (DateTime?)dr[14];
            if (!dr.IsDBNull(15))
                this.Comment = (String)dr[15];
            if (!dr.IsDBNull(16))
                this.Date_start = (DateTime?)dr[16];
            if (!dr.IsDBNull(17))
                this.Date_end = (DateTime?)dr[17];
            if (!dr.IsDBNull(18))
                this.Lang = (Int64?)dr[18];
            if (!dr.IsDBNull(19))
                this.Law = (Int64?)dr[19];
            if (!dr.IsDBNull(20))
                this.Prop0 = (Int64?)dr[20];
            if (!dr.IsDBNull(21))
                this.Prop1 = (Int64?)dr[21];
            if (!dr.IsDBNull(22))
                this.Prop2 = (Int64?)dr[22];
            if (!dr.IsDBNull(23))
                this.Prop3 = (Int64?)dr[23];
            if (!dr.IsDBNull(24))
                this.Prop4 = (Int64?)dr[24];
            if (!dr.IsDBNull(25))
                this.Tariffmodel = (Int32)dr[25];
            if (!dr.IsDBNull(26))
                this.Id_fleetnr = (String)dr[26];
            if (!dr.IsDBNull(27))
                this.Vehicle_type = (Int16?)dr[27];
            if (!dr.IsDBNull(28))
                this.Fullpath = (String)dr[28];
            if (!dr.IsDBNull(29))
                this.Parentlist = (String)dr[29];
            if (!dr.IsDBNull(30))
                this.LinkAccess = (int)dr[30];
            return this;
        }


        /// <summary>
        /// Builds one item per row, or an empty list for no rows; the caller must open the
        /// connection, which stays open.
        /// </summary>
        public static List<VehicleItem> Read(SqlCommand command)
        {
            List<VehicleItem> result = new List<VehicleItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(new VehicleItem().Fill(dr));
                }
                dr.Close();
            }
            return result;
        }


        /// <summary>
        /// Adds the 28 parameters used by SQLINSERT and SQLUpdate through Addnullable; Fullpath,
        /// Parentlist and LinkAccess are not passed.
        /// </summary>
        public void AddParm(SqlCommand command)
        {
            Addnullable(command, "@ix_vehicle", Ix_vehicle);
            Addnullable(command, "@id_chassi", Id_chassi);
            Addnullable(command, "@id_plate", Id_plate);
            Addnullable(command, "@label", Label);
            Addnullable(command, "@odometer", Odometer);
            Addnullable(command, "@groupid", Groupid);
            Addnullable(command, "@group_name", Group_name);
            Addnullable(command, "@tachograph_type", Tachograph_type);
            Addnullable(command, "@is_activ", Is_activ);
            Addnullable(command, "@t_model", T_model);
            Addnullable(command, "@t_superstructure", T_superstructure);
            Addnullable(command, "@t_startup", T_startup);
            Addnullable(command, "@t_startupkm", T_startupkm);
            Addnullable(command, "@firstuse", Firstuse);
            Addnullable(command, "@lastuse", Lastuse);
            Addnullable(command, "@comment", Comment);
            Addnullable(command, "@date_start", Date_start);
            Addnullable(command, "@date_end", Date_end);
            Addnullable(command, "@lang", Lang);
            Addnullable(command, "@law", Law);
            Addnullable(command, "@prop0", Prop0);
            Addnullable(command, "@prop1", Prop1);
            Addnullable(command, "@prop2", Prop2);
            Addnullable(command, "@prop3", Prop3);
            Addnullable(command, "@prop4", Prop4);
            Addnullable(command, "@tariffmodel", Tariffmodel);
            Addnullable(command, "@id_fleetnr", Id_fleetnr);
            Addnullable(command, "@vehicle_type", Vehicle_type);
        }
    }
}
