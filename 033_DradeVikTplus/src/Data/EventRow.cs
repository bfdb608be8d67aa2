/*
 * Wraps one row of an event table in typed properties that read and write its columns by name,
 * passing Def a fallback value for each read. Composite members turn the activity flags and minute
 * counts into display strings and pictures. The pictures come from static functions that the host
 * assigns once and that every row shares. Setting Mt_from also moves Edatetime by the same number
 * of minutes, so the two stay in step. Overlap tests this row's minute span against the span of a
 * day message row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;



namespace DradeVik.Tplus.Data
{
	public class EventRow : EntityRow {

		public EventRow( SqlConnection sqlc, DataRow row ) : base( sqlc, row ) { }


		public long 	Ix_event 	{
			get { return Def( Row["ix_event"], (long)0 );}
			set { Row["ix_event"] = value; } 
		}

		public string 	Actuatorid 	{
			get { return Def( Row["actuatorid"], (string)null );}
			set { Row["actuatorid"] = value; } 
		}

		public string 	Eventsourceid 	{
			get { return Def( Row["eventsourceid"], (string)null );}
			set { Row["eventsourceid"] = value; } 
		}

		public int 	Actuator_id 	{
			get { return Def( Row["actuator_id"], 0);}
			set { Row["actuator_id"] = value; } 
		}

		public int 	Eventsource_id 	{
			get { return Def( Row["eventsource_id"], 0);}
			set { Row["eventsource_id"] = value; } 
		}

		public long 	Reference 	{
			get { return Def( Row["reference"], (long)0 );}
			set { Row["reference"] = value; } 
		}

		public System.DateTime 	Edatetime 	{
			get { return Def( Row["edatetime"], new System.DateTime() );}
			// Dates pass through ToSQLDate before they are stored, unlike the other setters, which
			// store the value as given.
			set { Row["edatetime"] = ToSQLDate( value ); } 
		}

		public short 	Etype 	{
			get { return Def( Row["etype"], (short)0 );}
			set { Row["etype"] = value; } 
		}

		public short 	Esubtype 	{
			get { return Def( Row["esubtype"], (short)0 );}
			set { Row["esubtype"] = value; } 
		}

		public string 	Evalue 	{
			get { return Def( Row["evalue"], (string)null );}
			set { Row["evalue"] = value; } 
		}

		public string 	Comment 	{
			get { return Def( Row["comment"], (string)null );}
			set { Row["comment"] = value; } 
		}

		public short 	Validstate 	{
			get { return Def( Row["validstate"], (short)0 );}
			set { Row["validstate"] = value; } 
		}

		public byte[] 	Stamp 	{
			get { return Def( Row["stamp"], (byte[])null );}
			set { Row["stamp"] = value; } 
		}

		#region Composites

		public string ActivityString {
			get {
				// Grouping reduces the raw flags to Work, NotFound or the 0x10000000 flag. The raw
				// Activity is still needed for the 0x40000000 test below, because GroupActivity
				// masks that bit away.
				GaltaFen.DataContract.TachoGroups.ActivityDetailFlags flag = GroupActivity( Activity );
				string sActivity = "";
				// Example: Activity holding the Drive bit, with Mt_duration 30 and Mt_from 60,
				// groups to Work, lacks 0x40000000 and yields "---"; the same span with Mt_from
				// -10 yields "---*". A zero duration starts from "x" whatever the flags are.
				if ( ( flag == (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)0x10000000 ) || ( Mt_duration == 0 ) )
					sActivity = "x";
				else if ( ( Activity & (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)0x40000000 ) == (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)0x40000000 )
					sActivity = flag == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Work ? "-->" : "<--";
				else
					sActivity = flag == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Work ? "---" : "";
				// A negative start minute appends an asterisk to whichever symbol was chosen,
				// including the empty string.
				if ( Mt_from < 0 )
					sActivity += "*";
				return sActivity;
			}
		}

		public string SFrom {
			get { return EntityRow.ToHHMM( this.Mt_from ); }
			// Text is parsed back into minutes and assigned through Mt_from, so Edatetime shifts
			// as well.
			set { Mt_from = EntityRow.ParseHHMMToMt( value, 0, Math.Max( Mt_from, 1440 ), Mt_from ); }
		}

		public string SDuration {
			get { return EntityRow.ToHHMM( this.Mt_duration ); }
		}

		public string SDurationTot {
			get { return EntityRow.ToHHMM( this.Mt_duration_tot ); }
		}

		/// <summary>
		/// external function injected to get colors and images
		/// </summary>
		public static Func<EventTypes, Bitmap> TypePictFunc {
			get;
			set;
		}
		/// <summary>
		/// Returns null while TypePictFunc is unassigned; because the function is static, one
		/// assignment serves every row.
		/// </summary>
		public Bitmap TypePict {
			get { return TypePictFunc == null ? null : TypePictFunc( EventType ); }
		}

		/// <summary>
		/// external function injected to get colors and images
		/// </summary>
		public static Func<GaltaFen.DataContract.TachoGroups.EventSubtypes, Bitmap> SubTypePictFunc {
			get;
			set;
		}
		public Bitmap SubtypePict {
			get { return SubTypePictFunc == null ? null : SubTypePictFunc( EventsubType ); }
		}

		/// <summary>
		/// external function injected to get colors and images
		/// </summary>
		public static Func<GaltaFen.DataContract.TachoGroups.ActivityDetailFlags, int, Bitmap> ActivityPictFunc {
			get;
			set;
		}
		public Bitmap ActivityPict {
			// No picture is produced for rows whose duration is zero or negative, even when
			// ActivityPictFunc is set.
			get { return ( ActivityPictFunc == null ) || ( Mt_duration <= 0 ) ? null : ActivityPictFunc( Activity, Mt_duration ); }
		}


		/// <summary>
		/// -1 is passed to Def as the fallback here, unlike the 0 used by the other numeric
		/// columns.
		/// </summary>
		public long DeletedMarker { get { return Def( Row[ "deletedmarker" ], (long)-1 ); } set { Row[ "deletedmarker" ] = value; } }


		/// <summary>
		/// Stored as 1 or 0, and read back as true for any value above zero.
		/// </summary>
		public bool Show { get { return Def( Row[ "show" ], 0 ) > 0; } set { Row[ "show" ] = value ? 1 : 0; } }

		/// <summary>
		/// Both directions are checked: a negative Etype throws OverflowException when read, and an
		/// enum value above 32767 throws when written, because the column is a short.
		/// </summary>
		public EventTypes EventType { get { return (EventTypes)checked( (ushort)this.Etype ); } set { Etype = checked( (short)unchecked( (UInt32)value ) ); } }
		/// <summary>
		/// Uses the same checked conversion as EventType, with the enum first narrowed to ushort,
		/// so values above 32767 throw.
		/// </summary>
		public GaltaFen.DataContract.TachoGroups.EventSubtypes EventsubType { get { return (GaltaFen.DataContract.TachoGroups.EventSubtypes)checked( (ushort)this.Esubtype ); } set { Esubtype = checked( (short)(ushort)value ); } }

		public int Mt_from {
			get {
				return EntityRow.Def( Row[ "mt_from" ], 0 );
			}
			set {
				// The shift is computed from the old Mt_from, so it must run before the new value
				// is stored; moving from 480 to 510 advances Edatetime by 30 minutes.
				Edatetime = Edatetime.AddMinutes( checked( value - Mt_from ) );
				Row[ "mt_from" ] = value;
			}
		}
		public GaltaFen.DataContract.TachoGroups.ActivityDetailFlags Activity {
			// The checked UInt32 cast throws OverflowException for a negative stored value;
			// 0x10000000 is passed to Def as the fallback.
			get { return (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)checked( (UInt32)Def( Row[ "flag_activity" ], 0x10000000) ); }
		}
		public GaltaFen.DataContract.TachoGroups.ActivityDetailFlags ActivityEnd {
			get { return (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)checked( (UInt32)Def( Row[ "flag_activity_end" ], 0x10000000) ); }
		}

		public int Mt_duration {
			get {
				return EntityRow.Def( Row[ "mt_duration" ], 0 );
			}
		}

		public int Mt_duration_tot {
			get {
				return EntityRow.Def( Row[ "mt_duration_tot" ], 0 );
			}
			set { Row[ "mt_duration_tot" ] = value; }
		}

		public int Etype_presort {
			get {
				return EntityRow.Def( Row[ "etype_presort" ], 0 );
			}
		}

		public bool Overlap( Driver_day_messageRow r ) {
			// Compares this row against the message's Mt_from and Mt_to.
			return Overlap( r.Mt_from, r.Mt_to );
		}

		private GaltaFen.DataContract.TachoGroups.ActivityDetailFlags GroupActivity( GaltaFen.DataContract.TachoGroups.ActivityDetailFlags act ) {
			// Only bits in 0xF0007F survive, so high bits such as 0x40000000 never change the
			// group.
			act &= (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)0xF0007F;
			// Any of the listed bits makes the group Work. Otherwise only an exact match with
			// NormalPause or NotFound gives NotFound, and every other combination gives
			// 0x10000000.
			if ( act.AnyFlagSet(
					GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Standby |
					GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Drive |
					GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Work |
					(GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)0x40 ) )
				return GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Work;
			else if ( ( act == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.NormalPause ) || ( act == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.NotFound ) )
				return GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.NotFound;
			else
				return (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)0x10000000;
		}

		/// <summary>
		/// returns true if times overlap
		/// </summary>
		private bool Overlap( int mt_from, int mt_to ) {
			// The end uses a start clamped at zero, while the comparisons below use the raw
			// Mt_from: a start of -30 with duration 60 ends at 60. The checked addition throws on
			// overflow.
			int mt_to1 = checked( ( Mt_from > 0 ? Mt_from : 0 ) + Mt_duration );

			// Spans that only touch do not overlap: 60..90 against 90..120 gives false. Equal
			// starts or equal ends count as overlap regardless, so a zero-length row at 100
			// against 100..100 returns true.
			bool overlap = !( Mt_from >= mt_to || mt_to1 <= mt_from );
			//same start
			overlap = overlap || ( Mt_from == mt_from );
			//same end
			overlap = overlap || ( mt_to1 == mt_to );
			return overlap;
		}

		#endregion
	}

}
