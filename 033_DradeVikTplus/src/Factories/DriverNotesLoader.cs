/*
 * Loads, saves and deletes driver and vehicle notes in t_driver_notes, and holds two schema
 * upgrades for that table. The two Get overloads build a WHERE clause from whichever filters are
 * set and map rows with CreateNote. LoadNotes uses a widened, overlap-based date window and maps
 * rows into DriverNoteItem through CreateDriverNoteItem, which reuses CreateNote. SaveNote inserts
 * or updates depending on NoteId and binds values through AddValues, which also stamps creation
 * and change times in UTC. Start and end times are read back as UTC and converted for display, and
 * an optional user id limits Get, updates and deletes to that user's notes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using GaltaFen.DataContract;
using DradeVik.Tplus.Utils;
using DradeVik.Data;
namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// All members are static and keep no state; each call takes a connection string and opens its
    /// own connection.
    /// </summary>
    public class DriverNotesLoader
    {
        /// <summary>
        /// Returns only rows with is_template = 1 that belong to userId, in start order, with
        /// showUtc passed as false.
        /// </summary>
        public static List<DriverNote> GetTemplates(string connectionString, long userId, TimeZoneInfo timeZoneInfo)
        {
            return Get(connectionString, null, null, null, false, timeZoneInfo, userId, true);
        }
        /// <summary>
        /// Each filter is added to the WHERE text only when its argument is set, and the matching
        /// parameter is bound further down under the same test, so the two must stay in step. A
        /// period keeps the notes that overlap it: end at or after periodStart and start before
        /// periodEnd. Example: for the period [d, d + 1 day), a note ending exactly at d is kept,
        /// but one starting exactly at d + 1 day is not. With loadTemplates true, only is_template
        /// = 1 and the user filter apply.
        /// </summary>
        public static List<DriverNote> Get(string connectionString, long? driverId, long? vehicleId, DateTime? periodStart, DateTime? periodEnd, bool showUtc, TimeZoneInfo timeZoneInfo, long? userId = null, bool loadTemplates = false)
        {
            string cond;
            if (loadTemplates)
            {
                cond = " is_template = 1 ";
            }
            else
            {
                cond = " is_template = 0 ";

                if (periodStart != null)
                    cond += " AND enddate >= @from ";

                if (periodEnd != null)
                    cond += " AND startdate < @to ";

                if (driverId != null)
                    cond += " AND driverid = @driverid ";
                
                if(vehicleId != null)
                    cond += " AND vehicleid = @vehicleid ";
            }
            
            // Applied in both modes, so templates and ordinary notes can both be limited to one
            // user.
            if (userId != null)
                cond += " AND userid = @userid ";

            string sql = $@"        
                SELECT id, ntype, startdate, enddate, text, driverid, vehicleid, text, userid
                        , creation_date, change_date, is_template, usr.name AS username
                    FROM t_driver_notes LEFT JOIN t_users usr ON usr.ix_user = userid
                    WHERE {cond}
                    ORDER BY startdate;
            ";
            
            var result = new List<DriverNote>();
            
            // A note with no driver or vehicle is read by CreateNote with a null driver or vehicle
            // id.
            using (var wrapper = new DradeVik.Tplus.Dss.DssBase(connectionString).CreateSqlCommandWrapper(sql, System.Data.IsolationLevel.Unspecified))
            {
                // Ten minutes, against the 60 seconds LoadNotes allows.
                wrapper.Command.CommandTimeout = 600;
                
                if (driverId != null)
                    wrapper.Command.Parameters.AddWithValue("@driverid", driverId.Value);

                if (vehicleId != null)
                    wrapper.Command.Parameters.AddWithValue("@vehicleid", vehicleId.Value);

                if (periodStart != null)
                {
                    wrapper.Command.Parameters.AddWithValue("@from", periodStart.Value);
                }
                if (periodEnd != null)
                {
                    wrapper.Command.Parameters.AddWithValue("@to", periodEnd.Value);
                }

                if (userId != null)
                    wrapper.Command.Parameters.AddWithValue("@userid", (long)userId);

                using (var reader = wrapper.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Passing null makes CreateNote allocate a plain DriverNote.
                        DriverNote dn = CreateNote(reader, null, showUtc, timeZoneInfo);
                        result.Add(dn);
                    }
                }
            }
            
            return result;

        }

        /// <summary>
        /// Turns one day into the period [day, day + 1 day); a null day leaves both bounds unset,
        /// so no date filter applies. Example: day d gives periodStart d and periodEnd d plus 24
        /// hours.
        /// </summary>
        public static List<DriverNote> Get(string connectionString, long? driverId, long? vehicleId, DateTime? day, bool showUtc, TimeZoneInfo timeZoneInfo, long? userId = null, bool loadTemplates = false)
        {
            return Get(connectionString, driverId, vehicleId, day != null ? day.Value : null, day != null ? day.Value.AddDays(1) : null, showUtc, timeZoneInfo, userId, loadTemplates);
        }
        
        /// <summary>
        /// Unlike Get, always filters by date, never by user, and returns DriverNoteItem rows that
        /// carry a user name. When ntype is given, only notes of that type are kept.
        /// </summary>
        public static List<DriverNoteItem> LoadNotes(string connectionString, long? driverId, long? vehicleId, DateTime fromUtc, DateTime toUtc, bool showUtc, TimeZoneInfo timeZoneInfo, short? ntype = null)
        {
            // The range is widened by one day on each side. The filter below catches notes that
            // start or end inside that range, and notes that span the whole of it.
            fromUtc = fromUtc.AddDays(-1);
            toUtc = toUtc.AddDays(1);

            // An empty clause drops that filter; each parameter is bound below only under the same
            // test.
            string driverclause  = "";
            if(driverId != null)
                driverclause = " AND driverid = @driverid ";

            string vehicleclause = "";
            if(vehicleId != null)
                vehicleclause = " AND vehicleid = @vehicleid ";

            // The three OR branches catch a note that starts inside the window, ends inside it, or
            // encloses it. Example: for the widened window [f, t), a note from f minus 2 hours to
            // t plus 2 hours matches only the third branch; a note ending exactly at f matches
            // none.
            var sql = $@"
                SELECT note.id, note.driverid, note.vehicleid, note.ntype, note.startdate, note.enddate
                       , note.text, note.userid, note.creation_date, note.change_date, note.is_template
                       , usr.name as username 
                from t_driver_notes note 
                left join t_users usr on usr.ix_user = userid

                where ((startdate >= @fromdate and startdate < @todate) or (enddate > @fromdate and enddate <= @todate) or (startdate < @fromdate and enddate > @todate))
                AND note.is_template = 0
                {driverclause}
                {vehicleclause}
                and (@ntype is null or ntype = @ntype)
                order by startdate
            ";

            var result = new List<DriverNoteItem>();

            using (var wrapper = new DradeVik.Tplus.Dss.DssBase(connectionString).CreateSqlCommandWrapper(sql, System.Data.IsolationLevel.Unspecified))
            {
                wrapper.Command.CommandTimeout = 60;

                if (driverId != null)
                    wrapper.Command.Parameters.AddWithValue("@driverid", driverId.Value);

                if(vehicleId != null)
                    wrapper.Command.Parameters.AddWithValue("@vehicleid", vehicleId.Value);

                wrapper.Command.Parameters.AddWithValue("@fromdate", fromUtc);

                wrapper.Command.Parameters.AddWithValue("@todate", toUtc);

                // @ntype is always bound because the SQL always names it; DBNull makes "@ntype is
                // null" true, so notes of every type pass.
                if (ntype != null)
                    wrapper.Command.Parameters.AddWithValue("@ntype", ntype);
                else
                    wrapper.Command.Parameters.AddWithValue("@ntype", DBNull.Value);

                using (var reader = wrapper.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DriverNoteItem driverNote = CreateDriverNoteItem(reader, showUtc, timeZoneInfo);
                        result.Add(driverNote);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// When userId is given, it overwrites note.UserId before binding, so the note is saved as
        /// that user's. A NoteId of 0 or less means insert; the new id comes back through OUTPUT
        /// INSERTED.id and is written into note.NoteId. Otherwise the row with that id is updated,
        /// and with userId set only if it already belongs to that user, so false means no row
        /// matched. creation_date is left untouched on update.
        /// </summary>
        public static bool SaveNote(string connectionString, DriverNote note, long? userId = null)
        {
            if (userId != null)
                note.UserId = userId.Value;

            bool insert = note.NoteId <= 0;

            string sql;

            if (insert)
            {
                sql = @"
                    insert into t_driver_notes (driverid, vehicleid, ntype,startdate,enddate,text,userid,creation_date,change_date, is_template) 
                        output INSERTED.id
                    values (@driverid,@vehicleid,@ntype,@startdate,@enddate,@text,@userid,@creationdate,@changedate, @istemplate)";
            }
            else
            {
                sql = $@"
                    UPDATE [t_driver_notes] SET
                    driverid = @driverid
                    ,vehicleid = @vehicleid
                    ,ntype = @ntype 
                    ,startdate = @startdate
                    ,enddate = @enddate
                    ,text = @text
                    ,userid = @userid
                    ,change_date = @changedate
                    ,is_template = @istemplate
                    where id = @id {(userId != null ? "AND userid = @userid " : "")}
                ";
            }



            using (var sqlWrapper = new SqlConnectionWrapper(connectionString, System.Data.IsolationLevel.Unspecified))
            {
                using (var sqlCmd = new SqlCommand(sql, sqlWrapper.Connection, sqlWrapper.Transaction))
                {
                    sqlCmd.CommandTimeout = 300;
                    AddValues(note, sqlCmd, insert);
                    if (insert)
                    {
                        // ExecuteScalar returns the single OUTPUT value, which is the new id.
                        var noteId = sqlCmd.ExecuteScalar();

                        note.NoteId = Convert.ToInt32(noteId);

                        return note.NoteId > 0;
                    }
                    else
                    {
                        var affected = sqlCmd.ExecuteNonQuery();
                        return affected > 0;
                    }

                }
            }
        }
        /// <summary>
        /// Opens its own connection and deletes without a transaction.
        /// </summary>
        public static bool DeleteNote(string connectionString, int noteId, long? userId = null)
        {
            using (var sqlWrapper = new SqlConnectionWrapper(connectionString, System.Data.IsolationLevel.Unspecified))
            {
                return DeleteNote(noteId, sqlWrapper.Connection, null, userId);
            }
        }

        /// <summary>
        /// With userId, the delete also requires the note to belong to that user, so another user's
        /// note is left alone and false is returned; false also covers an id that does not exist.
        /// </summary>
        public static bool DeleteNote(int noteId, SqlConnection connection, SqlTransaction transaction, long? userId = null)
        {
            string sql = "DELETE FROM t_driver_notes WHERE id = @id";

            if (userId != null)
                sql += " AND userid = @userId ";

            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                var idParm = new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = noteId };
                sqlc.Parameters.Add(idParm);

                if (userId != null)
                {
                    var useridparm = new SqlParameter("@userId", System.Data.SqlDbType.BigInt) { Value = userId };
                    sqlc.Parameters.Add(useridparm);
                }

                int affected = sqlc.ExecuteNonQuery();
                return affected > 0;
            }
        }

        
        private static void AddValues(DriverNote driverNote, SqlCommand command, bool isInsert)
        {
            DateTime nowutc = DateTime.Now.ToUniversalTime();
            
            if (isInsert)
            {
                driverNote.CreationDate = nowutc;
                command.Parameters.AddWithNullableValue("@creationdate", driverNote.CreationDate);
            }
            else
            {
                command.Parameters.AddWithValue("@id", driverNote.NoteId);
            }

            // Zero is taken as no driver and stored as null rather than as id 0; the same holds
            // for the vehicle, whose column has a foreign key to t_vehicles.
            if (driverNote.DriverId == 0)
                driverNote.DriverId = null;

            if (driverNote.VehicleId == 0)
                driverNote.VehicleId = null;

            command.Parameters.AddWithNullableValue("@driverid", driverNote.DriverId);

            command.Parameters.AddWithNullableValue("@vehicleid", driverNote.VehicleId);

            command.Parameters.AddWithValue("@ntype", driverNote.NoteType);

            // Start and end are written unchanged; CreateNote marks them UTC when reading, so they
            // are expected in UTC here.
            command.Parameters.AddWithValue("@startdate", driverNote.StartDate);

            command.Parameters.AddWithValue("@enddate", driverNote.EndDate);

            command.Parameters.AddWithNullableValue("@text", driverNote.Text);

            command.Parameters.AddWithValue("@userid", driverNote.UserId);

            driverNote.ChangeDate = nowutc;
            command.Parameters.AddWithValue("@changedate", driverNote.ChangeDate);

            command.Parameters.AddWithValue("@istemplate", driverNote.IsTemplate);
        }

        /// <summary>
        /// Fills a DriverNoteItem through CreateNote, then sets UserName from the joined user name,
        /// except that user id 1 shows "-".
        /// </summary>
        private static DriverNoteItem CreateDriverNoteItem(SqlDataReader reader, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            DriverNoteItem driverNote = new DriverNoteItem();
            CreateNote(reader, driverNote, showUtc, timeZoneInfo);
            driverNote.UserName = driverNote.UserId == 1 ? "-" : reader.GetFieldValue<string>("username");

            return driverNote;
        }

        /// <summary>
        /// Fills the note it is given, which lets CreateDriverNoteItem pass in a DriverNoteItem;
        /// when given null it creates a new DriverNote.
        /// </summary>
        private static DriverNote CreateNote(SqlDataReader reader, DriverNote note, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            note = note ?? new DriverNote();

            note.NoteId = reader.GetFieldValue<int>("id");
            note.VehicleId = reader.GetFieldValue<long?>("vehicleid");
            note.DriverId = reader.GetFieldValue<long?>("driverid");
            note.NoteType = (NoteTypes)reader.GetFieldValue<short>("ntype");

            // Stored times carry no kind, so they are marked UTC before ToDisplaytime converts
            // them using showUtc and the time zone; the creation and change dates below are left
            // as read.
            note.StartDate = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("startdate"), DateTimeKind.Utc);
            note.StartDate = note.StartDate.ToDisplaytime(showUtc, timeZoneInfo);
            note.EndDate = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("enddate"), DateTimeKind.Utc);
            note.EndDate = note.EndDate.ToDisplaytime(showUtc, timeZoneInfo);

            note.Text = reader.GetFieldValue<string>("text");
            note.UserId = reader.GetFieldValue<long>("userid");

            note.CreationDate = reader.GetFieldValue<DateTime>("creation_date");
            note.ChangeDate = reader.GetFieldValue<DateTime>("change_date");
            note.IsTemplate = reader.GetFieldValue<bool>("is_template");

            // username comes from the left join with t_users.
            note.LastUserName = reader.GetFieldValue<string>("username");

            return note;
        }

        /// <summary>
        /// Runs only while vehicleid is missing, so a second run does nothing. It makes driverid
        /// nullable so a note can belong to a vehicle alone, adds vehicleid with a foreign key to
        /// t_vehicles, and indexes vehicleid for the vehicle filters in Get and LoadNotes.
        /// </summary>
        public static void UpdateTable(SqlCommand sqlCmd)
        {
            string sql = @"
                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'vehicleid' AND Object_ID = Object_ID(N't_driver_notes'))
                BEGIN
                    ALTER TABLE [t_driver_notes] ALTER COLUMN driverid BIGINT NULL
                    ALTER TABLE [t_driver_notes] ADD vehicleid BIGINT NULL

                    ALTER TABLE [t_driver_notes] WITH CHECK ADD CONSTRAINT [FK_t_driver_notes_t_vehicles] FOREIGN KEY ([vehicleid])
                    REFERENCES [t_vehicles] ([ix_vehicle])

                    IF NOT EXISTS (SELECT 1 FROM dbo.sysindexes WHERE id = OBJECT_ID(N't_driver_notes') AND name = N'ix_driver_notes_vehicleid')
                        CREATE NONCLUSTERED INDEX ix_driver_notes_vehicleid ON [t_driver_notes] (vehicleid)
                END";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds is_template as NOT NULL with default 0, so every existing note becomes a
        /// non-template; Get and LoadNotes filter on this column and need it to exist.
        /// </summary>
        public static void UpdateTable2(SqlCommand sqlCmd)
        {
            string sql = @"
                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'is_template' AND Object_ID = Object_ID(N't_driver_notes'))
                BEGIN
                    ALTER TABLE [t_driver_notes] ADD is_template BIT NOT NULL DEFAULT (0)
                END";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
