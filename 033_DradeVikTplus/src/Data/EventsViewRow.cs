/*
 * Exposes one row of the event query built by EventsViewTbl as read-only properties covering the
 * event, its reference record, and the joined driver and vehicle columns. Display members combine
 * these values with settings held by the owning table. The table's codepage decodes event source
 * names, and its UTC flag and time zone produce local times. These members therefore need a row
 * made by the three-argument constructor, which the table's Wrap uses. Fault texts are decoded
 * from Evalue on first use and cached per row. SetLogComment writes a comment to the log and
 * mirrors it into the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Data {

	public class EventsViewRow : EntityRow {
		/// <summary>
		/// The owning table. It is set only by the three-argument constructor and is read by the
		/// name, time and log members below.
		/// </summary>
		private EventsViewTbl _sourceTbl;

		/// <summary>
		/// Leaves _sourceTbl unset, so only the plain column properties are usable on rows made
		/// this way.
		/// </summary>
		public EventsViewRow( SqlConnection sqlc, DataRow row ) : base( sqlc, row ) { }


		public long 	Ix_event 	{
			get { return Def( Row["ix_event"], (long)0 );}
		}

		public string 	Actuatorid 	{
			get { return Def( Row["actuatorid"], (string)null );}
		}

		public string 	Eventsourceid 	{
			get { return Def( Row["eventsourceid"], (string)null );}
		}

		public long 	Reference 	{
			get { return Def( Row["reference"], (long)0 );}
		}

		public System.DateTime 	Edatetime 	{
			get { return Def( Row["edatetime"], new System.DateTime() );}
		}

		public short 	Etype 	{
			get { return Def( Row["etype"], (short)0 );}
		}

		public short 	Esubtype 	{
			get { return Def( Row["esubtype"], (short)0 );}
		}

		public string 	Evalue 	{
			get { return Def( Row["evalue"], (string)null );}
		}

		public string 	Comment 	{
			get { return Def( Row["comment"], (string)null );}
		}

		public short 	Validstate 	{
			get { return Def( Row["validstate"], (short)0 );}
		}

		public byte[] 	Stamp 	{
			get { return Def( Row["stamp"], (byte[])null );}
		}

		public long 	Ix_reference 	{
			get { return Def( Row["ix_reference"], (long)0 );}
		}

		public short 	R_reftype 	{
			get { return Def( Row["r_reftype"], (short)0 );}
		}

		public System.DateTime 	R_firstdtime 	{
			get { return Def( Row["r_firstdtime"], new System.DateTime() );}
		}

		public System.DateTime 	R_lastdtime 	{
			get { return Def( Row["r_lastdtime"], new System.DateTime() );}
		}

		public System.DateTime 	R_collection_dtime 	{
			get { return Def( Row["r_collection_dtime"], new System.DateTime() );}
		}

		public string 	R_source_id 	{
			get { return Def( Row["r_source_id"], (string)null );}
		}

		public long 	Ix_driver 	{
			get { return Def( Row["ix_driver"], (long)0 );}
		}

		public string 	D_name 	{
			get { return Def( Row["d_name"], (string)null );}
		}

		public string 	D_id_personal 	{
			get { return Def( Row["d_id_personal"], (string)null );}
		}

		public System.DateTime 	D_date_b 	{
			get { return Def( Row["d_date_b"], new System.DateTime() );}
		}

		public string 	D_fullpath 	{
			get { return Def( Row["d_fullpath"], (string)null );}
		}

		public System.DateTime 	D_date_start 	{
			get { return Def( Row["d_date_start"], new System.DateTime() );}
		}

		public System.DateTime 	D_date_end 	{
			get { return Def( Row["d_date_end"], new System.DateTime() );}
		}

		public System.DateTime 	D_start_calculation 	{
			get { return Def( Row["d_start_calculation"], new System.DateTime() );}
		}

		public bool 	D_is_activ 	{
			get { return Def( Row["d_is_activ"], false );}
		}

		public long 	D_lang 	{
			get { return Def( Row["d_lang"], (long)0 );}
		}

		public long 	D_inh_law 	{
			get { return Def( Row["d_inh_law"], (long)0 );}
		}

		public long 	Ix_vehicle 	{
			get { return Def( Row["ix_vehicle"], (long)0 );}
		}

		public string 	V_id_chassi 	{
			get { return Def( Row["v_id_chassi"], (string)null );}
		}

		public string 	V_id_plate 	{
			get { return Def( Row["v_id_plate"], (string)null );}
		}

		public string 	V_label 	{
			get { return Def( Row["v_label"], (string)null );}
		}

		public bool 	V_is_activ 	{
			get { return Def( Row["v_is_activ"], false );}
		}

		public string 	V_fullpath 	{
			get { return Def( Row["v_fullpath"], (string)null );}
		}

		public long 	V_inh_lang 	{
			get { return Def( Row["v_inh_lang"], (long)0 );}
		}

		public long 	V_inh_law 	{
			get { return Def( Row["v_inh_law"], (long)0 );}
		}

		public EventsViewRow( EventsViewTbl sourceTbl, SqlConnection sqlc, DataRow row )
			: base( sqlc, row ) {
			_sourceTbl = sourceTbl;
		}

		public string Log_comment {
			get { return Def( Row["log_comment"], (string)null ); }
		}

		public void SetLogComment( string comment, long userId ) {
			// The log write comes first, so if it throws, the row keeps its old comment.
			// EdateLocal is passed for both of the last two arguments.
			LogTbl.LogEventComment( _sourceTbl.Connection, Esubtype, Ix_driver, Ix_vehicle, Edatetime, comment, Stamp, userId, EdateLocal, EdateLocal );
			// The table constructor clears ReadOnly on this column so that this assignment is
			// accepted and the row shows the new text without a reload.
			Row["log_comment"] = comment;
		}

		public string ActuatorName {
			// An identifier equal to "DUMMY" is shown as a dash instead of being formatted.
			get { return Actuatorid == "DUMMY" ? "-" : ActuatorsIdentifications.IdentificationToFormattedString( Actuatorid, true ); }
		}

		public string EventsourceName {
			get {
				var ret = Eventsourceid == "DUMMY" ? "-" : EventSourceIdentificationUtils.IdToText( Eventsourceid, _sourceTbl.DbCodepage );
				return ret;
			}
		}

		public string ReferenceName {
			get {
				string ret;
				// Vehicle unit references decode the source id with the table's codepage, driver
				// card references format it as a card identification, and any other type shows the
				// raw id.
				if ( Reftype == ReferenceTypes.VehicleUnit ) 
					ret = EventSourceIdentificationUtils.IdToText( R_source_id, _sourceTbl.DbCodepage );
				else if ( Reftype == ReferenceTypes.DriverCard || Reftype == ReferenceTypes.DriverCard || Reftype == ReferenceTypes.DriverCardPrevious )
					ret = ActuatorsIdentifications.IdentificationToFormattedString( R_source_id, true );
				else 
					ret = R_source_id;
				return ret;
			}
		}

		public DateTime EdateTimeLocal {
			get {
				// Converts using the owning table's ShowUtc flag and TimeZoneInfo.
				return Edatetime.ToDisplaytime( _sourceTbl.ShowUtc, _sourceTbl.TimeZoneInfo );
			}
		}


		public DateTime EdateLocal {
			get {
				// Only the date part of the display time is kept, so two events on the same local
				// day give the same value.
				return Edatetime.ToDisplaytime( _sourceTbl.ShowUtc, _sourceTbl.TimeZoneInfo ).Date;
			}
		}


		/// <summary>
		/// These checked casts throw OverflowException when the stored value is negative; Reftype
		/// also throws when the value exceeds 255.
		/// </summary>
		public EventTypes Type { get { return (EventTypes)checked( (ushort)Etype ); } }

		public GaltaFen.DataContract.TachoGroups.EventSubtypes Subtype { get { return (GaltaFen.DataContract.TachoGroups.EventSubtypes)checked( (ushort)Esubtype ); } }

		public ReferenceTypes Reftype { get { return (ReferenceTypes)checked( (byte)R_reftype ); } }


		/// <summary>
		/// Caches for the decoded event value. A single InitEventValue call fills all three, so
		/// reading any one of them decodes the others too.
		/// </summary>
		string _eventValueText = null;
		string _faultType = null;
		string _faultPurpose = null;

		public string FaultType {
			get {
				InitEventValue(); return _faultType;
			}
		}
		public string FaultPurpose {
			get { InitEventValue(); return _faultPurpose;}
		}

		public string EventValueText {
			get { InitEventValue(); return _eventValueText; }
		}

		private void InitEventValue() {
			// The text is decoded once and cached; if the decoder returns null it runs again on
			// every call, and it fills the fault fields through out.
			if ( _eventValueText == null )
				_eventValueText = DradeVik.Tplus.Entities.Event.SubtypeValueText( Subtype, Evalue, out _faultType, out _faultPurpose );
		}
	}
}
