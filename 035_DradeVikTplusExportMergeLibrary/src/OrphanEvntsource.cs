/*
 * Handles event-source ids that appear in the exported data without a matching vehicle, together
 * with their identification entries. ReadOrphans collects them through the selector's orphan query
 * and loads each one's identifications. StoreIfNotExist maps each orphan to a local id via
 * ImportLog, inserts a placeholder event-source row once, and stores the identifications, reading
 * the log's Stored value to skip work a previous run finished.
 */
using DradeVik.Tplus.ExportMergeLibrary.TableClasses;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    [Serializable]
    public class OrphanEvntsource
    {
        [NonSerialized]
        private Log log;
        /// <summary>
        /// The log field is not serialized, so the log is created on first use, including after
        /// deserialization.
        /// </summary>
        protected Log Lg
        {
            get
            {
                if (log == null)
                {
                    log = new Log(this);
                }
                return log;
            }
        }
        public long Ix_eventsource { get; set; }
        public List<Evntsources_idItem> Evntsources_ids { get; set; }

        /// <summary>
        /// Collects every orphan id before loading identifications, because the reader must be
        /// closed before further commands run on the same connection. A NULL id leaves
        /// Ix_eventsource at 0. The connection is closed on return.
        /// </summary>
        internal static List<OrphanEvntsource> ReadOrphans(
            SqlConnection connection, SqlSelector sel, string dddExportPath)
        {
            string cmdTxt = sel.OrphanEventsources();
            List<OrphanEvntsource> rtn = new List<OrphanEvntsource>();
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }

            using (SqlCommand stmt = new SqlCommand(cmdTxt, connection))
            {
                stmt.CommandTimeout = 7200;
                using (SqlDataReader r = stmt.ExecuteReader())
                {
                    while (r.Read())
                    {
                        OrphanEvntsource orphan = new OrphanEvntsource();

                        if (!r.IsDBNull(0)) { orphan.Ix_eventsource = (Int64)r[0]; }

                        rtn.Add(orphan);
                    }
                    r.Close();
                }

            }
            foreach (OrphanEvntsource orphan in rtn)
            {
                orphan.Evntsources_ids = Evntsources_idItem.ReadAll(
                    connection, orphan.Ix_eventsource, sel, dddExportPath );
            }
            connection.Close();
            return rtn;
        }

        internal int StoreIfNotExist(SqlConnection connection, string filename, int sourceId )
        {
            // This text is built before Ix_eventsource is replaced below, so it records the
            // source-side id.
            string txt = "IMPORT;" + Ix_eventsource.ToString() + ";" +
                Path.GetFileName(filename) + ";" + DateTime.Now.ToString();

            ImportLog log = ImportLog.AllocateVehicle(connection, sourceId, Ix_eventsource);
            Ix_eventsource = log.Id_local;

            // A negative marker means the mapping was just allocated and the placeholder row does
            // not exist yet; once the row is inserted, the marker becomes 100.
            if (log.Stored < 0)
            {
                string cmdTxt = @"INSERT INTO [t_evntsources] ([ix_eventsource],[etype],[ename]) 
                                VALUES ( " + Ix_eventsource.ToString()
                                + ", 1,'Orphan');";

                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                using (SqlCommand stmt = new SqlCommand(cmdTxt, connection))
                {
                    stmt.CommandTimeout = 7200;
                    stmt.ExecuteNonQuery();
                }
                Lg.Info(" Dummy Kennzeichen / Scheiben mit neuer id: {0} gespeichert", Ix_eventsource);
                log.Confirm(connection, 100);
            }

            int add = 0;
            // Stored % 100 counts the identifications already handled. Example: marker 100 with
            // three ids gives 0 < 3, so the loop runs and 103 is confirmed; a rerun then sees 3
            // and skips the loop.
            if (log.Stored % 100 < Evntsources_ids.Count)
            {

                log.Stored -= log.Stored % 100;
                foreach (Evntsources_idItem veh in Evntsources_ids)
                {
                    VehicleItem v = new VehicleItem();
                    v.Ix_vehicle = Ix_eventsource;
                    v.Label = veh.Ix_identificationText;
                    v.Id_plate = veh.Ix_identification;
                    v.Comment = txt;
                    v.Id_chassi = "-";
                    v.Fullpath = "-";

                    // add counts only the entries that the call reports as newly stored.
                    if (veh.StoreIfNotExist(connection, v, filename, log, false))
                    {
                        add++;
                    }
                }

                Lg.Info("  Dummy Kennzeichen / Scheiben, neue id: {0}, {1} von {2} Kennzeichen / Scheiben hinzugefügt", Ix_eventsource, add, Evntsources_ids.Count);
                // The += updates the property and also passes the new value to Confirm.
                log.Confirm(connection, log.Stored += Evntsources_ids.Count);
            }

            connection.Close();
            return add;
        }

    }
}
