using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Common.Tima;


namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Table <b>t_timaroules</b><br>Timarules describe possible or prohibited actions for the referring period
    /// of time<br>Rule sets are identified by their TimaPeriod template from the TimaStageGraph shared by
    /// multiple NDrivers (TimaSchedules). For performance reasons the sentences are corecded within the instance</br>
    /// 
    /// <p><b>Comment: </b>TimaRules describe the allowed actions or or forbidden actions at a given time. Therefore you have to define a limit (mt_limit) and a direction (mt_to or mt_to). Each Time Rule can be attached to a Time day, which describes a set of rules attached to some action which decides, that a rule is violated or not at a given time.   Example: A Rule  defines, that a state, e. g. In a pause is violated, when the violation appears earlier then: 20 minutes after start of day 30 minutes starting from end of a pause at least 45 minutes after a pause again   </p>
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMAROULES.xls">T_TIMAROULES.xls</a>
    /// </p></summary>
	public class TimarouleRow : EntityRow
	{
		/// <summary>
		/// One row of t_timaroules, belonging to one day template through id_timaday.
		/// </summary>
		public TimarouleRow(SqlConnection sqlc, DataRow row) : base( sqlc, row ){}
		
		#region Properties

		
		public long Id
		{
			get{ return Def<long>( Row["id"], 0 );}
			set{ Row["id"] = value; }
		}
		
		public long Id_timaday
		{
			get{ return Def<long>( Row["id_timaday"], 0 );}
			set{ Row["id_timaday"] = value; }
		}
		
		public string Label
		{
			get{ return Def<string>( Row["label"], null );}
			set{ Row["label"] = value; }
		}
		
		/// <summary>
		/// Mt_from, Mt_to and Mt_limit are stored as integers. An empty column reads as 0.
		/// </summary>
		public int Mt_from
		{
			get{ return Def<int>( Row["mt_from"], 0 );}
			set{ Row["mt_from"] = value; }
		}
		
		public int Mt_to
		{
			get{ return Def<int>( Row["mt_to"], 0 );}
			set{ Row["mt_to"] = value; }
		}
		
		public int Mt_limit
		{
			get{ return Def<int>( Row["mt_limit"], 0 );}
			set{ Row["mt_limit"] = value; }
		}
		
		public short Enum_type
		{
			get{ return Def<short>( Row["enum_type"], 0 );}
			set{ Row["enum_type"] = value; }
		}
		
		public int Flag_action
		{
			get{ return Def<int>( Row["flag_action"], 0 );}
			set{ Row["flag_action"] = value; }
		}
		
		/// <summary>
		/// Both multipliers read as 0 when the column is empty, not as 1.
		/// </summary>
		public double Actionmultiplier
		{
			get{ return Def<double>( Row["actionmultiplier"], 0 );}
			set{ Row["actionmultiplier"] = value; }
		}
		
		public string Message
		{
			get{ return Def<string>( Row["message"], null );}
			set{ Row["message"] = value; }
		}
		
		public int Idcounter
		{
			get{ return Def<int>( Row["idcounter"], 0 );}
			set{ Row["idcounter"] = value; }
		}
		
		public double Countermultiplier
		{
			get{ return Def<double>( Row["countermultiplier"], 0 );}
			set{ Row["countermultiplier"] = value; }
		}
		
		/// <summary>
		/// Firstused reads as DateTime.MinValue when it was never set.
		/// </summary>
		public DateTime Firstused
		{
			get{ return Def<DateTime>( Row["firstused"], DateTime.MinValue );}
			set{ Row["firstused"] = ToSQLDate( value ); }
		}
		
		#endregion

        #region Easier presentation

        /// <summary>
        /// Type views enum_type as TimaRouleTypes and Action views flag_action as ActionMap. They
        /// share the same columns as Enum_type and Flag_action.
        /// </summary>
        public ActionMap Action { get { return (ActionMap)Def<int>( Row["flag_action"], 0 ); } set { Row["flag_action"] = (int)value; } }
        public TimaRouleTypes Type { get { return (TimaRouleTypes)Def<short>( Row["enum_type"], 0 ); } set { Row["enum_type"] = (short)value; } }

        #endregion
    }
    /// <summary>
    /// Table <b>t_timaroules</b><br>Timarules describe possible or prohibited actions for the referring period
    /// of time<br>Rule sets are identified by their TimaPeriod template from the TimaStageGraph shared by
    /// multiple NDrivers (TimaSchedules). For performance reasons the sentences are corecded within the instance</br>
    /// 
    /// <p><b>Comment: </b>TimaRules describe the allowed actions or or forbidden actions at a given time. Therefore you have to define a limit (mt_limit) and a direction (mt_to or mt_to). Each Time Rule can be attached to a Time day, which describes a set of rules attached to some action which decides, that a rule is violated or not at a given time.   Example: A Rule  defines, that a state, e. g. In a pause is violated, when the violation appears earlier then: 20 minutes after start of day 30 minutes starting from end of a pause at least 45 minutes after a pause again   </p>
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMAROULES.xls">T_TIMAROULES.xls</a>
    /// </p></summary>
	public class TimaroulesTbl : EntityTable<TimarouleRow> 
	{
		/// <summary>
		/// Table access for t_timaroules, ordered by label when loaded with a condition.
		/// </summary>
		public TimaroulesTbl( SqlConnection sqlc ) : base( sqlc, "select * from t_timaroules ", false )
		{}
		public TimaroulesTbl( SqlConnection sqlc, string cond ) : base( sqlc, "t_timaroules", cond, " order by label" ){}
		public TimaroulesTbl( SqlConnection sqlc, long id ) : this( sqlc, "id = " + id.ToString() ){}
        
        public TimarouleRow FindItem( long id )
		{
			return this.FindItem( new object[] { id } );
		}
		/// <summary>
		/// Each property is written back to itself. Every column of a new rule then holds the
		/// getter's fallback value.
		/// </summary>
		public override TimarouleRow NewItem() 
		{ 
			TimarouleRow row = base.NewItem();
			row.Id = row.Id;
			row.Id_timaday = row.Id_timaday;
			row.Label = row.Label;
			row.Mt_from = row.Mt_from;
			row.Mt_to = row.Mt_to;
			row.Mt_limit = row.Mt_limit;
			row.Enum_type = row.Enum_type;
			row.Flag_action = row.Flag_action;
			row.Actionmultiplier = row.Actionmultiplier;
			row.Message = row.Message;
			row.Idcounter = row.Idcounter;
			row.Countermultiplier = row.Countermultiplier;
			row.Firstused = row.Firstused;
			return row;
		}

        /// <summary>
        /// Loads all rules of one day template.
        /// </summary>
        public TimaroulesTbl(TimadayRow day) : this( day.Connection, "id_timaday = " + day.Id.ToString() )
		{
		}

        /// <summary>
        /// Copies every rule loaded here into the day newIdTimaday. Count is read once before the
        /// loop, so the rows added during the loop are not copied again.
        /// </summary>
        public void Clone(long newIdTimaday, string newLabel, bool combine )
        {
            for ( int i = Count, inxRow=0; inxRow < i; inxRow += 1 )
            {
                // Saving after each rule means a failure partway through leaves the rules copied
                // so far already stored.
                TimarouleRow refRule = CloneOrNew( this[inxRow] );
                refRule.Id_timaday = newIdTimaday;
                // With combine, the old label is kept after newLabel. Without it, all copies get
                // the same label, newLabel.
                refRule.Label = EntityRow.CutLabel( combine ? newLabel + " " + refRule.Label : newLabel );
                Add( refRule );
                Update();
            }
        }
        /// <summary>
        /// Reload the entity table with the current criterias
        /// </summary>
        public int Reload() 
        {
            // Empties the table and fills it again with the same condition, so rows added in the
            // meantime are seen. The return value comes from ClearAndFill.
            return ClearAndFill();
        }
    }
}
