/*
 * Handles the identifications tied to an event source in t_evntsources_ids, for both export and
 * import onto a vehicle. ReadAll loads every identification of one event source and, through
 * AddDependent, its references and an optional export. On import, StoreIfNotExist rebinds the item
 * to a new vehicle and looks up an existing row by Ix_identification. It then inserts the row,
 * moves it with Move, or only logs, and confirms each write in the import log inside the same
 * transaction. The static helpers split an identification into nation, code page and plate text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.IO;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class Evntsources_idItem : DbBaseItem, IComparable<Evntsources_idItem>
    {
        #region tables
        public const string SQLSELECT = @"SELECT
             [eventsource]
             ,[ix_identification]
             ,[validfrom]
             ,[validuntil]
             ,[comment]
             ,[hasref]
         from t_evntsources_ids";

        public const string SQLINSERT = @"INSERT INTO [t_evntsources_ids] (
             [eventsource]
             ,[ix_identification]
             ,[validfrom]
             ,[validuntil]
             ,[comment]
             ,[hasref]
         ) VALUES (
             @eventsource
             ,@ix_identification
             ,@validfrom
             ,@validuntil
             ,@comment
             ,@hasref
         );";

        public Evntsources_idItem()
        { }
	    #endregion

        #region properties

	    /// <summary>
	    /// Holds the owning event source id; StoreIfNotExist overwrites it with the new vehicle's
	    /// Ix_vehicle.
	    /// </summary>
	    public long Eventsource { get; set; }
	    /// <summary>
	    /// This is either a text starting with TACHODISCS or a string whose characters carry raw
	    /// bytes. In the second case byte 0 is the nation, byte 1 is the code page and the rest is
	    /// the plate, as decoded by the helpers below.
	    /// </summary>
	    public String Ix_identification { get; set; }
	    public DateTime? Validfrom { get; set; }
	    public DateTime? Validuntil { get; set; }
	    public String Comment { get; set; }
	    public int? Hasref { get; set; }


        #endregion

	    #region operations

        public Evntsources_idItem Fill(SqlDataReader dr)
        {
	        if (!dr.IsDBNull(0)) { Eventsource= (long)dr[0]; }
	        if (!dr.IsDBNull(1)) { Ix_identification= (String)dr[1]; }
	        if (!dr.IsDBNull(2)) { Validfrom= (DateTime?)dr[2]; }
	        if (!dr.IsDBNull(3)) { Validuntil= (DateTime?)dr[3]; }
	        if (!dr.IsDBNull(4)) { Comment= (String)dr[4]; }
	        if (!dr.IsDBNull(5)) { Hasref= (int?)dr[5]; }
            return this;
        }

        public static List<Evntsources_idItem> Read(SqlCommand command)
        {
            var result = new List<Evntsources_idItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(new Evntsources_idItem().Fill(dr));
                }
                dr.Close();
            }
            return result;
        }
        public void AddParm(SqlCommand command)
        {
	        Addnullable(command, "@eventsource", Eventsource);
	        Addnullable(command, "@ix_identification", Ix_identification);
	        Addnullable(command, "@validfrom", Validfrom);
	        Addnullable(command, "@validuntil", Validuntil);
	        Addnullable(command, "@comment", Comment);
	        Addnullable(command, "@hasref", Hasref);

        }


        /// <summary>
        /// Filled by AddDependent; StoreIfNotExist replaces null with an empty list before using
        /// it.
        /// </summary>
        public List<ReferenceItem> References { get; set; }


        /// <summary>
        /// Opens the connection if needed, reads all identification rows of the given event source,
        /// then loads each row's dependents. The id is formatted into the SQL text. The connection
        /// is closed at the end whoever opened it, and a null dddExportPath skips the export.
        /// </summary>
        internal static List<Evntsources_idItem> ReadAll(SqlConnection connection, long evntsource, SqlSelector sel, string dddExportPath)
        {
            var sql = @"SELECT
             [eventsource]
             ,[ix_identification]
             ,[validfrom]
             ,[validuntil]
             ,[comment]
             ,[hasref]
         from t_evntsources_ids where eventsource = " + evntsource.ToString();
            if (connection.State == System.Data.ConnectionState.Closed) { connection.Open(); }
            var result = Read(new SqlCommand(sql, connection) { CommandTimeout = 7200 });
            foreach (var item in result)
            {
                item.AddDependent(connection, sel, dddExportPath);
            }
            connection.Close();
            return result;
        }

        /// <summary>
        /// Replaces References with the non-card references read for this identification. When
        /// dddExportPath is set, it also calls ReferenceItem.ExportVu with that path. Returns this
        /// so calls can be chained.
        /// </summary>
        internal Evntsources_idItem AddDependent(SqlConnection connection, SqlSelector sel, string dddExportPath)
        {
            References = ReferenceItem.ReadNonCardFromEventsource(connection, Ix_identification, sel);
            if (dddExportPath != null)
            {
                ReferenceItem.ExportVu(connection, Ix_identification, sel, dddExportPath);
            }
            return this;  // return The Generic , even tho just Referencies are added
        }

        /// <summary>
        /// Returns true only when a new row was inserted. It returns false when the identification
        /// already exists on this vehicle. It also returns false when the identification exists on
        /// another vehicle, whether that row was moved here or left in place with a warning.
        /// </summary>
        internal bool StoreIfNotExist(SqlConnection connection, VehicleItem newVehicle, string filename, ImportLog ilog, bool moveExistingToNewVehicle)
        {
            // Remove comment , if it was stored between export and import . The ItemComment is stored elsewhere
            Comment = $"IMPORT;{Eventsource};{Path.GetFileName(filename)};{DateTime.Now.ToString()}";
            // Comment is built before this assignment, so it records the exported event source id,
            // not the new one. For example, source 17 from a.xml imported onto vehicle 42 gives
            // Comment "IMPORT;17;a.xml;<now>" and Eventsource 42.
            Eventsource = newVehicle.Ix_vehicle;
            if (References == null)
                References = new List<ReferenceItem>();

            Evntsources_idItem existingIdent;
            // Disc identifications are rebuilt from the new vehicle's id, so each vehicle gets its
            // own TACHODISCS entry and Move is never called for it. Here the lookup only decides
            // whether to insert.
            if (Ix_identification.StartsWith("TACHODISCS"))
            {
                Ix_identification = "TACHODISCS" + IxIdentificationPrefixes.FormatIxIdentification(Eventsource);
                existingIdent = Read(connection, Ix_identification);
                Lg.Info(" Tachoscheibeneintrag für {0}, {1} {2}", Export.CleanFileName(newVehicle.Id_plate), Export.CleanFileName(Ix_identificationText), existingIdent == null ? "" : " existiert bereits");

            }
            else
            {
                // The lookup is by Ix_identification alone, so a match may belong to any event
                // source.
                existingIdent = Read(connection, Ix_identification);
                Lg.Info2(" Tachograf {0} {1}", Export.CleanFileName(Ix_identificationText), existingIdent == null ? "" : " existiert bereits");
                // A match on a different event source takes one of three branches. The row is
                // moved when moveExistingToNewVehicle is set. Otherwise a warning says the owner
                // id has no vehicle row, or a warning names the other vehicle.
                if (existingIdent != null && existingIdent.Eventsource != Eventsource)
                {
                    var oldVehicle = VehicleItem.Read(connection, existingIdent.Eventsource);
                    if (moveExistingToNewVehicle)
                    {
                        Move(connection, Ix_identification, newVehicle, oldVehicle, ilog);
                    }
                    else if (oldVehicle == null)
                    {
                        Lg.Warning(" Kennzeichen {0} ist bereits mit id: {1} vorhanden aber keinem Fahrzeug zugeteilt ",
                            Export.CleanFileName(Ix_identificationText), existingIdent.Eventsource);
                    }
                    else
                    {
                        Lg.Warning(" Kennzeichen {0} ist bereits dem bestehenden Fahrzeug {1} id:{2} zugeteilt ",
                            Export.CleanFileName(Ix_identificationText),
                            Export.CleanFileName(" ", oldVehicle.Fullpath, oldVehicle.Label, oldVehicle.Id_plate, oldVehicle.Id_chassi),
                            oldVehicle.Ix_vehicle,
                            References.Count);
                    }
                    // Nothing is inserted in this case, even after a Move.
                    return false;
                }
            }

            var stored = false;

            // already in identification ?
            if (existingIdent == null)
            {
                // The insert, the log confirmation and the commit share one transaction. If
                // Confirm throws, the transaction is disposed uncommitted and no row remains. The
                // connection is closed in finally.
                var sql = SQLINSERT;
                if (connection.State == System.Data.ConnectionState.Closed) { connection.Open(); }
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    using (var command = new SqlCommand(sql, connection, transaction))
                    {
                        AddParm(command);
                        command.ExecuteScalar();
                        // Records the count one above ilog.Stored inside the same transaction.
                        ilog.Confirm(connection, ilog.Stored + 1, transaction);
                        transaction.Commit();
                    }
                }
                finally
                {
                    connection.Close();
                }
                stored = true;
            }
            return stored;
        }
        #endregion

        /// <summary>
        /// Fetches the first row with exactly this ix_identification, or null if there is none. The
        /// value is passed as a parameter. The connection is opened if closed and closed
        /// afterwards.
        /// </summary>
        internal static Evntsources_idItem Read(SqlConnection connection, string id)
        {
            var result = default(Evntsources_idItem);
            var sql = @"SELECT
             [eventsource]
             ,[ix_identification]
             ,[validfrom]
             ,[validuntil]
             ,[comment]
             ,[hasref]
         from t_evntsources_ids where ix_identification = @ix_identification";
            if (connection.State == System.Data.ConnectionState.Closed) { connection.Open(); }
            using (var command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 7200;
                DbBaseItem.Addnullable(command, "@ix_identification", id);

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read()) { result = new Evntsources_idItem().Fill(dr); }
                    dr.Close();
                }
            }
            connection.Close();
            return result;
        }

        /// <summary>
        /// Reassigns the identification row to newVehicle; the result tells whether the update
        /// touched a row. When the old vehicle exists, a group id is allocated first, outside the
        /// transaction. Inside one transaction the row is then updated and
        /// LinkVehicleToGroupIfNotExists gets the old vehicle's Groupid and the new id. A note with
        /// the identification text and the new vehicle's label is added to the old vehicle, and the
        /// log is confirmed.
        /// </summary>
        private static bool Move(SqlConnection connection, string id, VehicleItem newVehicle, VehicleItem oldVehicle, ImportLog ilog)
        {
            var result = false;
            if (connection.State == System.Data.ConnectionState.Closed) { connection.Open(); }
            // -1 means no group id was allocated. It is only passed on when oldVehicle is not
            // null, in which case it has been replaced.
            var newGroupId = -1L;
            if (oldVehicle != null)
            {
                newGroupId = Factories.LoaderHelpers.AllocateIds(Factories.AllocateIdTable.TVehicleGroup, 1, connection, null);
            }
            string sql = @"UPDATE [t_evntsources_ids] set [eventsource] = @eventsource where ix_identification = @ix_identification";

            using (var transaction = connection.BeginTransaction())
            {
                using (var command = new SqlCommand(sql, connection, transaction))
                {
                    DbBaseItem.Addnullable(command, "@ix_identification", id);
                    DbBaseItem.Addnullable(command, "@eventsource", newVehicle.Ix_vehicle);
                    result = command.ExecuteNonQuery() > 0;
                    if (oldVehicle != null)
                    {
                        VehicleItem.LinkVehicleToGroupIfNotExists(command, newVehicle, oldVehicle.Groupid.Value, newGroupId);
                        VehicleItem.AddCommentToVehicle(command, oldVehicle.Ix_vehicle,
                            "Import " + DateTime.Now.ToShortDateString() + ": " + ToIdentificationText(id)
                            + " in " + newVehicle.Label);
                    }
                    ilog.Confirm(connection, ilog.Stored + 1, transaction);
                    transaction.Commit();
                    transaction.Dispose();
                    command.Dispose();
                }
            }
            connection.Close();
            return result;
        }

        internal string Ix_identificationText
        {
            get { return ToIdentificationText(Ix_identification); }
        }
        /// <summary>
        /// Disc identifications are returned unchanged. Other identifications are turned back into
        /// bytes with the code page 0 encoding and shown as "plate (nation)".
        /// </summary>
        internal static string ToIdentificationText(string ix_identification)
        {
            if (ix_identification.StartsWith("TACHODISCS"))
            {
                return ix_identification;
            }
            else
            {
                return ToIdentificationText(Encoding.GetEncoding(0).GetBytes(ix_identification));
            }
        }

        /// <summary>
        /// The nation part comes from the NationNumeric value's ToString through string.Format.
        /// </summary>
        internal static string ToIdentificationText(byte[] ix_identification)
        {
            return string.Format("{0} ({1})",
                IdentificationPlate(ix_identification),
                IdentificationNation(ix_identification));
        }

        /// <summary>
        /// Byte 0 is cast to NationNumeric; an empty array gives 0.
        /// </summary>
        internal static NationNumeric IdentificationNation(byte[] ix_identification)
        {
            return (NationNumeric)(byte)(ix_identification.Length > 0 ? ix_identification[0] : 0x00);

        }
        /// <summary>
        /// Byte 1 selects the plate's code page; arrays shorter than two bytes give 0.
        /// </summary>
        internal static byte IdentificationCodepage(byte[] ix_identification)
        {
            return ix_identification.Length > 1 ? ix_identification[1] : (byte)0;
        }
        internal static string IdentificationPlate(string ix_identification)
        {
            return IdentificationPlate(Encoding.GetEncoding(0).GetBytes(ix_identification));
        }
        /// <summary>
        /// Arrays of up to two bytes are decoded whole with Encoding.Default. Longer arrays skip
        /// the two header bytes and decode the rest with the code page's encoding. For example, a
        /// 7-byte array yields a plate decoded from bytes 2 through 6.
        /// </summary>
        internal static string IdentificationPlate(byte[] ix_identification)
        {
            if (ix_identification.Length <= 2)
            {
                // Identifikation ohne Codepage, z.B. für Tachoscheiben
                return System.Text.Encoding.Default.GetString(ix_identification);
            }
            else
            {
                return CommonTypes.EncodingOf(IdentificationCodepage(ix_identification)).GetString(ix_identification, 2, ix_identification.Length - 2);
            }

        }

        public override string ToString()
        {
            return string.Format("evntsources_ids {0} {1} {2}", Ix_identificationText, Validfrom, Validuntil);
        }


        /// <summary>
        /// Orders by Ix_identification using string.CompareTo, which is culture-sensitive, so sort
        /// order follows the current culture. Both items need a non-null Ix_identification, and
        /// other must not be null.
        /// </summary>
        public int CompareTo(Evntsources_idItem other)
        {
            return Ix_identification.CompareTo(other.Ix_identification);
        }
    }
}
