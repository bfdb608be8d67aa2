/*
 * Loads and edits rows of t_timamodels, where a model is tied to a driver through
 * id_driverassigned, to a group through id_groupassigned, or to neither (driver 0 and group -1).
 * The constructors turn a driver or group id into a SQL filter through BuildCond. The CloneOrNew
 * overloads copy a model and save it before any schedule uses its Id, then copy or create its
 * schedules through TimaschedulesTbl and, if asked, its week through TimaweeksTbl. The
 * Create...IfNotExists methods clone only when the table holds no rows, and return a freshly
 * loaded table. TimamodelRow maps the columns and reads schedules and dependent counts over the
 * same connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Data
{
	public class TimamodelsTbl : EntityTable<TimamodelRow> 
	{
		public TimamodelsTbl( SqlConnection sqlc ) : base( sqlc, "select * from t_timamodels ", false )
		{}
		public TimamodelsTbl( SqlConnection sqlc, string cond ) : base( sqlc, "t_timamodels", cond, " order by label" )
		{}
		public TimamodelsTbl( SqlConnection sqlc, long id ) : this( sqlc, "id = " + id.ToString() )
		{}

		public TimamodelRow FindItem( long id )
		{
			return this.FindItem( new object[] { id } );
		}
		/// <summary>
		/// Each column is set through its own setter with the value its getter yields, so id
		/// columns of a new row hold the getter's fallback of 0.
		/// </summary>
		public override TimamodelRow NewItem() 
		{ 
			TimamodelRow row = base.NewItem();
			row.Id = row.Id;
			row.Label = row.Label;
			row.Id_driverassigned = row.Id_driverassigned;
			row.Id_groupassigned = row.Id_groupassigned;
			row.Id_terminaldisplay = row.Id_terminaldisplay;
			return row;
		}
		/// <summary>
		/// With noIndividuals only models tied to neither a driver nor a group are kept; id &gt; 0
		/// is applied in both cases.
		/// </summary>
		public TimamodelsTbl( SqlConnection sqlc, bool noIndividuals ) : base( sqlc, "t_timamodels", "id > 0 " + ( noIndividuals ? "and id_driverassigned = 0 and id_groupassigned = -1" : "" ), " order by label" )
		{}
		/// <summary>
		/// Forwards with forGroup false, so ixDriver is matched against id_driverassigned.
		/// </summary>
		public TimamodelsTbl( SqlConnection sqlc, long ixDriver, bool globals ) : this( sqlc, ixDriver, globals, false )
		{}

		/// <summary>
		/// Retrieve the models assigned to or associated with the given driver (for the two boolean parameters see BuildCond)
		/// </summary>
		/// <param name="ixSource"></param>
		public TimamodelsTbl( SqlConnection sqlc, long ixSource, bool globals, bool forGroup ) : base( sqlc, "t_timamodels", "id > 0 and " + BuildCond( ixSource, globals, forGroup ), " order by label" )
		{ }
		/// <summary>
		/// Example: id 5, globals true, forGroup false gives "(id_driverassigned = 5 or
		/// id_driverassigned = 0) and id_groupassigned = -1". Without globals the extra "!= 0" (or
		/// "!= -1" for groups) makes an id of 0 (or -1) match nothing instead of every unassigned
		/// model.
		/// </summary>
		private static string BuildCond( long id, bool globals, bool forGroup )
		{
			if ( forGroup )
				return globals
					// Globals and from the group itself
					? string.Format( "(id_groupassigned = {0} or id_groupassigned = -1) and id_driverassigned = 0 ", id )
					: string.Format( "id_groupassigned = {0} and id_groupassigned != -1 and id_driverassigned = 0 ", id );
			return globals
				// globals and from the driver itself
				? string.Format( "(id_driverassigned = {0} or id_driverassigned = 0) and id_groupassigned = -1 ", id )
				: string.Format( "id_driverassigned = {0} and id_driverassigned != 0 and id_groupassigned = -1 ", id );
        }
		/// <summary>
		/// Clones the first loaded model, or builds a new one when the table is empty, keeping its
		/// assignment.
		/// </summary>
		public TimamodelRow CloneFirstOrNew(string newLabel, bool combine )
		{
			return CloneOrNew( this.GetFirstItem(), newLabel, combine );
		} 
       /// <summary>
        /// Clone the given model with all needed connections (clones, connections)
        /// </summary>
        public TimamodelRow CloneOrNew(TimamodelRow refModel, string newLabel, bool combine )
		{
			// A null refModel yields an unassigned model (driver 0, group -1); no schedules or
			// week are copied.
			return CloneOrNew(
                refModel,
                newLabel, combine, 
                refModel != null ? refModel.Id_driverassigned : 0,
                refModel != null ? refModel.Id_groupassigned : -1, false, DateTime.MinValue, null, false, null, false, false, false );
		}
       
        #region Maintenance functions

        /// <summary>
        /// Clone the given model with all needed connections (clones, connections)
        /// </summary>
        public TimamodelRow CloneOrNew(
            TimamodelRow refModel, 
            string newLabel, bool combine, 
            long newId_driverassigned, long newId_groupassigned,
            bool withSchedules, DateTime newFrom, string historyScheduleLabelHeader,
            bool withNewSchedule, string newScheduleLabel, bool combineNewScheduleLabel, bool withWeek, bool withWeekDays
            )
        {
            TimamodelRow result = CloneOrNew( refModel );
            // Example: newLabel "Copy" and source label "Night" with combine give "Copy Night"
            // before CutLabel.
            result.Label = EntityRow.CutLabel( combine ? newLabel + " " + result.Label : newLabel );
            result.Id_driverassigned = newId_driverassigned;
            result.Id_groupassigned = newId_groupassigned;
            // The model is saved here because the schedule steps below store result.Id in their
            // rows.
            Add( result );
            Update();
            if ( refModel != null && withSchedules )
            {
                // Retrieve all schedules up to the actual date to set correctly the to creating model
                TimaschedulesTbl presentSchedules = refModel.RetreiveTimascheduleUpTo( newFrom );
                // Copies every schedule of the source model whose validfrom is before newFrom,
                // keeping its date and prefixing its label with historyScheduleLabelHeader.
                presentSchedules.Clone( result.Id, historyScheduleLabelHeader, true );
            }

            // Loads at most one schedule of the new model: the one with the latest validfrom on or
            // before newFrom's date. It can only find schedules copied just above, so it is empty
            // when withSchedules is false.
            TimaschedulesTbl actSchedules = new TimaschedulesTbl( Connection, result.Id, newFrom, true );
            if ( withNewSchedule )
            {
                // Copies that schedule, or makes one labelled "Default" when none was found, to
                // start on newFrom's date; CloneFirstOrNew saves it itself.
                TimascheduleRow refSchedule = actSchedules.CloneFirstOrNew( result.Id, newScheduleLabel, combineNewScheduleLabel, newFrom );
                if ( withWeek )
                {
                    // The schedule's week is cloned under newLabel, with its day templates too
                    // when withWeekDays is set, and the schedule is pointed at the copy.
                    TimaweekRow refWeek = new TimaweeksTbl( Connection, refSchedule.Id_timaweek ).CloneFirstOrNew( newLabel, true, withWeekDays );
                    refSchedule.Id_timaweek = refWeek.Id;
                }
            }
            // Saves the changed week link of the new schedule.
            actSchedules.Update();
            return result;
        }


        /// <summary>
        /// The Count check looks only at rows this table already holds. If CloneModelId matches no
        /// model, a new unassigned template is made and then tied to ixDriver, without schedules.
        /// </summary>
        public TimamodelsTbl CreateDriverModelIfNotExists(
            long ixDriver,
            long CloneModelId, string newLabel, DateTime newFrom, string historyScheduleLabelHeader
            )
        {
            if ( Count > 0 )
                return this;

            TimamodelsTbl toBeCloned = new TimamodelsTbl( Connection, CloneModelId );
            // A default clone
            toBeCloned.CloneOrNew( toBeCloned.GetFirstItem(), newLabel, false, ixDriver, -1, true, newFrom, historyScheduleLabelHeader, false, null, false, false, false );
            // Reloads the driver's own models only, without the unassigned ones.
            return new TimamodelsTbl(Connection, ixDriver, false);
        }
        /// <summary>
        /// Same as the driver variant, but the clone gets driver 0 and group ixGroup, and the
        /// returned table holds that group's own models.
        /// </summary>
        public TimamodelsTbl CreateGroupModelIfNotExists(
            long ixGroup,
            long CloneModelId, string newLabel, DateTime newFrom, string historyScheduleLabelHeader
            )
        {
            if ( Count > 0 )
                return this;

            TimamodelsTbl toBeCloned = new TimamodelsTbl( Connection, CloneModelId );
            // A default clone
            toBeCloned.CloneOrNew( toBeCloned.GetFirstItem(), newLabel, false, 0, ixGroup, true, newFrom, historyScheduleLabelHeader, false, null, false, false, false );
            return new TimamodelsTbl(Connection, ixGroup, false, true );
        }
        #endregion Maintenance functions
    }
    /// <summary>
    /// Table <b>t_timamodels</b><br>The identifyer for a model is a name/label</br>
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMAMODELS.xls">T_TIMAMODELS.xls</a>
    /// </p></summary>
	public class TimamodelRow : EntityRow
	{
		public TimamodelRow(SqlConnection sqlc, DataRow row) : base( sqlc, row ){}
		
		#region Properties

		
		public long Id
		{
			get{ return Def<long>( Row["id"], 0 );}
			set{ Row["id"] = value; }
		}
		
		public string Label
		{
			get{ return Def<string>( Row["label"], null );}
			set{ Row["label"] = value; }
		}
		
		public long Id_driverassigned
		{
			get{ return Def<long>( Row["id_driverassigned"], 0 );}
			set{ Row["id_driverassigned"] = value; }
		}
		
		public long Id_groupassigned
		{
			get{ return Def<long>( Row["id_groupassigned"], 0 );}
			set{ Row["id_groupassigned"] = value; }
		}
		
		public long Id_terminaldisplay
		{
			get{ return Def<long>( Row["id_terminaldisplay"], 0 );}
			set{ Row["id_terminaldisplay"] = value; }
		}
		
		#endregion

		#region Methods

        /// <summary>
        /// Runs three count queries on one command by swapping its CommandText, so the connection
        /// must be open; Total adds the three counts.
        /// </summary>
        public DependentRecords Dependencies()
        {
            DependentRecords result = new DependentRecords();
            SqlCommand q = new SqlCommand( "select count(*) from t_drivers where id_timamodel = " + Id.ToString(), Connection );
            result.Drivers = (int)q.ExecuteScalar();
            q.CommandText = "select count(*) from t_groups where id_timamodel = " + Id.ToString();
            result.Groups = (int)q.ExecuteScalar();
            q.CommandText = "select count(*) from t_timaschedules where id_timamodel = " + Id.ToString();
            result.Schedules = (int)q.ExecuteScalar();
            return result;
        }

        #region Navigations
        /// <summary>
        /// Retreive all schedules attached to this model sort them by validfrom
        /// </summary>
        public TimaschedulesTbl RetreiveTimaschedules()
        {
            // Rows are ordered by validfrom, which also serves as value and display member.
            return new TimaschedulesTbl( this );
        }
        internal TimascheduleRow RetreiveTimaschedule(DateTime day)
        {
            // Returns the schedule with the latest validfrom on or before day, or what
            // GetFirstItem gives for an empty result.
            return TimascheduleRow.RetreiveFor( Connection, Id, day );
        }
        internal TimascheduleRow RetreiveNextTimaschedule(DateTime day)
        {
            // Returns the earliest schedule whose validfrom is after day.
            return TimascheduleRow.RetreiveNext( Connection, Id, day );
        }
        /// <summary>
        /// Retrieve the first schedule that is valid up to the given date
        /// </summary>
        internal TimaschedulesTbl RetreiveTimascheduleUpTo(DateTime day)
        {
            // Returns every schedule of this model whose validfrom is strictly before day, ordered
            // by validfrom; the dates are compared in yyyyMMdd form.
            return TimaschedulesTbl.RetreiveUpTo( Connection, Id, day );
        }
        #endregion Navigations

        #endregion Methods

        #region Structures
        /// <summary>
        /// Counts of rows in t_drivers, t_groups and t_timaschedules whose id_timamodel equals the
        /// model's Id.
        /// </summary>
        public struct DependentRecords
        {
            public int Drivers ;
            public int Groups ;
            public int Schedules ;
            public int Total { get { return Drivers + Groups + Schedules; } }
        }
        #endregion
    }
}
