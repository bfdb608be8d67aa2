/*
 * Keeps an in-memory list of setting items, each identified by section and name and carrying a
 * kind, a value and deleted and marked flags, and keeps that list in step with the t_settings
 * table and with UTF-16 XML files. Loading from the database or from a file merges rows into the
 * list and records, per kind, which user id and which file path later saves should use. The
 * setters change only memory and flag the item's kind as dirty in _mustSave. SaveAll, SaveAllXml
 * or SaveAlltoDBonly then write every dirty kind and clear its flag. The ...DB methods instead
 * read or write one row at once, and separate helpers list users by role bits and copy one user's
 * rows to others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using DradeVik.Commons;

namespace DradeVik.GlobalSetting
{
    //
    //  Gemischte Einstellungen sind Einstellungen, die für EINEN Benutzer gespeichert aber von anderen lesbar sind
    //  Festgelegte Einstellungen sind Einstellungen die nur für dieses Programm gelten und nur dort gelesen werden können. Sie werden beim Start
    //                                  von T+ Prime geschrieben.

    /// <summary>
    /// Klasse für die Nutzung der Systemeinstellungen
    /// Die Einst. die als "allgemeine Einst." (type=0) gespeichert wurden sind in diesem Benutzerobjekt gelesen.
    /// Einstellungen die als gemischt gekennzeichnet wurden (type>0) sind im jeweils als Benutzer ausgewählten Benutzer
    /// gespeichert und werden aus den gemischten Einstellungen gelesen.
    /// Implementierung:
    ///     GlobalSettings settings = new GlobalSettings();
    ///     settings.LoadFromDatabase(connection, userId, asType);      -- In der Datenbank gespeicherte Einstellungen laden
    ///     settings.LoadFromXML(filepath,asType)                       -- In einer Datei gespeicherte Einstellungen laden
    /// Auslesen von Einstellungen in beliebiger Form:
    ///     settings.GetParam(name, value);                             -- Einstellung auslesen
    ///     settings.GetParam(section, name, value);                    -- Einstellung auslesen
    ///     settings.SetParam(name, value);                             -- Einstellung setzen (löst nicht das Speichern aus !)
    ///     settings.SetParam(section ,name, value);                     -- Einstellung setzen (löst nicht das Speichern aus !)
    ///     settings.SetParam(section ,name, type, value);               -- Einstellung setzen (löst nicht das Speichern aus !)
    ///     settings.GetSectionParamO(section);                         -- Holt alle Einstellungen eines Abschnittes
    /// Auslesen von Einstellungen direkt aus der Datenbank:
    ///     settings.GetParamDB(conn, section, name, type, value);
    ///     settings.SetParamDB(conn, section, name, type, value);
    /// Einstellungen speichern und löschen der Einstellungen
    ///     settings.SaveAll(connection, saveIntoDb);                   -- Speichern der geänderten Einstellungen
    ///     settings.DeleteSectionLocal(section);                       -- Einstellungen für einen Abschnitt das im Speicher vorliegen löschen
    ///     settings.DeleteSectionDB(section);                          -- Einstellungen für einen Abschnitt in der Datenbank löschen
    ///     settings.DeleteParamLocal(section,name);                    -- Einstellungen für einen Abschnitt das im Speicher vorliegen löschen
    ///     settings.DeleteParamDB(section,name);                       -- Einstellungen einen Abschnitt in der Datenbank löschen
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// ix_user under which rows of the Global kind are stored and read. Loads, saves and
        /// single-row access of the Global kind replace the caller's user id with this value.
        /// </summary>
        public const int GlobalUserId = 2;
        /// <summary>
        /// Table name used by the statements built with string.Format; the other statements spell
        /// the same name literally.
        /// </summary>
        private const string settingsTable = "t_settings";
        /// <summary>
        /// Single store for all kinds of settings. Lookups compare section and name
        /// case-insensitively and return the first match in list order.
        /// </summary>
        private List<GlobalSettingItem> _paramList;
        private ProgOptions _progOptions;
        /// <summary>
        /// The three arrays are indexed by the integer value of STypes; only slots 1 to 4 are used
        /// and slot 0 keeps its default. _savePath holds the file path recorded by LoadFromXML, and
        /// an empty string means no file.
        /// </summary>
        private string[] _savePath = new string[5];
        /// <summary>
        /// User id recorded per kind by LoadFromDatabase; -1 means none has been recorded, which
        /// SaveAll counts as a failed database save for that kind.
        /// </summary>
        private long[] _saveUserID = new long[6];
        /// <summary>
        /// Dirty flag per kind, set by the setters and deletes and cleared by the save methods once
        /// that kind has been handled.
        /// </summary>
        private bool[] _mustSave = new bool[5];

        /// <summary>
        /// Section used by the name-only setter when it creates an item; it is static, so changing
        /// it affects every instance.
        /// </summary>
        public static string Defaultsection = "Default";
        /// <summary>
        /// Kind given to items created by the name-only setter and by the section setters that take
        /// no kind; static and shared by all instances.
        /// </summary>
        public static STypes DefaultType = STypes.UserGlobal;

        public GlobalSettings()
        {
            _paramList = new List<GlobalSettingItem>();
            // Prepares slots 1 to 4 as having no file, no save user and nothing to save.
            for (int i = 1; i <= 4; i++)
            {
                _savePath[i] = "";
                _saveUserID[i] = -1;
                _mustSave[i] = false;
            }
            InitProgOptions();
        }

        /// <summary>
        /// Speichern der gemischten Einstellungen in der Datenbank und in einer Datei
        /// </summary>
        /// <param name="dbConnection">Verbindung zur Datenbank</param>
        /// <param name="saveIntoDb">true wenn die Einstellungen in der Datenbank gespeichert werden sollen</param>
        /// <returns>true wenn das Speichern erfolgreich war - false sonst</returns>
        public bool SaveAll(SqlConnection dbConnection, bool saveIntoDb)
        {
            // Each dirty kind is routed by two rules: the file branch handles every kind except
            // Global that has a recorded path, and the database branch handles Global always and
            // the other kinds only when saveIntoDb is set. Example: with saveIntoDb false, a dirty
            // UserGlobal kind with a path is written to its file only; with saveIntoDb true it
            // skips the file and goes to the database.
            bool result = true;
            for (int type = 1; type <= 4; type++)
            {
                // The loop value is cast to STypes, so slot i of the arrays belongs to the kind
                // whose integer value is i.
                STypes sType = (STypes)type;
                if (this._mustSave[type])
                {
                    // XML-Datei muss gespeichert werden
                    if (sType != STypes.Global && this._savePath[type] != "")
                    {
                        // Local and UserLocal keep their file even when saving into the database,
                        // so with saveIntoDb true they are written to both places. The other kinds
                        // skip the file in that case.
                        if (!saveIntoDb || sType == STypes.Local || sType == STypes.UserLocal)
                        {
                            if (this.SaveToXML(this._savePath[type], (STypes)type))
                            {
                                this._mustSave[type] = false;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            // The file is skipped because the database branch below takes this
                            // kind. Clearing the flag here means the outcome for this kind is
                            // reported only through result.
                            this._mustSave[type] = false;
                        }
                    }
                    // Datenbank speichern
                    if (sType == STypes.Global || saveIntoDb)
                    {
                        // A kind with no recorded save user (-1) is not written and makes the
                        // whole call return false. SaveToDatabase itself switches Global to
                        // GlobalUserId, so for that kind only the recorded id being above -1
                        // matters.
                        if (this._saveUserID[type] > -1 && this.SaveToDatabase(dbConnection, this._saveUserID[type], (STypes)type))
                        {
                            this._mustSave[type] = false;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }
            // true only when every attempted file and database write succeeded; kinds that were
            // not dirty do not affect it.
            return result;
        }

        /// <summary>
        /// Speichern der gemischten Einstellungen in einer XML im jeweils auszustellenden Pfad
        /// </summary>
        public bool SaveAllXml()
        {
            // Writes every dirty kind that has a recorded file path, Global included, and never
            // touches the database. Kinds without a path keep their dirty flag.
            bool result = true;
            for (int type = 1; type <= 4; type++)
            {
                if (this._mustSave[type] && !string.IsNullOrEmpty(this._savePath[type]))
                {
                    if (this.SaveToXML(this._savePath[type], (STypes)type))
                    {
                        this._mustSave[type] = false;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Speichern der gemischten Einstellungen in der Datenbank
        /// </summary>
        public bool SaveAlltoDBonly(SqlConnection dbConnection)
        {
            // A kind is written only when it is dirty and also has a recorded save user, and it
            // uses the user id that LoadFromDatabase stored for it as given.
            bool result = true;
            for (int type = 1; type <= 4; type++)
            {
                if (this._mustSave[type] && this._saveUserID[type] > -1)
                {
                    if (this.SaveToDatabase(dbConnection, this._saveUserID[type], (STypes)type))
                    {
                        this._mustSave[type] = false;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Laden der Einstellungen aus einer Datei
        /// </summary>
        /// <param name="filePath">Dateiname incl. Pfad der Einstellungen</param>
        /// <param name="asType">Art der geladenen Einstellungen</param>
        /// <returns>1 wenn das Laden funktioniert hat, 0 wenn die Datei nicht geöffnet werden konnte, -1 bei einem Lesefehler</returns>
        public int LoadFromXML(string filePath, STypes asType)
        {
            GlobalSettingItem par;
            List<GlobalSettingXMLsection> sections = new List<GlobalSettingXMLsection>();
            // The path is recorded before the file is opened, so a missing file still gives this
            // kind a target that the save methods will create later.
            this._savePath[(int)asType] = filePath;
            XmlSerializer xs = new XmlSerializer(sections.GetType());
            StreamReader sr = null;
            try
            {
                // Files are read as UTF-16, matching the encoding SaveToXML writes.
                sr = new StreamReader(filePath, Encoding.Unicode);
            }
            catch { }
            // Any failure to open the file, such as a missing file or directory, is reported only
            // through the return value 0 and leaves the list unchanged.
            if (sr == null)
            {
                return 0; // Ausstieg ohne Fehlermeldung.
            }
            int rc = 1;
            // A malformed file yields -1 before any item is touched, so a broken file never merges
            // part of its content.
            try
            {
                sections = (List<GlobalSettingXMLsection>)xs.Deserialize(sr);
            }
            catch
            {
                rc = -1;
            }
            sr.Close();
            if (rc < 0)
            {
                return rc;
            }
            // Merge rule: an item already in the list takes the file value only when its kind
            // equals asType, and an item of another kind keeps its value. An unknown section/name
            // pair is added as a new item of kind asType holding the raw string.
            foreach (GlobalSettingXMLsection section in sections)
            {
                foreach (GlobalSettingXMLitem item in section.Item)
                {
                    par = this.find(section.Section, item.Name);
                    if (par != null)
                    {
                        if (par.Type == asType)
                        {
                            string itemValue = item.Value;
                            // Parsing order for existing items: case-insensitive true or false
                            // becomes bool. Otherwise text without a dot is tried as long and text
                            // with a dot as double, and anything that fails stays a string.
                            // Examples: "TRUE" gives true and "42" gives 42L. "1e5" has no dot and
                            // fails long parsing, so it stays the string "1e5".
                            if (!TryBool(itemValue, ref par.Value))
                            {
                                long tempLng = long.MinValue;
                                double tempDbl = double.MinValue;
                                bool lngResult = false;
                                bool dblResult = false;
                                if (itemValue.IndexOf(".") < 0)
                                {
                                    lngResult = long.TryParse(itemValue, out tempLng);
                                    if (lngResult)
                                    {
                                        par.Value = tempLng;
                                    }
                                }
                                else
                                {
                                    dblResult = double.TryParse(itemValue, out tempDbl);
                                    if (dblResult)
                                    {
                                        par.Value = tempDbl;
                                    }
                                }
                                if (!dblResult && !lngResult)
                                {
                                    par.Value = itemValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // New items keep the file text unparsed and are not marked, so a later
                        // SaveToDatabase of this kind inserts them if no row exists yet.
                        par = new GlobalSettingItem(section.Section, item.Name, asType, item.Value);
                        this._paramList.Add(par);
                    }
                }
            }
            // A new ProgOptions is created after every merge, in the same way as in the
            // constructor.
            this.InitProgOptions();
            return rc;
        }

        /// <summary>
        /// Methode Versucht einen String in einen Bool umzuwandeln. true wenn es geklappt hat.
        /// </summary>
        private static bool TryBool(string text, ref object result)
        {
            // Only an exact case-insensitive match of "true" or "false" counts. Surrounding spaces
            // or values such as "1" return false and leave result untouched, and bool.Parse
            // accepts the same spellings.
            StringComparer sc = StringComparer.OrdinalIgnoreCase;
            if (sc.Equals(text, "FALSE") || sc.Equals(text, "TRUE"))
            {
                result = bool.Parse(text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Schreibt die angegebenen Einstellungen in eine XML-Datei.
        /// </summary>
        public bool SaveToXML(string filePath, STypes ofType)
        {
            List<GlobalSettingXMLsection> sections = new List<GlobalSettingXMLsection>();
            // Sorting reorders _paramList in place. The loop below opens a new XML section
            // whenever the section differs from the previous written item, so items of one section
            // are gathered into one element only where the sort places them next to each other.
            this._paramList.Sort();
            GlobalSettingXMLsection actSection = null;
            foreach (GlobalSettingItem item in this._paramList)
            {
                // Only items of the requested kind that are not flagged deleted are written, which
                // is how soft deletes disappear from the file.
                if (item.Type == ofType && !item.Deleted)
                {
                    if (actSection == null || actSection.Section != item.Section)
                    {
                        actSection = new GlobalSettingXMLsection();
                    }
                    if (actSection.Section != item.Section)
                    {
                        actSection.Section = item.Section;
                        sections.Add(actSection);
                    }
                    // Values are stored as their ToString text, with null written as an empty
                    // string; LoadFromXML parses this text again.
                    GlobalSettingXMLitem xmlitem = new GlobalSettingXMLitem(item.Name, item.Value == null ? "" : item.Value.ToString());
                    actSection.Item.Add(xmlitem);
                }
            }
            XmlSerializer xs = new XmlSerializer(sections.GetType());
            try
            {
                // The target directory is created first, so a first save to a new location works.
                // The file is overwritten, not appended, in UTF-16.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                StreamWriter sw = new StreamWriter(filePath, false, Encoding.Unicode);
                xs.Serialize(sw, sections);
                sw.Close();
            }
            catch
            {
                // Any I/O or serialization exception turns into false; what happens to the dirty
                // flag is left to the caller.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Laden einer beliebigen Zahl von Parametern aus der Datenbank
        /// </summary>
        /// <param name="dbConnection">Verbindung zur Datenbank</param>
        /// <param name="userId">ID des zu ladenden Benutzers</param>
        /// <param name="asType">Type der zu ladenden Einstellungen (STypes.All = default, STypes.Global(=STypes.Default) STypes.UserLocal = die Einstellungen der Benutzers, STypes.UserGlobal, STypes.Local)</param>
        /// <param name="onlySection">Falls gesetzt wird nur diese Einstellung geladen (optional). Dies geht schneller als das Laden des gesamten Abschnitts über SetUserSettingsListDB</param>
        /// <param name="markSaveUser">Wenn dies auf true gesetzt ist (default), wird der Speicherbenutzer auf Verwendung von userId gesetzt, ansonsten wird er NICHT gesetzt</param>
        public bool LoadFromDatabase(SqlConnection dbConnection, long userId, STypes asType, string onlySection = "", bool markSaveUser = true)
        {
            // Rows are merged into the list first. Recording the save user below does not depend
            // on how many rows were found.
            this.SetUserSettingsListDb(dbConnection, userId, asType, onlySection);

            // All has no slot of its own, so loading All records the user under the Global slot.
            if (asType == STypes.All)
            {
                asType = STypes.Global;
            }

            if (markSaveUser)
            {
                // SaveAll and the single-row methods later use this id for the kind. With
                // markSaveUser false, an id recorded earlier stays in effect.
                this._saveUserID[(int)asType] = userId;
            }

            InitProgOptions();

            return true;
        }

        /// <summary>
        /// LoadFromDB - Settings off current User
        /// To Load Settings from Database in DataReader
        /// </summary>
        public void SetUserSettingsListDb(SqlConnection dbConnection, long userID, STypes asType, string onlySection = "")
        {
            string cmdText;
            GlobalSettingItem existingItem;
            bool withSection = false;
            // All reads every row of the table regardless of user or kind, and new items from it
            // are created with the kind All.
            if (asType == STypes.All)
            {
                cmdText = "SELECT stype,section,name,value FROM t_settings";
            }
            else if (asType == STypes.Global)
            {
                // Global rows always belong to GlobalUserId and are selected with the literal
                // stype 1. The optional section filter exists only in this branch and is passed as
                // a parameter.
                userID = GlobalUserId;
                cmdText = "SELECT stype,section,name,value FROM t_settings WHERE ix_user =" + userID + " and stype=1 ";
                if (onlySection != "")
                {
                    cmdText += " AND section = @onlySection";
                    withSection = true;
                }
            }
            else
            {
                // Other kinds select the given user's rows of exactly that kind; onlySection is
                // not applied here.
                cmdText = "SELECT stype,section,name,value FROM t_settings WHERE ix_user =" + userID + " AND stype=" + (int)asType;
            }
            cmdText += " ORDER BY section,name";
            SqlCommand cmd = new SqlCommand(cmdText, dbConnection);
            if (withSection)
            {
                cmd.Parameters.Add("@onlySection", SqlDbType.VarChar, 100).Value = onlySection ?? "";
            }
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                // Any exception while reading is swallowed, so rows merged before the failure stay
                // in the list and the caller sees no error; the reader is closed either way.
                try
                {
                    while (reader.Read())
                    {
                        // Existing items are updated only when their kind equals asType. Parsing
                        // order: true or false becomes bool, and text that parses as double is
                        // stored as double and then replaced by long if it also parses as long.
                        // Anything else stays a string. Example: "42" ends as 42L and "abc" stays
                        // a string.
                        existingItem = this.find(reader.GetString(1), reader.GetString(2));
                        if (existingItem != null)
                        {
                            if (existingItem.Type == asType)
                            {
                                string str = reader.GetString(3);
                                object outExistingItem = false;
                                if (TryBool(str, ref outExistingItem))
                                {
                                    existingItem.Value = outExistingItem;
                                }
                                else
                                {
                                    double d = 0.0;
                                    if (double.TryParse(str, out d))
                                    {
                                        existingItem.Value = d;
                                        long ld = 0;
                                        if (long.TryParse(str, out ld))
                                        {
                                            existingItem.Value = ld;

                                        }
                                    }
                                    else
                                    {
                                        existingItem.Value = str;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A row with no matching item is added with its raw string and marked,
                            // because it already exists in the table and must not be inserted
                            // again by SaveToDatabase.
                            existingItem = new GlobalSettingItem(reader.GetString(1), reader.GetString(2), asType, reader.GetString(3));
                            existingItem.Marked = true;
                            this._paramList.Add(existingItem);
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Writes all items of one kind for one user. The first query marks every item that has a
        /// row and queues updates and deletes, and a later pass inserts the items that are still
        /// unmarked. All statements are joined into one command with numbered parameters and sent
        /// in batches.
        /// </summary>
        public bool SaveToDatabase(SqlConnection dbConnection, long userID, STypes ofType)
        {
            GlobalSettingItem existingItem;
            List<GlobalSettingItem> changedItems = new List<GlobalSettingItem>();
            List<GlobalSettingItem> deletedItems = new List<GlobalSettingItem>();
            if (ofType == STypes.Global)
            {
                // Global rows live under GlobalUserId whatever user id was passed.
                userID = GlobalUserId;
            }
            string cmdText = "SELECT stype,section,name,value FROM t_settings WHERE ix_user ="
                + userID + " AND stype=" + (int)ofType + " ORDER BY section,name";
            SqlCommand cmd = new SqlCommand(cmdText, dbConnection);
            using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
            {
                while (reader.Read())
                {
                    // For each existing row of this user and kind, the matching item is marked. It
                    // is queued for UPDATE when its ToString text, with null as empty, differs
                    // from the stored text, and for DELETE when it is flagged deleted. A deleted
                    // item with a changed value therefore gets both statements.
                    existingItem = this.find(reader.GetString(1), reader.GetString(2));
                    if (existingItem != null)
                    {
                        existingItem.Marked = true;
                        if ((existingItem.Value == null ? "" : existingItem.Value.ToString()) != reader.GetString(3))
                        {
                            changedItems.Add(existingItem);
                        }
                        if (existingItem.Deleted)
                        {
                            deletedItems.Add(existingItem);
                        }
                    }
                }
                reader.Close();
            }
            // One command object collects all the following statements; paramSuffix numbers each
            // statement's parameters so the statements can share the command.
            cmdText = "";
            int paramSuffix = 1;
            cmd = new SqlCommand(cmdText, dbConnection);
            foreach (GlobalSettingItem item in changedItems)
            {
                // Only items whose own kind is ofType are updated, even though the row lookup
                // above matched by section and name alone.
                if (item.Type == ofType)
                {
                    string updateCommand = "UPDATE t_settings SET stype=" + (int)item.Type +
                        ", Value=@Value" + paramSuffix + " WHERE ix_user =" + userID + " AND section=@section" + paramSuffix + " AND name=@Name" + paramSuffix + ";\n";
                    // Values are sent as ToString text with null as empty, the same text the
                    // comparison above used, so an updated item matches on the next save.
                    cmd.Parameters.Add("@Value" + paramSuffix, SqlDbType.VarChar).Value = item.Value == null ? "" : item.Value.ToString();
                    cmd.Parameters.Add("@Section" + paramSuffix, SqlDbType.VarChar, 100).Value = item.Section;
                    cmd.Parameters.Add("@Name" + paramSuffix, SqlDbType.VarChar, 200).Value = item.Name;
                    cmdText += updateCommand;
                    paramSuffix++;
                    // After 399 statements the batch is executed and reset. With three parameters
                    // per UPDATE or INSERT this is at most 1197 parameters, below SQL Server's
                    // limit of 2100 per request.
                    if (paramSuffix >= 400)
                    {
                        cmd.CommandText = cmdText;
                        cmd.ExecuteNonQuery();
                        paramSuffix = 1;
                        cmd.Parameters.Clear();
                        cmdText = "";
                    }
                }
            }
            // DELETE statements continue the same numbering and batch with two parameters each, so
            // one batch can mix updates and deletes.
            foreach (GlobalSettingItem item in deletedItems)
            {
                if (item.Type == ofType)
                {
                    string deleteCommand = "DELETE FROM t_settings WHERE ix_user ="
                        + userID + " AND section=@section" + paramSuffix + " AND name=@Name" + paramSuffix + ";\n";
                    cmd.Parameters.Add("@Section" + paramSuffix, SqlDbType.VarChar, 100).Value = item.Section;
                    cmd.Parameters.Add("@Name" + paramSuffix, SqlDbType.VarChar, 200).Value = item.Name;
                    cmdText += deleteCommand;
                    paramSuffix++;
                    if (paramSuffix >= 400)
                    {
                        cmd.CommandText = cmdText;
                        cmd.ExecuteNonQuery();
                        paramSuffix = 1;
                        cmd.Parameters.Clear();
                        cmdText = "";
                    }
                }
            }
            // Every unmarked, non-deleted item of this kind is inserted, and the WHERE NOT EXISTS guard on
            // user, section and name keeps an existing row from being duplicated. Example: an item
            // set through SetParam but never loaded from the table is inserted here and then
            // marked, so a second save sends nothing for it.
            foreach (GlobalSettingItem item in this._paramList)
            {
                if (!item.Marked && !item.Deleted && item.Type == ofType)
                {
                    string insertCommand = string.Format(@"INSERT {0}(ix_user,section,name,stype,value)
                                SELECT {1},@Section{2},@Name{3},{4},@Value{5}
                                WHERE NOT EXISTS 
                                    (SELECT 1 FROM {6} AS d
                                    WHERE d.ix_user = {7} AND d.section = @Section{8} AND d.name = @Name{9});", settingsTable, userID, paramSuffix, paramSuffix, (int)item.Type, paramSuffix, settingsTable, userID, paramSuffix, paramSuffix);
                    cmd.Parameters.Add("@Value" + paramSuffix, SqlDbType.VarChar).Value = item.Value == null ? "" : item.Value.ToString();
                    cmd.Parameters.Add("@Section" + paramSuffix, SqlDbType.VarChar, 100).Value = item.Section;
                    cmd.Parameters.Add("@Name" + paramSuffix, SqlDbType.VarChar, 200).Value = item.Name;
                    cmdText += insertCommand;
                    paramSuffix++;
                    if (paramSuffix >= 400)
                    {
                        cmd.CommandText = cmdText;
                        cmd.ExecuteNonQuery();
                        paramSuffix = 1;
                        cmd.Parameters.Clear();
                        cmdText = "";
                    }
                    item.Marked = true;
                }
            }
            // Statements left over from the last partial batch are sent here. An empty cmdText
            // means everything was already sent or there was nothing to write.
            if (cmdText != "")
            {
                cmd.CommandText = cmdText;
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
            }
            return true;
        }

        /// <summary>
        /// Lists users whose role has at least one bit of positiveMaks and no bit of negativeMask,
        /// ordered by login. Example: role 5 (binary 101) with positiveMaks 4 and negativeMask 2 is
        /// listed, but with negativeMask 1 it is not; positiveMaks 0 lists nobody. Labels read
        /// "login (name)", and the 64-bit ix_user is narrowed to int.
        /// </summary>
        public List<UserSelector> GetUsersFromDB(SqlConnection dbConnection, long positiveMaks, long negativeMask)
        {
            string cmdText;
            List<UserSelector> result = new List<UserSelector>();

            UserSelector us;
            long role;
            cmdText = "SELECT ix_user,ulogin,name,role,is_activ FROM t_users order by ulogin";
            SqlCommand cmd = new SqlCommand(cmdText, dbConnection);
            using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.Default))
            {
                while (reader.Read())
                {
                    role = reader.GetInt64(3);
                    if ((role & negativeMask) == 0 && (role & positiveMaks) != 0)
                    {
                        us = new UserSelector(reader.GetString(1) + " (" + reader.GetString(2) + ")", (int)reader.GetInt64(0), reader.GetInt64(3), reader.GetBoolean(4));
                        result.Add(us);
                    }
                }
                reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Kopiert alle Einstellungen von einem Benutzer auf einen anderen.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="userIdOrigin"></param>
        /// <param name="userIdTarget"></param>
        /// <returns></returns>
        public bool CopyUserSettings(SqlConnection dbConnection, long userIdOrigin, long userIdTarget, string excludeSection = "")
        {
            // Both ids are wrapped with empty labels and role 0 and passed to CopyUsers with the
            // excluded section (none by default) and setGlobal true, so the target also receives the role bit set
            // there.
            UserSelector origin = new UserSelector(string.Empty, userIdOrigin, 0, true);
            List<UserSelector> target = new List<UserSelector>();
            target.Add(new UserSelector(string.Empty, userIdTarget, 0, true));

            return CopyUsers(dbConnection, origin, target, excludeSection, true);
        }

        /// <summary>
        /// Kopiert alle Einstellungen eines Benutzers auf alle angegebene Benutzer.
        /// </summary>
        /// <param name="dbConnection">Verbindung zur Datenbank.</param>
        /// <param name="template">Vorlage-Benutzer.</param>
        /// <param name="target">Benutzer, auf die die Einstellungen kopiert werden.</param>
        /// <param name="excludeSection">Section, die übersprungen wird. Ist sie leer, werden alle Sections kopiert.</param>
        /// <param name="setGlobal">Option, ob die Rechte der Benutzer auf global gestellt werden sollen.</param>
        /// <returns></returns>
        public bool CopyUsers(SqlConnection dbConnection, UserSelector template, List<UserSelector> target, string excludeSection, bool setGlobal)
        {
            // No targets, no template or a negative template index returns false before any SQL
            // runs.
            if (target.Count == 0 || template == null || template.Index < 0)
            {
                return false;
            }

            string idTarget = string.Empty;
            // Target ids are joined into a comma list, so ids 7 and 9 give "7,9". The list is
            // placed in the IN clauses of the delete, the copy and the role update.
            foreach (UserSelector us in target)
            {
                idTarget += us.Index + ",";
            }

            if (idTarget != "")
            {
                idTarget = idTarget.TrimEnd(',');
            }

            string excludeQuery = "";
            // With a section given, both the delete and the copy skip that section, so the targets
            // keep their own rows of it.
            if (excludeSection != "")
            {
                // Wenn der section-Parameter im Aufruf angegeben wird.
                excludeQuery = "section != @excludeSection";
            }

            string cmdText;
            // One batch deletes all target rows except the excluded section, then inserts every
            // template row once per target id that exists in t_users. The template's own rows are
            // read but not changed. Example: a template with 10 rows and 2 existing targets
            // inserts 20 rows.
            cmdText = @"
            -- Alle bestehenden Einstellungen der Benutzer werden gelöscht und vom Vorlage-Benutzer neu übernommen
            -- Der Vorlage Benutzer wird nicht verändert
            Declare @template_user as int
            Set @template_user = " + template.Index + @"

            delete from [t_settings] where ix_user in (" + idTarget + ") " + (!string.IsNullOrEmpty(excludeQuery) ? " and " + excludeQuery : string.Empty) + @";
            insert into [t_settings]([ix_user],[section],[name],[stype],[value])
            select id.ix_user , settings.section, settings.name, settings.stype, settings.value 
            from [t_settings] settings
            cross join (Select ix_user from t_users where ix_user in (" + idTarget + @")) id
            WHERE settings.ix_user = @template_user " + (!string.IsNullOrEmpty(excludeQuery) ? " and settings." + excludeQuery : string.Empty) + @"; 
	            ";

            SqlCommand cmd = new SqlCommand(cmdText, dbConnection);
            if (!string.IsNullOrEmpty(excludeQuery))
            {
                cmd.Parameters.Add("@excludeSection", SqlDbType.VarChar, 100).Value = excludeSection ?? "";
            }
            // ExecuteNonQuery returns the rows affected by the whole batch, deletes and inserts
            // together.
            int changes = cmd.ExecuteNonQuery();

            if (setGlobal)
            {
                // The literal is above the int range, so it is cast to bigint before the bitwise
                // OR with role. The bit is added to each target and its other role bits are kept.
                cmdText = @"UPDATE [t_users]
 SET [role] = ([role] | CAST(2147483648 as bigint)) 
 WHERE ix_user in (" + idTarget + ")";

                cmd = new SqlCommand(cmdText, dbConnection);
                cmd.ExecuteNonQuery();
            }

            // true when the copy batch deleted or inserted at least one row; the role update does
            // not count.
            return (changes > 0);
        }

        /// <summary>
        /// Sucht einen Parameter anhand des Abschnittes und des Namens
        /// </summary>
        /// <param name="section">Abschnitt des Parameters</param>
        /// <param name="name">Benötigter Paramtername</param>
        /// <returns>null wenn nicht gefunde</returns>
        private GlobalSettingItem find(string section, string name)
        {
            // An empty or null section finds nothing, so every caller treats such an item as
            // missing.
            if (string.IsNullOrEmpty(section))
            {
                return null;
            }
            // Lengths are compared first as a cheap filter before the case-insensitive comparison,
            // and the first match in list order is returned.
            return this._paramList.Find(item =>
                  item.Section.Length == section.Length
                  && item.Name.Length == name.Length
                  && StringComparer.OrdinalIgnoreCase.Equals(item.Section, section)
                  && StringComparer.OrdinalIgnoreCase.Equals(item.Name, name)
                  );
        }

        /// <summary>
        /// Sucht einen Parameter anhand des Namens
        /// </summary>
        /// <param name="name">Benötigter Paramtername</param>
        /// <returns>null wenn nicht gefunde</returns>
        private GlobalSettingItem find(string name)
        {
            // Matches the name in any section and returns the first hit in list order. Equal names
            // in different sections resolve to whichever comes first in the current list order,
            // which SaveToXML's sort can change.
            return this._paramList.Find(item =>
                  item.Name.Length == name.Length
                  && StringComparer.OrdinalIgnoreCase.Equals(item.Name, name)
                  );
        }


        /// <summary>
        /// Sucht einen Abschnitt anhand des Namens
        /// </summary>
        /// <param name="section">Benötigter Abschnitt</param>
        /// <returns>Liste der Objekte, null wenn nicht gefunden</returns>
        private List<GlobalSettingItem> findSection(string section)
        {
            if (string.IsNullOrEmpty(section))
            {
                return null;
            }
            // Returns an empty list, not null, when the section is valid but has no items; deleted
            // items are included.
            return this._paramList.Where(item =>
                  item.Section.Length == section.Length
                  && StringComparer.OrdinalIgnoreCase.Equals(item.Section, section)
                  ).ToList();
        }

        /// <summary>
        /// Sucht alle nicht gelöschten Abschnitte die mit startPattern anfangen
        /// </summary>
        /// <param name="startPattern"></param>
        /// <returns></returns>
        public List<string> FindAllSectionsStartWith(string startPattern)
        {
            // Deleted items are left out. Distinct compares case-sensitively, so sections that
            // differ only in case appear separately.
            return this._paramList.FindAll(s => !s.Deleted && s.Section.StartsWith(startPattern, StringComparison.OrdinalIgnoreCase)).Select(s => s.Section).Distinct().ToList();
        }


        /// <summary>
        /// Definiert einen neuen Parameter mit der gewünschten Abfrageart
        /// Diese Informationen sind von globalem Charakter und werden in der Datenbank gespeichert.
        /// Falls der Parameter schon existiert, wird der Typ geändert
        /// </summary>
        /// <param name="name">Str. enthält den gewünschten Parameternamen</param>
        /// <param name="type">Art des Parameters</param>
        public void defineParam(string section, string name, STypes type)
        {
            // Changing the kind marks both the old and the new kind dirty so both stores are
            // rewritten on the next save, and it clears the deleted flag while keeping the value.
            // A new item gets a null value and no dirty flag, and an item already of this kind is
            // left untouched.
            GlobalSettingItem param = this.find(section, name);
            if (param != null)
            {
                if (param.Type != type)
                {
                    this._mustSave[(int)type] = true;
                    this._mustSave[(int)param.Type] = true;
                    param.Type = type;
                    param.Deleted = false;
                }
            }
            else
            {
                param = new GlobalSettingItem(section, name, type, null);
                this._paramList.Add(param);
            }
        }

        /// <summary>
        /// Versucht die Einstellung zu ändern in der Datenbank. Es wird überprüft, ob dort bereits ein Eintrag vorhanden ist. Falls ja, wird die Einstellung geändert. Wenn nein,
        /// wird ein neuer Eintrag kreiert. Aktualisierungen des lokalen Speichers werden ebenfalls durchgeführt.
        /// </summary>
        /// <param name="conn">Verbindung zur Datenbank</param>
        /// <param name="section">Abschnitt des Parameters</param>
        /// <param name="name">Name des Parameters</param>
        /// <param name="type">Art des Parameters</param>
        /// <param name="value">Wert des Parameters</param>
        /// <returns></returns>
        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, object value)
        {
            if (string.IsNullOrEmpty(section))
            {
                return false;
            }
            // Memory is updated in the same way as in setParamO but without a dirty flag, because
            // the row is written right here.
            GlobalSettingItem param = this.find(section, name);
            if (param == null)
            {
                param = new GlobalSettingItem(section, name, type, value);
                this._paramList.Add(param);
            }
            else if (param.Value == null || !param.Value.Equals(value))
            {
                param.Type = type;
                param.Value = value;
                param.Deleted = false;
            }
            // Unmarking lets a later SaveToDatabase of this kind pass the item to its guarded
            // insert.
            param.Marked = false;
            // The row belongs to the user recorded for this kind by LoadFromDatabase, or to
            // GlobalUserId for Global. Without an earlier load, the initial -1 is used.
            long userId = this._saveUserID[(int)type];
            if (type == STypes.Global)
                userId = GlobalUserId;

            // Update-then-insert runs in one serializable transaction, so two callers cannot both
            // miss the row and insert it twice.
            string cmdText = @" SET TRANSACTION ISOLATION LEVEL SERIALIZABLE;
            BEGIN TRANSACTION;
                UPDATE t_settings SET value = @Value WHERE ix_user = @UserId AND stype = @Stype AND section = @Section AND name = @Name;
            IF @@ROWCOUNT = 0
            BEGIN
              INSERT INTO t_settings (ix_user,stype,section,name, value) VALUES (@UserId, @Stype, @Section, @Name ,@Value);
            END
            COMMIT TRANSACTION;
            ";

            using (SqlCommand cmd = new SqlCommand(cmdText, conn))
            {
                cmd.Parameters.Add("@UserId", SqlDbType.BigInt).Value = userId;
                cmd.Parameters.Add("@Stype", SqlDbType.Int).Value = (int)type;
                cmd.Parameters.Add("@Value", SqlDbType.VarChar).Value = value == null ? "" : value.ToString();
                cmd.Parameters.Add("@Section", SqlDbType.VarChar, 100).Value = section;
                cmd.Parameters.Add("@Name", SqlDbType.VarChar, 200).Value = name;
                int changes = cmd.ExecuteNonQuery();

                // Counts rows affected by the UPDATE or the INSERT, so it is true when either one
                // touched a row.
                return (changes > 0);
            }
        }

        /// <summary>
        /// Setzt den Parameter
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="type">Art des Parameters</param>
        /// <param name="value">Wert des Parameters</param>
        private void setParamO(string section, string name, STypes type, object value)
        {
            // An empty or null section is ignored and nothing is flagged.
            if (string.IsNullOrEmpty(section))
            {
                return;
            }
            GlobalSettingItem param = this.find(section, name);
            if (param == null)
            {
                param = new GlobalSettingItem(section, name, type, value);
                this._paramList.Add(param);
                this._mustSave[(int)param.Type] = true;
            }
            else if (param.Value == null || !param.Value.Equals(value))
            {
                param.Type = type;
                param.Value = value;
                param.Deleted = false;
                this._mustSave[(int)param.Type] = true;
            }
            // Unmarking routes the item to the insert pass of the next SaveToDatabase, where the
            // NOT EXISTS guard makes it a no-op if the row already exists.
            param.Marked = false;
        }

        /// <summary>
        /// Setzt den Parameter im DefaultSection-Section (für Kompatibilität zum Altbestand)
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="type">Art des Parameters</param>
        /// <param name="value">Wert des Parameters</param>
        private void setParamO(string name, STypes type, object value)
        {
            // Unlike the section variant, this always flags the kind dirty and overwrites kind and
            // value, even when nothing changed.
            this._mustSave[(int)type] = true;
            GlobalSettingItem param = this.find(Defaultsection, name);
            if (param == null)
            {
                param = new GlobalSettingItem(Defaultsection, name, type, value);
                this._paramList.Add(param);
            }
            else
            {
                param.Type = type;
                param.Value = value;
                param.Deleted = false;
            }
            param.Marked = false;
        }

        /// <summary>
        /// Ändert den Wert des Parameters
        /// </summary>
        /// <param name="name">Name des zu ändernden Parameters</param>
        /// <param name="value">neuer Wert des Parameters</param>
        private void setParamO(string name, object value)
        {
            // Looks up the name in any section. An existing item keeps its section and kind, while
            // a missing one is created under Defaultsection and DefaultType.
            GlobalSettingItem param = this.find(name);
            if (param == null)
            {
                param = new GlobalSettingItem(Defaultsection, name, DefaultType, value);
                this._paramList.Add(param);
            }
            else
            {
                param.Value = value;
                param.Deleted = false;
            }
            // The dirty flag is taken from the item's kind after the change, so an existing item
            // flags its own kind, not DefaultType.
            this._mustSave[(int)param.Type] = true;
            param.Marked = false;
        }

        /// <summary>
        /// Löscht einen Parameter aus der Liste
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <returns>true wenn erfolgreich</returns>
        public bool DeleteParamDB(string section, string name)
        {
            // Soft delete: the item stays in the list flagged deleted. The next file write of its
            // kind leaves it out, and SaveToDatabase issues a DELETE for its row.
            GlobalSettingItem param = this.find(section, name);
            if (param != null)
            {
                param.Deleted = true;
                this._mustSave[(int)param.Type] = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Löscht einen Parameter aus dem lokalen Speicher
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <returns>true wenn erfolgreich</returns>
        public bool DeleteParamLocal(string section, string name)
        {
            // Only the first case-insensitive match is removed. Because the item leaves the list,
            // SaveToDatabase never sees it and its table row stays; only the next file write of
            // its kind leaves it out.
            for (int idx = 0; idx < this._paramList.Count; idx++)
            {
                GlobalSettingItem param = this._paramList[idx];
                if (StringComparer.OrdinalIgnoreCase.Equals(param.Section, section)
                  && StringComparer.OrdinalIgnoreCase.Equals(param.Name, name))
                {
                    param.Deleted = true;
                    this._mustSave[(int)param.Type] = true;
                    this._paramList.RemoveAt(idx--);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Löscht alle Parameter in diesem in der Datenbank die mit section beginnen
        /// </summary>
        /// <param name="sectionPattern">Anfang des Sektions</param>
        /// <returns></returns>
        public int DeleteSectionDB(string sectionPattern)
        {
            // Every item whose section starts with the pattern, ignoring case, is soft-deleted.
            // Example: "Print" matches "Print" and "PrintSetup", and an empty pattern matches
            // every item.
            int iCountDeleted = 0;
            foreach (GlobalSettingItem param in this._paramList)
            {
                if (param.Section.StartsWith(sectionPattern, StringComparison.OrdinalIgnoreCase))
                {
                    param.Deleted = true;
                    this._mustSave[(int)param.Type] = true;
                    iCountDeleted++;
                }
            }
            // The count includes items that were already flagged deleted.
            return iCountDeleted;
        }

        /// <summary>
        /// Löscht alle Parameter im lokalen System, die mit section beginnen
        /// </summary>
        /// <param name="sectionPattern">Anfang des Sektions</param>
        /// <returns></returns>
        public int DeleteSectionLocal(string sectionPattern)
        {
            int iCountDeleted = 0;
            // After RemoveAt the index is stepped back, so the element that moved into this slot
            // is checked next. Example: with items A and B where A matches, A is removed, idx goes
            // from 0 to -1 and back to 0, and B is tested.
            for (int idx = 0; idx < this._paramList.Count; idx++)
            {
                GlobalSettingItem param = this._paramList[idx];
                if (param.Section.StartsWith(sectionPattern, StringComparison.OrdinalIgnoreCase))
                {
                    param.Deleted = true;
                    this._mustSave[(int)param.Type] = true;
                    this._paramList.RemoveAt(idx--);
                    iCountDeleted++;
                }
            }
            return iCountDeleted;
        }

        /// <summary>
        /// Liest den Wert eines Parameter angegebenen, sollte Parameter nicht vorhanden sein, wird er mit dem vorgegebenen Wert angelegt
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="value">Standardwert (optional)</param>
        /// <param name="type">Art des Parameters (optional)</param>
        /// <returns>gesuchter Parameter</returns>
        public GlobalSettingItem GetParamO(string section, string name, object value, STypes type = STypes.UserGlobal)
        {
            // A missing or deleted item yields a new detached item holding the default. It is not
            // added to the list, so reading never creates or saves a setting.
            GlobalSettingItem result = this.find(section, name);
            if (result == null || result.Deleted)
            {
                result = new GlobalSettingItem(section, name, type, value);
            }
            return result;
        }

        /// <summary>
        /// Liest den Wert eines Parameter angegebenen, sollte Parameter nicht vorhanden sein, wird er mit dem vorgegebenen Wert angelegt
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="value">Standardwert (optional)</param>
        /// <param name="type">Art des Parameters (optional)</param>
        /// <returns>gesuchter Parameter</returns>
        public GlobalSettingItem GetParamO(string name, object value, STypes type = STypes.UserGlobal)
        {
            // Searches the name across all sections; the detached default item gets an empty
            // section.
            GlobalSettingItem result = this.find(name);
            if (result == null || result.Deleted)
            {
                result = new GlobalSettingItem("", name, type, value);
            }
            return result;
        }

        /// <summary>
        /// Every item loaded, of every section and kind (SettingsWrapper.LoadUserGSettings).
        /// </summary>
        public List<GlobalSettingItem> GetAll()
        {
            return _paramList;
        }

        /// <summary>
        /// Liest alle Parameter des angegebenen Abschnittes
        /// </summary>
        /// <param name="section">Name des Abschnittes</param>
        /// <returns>Liste mit allen Parametern dieses Abschnittes</returns>
        public List<GlobalSettingItem> GetSectionParamO(string section)
        {
            return this.findSection(section);
        }

        /// <summary>
        /// Liest alle Parameter des angegebenen Abschnittes, die mit section beginnen
        /// </summary>
        /// <param name="section">Name des Abschnittes</param>
        /// <returns>Liste mit allen Parametern dieses Abschnittes</returns>
        public List<GlobalSettingItem> GetSectionParamStartsWith(string section)
        {
            // Unlike FindAllSectionsStartWith, this includes deleted items; a blank prefix returns
            // null instead of a list.
            if (!string.IsNullOrWhiteSpace(section))
            {
                // Wird für die Lektor-Applikation benötigt.
                return this._paramList.Where(item => item.Section.StartsWith(section, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            return null;
        }

        /// <summary>
        /// Liest den Wert eines Parameter angegebenen, sollte Parameter nicht vorhanden sein, wird er mit dem vorgegebenen Wert angelegt (DB)
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="value">Standardwert (optional)</param>
        /// <param name="type">Art des Parameters (optional)</param>
        /// <returns>gesuchter Parameter</returns>
        public GlobalSettingItem GetParamDB(SqlConnection conn, string section, string name, STypes type, object value)
        {
            // The value starts as the in-memory item or a detached default, and a row found in the
            // table overwrites it. When the in-memory item is used, its Value changes without any
            // dirty flag.
            GlobalSettingItem result = this.find(section, name);
            if (result == null || result.Deleted)
            {
                result = new GlobalSettingItem(section, name, type, value);
            }

            // The user id is chosen as in SetParamDB: the recorded save user of the kind, or
            // GlobalUserId for Global.
            long userId = this._saveUserID[(int)type];
            if (type == STypes.Global)
                userId = GlobalUserId;

            string cmdstr = string.Format("SELECT value FROM {0} WHERE ix_user=@ix_user AND stype=@stype AND section=@section AND name=@name ", settingsTable);
            SqlCommand cmd = new SqlCommand(cmdstr, conn);
            // Timeout in seconds, well above SqlCommand's default of 30.
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddRange(new SqlParameter[] {new SqlParameter("@ix_user", SqlDbType.BigInt){Value = userId},
                                                        new SqlParameter("@stype", SqlDbType.Int){Value = (int)type},
                                                        new SqlParameter("@section", SqlDbType.NVarChar){Value = section},
                                                        new SqlParameter("@name", SqlDbType.NVarChar){Value = name}});

            using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
            {
                // Each row overwrites the value in turn, so with several matching rows the last
                // one wins, and with none the default or in-memory value stays. Parsing: true or
                // false becomes bool, and numeric text becomes double and then long if it also
                // parses as long, so "42" gives 42L. Other text stays a string.
                while (reader.Read())
                {
                    string str = reader.GetString(0);
                    object resultValue = false;
                    if (TryBool(str, ref resultValue))
                    {
                        result.Value = resultValue;
                    }
                    else
                    {
                        double db = 0.0;
                        if (double.TryParse(str, out db))
                        {
                            result.Value = db;
                            long lng = 0;
                            if (long.TryParse(str, out lng))
                            {
                                result.Value = lng;

                            }
                        }
                        else
                        {
                            result.Value = str;
                        }
                    }
                }

                reader.Close();
            }
            return result;
        }

        public bool GetParamDB(SqlConnection conn, string section, string name, STypes type, bool value)
        {
            // The typed overloads box the default, run the general lookup and convert the result
            // with Convert. A stored value that cannot be converted, such as "abc" read as int,
            // raises Convert's exception instead of returning the default.
            return Convert.ToBoolean(GetParamDB(conn, section, name, type, (object)value).Value);
        }

        public int GetParamDB(SqlConnection conn, string section, string name, STypes type, int value)
        {
            return Convert.ToInt32(GetParamDB(conn, section, name, type, (object)value).Value);
        }

        public long GetParamDB(SqlConnection conn, string section, string name, STypes type, long value)
        {
            return Convert.ToInt64(GetParamDB(conn, section, name, type, (object)value).Value);
        }

        public string GetParamDB(SqlConnection conn, string section, string name, STypes type, string value)
        {
            return Convert.ToString(GetParamDB(conn, section, name, type, (object)value).Value);
        }

        public double GetParamDB(SqlConnection conn, string section, string name, STypes type, double value)
        {
            return Convert.ToDouble(GetParamDB(conn, section, name, type, (object)value).Value);
        }

        /// <summary>
        /// The SetParam overloads only forward to setParamO. Those without a kind use DefaultType,
        /// and those without a section look the name up in any section.
        /// </summary>
        public void SetParam(string section, string name, STypes type, bool value)
        {
            this.setParamO(section, name, type, value);
        }

        public void SetParam(string section, string name, bool value)
        {
            this.setParamO(section, name, DefaultType, value);
        }

        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, bool value)
        {
            return SetParamDB(conn, section, name, type, (object)value);
        }

        public void SetParam(string name, bool value)
        {
            this.setParamO(name, value);
        }

        public void SetParam(string section, string name, STypes type, int value)
        {
            this.setParamO(section, name, type, value);
        }

        public void SetParam(string section, string name, int value)
        {
            this.setParamO(section, name, DefaultType, value);
        }

        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, int value)
        {
            return SetParamDB(conn, section, name, type, (object)value);
        }

        public void SetParam(string name, int value)
        {
            this.setParamO(name, value);
        }

        public void SetParam(string section, string name, STypes type, long value)
        {
            this.setParamO(section, name, type, value);
        }

        public void SetParam(string section, string name, long value)
        {
            this.setParamO(section, name, DefaultType, value);
        }

        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, long value)
        {
            return SetParamDB(conn, section, name, type, (object)value);
        }

        public void SetParam(string name, long value)
        {
            this.setParamO(name, value);
        }

        /// <summary>
        /// DateTime values are stored as the long from ToBinary, which the DateTime getters turn
        /// back with FromBinary.
        /// </summary>
        public void SetParam(string section, string name, STypes type, DateTime value)
        {
            this.setParamO(section, name, type, value.ToBinary());
        }

        public void SetParam(string section, string name, DateTime value)
        {
            this.setParamO(section, name, DefaultType, value.ToBinary());
        }

        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, DateTime value)
        {
            return SetParamDB(conn, section, name, type, (object)value.ToBinary());
        }

        public void SetParam(string name, STypes type, DateTime value)
        {
            this.setParamO(name, type, value.ToBinary());
        }

        public void SetParam(string section, string name, STypes type, string value)
        {
            this.setParamO(section, name, type, value);
        }

        public void SetParam(string section, string name, string value)
        {
            this.setParamO(section, name, DefaultType, value);
        }

        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, string value)
        {
            return SetParamDB(conn, section, name, type, (object)value);
        }

        public void SetParam(string name, string value)
        {
            this.setParamO(name, value);
        }

        public void SetParam(string section, string name, STypes type, double value)
        {
            this.setParamO(section, name, type, value);
        }

        public void SetParam(string section, string name, double value)
        {
            this.setParamO(section, name, DefaultType, value);
        }

        public bool SetParamDB(SqlConnection conn, string section, string name, STypes type, double value)
        {
            return SetParamDB(conn, section, name, type, (object)value);
        }

        public void SetParam(string name, STypes type, double value)
        {
            this.setParamO(name, type, value);
        }

        /// <summary>
        /// The typed getters parse the ToString text of the stored or default value and return the
        /// default when parsing fails. Example: a stored string "yes" read as bool gives the
        /// default.
        /// </summary>
        public bool GetParam(string section, string name, bool value, STypes type = STypes.UserGlobal)
        {
            bool result;
            if (bool.TryParse(this.GetParamO(section, name, value, type).Value?.ToString(), out result))
            {
                return result;
            }
            return value;
        }

        public bool GetParam(string name, bool value, STypes type = STypes.UserGlobal)
        {
            bool result;
            if (bool.TryParse(this.GetParamO(name, value, type).Value?.ToString(), out result))
            {
                return result;
            }
            return value;
        }

        public int GetParam(string section, string name, int value, STypes type = STypes.UserGlobal)
        {
            int result;
            // A stored long 5000000000 read here fails int parsing because it exceeds the int
            // range, so the default is returned.
            if (int.TryParse(this.GetParamO(section, name, value, type).Value?.ToString(), out result))
            {
                return result;
            }
            return value;
        }

        public int GetParam(string name, int value, STypes type = STypes.UserGlobal)
        {
            int result;
            if (int.TryParse(this.GetParamO(name, value, type).Value?.ToString(), out result))
            {
                return result;
            }
            return value;
        }

        public long GetParam(string section, string name, long value, STypes type = STypes.UserGlobal)
        {
            long result;
            if (Int64.TryParse(this.GetParamO(section, name, value, type).Value?.ToString(), out result))
            {
                return result;
            }
            return value;
        }

        public long GetParam(string name, long value, STypes type = STypes.UserGlobal)
        {
            long result;
            if (long.TryParse(this.GetParamO(name, value, type).Value?.ToString(), out result))
            {
                return result;
            }
            return value;
        }

        public DateTime GetParam(string section, string name, DateTime value, STypes type = STypes.UserGlobal)
        {
            // Goes through the long getter with the default's binary form, so a stored value that
            // is not a long falls back to the default date.
            return DateTime.FromBinary(this.GetParam(section, name, value.ToBinary(), type));
        }

        public DateTime GetParam(string name, DateTime value, STypes type = STypes.UserGlobal)
        {
            return DateTime.FromBinary(this.GetParam(name, value.ToBinary(), type));
        }

        public string GetParam(string section, string name, string value, STypes type = STypes.UserGlobal)
        {
            // No parsing here: a number or bool is returned as its ToString text, so a stored long
            // 42 gives "42".
            return this.GetParamO(section, name, value, type).Value?.ToString() ?? value;
        }

        public string GetParam(string name, string value, STypes type = STypes.UserGlobal)
        {
            return this.GetParamO(name, value, type).Value?.ToString() ?? value;
        }

        public double GetParam(string section, string name, double value, STypes type = STypes.UserGlobal)
        {
            try
            {
                return Convert.ToDouble(this.GetParamO(section, name, value, type).Value);
            }
            catch (FormatException)
            {
                return value;
            }
        }

        public double GetParam(string name, double value, STypes type = STypes.UserGlobal)
        {
            try
            {
                return Convert.ToDouble(this.GetParamO(name, value, type).Value);
            }
            catch (FormatException)
            {
                return value;
            }
        }

        /// <summary>
        /// Holt den Wert des aktuellen Parameters
        /// </summary>
        /// <param name="name">Name des Parameters</param>
        /// <param name="value">Wert des Parameters</param>
        /// <returns>true wenn Parameter gefunden wurde</returns>
        public bool GetParam(string section, string name, out object value)
        {
            // Reports presence instead of substituting a default. It returns false with value null
            // when the item is missing, soft-deleted or the section is empty.
            value = null;
            bool success = false;
            GlobalSettingItem param = this.find(section, name);
            if (param != null && !param.Deleted)
            {
                value = param.Value;
                success = true;
            }
            return success;
        }

        private void InitProgOptions()
        {
            // A new ProgOptions is created over this instance in the constructor and after each
            // load; the property below returns the latest one.
            _progOptions = new ProgOptions(this);
        }

        public ProgOptions ProgOptions => _progOptions;
    }


}
