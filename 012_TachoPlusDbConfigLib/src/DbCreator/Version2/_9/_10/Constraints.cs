/*
 * Brings an existing SQL Server schema up to a fixed set of unique constraints, indexes, column
 * defaults, foreign keys and check constraints, then passes the same command to three event-detail
 * loader steps. Create runs the scripts one at a time over a single reused SqlCommand, in array
 * order. Most scripts first look up their constraint or index by name in the catalog, so a second
 * run leaves them alone. The unnamed DEFAULT additions have no such guard; they raise error 1781
 * when the column already has a default, and Create ignores exactly that error number.
 */
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    /// <summary>
    /// Beyond keys, the script list sets data rules. uk_t_company_cards and
    /// uk_t_vu_day_activity_details use IGNORE_DUP_KEY = ON, so a row with a duplicate key is
    /// dropped with a warning instead of failing the insert. In t_tariffperiods, from_minute must
    /// be 0..1440, to_minute must be below 2880, weekdays must be 0..127, and to_minute must be
    /// above from_minute. The defaults 0, 1 and 62 pass all four checks; a span of 1380 to 1500
    /// passes, while 1500 to 1380 fails. When a t_drivers row is deleted, its
    /// t_driver_speeds_loaded rows go with it, and so do their t_driver_speeds rows.
    /// </summary>
    internal class Constraints
    {
        /// <summary>
        /// sqlConnection must already be open and must point at a database where every table named
        /// in the scripts exists. ALTER TABLE or CREATE INDEX against a missing table raises an
        /// error other than 1781, which ends the run. The command is never given a Transaction, so
        /// a pending local transaction on this connection would make ExecuteNonQuery throw. Nothing
        /// is returned. Normal completion means each script ran, was skipped by its own IF test, or
        /// reported a default already bound, and then all three loader steps ran. Scripts that had
        /// already run are not rolled back if a later one throws.
        /// </summary>
        internal static void Create(SqlConnection sqlConnection)
        {
            // One command object serves every script and all three loaders. The using block
            // disposes it when the loaders finish or when any exception leaves the block. The
            // connection itself stays open and remains the caller's to close.
            using (var cmd = sqlConnection.CreateCommand())
            {
                // Execution follows array order, and the order matters. A foreign key may only
                // reference a primary key or a unique constraint or index. So
                // fk_t_actuators_ids_t_driving_licenses_rfid, which targets
                // t_actuators_ids.ix_identification, needs uk_actuators_ids_ix_identification to
                // exist first. Likewise, the t_vu_day_* keys on
                // t_evntsources_ids.ix_identification need uk_evntsources_ids_ix_identification.
                // Both uk_ entries sit near the head of the array.
                foreach (var sSQL in sqlScripts)
                {
                    // Each array entry is one batch: its IF test and the statement it guards are
                    // sent together, so the catalog check and the change happen in one round trip.
                    // The previous entry's text is simply overwritten; no parameters are used, so
                    // nothing else carries over.
                    cmd.CommandText = sSQL;
                    // The try wraps only this one script, so a tolerated error moves on to the
                    // next entry instead of abandoning the rest of the list.
                    try
                    {
                        // The returned row count is discarded, since these DDL batches affect no
                        // rows. On a second run, the entry for uk_t_users_ulogin finds its name in
                        // sys.indexes and does nothing. The unguarded DEFAULT ((0)) FOR [target]
                        // on t_driver_day_activities finds a default already bound, raises 1781,
                        // and is caught below.
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        // SqlException.Number reports the first error in the exception's Errors
                        // collection. 1781 is SQL Server's error for a column that already has a
                        // DEFAULT bound to it, and that case counts as already done. Every other
                        // number is rethrown with its stack intact. Examples are a missing table,
                        // or a WITH CHECK foreign key or check constraint that existing rows
                        // violate. A rethrow stops the loop and skips the loader steps. Exceptions
                        // other than SqlException are not caught at all.
                        if (ex.Number != 1781)
                            throw;
                        else
                            continue;
                    }
                }
                // The event details' tables (the loaders' own steps, as Tables.Create joins the others): their foreign
                // keys reference t_events_base's ix_event, a candidate key only once uk_event_ix_event above exists.
                DradeVik.Tplus.Factories.EventGnssPlacesLoader.TableCreate(cmd);
                // Reached only after every script above was applied, skipped by its guard or
                // excused as 1781. The loader receives the same command, whose CommandText still
                // holds the last script's text.
                DradeVik.Tplus.Factories.EventVehicleUnitsUsedLoader.TableCreate(cmd);
                // Last of the three loader steps. An exception from any of them reaches the caller
                // after the command is disposed, and whatever the scripts and earlier loaders
                // already changed stays in place.
                DradeVik.Tplus.Factories.EventVuCardIWRecordsLoader.TableCreate(cmd);
            }
        }

        /// <summary>
        /// Static and readonly: the list is built once per process and the field cannot be
        /// reassigned, though its elements could still be replaced. Entries run in four groups:
        /// unique constraints and indexes, then column defaults, then foreign keys, then check
        /// constraints on t_tariffperiods. Named objects are guarded by a lookup in sys.indexes,
        /// dbo.sysobjects (type 'D'), sys.foreign_keys or sys.check_constraints. Most named foreign
        /// keys and checks are followed by an IF EXISTS … CHECK CONSTRAINT entry that enables them.
        /// Entries marked as unnamed receive a server-generated name, so no name lookup can guard
        /// them.
        /// </summary>
        private static readonly string[] sqlScripts = new[]
        {
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_actuators_ids]') AND name = N'uk_actuators_ids_ix_identification')
            ALTER TABLE [t_actuators_ids] ADD  CONSTRAINT [uk_actuators_ids_ix_identification] UNIQUE NONCLUSTERED 
            (
                [ix_identification] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_actuators_ids]') AND name = N'ui_actuators_ids_ix_identification')
            CREATE UNIQUE NONCLUSTERED INDEX [ui_actuators_ids_ix_identification] ON [t_actuators_ids]
            (
                [ix_identification] ASC
            )
            INCLUDE ( 	[id]) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_company_cards]') AND name = N'uk_t_company_cards')
            CREATE UNIQUE NONCLUSTERED INDEX [uk_t_company_cards] ON [t_company_cards]
            (
                [ix_identification] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driver_day_activities]') AND name = N'ix_t_driver_day_activities_activity_update')
            CREATE NONCLUSTERED INDEX [ix_t_driver_day_activities_activity_update] ON [t_driver_day_activities]
            (
                [driverid] ASC,
                [timezone] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driver_day_activity_details]') AND name = N'ix_t_driver_day_activity_details_event_end')
            CREATE NONCLUSTERED INDEX [ix_t_driver_day_activity_details_event_end] ON [t_driver_day_activity_details]
            (
                [id_event_end] ASC,
                [day_date] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driver_day_activity_details]') AND name = N'ix_t_driver_day_activity_details_id_event_day_date_mt_from')
            CREATE NONCLUSTERED INDEX [ix_t_driver_day_activity_details_id_event_day_date_mt_from] ON [t_driver_day_activity_details]
            (
                [id_event] ASC,
                [day_date] ASC,
                [mt_from] ASC
            )
            INCLUDE ( 	[mt_duration],
                [flag_activity]) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driver_speeds_loaded]') AND name = N'uk_driver_speeds_loaded')
            ALTER TABLE [t_driver_speeds_loaded] ADD  CONSTRAINT [uk_driver_speeds_loaded] UNIQUE NONCLUSTERED 
            (
                [actuator] ASC,
                [from_date] ASC,
                [to_date] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driver_supplement]') AND name = N'PK_t_driver_supplement')
            ALTER TABLE [t_driver_supplement] ADD  CONSTRAINT [PK_t_driver_supplement] PRIMARY KEY NONCLUSTERED 
            (
                [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_drivers]') AND name = N'ix_groupe')
            CREATE NONCLUSTERED INDEX [ix_groupe] ON [t_drivers]
            (
                [groupid] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_drivers]') AND name = N'ix_t_drivers_activity_update')
            CREATE NONCLUSTERED INDEX [ix_t_drivers_activity_update] ON [t_drivers]
            (
                [groupid] ASC,
                [ix_driver] ASC,
                [date_start] ASC,
                [date_end] ASC,
                [start_calculation] ASC,
                [target_time] ASC,
                [saldo_intern] ASC,
                [saldo_law] ASC,
                [saldo_vacation] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_driving_licenses_RFID]') AND name = N'uk_t_driving_licenses_RFID')
            ALTER TABLE [t_driving_licenses_RFID] ADD  CONSTRAINT [uk_t_driving_licenses_RFID] UNIQUE NONCLUSTERED 
            (
                [RFID] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_events_base]') AND name = N'uk_event_eventsource_id')
            ALTER TABLE [t_events_base] ADD  CONSTRAINT [uk_event_eventsource_id] UNIQUE NONCLUSTERED 
            (
                [eventsource_id] ASC,
                [edatetime] ASC,
                [actuator_id] ASC,
                [etype] ASC,
                [esubtype] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_events_base]') AND name = N'uk_event_ix_event')
            ALTER TABLE [t_events_base] ADD  CONSTRAINT [uk_event_ix_event] UNIQUE NONCLUSTERED 
            (
                [ix_event] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_events_base]') AND name = N'ix_event_eventsource_id')
            CREATE NONCLUSTERED INDEX [ix_event_eventsource_id] ON [t_events_base]
            (
                [eventsource_id] ASC,
                [edatetime] ASC
            )
            INCLUDE ( 	[actuator_id],
                [etype],
                [esubtype]) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_evntsources_ids]') AND name = N'uk_evntsources_ids_ix_identification')
            ALTER TABLE [t_evntsources_ids] ADD  CONSTRAINT [uk_evntsources_ids_ix_identification] UNIQUE NONCLUSTERED 
            (
                [ix_identification] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_evntsources_ids]') AND name = N'ui_evntsources_ids_ix_identification')
            CREATE NONCLUSTERED INDEX [ui_evntsources_ids_ix_identification] ON [t_evntsources_ids]
            (
                [ix_identification] ASC
            )
            INCLUDE ( 	[id]) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_jobs_split]') AND name = N'IX_t_jobs_split')
            CREATE NONCLUSTERED INDEX [IX_t_jobs_split] ON [t_jobs_split]
            (
                [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_langs] ADD UNIQUE NONCLUSTERED 
            (
                [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_references]') AND name = N'ix_t_references_source')
            CREATE NONCLUSTERED INDEX [ix_t_references_source] ON [t_references]
            (
                [reftype] ASC,
                [source_id] ASC,
                [ix_reference] ASC,
                [lastdtime] ASC,
                [firstdtime] ASC,
                [parse_state] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_references]') AND name = N'ix_t_references_source_id_lastdtime')
            CREATE NONCLUSTERED INDEX [ix_t_references_source_id_lastdtime] ON [t_references]
            (
                [source_id] ASC,
                [lastdtime] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_references]') AND name = N'ix_t_references_status')
            CREATE NONCLUSTERED INDEX [ix_t_references_status] ON [t_references]
            (
                [source_id] ASC,
                [reftype] ASC,
                [firstdtime] ASC,
                [ix_reference] ASC,
                [collection_dtime] ASC
            )
            INCLUDE ( 	[parse_state]) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_timaterminals]') AND name = N'uk_ix_identification_evntsource_id')
            ALTER TABLE [t_timaterminals] ADD  CONSTRAINT [uk_ix_identification_evntsource_id] UNIQUE NONCLUSTERED 
            (
                [ix_identification_evntsource_id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_timezones] ADD UNIQUE NONCLUSTERED 
            (
                [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_tzinfo]') AND name = N'uk_t_tzinfo_tzend')
            ALTER TABLE [t_tzinfo] ADD  CONSTRAINT [uk_t_tzinfo_tzend] UNIQUE NONCLUSTERED 
            (
                [timezone] ASC,
                [tzend] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_tzinfo]') AND name = N'uk_t_tzinfo_tzstart')
            ALTER TABLE [t_tzinfo] ADD  CONSTRAINT [uk_t_tzinfo_tzstart] UNIQUE NONCLUSTERED 
            (
                [timezone] ASC,
                [tzstart] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_tzinfo]') AND name = N'uk_t_tzinfo_utcend')
            ALTER TABLE [t_tzinfo] ADD  CONSTRAINT [uk_t_tzinfo_utcend] UNIQUE NONCLUSTERED 
            (
                [timezone] ASC,
                [utcend] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_users]') AND name = N'uk_t_users_ulogin')
            ALTER TABLE [t_users] ADD  CONSTRAINT [uk_t_users_ulogin] UNIQUE NONCLUSTERED 
            (
                [ulogin] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_vehicles]') AND name = N'uk_t_vehicles_id_plate')
            ALTER TABLE [t_vehicles] ADD  CONSTRAINT [uk_t_vehicles_id_plate] UNIQUE NONCLUSTERED 
            (
                [id_plate] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_vehicles]') AND name = N'idx_vehicle_groupid')
            CREATE NONCLUSTERED INDEX [idx_vehicle_groupid] ON [t_vehicles]
            (
                [groupid] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[t_vu_day_activity_details]') AND name = N'uk_t_vu_day_activity_details')
            CREATE UNIQUE NONCLUSTERED INDEX [uk_t_vu_day_activity_details] ON [t_vu_day_activity_details]
            (
                [eventsourceid] ASC,
                [esubtype] ASC,
                [startdate] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = ON, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_actuators_ids_actuator]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_actuators_ids] ADD  CONSTRAINT [df_actuators_ids_actuator]  DEFAULT ((0)) FOR [actuator]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_actuators_ids_ix_identification]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_actuators_ids] ADD  CONSTRAINT [df_actuators_ids_ix_identification]  DEFAULT ('') FOR [ix_identification]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_actuators_ids_validfrom]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_actuators_ids] ADD  CONSTRAINT [df_actuators_ids_validfrom]  DEFAULT ('19700101') FOR [validfrom]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_actuators_ids_validuntil]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_actuators_ids] ADD  CONSTRAINT [df_actuators_ids_validuntil]  DEFAULT ('22000101') FOR [validuntil]
            END
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_company_cards] ADD  DEFAULT ((1)) FOR [is_activ]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_company_cards] ADD  DEFAULT ('') FOR [number]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_company_cards] ADD  DEFAULT ('UNK') FOR [label]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_company_cards] ADD  DEFAULT ('') FOR [name]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_company_cards] ADD  DEFAULT ((1)) FOR [groupid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [target]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [drive]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [work]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [standby]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [vacation]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [other]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [other_law]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [short_pause]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [report_0]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [report_1]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [report_2]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [report_3]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [report_4]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_target]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_drive]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_work]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_short_pause]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_standby]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_other]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_other_law]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_report_0]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_report_1]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_report_2]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_report_3]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_report_4]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [saldo]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [saldo_standby]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [saldo_vacation]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [saldo_law]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [saldo_standby_law]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [allow_week_law]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [allow_standby_week_law]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [flag_info]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [timapending]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [timawork]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [timashortwork]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [timaroule]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_timawork]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_timashortwork]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_timaroule]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [timarouleweek]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_timarouleweek]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_type]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_0]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_1]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_2]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_3]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_4]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [rule_ctr_5]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_rule_ctr_0]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_rule_ctr_1]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_rule_ctr_2]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_rule_ctr_3]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_rule_ctr_4]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activities] ADD  DEFAULT ((0)) FOR [s_rule_ctr_5]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_details] ADD  DEFAULT ((0)) FOR [mt_from]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_details] ADD  DEFAULT ((0)) FOR [mt_duration]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_details] ADD  DEFAULT ((0)) FOR [flag_activity]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_status] ADD  DEFAULT ((0)) FOR [locked]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_status] ADD  DEFAULT ('') FOR [progress]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_status] ADD  DEFAULT (getdate()) FOR [updated]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_activity_status] ADD  DEFAULT (0x0000000000000000) FOR [to_stamp]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_messages] ADD  DEFAULT ((0)) FOR [mt_from]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_messages] ADD  DEFAULT ((0)) FOR [mt_to]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_messages] ADD  DEFAULT ((0)) FOR [mt_value1]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_day_messages] ADD  DEFAULT ((0)) FOR [mt_value2]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_supplement] ADD  DEFAULT ((-1)) FOR [basetypeid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers] ADD  DEFAULT ((-1)) FOR [milog_base_salary_cent]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers] ADD  DEFAULT ((-1)) FOR [milog_min_salary_cent]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers] ADD  DEFAULT ((0)) FOR [milog_flags]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driving_licenses_RFID] ADD  DEFAULT ((0)) FOR [tima_active]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_evntsource_ids_eventsource]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_evntsources_ids] ADD  CONSTRAINT [df_evntsource_ids_eventsource]  DEFAULT ((0)) FOR [eventsource]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_evntsource_ids_ix_identification]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_evntsources_ids] ADD  CONSTRAINT [df_evntsource_ids_ix_identification]  DEFAULT ('') FOR [ix_identification]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_evntsources_ids_validfrom]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_evntsources_ids] ADD  CONSTRAINT [df_evntsources_ids_validfrom]  DEFAULT ('19700101') FOR [validfrom]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[df_evntsources_ids_validuntil]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_evntsources_ids] ADD  CONSTRAINT [df_evntsources_ids_validuntil]  DEFAULT ('22000101') FOR [validuntil]
            END
        ",
            @"
            IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[DF_t_job_triggers_type]') AND type = 'D')
            BEGIN
            ALTER TABLE [t_job_triggers] ADD  CONSTRAINT [DF_t_job_triggers_type]  DEFAULT ((0)) FOR [type]
            END
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_jobs] ADD  DEFAULT ((0)) FOR [type]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_license_monitor] ADD  DEFAULT (getdate()) FOR [start]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((0)) FOR [usderid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((0)) FOR [driverid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((0)) FOR [vehicleid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ('-') FOR [host]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ('-') FOR [win_user]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((0)) FOR [enum_type]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((0)) FOR [subtype]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((0)) FOR [usderid_ack]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ('-') FOR [host_ack]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ('-') FOR [win_user_ack]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ((-1)) FOR [number]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT ('') FOR [comment]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_log] ADD  DEFAULT (0x0000000000000000) FOR [to_stamp]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_references] ADD  DEFAULT ((0)) FOR [parse_version]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariff_tariffperiods] ADD  DEFAULT ((0)) FOR [tariffid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariff_tariffperiods] ADD  DEFAULT ((0)) FOR [tariffperiodid]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods] ADD  DEFAULT ('-') FOR [label]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods] ADD  DEFAULT ((62)) FOR [weekdays]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods] ADD  DEFAULT ((255)) FOR [activity]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods] ADD  DEFAULT ((0)) FOR [from_minute]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods] ADD  DEFAULT ((1)) FOR [to_minute]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods] ADD  DEFAULT ((1.0)) FOR [factor]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_timadayexceptions] ADD  DEFAULT ((0)) FOR [enum_type]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_timadayexceptions] ADD  DEFAULT (getdate()) FOR [updated]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_timarouleexceptions] ADD  DEFAULT ((0)) FOR [flag_actiondisable]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_timarouleexceptions] ADD  DEFAULT (getdate()) FOR [updated]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles] ADD  DEFAULT ((-1)) FOR [milog_base_salary_cent]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles] ADD  DEFAULT ((-1)) FOR [milog_min_salary_cent]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles] ADD  DEFAULT ((0)) FOR [milog_flags]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vu_day_activities] ADD  DEFAULT ((0)) FOR [enum_lock]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_actuators_ids_actuator]') AND parent_object_id = OBJECT_ID(N'[t_actuators_ids]'))
            ALTER TABLE [t_actuators_ids]  WITH CHECK ADD  CONSTRAINT [fk_actuators_ids_actuator] FOREIGN KEY([actuator])
            REFERENCES [t_actuators] ([ix_actuator])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_actuators_ids_actuator]') AND parent_object_id = OBJECT_ID(N'[t_actuators_ids]'))
            ALTER TABLE [t_actuators_ids] CHECK CONSTRAINT [fk_actuators_ids_actuator]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_attestations]  WITH CHECK ADD FOREIGN KEY([ix_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_company_cards]  WITH CHECK ADD FOREIGN KEY([groupid])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_driver_day_activities]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activities]'))
            ALTER TABLE [t_driver_day_activities]  WITH CHECK ADD  CONSTRAINT [fk_t_drivers_t_driver_day_activities] FOREIGN KEY([driverid])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_driver_day_activities]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activities]'))
            ALTER TABLE [t_driver_day_activities] CHECK CONSTRAINT [fk_t_drivers_t_driver_day_activities]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timezones_t_driver_day_activities]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activities]'))
            ALTER TABLE [t_driver_day_activities]  WITH CHECK ADD  CONSTRAINT [fk_t_timezones_t_driver_day_activities] FOREIGN KEY([timezone])
            REFERENCES [t_timezones] ([ix_timezone])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timezones_t_driver_day_activities]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activities]'))
            ALTER TABLE [t_driver_day_activities] CHECK CONSTRAINT [fk_t_timezones_t_driver_day_activities]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_activities_details_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activity_details]'))
            ALTER TABLE [t_driver_day_activity_details]  WITH CHECK ADD  CONSTRAINT [fk_t_driver_day_activities_details_t_drivers] FOREIGN KEY([id_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_activities_details_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activity_details]'))
            ALTER TABLE [t_driver_day_activity_details] CHECK CONSTRAINT [fk_t_driver_day_activities_details_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_activity_status_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activity_status]'))
            ALTER TABLE [t_driver_day_activity_status]  WITH CHECK ADD  CONSTRAINT [fk_t_driver_day_activity_status_t_drivers] FOREIGN KEY([id_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_activity_status_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_activity_status]'))
            ALTER TABLE [t_driver_day_activity_status] CHECK CONSTRAINT [fk_t_driver_day_activity_status_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_messages_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_messages]'))
            ALTER TABLE [t_driver_day_messages]  WITH CHECK ADD  CONSTRAINT [fk_t_driver_day_messages_t_drivers] FOREIGN KEY([id_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_messages_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_messages]'))
            ALTER TABLE [t_driver_day_messages] CHECK CONSTRAINT [fk_t_driver_day_messages_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_messages_t_timaroules]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_messages]'))
            ALTER TABLE [t_driver_day_messages]  WITH CHECK ADD  CONSTRAINT [fk_t_driver_day_messages_t_timaroules] FOREIGN KEY([id_timaroule])
            REFERENCES [t_timaroules] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_day_messages_t_timaroules]') AND parent_object_id = OBJECT_ID(N'[t_driver_day_messages]'))
            ALTER TABLE [t_driver_day_messages] CHECK CONSTRAINT [fk_t_driver_day_messages_t_timaroules]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_driver_group]') AND parent_object_id = OBJECT_ID(N'[t_driver_group]'))
            ALTER TABLE [t_driver_group]  WITH CHECK ADD  CONSTRAINT [fk_t_drivers_t_driver_group] FOREIGN KEY([driverid])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_driver_group]') AND parent_object_id = OBJECT_ID(N'[t_driver_group]'))
            ALTER TABLE [t_driver_group] CHECK CONSTRAINT [fk_t_drivers_t_driver_group]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_driver_group]') AND parent_object_id = OBJECT_ID(N'[t_driver_group]'))
            ALTER TABLE [t_driver_group]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_driver_group] FOREIGN KEY([groupid])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_driver_group]') AND parent_object_id = OBJECT_ID(N'[t_driver_group]'))
            ALTER TABLE [t_driver_group] CHECK CONSTRAINT [fk_t_groups_t_driver_group]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_notes]  WITH CHECK ADD FOREIGN KEY([driverid])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_driver_notes]  WITH CHECK ADD FOREIGN KEY([userid])
            REFERENCES [t_users] ([ix_user])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_speeds_driver_speeds_loaded]') AND parent_object_id = OBJECT_ID(N'[t_driver_speeds]'))
            ALTER TABLE [t_driver_speeds]  WITH CHECK ADD  CONSTRAINT [fk_t_driver_speeds_driver_speeds_loaded] FOREIGN KEY([id])
            REFERENCES [t_driver_speeds_loaded] ([id])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_speeds_driver_speeds_loaded]') AND parent_object_id = OBJECT_ID(N'[t_driver_speeds]'))
            ALTER TABLE [t_driver_speeds] CHECK CONSTRAINT [fk_t_driver_speeds_driver_speeds_loaded]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_driver_speeds_loaded_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_speeds_loaded]'))
            ALTER TABLE [t_driver_speeds_loaded]  WITH CHECK ADD  CONSTRAINT [fk_driver_speeds_loaded_drivers] FOREIGN KEY([actuator])
            REFERENCES [t_drivers] ([ix_driver])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_driver_speeds_loaded_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_speeds_loaded]'))
            ALTER TABLE [t_driver_speeds_loaded] CHECK CONSTRAINT [fk_driver_speeds_loaded_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_driver_supplement]') AND parent_object_id = OBJECT_ID(N'[t_driver_supplement]'))
            ALTER TABLE [t_driver_supplement]  WITH CHECK ADD  CONSTRAINT [fk_t_drivers_t_driver_supplement] FOREIGN KEY([ix_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_driver_supplement]') AND parent_object_id = OBJECT_ID(N'[t_driver_supplement]'))
            ALTER TABLE [t_driver_supplement] CHECK CONSTRAINT [fk_t_drivers_t_driver_supplement]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_supplement_types_t_driver_supplement]') AND parent_object_id = OBJECT_ID(N'[t_driver_supplement]'))
            ALTER TABLE [t_driver_supplement]  WITH CHECK ADD  CONSTRAINT [fk_t_supplement_types_t_driver_supplement] FOREIGN KEY([basetypeid])
            REFERENCES [t_supplement_base_types] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_supplement_types_t_driver_supplement]') AND parent_object_id = OBJECT_ID(N'[t_driver_supplement]'))
            ALTER TABLE [t_driver_supplement] CHECK CONSTRAINT [fk_t_supplement_types_t_driver_supplement]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_week_activity_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_week_activities]'))
            ALTER TABLE [t_driver_week_activities]  WITH CHECK ADD  CONSTRAINT [fk_t_driver_week_activity_t_drivers] FOREIGN KEY([driverid])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driver_week_activity_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_driver_week_activities]'))
            ALTER TABLE [t_driver_week_activities] CHECK CONSTRAINT [fk_t_driver_week_activity_t_drivers]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers]  WITH CHECK ADD FOREIGN KEY([prop0])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers]  WITH CHECK ADD FOREIGN KEY([prop1])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers]  WITH CHECK ADD FOREIGN KEY([prop2])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers]  WITH CHECK ADD FOREIGN KEY([prop3])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_drivers]  WITH CHECK ADD FOREIGN KEY([prop4])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_actuators_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_drivers]'))
            ALTER TABLE [t_drivers]  WITH CHECK ADD  CONSTRAINT [fk_t_actuators_t_drivers] FOREIGN KEY([ix_driver])
            REFERENCES [t_actuators] ([ix_actuator])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_actuators_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_drivers]'))
            ALTER TABLE [t_drivers] CHECK CONSTRAINT [fk_t_actuators_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_timamodels]') AND parent_object_id = OBJECT_ID(N'[t_drivers]'))
            ALTER TABLE [t_drivers]  WITH CHECK ADD  CONSTRAINT [fk_t_drivers_t_timamodels] FOREIGN KEY([id_timamodel])
            REFERENCES [t_timamodels] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_drivers_t_timamodels]') AND parent_object_id = OBJECT_ID(N'[t_drivers]'))
            ALTER TABLE [t_drivers] CHECK CONSTRAINT [fk_t_drivers_t_timamodels]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_drivers]'))
            ALTER TABLE [t_drivers]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_drivers] FOREIGN KEY([groupid])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_drivers]'))
            ALTER TABLE [t_drivers] CHECK CONSTRAINT [fk_t_groups_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_actuators_ids_t_driving_licenses_rfid]') AND parent_object_id = OBJECT_ID(N'[t_driving_licenses_RFID]'))
            ALTER TABLE [t_driving_licenses_RFID]  WITH CHECK ADD  CONSTRAINT [fk_t_actuators_ids_t_driving_licenses_rfid] FOREIGN KEY([tima_badge])
            REFERENCES [t_actuators_ids] ([ix_identification])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_actuators_ids_t_driving_licenses_rfid]') AND parent_object_id = OBJECT_ID(N'[t_driving_licenses_RFID]'))
            ALTER TABLE [t_driving_licenses_RFID] CHECK CONSTRAINT [fk_t_actuators_ids_t_driving_licenses_rfid]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driving_licenses_RFID_t_drivers_ix_driver]') AND parent_object_id = OBJECT_ID(N'[t_driving_licenses_RFID]'))
            ALTER TABLE [t_driving_licenses_RFID]  WITH CHECK ADD  CONSTRAINT [fk_t_driving_licenses_RFID_t_drivers_ix_driver] FOREIGN KEY([ix_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_driving_licenses_RFID_t_drivers_ix_driver]') AND parent_object_id = OBJECT_ID(N'[t_driving_licenses_RFID]'))
            ALTER TABLE [t_driving_licenses_RFID] CHECK CONSTRAINT [fk_t_driving_licenses_RFID_t_drivers_ix_driver]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_comments_event_base]') AND parent_object_id = OBJECT_ID(N'[t_event_comments]'))
            ALTER TABLE [t_event_comments]  WITH CHECK ADD  CONSTRAINT [fk_event_comments_event_base] FOREIGN KEY([event_id])
            REFERENCES [t_events_base] ([ix_event])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_comments_event_base]') AND parent_object_id = OBJECT_ID(N'[t_event_comments]'))
            ALTER TABLE [t_event_comments] CHECK CONSTRAINT [fk_event_comments_event_base]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_values_event_base]') AND parent_object_id = OBJECT_ID(N'[t_event_values]'))
            ALTER TABLE [t_event_values]  WITH CHECK ADD  CONSTRAINT [fk_event_values_event_base] FOREIGN KEY([event_id])
            REFERENCES [t_events_base] ([ix_event])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_values_event_base]') AND parent_object_id = OBJECT_ID(N'[t_event_values]'))
            ALTER TABLE [t_event_values] CHECK CONSTRAINT [fk_event_values_event_base]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_actuator]') AND parent_object_id = OBJECT_ID(N'[t_events_base]'))
            ALTER TABLE [t_events_base]  WITH CHECK ADD  CONSTRAINT [fk_event_actuator] FOREIGN KEY([actuator_id])
            REFERENCES [t_actuators_ids] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_actuator]') AND parent_object_id = OBJECT_ID(N'[t_events_base]'))
            ALTER TABLE [t_events_base] CHECK CONSTRAINT [fk_event_actuator]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_evntsource]') AND parent_object_id = OBJECT_ID(N'[t_events_base]'))
            ALTER TABLE [t_events_base]  WITH CHECK ADD  CONSTRAINT [fk_event_evntsource] FOREIGN KEY([eventsource_id])
            REFERENCES [t_evntsources_ids] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_evntsource]') AND parent_object_id = OBJECT_ID(N'[t_events_base]'))
            ALTER TABLE [t_events_base] CHECK CONSTRAINT [fk_event_evntsource]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_reference]') AND parent_object_id = OBJECT_ID(N'[t_events_base]'))
            ALTER TABLE [t_events_base]  WITH CHECK ADD  CONSTRAINT [fk_event_reference] FOREIGN KEY([reference])
            REFERENCES [t_references] ([ix_reference])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_event_reference]') AND parent_object_id = OBJECT_ID(N'[t_events_base]'))
            ALTER TABLE [t_events_base] CHECK CONSTRAINT [fk_event_reference]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_evntsources_ids_eventsource]') AND parent_object_id = OBJECT_ID(N'[t_evntsources_ids]'))
            ALTER TABLE [t_evntsources_ids]  WITH CHECK ADD  CONSTRAINT [fk_evntsources_ids_eventsource] FOREIGN KEY([eventsource])
            REFERENCES [t_evntsources] ([ix_eventsource])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_evntsources_ids_eventsource]') AND parent_object_id = OBJECT_ID(N'[t_evntsources_ids]'))
            ALTER TABLE [t_evntsources_ids] CHECK CONSTRAINT [fk_evntsources_ids_eventsource]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_groups]  WITH CHECK ADD FOREIGN KEY([prop0])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_groups]  WITH CHECK ADD FOREIGN KEY([prop1])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_groups]  WITH CHECK ADD FOREIGN KEY([prop2])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_groups]  WITH CHECK ADD FOREIGN KEY([prop3])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_groups]  WITH CHECK ADD FOREIGN KEY([prop4])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_groups]') AND parent_object_id = OBJECT_ID(N'[t_groups]'))
            ALTER TABLE [t_groups]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_groups] FOREIGN KEY([parent])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_groups]') AND parent_object_id = OBJECT_ID(N'[t_groups]'))
            ALTER TABLE [t_groups] CHECK CONSTRAINT [fk_t_groups_t_groups]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_timamodels]') AND parent_object_id = OBJECT_ID(N'[t_groups]'))
            ALTER TABLE [t_groups]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_timamodels] FOREIGN KEY([id_timamodel])
            REFERENCES [t_timamodels] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_timamodels]') AND parent_object_id = OBJECT_ID(N'[t_groups]'))
            ALTER TABLE [t_groups] CHECK CONSTRAINT [fk_t_groups_t_timamodels]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_infringement_report_t_infringement_report_type]') AND parent_object_id = OBJECT_ID(N'[t_infringement_report]'))
            ALTER TABLE [t_infringement_report]  WITH CHECK ADD  CONSTRAINT [FK_t_infringement_report_t_infringement_report_type] FOREIGN KEY([reporttypeid])
            REFERENCES [t_infringement_report_type] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_infringement_report_t_infringement_report_type]') AND parent_object_id = OBJECT_ID(N'[t_infringement_report]'))
            ALTER TABLE [t_infringement_report] CHECK CONSTRAINT [FK_t_infringement_report_t_infringement_report_type]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_infringement_report_detail_t_infringement_report]') AND parent_object_id = OBJECT_ID(N'[t_infringement_report_detail]'))
            ALTER TABLE [t_infringement_report_detail]  WITH CHECK ADD  CONSTRAINT [FK_t_infringement_report_detail_t_infringement_report] FOREIGN KEY([infringementreportid])
            REFERENCES [t_infringement_report] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_infringement_report_detail_t_infringement_report]') AND parent_object_id = OBJECT_ID(N'[t_infringement_report_detail]'))
            ALTER TABLE [t_infringement_report_detail] CHECK CONSTRAINT [FK_t_infringement_report_detail_t_infringement_report]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_job_actions_t_job_plans]') AND parent_object_id = OBJECT_ID(N'[t_job_actions]'))
            ALTER TABLE [t_job_actions]  WITH CHECK ADD  CONSTRAINT [FK_t_job_actions_t_job_plans] FOREIGN KEY([plan_id])
            REFERENCES [t_job_plans] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_job_actions_t_job_plans]') AND parent_object_id = OBJECT_ID(N'[t_job_actions]'))
            ALTER TABLE [t_job_actions] CHECK CONSTRAINT [FK_t_job_actions_t_job_plans]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_job_triggers_t_job_triggers]') AND parent_object_id = OBJECT_ID(N'[t_job_triggers]'))
            ALTER TABLE [t_job_triggers]  WITH CHECK ADD  CONSTRAINT [FK_t_job_triggers_t_job_triggers] FOREIGN KEY([plan_id])
            REFERENCES [t_job_plans] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_job_triggers_t_job_triggers]') AND parent_object_id = OBJECT_ID(N'[t_job_triggers]'))
            ALTER TABLE [t_job_triggers] CHECK CONSTRAINT [FK_t_job_triggers_t_job_triggers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_jobs_split_t_jobs]') AND parent_object_id = OBJECT_ID(N'[t_jobs_split]'))
            ALTER TABLE [t_jobs_split]  WITH CHECK ADD  CONSTRAINT [FK_t_jobs_split_t_jobs] FOREIGN KEY([job_id])
            REFERENCES [t_jobs] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[FK_t_jobs_split_t_jobs]') AND parent_object_id = OBJECT_ID(N'[t_jobs_split]'))
            ALTER TABLE [t_jobs_split] CHECK CONSTRAINT [FK_t_jobs_split_t_jobs]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_prop_values]  WITH CHECK ADD FOREIGN KEY([prop])
            REFERENCES [t_props] ([ix_prop])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_settings_t_users]') AND parent_object_id = OBJECT_ID(N'[t_settings]'))
            ALTER TABLE [t_settings]  WITH CHECK ADD  CONSTRAINT [fk_settings_t_users] FOREIGN KEY([ix_user])
            REFERENCES [t_users] ([ix_user])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_settings_t_users]') AND parent_object_id = OBJECT_ID(N'[t_settings]'))
            ALTER TABLE [t_settings] CHECK CONSTRAINT [fk_settings_t_users]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_supplement_texts]  WITH CHECK ADD FOREIGN KEY([baseid])
            REFERENCES [t_supplement_base_types] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_supplement_texts]  WITH CHECK ADD FOREIGN KEY([lang])
            REFERENCES [t_langs] ([code3])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariff_supplements]  WITH CHECK ADD FOREIGN KEY([supplid])
            REFERENCES [t_supplement_base_types] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariff_supplements]  WITH CHECK ADD FOREIGN KEY([tariffid])
            REFERENCES [t_tariffs] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariff_tariffperiods]  WITH CHECK ADD FOREIGN KEY([tariffid])
            REFERENCES [t_tariffs] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariff_tariffperiods]  WITH CHECK ADD FOREIGN KEY([tariffperiodid])
            REFERENCES [t_tariffperiods] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffmodel_tariffs]  WITH CHECK ADD FOREIGN KEY([tariffmodelid])
            REFERENCES [t_tariffmodels] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffmodel_tariffs]  WITH CHECK ADD FOREIGN KEY([tariffid])
            REFERENCES [t_tariffs] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods]  WITH CHECK ADD FOREIGN KEY([reportcolumnid])
            REFERENCES [t_reportcolumns] ([id])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timadayexceptions_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_timadayexceptions]'))
            ALTER TABLE [t_timadayexceptions]  WITH CHECK ADD  CONSTRAINT [fk_t_timadayexceptions_t_drivers] FOREIGN KEY([id_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timadayexceptions_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_timadayexceptions]'))
            ALTER TABLE [t_timadayexceptions] CHECK CONSTRAINT [fk_t_timadayexceptions_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timadayexceptions_t_timadays]') AND parent_object_id = OBJECT_ID(N'[t_timadayexceptions]'))
            ALTER TABLE [t_timadayexceptions]  WITH CHECK ADD  CONSTRAINT [fk_t_timadayexceptions_t_timadays] FOREIGN KEY([id_timaday])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timadayexceptions_t_timadays]') AND parent_object_id = OBJECT_ID(N'[t_timadayexceptions]'))
            ALTER TABLE [t_timadayexceptions] CHECK CONSTRAINT [fk_t_timadayexceptions_t_timadays]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timamodels_t_timaterminaldisplay]') AND parent_object_id = OBJECT_ID(N'[t_timamodels]'))
            ALTER TABLE [t_timamodels]  WITH CHECK ADD  CONSTRAINT [fk_t_timamodels_t_timaterminaldisplay] FOREIGN KEY([id_terminaldisplay])
            REFERENCES [t_timaterminaldisplay] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timamodels_t_timaterminaldisplay]') AND parent_object_id = OBJECT_ID(N'[t_timamodels]'))
            ALTER TABLE [t_timamodels] CHECK CONSTRAINT [fk_t_timamodels_t_timaterminaldisplay]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timarouleexceptions_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_timarouleexceptions]'))
            ALTER TABLE [t_timarouleexceptions]  WITH CHECK ADD  CONSTRAINT [fk_t_timarouleexceptions_t_drivers] FOREIGN KEY([id_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timarouleexceptions_t_drivers]') AND parent_object_id = OBJECT_ID(N'[t_timarouleexceptions]'))
            ALTER TABLE [t_timarouleexceptions] CHECK CONSTRAINT [fk_t_timarouleexceptions_t_drivers]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timarouleexceptions_t_timaroules]') AND parent_object_id = OBJECT_ID(N'[t_timarouleexceptions]'))
            ALTER TABLE [t_timarouleexceptions]  WITH CHECK ADD  CONSTRAINT [fk_t_timarouleexceptions_t_timaroules] FOREIGN KEY([id_timaroule])
            REFERENCES [t_timaroules] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timarouleexceptions_t_timaroules]') AND parent_object_id = OBJECT_ID(N'[t_timarouleexceptions]'))
            ALTER TABLE [t_timarouleexceptions] CHECK CONSTRAINT [fk_t_timarouleexceptions_t_timaroules]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaroules_t_timadays]') AND parent_object_id = OBJECT_ID(N'[t_timaroules]'))
            ALTER TABLE [t_timaroules]  WITH CHECK ADD  CONSTRAINT [fk_t_timaroules_t_timadays] FOREIGN KEY([id_timaday])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaroules_t_timadays]') AND parent_object_id = OBJECT_ID(N'[t_timaroules]'))
            ALTER TABLE [t_timaroules] CHECK CONSTRAINT [fk_t_timaroules_t_timadays]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaschedules_t_timamodels]') AND parent_object_id = OBJECT_ID(N'[t_timaschedules]'))
            ALTER TABLE [t_timaschedules]  WITH CHECK ADD  CONSTRAINT [fk_t_timaschedules_t_timamodels] FOREIGN KEY([id_timamodel])
            REFERENCES [t_timamodels] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaschedules_t_timamodels]') AND parent_object_id = OBJECT_ID(N'[t_timaschedules]'))
            ALTER TABLE [t_timaschedules] CHECK CONSTRAINT [fk_t_timaschedules_t_timamodels]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaschedules_t_timaweeks]') AND parent_object_id = OBJECT_ID(N'[t_timaschedules]'))
            ALTER TABLE [t_timaschedules]  WITH CHECK ADD  CONSTRAINT [fk_t_timaschedules_t_timaweeks] FOREIGN KEY([id_timaweek])
            REFERENCES [t_timaweeks] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaschedules_t_timaweeks]') AND parent_object_id = OBJECT_ID(N'[t_timaschedules]'))
            ALTER TABLE [t_timaschedules] CHECK CONSTRAINT [fk_t_timaschedules_t_timaweeks]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays] FOREIGN KEY([id_timaday])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_fr]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_fr] FOREIGN KEY([id_timaday_fr])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_fr]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_fr]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_mo]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_mo] FOREIGN KEY([id_timaday_mo])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_mo]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_mo]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_sa]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_sa] FOREIGN KEY([id_timaday_sa])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_sa]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_sa]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_su]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_su] FOREIGN KEY([id_timaday_su])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_su]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_su]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_th]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_th] FOREIGN KEY([id_timaday_th])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_th]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_th]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_tu]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_tu] FOREIGN KEY([id_timaday_tu])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_tu]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_tu]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_we]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks]  WITH CHECK ADD  CONSTRAINT [fk_t_timaweeks_t_timadays_we] FOREIGN KEY([id_timaday_we])
            REFERENCES [t_timadays] ([id])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timaweeks_t_timadays_we]') AND parent_object_id = OBJECT_ID(N'[t_timaweeks]'))
            ALTER TABLE [t_timaweeks] CHECK CONSTRAINT [fk_t_timaweeks_t_timadays_we]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timezones_t_tzinfo]') AND parent_object_id = OBJECT_ID(N'[t_tzinfo]'))
            ALTER TABLE [t_tzinfo]  WITH CHECK ADD  CONSTRAINT [fk_t_timezones_t_tzinfo] FOREIGN KEY([timezone])
            REFERENCES [t_timezones] ([ix_timezone])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_timezones_t_tzinfo]') AND parent_object_id = OBJECT_ID(N'[t_tzinfo]'))
            ALTER TABLE [t_tzinfo] CHECK CONSTRAINT [fk_t_timezones_t_tzinfo]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_user_group]') AND parent_object_id = OBJECT_ID(N'[t_user_group]'))
            ALTER TABLE [t_user_group]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_user_group] FOREIGN KEY([groupid])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_user_group]') AND parent_object_id = OBJECT_ID(N'[t_user_group]'))
            ALTER TABLE [t_user_group] CHECK CONSTRAINT [fk_t_groups_t_user_group]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_users_t_user_group]') AND parent_object_id = OBJECT_ID(N'[t_user_group]'))
            ALTER TABLE [t_user_group]  WITH CHECK ADD  CONSTRAINT [fk_t_users_t_user_group] FOREIGN KEY([userid])
            REFERENCES [t_users] ([ix_user])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_users_t_user_group]') AND parent_object_id = OBJECT_ID(N'[t_user_group]'))
            ALTER TABLE [t_user_group] CHECK CONSTRAINT [fk_t_users_t_user_group]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_users]') AND parent_object_id = OBJECT_ID(N'[t_users]'))
            ALTER TABLE [t_users]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_users] FOREIGN KEY([new_group])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_users]') AND parent_object_id = OBJECT_ID(N'[t_users]'))
            ALTER TABLE [t_users] CHECK CONSTRAINT [fk_t_groups_t_users]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_vehicle_group]') AND parent_object_id = OBJECT_ID(N'[t_vehicle_group]'))
            ALTER TABLE [t_vehicle_group]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_vehicle_group] FOREIGN KEY([groupid])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_vehicle_group]') AND parent_object_id = OBJECT_ID(N'[t_vehicle_group]'))
            ALTER TABLE [t_vehicle_group] CHECK CONSTRAINT [fk_t_groups_t_vehicle_group]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_vehicles_t_vehicle_group]') AND parent_object_id = OBJECT_ID(N'[t_vehicle_group]'))
            ALTER TABLE [t_vehicle_group]  WITH CHECK ADD  CONSTRAINT [fk_t_vehicles_t_vehicle_group] FOREIGN KEY([vehicleid])
            REFERENCES [t_vehicles] ([ix_vehicle])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_vehicles_t_vehicle_group]') AND parent_object_id = OBJECT_ID(N'[t_vehicle_group]'))
            ALTER TABLE [t_vehicle_group] CHECK CONSTRAINT [fk_t_vehicles_t_vehicle_group]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicle_supplement]  WITH CHECK ADD FOREIGN KEY([ix_driver])
            REFERENCES [t_drivers] ([ix_driver])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicle_supplement]  WITH CHECK ADD FOREIGN KEY([ix_suppltype])
            REFERENCES [t_vehicle_supp_types] ([id])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicle_supplement]  WITH CHECK ADD FOREIGN KEY([ix_vehicle])
            REFERENCES [t_vehicles] ([ix_vehicle])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles]  WITH CHECK ADD FOREIGN KEY([prop0])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles]  WITH CHECK ADD FOREIGN KEY([prop1])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles]  WITH CHECK ADD FOREIGN KEY([prop2])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles]  WITH CHECK ADD FOREIGN KEY([prop3])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vehicles]  WITH CHECK ADD FOREIGN KEY([prop4])
            REFERENCES [t_prop_values] ([ix_prop_value])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_evntsources_t_vehicles]') AND parent_object_id = OBJECT_ID(N'[t_vehicles]'))
            ALTER TABLE [t_vehicles]  WITH CHECK ADD  CONSTRAINT [fk_t_evntsources_t_vehicles] FOREIGN KEY([ix_vehicle])
            REFERENCES [t_evntsources] ([ix_eventsource])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_evntsources_t_vehicles]') AND parent_object_id = OBJECT_ID(N'[t_vehicles]'))
            ALTER TABLE [t_vehicles] CHECK CONSTRAINT [fk_t_evntsources_t_vehicles]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_vehicles]') AND parent_object_id = OBJECT_ID(N'[t_vehicles]'))
            ALTER TABLE [t_vehicles]  WITH CHECK ADD  CONSTRAINT [fk_t_groups_t_vehicles] FOREIGN KEY([groupid])
            REFERENCES [t_groups] ([ix_group])
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_t_groups_t_vehicles]') AND parent_object_id = OBJECT_ID(N'[t_vehicles]'))
            ALTER TABLE [t_vehicles] CHECK CONSTRAINT [fk_t_groups_t_vehicles]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_vu_day_activities]  WITH CHECK ADD FOREIGN KEY([detail_id])
            REFERENCES [t_vu_day_activity_details] ([id])
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_vu_day_activities_references]') AND parent_object_id = OBJECT_ID(N'[t_vu_day_activities]'))
            ALTER TABLE [t_vu_day_activities]  WITH CHECK ADD  CONSTRAINT [fk_vu_day_activities_references] FOREIGN KEY([reference])
            REFERENCES [t_references] ([ix_reference])
            ON DELETE CASCADE
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_vu_day_activities_evnsources_ids]') AND parent_object_id = OBJECT_ID(N'[t_vu_day_activities]'))
            ALTER TABLE [t_vu_day_activities]  WITH CHECK ADD  CONSTRAINT [fk_vu_day_activities_evnsources_ids] FOREIGN KEY([eventsourceid])
            REFERENCES [t_evntsources_ids] ([ix_identification])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_vu_day_activities_evnsources_ids]') AND parent_object_id = OBJECT_ID(N'[t_vu_day_activities]'))
            ALTER TABLE [t_vu_day_activities] CHECK CONSTRAINT [fk_vu_day_activities_evnsources_ids]
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_vu_day_activity_details_references]') AND parent_object_id = OBJECT_ID(N'[t_vu_day_activity_details]'))
            ALTER TABLE [t_vu_day_activity_details]  WITH CHECK ADD CONSTRAINT [fk_vu_day_activity_details_references] FOREIGN KEY([reference])
            REFERENCES [t_references] ([ix_reference])
            ON DELETE CASCADE
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_vu_day_activity_details_evnsources_ids]') AND parent_object_id = OBJECT_ID(N'[t_vu_day_activity_details]'))
            ALTER TABLE [t_vu_day_activity_details]  WITH CHECK ADD  CONSTRAINT [fk_vu_day_activity_details_evnsources_ids] FOREIGN KEY([eventsourceid])
            REFERENCES [t_evntsources_ids] ([ix_identification])
            ON DELETE CASCADE
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[fk_vu_day_activity_details_evnsources_ids]') AND parent_object_id = OBJECT_ID(N'[t_vu_day_activity_details]'))
            ALTER TABLE [t_vu_day_activity_details] CHECK CONSTRAINT [fk_vu_day_activity_details_evnsources_ids]
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods]  WITH CHECK ADD CHECK  (([from_minute]>=(0) AND [from_minute]<=(1440)))
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods]  WITH CHECK ADD CHECK  (([to_minute]<(2880)))
        ",
            @"
            --Has default random Name
            ALTER TABLE [t_tariffperiods]  WITH CHECK ADD CHECK  (([weekdays]>=(0) AND [weekdays]<(128)))
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.check_constraints WHERE object_id = OBJECT_ID(N'[ck_timespan_positive]') AND parent_object_id = OBJECT_ID(N'[t_tariffperiods]'))
            ALTER TABLE [t_tariffperiods]  WITH CHECK ADD  CONSTRAINT [ck_timespan_positive] CHECK  (([to_minute]>[from_minute]))
        ",
            @"
            IF  EXISTS (SELECT * FROM sys.check_constraints WHERE object_id = OBJECT_ID(N'[ck_timespan_positive]') AND parent_object_id = OBJECT_ID(N'[t_tariffperiods]'))
            ALTER TABLE [t_tariffperiods] CHECK CONSTRAINT [ck_timespan_positive]
        "
        };
    }
}
