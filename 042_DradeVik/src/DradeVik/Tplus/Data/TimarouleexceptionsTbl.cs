using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// The table with exceptions to the rules of the specifig driver
    /// </summary>
    public class TimarouleexceptionsTbl : EntityTable<TimarouleexceptionRow> 
	{
		public TimarouleexceptionsTbl( SqlConnection sqlc ) : base( sqlc, "select * from t_timarouleexceptions ", false )
		{}
        public TimarouleexceptionsTbl( SqlConnection sqlc, string cond )
            : base(sqlc, "t_timarouleexceptions", cond, null)
        { }
        /// <summary>
        /// Loads the exception for one driver, one day and one rule. The day goes through
        /// ToSQLDateString, so only the date part is used.
        /// </summary>
        public TimarouleexceptionsTbl( SqlConnection sqlc, long id_driver, DateTime day, long id_timaroule )
            : this( sqlc, "id_driver = " + id_driver.ToString() + " AND day = " + EntityRow.ToSQLDateString( day ) + " AND id_timaroule = " + id_timaroule.ToString() )
        { }

		/// <summary>
		/// The key order must match the table key: driver, then day, then rule.
		/// </summary>
		public TimarouleexceptionRow FindItem(long id_driver, DateTime day, long id_timaroule )
		{
			return this.FindItem( new object[] { id_driver, day, id_timaroule } );
		}
		/// <summary>
		/// Each value is written back to itself. New rows then hold the getter's fallback values: 0
		/// for numbers, DateTime.MinValue for dates and null for the stamp.
		/// </summary>
		public override TimarouleexceptionRow NewItem() 
		{ 
			TimarouleexceptionRow row = base.NewItem();
			row.Id_driver = row.Id_driver;
			row.Day = row.Day;
			row.Id_timaroule = row.Id_timaroule;
			row.Flag_actiondisable = row.Flag_actiondisable;
			row.Updated = row.Updated;
			row.Stamp = row.Stamp;
			return row;
		}
        /// <summary>
        /// Loads rows whose stamp is greater than toStamp, in day order. Only rows changed after
        /// that stamp are returned.
        /// </summary>
        internal TimarouleexceptionsTbl(SqlConnection sqlc, long id_driver, byte[] toStamp )
            : base(sqlc, "t_timarouleexceptions", "id_driver = " + id_driver.ToString() + " AND stamp > " + EntityRow.ToSQLByteString( toStamp ), "order by day") 
        {
        }
        /// <summary>
        /// Return a map to all days and the count of exceptions defined for it
        /// </summary>
        internal static SortedList<DateTime, int> ExceptionDays(SqlConnection sqlc, long id_driver, DateTime from, DateTime to )
        {
            SqlCommand q = new SqlCommand( string.Format("select day,count(*) from t_timadayexceptions where id_driver = {0} AND day >= {1} AND day < {2} group by day order by day", id_driver, EntityRow.ToSQLDateString( from ), EntityRow.ToSQLDateString( to )), sqlc );
            // Allows up to 300 seconds for the grouped query, longer than the ADO.NET default of
            // 30.
            q.CommandTimeout = 300;
            SortedList<DateTime, int> result;

            using ( SqlDataReader r = q.ExecuteReader(CommandBehavior.SingleResult) )
            {
                result = new SortedList<DateTime,int>();
                // group by day gives each day only once, so SortedList.Add never meets a duplicate
                // key here.
                while ( r.Read() )
                    result.Add( r.GetDateTime( 0 ), r.GetInt32( 1 ) );
                r.Close();
            }
            return result;
        }
    }
    /// <summary>
    /// Table <b>t_timarouleexceptions</b><br>A TimaRule Exception reduces the actions permitted or prohibited
    /// by the original TimaRule.<br><b>Keep in mind</b>This record describes an exception to a named
    /// TimaRule.<br>Rule exceptions can describe a range of modifications (not allowed/may do) for the named
    /// TimaRule. In the case where the TimaRule occurs in more rule sets, its exception affects all referring
    /// rule sets. On the other hand the exception ba marked as a repetitive one (all_weeks=1) and is then
    /// applied to all days with that TimaDay template and the same rule. This is for pauses, that are at a
    /// certain time always permitted/not permitted. When a TimaRule Exception is working as a hard prohibition
    /// (TimaAction Disable)  and it is intended to be a repetitive one (all_weeks=1) you need to create a TimaRule also.
    /// 
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMAROULEEXCEPTIONS.xls">T_TIMAROULEEXCEPTIONS.xls</a>
    /// </p></summary>
	public class TimarouleexceptionRow : EntityRow
	{
		public TimarouleexceptionRow(SqlConnection sqlc, DataRow row) : base( sqlc, row ){}
		
		#region Properties

		
		public long Id_driver
		{
			get{ return Def<long>( Row["id_driver"], 0 );}
			set{ Row["id_driver"] = value; }
		}
		
		public DateTime Day
		{
			get{ return Def<DateTime>( Row["day"], DateTime.MinValue );}
			// Dates go through ToSQLDate before they are stored.
			set{ Row["day"] = ToSQLDate( value ); }
		}
		
		public long Id_timaroule
		{
			get{ return Def<long>( Row["id_timaroule"], 0 );}
			set{ Row["id_timaroule"] = value; }
		}
		
		public int Flag_actiondisable
		{
			get{ return Def<int>( Row["flag_actiondisable"], 0 );}
			set{ Row["flag_actiondisable"] = value; }
		}
		
		public DateTime Updated
		{
			get{ return Def<DateTime>( Row["updated"], DateTime.MinValue );}
			set{ Row["updated"] = ToSQLDate( value ); }
		}
		
		public byte[] Stamp
		{
			get{ return Def<byte[]>( Row["stamp"], null );}
			set{ Row["stamp"] = value; }
		}
		
		#endregion

		#region Methods

        /// <summary>
        /// The int column holds the ActionMap bits, as Flag_actiondisable reads them.
        /// </summary>
        internal ActionMap Actiondisable { get { return (ActionMap)Def<int>( Row["flag_actiondisable"], 0 ); } set { Row["flag_actiondisable"] = (int)value; } }

        #endregion Methods
    }
}
