/*
 * Keeps an audit log of changes to rows in t_events_base on SQL Server, and also defines a small
 * in-memory model of an organization group. EventsModified runs DDL through a SqlCommand that the
 * caller supplies and reuses it for each step by overwriting its CommandText.
 * CreateTableAndTriggers must run before CreateDebugViews, because two of the views read
 * t_events_modified. UpdateModifiedUserId later sets the user and comment on log rows that the
 * triggers already wrote. GroupItem is built from a DataRow, a Group entity or a root name, and
 * uses -1 to mark an unknown parent or count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Queries 
{
	public class EventsModified
	{
		const string TableName = "t_events_modified";

		/// <summary>
		/// Sends three batches in a fixed order: cleanup and table creation, then the delete
		/// trigger, then the update trigger. SQL Server requires CREATE TRIGGER to be the first
		/// statement in its batch, so each trigger gets its own ExecuteNonQuery. Dropping triggers
		/// that already exist in the first batch lets this method run again without failing on
		/// duplicate names.
		/// </summary>
		public static void CreateTableAndTriggers(SqlCommand command)
		{
			string sql;
			// The log table is created only when it is missing, so rows already logged survive a
			// rerun. The first check also drops the table, and in that case the create step below
			// rebuilds it empty. Both keys include modify_date, so one event can be logged many
			// times, but two log rows for the same event key with the same modify_date conflict.
			// modify_stamp is a server-filled timestamp, and modify_date and modify_login take
			// their defaults on insert.
			sql = @"
			if Exists(select name from sysobjects where type = 'tr' and name = '[[r_events_base_event_deleted_debug]]')
			begin
				drop trigger [r_events_base_event_deleted_debug]
				drop table [t_events_modified]
			end
			if Exists(select name from sysobjects where type = 'tr' and name = '[[r_events_base_event_updated_debug]]')
				drop trigger [r_events_base_event_updated_debug]
			-- replace already existing triggers
			if Exists(select name from sysobjects where type = 'tr' and name = 'r_events_base_event_deleted')
				drop trigger r_events_base_event_deleted
			if Exists(select name from sysobjects where type = 'tr' and name = 'r_events_base_event_updated')
				drop trigger r_events_base_event_updated

			IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_events_modified]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
			BEGIN
				CREATE TABLE [t_events_modified](
					[ix_event] [bigint] NOT NULL,
					[actuator_id] [int] NOT NULL,
					[edatetime] [datetime] NOT NULL,
					[eventsource_id] [int] NOT NULL,
					[etype] [smallint] NOT NULL,
					[esubtype] [smallint] NOT NULL,
					[validstate] [smallint] NOT NULL,
					[reference] [bigint] NOT NULL,
					[orig_stamp] [bigint] NOT NULL,
					[value] [nvarchar](max) NULL,
					[comment] [nvarchar](max) NULL,
					[modify_stamp] [timestamp] NOT NULL,
					[modify_type] [smallint] NOT NULL,
					[modify_date] [datetime]  NOT NULL default getdate(),
					[modify_login] sysname  NOT NULL default current_user,
					[modify_address] sql_variant NOT NULL,
					[modify_user] [bigint],
					[modify_comment] [nvarchar](80) NULL,

					CONSTRAINT [pk_event_modified] PRIMARY KEY CLUSTERED 
					(
						[actuator_id] ASC,
						[edatetime] ASC,
						[eventsource_id] ASC,
						[etype] ASC,
						[esubtype] ASC,
						[modify_date]
					),

					CONSTRAINT [uk_event_modified_eventsource_id] UNIQUE NONCLUSTERED 
					(
						[eventsource_id] ASC,
						[edatetime] ASC,
						[actuator_id] ASC,
						[etype] ASC,
						[esubtype] ASC,
						[modify_date]
					),
					
					CONSTRAINT [uk_event_modified_ix_event] UNIQUE NONCLUSTERED 
					(
						[ix_event] ASC,
						[modify_date]
					)
				)
			END;

			-- remove debug triggers
			if Exists(select name from sysobjects where type = 'tr' and name = 'r_events_base_event_deleted_debug')
				drop trigger [r_events_base_event_deleted_debug]
			if Exists(select name from sysobjects where type = 'tr' and name = 'r_events_base_event_updated_debug')
				drop trigger [r_events_base_event_updated_debug]
			-- replace already existing triggers
			if Exists(select name from sysobjects where type = 'tr' and name = 'r_events_base_event_deleted')
				drop trigger r_events_base_event_deleted
			if Exists(select name from sysobjects where type = 'tr' and name = 'r_events_base_event_updated')
				drop trigger r_events_base_event_updated_log

			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			// For each deleted row with esubtype > 0, the trigger first removes any subtype-0 row
			// with the same actuator, time, source and type. It then reinserts the deleted row
			// with esubtype 0, so the event stays in t_events_base as a placeholder. Example:
			// deleting a row with esubtype 3 leaves a subtype-0 row with the same ix_event and
			// writes a log row with esubtype 3 and modify_type 1. Deleting a placeholder itself
			// adds and logs nothing, because every step filters on esubtype > 0.
			sql = @"
			create trigger [r_events_base_event_deleted]
					on [t_events_base]
					after delete
					as
					begin
						-- remove old deleted
						delete from e from [t_events_base] e inner join deleted d on e.[actuator_id] = d.[actuator_id]
							and e.[edatetime] = d.[edatetime] and e.[eventsource_id] = d.[eventsource_id]
							and e.[etype] = d.[etype] 
							where e.[esubtype] = 0 and d.esubtype > 0

						-- insert deleted with subtype 0
						insert into t_events_base (
							   ix_event,actuator_id,eventsource_id,reference,edatetime,etype,esubtype,validstate
						)
						select ix_event,actuator_id,eventsource_id,reference,edatetime ,etype,0,validstate 
						from deleted 
						where esubtype > 0

						-- log deleted
						insert into [t_events_modified] (
							ix_event,actuator_id,eventsource_id,reference,edatetime,etype,esubtype,validstate,orig_stamp,
							[value],
							comment,
							modify_type,
							modify_address,
							modify_user,
							modify_comment
						)
						select ix_event,actuator_id,eventsource_id,reference,edatetime ,etype,esubtype,validstate, stamp,
							(select [value] from t_event_values v where v.event_id = d.ix_event),
							(select comment from t_event_comments c where c.event_id = d.ix_event),
							1, --deleted event
							(select HOST_NAME()),
							r.ix_user,
							'trigger'
						from deleted d
						inner join t_references r on r.ix_reference = d.reference
						where d.esubtype > 0
					end
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			// Logs the old image of every updated row from deleted with modify_type 2, matching it
			// to the new image by ix_event. The user comes from the new row's reference. An update
			// that changes ix_event finds no match and leaves no log row.
			sql = @"
				create trigger [r_events_base_event_updated]
					on [t_events_base]
					after update
					as
					begin
						-- log
						insert into [t_events_modified] (
							ix_event,actuator_id,eventsource_id,reference,edatetime,etype,esubtype,validstate,orig_stamp,
							[value],
							comment,
							modify_type,
							modify_address,
							modify_user,
							modify_comment
						)
						select d.ix_event,d.actuator_id,d.eventsource_id,d.reference,d.edatetime ,d.etype,d.esubtype,d.validstate, d.stamp,
							(select [value] from t_event_values v where v.event_id = d.ix_event),
							(select comment from t_event_comments c where c.event_id = d.ix_event),
							2, --updated event
							(select HOST_NAME()),
							r.ix_user,
							'trigger'
						from deleted d 
						inner join inserted i on d.ix_event = i.ix_event
						inner join t_references r on r.ix_reference = i.reference
					end
							";
			command.CommandText = sql;
			command.ExecuteNonQuery();
		}


		/// <summary>
		/// Each of the four views is dropped if it exists and then recreated. The drop and the
		/// create run as separate batches, because CREATE VIEW must stand alone in its batch.
		/// </summary>
		public static void CreateDebugViews(SqlCommand command)
		{
			string sql;
			sql = @"
				if exists(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'v_events_debug') AND OBJECTPROPERTY(id, N'IsView') = 1)
						drop view[v_events_debug]
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			// The inner joins leave out events that have no actuator id, event source id or
			// reference row. The left join on t_drivers keeps an event that has no driver, and
			// then driver is null. CAST to varchar without a length keeps at most 30 characters of
			// each name part.
			sql = @"
			create view [v_events_debug] as
			select cast(d.fname as varchar) + ' ' + cast(d.surname as varchar) as driver
				,dbo.f_eventsubtypesname(e.esubtype) as event
				,d.is_activ,d.ix_driver,ai.ix_identification as card,ei.ix_identification as plate
				,e.*
				,r.validation_dtime as creation_date
			from t_events_base e 
				inner join t_actuators_ids ai on ai.id = e.actuator_id
				left outer join t_drivers d on d.ix_driver = ai.actuator
				inner join t_evntsources_ids ei on ei.id = e.eventsource_id
				inner join t_references r on r.ix_reference = e.reference
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			sql = @"
				if exists(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'v_events_modified_debug') AND OBJECTPROPERTY(id, N'IsView') = 1)
						drop view[v_events_modified_debug]
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			// The modify_type codes 1 and 2 match the values written by the delete and update
			// triggers. username comes from modify_user, which UpdateModifiedUserId can overwrite.
			sql = @"
			create view [v_events_modified_debug] as
			select cast(d.fname as varchar) + ' ' + cast(d.surname as varchar) as driver
   				,case e.modify_type when 1 then 'deleted' when 2 then 'updated' else 'unknown' end as modify_name
				,dbo.f_eventsubtypesname(e.esubtype) as event
				,d.is_activ,d.ix_driver,ai.ix_identification as card,ei.ix_identification as plate
				,e.*
				,r.validation_dtime as creation_date
				,u.name as [username],u.ulogin
			from t_events_modified e 
				inner join t_actuators_ids ai on ai.id = e.actuator_id
				left outer join t_drivers d on d.ix_driver = ai.actuator
				inner join t_evntsources_ids ei on ei.id = e.eventsource_id
				inner join t_references r on r.ix_reference = e.reference
				left outer join t_users u on u.ix_user = e.modify_user
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			sql = @"
				if exists(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'v_events_and_modified_debug') AND OBJECTPROPERTY(id, N'IsView') = 1)
						drop view[v_events_and_modified_debug]
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			// Current rows show as 'Inserted' with modify_type 0, a null modify_date and '-'
			// placeholders, and both of their stamps are the row's own stamp. Log rows supply the
			// real modification data and the original stamp. The username of current rows comes
			// from the reference's user, and that of log rows from modify_user. UNION, not UNION
			// ALL, drops rows that are fully identical.
			sql = @"
			create view [v_events_and_modified_debug] as
				select e.ix_event
					,dbo.f_eventsubtypesname(e.esubtype) as event
					,e.edatetime
					,e.etype
					,cast(d.fname as varchar) + ' ' + cast(d.surname as varchar) as driver
					,ai.ix_identification as card
					,ei.ix_identification as plate
					,'Inserted' as activity
					,null as modify_date
					,'-' as modify_comment
					,u.name as [username]
					,u.ulogin
					,'-' as db_login
					,'-' as machine
					,r.validation_dtime as creation_date
					,e.reference
					,r.collection_dtime as collected
					,r.firstdtime as first_event
					,r.lastdtime as last_event
					,cast(e.stamp as bigint) as modify_stamp
					,cast(e.stamp as bigint) as creation_stamp
					,e.actuator_id
					,e.eventsource_id
					,e.esubtype
					,e.validstate
					,0 as modify_type
					,d.is_activ
					,d.ix_driver
					,r.source_id
					,r.ix_user
					,r.generation
				from t_events_base e 
					inner join t_actuators_ids ai on ai.id = e.actuator_id
					left outer join t_drivers d on d.ix_driver = ai.actuator
					inner join t_evntsources_ids ei on ei.id = e.eventsource_id
					inner join t_references r on r.ix_reference = e.reference
					left outer join t_users u on u.ix_user = r.ix_user
			 union
				select e.ix_event
					,dbo.f_eventsubtypesname(e.esubtype) as event
					,e.edatetime
					,e.etype
					,cast(d.fname as varchar) + ' ' + cast(d.surname as varchar) as driver
					,ai.ix_identification as card
					,ei.ix_identification as plate
					,case e.modify_type when 1 then 'deleted' when 2 then 'updated' else 'unknown' end as activity
					,e.modify_date as modify_date
					,e.modify_comment
					,u.name as [username]
					,u.ulogin
					,e.modify_login as db_login
					,e.modify_address as machine
					,r.validation_dtime as creation_date
					,e.reference
					,r.collection_dtime as collected
					,r.firstdtime as first_event
					,r.lastdtime as last_event
					,cast(e.modify_stamp as bigint) as modify_stamp
					,cast(e.orig_stamp as bigint) as creation_stamp
					,e.actuator_id
					,e.eventsource_id
					,e.esubtype
					,e.validstate
					,e.modify_type
					,d.is_activ
					,d.ix_driver
					,r.source_id
					,r.ix_user
					,r.generation
				from t_events_modified e 
					inner join t_actuators_ids ai on ai.id = e.actuator_id
					left outer join t_drivers d on d.ix_driver = ai.actuator
					inner join t_evntsources_ids ei on ei.id = e.eventsource_id
					inner join t_references r on r.ix_reference = e.reference
					left outer join t_users u on u.ix_user = e.modify_user
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			sql = @"
				if exists(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'v_driver_day_activity_details_debug') AND OBJECTPROPERTY(id, N'IsView') = 1)
						drop view[v_driver_day_activity_details_debug]
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();

			// Joins each activity detail to its driver, its starting event (id_event) and its
			// ending event (id_event_end). Because all joins are inner, a detail whose driver or
			// either event is missing does not appear.
			sql = @"
				create view [v_driver_day_activity_details_debug] as
					select 
						d.surname,
						d.fname,
						ad.day_date, 
						dbo.f_activitydetailflagsname(flag_activity) as activity,
						ad.from_date,
						ad.to_date,
						ad.mt_duration,
						dbo.f_eventsubtypesname(e1.esubtype) as event_subt,
						dbo.f_eventsubtypesname(e2.esubtype) as event_subt_next,
						ad.id_driver,
						e1.*,
						e2.ix_event as ix_event_next
					from t_driver_day_activity_details ad
						inner join t_drivers d on ad.id_driver = d.ix_driver 
						inner join t_events_base e1 on ad.id_event = e1.ix_event
						inner join t_events_base e2 on ad.id_event_end = e2.ix_event
			";
			command.CommandText = sql;
			command.ExecuteNonQuery();
		}
		/// <summary>
		/// Overwrites modify_user and modify_comment on every log row for the given event ids and
		/// returns how many rows changed. One event can have several log rows, so the count can
		/// exceed the number of ids. An empty sequence returns 0 without touching the database.
		/// modify_comment is nvarchar(80).
		/// </summary>
		public static int UpdateModifiedUserId(SqlConnection sqlc, IEnumerable<long> ixEvents, long userid, string comment, SqlTransaction tran=null)
		{
			if (ixEvents.Count() == 0)
				return 0;

			using (SqlCommand command = sqlc.CreateCommand())
			{
				// A null tran runs the command without a transaction. If the connection already
				// has a local transaction open, that transaction must be passed here or the
				// command is rejected.
				command.Transaction = tran;

				// The text returned by this helper goes inside the IN list, and the helper
				// receives the command along with the ids.
				string inixEvents = Util.FillInConditionParameters(command, ixEvents, "ix_event");
				command.CommandText = @"
					update[t_events_modified] set[modify_user] = @modifiy_user, modify_comment = @comment where ix_event in (" + inixEvents + @")
				";
				command.Parameters.AddWithValue("@modifiy_user", userid);
				command.Parameters.AddWithValue("@comment", comment);
				// The command timeout is 300 seconds, because a long id list can make this update
				// slow.
				command.CommandTimeout = 5*60;
				return command.ExecuteNonQuery();
			}
		}		
	}

    /// <summary>
    /// Name, id, parent and counts are what the picker uses to build labels and parent-list
    /// filters.
    /// </summary>
    public class GroupItem
    {
        private string name;
        private long ixGroup;
        private Nullable<long> parent;
        private int driverCount;
        private int vehicleCount;
        private string parentlist;

        /// <summary>
        /// The root item has id 0, parent -1 and both counts -1, so ExtendName adds nothing to its
        /// name. parentlist stays null here.
        /// </summary>
        internal GroupItem(string rootName)
        {
            this.name = rootName;
            this.ixGroup = 0;
            this.parent = -1;
            this.driverCount = -1;
            this.vehicleCount = -1;
        }

        /// <summary>
        /// The row must have the columns name, ix_group, parent, driver_count, vehicle_count and
        /// parentlist. The direct casts are unboxing, so those columns must hold exactly bigint or
        /// int. Any DBNull except in name or parent throws. A null name becomes "(null)" and a null
        /// parent becomes -1.
        /// </summary>
        public GroupItem(DataRow row)
        {
            this.name = row["name"] as string;
            if (this.name == null)
                this.name = "(null)";

            this.ixGroup = (System.Int64)row["ix_group"];
            if (row["parent"] is DBNull)
                this.parent = -1;
            else
                this.parent = (System.Int64)row["parent"];

            this.driverCount = (System.Int32)row["driver_count"];
            this.vehicleCount = (System.Int32)row["vehicle_count"];
            this.parentlist = (String)row["parentlist"];
        }

        /// <summary>
        /// An item built from a Group has unknown counts and an empty parentlist.
        /// GetParentlistGroupIds then returns an empty array, and the parent-list condition becomes
        /// like '%'.
        /// </summary>
        public GroupItem(Group group)
        {
            UpdateGroup(group);
            this.driverCount = -1;
            this.vehicleCount = -1;
            this.parentlist = "";
        }

        internal string Parentlist { get { return this.parentlist; }  }

        /// <summary>
        /// Returns SQL text, starting with OR, to append to an existing WHERE clause. It matches
        /// rows whose parentlist begins with this item's list. Example: a parentlist of "1,5,"
        /// gives " OR parentlist like '1,5,%' ".
        /// </summary>
        public string OredParentlistCondition {
            get { return (" OR parentlist like '" + this.Parentlist + "%' "); }
        }

        /// <summary>
        /// Example: "1,5,12," gives [1, 5, 12]. The empty pieces from leading or trailing commas
        /// are skipped, and a non-numeric piece throws FormatException.
        /// </summary>
        public long[] GetParentlistGroupIds()
        {
            return this.Parentlist
                .Split(',')
                .Where(x => !String.IsNullOrEmpty(x))
                .Select(x => System.Int64.Parse(x))
                .ToArray();
        }

        /// <summary>
        /// The setter changes only the id. The name, parent and counts stay as they were.
        /// </summary>
        public long IxGroup { 
            get { return this.ixGroup; }
            set { this.ixGroup =value;}
        }

        public string Name { get { return this.name; } }
        public int DriverCount { get { return this.driverCount; } }
        public int VehicleCount { get { return this.vehicleCount; } }


        /// <summary>
        /// With both flags set, a count that is -1 shows as "-". With driver 3 and vehicle -1 the
        /// result is "Name (3,-)". When both counts are -1, the else-if branches fail too, so the
        /// name is returned unchanged. With only the vehicle flag and 4 vehicles the result is
        /// "Name (4)".
        /// </summary>
        public string ExtendName(bool withDriverCount, bool withVehicleCount)
        {
            string result = this.name;

            if (withDriverCount && withVehicleCount && (driverCount > -1 || vehicleCount > -1))
            {
                result += string.Format(" ({0},{1})",
                                (driverCount < 0) ? "-" : driverCount.ToString(),
                                (vehicleCount < 0) ? "-" : vehicleCount.ToString()
                );                
            } else if (withDriverCount && driverCount > -1)
            {
                result += string.Format(" ({0})", driverCount.ToString());
            }
            else if (withVehicleCount && vehicleCount > -1)
            {
                result += string.Format(" ({0})", vehicleCount.ToString());
            }

            return result;
        }

        /// <summary>
        /// Copies name, id and parent from the Group. The counts and parentlist keep their current
        /// values.
        /// </summary>
        public void UpdateGroup(Group group)
        {
            this.name = group.Name;
            this.ixGroup = group.IxGroup;
            this.parent = group.Parent;
        }

        public long? Parent { get { return this.parent; } }

        /// <summary>
        /// Gives the first character of the name, or "?" when the name is empty.
        /// </summary>
        internal string Alpha
        {
            get
            {
                if (this.name.Length>0)
                    return this.name.Substring(0, 1);
                else
                    return "?";
            }
        }

        /// <summary>
        /// Example: the name "Sales" with id 42 gives "Sales (42)".
        /// </summary>
        internal string LongName {
            get { return string.Format("{0} ({1})", this.name, this.ixGroup); }
        }
    }

}
