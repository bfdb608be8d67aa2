/*
 * Handles rows of t_actuators_ids, which tie an identification string to an actuator key; on
 * import that key is set from DriverItem.Ix_driver. On export, ReadAll loads every row for one
 * actuator, and AddDependent attaches each row's references and can also write card files. On
 * import, StoreIfNotExist gives the row to the new driver. It then inserts the row, leaves an
 * existing row in place or moves it away from another driver, and stores each reference. Most
 * helpers open the connection when it is closed and close it again before they return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DradeVik.Tplus.Factories;
using TachoPlus.Parser;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class Actuators_idItem : DbBaseItem, IComparable<Actuators_idItem>
    {
        public const string SQLSELECT = @"SELECT
             [actuator]
             ,[ix_identification]
             ,[id_name]
             ,[validfrom]
             ,[validuntil]
             ,[barredsince]
             ,[comment]
         from t_actuators_ids";
        public const string SQLINSERT = @"INSERT INTO [t_actuators_ids] (
             [actuator]
             ,[ix_identification]
             ,[id_name]
             ,[validfrom]
             ,[validuntil]
             ,[barredsince]
             ,[comment]
         ) VALUES (
             @actuator
             ,@ix_identification
             ,@id_name
             ,@validfrom
             ,@validuntil
             ,@barredsince
             ,@comment
         );";
        public Actuators_idItem()
        {
        }
        public Int64 Actuator { get; set; }
        public String Ix_identification { get; set; }
        public String Id_name { get; set; }
        public DateTime? Validfrom { get; set; }
        public DateTime? Validuntil { get; set; }
        public DateTime? Barredsince { get; set; }
        public String Comment { get; set; }

        /// <summary>
        /// Columns are read by position in SQLSELECT order. A NULL column leaves the property at
        /// its default, so Actuator stays 0 and the strings stay null.
        /// </summary>
        public Actuators_idItem Fill(SqlDataReader dr)
        {
            if (!dr.IsDBNull(0)) Actuator = (Int64)dr[0];
            if (!dr.IsDBNull(1)) Ix_identification = (String)dr[1];
            if (!dr.IsDBNull(2)) Id_name = (String)dr[2];
            if (!dr.IsDBNull(3)) Validfrom = (DateTime?)dr[3];
            if (!dr.IsDBNull(4)) Validuntil = (DateTime?)dr[4];
            if (!dr.IsDBNull(5)) Barredsince = (DateTime?)dr[5];
            if (!dr.IsDBNull(6)) Comment = (String)dr[6];
            return this;
        }
        /// <summary>
        /// A query with no rows gives an empty list.
        /// </summary>
        public static List<Actuators_idItem> Read(SqlCommand command)
        {
            var res = new List<Actuators_idItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    res.Add(new Actuators_idItem().Fill(dr));
                }
                dr.Close();
            }
            return res;
        }
        public void AddParm(SqlCommand command)
        {
            Addnullable(command, "@actuator", Actuator);
            Addnullable(command, "@ix_identification", Ix_identification);
            Addnullable(command, "@id_name", Id_name);
            Addnullable(command, "@validfrom", Validfrom);
            Addnullable(command, "@validuntil", Validuntil);
            Addnullable(command, "@barredsince", Barredsince);
            Addnullable(command, "@comment", Comment);
        }
        /// <summary>
        /// Only AddDependent fills this list. StoreIfNotExist iterates it, so it must be set before
        /// that method is called.
        /// </summary>
        public List<ReferenceItem> References { get; set; }

        #region Read all from Actuator
        /// <summary>
        /// All rows are read and the reader is closed before AddDependent runs its own queries on
        /// the same connection. The connection is closed at the end.
        /// </summary>
        static internal List<Actuators_idItem> ReadAll(SqlConnection connection, long actuator, SqlSelector sel, string dddExportPath)
        {
            var cmd = SQLSELECT + " where actuator = " + actuator.ToString();
            if (connection.State == System.Data.ConnectionState.Closed)
                connection.Open();
            var comm = new SqlCommand(cmd, connection) { CommandTimeout = 7200 };
            var res = Actuators_idItem.Read(comm);
            foreach (var item in res) { item.AddDependent(connection, sel, dddExportPath); }
            connection.Close();
            return res;
        }
        /// <summary>
        /// A null dddExportPath loads only the references. Otherwise the card data for this
        /// identification is also exported to that path under Id_name.
        /// </summary>
        internal Actuators_idItem AddDependent(SqlConnection connection, SqlSelector sel, string dddExportPath)
        {
            References = ReferenceItem.ReadNonCardFromActuator(connection, Ix_identification, sel);
            if (dddExportPath != null)
            {
                ReferenceItem.ExportCard(connection, Ix_identification, sel, dddExportPath, Id_name);
            }

            return this;
        }
        #endregion
        #region store if not exist
        /// <summary>
        /// Imports this identification for newDriver and returns true only when a new row was
        /// inserted.
        /// </summary>
        internal bool StoreIfNotExist(SqlConnection connection, DriverItem newDriver, string filename, ImportLog ilog, Import.Mode mode, ExportInfo deleteInfo)
        {
            // This must run before Actuator is overwritten on the next line, because it records
            // the actuator key from the source data together with the file name and the time.
            Comment = "IMPORT;" + Actuator.ToString() + ";" + Path.GetFileName(filename) + ";" + DateTime.Now.ToString();
            Actuator = newDriver.Ix_driver;
            Actuators_idItem exi;
            // Identifications starting with TACHODISCS are rebuilt from the new driver key. Each
            // driver gets its own such entry, which is only looked up and never moved.
            if (Ix_identification.StartsWith("TACHODISCS"))
            {
                Ix_identification = "TACHODISCS" + IxIdentificationPrefixes.FormatIxIdentification(Actuator);
                exi = Actuators_idItem.Read(connection, Ix_identification);
            }
            else
            {
                // If another actuator owns an existing row, the mode decides what happens. With
                // GrabDependent, a new driver-group id is allocated and the row is moved to the
                // new driver. Otherwise a warning is logged, naming the reference count when there
                // are references, and the row stays with its owner. Nothing is done if the owner's
                // driver row cannot be read.
                exi = Actuators_idItem.Read(connection, Ix_identification);
                if (exi != null)
                {
                    if (exi.Actuator != this.Actuator)
                    {
                        var exd = DriverItem.Read(connection, exi.Actuator, false);
                        if (exd != null)
                        {
                            if (Import.HasModeFlag(mode, Import.Mode.GrabDependent))
                            {
                                Int64 ixdriverGroup = LoaderHelpers.AllocateIds(AllocateIdTable.TDriverGroup, 1, connection, null);
                                Move(connection, Ix_identification, newDriver, exd, ilog, ixdriverGroup);
                            }
                            else
                            {
                                if (References.Count < 1)
                                {
                                    Lg.Warning("   Fahrer {0} {1}: Fahrerkarte {2} {3} ist bereits dem bestehenden Fahrer {4} {5} zugeteilt", newDriver.Surname, newDriver.Fname, Id_name, Export.CleanFileName(Ix_identification), Export.CleanFileName(" ", exd.Fullpath, exd.Fname, exd.Surname), exd.Date_b.HasValue ? exd.Date_b.Value.ToShortDateString() : "");
                                }
                                else
                                {
                                    Lg.Warning("   Fahrer {0} {1}: Fahrerkarte {2} {3} ist bereits dem bestehenden Fahrer {4} {5} zugeteilt, {6} Korrekturen werden zum bestehenden Fahrer importiert.", newDriver.Surname, newDriver.Fname, Id_name, Export.CleanFileName(Ix_identification), Export.CleanFileName(" ", exd.Fullpath, exd.Fname, exd.Surname), exd.Date_b.HasValue ? exd.Date_b.Value.ToShortDateString() : "", References.Count);
                                }
                            }
                        }
                    }
                }
            }
            var imported = false;
            // A row is inserted only when none exists for this identification. The insert and the
            // import-log confirmation share one transaction, so both commit or, if anything throws
            // before Commit, both roll back when the transaction is disposed.
            if (exi == null)
            {
                //store actuator into database
                string cmd = Actuators_idItem.SQLINSERT;
                if (connection.State == System.Data.ConnectionState.Closed)
                    connection.Open();
                try
                {
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    using (SqlCommand comm = new SqlCommand(cmd, connection, transaction))
                    {
                        this.AddParm(comm);
                        object res = comm.ExecuteScalar();
                        ilog.Confirm(connection, ilog.Stored + 1, transaction);
                        transaction.Commit();
                    }
                }
                finally
                {
                    connection.Close();
                }
                imported = true;
                Lg.Info(" Fahrerkarte/Tachoscheibe {0}, {1} hinzugefügt", Id_name, Export.CleanFileName(Ix_identification));
            }
            Lg.Info(" {0} {1}, {2} {3}", Ix_identification.StartsWith("TACHODISCS") ? "Tachoscheibeneintrag" : "Fahrerkarte", Id_name, Export.CleanFileName(Ix_identification), exi == null ? "hinzugefügt" : " existiert bereits");
            int nDocImported = 0;
            // The actuator key is passed on only with OverwriteLocalData and no deleteInfo;
            // otherwise -1 is passed. For example, with that flag, deleteInfo null and Actuator
            // 42, each reference gets 42; with deleteInfo set, each gets -1.
            long ixdriver = Import.HasModeFlag(mode, Import.Mode.OverwriteLocalData) && deleteInfo == null ? Actuator : -1;
            // Every reference is offered for storage, whether or not the identification row was
            // just inserted. The return value reflects only the identification insert.
            foreach (var item in References)
            {
                if (item.StoreIfNotExistInHistory(connection, Ix_identification, filename, ilog, ixdriver))
                    nDocImported++;
            }
            return imported;
        }

        /// <summary>
        /// Uses a parameter for the identification and returns the first matching row, or null. The
        /// connection is closed afterwards even if it was open on entry.
        /// </summary>
        internal static Actuators_idItem Read(SqlConnection connection, string id)
        {
            Actuators_idItem item = null;
            if (connection.State == System.Data.ConnectionState.Closed)
                connection.Open();
            string cmd = SQLSELECT + " where ix_identification = @ix_identification";
            var command = new SqlCommand(cmd, connection) { CommandTimeout = 7200 };
            Addnullable(command, "@ix_identification", id);
            using (SqlDataReader dr = command.ExecuteReader())
            {
                if (dr.Read())
                {
                    item = new Actuators_idItem().Fill(dr);
                }
                dr.Close();
            }
            connection.Close();
            return item;
        }
        /// <summary>
        /// Gives the identification row to newDriver inside one transaction. When oldDriver is
        /// given, the new driver is linked to the old driver's group through the preallocated
        /// ixDriverGroup, which requires oldDriver.Groupid to have a value, and a comment is added
        /// to the old driver. The log confirmation shares the transaction. Returns true if the
        /// UPDATE changed at least one row.
        /// </summary>
        static bool Move(SqlConnection connection, string id, DriverItem newDriver, DriverItem oldDriver, ImportLog ilog, long ixDriverGroup)
        {
            bool res = false;
            string cmd = "UPDATE [t_actuators_ids] set [actuator] = @actuator where ix_identification = @ix_identification";
            // Open is called without a state check, so this method expects a closed connection.
            // StoreIfNotExist reaches it right after Read, which closes the connection.
            connection.Open();
            try
            {
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                using (SqlCommand comm = new SqlCommand(cmd, connection, transaction))
                {
                    Addnullable(comm, "@ix_identification", id);
                    Addnullable(comm, "@actuator", newDriver.Ix_driver);
                    res = (comm.ExecuteNonQuery() > 0);

                    if (oldDriver != null)
                    {
                        DriverItem.LinkDriverToGroupIfNotExists(comm, newDriver, oldDriver.Groupid.Value, ixDriverGroup);
                        DriverItem.AddCommentToDriver(comm, oldDriver.Ix_driver, "Import " + DateTime.Now.ToShortDateString() + ": " + ToIdentificationText(id) + " in " + newDriver.Surname + " " + newDriver.Fname);
                    }
                    ilog.Confirm(connection, ilog.Stored + 1, transaction);
                    transaction.Commit();
                    transaction.Dispose();
                    comm.Dispose();
                }
            }
            }
            finally
            {
                connection.Close();
            }
            return res;
        }

        #endregion
        #region display conversions
        internal string Ix_identificationText { get { return ToIdentificationText(Ix_identification); } }
        internal static string ToIdentificationText(String ix_identification)
        {
            if (ix_identification.StartsWith("TACHODISCS"))
                return ix_identification;
            return ix_identification;
        }
        /// <summary>
        /// The first byte is taken as the nation code and the rest as the text body, giving the
        /// form "body (nation)".
        /// </summary>
        internal static string ToIdentificationText(byte[] ix_identification)
        {
            return String.Format("{0} ({1})", IdentificationBody(ix_identification), IdentificationNation(ix_identification));
        }
        internal static NationNumeric IdentificationNation(byte[] ix_identification)
        {
            return (NationNumeric)ix_identification[0];
        }
        /// <summary>
        /// Drops the first character, where the byte form keeps the nation code. An empty string
        /// throws.
        /// </summary>
        internal static string IdentificationBody(String ix_identification)
        {
            return ix_identification.Substring(1);
        }
        internal static string IdentificationBody(byte[] ix_identification)
        {
            // Decodes from index 1 with the encoding for code page 0. A one-byte array gives an
            // empty body.
            return System.Text.Encoding.GetEncoding(0).GetString(ix_identification, 1, ix_identification.Length - 1);
        }
        #endregion display conversions
        public override string ToString()
        {
            // Shows the identification without its first two characters, then the actuator key,
            // the name and Validfrom in parentheses. An identification shorter than two characters
            // throws.
            return String.Format("actuators_ids {0} {1} {2} ({3})", Ix_identification.Substring(2), Actuator, Id_name, Validfrom, Validuntil);
        }
        /// <summary>
        /// Sorts by a culture-sensitive comparison of Ix_identification; if this item's
        /// identification is null, the call throws.
        /// </summary>
        public int CompareTo(Actuators_idItem other)
        {
            return this.Ix_identification.CompareTo(other.Ix_identification);
        }
    }
}
