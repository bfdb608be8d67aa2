/*
 * Maps rows of t_events_base to Events_baseItem objects and back. SQLSELECT lists the columns in
 * the order Fill reads them by index. Read runs a caller-supplied command and builds one item per
 * row through Fill. AddParm binds the item's values to the placeholders of SQLINSERT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class Events_baseItem : DbBaseItem
    {
        #region tables
        /// <summary>
        /// Column order here must match Fill: index 0 is ix_event and index 8 is stamp, so adding
        /// or reordering a column means renumbering Fill.
        /// </summary>
        public const string SQLSELECT = @"SELECT
             [ix_event]
             ,[actuator_id]
             ,[edatetime]
             ,[eventsource_id]
             ,[etype]
             ,[esubtype]
             ,[validstate]
             ,[reference]
             ,[stamp]
         from t_events_base";

        public const string SQLINSERT = @"INSERT INTO [t_events_base] (
             [ix_event]
             ,[actuator_id]
             ,[edatetime]
             ,[eventsource_id]
             ,[etype]
             ,[esubtype]
             ,[validstate]
             ,[reference]
             --,[stamp]
         ) VALUES (
             @ix_event
             ,@actuator_id
             ,@edatetime
             ,@eventsource_id
             ,@etype
             ,@esubtype
             ,@validstate
             ,@reference
             --,@stamp
         );";

        public Events_baseItem()
        { }
	    #endregion

        #region properties

	    public long? Ix_event { get; set; }
	    public int? Actuator_id { get; set; }
	    public DateTime? Edatetime { get; set; }
	    public int? Eventsource_id { get; set; }
	    public short? Etype { get; set; }
	    public short? Esubtype { get; set; }
	    public short? Validstate { get; set; }
	    public long? Reference { get; set; }
	    public byte[] Stamp { get; set; }


        #endregion

	    #region operations

        /// <summary>
        /// Only columns that are not NULL are assigned, so a NULL leaves its property at null. The
        /// casts unbox the value, so each SQL type must map exactly to the property type, for
        /// example bigint to long and smallint to short. An int column read into Etype would throw.
        /// </summary>
        public Events_baseItem Fill(SqlDataReader dr)
        {
	        if (!dr.IsDBNull(0)) { Ix_event= (long?)dr[0]; }
	        if (!dr.IsDBNull(1)) { Actuator_id= (int?)dr[1]; }
	        if (!dr.IsDBNull(2)) { Edatetime= (DateTime?)dr[2]; }
	        if (!dr.IsDBNull(3)) { Eventsource_id= (int?)dr[3]; }
	        if (!dr.IsDBNull(4)) { Etype= (short?)dr[4]; }
	        if (!dr.IsDBNull(5)) { Esubtype= (short?)dr[5]; }
	        if (!dr.IsDBNull(6)) { Validstate= (short?)dr[6]; }
	        if (!dr.IsDBNull(7)) { Reference= (long?)dr[7]; }
	        if (!dr.IsDBNull(8)) { Stamp= (byte[])dr[8]; }
            return this;
        }

        /// <summary>
        /// Returns one item per row, or an empty list when there are none. The command's connection
        /// must already be open, and it stays open afterwards.
        /// </summary>
        public static List<Events_baseItem> Read(SqlCommand command)
        {
            var result = new List<Events_baseItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(new Events_baseItem().Fill(dr));
                }
                dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Binds the eight parameters SQLINSERT uses, with names matching its placeholders.
        /// </summary>
        public void AddParm(SqlCommand command)
        {
	        Addnullable(command, "@ix_event", Ix_event);
	        Addnullable(command, "@actuator_id", Actuator_id);
	        Addnullable(command, "@edatetime", Edatetime);
	        Addnullable(command, "@eventsource_id", Eventsource_id);
	        Addnullable(command, "@etype", Etype);
	        Addnullable(command, "@esubtype", Esubtype);
	        Addnullable(command, "@validstate", Validstate);
	        Addnullable(command, "@reference", Reference);

        }
	    #endregion
    }
}
