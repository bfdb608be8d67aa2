/*
 * Loads drivers with their dependent records from a source database and writes them into a target
 * database during an import. ReadAll selects the drivers and, for each, AddDependent reads its
 * actuator, supplements, supplement base types, notes, group links, blind-out overrides and
 * identification cards. Store decides, using the import log and name and card matches, whether to
 * insert a new driver, reuse an existing one or overwrite one. It then stores cards, supplements,
 * notes and override resets. Fill relies on the column order of the SELECT statements, while
 * AddParm feeds the parameters of SQLINSERT and SQLUpdate. Several methods open the connection
 * only when it is closed and close it again before returning, so a shared connection is usually
 * closed after each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Text;
using DradeVik.Tplus.Export;
using DradeVik.Tplus.Factories;
using System.Linq;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    /// <summary>
    /// Serializable driver record; fields marked OptionalField let streams that lack them still
    /// deserialize, leaving those fields at their defaults, and CompareTo orders drivers by
    /// Ix_driver alone.
    /// </summary>
    [Serializable]
    public class DriverItem : DradeVik.Tplus.ExportMergeLibrary.TableClasses.DbBaseItem, IComparable<DriverItem>
    {
        /// <summary>
        /// Backing field of LinkAccess, filled from the last column, link_access, of the view;
        /// marked optional so older serialized streams without it deserialize with 0.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private int _linkAccess;

        /// <summary>
        /// Column order here must stay in step with the positional reads in Fill; fullpath,
        /// parentlist and link_access come from the view and have no counterpart in SQLINSERT or
        /// SQLUpdate.
        /// </summary>
        public const string SQLSELECT =
   @"SELECT
             [ix_driver]
             ,[id_card]
             ,[name_card]
             ,[fname]
             ,[surname]
             ,[date_b]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[id_personal]
             ,[date_start]
             ,[date_end]
             ,[groupid]
             ,[phone]
             ,[mobile]
             ,[email]
             ,[address1]
             ,[countrycode]
             ,[postalcode]
             ,[locality]
             ,[comment]
             ,[is_activ]
             ,[selfDriver]
             ,[start_calculation]
             ,[target_time]
             ,[saldo_intern]
             ,[saldo_law]
             ,[saldo_vacation]
             ,[drvlicnr]
             ,[stamp]
             ,[tariffmodel]
             ,[id_timamodel]
             ,[drvlicissuer]
             ,[drvlicexpiry]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_drivers_tree";

        public const string SQLINSERT =
@"INSERT INTO [t_drivers] (
             [ix_driver]
             ,[id_card]
             ,[name_card]
             ,[fname]
             ,[surname]
             ,[date_b]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[id_personal]
             ,[date_start]
             ,[date_end]
             ,[groupid]
             ,[phone]
             ,[mobile]
             ,[email]
             ,[address1]
             ,[countrycode]
             ,[postalcode]
             ,[locality]
             ,[comment]
             ,[is_activ]
             ,[selfDriver]
             ,[start_calculation]
             ,[target_time]
             ,[saldo_intern]
             ,[saldo_law]
             ,[saldo_vacation]
             ,[drvlicnr]
             --  ,[stamp]
             ,[tariffmodel]
             ,[id_timamodel]
             ,[drvlicissuer]
             ,[drvlicexpiry]
         ) VALUES (
             @ix_driver
             ,@id_card
             ,@name_card
             ,@fname
             ,@surname
             ,@date_b
             ,@lang
             ,@law
             ,@prop0
             ,@prop1
             ,@prop2
             ,@prop3
             ,@prop4
             ,@id_personal
             ,@date_start
             ,@date_end
             ,@groupid
             ,@phone
             ,@mobile
             ,@email
             ,@address1
             ,@countrycode
             ,@postalcode
             ,@locality
             ,@comment
             ,@is_activ
             ,@selfDriver
             ,@start_calculation
             ,@target_time
             ,@saldo_intern
             ,@saldo_law
             ,@saldo_vacation
             ,@drvlicnr
             --,@stamp
             ,@tariffmodel
             ,@id_timamodel
             ,@drvlicissuer
             ,@drvlicexpiry
         );";

        private const string SQLUpdate =
@"UPDATE [t_drivers] set
             [id_card]				= @id_card
             ,[name_card]           = @name_card
             ,[fname]               = @fname
             ,[surname]             = @surname
             ,[date_b]              = @date_b
             ,[lang]                = @lang
             ,[law]                 = @law
             ,[prop0]               = @prop0
             ,[prop1]               = @prop1
             ,[prop2]               = @prop2
             ,[prop3]               = @prop3
             ,[prop4]               = @prop4
             ,[id_personal]         = @id_personal
             ,[date_start]          = @date_start
             ,[date_end]            = @date_end
             ,[groupid]             = @groupid
             ,[phone]               = @phone
             ,[mobile]              = @mobile
             ,[email]               = @email
             ,[address1]            = @address1
             ,[countrycode]         = @countrycode
             ,[postalcode]          = @postalcode
             ,[locality]            = @locality
             ,[comment]             = @comment
             ,[is_activ]            = @is_activ
             ,[selfDriver]          = @selfDriver
             ,[start_calculation]   = @start_calculation
             ,[target_time]         = @target_time
             ,[saldo_intern]        = @saldo_intern
             ,[saldo_law]           = @saldo_law
             ,[saldo_vacation]      = @saldo_vacation
             ,[drvlicnr]            = @drvlicnr
             --  ,[stamp]           -- = @stamp
             ,[tariffmodel]         = @tariffmodel
             ,[id_timamodel]        = @id_timamodel
             ,[drvlicissuer]        = @drvlicissuer
             ,[drvlicexpiry]        = @drvlicexpiry
            where [ix_driver]	= @ix_driver
        ";


        public DriverItem()
            : base()
        {
        }

        /// <summary>
        /// Nullable properties take NULL columns as null; Ix_driver, Tariffmodel and Id_timamodel
        /// are not nullable, so a NULL there leaves the value Fill found on the object, which is 0
        /// for a new instance.
        /// </summary>
        public Int64 Ix_driver { get; set; }
        public String Id_card { get; set; }
        public String Name_card { get; set; }
        public String Fname { get; set; }
        public String Surname { get; set; }
        public DateTime? Date_b { get; set; }
        public Int64? Lang { get; set; }
        public Int64? Law { get; set; }
        public Int64? Prop0 { get; set; }
        public Int64? Prop1 { get; set; }
        public Int64? Prop2 { get; set; }
        public Int64? Prop3 { get; set; }
        public Int64? Prop4 { get; set; }
        public String Id_personal { get; set; }
        public DateTime? Date_start { get; set; }
        public DateTime? Date_end { get; set; }
        public Int64? Groupid { get; set; }
        public String Phone { get; set; }
        public String Mobile { get; set; }
        public String Email { get; set; }
        public String Address1 { get; set; }
        public String Countrycode { get; set; }
        public String Postalcode { get; set; }
        public String Locality { get; set; }
        public String Comment { get; set; }
        public Boolean? Is_activ { get; set; }
        public Boolean? SelfDriver { get; set; }
        public DateTime? Start_calculation { get; set; }
        public Double? Target_time { get; set; }
        public Double? Saldo_intern { get; set; }
        public Double? Saldo_law { get; set; }
        public Double? Saldo_vacation { get; set; }
        public String Drvlicnr { get; set; }
        /// <summary>
        /// Read from the view but not passed by AddParm, so it never reaches the target database.
        /// </summary>
        public byte[] Stamp { get; set; }
        public int Tariffmodel { get; set; }
        public Int64 Id_timamodel { get; set; }
        public String Drvlicissuer { get; set; }
        public DateTime? Drvlicexpiry { get; set; }
        /// <summary>
        /// Fullpath and Parentlist come only from the view; Store overwrites Fullpath with the
        /// destination group's path.
        /// </summary>
        public String Fullpath { get; set; }
        public String Parentlist { get; set; }

        /// <summary>
        /// Exposes _linkAccess; FindSimilar only returns rows whose link_access is -1.
        /// </summary>
        public int LinkAccess
        {
            get { return this._linkAccess; }
            set { this._linkAccess = value; }
        }

        /// <summary>
        /// Reads the current reader row by position, starting at 0, in the column order of the
        /// SELECT statements; a NULL column is skipped and leaves the property as it was. The casts
        /// are direct unboxing casts, so each column's database type must match the property type
        /// exactly, for example tariffmodel must arrive as int and ix_driver as bigint, or an
        /// InvalidCastException is thrown. Returns this so callers can chain it after the
        /// constructor.
        /// </summary>
        public DriverItem Fill(SqlDataReader dr)
        {
            int i = 0;
            if (!dr.IsDBNull(i)) Ix_driver = (Int64)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Id_card = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Name_card = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Fname = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Surname = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Date_b = (DateTime?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Lang = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Law = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Prop0 = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Prop1 = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Prop2 = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Prop3 = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Prop4 = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Id_personal = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Date_start = (DateTime?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Date_end = (DateTime?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Groupid = (Int64?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Phone = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Mobile = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Email = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Address1 = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Countrycode = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Postalcode = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Locality = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Comment = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Is_activ = (Boolean?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) SelfDriver = (Boolean?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Start_calculation = (DateTime?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Target_time = (Double?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Saldo_intern = (Double?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Saldo_law = (Double?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Saldo_vacation = (Double?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Drvlicnr = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Stamp = (byte[])dr[i];
            i++;
            if (!dr.IsDBNull(i)) Tariffmodel = (int)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Id_timamodel = (Int64)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Drvlicissuer = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Drvlicexpiry = (DateTime?)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Fullpath = (String)dr[i];
            i++;
            if (!dr.IsDBNull(i)) Parentlist = (String)dr[i];
            i++;

            // link_access is read last, so any SELECT used with Fill needs every earlier column in
            // this order plus this one.
            if (!dr.IsDBNull(i)) LinkAccess = (int)dr[i];
            i++;


            return this;
        }
        /// <summary>
        /// Runs the command and builds one DriverItem per row; no rows gives an empty list. The
        /// command's connection must already be open, because nothing here opens it.
        /// </summary>
        public static List<DriverItem> Read(SqlCommand command)
        {
            var ret = new List<DriverItem>();

            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    ret.Add(new DriverItem().Fill(dr));
                }
                dr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Adds one parameter per column of SQLINSERT and SQLUpdate under the same names; Stamp is
        /// left out, matching the commented-out stamp in both statements.
        /// </summary>
        public void AddParm(SqlCommand command)
        {
            Addnullable(command, "@ix_driver", Ix_driver);
            Addnullable(command, "@id_card", Id_card);
            Addnullable(command, "@name_card", Name_card);
            Addnullable(command, "@fname", Fname);
            Addnullable(command, "@surname", Surname);
            Addnullable(command, "@date_b", Date_b);
            Addnullable(command, "@lang", Lang);
            Addnullable(command, "@law", Law);
            Addnullable(command, "@prop0", Prop0);
            Addnullable(command, "@prop1", Prop1);
            Addnullable(command, "@prop2", Prop2);
            Addnullable(command, "@prop3", Prop3);
            Addnullable(command, "@prop4", Prop4);
            Addnullable(command, "@id_personal", Id_personal);
            Addnullable(command, "@date_start", Date_start);
            Addnullable(command, "@date_end", Date_end);
            Addnullable(command, "@groupid", Groupid);
            Addnullable(command, "@phone", Phone);
            Addnullable(command, "@mobile", Mobile);
            Addnullable(command, "@email", Email);
            Addnullable(command, "@address1", Address1);
            Addnullable(command, "@countrycode", Countrycode);
            Addnullable(command, "@postalcode", Postalcode);
            Addnullable(command, "@locality", Locality);
            Addnullable(command, "@comment", Comment);
            Addnullable(command, "@is_activ", Is_activ);
            Addnullable(command, "@selfDriver", SelfDriver);
            Addnullable(command, "@start_calculation", Start_calculation);
            Addnullable(command, "@target_time", Target_time);
            Addnullable(command, "@saldo_intern", Saldo_intern);
            Addnullable(command, "@saldo_law", Saldo_law);
            Addnullable(command, "@saldo_vacation", Saldo_vacation);
            Addnullable(command, "@drvlicnr", Drvlicnr);
            Addnullable(command, "@tariffmodel", Tariffmodel);
            Addnullable(command, "@id_timamodel", Id_timamodel);
            Addnullable(command, "@drvlicissuer", Drvlicissuer);
            Addnullable(command, "@drvlicexpiry", Drvlicexpiry);

        }


        /// <summary>
        /// Dependent data filled by AddDependent and consumed by Store; Supplement_base_types stays
        /// null when no supplement has a Basetypeid above 999.
        /// </summary>
        public ActuatorItem Actuator { get; set; }
        public List<Actuators_idItem> Actuators_ids { get; set; }
        public List<Driver_supplementItem> DriverSupplements { get; set; }
        public List<Supplement_base_typeItem> Supplement_base_types { get; set; }
        public List<Driver_noteItem> Driver_noteItems { get; set; }
        /// <summary>
        /// Added in serialization version 2; holds the driver's group links read in AddDependent.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private  List<Driver_groupItem> _linkItems;
        /// <summary>
        /// Added in serialization version 3; when absent from a stream it is null, which
        /// UpdateInfriBlindOutOverride treats like an empty list.
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        private List<BlindOutOverrideInfriItem> _blindOutOverrideInfriItems;
        public List<Driver_groupItem> LinkItems
        {
            get { return _linkItems; }
            set { _linkItems = value; }
        }
        public List<BlindOutOverrideInfriItem> BlindOutOverrideInfriItems
        {
            get { return _blindOutOverrideInfriItems; }
            set { _blindOutOverrideInfriItems = value; }
        }

        /// <summary>
        /// Selects drivers with ix_user = 0 and appends whatever restriction sel.AffectedDrivers
        /// builds from the given prefix and closing parenthesis. Every driver then gets its
        /// dependent data loaded. The connection is closed on return.
        /// </summary>
        internal static List<DriverItem> ReadAll(SqlConnection connection, SqlSelector sel, string dddExportPath)
        {
            string sql = @"SELECT
             [ix_driver]
             ,[id_card]
             ,[name_card]
             ,[fname]
             ,[surname]
             ,[date_b]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[id_personal]
             ,[date_start]
             ,[date_end]
             ,[groupid]
             ,[phone]
             ,[mobile]
             ,[email]
             ,[address1]
             ,[countrycode]
             ,[postalcode]
             ,[locality]
             ,[comment]
             ,[is_activ]
             ,[selfDriver]
             ,[start_calculation]
             ,[target_time]
             ,[saldo_intern]
             ,[saldo_law]
             ,[saldo_vacation]
             ,[drvlicnr]
             ,[stamp]
             ,[tariffmodel]
             ,[id_timamodel]
             ,[drvlicissuer]
             ,[drvlicexpiry]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_drivers_tree v where ix_user = 0 
                    " + sel.AffectedDrivers(" and ix_driver in (", ")");

            // Read does not open the connection itself, so it is opened here when needed.
            if (connection.State == ConnectionState.Closed)
                connection.Open();


            // All driver rows are read, and the reader closed, before any dependent query runs;
            // without that, the dependent commands would need a second open reader on the same
            // connection. The timeout is 7200 seconds, two hours.
            List<DriverItem> allDrivers = DriverItem.Read(new SqlCommand(sql, connection) { CommandTimeout = 7200 });

            foreach (DriverItem drv in allDrivers)
            {
                drv.Lg.Info("  Fahrer {0} {1} Gruppe {2}", drv.Fname, drv.Surname, drv.Fullpath);
                // AddDependent closes the connection at its end, so each later driver starts with
                // a closed connection.
                drv.AddDependent(connection, sel, dddExportPath);
            }
            connection.Close();
            return allDrivers;
        }

        /// <summary>
        /// Fills the dependent lists in a fixed order: actuator, supplements in the selected date
        /// range, base types for supplement ids above 999, notes, group links, blind-out overrides
        /// and finally identification cards. It closes the connection and returns this.
        /// </summary>
        private DriverItem AddDependent(SqlConnection connection, SqlSelector sel, string dddExportPath, string forVehicles = null)
        {
            Lg.Info("Fahrer: " + this.Fname + " " + this.Surname + " " + this.Date_b.ToString() + " id:" + this.Ix_driver.ToString());


            this.Actuator = ActuatorItem.Read(connection, this.Ix_driver);

            if (connection.State == ConnectionState.Closed)
                connection.Open();
            using (SqlCommand command = new SqlCommand(
      @"SELECT
             [ix_driver]
             ,[type]
             ,[mode]
             ,[code]
             ,[date_d]
             ,[value]
             ,[remarks]
             ,[stamp]
             ,[id]
             ,[basetypeid]
             ,is_system_entry 
         from t_driver_supplement where ix_driver = @ix_driver and date_d >= @start and date_d < @end", connection))
            {
                // The period is half-open: date_d must be at or after FromDay and before ToDay
                // plus one day. If both are the same midnight, exactly that one full day is read,
                // including entries with a time part.
                command.CommandTimeout = 7200;
                Addnullable(command, "@ix_driver", Ix_driver);
                Addnullable(command, "@start", sel.FromDay);
                Addnullable(command, "@end", sel.ToDay.AddDays(1));
                DriverSupplements = Driver_supplementItem.Read(command);
            }
            // Driver_supplementItem.Read is expected to return a list, because Count is used
            // directly.
            if (DriverSupplements.Count > 0)
                Lg.Info("  Supplements: " + DriverSupplements.Count.ToString());

            // Collects the Basetypeid values above 999 into an SQL list. For ids 1001 and 1005 the
            // builder holds ",1001,1005"; removing the first character and wrapping gives
            // "(1001,1005)". Duplicates are not removed, so two supplements of type 1001 give
            // "(1001,1001)".
            StringBuilder ids = new StringBuilder();

            foreach (var supl in DriverSupplements)
                if (supl.Basetypeid > 999)
                    ids.Append("," + supl.Basetypeid.ToString());

            // Base types are only read when at least one id was collected, since an empty "()"
            // list would not be valid SQL.
            if (ids.Length > 0)
            {
                ids.Remove(0, 1);
                ids.Insert(0, "(");
                ids.Append(")");
                this.Supplement_base_types = Supplement_base_typeItem.ReadAll(connection, ids.ToString());
            }
            // Notes, group links and blind-out overrides are each read for the same driver id and,
            // where a selector is passed, for the same selection.
            this.Driver_noteItems = Driver_noteItem.ReadAll(connection, Ix_driver, sel);

            if (Driver_noteItems.Count > 0)
                Lg.Info("  Fahreranmerkungen: " + Driver_noteItems.Count.ToString());
            LinkItems = Driver_groupItem.ReadAll(connection, Ix_driver);
            if (LinkItems.Count > 0)
                Lg.Info("  Fahrerlinks: " + LinkItems.Count.ToString());


            BlindOutOverrideInfriItems = BlindOutOverrideInfriItem.ReadAll(connection, Ix_driver,sel);
            if (BlindOutOverrideInfriItems.Count > 0)
                Lg.Info("  BlindOutOverrides: " + BlindOutOverrideInfriItems.Count.ToString());

            // Cards are read last, with dddExportPath passed on; MatchExistingDriver and Store
            // later iterate this list.
            this.Actuators_ids = Actuators_idItem.ReadAll(connection, Ix_driver, sel, dddExportPath);

            connection.Close();
            return this;
        }
        /// <summary>
        /// Imports this driver into the destination group and returns its local id. The import log
        /// entry for this source driver decides the path. A driver not yet imported is matched
        /// against existing drivers by cards and by name and birth date, then reused, overwritten
        /// or inserted. An earlier import is overwritten or left alone. Afterwards cards,
        /// supplements, notes and blind-out override resets are written using the final Ix_driver.
        /// </summary>
        internal Int64 Store(SqlConnection connection, GroupItem destGroup, string filename, int sourceId, Import.Mode mode, ExportInfo deleteInfo)
        {

            this.Groupid = destGroup.Ix_group;
            this.Fullpath = destGroup.Fullpath;

            // The local id held by the log entry becomes both the driver id and the actuator id,
            // so a later insert uses it.
            ImportLog ilog = ImportLog.AllocateDriver(connection, sourceId, this.Ix_driver);
            Actuator.Ix_actuator = ilog.Id_local;
            Ix_driver = ilog.Id_local;

            DriverItem OldDriver = null;
            // A non-negative Stored value is treated as an earlier import; if the driver under
            // Id_local no longer exists, Stored is set to -1 and the driver is handled as new.
            if (ilog.Stored >= 0)
                OldDriver = Read(connection, ilog.Id_local);

            if (OldDriver == null)
                ilog.Stored = -1;

            if (ilog.Stored < 0)
            {
                // Returns the existing driver id that all matching cards point to, 0 when no card
                // matches and -1 when cards point to different drivers; a name duplicate is only
                // acted on when its id equals this value.
                var existing_driver_id = MatchExistingDriver(connection);

                List<DriverItem> dupDrivers = FindSimilar(connection, this);
                foreach (DriverItem dup in dupDrivers)
                {
                    string msg = "Fahrer bereits als " + dup.Surname + " " + dup.Fname + " in " + dup.Fullpath + " vorhanden";
                    if (existing_driver_id == dup.Ix_driver)
                    {
                        // Whether one or both of these flags are needed is decided by
                        // Import.HasModeFlag.
                        if (Import.HasModeFlag(mode, Import.Mode.OverwriteLocalData | Import.Mode.ReplaceLocalData))
                        {
                            Lg.Warning(msg + "die Fahrerstammdaten werden überschrieben", dup.Surname, dup.Fname, dup.Fullpath);
                            // Overwrite moves this item, its actuator and the log entry to the
                            // duplicate's id and confirms the log.
                            Overwrite(connection, dup, ilog, true);
                        }
                        else
                        {

                            Lg.Warning(msg);
                            // With KeepMetadataCopy, the incoming data is first stored under the
                            // log's own new id as a separate driver. Its surname gets "_import_"
                            // plus the current time in yyyyMM_ddHHmm, and the comment notes the
                            // import. Only after that are the ids switched to the duplicate.
                            if (Import.HasModeFlag(mode, Import.Mode.KeepMetadataCopy))
                            {
                                this.Comment = this.Comment + " Import " + DateTime.Now.ToShortDateString() + " " + msg;
                                this.Surname = this.Surname + "_import_" + DateTime.Now.ToString("yyyyMM_ddHHmm");
                                Store(connection, ilog);
                            }
                            // Cards, supplements and notes stored below now attach to the existing
                            // driver, and the log entry is confirmed to point at it.
                            Ix_driver = dup.Ix_driver;
                            Groupid = dup.Groupid;
                            Actuator.Ix_actuator = dup.Ix_driver;
                            ilog.Id_local = dup.Ix_driver;
                            ilog.Confirm(connection);
                        }
                    }
                }
                // Stored is checked again: the insert runs only if none of the branches above left
                // the log marked as stored.
                if (ilog.Stored < 0)
                {
                    Store(connection, ilog);
                    Lg.Info(" Fahrer {0} {1} , mit neuer id: {2} gespeichert", Surname, Fname, Ix_driver);
                }

            }
            else
            {
                // The driver came from an earlier import of the same source; with the overwrite
                // flag, its master data is replaced and ReferenceItem.RemoveExisting is called for
                // this log entry.
                if (Import.HasModeFlag(mode, Import.Mode.OverwiteOldImportMetadata))
                {
                    Lg.Warning("Fahrer wurde bereits bereits importiert, die Fahrerdaten werden überschrieben");
                    Overwrite(connection, OldDriver, ilog, true);
                    ReferenceItem.RemoveExisting(connection, ilog);
                }
                else
                {
                    Lg.Info(" Fahrer bereits mit id: {0} gespeichert", Ix_driver);
                }
            }

            // StoreIfNotExist reports whether each card was actually added, so the log shows added
            // cards against the total.
            if (Actuators_ids.Count > 0)
            {
                int stored = 0;
                foreach (Actuators_idItem aiDriver in Actuators_ids)
                {
                    if (aiDriver.StoreIfNotExist(connection, this, filename, ilog, mode, deleteInfo))
                        stored += 1;
                }

                Lg.Info(" Fahrer  {0} {1}, neue id: {2} {3} von {4} Karten hinzugefügt", Surname, Fname, Ix_driver, stored, Actuators_ids.Count);
            }
            else
            {
                Lg.Info(" Fahrer  {0} {1}, neue id: {2} hat keine Karten bzw. Tachoscheiben", Surname, Fname, Ix_driver, ilog.Stored % 100);
            }

            if (connection.State == ConnectionState.Closed)
                connection.Open();


            // The supplement delete and all supplement inserts share one transaction; if anything
            // throws before Commit, disposing the transaction rolls them back together.
            using (SqlTransaction tran = connection.BeginTransaction())
            {
                if (deleteInfo != null)
                {// erst alle zusatzzeiten löschen im ausgewählten zeitraum
                    // Unlike the half-open read in AddDependent, both bounds of this delete are
                    // inclusive.
                    using (SqlCommand command = new SqlCommand("delete from t_driver_supplement where ix_driver = @ix_driver and date_d >= @delete_from and date_d <= @delete_to", connection, tran))
                    {
                        command.Parameters.AddWithValue("@ix_driver", Ix_driver);
                        command.Parameters.AddWithValue("@delete_from", deleteInfo.StartDate);
                        command.Parameters.AddWithValue("@delete_to", deleteInfo.EndDate);
                        command.ExecuteScalar();
                    }
                }


                if (DriverSupplements.Count > 0)
                {
                    // Maps source base type ids to local ones; every Basetypeid above 999 must
                    // have an entry, because the SortedList indexer throws on a missing key.
                    SortedList<int, int> indexlinks = Supplement_base_typeItem.AssignSupplements(connection, Supplement_base_types, tran);
                    int added = 0;

                    foreach (Driver_supplementItem supl in DriverSupplements)
                    {
                        // Each supplement has its own log entry; only those not yet stored (Stored
                        // < 0) are inserted, so repeating an import skips supplements already
                        // brought in.
                        ImportLog slog = ImportLog.AllocateDriverSupplement(connection, sourceId, supl.Id, tran);
                        if (slog.Stored < 0)
                        {

                            if (supl.Basetypeid > 999)
                                supl.Basetypeid = indexlinks[supl.Basetypeid];

                            supl.Ix_driver = Ix_driver;
                            var sql = "";
                            // In overwrite mode, any local supplement for the same driver and day
                            // is deleted first; those this source has imported are kept.
                            if (Import.HasModeFlag(mode, Import.Mode.OverwriteLocalData))
                            {
                                sql += @"
                                    delete from t_driver_supplement where ix_driver = @ix_driver and date_d = @date_d
                                        and id not in (select id_local from t_log_import_drivers_supplements where id_source_db = @id_source_db)
                                ";
                            }
                            // The insert runs only when the base type exists locally. It then
                            // returns @@IDENTITY, which arrives as a decimal and is unboxed as
                            // decimal before the cast to int. Otherwise it returns NULL, which
                            // arrives as DBNull and marks the supplement as skipped with Id -1.
                            sql += @"
                                    if exists (select 1 from t_supplement_base_types where id = @basetypeid)
                                    begin 
                                        INSERT INTO [t_driver_supplement] (
             [ix_driver]
             ,[type]
             ,[mode]
             ,[code]
             ,[date_d]
             ,[value]
             ,[remarks]
             --,[stamp]
             --,[id]
             ,[basetypeid]
            , is_system_entry
         ) VALUES (
             @ix_driver
             ,@type
             ,@mode
             ,@code
             ,@date_d
             ,@value
             ,@remarks
             --,@stamp
             --,@id
             ,@basetypeid
             ,@is_system_entry
         );
                                        select @@IDENTITY
                                    end
                                    else 
                                        select null
                            ";
                            using (SqlCommand command = new SqlCommand(sql, connection, tran))
                            {
                                supl.AddParm(command);
                                // Added in every mode; when the overwrite delete is not part of
                                // the SQL, the parameter is simply not referenced.
                                command.Parameters.AddWithValue("@id_source_db", sourceId);
                                object result = command.ExecuteScalar();
                                if (result is DBNull)
                                {
                                    supl.Id = -1;
                                }
                                else
                                {
                                    supl.Id = (int)(decimal)result;
                                }
                            }
                            // Only an inserted supplement gets its log entry confirmed with the
                            // new local id; a skipped one keeps an unconfirmed entry, so a later
                            // import tries it again.
                            if (supl.Id > -1)
                            {
                                slog.Id_local = supl.Id;
                                slog.Confirm(connection, 100, tran);
                                added += 1;
                            }
                            else
                            {
                                Lg.Error(" Zusatzzeittyp {0} fehlt in der Datenbank, Zusatzzeit {1} vom {2} wird übersprungen", supl.Basetypeid, supl.Id, supl.Date_d.Value.ToString("yyyyMMdd"));
                            }
                        }
                    }
                    Lg.Info(" Fahrer Zusatzzeiten: {0} von {1} hinzugefügt", added, DriverSupplements.Count);

                }
                tran.Commit();
            }
            // The connection is closed again here; the note store and override clear below get
            // only the connection object.
            connection.Close();


            // Notes are stored outside the supplement transaction, with the overwrite flag reduced
            // to a bool and the same delete range.
            int added_notes = Driver_noteItem.Store(connection, Driver_noteItems,  sourceId, Ix_driver, Import.HasModeFlag(mode, Import.Mode.OverwriteLocalData), deleteInfo);
            if (added_notes > 0)
                Lg.Info(" Fahrer Notes: {0} von {1} hinzugefügt", added_notes, Driver_noteItems.Count);

            // Blind-out overrides of this driver in the delete range are reset, and the number
            // reset is logged.
            if (deleteInfo != null) { 
            int infri_reset = BlindOutOverrideInfriItem.Clear(connection, Ix_driver, deleteInfo.StartDate, deleteInfo.EndDate);
                if (infri_reset > 0)
                    Lg.Info(" Ausgeblendete Übertretungen: {0} zurückgesetzt", infri_reset);
            }

            return Ix_driver;
        }


        /// <summary>
        /// Replaces the driver's blind-out overrides in the target database using a connection of
        /// its own built from the string. The range from InfriRecalculateFrom to InfriRecalculateTo
        /// is cleared first, then each item is written. Returns the cleared count plus the sum of
        /// the item updates. An empty or null list, or a false result from BlindOutOverrideExists,
        /// returns 0 without changes.
        /// </summary>
        public int UpdateInfriBlindOutOverride(string connectionString)
        {
            if (BlindOutOverrideInfriItems == null || BlindOutOverrideInfriItems.Count == 0)
                return 0;
            int ret = 0;
            using (var wrp = new SqlConnectionWrapper(connectionString))
            {
                if (BlindOutOverrideInfriItem.BlindOutOverrideExists(wrp.Connection))
                {
                    ret = BlindOutOverrideInfriItem.Clear(wrp.Connection, Ix_driver, InfriRecalculateFrom, InfriRecalculateTo);
                    foreach (var bo in BlindOutOverrideInfriItems)
                        ret += bo.UncheckedUpdate(wrp.Connection, Ix_driver);
                }
                
            }
            return ret;
        }

        /// <summary>
        /// Reports the day range covered by the blind-out overrides. Starts at 10:00 on day 3 and
        /// 23:00 on day 5 give from = day 3 at 00:00 and to = day 6 at 00:00, an end just after the
        /// last day. With no items, both stay default and the result is false.
        /// </summary>
        public bool InfriRecalculateRequired(out DateTime from, out DateTime to)
        {
            from = default(DateTime);
            to = default(DateTime);
            if (BlindOutOverrideInfriItems.Count > 0)
            {
                from = BlindOutOverrideInfriItems.Min(t => t.Infri_start.Date);
                to = BlindOutOverrideInfriItems.Max(t => t.Infri_start.Date).AddDays(1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same start day as InfriRecalculateRequired, used by UpdateInfriBlindOutOverride as the
        /// lower bound of the clear.
        /// </summary>
        public DateTime InfriRecalculateFrom => BlindOutOverrideInfriItems.Count > 0 ? BlindOutOverrideInfriItems.Min(t => t.Infri_start.Date).Date : default(DateTime);

        /// <summary>
        /// Exclusive end: the day after the latest start date, or default when the list is empty.
        /// </summary>
        public DateTime InfriRecalculateTo => BlindOutOverrideInfriItems.Count > 0 ? BlindOutOverrideInfriItems.Max(t => t.Infri_start.Date).Date.AddDays(1) : default(DateTime);

        /// <summary>
        /// Finds an existing local driver through the incoming cards, skipping identifications that
        /// start with "TACHODISCS". The first found actuator id is kept, and any later one that
        /// differs ends the search with -1. For cards found under 17 and 17 the result is 17; for
        /// 17 and 23 it is -1; with no card found it stays 0.
        /// </summary>
        private long MatchExistingDriver(SqlConnection connection)
        {
            long id = 0;
            foreach (var item in Actuators_ids)
            {
                if (item.Ix_identification.StartsWith("TACHODISCS"))
                {
                    continue;
                }
                var ids = Actuators_idItem.Read(connection, item.Ix_identification);
                if (ids != null)
                {
                    if (id == 0) 
                        id = ids.Actuator;
                    if(ids.Actuator != id)
                    {
                        id = -1;
                        break;
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Inserts the actuator row and the driver row as one batch in one transaction and confirms
        /// the log entry with 100 inside it. Unlike Overwrite, it leaves the connection open.
        /// </summary>
        private void Store(SqlConnection connection, ImportLog ilog)
        {

            // The actuator row is inserted before the driver row in the same command text; its
            // parameters come from Actuator.AddParm, the driver's from AddParm.
            string sqlActNew =
@"INSERT INTO [t_actuators] (
             [ix_actuator]
             ,[atype]
         ) VALUES (
             @ix_actuator
             ,@atype
         );" + SQLINSERT;


            // Prop0 to Prop4 are reset to 0 for every newly inserted driver.
            this.Prop0 = 0;
            this.Prop1 = 0;
            this.Prop2 = 0;
            this.Prop3 = 0;
            this.Prop4 = 0;

            // Values above 1 are replaced by 0, so 3 becomes 0 while 0 and 1 are kept; the same
            // rule applies to Id_timamodel.
            Tariffmodel = (Tariffmodel > 1) ? 0 : Tariffmodel;
            Id_timamodel = (Id_timamodel > 1) ? 0 : Id_timamodel;

            if (connection.State == ConnectionState.Closed)
                connection.Open();

            using (SqlTransaction tran = connection.BeginTransaction())
            using (SqlCommand command = new SqlCommand(sqlActNew, connection, tran))
            {
                Actuator.AddParm(command);
                AddParm(command);
                command.ExecuteNonQuery();
                ilog.Confirm(connection, 100, tran);
                tran.Commit();
            }
            Lg.Info(" Fahrer {0} {1}, mit neuer id: {2} gespeichert", Surname, Fname, Ix_driver.ToString());
        }
        /// <summary>
        /// Writes the incoming data over an existing driver. The existing id, group, Prop0 to Prop4
        /// and Tariffmodel are kept, and every other column takes the incoming value. The comment
        /// gets a note naming the import source. With addLink, the driver is also linked to the
        /// group the import targeted. Returns the number of rows the UPDATE changed.
        /// </summary>
        private int Overwrite(SqlConnection connection, DriverItem oldDriver, ImportLog ilog, bool addLink)
        {

            int retval;

            // Groupid still holds the destination group set in Store; it is saved before being
            // replaced, and later becomes the group to link to.
            var oldGroupid = this.Groupid;
            this.Ix_driver = oldDriver.Ix_driver;
            Actuator.Ix_actuator = this.Ix_driver;
            this.Groupid = oldDriver.Groupid;
            ilog.Id_local = this.Ix_driver;
            this.Prop0 = oldDriver.Prop0; this.Prop1 = oldDriver.Prop1; this.Prop2 = oldDriver.Prop2; this.Prop3 = oldDriver.Prop3; this.Prop4 = oldDriver.Prop4;
            this.Tariffmodel = oldDriver.Tariffmodel;

            string source = ilog.GetSource(connection, ilog.Id_source_db);
            // The note is appended to the incoming comment with no separator before it.
            this.Comment = this.Comment + "Von import " + source + " vom " + DateTime.Now.ToShortDateString() + " überschrieben";

            long newGroupLinkId = -1;
            if (addLink)
            {
                // The link id is allocated before the transaction starts, outside it, even if the
                // link later turns out to exist already.
                newGroupLinkId = LoaderHelpers.AllocateIds(AllocateIdTable.TDriverGroup, 1, connection, null);
            }
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            using (SqlTransaction tran = connection.BeginTransaction())
            {

                using (SqlCommand command = new SqlCommand(SQLUpdate, connection, tran))
                {
                    AddParm(command);
                    retval = command.ExecuteNonQuery();
                    if (addLink)
                    {
                        // LinkDriverToGroupIfNotExists replaces the command's text and parameters,
                        // so it must run after the UPDATE has executed.
                        LinkDriverToGroupIfNotExists(command, oldDriver, oldGroupid.Value, newGroupLinkId);
                    }
                    // The log entry is confirmed with Stored plus 100 in the same transaction as
                    // the update.
                    ilog.Confirm(connection, ilog.Stored + 100, tran);
                    tran.Commit();
                    tran.Dispose();
                    command.Dispose();
                }
            }
            connection.Close();

            return retval;
        }
        /// <summary>
        /// Reads one driver by id from the view, optionally only when is_activ &gt; 0; returns null
        /// when no row matches. The id is a number, so only digits and a sign enter the SQL text.
        /// The connection is closed on return.
        /// </summary>
        public static DriverItem Read(SqlConnection connection, Int64 id, bool activeOnly=false)
        {
            DriverItem tbl = null;
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            var cmdText = @"SELECT
             [ix_driver]
             ,[id_card]
             ,[name_card]
             ,[fname]
             ,[surname]
             ,[date_b]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[id_personal]
             ,[date_start]
             ,[date_end]
             ,[groupid]
             ,[phone]
             ,[mobile]
             ,[email]
             ,[address1]
             ,[countrycode]
             ,[postalcode]
             ,[locality]
             ,[comment]
             ,[is_activ]
             ,[selfDriver]
             ,[start_calculation]
             ,[target_time]
             ,[saldo_intern]
             ,[saldo_law]
             ,[saldo_vacation]
             ,[drvlicnr]
             ,[stamp]
             ,[tariffmodel]
             ,[id_timamodel]
             ,[drvlicissuer]
             ,[drvlicexpiry]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_drivers_tree where ix_driver = " + id.ToString();
            if(activeOnly)
                cmdText += " and is_activ > 0";
            using (SqlCommand command = new SqlCommand(cmdText, connection))
            {
                command.CommandTimeout = 7200;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        tbl = new DriverItem().Fill(dr);
                    }
                    dr.Close();
                }
            }
            connection.Close();
            return tbl;
        }

        /// <summary>
        /// Returns other drivers with ix_user = 0 and link_access = -1 whose first name and
        /// surname, cast to nvarchar(40), equal the reference driver's. The reference id itself is
        /// excluded. The connection is closed on return.
        /// </summary>
        internal static List<DriverItem> FindSimilar(SqlConnection connection, DriverItem refDriver)
        {
            var cmdText = @"SELECT
             [ix_driver]
             ,[id_card]
             ,[name_card]
             ,[fname]
             ,[surname]
             ,[date_b]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[id_personal]
             ,[date_start]
             ,[date_end]
             ,[groupid]
             ,[phone]
             ,[mobile]
             ,[email]
             ,[address1]
             ,[countrycode]
             ,[postalcode]
             ,[locality]
             ,[comment]
             ,[is_activ]
             ,[selfDriver]
             ,[start_calculation]
             ,[target_time]
             ,[saldo_intern]
             ,[saldo_law]
             ,[saldo_vacation]
             ,[drvlicnr]
             ,[stamp]
             ,[tariffmodel]
             ,[id_timamodel]
             ,[drvlicissuer]
             ,[drvlicexpiry]
             ,[fullpath]
             ,[parentlist]
             ,[link_access]
         from v_drivers_tree where ix_user = 0 and link_access = -1
                        and ix_driver != @ix_driver
                        and cast(fname as nvarchar(40)) = @fname 
                        and cast(surname as nvarchar(40)) = @surname";

                // Birth date only narrows the search when the reference date is set and after the
                // cutoff; a candidate with no date or a date before the cutoff still matches.
                // Without a usable reference date, birth date is ignored.
                if (refDriver.Date_b != null && refDriver.Date_b > new DateTime(1800, 1, 1))
                    cmdText += " and (date_b = @date_b or date_b is null or date_b < '18000101')";

            if (connection.State == ConnectionState.Closed)
                connection.Open();
            using (SqlCommand command = new SqlCommand(cmdText, connection) { CommandTimeout = 7200 })
            {
                Addnullable(command, "@ix_driver", refDriver.Ix_driver);
                Addnullable(command, "@fname", refDriver.Fname);
                Addnullable(command, "@surname", refDriver.Surname);
                // @date_b is added in every case; the SQL only refers to it when the date clause
                // was appended.
                Addnullable(command, "@date_b", refDriver.Date_b);

                List<DriverItem> ret = Read(command);
                connection.Close();

                return ret;

            }

        }

        /// <summary>
        /// Reuses the given command, replacing its text and parameters. An existing non-empty
        /// comment gets Environment.NewLine and the new text appended; an empty or NULL comment is
        /// replaced by the new text. Returns the number of rows updated, 0 when the driver does not
        /// exist.
        /// </summary>
        internal static int AddCommentToDriver(SqlCommand command, long driverId, string comment)
        {
            command.CommandText = @"
                UPDATE t_drivers 
                    set [comment] =  case when LEN(COALESCE([comment],'')) > 0 then [comment] + @separator + @comment else @comment end
                    where [ix_driver]	= @ix_driver
            ";
            command.Parameters.Clear();
            DbBaseItem.Addnullable(command, "@ix_driver", driverId);
            DbBaseItem.Addnullable(command, "@separator", Environment.NewLine);
            DbBaseItem.Addnullable(command, "@comment", comment);
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Links the driver to an extra group only when that group differs from the driver's own
        /// Groupid. The row is inserted with access 0 and only if no link for the same driver and
        /// group exists. Returns the rows inserted, 0 when skipped or already linked. The command's
        /// text and parameters are replaced.
        /// </summary>
        internal static int LinkDriverToGroupIfNotExists(SqlCommand command, DriverItem driver, long groupId, long ixDriverGroup)
        {
            if (driver.Groupid != groupId)
            {
                command.CommandText = @"
                IF NOT EXISTS (SELECT 1 FROM [t_driver_group] where [driverid] = @driverid and [groupid] = @groupid )
                    INSERT INTO [t_driver_group] ( [ix_driver_group], [access], [driverid], [groupid]) 
                                            VALUES (@ix_driver_group,  @access,  @driverid,  @groupid)
            ";
                command.Parameters.Clear();
                DbBaseItem.Addnullable(command, "@ix_driver_group", ixDriverGroup);
                DbBaseItem.Addnullable(command, "@access", 0);
                DbBaseItem.Addnullable(command, "@driverid", driver.Ix_driver);
                DbBaseItem.Addnullable(command, "@groupid", groupId);
                return command.ExecuteNonQuery();
            }
            return 0;
        }

        /// <summary>
        /// Text used in logs: first name, surname, birth date and id in parentheses.
        /// </summary>
        public override String ToString()
        {
            return String.Format("driver {0} {1} {2} ({3})", Fname, Surname, Date_b, Ix_driver);
        }
        #region IComparable<DriverItem> Members

        /// <summary>
        /// Orders drivers by Ix_driver only, so two items with the same id compare as equal
        /// whatever their other data.
        /// </summary>
        public int CompareTo(DriverItem other)
        {
            return Ix_driver.CompareTo(other.Ix_driver);
        }

        #endregion
    }
}
