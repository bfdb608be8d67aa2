/*
 * Reads and writes events in one of two schemas. In the older schema everything is in one t_events
 * table. In the newer one, detected by the presence of t_events_base, a base row refers to
 * actuator and source ids, and the value and comment go into separate tables. IsVer210 checks the
 * schema, and DeleteRange and Insert take the result as a flag. The reads always query t_events,
 * open the connection if it is closed, and close it afterwards. DeleteRange and Insert leave the
 * connection open so they can run inside the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses {
	[Serializable]
	public class EventItem : DbBaseItem,IComparable<EventItem>  {
        private const string Sql210Insert = @"
        declare @rows int;
        INSERT INTO [t_events_base] (
             [ix_event]
             ,[actuator_id]
             ,[eventsource_id]
             ,[reference]
             ,[edatetime]
             ,[etype]
             ,[esubtype]
             ,[validstate]
             --,[stamp]
         ) VALUES (
             @ix_event
             ,(select id from t_actuators_ids where ix_identification = @actuatorid)
             ,(select id from t_evntsources_ids where ix_identification = @eventsourceid)
             ,@reference
             ,@edatetime
             ,@etype
             ,@esubtype
             ,@validstate
             --,@stamp
        );
        set @rows = @@ROWCOUNT;
        if @rows > 0 and @evalue is not null and @evalue <> ''
	        INSERT INTO [t_event_values] ([event_id],[value]) VALUES ( @ix_event, @evalue);
        if @rows > 0 and @comment is not null and @comment <> ''
	        INSERT INTO [t_event_comments] ([event_id],[comment]) VALUES ( @ix_event, @comment);
        ;";
		/// <summary>
		/// Column order must match the ordinals 0 to 10 that Fill reads.
		/// </summary>
		public const string SQLSELECT = @"SELECT
             [ix_event]
             ,[actuatorid]
             ,[eventsourceid]
             ,[reference]
             ,[edatetime]
             ,[etype]
             ,[esubtype]
             ,[evalue]
             ,[comment]
             ,[validstate]
             ,[stamp]
         from t_events";
		public const string SQLINSERT = @"INSERT INTO [t_events] (
             [ix_event]
             ,[actuatorid]
             ,[eventsourceid]
             ,[reference]
             ,[edatetime]
             ,[etype]
             ,[esubtype]
             ,[evalue]
             ,[comment]
             ,[validstate]
             --,[stamp]
         ) VALUES (
             @ix_event
             ,@actuatorid
             ,@eventsourceid
             ,@reference
             ,@edatetime
             ,@etype
             ,@esubtype
             ,@evalue
             ,@comment
             ,@validstate
             --,@stamp
         );";

        /// <summary>
        /// Returns true when a table named t_events_base exists. The transaction is passed on
        /// because SqlClient refuses to run a command on a connection with an open local
        /// transaction unless the command is enlisted in it.
        /// </summary>
        internal static bool IsVer210(SqlConnection connection, SqlTransaction tran=null) {
            return (int)new SqlCommand("select count(*) from sys.tables where name = N't_events_base'", connection, tran).ExecuteScalar() > 0;
        }

        /// <summary>
        /// Selects one reference's events and appends the text that sel.EventRangeCondition builds,
        /// so any parameters that text uses must be supplied by it.
        /// </summary>
        internal static List<EventItem> Read(SqlConnection connection, long reference, SqlSelector sel) {
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            var command = new SqlCommand(SQLSELECT+" where reference = @reference" +sel.EventRangeCondition(" and ","") , connection){
                CommandTimeout = 7200
            };
            Addnullable(command, "@reference", reference);
            var list = Read(command);
            connection.Close();
            return list;
        }
        /// <summary>
        /// Does the same as Read, with an extra filter on the actuator id string.
        /// </summary>
        internal static List<EventItem> ReadForActuator(SqlConnection connection, long reference,string actuatorid, SqlSelector sel) {
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            var command = new SqlCommand(SQLSELECT+" where reference = @reference and actuatorid = @actuatorid " +sel.EventRangeCondition(" and ","") , connection){
                CommandTimeout = 7200
            };
            Addnullable(command, "@reference", reference);
            Addnullable(command, "@actuatorid", actuatorid);
            var list = Read(command);
            connection.Close();
            return list;
        }

        /// <summary>
        /// Returns -1 without touching the database when either bound is null; otherwise it returns
        /// the number of rows deleted. The range is half-open: from 00:00 to 00:00 of the next day
        /// covers one whole day.
        /// </summary>
        internal static int DeleteRange(SqlConnection connection, long actuatorid, DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes eventType, DateTime? from, DateTime? to,bool isVer210,SqlTransaction tran=null) {
            if (from==null || to == null)
                return -1;
            string sqlDelete = "";
            // The schemas join on different keys: t_events_base.actuator_id refers to
            // t_actuators_ids.id, while t_events.actuatorid refers to ix_identification. Both are
            // selected by the actuator column.
            if (isVer210) {
                sqlDelete = @"delete from t_events_base where actuator_id in (select id from t_actuators_ids where actuator = @actuatorid)
                        and etype = @etype and edatetime >= @delete_from and edatetime < @delete_to";
            } else {
                sqlDelete = @"delete from t_events where actuatorid in (select ix_identification from t_actuators_ids where actuator = @actuatorid)
                        and etype = @etype and edatetime >= @delete_from and edatetime < @delete_to";
            }
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            using (var command = new SqlCommand(sqlDelete, connection, tran)) {
                Addnullable(command,"@actuatorid",actuatorid);
                // The enum is sent as a short so that it compares with the etype column.
                Addnullable(command,"@etype",(short)eventType);
                Addnullable(command,"@delete_from", from.Value);
                Addnullable(command,"@delete_to", to.Value);
                return command.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// For the newer schema the count comes from a batch, so it can include the value and
        /// comment rows as well as the base row.
        /// </summary>
        internal int Insert(SqlConnection connection, bool isVer210, SqlTransaction tran=null) {
            using (var command = new SqlCommand(SqlInsertFor(isVer210),connection,tran)) {
                AddParm(command);
                return command.ExecuteNonQuery();
            }
        }

        private static string SqlInsertFor(bool isVer210) {
            if (!isVer210) {
                return SQLINSERT;
            }
            return Sql210Insert;
        }

        /// <summary>
        /// Orders by Ix_event only.
        /// </summary>
        public int CompareTo(EventItem other) {
            return this.Ix_event.CompareTo(other.Ix_event);
        }



        public EventItem() {
		}

		public long Ix_event { get; set; } 


		public string Actuatorid { get; set; } 


		public string Eventsourceid { get; set; } 


		public long? Reference { get; set; } 


		public DateTime? Edatetime { get; set; } 


		public short? Etype { get; set; } 


		public short? Esubtype { get; set; } 


		public string Evalue { get; set; } 


		public string Comment { get; set; } 


		public short? Validstate { get; set; } 


		public byte[] Stamp { get; set; } 


		/// <summary>
		/// Fills this instance with data. 
        /// The order of the columns is:	ix_event,	actuatorid,	eventsourceid,	reference,	edatetime,	etype,	esubtype,	evalue,	comment,	validstate,	stamp
		/// </summary>
		/// <param name="dr">SqlDataReader returned from Select command.</param>
		public EventItem Fill(SqlDataReader dr)
		{
			// NULL columns leave the property unchanged: null for the nullable fields and 0 for
			// Ix_event.
			if (!dr.IsDBNull(0))
			Ix_event = (long)dr[0];
			if (!dr.IsDBNull(1))
			Actuatorid = (string)dr[1];
			if (!dr.IsDBNull(2))
			Eventsourceid = (string)dr[2];
			if (!dr.IsDBNull(3))
			Reference = (long?)dr[3];
			if (!dr.IsDBNull(4))
			Edatetime = (DateTime?)dr[4];
			if (!dr.IsDBNull(5))
			Etype = (short?)dr[5];
			if (!dr.IsDBNull(6))
			Esubtype = (short?)dr[6];
			if (!dr.IsDBNull(7))
			Evalue = (string)dr[7];
			if (!dr.IsDBNull(8))
			Comment = (string)dr[8];
			if (!dr.IsDBNull(9))
			Validstate = (short?)dr[9];
			if (!dr.IsDBNull(10))
			Stamp = (byte[])dr[10];
            return this;
        }

			
			
		/// <summary>
		/// Reads from the database and gives a List with the content.
		/// </summary>
		/// <param name="command">command can be any sort of select (SELECT*, specific, parameterized, ord by etc)</param>
		public static List<EventItem> Read(SqlCommand command) {
            var list = new List<EventItem>();
            using (var dr = command.ExecuteReader()) {
                while (dr.Read()) {
                    list.Add(new EventItem().Fill(dr));
                }
                dr.Close();
            }
            return list;
        }

			
		/// <summary>
		/// Add's all the obejcts parmeters to a sql command.By calling AddParm
		/// </summary>
		/// <param name="command">command that the parameters are added to</param>
		public void AddParm(SqlCommand command) {
            // Binds ten parameters; @stamp is not bound, matching both insert statements.
            Addnullable(command,"@ix_event",Ix_event);
            Addnullable(command,"@actuatorid",Actuatorid);
            Addnullable(command,"@eventsourceid",Eventsourceid);
            Addnullable(command,"@reference",Reference);
            Addnullable(command,"@edatetime",Edatetime);
            Addnullable(command,"@etype",Etype);
            Addnullable(command,"@esubtype",Esubtype);
            Addnullable(command,"@evalue",Evalue);
            Addnullable(command,"@comment",Comment);
            Addnullable(command,"@validstate",Validstate);
        }
    }
}
