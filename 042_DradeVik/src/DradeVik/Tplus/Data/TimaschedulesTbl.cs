using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Table <b>t_timaschedules</b><br>A TimaSchedule is refered to one or more driver or group at the same
    /// time (TimaModel) and defines the whole rule set for this target.</br>
    /// 
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMASCHEDULES.xls">T_TIMASCHEDULES.xls</a>
    /// </p></summary>
    public class TimaschedulesTbl : EntityTable<TimascheduleRow> 
	{
		/// <summary>
		/// Table access for t_timaschedules. A schedule is keyed by model and validfrom.
		/// </summary>
		public TimaschedulesTbl( SqlConnection sqlc ) : base( sqlc, "select * from t_timaschedules ", false )
		{}
		/// <summary>
		/// Loads the schedule of a model starting exactly on validfrom.
		/// </summary>
		public TimaschedulesTbl( SqlConnection sqlc, long id_timamodel, DateTime validfrom ) : this( sqlc, "id_timamodel = " + id_timamodel.ToString() + " AND validfrom = " + EntityRow.ToSQLDateString( validfrom ) )
		{}

		public TimascheduleRow FindItem(long id_timamodel, DateTime validfrom )
		{
			return this.FindItem( new object[] { id_timamodel, validfrom } );
		}
		public override TimascheduleRow NewItem() 
		{ 
			TimascheduleRow row = base.NewItem();
			row.Id_timamodel = row.Id_timamodel;
			row.Validfrom = row.Validfrom;
			row.Label = row.Label;
			row.Id_timaweek = row.Id_timaweek;
			row.Worktargetmultiplier = row.Worktargetmultiplier;
			row.Enum_timaoverlaphandling = row.Enum_timaoverlaphandling;
			row.Flag_minworkactiondisable = row.Flag_minworkactiondisable;
			row.Flag_minpauseactiondisable = row.Flag_minpauseactiondisable;
			row.Flag_mindayworkactiondisable = row.Flag_mindayworkactiondisable;
			row.Flag_maxdayworkactiondisable = row.Flag_maxdayworkactiondisable;
			return row;
		}

        #region Season helpers

        /// <summary>
        /// Every load with a condition is ordered by validfrom, so GetFirstItem gives the earliest
        /// schedule.
        /// </summary>
        public TimaschedulesTbl( SqlConnection sqlc, string cond ) : base( sqlc, "t_timaschedules", cond, " order by validfrom" )
		{}
        /// <summary>
        /// Retrieve all schedules attached to the model, order by validfrom
        /// </summary>
        /// <param name="model"></param>
        public TimaschedulesTbl(TimamodelRow model)
            :this(model.Connection, "id_timamodel = " + model.Id.ToString())
        {
            _valueMember = "validfrom";
            _displayMember = "validfrom";
        }
        /// <summary>
        /// Retrieve the schedules that valid on the given day
        /// </summary>
        internal TimaschedulesTbl(SqlConnection sqlc, long id_timamodel, DateTime day, bool dummy)
            : base(sqlc, string.Format("select top 1 * from t_timaschedules where id_timamodel = {0} AND validfrom <= N'{1}' order by validfrom desc", id_timamodel, day.ToString("yyyyMMdd")), false)
        {
        }

        /// <summary>
        /// Retreive the schedules up to the given date from the given model
        /// </summary>
        public static TimaschedulesTbl RetreiveUpTo( SqlConnection sqlc, long id_timamodel, DateTime day)
        {
            return new TimaschedulesTbl(sqlc, string.Format("id_timamodel = {0} AND validfrom < N'{1}'", id_timamodel, day.ToString("yyyyMMdd")));
        }
        /// <summary>
        /// Schedules starting strictly after day, earliest first through the validfrom ordering.
        /// </summary>
        internal static TimaschedulesTbl RetreiveAbove( SqlConnection sqlc, long id_timamodel, DateTime day)
        {
            return new TimaschedulesTbl(sqlc, string.Format("id_timamodel = {0} AND validfrom > N'{1}'", id_timamodel, day.ToString("yyyyMMdd")));
        }

        #endregion Sessions helper functions

        #region Maintenance functions

        /// <summary>
        /// The time part is removed, so validfrom is a pure date. The row is saved at once so it
        /// gets its stored values.
        /// </summary>
        public TimascheduleRow CloneFirstOrNew(long newIdTimamodel, string newLabel, bool combine, DateTime validfrom )
        {
            validfrom = validfrom.Date;
            TimascheduleRow result = CloneOrNew( GetFirstItem(), newIdTimamodel, newLabel, combine, validfrom );
            Update();
            return result;
        }
        /// <summary>
        /// Clones on the same dates
        /// </summary>
        public void Clone(long newIdTimamodel, string newLabel, bool combine )
        {
            for ( int i = Count, inxRow=0; inxRow < i; inxRow++ )
                CloneOrNew( this[inxRow], newIdTimamodel, newLabel, combine, this[inxRow].Validfrom );
            Update();
        }
        /// <summary>
        /// Cloning to be sure by default you clone the first one
        /// </summary>
        /// <param name="refSchedule">may be not exist when adding a new schedule</param>
        /// <param name="newIdTimamodel">Id of the cone</param>
        /// <param name="newLabel">label for the schedules</param>
        /// <param name="combine">combine with old label true/false</param>
        /// <param name="validfrom">completely overwrite old one</param>
        public TimascheduleRow CloneOrNew(TimascheduleRow refSchedule, long newIdTimamodel, string newLabel, bool combine, DateTime validfrom )
        {
            // When there is no source schedule, the new row is named "Default". Either way it
            // takes over the given validfrom.
            TimascheduleRow result = CloneOrNew(refSchedule );
            if ( refSchedule == null )
                result.Label = "Default";
            result.Validfrom = validfrom;
            result.Id_timamodel = newIdTimamodel;
            // This comes after "Default" is set, so combine can give a label such as "Copy
            // Default".
            result.Label = EntityRow.CutLabel( combine ? newLabel + " " + result.Label : newLabel );
            Add( result );
            return result;
        }

        #endregion Maintenance functions
    }

    /// <summary>
    /// Table <b>t_timaschedules</b><br>A TimaSchedule is refered to one or more driver or group at the same
    /// time (TimaModel) and defines the whole rule set for this target.</br>
    /// 
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMASCHEDULES.xls">T_TIMASCHEDULES.xls</a>
    /// </p></summary>
	public class TimascheduleRow : EntityRow
	{
		/// <summary>
		/// One schedule of a model, valid from validfrom until the next schedule of the same model.
		/// </summary>
		public TimascheduleRow(SqlConnection sqlc, DataRow row) : base( sqlc, row ){}
		
		#region Properties

		
		public long Id_timamodel
		{
			get{ return Def<long>( Row["id_timamodel"], 0 );}
			set{ Row["id_timamodel"] = value; }
		}
		
		public DateTime Validfrom
		{
			get{ return Def<DateTime>( Row["validfrom"], DateTime.MinValue );}
			set{ Row["validfrom"] = ToSQLDate( value ); }
		}
		
		public string Label
		{
			get{ return Def<string>( Row["label"], null );}
			set{ Row["label"] = value; }
		}
		
		public long Id_timaweek
		{
			get{ return Def<long>( Row["id_timaweek"], 0 );}
			set{ Row["id_timaweek"] = value; }
		}
		
		public short Enum_timaoverlaphandling
		{
			get{ return Def<short>( Row["enum_timaoverlaphandling"], 0 );}
			set{ Row["enum_timaoverlaphandling"] = value; }
		}
		
		public short Flag_minworkactiondisable
		{
			get{ return Def<short>( Row["flag_minworkactiondisable"], 0 );}
			set{ Row["flag_minworkactiondisable"] = value; }
		}
		
		public short Flag_minpauseactiondisable
		{
			get{ return Def<short>( Row["flag_minpauseactiondisable"], 0 );}
			set{ Row["flag_minpauseactiondisable"] = value; }
		}
		
		public short Flag_mindayworkactiondisable
		{
			get{ return Def<short>( Row["flag_mindayworkactiondisable"], 0 );}
			set{ Row["flag_mindayworkactiondisable"] = value; }
		}
		
		public short Flag_maxdayworkactiondisable
		{
			get{ return Def<short>( Row["flag_maxdayworkactiondisable"], 0 );}
			set{ Row["flag_maxdayworkactiondisable"] = value; }
		}
		
		/// <summary>
		/// When the column is empty this reads as 1000, unlike the other numbers, which read as 0.
		/// </summary>
		public short Worktargetmultiplier
		{
			get{ return Def<short>( Row["worktargetmultiplier"], 1000 );}
			set{ Row["worktargetmultiplier"] = value; }
		}
		
		#endregion

        #region Methods

        // Easier access
        public TimaOverlapHandling Timaoverlaphandling { set { Row[ "enum_timaoverlaphandling"] = ( short )value; } get { return ( TimaOverlapHandling )Def<short>( Row[ "enum_timaoverlaphandling"], 0 ); } }
        /// <summary>
        /// These flags are stored as short but written as int. The values must fit in a short to be
        /// read back.
        /// </summary>
        public ActionMap Minworkactiondisable { set { Row[ "flag_minworkactiondisable"] = ( int )value; } get { return ( ActionMap )Def<short>( Row[ "flag_minworkactiondisable"], 0 ); } }
        public ActionMap Minpauseactiondisable { set { Row[ "flag_minpauseactiondisable"] = ( int )value; } get { return ( ActionMap )Def<short>( Row[ "flag_minpauseactiondisable"], 0 ); } }
        public ActionMap Mindayworkactiondisable { set { Row[ "flag_mindayworkactiondisable"] = ( int )value; } get { return ( ActionMap )Def<short>( Row[ "flag_mindayworkactiondisable"], 0 ); } }
        public ActionMap Maxdayworkactiondisable { set { Row[ "flag_maxdayworkactiondisable"] = ( int )value; } get { return ( ActionMap )Def<short>( Row[ "flag_maxdayworkactiondisable"], 0 ); } }
        #region Navigations
        public TimaweekRow RetreiveTimaweek()
        {
            // Gives no row when Id_timaweek does not match any week.
            return new TimaweeksTbl( Connection, Id_timaweek ).GetFirstItem();
        }
        /// <summary>
        /// Retrieve the schedule that is valid on the given day for the given model
        /// </summary>
        public static TimascheduleRow RetreiveFor( SqlConnection sqlc, long id_timamodel, DateTime day)
        {
            // Gives no row when the model has no schedule starting on or before day.
            return new TimaschedulesTbl( sqlc, id_timamodel, day, true ).GetFirstItem();
        }
        public static TimascheduleRow RetreiveNext( SqlConnection sqlc, long id_timamodel, DateTime day )
        {
            return TimaschedulesTbl.RetreiveAbove(sqlc, id_timamodel, day ).GetFirstItem();
        }
        #endregion Navigations
        #endregion Methods
    }
}
