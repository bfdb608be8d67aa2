/*
 * Maps rows of t_references to objects and moves them between databases and the file system. The
 * static readers select references by type and by a selector-built ix_reference restriction, then
 * either attach each reference's events or write each card or vehicle-unit download blob to a
 * file. StoreIfNotExistInHistory writes one reference and its attached Events into a target
 * database. It uses the import log to translate ids and to skip references already stored, and can
 * first delete a driver's events of one type over the reference's day range. Fill, Read and
 * AddParm are the row mapping shared by the reads and the insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.IO;

using GaltaFen.DataContract.Settings;
using TachoPlus.Parser;
using Tplus.Reader;


using System.Data;

using DradeVik.Tplus.ExportMergeLibrary;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Tplus.Entities;
using DradeVik.Tplus.Factories;


namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    /// <summary>
    /// Each instance is one t_references row. Events is set by ReadNonCardFromActuator and read by
    /// StoreIfNotExistInHistory, and instances sort by Ix_reference through CompareTo.
    /// </summary>
    [Serializable]
    public class ReferenceItem : DbBaseItem, IComparable<ReferenceItem>
    {
        /// <summary>
        /// Lists the fourteen columns Fill looks up by name. The queries built inline below repeat
        /// the same list, so a column added here must also go there and into Fill.
        /// </summary>
        public const String SQLSELECT = @"SELECT
             [ix_reference]
             ,[reftype]
             ,[firstdtime]
             ,[lastdtime]
             ,[collection_dtime]
             ,[validation_dtime]
             ,[validation_state]
             ,[parse_state]
             ,[data]
             ,[source_id]
             ,[initial_group]
             ,[techdata]
             ,[parse_version]
             ,generation
         from t_references";

        /// <summary>
        /// Each placeholder must match a parameter name bound in AddParm. ix_reference is supplied
        /// by the caller, not generated by the insert.
        /// </summary>
        public const String SQLINSERT = @"INSERT INTO [t_references] (
             [ix_reference]
             ,[reftype]
             ,[firstdtime]
             ,[lastdtime]
             ,[collection_dtime]
             ,[validation_dtime]
             ,[validation_state]
             ,[parse_state]
             ,[data]
             ,[source_id]
             ,[initial_group]
             ,[techdata]
             ,[parse_version]
             ,generation
         ) VALUES (
             @ix_reference
             ,@reftype
             ,@firstdtime
             ,@lastdtime
             ,@collection_dtime
             ,@validation_dtime
             ,@validation_state
             ,@parse_state
             ,@data
             ,@source_id
             ,@initial_group
             ,@techdata
             ,@parse_version
             ,@generation
         );";

        /// <summary>
        /// Null until assigned. StoreIfNotExistInHistory reads Events.Count without a check, so
        /// this must be set before storing.
        /// </summary>
        public List<EventItem> Events { get; set; }

        /// <summary>
        /// Loads every reference that is not a card or vehicle-unit download and that the selector
        /// ties to the actuator, then loads each one's events for the same actuator and selector.
        /// The connection is closed on return.
        /// </summary>
        internal static List<ReferenceItem> ReadNonCardFromActuator(SqlConnection connection, string actuatorid, SqlSelector sel)
        {
            // Types 1 to 6 and 9 are DriverCard through VehicleUnit plus SvaVehicleUnit in
            // ReferenceTypes. The selector is given " and ix_reference in (" and ")" to wrap the
            // restriction text it returns.
            var sql = @"SELECT
             [ix_reference]
             ,[reftype]
             ,[firstdtime]
             ,[lastdtime]
             ,[collection_dtime]
             ,[validation_dtime]
             ,[validation_state]
             ,[parse_state]
             ,[data]
             ,[source_id]
             ,[initial_group]
             ,[techdata]
             ,[parse_version]
             ,generation
         from t_references where reftype not in (1,2,3,4,5,6,9) " +
         sel.AffectedReferencesOfActuatorid(" and ix_reference in (", ")");

            // A connection the caller already opened is reused, but it is still closed at the end
            // of this method.
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }


            SqlCommand command = new SqlCommand(sql, connection);
            // 7200 seconds, so a query may run for up to two hours before it times out.
            command.CommandTimeout = 7200;
            // The base query has no @actuatorid placeholder, so only the text appended by the
            // selector can use this parameter.
            Addnullable(command, "@actuatorid", actuatorid);
            // Read fills the whole list and closes its reader before the loop starts. That leaves
            // the connection free for the per-reference event queries, since SqlClient allows only
            // one open reader per connection unless MARS is on.
            var res = ReferenceItem.Read(command);
            foreach (ReferenceItem refitem in res)
            {
                // Collection_dtime.Value throws InvalidOperationException for a row whose
                // collection_dtime is NULL, which ends the whole load.
                refitem.Lg.Info(" Referenz {0} {1} {2} mit Daten laden", refitem.Ix_reference, refitem.Collection_dtime.Value, refitem.Source_id);
                refitem.Events = EventItem.ReadForActuator(connection, refitem.Ix_reference, actuatorid, sel);
            }
            connection.Close();
            return res;
        }

        internal static List<ReferenceItem> ReadNonCardFromEventsource(SqlConnection connection, string eventsourceid, SqlSelector sel)
        {
            var empty = new List<ReferenceItem>();
            return empty;
        }

        /// <summary>
        /// Writes the raw download of every card-type reference selected for the actuator into
        /// dddExportPath. Returns how many files actually received data.
        /// </summary>
        internal static int ExportCard(SqlConnection connection, string actuatorid, SqlSelector sel, string dddExportPath,string card_name)
        {
            // Types 1 to 5 are the card types DriverCard through ManufacturingCard of
            // ReferenceTypes.
            var sql = @"SELECT
             [ix_reference]
             ,[reftype]
             ,[firstdtime]
             ,[lastdtime]
             ,[collection_dtime]
             ,[validation_dtime]
             ,[validation_state]
             ,[parse_state]
             ,[data]
             ,[source_id]
             ,[initial_group]
             ,[techdata]
             ,[parse_version]
             ,generation
         from t_references where reftype in (1,2,3,4,5) " +
         sel.AffectedReferencesOfActuatorid(" and ix_reference in (", ")");
            var count = 0;

            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }

            SqlCommand command = new SqlCommand(sql, connection);
            command.CommandTimeout = 7200;
            Addnullable(command, "@actuatorid", actuatorid);
            // Each reference is exported on its own; one without usable data only lowers the
            // returned count.
            foreach (ReferenceItem refitem in ReferenceItem.Read(command))
            {
                refitem.Lg.Info(" Kartendownload (DDD) exportieren {0} {1} {2} laden", refitem.Ix_reference, refitem.Collection_dtime.Value, refitem.Source_id);
                // The filename is built before the export checks Data. A reference with null Data
                // therefore yields an empty name, an error log and 0, and is not counted.
                if (refitem.ExportDddDataToFile(dddExportPath, refitem.BuildDddFilename()) > 0)
                {
                    count++;
                }
            }
            connection.Close();
            return count;
        }

        internal static int ExportVu(SqlConnection connection, string eventsourceid, SqlSelector sel, string dddExportPath)
        {
            // Types 6 and 9 are VehicleUnit and SvaVehicleUnit.
            var sql = @"SELECT
             [ix_reference]
             ,[reftype]
             ,[firstdtime]
             ,[lastdtime]
             ,[collection_dtime]
             ,[validation_dtime]
             ,[validation_state]
             ,[parse_state]
             ,[data]
             ,[source_id]
             ,[initial_group]
             ,[techdata]
             ,[parse_version]
             ,generation
         from t_references where reftype in (6,9) " +
                sel.AffectedReferencesOfEventsourceid(" and ix_reference in (", ")");
            var count = 0;
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            SqlCommand command = new SqlCommand(sql, connection);
            command.CommandTimeout = 7200;
            Addnullable(command, "@eventsourceid", eventsourceid);

            foreach (ReferenceItem refitem in ReferenceItem.Read(command))
            {
                refitem.Lg.Info(" FahrzeugDownload (DDD) {0} {1} {2} exportieren", refitem.Ix_reference, refitem.Collection_dtime.Value, refitem.Source_id);
                if (refitem.ExportDddDataToFile(dddExportPath, refitem.BuildDddFilename()) > 0)
                {
                    count++;
                }
            }
            connection.Close();
            return count;
        }


        /// <summary>
        /// Writes Data to the combined path and stamps the file's creation, write and access times
        /// with the collection time. Returns the number of bytes written, or 0 when nothing was
        /// written.
        /// </summary>
        private int ExportDddDataToFile(string path, string filename)
        {
            // Blobs shorter than 10 bytes count as empty. For example, a 9-byte blob logs an error
            // and returns 0, so the caller does not count it.
            if (Data == null || Data.Length < 10)
            {
                Lg.Error(" Referenz export: {0} hat keine Daten", filename);
                return 0;
            }
            path = System.IO.Path.Combine(path, filename);

            // WriteAllBytes replaces an existing file of the same name, so two references that map
            // to one export name leave only the last one written.
            System.IO.File.WriteAllBytes(path, Data);
            // The Utc setters treat Collection_dtime as UTC. A NULL collection time throws here,
            // after the file has already been written.
            System.IO.File.SetCreationTimeUtc(path, Collection_dtime.Value);
            System.IO.File.SetLastWriteTimeUtc(path, Collection_dtime.Value);
            System.IO.File.SetLastAccessTimeUtc(path, Collection_dtime.Value);
            Lg.Info(" Referenz export: {0} {1} Bytes", filename, Data.Length);
            // A positive return is what the export loops count as one exported file.
            return Data.Length;
        }

        /// <summary>
        /// Deletes the driver's EditCard, CardWithdrawal and CardMviIncomplete events in the
        /// deleteInfo window inside one transaction and returns the summed count. The connection is
        /// left open.
        /// </summary>
        internal static int ClearEditEvents(SqlConnection connection, long ix_driver, ExportInfo deleteInfo)
        {
            var deleted = 0;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            // Determined once and passed to every delete, so all three get the same flag.
            var IsVer210 = EventItem.IsVer210(connection);
            // If any delete throws, the uncommitted transaction is rolled back on dispose, so none
            // of the three deletions persists.
            using (var tran = connection.BeginTransaction())
            {
                deleted += EventItem.DeleteRange(connection, ix_driver, EventTypes.EditCard, deleteInfo.StartDate, deleteInfo.EndDate, IsVer210, tran);
                deleted += EventItem.DeleteRange(connection, ix_driver, EventTypes.CardWithdrawal, deleteInfo.StartDate, deleteInfo.EndDate, IsVer210, tran);
                deleted += EventItem.DeleteRange(connection, ix_driver, EventTypes.CardMviIncomplete, deleteInfo.StartDate, deleteInfo.EndDate, IsVer210, tran);
                tran.Commit();
            }
            return deleted;
        }

        /// <summary>
        /// Stores this reference and its events unless the import log shows the reference was
        /// already stored, and returns true only when it was inserted. source_id replaces Source_id
        /// and also becomes the actuator id of events whose actuator starts with TACHODISCS. A
        /// positive overwiteLocalDataOfDriver names a driver whose events of one type are deleted
        /// over this reference's day range first.
        /// </summary>
        internal bool StoreIfNotExistInHistory(SqlConnection connection, string source_id,
            string filename, ImportLog ilog,
            Int64 overwiteLocalDataOfDriver)
        {
            bool res = false;
            this.Source_id = source_id;

            // Looks up the import log entry keyed by the source database and the current, still
            // source-side, Ix_reference. The object must therefore carry the source id on entry,
            // because the next line replaces it with Id_local.
            ImportLog logref = ImportLog.AllocateReference(connection,
                    ilog.Id_source_db,
                    Ix_reference);
            this.Ix_reference = logref.Id_local;
            string m = String.Format("  Referenz: vom: {0}", this.Collection_dtime);


            // Only a negative Stored value lets the insert run. Any other value logs the reference
            // as already present and returns false without writing.
            if (logref.Stored < 0)
            {
                Int64 events_ix_event = -1;
                if (this.Events.Count > 0)
                {
                    // One block of Events.Count ids is reserved before any transaction starts.
                    // Events take these ids in list order, counting up from events_ix_event.
                    events_ix_event = LoaderHelpers.AllocateIds(AllocateIdTable.TEvents, this.Events.Count, connection, null);
                }

                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                bool IsVer210 = EventItem.IsVer210(connection);

                SqlTransaction tran = null;
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                // A transaction is opened only when overwiteLocalDataOfDriver is 0 or more and
                // both time bounds exist. Otherwise tran stays null, the using block accepts null,
                // and the writes below run without a transaction.
                if (overwiteLocalDataOfDriver >= 0 && this.Firstdtime.HasValue && this.Lastdtime.HasValue)
                {
                    tran = connection.BeginTransaction();
                }
                // Disposing an uncommitted transaction rolls it back. An exception in a delete, an
                // insert or Int64.Parse therefore undoes the reference, its events and any
                // deletion together.
                using (tran)
                {
                    // Deleting needs a strictly positive driver id. A value of 0 still gets a
                    // transaction around the insert but deletes nothing.
                    if (overwiteLocalDataOfDriver > 0 && this.Firstdtime.HasValue && this.Lastdtime.HasValue)
                    {
                        // Reftype.Value throws when reftype is NULL. Only the Reserved,
                        // AnalogTachoData and Tima cases delete events, each of a single event
                        // type; every other type stores without deleting.
                        switch ((ReferenceTypes)(byte)this.Reftype.Value)
                        {

                            case ReferenceTypes.ScannedFormData:
                                break;
                            case ReferenceTypes.FormData:
                                break;
                            case ReferenceTypes.Other:
                                break;
                            case ReferenceTypes.Reserved:
                                DeleteRange(connection, overwiteLocalDataOfDriver, EventTypes.EditCard, IsVer210, tran);
                                break;
                            case ReferenceTypes.AnalogTachoData:
                                DeleteRange(connection, overwiteLocalDataOfDriver, EventTypes.CardWithdrawal, IsVer210, tran);
                                break;
                            case ReferenceTypes.Tima:
                                DeleteRange(connection, overwiteLocalDataOfDriver, EventTypes.CardMviIncomplete, IsVer210, tran);
                                break;
                            default:
                                break;
                        }
                    }

                    // The reference row is inserted before its events, inside the same transaction
                    // when one exists.
                    SqlCommand command = new SqlCommand(SQLINSERT, connection, tran);
                    this.AddParm(command);
                    command.ExecuteNonQuery();

                    if (this.Events.Count > 0)
                    {
                        // Example: five events reserved as ids 1000 to 1004, with the second one
                        // skipped, are inserted as 1000 to 1003. Id 1004 stays unused, and the log
                        // reads 1000 - 1003 next to Events: 5.
                        Int64 current = events_ix_event;
                        foreach (EventItem item in this.Events)
                        {
                            if (item.Comment == null)
                            {
                                item.Comment = "";
                            }
                            // An event source of TACHODISCS followed by a number refers to a
                            // vehicle by its index in the source database. Here it is translated
                            // to the local vehicle id through the import log.
                            if (item.Eventsourceid.StartsWith("TACHODISCS"))
                            {
                                // 10 is the length of the TACHODISCS prefix. A non-numeric
                                // remainder makes Int64.Parse throw, which aborts the whole store.
                                Int64 index = Int64.Parse(item.Eventsourceid.Substring(10));
                                var logtacho = ImportLog.FindVehicle(connection, logref.Id_source_db, index, tran);
                                // A vehicle missing from the import log skips only this event. The
                                // event gets no id and no insert, and the next event takes the id
                                // it would have used.
                                if (logtacho.Id_local < 0)
                                {
                                    Lg.Error(" Kein passendes Fahrzeug zum Tachoscheibenindex {0} gefunden, die Aktivität vom {1} wird übersprungen!",
                                        item.Eventsourceid, item.Edatetime);
                                    continue;
                                }
                                item.Eventsourceid = "TACHODISCS" + IxIdentificationPrefixes.FormatIxIdentification(logtacho.Id_local);
                            }
                            if (item.Actuatorid.StartsWith("TACHODISCS"))
                            {
                                item.Actuatorid = source_id;
                            }
                            // Every stored event points at the local reference id, not the source
                            // one.
                            item.Ix_event = current;
                            item.Reference = this.Ix_reference;

                            item.Insert(connection, IsVer210, tran);
                            current++;
                        }
                        m = m + String.Format(" id: {0} Events: {1} ids: {2} - {3}",
                            Ix_reference,
                            Events.Count,
                            events_ix_event,
                                current - 1);
                    }
                    // Runs in the same transaction, so the import log confirmation is committed or
                    // lost together with the reference and its events.
                    logref.Confirm(connection, 100 + this.Events.Count, tran);
                    if (tran != null)
                    {
                        tran.Commit();
                        tran.Dispose();
                    }
                }
                res = true;
            }
            else
            {
                m = m + String.Format(" id: {0} bereits vorhanden", Ix_reference);
            }

            Lg.Info(m);
            return res;
        }

        /// <summary>
        /// Deletes the driver's events of one type over whole days. The span from Firstdtime to
        /// Lastdtime is widened to cover every event time, the start is cut to midnight, and the
        /// end moves to the following midnight. Example: events at 14:30 on day one and 09:10 on
        /// day three give a range from 00:00 of day one to 00:00 of day four. Both time bounds must
        /// have values.
        /// </summary>
        private int DeleteRange(SqlConnection connection, Int64 ix_driver, EventTypes EventType, bool isVer210, SqlTransaction tran)
        {
            DateTime mindate = this.Firstdtime.Value;
            DateTime maxdate = this.Lastdtime.Value;
            // Events without Edatetime leave the range unchanged.
            foreach (var item in Events)
            {
                if (item.Edatetime.HasValue && item.Edatetime.Value < mindate)
                {
                    mindate = item.Edatetime.Value;
                }
                if (item.Edatetime.HasValue && item.Edatetime.Value > maxdate)
                {
                    maxdate = item.Edatetime.Value;
                }
            }
            mindate = mindate.Date; // min datum setzen auf 0 Uhr des ersten Tages
            maxdate = maxdate.Date;
            maxdate = maxdate.AddDays(1); // max datum setzen auf 0 Uhr des letzen Tages + 1 Tag

            int res = EventItem.DeleteRange(connection, ix_driver, EventType, mindate,
                maxdate, isVer210, tran);
            return res;
        }


        /// <summary>
        /// Removes what was imported earlier from the source database named by ilog: first the
        /// events of its references, then its import log rows, all in one transaction. Returns the
        /// row count ExecuteNonQuery reports for the batch. The t_references rows stay, because
        /// that delete is an SQL comment in both batches.
        /// </summary>
        internal static int RemoveExisting(SqlConnection connection, ImportLog ilog)
        {
            var changed = 0;
            // Yields 1 when a t_events_base table exists. In that case the batch deletes from
            // t_events_base instead of t_events.
            var sqlCheckEventbase = @"
				if exists (select 1 from sys.tables where name = 't_events_base')
	                select 1
	            else
	                select 0
            ";
            // Let us delete the events first and avaoid the HIstory Constraint Licht
            var sqlDeleteEvents = @"
                delete from t_events where reference in (select id_local from t_log_import_references where id_source_db = @key)
                --delete from t_references where ix_reference in (select id_local from t_log_import_references where id_source_db = @key)
                delete from t_log_import_references where id_source_db = @key
            ";

            var sqlDeleteEventsBase = @"
                delete from t_events_base where reference in (select id_local from t_log_import_references where id_source_db = @key)
                --delete from t_references where ix_reference in (select id_local from t_log_import_references where id_source_db = @key)
                delete from t_log_import_references where id_source_db = @key
            ";

            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            // The existence check and the chosen delete batch run in this one transaction, and the
            // check command is reused with new text.
            using (SqlTransaction tran = connection.BeginTransaction())
            {
                using (SqlCommand command = new SqlCommand(sqlCheckEventbase, connection, tran))
                {
                    if ((int)command.ExecuteScalar() > 0)
                    {
                        command.CommandText = sqlDeleteEventsBase;
                    }
                    else
                    {
                        command.CommandText = sqlDeleteEvents;
                    }
                    // Bound after the check has run, since only the delete batches use @key.
                    Addnullable(command, "@key", ilog.Id_source_db);
                    changed = command.ExecuteNonQuery();
                    tran.Commit();
                }
            }

            connection.Close();
            return changed;
        }

        /// <summary>
        /// Loads one reference by id and returns null when no row matches. The connection is closed
        /// on return.
        /// </summary>
        public static ReferenceItem Read(SqlConnection connection, Int64 id)
        {
            ReferenceItem res = null;
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            SqlCommand command = new SqlCommand(@"SELECT
             [ix_reference]
             ,[reftype]
             ,[firstdtime]
             ,[lastdtime]
             ,[collection_dtime]
             ,[validation_dtime]
             ,[validation_state]
             ,[parse_state]
             ,[data]
             ,[source_id]
             ,[initial_group]
             ,[techdata]
             ,[parse_version]
             ,generation
         from t_references where ix_reference = " + id.ToString(), connection);
            command.CommandTimeout = 7200;
            using (SqlDataReader reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    res = new ReferenceItem().Fill(reader);
                }
                reader.Close();
            }
            connection.Close();
            return res;
        }


        /// <summary>
        /// Parses Data with the tachograph parser to obtain the export filename. Returns an empty
        /// string when there is no data.
        /// </summary>
        internal string BuildDddFilename()
        {
            if (this.Data == null)
            {
                return "";
            }
            var parser = new Scanner();
            var settings = new ParserSettings();
            // With this setting, missing required nodes do not throw, so a partly readable
            // download still gets a name.
            settings.ThrowExceptionIfRequiredNodesAreMissing = false;
            var scanData = parser.ParseData(this.Data, settings, Collection_dtime);
            // If the parsed collection time is DateTime.MinValue, the column value replaces it
            // before the name is built. A NULL collection_dtime throws here.
            if (scanData.ReferenceData.CollectionDateTime == DateTime.MinValue)
            {
                scanData.ReferenceData.CollectionDateTime = Collection_dtime.Value;
            }
            return scanData.GetExportName(TachoPlus.Parser.ScanData.CountrySpec.EU);
        }

        /// <summary>
        /// Prints Firstdtime and Lastdtime under the label events.
        /// </summary>
        public override string ToString()
        {
            return String.Format("reference {0} type: {1} collection:{2} events: {3} - {4})",
                Source_id, Reftype, Collection_dtime, Firstdtime, Lastdtime);
        }

        /// <summary>
        /// Key of the row. StoreIfNotExistInHistory replaces the source value with the local id
        /// from the import log.
        /// </summary>
        public System.Int64 Ix_reference
        {
            get;
            set;
        }

        public System.Nullable<System.Int16> Reftype
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> Firstdtime
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> Lastdtime
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> Collection_dtime
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> Validation_dtime
        {
            get;
            set;
        }

        public System.Nullable<System.Int16> Validation_state
        {
            get;
            set;
        }

        public System.Nullable<System.Int16> Parse_state
        {
            get;
            set;
        }

        /// <summary>
        /// Raw download blob, read by the file export and by BuildDddFilename.
        /// </summary>
        public System.Byte[] Data
        {
            get;
            set;
        }

        public System.String Source_id
        {
            get;
            set;
        }

        public System.Nullable<System.Int64> Initial_group
        {
            get;
            set;
        }

        public System.Byte[] Techdata
        {
            get;
            set;
        }

        public System.Nullable<System.Int16> Parse_version
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so a NULL generation column reads as 0.
        /// </summary>
        public System.Byte Generation
        {
            get;
            set;
        }
        /// <summary>
        /// Looks columns up by name, so the select order does not matter. GetOrdinal falls back to
        /// a case-insensitive match, which lets mixed-case names such as Collection_dtime resolve.
        /// NULL columns are skipped, leaving nullable properties null and Ix_reference and
        /// Generation at 0.
        /// </summary>
        public ReferenceItem Fill(SqlDataReader dr)
        {

            Int32 ordinal = dr.GetOrdinal("ix_reference");
            if (!dr.IsDBNull(ordinal))
            {
                // The casts unbox the exact CLR types SqlClient returns. ix_reference must be
                // bigint, the Int16 fields smallint and generation tinyint; any other column type
                // throws InvalidCastException.
                this.Ix_reference = (Int64)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("reftype");
            if (!dr.IsDBNull(ordinal))
            {
                this.Reftype = (Int16)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("firstdtime");
            if (!dr.IsDBNull(ordinal))
            {
                this.Firstdtime = (DateTime)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("lastdtime");
            if (!dr.IsDBNull(ordinal))
            {
                this.Lastdtime = (DateTime)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("Collection_dtime");
            if (!dr.IsDBNull(ordinal))
            {
                this.Collection_dtime = (DateTime)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("Validation_dtime");
            if (!dr.IsDBNull(ordinal))
            {
                this.Validation_dtime = (DateTime)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("Validation_state");
            if (!dr.IsDBNull(ordinal))
            {
                this.Validation_state = (Int16)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("parse_state");
            if (!dr.IsDBNull(ordinal))
            {
                this.Parse_state = (Int16)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("data");
            if (!dr.IsDBNull(ordinal))
            {
                this.Data = (Byte[])dr[ordinal];
            }
            ordinal = dr.GetOrdinal("source_id");
            if (!dr.IsDBNull(ordinal))
            {
                this.Source_id = (String)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("initial_group");
            if (!dr.IsDBNull(ordinal))
            {
                this.Initial_group = (Int64)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("techdata");
            if (!dr.IsDBNull(ordinal))
            {
                this.Techdata = (Byte[])dr[ordinal];
            }
            ordinal = dr.GetOrdinal("parse_version");
            if (!dr.IsDBNull(ordinal))
            {
                this.Parse_version = (Int16)dr[ordinal];
            }
            ordinal = dr.GetOrdinal("generation");
            if (!dr.IsDBNull(ordinal))
            {
                this.Generation = (Byte)dr[ordinal];
            }
            return this;
        }
        /// <summary>
        /// Reads every row into memory before returning. The command's connection must already be
        /// open and is left open.
        /// </summary>
        public static List<ReferenceItem> Read(SqlCommand command)
        {
            List<ReferenceItem> res = new List<ReferenceItem>();
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    res.Add(new ReferenceItem().Fill(reader));
                }
                reader.Close();
            }
            return res;
        }



        /// <summary>
        /// Binds one parameter per SQLINSERT placeholder. The two binary columns go through AddBin
        /// instead of Addnullable.
        /// </summary>
        public void AddParm(SqlCommand command)
        {
            DbBaseItem.Addnullable(command, "@ix_reference", this.Ix_reference);
            DbBaseItem.Addnullable(command, "@reftype", this.Reftype);
            DbBaseItem.Addnullable(command, "@firstdtime", this.Firstdtime);
            DbBaseItem.Addnullable(command, "@lastdtime", this.Lastdtime);
            DbBaseItem.Addnullable(command, "@collection_dtime", this.Collection_dtime);
            DbBaseItem.Addnullable(command, "@validation_dtime", this.Validation_dtime);
            DbBaseItem.Addnullable(command, "@validation_state", this.Validation_state);
            DbBaseItem.Addnullable(command, "@parse_state", this.Parse_state);
            DbBaseItem.AddBin(command, "@data", this.Data);
            DbBaseItem.Addnullable(command, "@source_id", this.Source_id);
            DbBaseItem.Addnullable(command, "@initial_group", this.Initial_group);
            DbBaseItem.AddBin(command, "@techdata", this.Techdata);
            DbBaseItem.Addnullable(command, "@parse_version", this.Parse_version);
            DbBaseItem.Addnullable(command, "@generation", this.Generation);

        }

        /// <summary>
        /// Orders by Ix_reference alone. A null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(ReferenceItem other)
        {
            return this.Ix_reference.CompareTo(other.Ix_reference);
        }

    }
}
