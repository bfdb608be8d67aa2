using System.Data;
using System.Data.SqlClient;

using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Table <b>t_timaweeks</b><br>TimaWeeks combine a list of TimaDays into a week template, saving multiple
    /// references to the same TimaDay template and repetitive work.</br>
    /// 
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMAWEEKS.xls">T_TIMAWEEKS.xls</a>
    /// </p></summary>
	public class TimaweeksTbl : EntityTable<TimaweekRow> 
	{
		public TimaweeksTbl( SqlConnection sqlc ) : base( sqlc, "select * from t_timaweeks ", false )
		{}
		public TimaweeksTbl( SqlConnection sqlc, string cond ) : base( sqlc, "t_timaweeks", cond, " order by label" )
		{}
		public TimaweeksTbl( SqlConnection sqlc, long id ) : this( sqlc, "id = " + id.ToString() )
		{}
         
        public TimaweekRow FindItem( long id )
		{
			// Finds a loaded row by its id.
			return this.FindItem( new object[] { id } );
		}
		/// <summary>
		/// Writes each value back to itself, so a new week stores 0 for every day link it does not
		/// get.
		/// </summary>
		public override TimaweekRow NewItem() 
		{ 
			TimaweekRow row = base.NewItem();
			row.Id = row.Id;
			row.Label = row.Label;
			row.Id_timaday = row.Id_timaday;
			row.Id_timaday_mo = row.Id_timaday_mo;
			row.Id_timaday_tu = row.Id_timaday_tu;
			row.Id_timaday_we = row.Id_timaday_we;
			row.Id_timaday_th = row.Id_timaday_th;
			row.Id_timaday_fr = row.Id_timaday_fr;
			row.Id_timaday_sa = row.Id_timaday_sa;
			row.Id_timaday_su = row.Id_timaday_su;
			return row;
		}

        /// <summary>
        /// Retrieve all that have rule of the given rule kind (first rule only is checked)
        /// </summary>
        public TimaweeksTbl(SqlConnection sqlc, TimaRouleTypes rouletype)
            : this(sqlc, " exists (select * from t_timaroules d where d.id_timaday = t_timaweeks.id_timaday and d.enum_type = " + ( ( int )rouletype ).ToString() + ") " )
        {
        }

        #region Maintenance functions

        /// <summary>
        /// Clone a timaweek and leave also the references to timadays intact
        /// </summary>
        public TimaweekRow CloneFirstOrNew(string newLabel, bool combine, bool withDays)
        {
            // Clones the first loaded week, or makes a new one when the table is empty. The days
            // are not kept as separate labels.
            return CloneOrNew( GetFirstItem(), newLabel, combine, withDays, false );
        } 
        /// <summary>
        /// Clone when has label
        /// </summary>
        public TimaweekRow CloneOrNew(TimaweekRow refWeek, string newLabel, bool combine, bool withDays, bool leaveOriginalLabelInDays=false )
        {
            TimaweekRow result = CloneOrNew( refWeek );
            result.Label = EntityRow.CutLabel( combine ? newLabel + " " + result.Label : newLabel );
            // The week is saved before the days are cloned, so result.Id exists even when cloning
            // a day fails.
            Add( result );
            Update();
            if ( withDays )
            {
                // An empty labelDelta makes each copied day's label start with a space, because
                // the day clone always combines labels.
                string labelDelta = leaveOriginalLabelInDays ? "" : newLabel;
                // The main day is cloned on its own. It is not put into the dictionary, so a
                // weekday using the same template gets a second copy.
                result.Id_timaday = new TimadaysTbl( Connection, result.Id_timaday ).CloneFirstOrNew( labelDelta, combine,true).Id;

                // ids with the orginal id, avoiding double creation
                System.Collections.Generic.Dictionary<long, long> timadayids = new System.Collections.Generic.Dictionary<long,long>();
                result.Id_timaday_mo = CloneDay( result.Id_timaday_mo, labelDelta, timadayids );
                result.Id_timaday_tu = CloneDay( result.Id_timaday_tu, labelDelta, timadayids );
                result.Id_timaday_we = CloneDay( result.Id_timaday_we, labelDelta, timadayids );
                result.Id_timaday_th = CloneDay( result.Id_timaday_th, labelDelta, timadayids );
                result.Id_timaday_fr = CloneDay( result.Id_timaday_fr, labelDelta, timadayids );
                result.Id_timaday_sa = CloneDay( result.Id_timaday_sa, labelDelta, timadayids );
                result.Id_timaday_su = CloneDay( result.Id_timaday_su, labelDelta, timadayids );
            }

            // Saves the new day links of the week.
            Update();
            return result;
        }
        /// <summary>
        /// The dictionary maps each source day id to its clone's id, so each source day is cloned
        /// once per week.
        /// </summary>
        private long CloneDay(long refDayId, string newLabel, System.Collections.Generic.Dictionary<long, long> dayids )
        {
            // Not double creation
            if ( dayids.ContainsKey( refDayId ) )
                return dayids[refDayId];
            // Copies are always made with combine set, whatever the week's combine flag says.
            long id = new TimadaysTbl( Connection, refDayId ).CloneFirstOrNew( newLabel, true, true ).Id;
            dayids.Add( refDayId, id );
            return id;
        }
        #endregion Maintenance functions

    }
#if SERVER_OLDER_COPIES // out of the build: Data\TimaweekRow.cs has the fuller TimaweekRow (Retreive* members)
    /// <summary>
    /// Table <b>t_timaweeks</b><br>TimaWeeks combine a list of TimaDays into a week template, saving multiple
    /// references to the same TimaDay template and repetitive work.</br>
    /// 
    /// <p><i>Table uses "always save" policy for modifications</i></p>
    /// <p><b>Developer documentation: </b><a href="..\Docs\EntityDocs\T_TIMAWEEKS.xls">T_TIMAWEEKS.xls</a>
    /// </p></summary>
	public class TimaweekRow : EntityRow
	{
		public TimaweekRow(SqlConnection sqlc, DataRow row) : base( sqlc, row ){}
		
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
		
		public long Id_timaday
		{
			get{ return Def<long>( Row["id_timaday"], 0 );}
			set{ Row["id_timaday"] = value; }
		}
		
		public long Id_timaday_mo
		{
			get{ return Def<long>( Row["id_timaday_mo"], 0 );}
			set{ Row["id_timaday_mo"] = value; }
		}
		
		public long Id_timaday_tu
		{
			get{ return Def<long>( Row["id_timaday_tu"], 0 );}
			set{ Row["id_timaday_tu"] = value; }
		}
		
		public long Id_timaday_we
		{
			get{ return Def<long>( Row["id_timaday_we"], 0 );}
			set{ Row["id_timaday_we"] = value; }
		}
		
		public long Id_timaday_th
		{
			get{ return Def<long>( Row["id_timaday_th"], 0 );}
			set{ Row["id_timaday_th"] = value; }
		}
		
		public long Id_timaday_fr
		{
			get{ return Def<long>( Row["id_timaday_fr"], 0 );}
			set{ Row["id_timaday_fr"] = value; }
		}
		
		public long Id_timaday_sa
		{
			get{ return Def<long>( Row["id_timaday_sa"], 0 );}
			set{ Row["id_timaday_sa"] = value; }
		}
		
		public long Id_timaday_su
		{
			get{ return Def<long>( Row["id_timaday_su"], 0 );}
			set{ Row["id_timaday_su"] = value; }
		}
		
		#endregion
    }
#endif
}
