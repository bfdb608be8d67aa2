/*
 * Loads archive status into a DrawMatrix that holds one cell per vehicle or driver per day, and
 * builds the event queries the form uses. The vehicle and driver loaders each run two queries. The
 * first selects stored references whose time span touches the requested interval, then walks each
 * reference day by day to mark cells Archived, Partial or, for driver transfers, TachoDisc. The
 * second selects control and load/unload events in the interval and sets HasDrive on the event's
 * day. LoadDriversData rebuilds the matrix and runs the driver loader for one driver or for each
 * entry of _driversFilter. The event helpers return a SelectionRule or a raw SQL string restricted
 * to a date range; an id of -1 leaves that side unfiltered.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Resources;


using DradeVik.Tplus;
using DradeVik.Tplus.Archive;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;

using OrgEntities = DradeVik.Tplus.Entities.Org;
using Comparison = GaltaFen.DataContract.Comparison;
using Dradevik.Tplus.CustomConfig;
using DataRelation = DradeVik.Tplus.Data.DataRelation;
using DradeVik.Tplus.Utils;
using Tplus.Reader;
using TachoPlus.Parser;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using ReferenceTypes = GaltaFen.DataContract.ReferenceTypes;
using DBParsedStates = GaltaFen.DataContract.DBParsedStates;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
using EventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;
using ArchiveCodes = GaltaFen.DataContract.Calendar.ArchiveCodes;

namespace TachoPlus.Fleet
{
	public partial class ArchiveView  : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fill in drawMatrix the data of vehicle given a specific interval.
		/// </summary>
		/// <param name="drawMatrix">Output: Matrix that stores the vehicle archive status.</param>
		/// <param name="ixVehicle">Vehicle index.</param>
		/// <param name="dtimeFrom">Beggining date.</param>
		/// <param name="dtimeTo">End date.</param>
		private DradeVik.Tplus.Archive.DrawMatrix LoadVehiclesData2(
			ref DradeVik.Tplus.Archive.DrawMatrix drawMatrix, 
			long ixVehicle,
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			// The same PropertyInfo variables are reassigned for each column and relation, and
			// each AddElement or constraint call uses the property held at that moment, so the
			// order of the reassignments decides which column each call refers to.
			System.Reflection.PropertyInfo propInfo_a, propInfo_b, propInfo_d; 
			DataRelation dataRel_e;
			/*********************************************************************/
			/* PROJECT query colss and set constraints  **************************/
			SelectionRule query_g = new SelectionRule("vehiclesArchive");
			// These instances exist only so their runtime types can be reflected on; no field
			// value of theirs is read.
			object entityDummy_h = new OrgEntities.Vehicle();
			object entityDummy_j = new ReferenceRow();
			EventSourcesIdentifications entityDummy_l = new EventSourcesIdentifications();

			/* PROJECT columns ***********************************************/
			propInfo_a = entityDummy_j.GetType().GetProperty("IxReference");
			query_g.AddElement(propInfo_a);

			propInfo_a = entityDummy_j.GetType().GetProperty("ParseState");
			query_g.AddElement(propInfo_a);
			// ParseState is both projected and used as the sort key. The sort direction does not
			// change the resulting cells, because a Parsed reference always sets Archived and a
			// later unparsed one cannot lower it.
			query_g.AddOrderBy(propInfo_a, false);

			propInfo_a = entityDummy_j.GetType().GetProperty("OrganisationId");
			query_g.AddElement(propInfo_a);

			propInfo_a = entityDummy_j.GetType().GetProperty("CollectionDateTime");
			query_g.AddElement(propInfo_a);
			propInfo_a = entityDummy_j.GetType().GetProperty("LastDateTime");
			query_g.AddElement(propInfo_a);

			ValueConstraint valtCst1 = new ValueConstraint(propInfo_a, dtimeFrom, Comparison.GreaterEqualThan);

			propInfo_a = entityDummy_j.GetType().GetProperty("FirstDateTime");
			query_g.AddElement(propInfo_a);
			ValueConstraint valtCst2 = new ValueConstraint(propInfo_a, dtimeTo, Comparison.LessEqualThan);

			// The two bounds are joined with OR: a reference qualifies if its LastDateTime is on
			// or after dtimeFrom or its FirstDateTime is on or before dtimeTo. For a window from
			// day 1 to day 31, a reference spanning day 3 to day 10 meets both. The day walk below
			// keeps only the days inside the window.
			query_g.AddCompoundValConstraint(valtCst1, valtCst2, JunctionBool.Or);
			propInfo_a = entityDummy_j.GetType().GetProperty("Type");
			query_g.AddElement(propInfo_a);
			query_g.AddConstraintOnVal(propInfo_a, ReferenceTypes.TimesTamp, Comparison.Equal);
			// Only TimesTamp references are read for vehicles. tableType keeps the table holding
			// the reference columns and is reused below to build the keys for Type, ParseState and
			// both date columns.
			string tableType = Util.GetTableName(propInfo_a);

			propInfo_a = entityDummy_h.GetType().GetProperty("IsActive");
			query_g.AddElement(propInfo_a);
			query_g.AddConstraintOnVal(propInfo_a, true, Comparison.Equal);

			propInfo_a = entityDummy_h.GetType().GetProperty("IxVehicle");
			query_g.AddElement(propInfo_a);
			// A negative ixVehicle leaves the query open to every active vehicle; otherwise only
			// that vehicle's rows are returned.
			if (ixVehicle >= 0)
				query_g.AddConstraintOnVal(propInfo_a, ixVehicle, Comparison.Equal);

			/* PROJECT relations ****************************************/
			propInfo_a = entityDummy_j.GetType().GetProperty("Source");
			propInfo_b = entityDummy_l.GetType().GetProperty("Identification"); 
			// The two relations chain a reference to its vehicle: the reference Source matches an
			// event source Identification, whose IxEventSource matches the vehicle's IxVehicle.
			dataRel_e = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			query_g.AddRelation(dataRel_e);

			propInfo_a = entityDummy_l.GetType().GetProperty("IxEventSource");
			propInfo_b = entityDummy_h.GetType().GetProperty("IxVehicle"); 
			dataRel_e = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			string stringTest=dataRel_e.Name;
			query_g.AddRelation(dataRel_e);

			/* BEGIN get results ***********************************************/
			int cntr5 = -1;

			DataSet data_1 = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveTable(query_g, true);
			// Each row of the first result table is one qualifying reference together with its
			// vehicle.
			foreach (DataRow cardRow in data_1.Tables[0].Rows)
			{
				cntr5++;

				propInfo_a = entityDummy_h.GetType().GetProperty("IxVehicle");
				string strTableName_v = Util.GetTableName(propInfo_a);
				string strColumnName_v = Util.GetColumnName(propInfo_a);
				// Columns are addressed as table name, underscore, column name, derived through
				// Util from the entity property, so the keys follow whatever names Util maps the
				// properties to.
				long ixVehicle_v = Convert.ToInt64(cardRow[strTableName_v + "_" + strColumnName_v]);

				propInfo_a = entityDummy_j.GetType().GetProperty("Type");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				// The stored type is read as an unsigned 16-bit value and truncated to its low
				// byte before the enum cast; 0x0102 would become 0x02.
				ReferenceTypes refType = (ReferenceTypes)(byte)(Convert.ToUInt16(cardRow[tableType + "_" + strColumnName_v]));
					
				propInfo_a = entityDummy_j.GetType().GetProperty("ParseState");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				DBParsedStates parseState = (DBParsedStates)(Convert.ToUInt16(cardRow[tableType + "_" + strColumnName_v]));
					
				/* Get first coollection date */
				propInfo_a = entityDummy_j.GetType().GetProperty("FirstDateTime");
				strTableName_v = Util.GetTableName(propInfo_a);
				strColumnName_v = Util.GetColumnName(propInfo_a);

				DateTime date1 = Convert.ToDateTime(cardRow[tableType + "_" + strColumnName_v]); // date1 showed to be used as the card firsrdatetime.


				/* Get last coollection date */
				propInfo_a = entityDummy_j.GetType().GetProperty("LastDateTime");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				DateTime date2 = Convert.ToDateTime(cardRow[tableType + "_" + strColumnName_v]); // date2 showed to be used as the card lastdatetime.


				/* Fill in the matrix cell for vehicle. */
				DateTime dateTmp = date1;
				// If the reference starts on or before dtimeFrom, the walk is clamped to start at
				// dtimeFrom; otherwise it starts at date1 itself, keeping its time of day. With a
				// window starting at day 1 00:00, a reference starting on day 0 starts at day 1,
				// and one starting on day 5 09:30 starts there.
				if (dateTmp.CompareTo(dtimeFrom) <= 0 && dateTmp.CompareTo(dtimeTo) <= 0)
					dateTmp = dtimeFrom;
				// The walk advances one day at a time while it stays inside the window and its
				// date is not after date2. Because dateTmp keeps date1's time of day, the last
				// window day is reached only if that time is not later than dtimeTo's: with
				// dtimeTo at day 31 00:00, a walk at 09:30 stops after day 30. A reference
				// starting after dtimeTo gives no iterations.
				while (dateTmp.CompareTo(dtimeFrom) >= 0 && dateTmp.Date.CompareTo(date2) <= 0 && dateTmp.CompareTo(dtimeTo) <= 0)
				{
					DradeVik.Tplus.Archive.DayData dayData;
					try
					{
						dayData = drawMatrix[ixVehicle_v][dateTmp.Date];
					}
					catch(Exception t)
					{
						throw t;
					}
				
					// A null cell is skipped but the date still advances, so the walk over the
					// reference's remaining days continues.
					if (dayData == null)
					{
					   dateTmp = dateTmp.AddDays(1); 
					   continue;
					}
				               
				    /* Card state */
				    if (parseState == DBParsedStates.Parsed)
				   	    dayData.ArchiveCode = ArchiveCodes.Archived;
				    else if (dayData.ArchiveCode != ArchiveCodes.Archived)
				        dayData.ArchiveCode = ArchiveCodes.Partial;
				 
					// The cell is written back after its code is set. A Parsed reference makes the
					// day Archived, and any other state makes it Partial only when it is not
					// already Archived. The final code is therefore independent of row order: a
					// day covered by one parsed and one unparsed reference ends Archived either
					// way.
					drawMatrix[ixVehicle_v][dateTmp] = dayData;
					dateTmp = dateTmp.AddDays(1);
				}

			}

			  /*****************************/
			 /* <<<<<< ALTERNATIVA EVENTOS PAUSA si VEICULOS TIENE MAS DE 1 REG. CARD ********** */
			/*****************************/

			/* PROJECT query colss and set constraints  **************************/
			query_g = new SelectionRule("vehicleDriver");
			
			// Second pass: events of the listed types and subtypes in the window mark the
			// vehicle's day as having driving activity, whatever archive code the first pass set.
			object entityDummy_veh = new OrgEntities.Vehicle();
			object entityDummy_evnt = new Event();

			/* PROJECT columns ***********************************************/
		
			propInfo_a = entityDummy_evnt.GetType().GetProperty("EventType");
			
			query_g.AddElement(propInfo_a);
			// EventType is restricted to TimeSlotChange, ControlActivity or LoadUnload, and the
			// three alternatives are joined by OR into one compound constraint.
			ValueConstraint[] valConstraints = new ValueConstraint[3];
			valConstraints[0] = new ValueConstraint(propInfo_a, EventTypes.TimeSlotChange, Comparison.Equal);
			valConstraints[1] = new ValueConstraint(propInfo_a, EventTypes.ControlActivity, Comparison.Equal);
			valConstraints[2] = new ValueConstraint(propInfo_a, EventTypes.LoadUnload, Comparison.Equal);
			query_g.AddCompoundValConstraint(new ValueConstraintCompound(valConstraints, JunctionBool.Or));

			propInfo_a = entityDummy_evnt.GetType().GetProperty("EventSubType");
			query_g.AddElement(propInfo_a);
			
			// The subtype list is added as a second, separate OR group over ControlTypeStart,
			// ControlTypeStop and LoadUnloadFinished.
			valConstraints = new ValueConstraint[3];
			valConstraints[0] = new ValueConstraint(propInfo_a, EventSubtypes.ControlTypeStart, Comparison.Equal);
			valConstraints[1] = new ValueConstraint(propInfo_a, EventSubtypes.ControlTypeStop, Comparison.Equal);
			valConstraints[2] = new ValueConstraint(propInfo_a, EventSubtypes.LoadUnloadFinished, Comparison.Equal);
			ValueConstraintCompound subTypeConstraint = new ValueConstraintCompound(valConstraints, JunctionBool.Or);
			query_g.AddCompoundValConstraint(subTypeConstraint);

			propInfo_a = entityDummy_evnt.GetType().GetProperty("DateTime");
			query_g.AddElement(propInfo_a);
			query_g.AddConstraintOnVal(propInfo_a, dtimeFrom, Comparison.GreaterEqualThan);
			// Unlike the reference query, the upper bound here is exclusive, so an event exactly
			// at dtimeTo is not returned.
			query_g.AddConstraintOnVal(propInfo_a, dtimeTo, Comparison.LessThan);
			// tableType now names the event table, so the date key in the result loop is built
			// against it.
			tableType = Util.GetTableName(propInfo_a);

			propInfo_a = entityDummy_evnt.GetType().GetProperty("EventSourceIdentification");
			propInfo_b = entityDummy_l.GetType().GetProperty("Identification"); 
			// Events reach the vehicle through the same two-step chain as references: event source
			// identification, then IxEventSource to IxVehicle.
			dataRel_e = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			query_g.AddRelation(dataRel_e);

			propInfo_a = entityDummy_l.GetType().GetProperty("IxEventSource");
			propInfo_b = entityDummy_veh.GetType().GetProperty("IxVehicle"); 
			dataRel_e = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			string stringTest2=dataRel_e.Name;
			query_g.AddRelation(dataRel_e);

			propInfo_a = entityDummy_veh.GetType().GetProperty("IsActive");
			query_g.AddElement(propInfo_a);
			query_g.AddConstraintOnVal(propInfo_a, true, Comparison.Equal);

			// As in the first pass, a negative ixVehicle selects every active vehicle.
			if (ixVehicle >= 0)
				query_g.AddConstraintOnVal(entityDummy_veh.GetType().GetProperty("IxVehicle"), ixVehicle, Comparison.Equal);

			/* BEGIN get results ***********************************************/
			int cntr9 = -1;
			long ixVehicle_vv;
			DateTime date12;

		    data_1 = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveTable(query_g, true);
			foreach (DataRow cardRow in data_1.Tables[0].Rows)
			{
				cntr9++;

				propInfo_a = entityDummy_veh.GetType().GetProperty("IxVehicle");
				string strTableName_v = Util.GetTableName(propInfo_a);
				string strColumnName_v = Util.GetColumnName(propInfo_a);
				ixVehicle_vv = Convert.ToInt64(cardRow[strTableName_v + "_" + strColumnName_v]);

				propInfo_a = entityDummy_evnt.GetType().GetProperty("DateTime");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				date12 = Convert.ToDateTime(cardRow[tableType + "_" + strColumnName_v]);

				// Unlike the first loop, the cell is used without a null check, so this relies on
				// the matrix holding a DayData for each vehicle and date the query can return.
				// Several events on the same day just set the flag again.
				drawMatrix[ixVehicle_vv][date12.Date].HasDrive = true;

			}
			  /*****************************/
			 /* <<<<<< END ALTERNATIVA EVENTOS PAUSA si VEICULOS TIENE MAS DE 1 REG. CARD ********** */
			/*****************************/
			return drawMatrix;
		}

		/// <summary>
		/// GetVehicleEventsQuery and GetDriverEventsQuery pass -1 for the other id, which
		/// GetEventsQuery treats as no filter on that side.
		/// </summary>
		private SelectionRule GetVehicleEventsQuery(long ixVehcile, 
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			return GetEventsQuery(ixVehcile, -1, dtimeFrom, dtimeTo);
		}

		private SelectionRule GetDriverEventsQuery(long ixDriver, 
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			return GetEventsQuery(-1, ixDriver, dtimeFrom, dtimeTo);
		}

		/// <summary>
		/// Builds the event listing as raw SQL with explicit joins. The event source, actuator and
		/// reference tables are inner joins, while drivers and vehicles are left outer joins, so
		/// events with no matching driver or vehicle row are kept with nulls.
		/// </summary>
		private string GetEventsSQL(long ixVehcile, 
			long ixDriver, 
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			string strSentence = 	
				@"SELECT
				t_events.*,
				t_references.parse_state,	t_references.reftype,
				t_evntsources_ids.eventsource,
				t_evntsources_ids.validfrom,
				t_evntsources_ids.validuntil,
				t_evntsources_ids.comment AS evntsource_comment,
				t_actuators_ids.actuator,
				t_drivers.name_card,
				t_drivers.fname,
				t_drivers.surname,
				t_vehicles.id_plate,
				t_vehicles.label
			FROM " +
			/* Table joins */
			@"  t_events INNER JOIN
				t_evntsources_ids ON t_events.eventsourceid = t_evntsources_ids.ix_identification INNER JOIN
				t_actuators_ids ON t_events.actuatorid = t_actuators_ids.ix_identification INNER JOIN
				t_references ON t_events.reference = t_references.ix_reference LEFT OUTER JOIN
				t_drivers ON t_actuators_ids.actuator = t_drivers.ix_driver LEFT OUTER JOIN
				t_vehicles ON t_evntsources_ids.eventsource = t_vehicles.ix_vehicle           ";

			// An ixDriver of 0 or below takes the vehicle branch, so 0 and -1 both mean no driver
			// filter.
			if (ixDriver <= 0) // Fichero vehiculo
			{
				// Dates are written as yyyyMMdd, dropping the time of day, so the range covers
				// whole days from dtimeFrom's date up to but excluding dtimeTo's date. A dtimeTo
				// at 18:00 on day 10 excludes all of day 10.
				strSentence += " WHERE edatetime >= '" + dtimeFrom.ToString("yyyyMMdd")
					+ "' AND edatetime < '" + dtimeTo.ToString("yyyyMMdd") + "' ";
			}
			else // Fichero Conductor
			{
				strSentence += " WHERE edatetime >= '" + dtimeFrom.ToString("yyyyMMdd")
					+ "' AND edatetime < '" + dtimeTo.ToString("yyyyMMdd") + "' ";
				strSentence += " AND actuator = " + ixDriver;
				// For a driver, TimeSlotChange events are kept only when their subtype is
				// TimeSlotChangeDriver1 or TimeSlotChangeDriver2; every other event type passes.
				strSentence += " AND ( t_events.etype != " + (int)EventTypes.TimeSlotChange;
				strSentence += " OR t_events.esubtype = " + (int)EventSubtypes.TimeSlotChangeDriver1;
				strSentence += " OR t_events.esubtype = " + (int)EventSubtypes.TimeSlotChangeDriver2;
				strSentence += " )"; 
			}
			// The vehicle filter is appended after either branch, since both already end inside
			// the WHERE clause.
			if (ixVehcile >= 0)
			{
				strSentence += " AND eventsource = " + ixVehcile;
			}
	
			return strSentence;
		}

		private string GetEventsSQL2(long ixVehcile, 
			long ixDriver, 
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			// A shorter variant reads the v_events view with the same day-granular date strings.
			// Here the driver filter applies only when ixDriver is above 0, and no event type is
			// excluded.
			string strSentence = 	
				" SELECT * FROM v_events WHERE edatetime >= '" + dtimeFrom.ToString("yyyyMMdd")
				+ "' AND edatetime < '" + dtimeTo.ToString("yyyyMMdd") + "' ";
			if (ixDriver > 0)
			{
				strSentence += " AND actuator = " + ixDriver;

			}
			if (ixVehcile >= 0)
			{
				strSentence +=
					" AND eventsource = " + ixVehcile;
			}
			return strSentence;
		}
		/// <summary>
		/// Builds a SelectionRule over events joined to their event source and vehicle, their
		/// actuator and driver, and their reference. It projects every event and event source
		/// property, plus the reference's ParseState and Type, the vehicle registration and label,
		/// and the driver's card name and names.
		/// </summary>
		private SelectionRule GetEventsQuery(long ixVehcile, long ixDriver, 
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			/* PROJECT query colss and set constraints  **************************/
			SelectionRule query_g = new SelectionRule("DriversEvents");
			
			object entityDummy_h = new OrgEntities.Driver();
			object entityDummy_veh = new OrgEntities.Vehicle();
			object entityDummy_j = new Event();
			object entityDummy_k = new EventSourcesIdentifications();
			object entityDummy_m = new ReferenceRow();
			object entityDummy_n = new ActuatorsIdentifications();
			DataRelation dataRel_r; 
			System.Reflection.PropertyInfo propInfo_a; 
			System.Reflection.PropertyInfo propInfo_b; 
			/* PROJECT columns ***********************************************/
			
			query_g.AddElements((IEntity)entityDummy_j);
			propInfo_a = entityDummy_m.GetType().GetProperty("ParseState");
			query_g.AddElement(propInfo_a);
			propInfo_a = entityDummy_m.GetType().GetProperty("Type");
			query_g.AddElement(propInfo_a);

			query_g.AddElements((IEntity)entityDummy_k);

			propInfo_a = entityDummy_j.GetType().GetProperty("EventSourceIdentification");
			propInfo_b = entityDummy_k.GetType().GetProperty("Identification");
			dataRel_r = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			string strTesting = dataRel_r.Name;
			query_g.AddRelation(dataRel_r);

			propInfo_a = entityDummy_k.GetType().GetProperty("IxEventSource");
			propInfo_b = entityDummy_veh.GetType().GetProperty("IxVehicle"); 
			// This relation alone is built with RelationJoin.None; the other relations use the
			// constructor without a join argument.
			dataRel_r = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal, RelationJoin.None);
			string stringTest=dataRel_r.Name;
			query_g.AddRelation(dataRel_r);

			propInfo_a = entityDummy_veh.GetType().GetProperty("RegistrationNumber");
			query_g.AddElement(propInfo_a);

			propInfo_a = entityDummy_veh.GetType().GetProperty("Labelling");
			query_g.AddElement(propInfo_a);

			// left jount to get the driver identification
			propInfo_a = entityDummy_j.GetType().GetProperty("ActuatorIdentification");
			propInfo_b = entityDummy_n.GetType().GetProperty("Identification"); 
			dataRel_r = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			strTesting=dataRel_r.Name;
			query_g.AddRelation(dataRel_r);
			
			propInfo_a = entityDummy_j.GetType().GetProperty("ReferenceId");
			propInfo_b = entityDummy_m.GetType().GetProperty("IxReference"); 
			dataRel_r = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			strTesting=dataRel_r.Name;
			query_g.AddRelation(dataRel_r);
			
			propInfo_a = entityDummy_n.GetType().GetProperty("IxActuator");
			propInfo_b = entityDummy_h.GetType().GetProperty("IxDriver"); 
			dataRel_r = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			strTesting=dataRel_r.Name;
			query_g.AddRelation(dataRel_r);

			query_g.AddElement(entityDummy_h.GetType().GetProperty("CardName"));
			query_g.AddElement(entityDummy_h.GetType().GetProperty("FirstName"));
			query_g.AddElement(entityDummy_h.GetType().GetProperty("SurName"));

			/* PROJECT constraints ***********************************************/
			propInfo_a = entityDummy_j.GetType().GetProperty("DateTime");
			// Event DateTime is bounded as [dtimeFrom, dtimeTo), with dtimeTo exclusive.
			query_g.AddConstraintOnVal(propInfo_a, dtimeFrom, Comparison.GreaterEqualThan);
			query_g.AddConstraintOnVal(propInfo_a, dtimeTo, Comparison.LessThan);
			
			// The driver filter is set on IxActuator, so only events whose actuator is that driver
			// remain; -1 or 0 leaves it out.
			if (ixDriver > 0)
			{
				propInfo_a = entityDummy_n.GetType().GetProperty("IxActuator");
				query_g.AddConstraintOnVal(propInfo_a, ixDriver, Comparison.Equal);
			}
			if (ixVehcile >= 0)
			{
				propInfo_a = entityDummy_veh.GetType().GetProperty("IxVehicle");
				query_g.AddConstraintOnVal(propInfo_a, ixVehcile, Comparison.Equal);

				// When a vehicle is given, the form's _drawMatrix is read at _cursorDateA: if that
				// vehicle's day there is Archived, LoadUnload events are excluded. The lookup
				// needs both the vehicle row and that date to be present in _drawMatrix.
				if (_drawMatrix[ixVehcile][_cursorDateA].ArchiveCode == ArchiveCodes.Archived)
				{
					propInfo_a = entityDummy_j.GetType().GetProperty("EventType");
					query_g.AddConstraintOnVal(propInfo_a, EventTypes.LoadUnload, Comparison.NotEqual);
				}
			}
			return query_g;
		}

		/// <summary>
		/// Fill in matrix only for drivers.
		/// </summary>
		private DradeVik.Tplus.Archive.DrawMatrix LoadDriversData(
			ref DradeVik.Tplus.Archive.DrawMatrix drawMatrix, 
			long ixDriver,
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			// The caller's matrix is replaced by a new one from CreateDrawMatrix before any
			// loading, so earlier cell values are not carried over.
			drawMatrix = CreateDrawMatrix (ixDriver, dtimeFrom, dtimeTo);
			
			
			// A non-negative ixDriver loads only that driver and returns at once; otherwise each
			// key in _driversFilter is loaded into the same matrix.
			if (ixDriver >= 0)
			{
				FillSupplements(drawMatrix, dtimeFrom, dtimeTo, ixDriver);
				return LoadDriversData2(ref drawMatrix, ixDriver, dtimeFrom, dtimeTo);
			}
		
			// For each filter entry, supplements are filled first, then both passes run with that
			// driver's key. An empty _driversFilter returns the matrix as CreateDrawMatrix built
			// it.
			foreach (EntityFilter driverFilter in _driversFilter)
			{
				FillSupplements(drawMatrix, dtimeFrom, dtimeTo, driverFilter.Key);
				drawMatrix = LoadDriversData2(ref drawMatrix, driverFilter.Key, dtimeFrom, dtimeTo);
			}
			return drawMatrix;
		}
		
		/// <summary>
		/// Fill in drawMatrix the data of drivers given a specific interval.
		/// </summary>
		/// <param name="drawMatrix">Output: Matrix that stores the driver archive status.</param>
		/// <param name="ixDriver">Driver index.</param>
		/// <param name="dtimeFrom">Beggining date.</param>
		/// <param name="dtimeTo">End date.</param>
		private DradeVik.Tplus.Archive.DrawMatrix LoadDriversData2(
			ref DradeVik.Tplus.Archive.DrawMatrix drawMatrix, 
			long ixDriver,
			DateTime dtimeFrom,
			DateTime dtimeTo)
		{
			System.Reflection.PropertyInfo propInfo_a, propInfo_b, propInfo_d; 
			DataRelation dataRel_e;
			/*********************************************************************/
			/* PROJECT query colss and set constraints  **************************/
			SelectionRule query_g = new SelectionRule("driversArchive");
			object entityDummy_h = new OrgEntities.Driver();
			object entityDummy_j = new ReferenceRow();
			// Driver references are reached through ActuatorsIdentifications, where the vehicle
			// loader uses event sources.
			object entityDummy_l = new ActuatorsIdentifications();

			/* PROJECT columns ***********************************************/
			propInfo_a = entityDummy_j.GetType().GetProperty("IxReference");
			query_g.AddElement(propInfo_a);

			propInfo_a = entityDummy_j.GetType().GetProperty("ParseState");
			query_g.AddElement(propInfo_a);
			query_g.AddOrderBy(propInfo_a, false);

			propInfo_a = entityDummy_j.GetType().GetProperty("OrganisationId");
			query_g.AddElement(propInfo_a);

			propInfo_a = entityDummy_j.GetType().GetProperty("CollectionDateTime");
			query_g.AddElement(propInfo_a);
			propInfo_a = entityDummy_j.GetType().GetProperty("LastDateTime");
			query_g.AddElement(propInfo_a);

			ValueConstraint valtCst1 = new ValueConstraint(propInfo_a, dtimeFrom, Comparison.GreaterEqualThan);

			propInfo_a = entityDummy_j.GetType().GetProperty("FirstDateTime");
			query_g.AddElement(propInfo_a);
			ValueConstraint valtCst2 = new ValueConstraint(propInfo_a, dtimeTo, Comparison.LessEqualThan);

			// This is the same OR window as the vehicle query: LastDateTime on or after dtimeFrom,
			// or FirstDateTime on or before dtimeTo.
			query_g.AddCompoundValConstraint(valtCst1, valtCst2, JunctionBool.Or);

			propInfo_a = entityDummy_j.GetType().GetProperty("Type");
			query_g.AddElement(propInfo_a);
			valtCst1 = new ValueConstraint(propInfo_a, ReferenceTypes.TachoCard, Comparison.Equal);
			valtCst2 = new ValueConstraint(propInfo_a, ReferenceTypes.TachoTransfer, Comparison.Equal);
			// Both tacho cards and tacho transfers are selected; the day loop treats the two
			// differently.
			query_g.AddCompoundValConstraint(valtCst1, valtCst2, JunctionBool.Or);

			string tableType = Util.GetTableName(propInfo_a);

			propInfo_a = entityDummy_h.GetType().GetProperty("IsActive");
			query_g.AddElement(propInfo_a);
			query_g.AddConstraintOnVal(propInfo_a, true, Comparison.Equal);

			propInfo_a = entityDummy_l.GetType().GetProperty("IxActuator");
			query_g.AddElement(propInfo_a);
			// A negative ixDriver keeps every active driver; otherwise the filter is set on
			// IxDriver.
			if (ixDriver >= 0)
			{
				propInfo_a = entityDummy_h.GetType().GetProperty("IxDriver");
				query_g.AddConstraintOnVal(propInfo_a, ixDriver, Comparison.Equal);
			}
			
			propInfo_a = entityDummy_h.GetType().GetProperty("SurName");
			// SurName is added as a sort key after ParseState.
			query_g.AddOrderBy(propInfo_a, true);
			/* PROJECT relations ****************************************/
			propInfo_a = entityDummy_j.GetType().GetProperty("Source");
			propInfo_b = entityDummy_l.GetType().GetProperty("Identification"); 
			dataRel_e = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			query_g.AddRelation(dataRel_e);

			propInfo_a = entityDummy_l.GetType().GetProperty("IxActuator");
			// The chain runs from the reference Source to the actuator Identification, then from
			// IxActuator to the driver's IxDriver.
			propInfo_b = entityDummy_h.GetType().GetProperty("IxDriver"); 
			dataRel_e = new DataRelation(propInfo_a, propInfo_b, Comparison.Equal);
			string stringTest=dataRel_e.Name;
			query_g.AddRelation(dataRel_e);

			/* BEGIN get results ***********************************************/
			int cntr5 = -1;
			long ixDriver_v;
			
			ReferenceTypes refType;
			DBParsedStates parseState;
			DateTime date2;

			DataSet data_1 = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveTable(query_g, false);

			foreach (DataRow cardRow in data_1.Tables[0].Rows)
			{
				cntr5++;

				propInfo_a = entityDummy_h.GetType().GetProperty("IxDriver");
				string strTableName_v = Util.GetTableName(propInfo_a);
				string strColumnName_v = Util.GetColumnName(propInfo_a);
				ixDriver_v = Convert.ToInt64(cardRow[strTableName_v + "_" + strColumnName_v]);

				propInfo_a = entityDummy_j.GetType().GetProperty("Type");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				refType = (ReferenceTypes)(byte)(Convert.ToUInt16(cardRow[tableType + "_" + strColumnName_v]));
					
				propInfo_a = entityDummy_j.GetType().GetProperty("ParseState");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				parseState = (DBParsedStates)(Convert.ToUInt16(cardRow[tableType + "_" + strColumnName_v]));

				propInfo_a = entityDummy_j.GetType().GetProperty("FirstDateTime");
				strTableName_v = Util.GetTableName(propInfo_a);
				strColumnName_v = Util.GetColumnName(propInfo_a);
				DateTime date1 = Convert.ToDateTime(cardRow[tableType + "_" + strColumnName_v]); // date1 showed to be used as the card firsrdatetime.


				// The walk's end date depends on the reference type: a transfer ends at its
				// LastDateTime, and a card ends at its CollectionDateTime.
				if (refType == ReferenceTypes.TachoTransfer) 
				{
					/* Get First coollection date */
					propInfo_a = entityDummy_j.GetType().GetProperty("LastDateTime"); 
				}
				else 
				{
					propInfo_a = entityDummy_j.GetType().GetProperty("CollectionDateTime");
				}

				strColumnName_v = Util.GetColumnName(propInfo_a);
				date2 = Convert.ToDateTime(cardRow[tableType + "_" + strColumnName_v]);


				/* Fill in the matrix cell for driver.
				 * Note: Only Cards, becouse we do not need VUs.*/
				DateTime dateTmp = date1;
				// The same clamping and day walk as the vehicle loader, bounded here by the chosen
				// end date.
				if (dateTmp.CompareTo(dtimeFrom) <= 0 && dateTmp.CompareTo(dtimeTo) <= 0)
					dateTmp = dtimeFrom;
				while (dateTmp.CompareTo(dtimeFrom) >= 0 && dateTmp.Date.CompareTo(date2) <= 0 && dateTmp.CompareTo(dtimeTo) <= 0)
				{
					DradeVik.Tplus.Archive.DayData dayData = drawMatrix[ixDriver_v][dateTmp.Date];
				
					if (dayData == null)
					{
					   dateTmp = dateTmp.AddDays(1); 
					   continue;
					}
				               
				    /* Tacho disc */
				    if (refType == ReferenceTypes.TachoTransfer)
				   	    dayData.TachoDisc = true;
				    /* Card state */
				    else if (parseState == DBParsedStates.Parsed)
				   	    dayData.ArchiveCode = ArchiveCodes.Archived;
				    else if (dayData.ArchiveCode != ArchiveCodes.Archived)
				        dayData.ArchiveCode = ArchiveCodes.Partial;

					// A transfer only sets TachoDisc and leaves the archive code alone. A card
					// sets Archived when parsed, otherwise Partial unless the day is already
					// Archived. A day covered by both a transfer and a parsed card therefore shows
					// both TachoDisc and Archived.
					drawMatrix[ixDriver_v][dateTmp.Date] = dayData;
					dateTmp = dateTmp.AddDays(1);
				}
			}

			  /*****************************/
			 /* <<<<<< ALTERNATIVA EVENTOS PAUSA ********** */
			/*****************************/

			/* PROJECT query colss and set constraints  **************************/
			object ent_event = new Event();
			
			propInfo_a = ent_event.GetType().GetProperty("DateTime");
			// Second pass: raw SQL finds the driver days that have control or load/unload events.
			// tableType now names the event table for the date key read below.
			tableType = Util.GetTableName(propInfo_a);
			string Zqrry;
			// The aliases must equal the keys the loop builds from Driver.IxDriver and
			// Event.DateTime through Util (table name, underscore, column name), or the row
			// lookups fail.
			Zqrry	= @"
			SELECT DISTINCT
				t_events.edatetime as t_events_edatetime,
				t_drivers.ix_driver as t_drivers_ix_driver
			FROM t_events
			JOIN t_actuators_ids ON (t_actuators_ids.ix_identification=t_events.actuatorid)
			JOIN t_drivers ON (t_drivers.ix_driver=t_actuators_ids.actuator)
			WHERE t_drivers.is_activ = 1 ";

			// Subtypes are limited to ControlTypeStart, ControlTypeStop and LoadUnloadFinished.
			// TimeSlotChange events are excluded whatever their subtype, and only active drivers
			// are considered.
			Zqrry += " AND t_events.esubtype in (" + ((int)EventSubtypes.ControlTypeStart)
				+ ", " + ((int)EventSubtypes.ControlTypeStop)
				+ ", " + ((int)EventSubtypes.LoadUnloadFinished) + ") ";
				// Dates are compared as yyyyMMdd strings, so the window is whole days with
				// dtimeTo's date excluded.
				Zqrry += " AND t_events.edatetime >= '"
				+ dtimeFrom.ToString("yyyyMMdd") + "'";
				Zqrry += " AND t_events.edatetime < '" 
					+ dtimeTo.ToString("yyyyMMdd") + "'";

			Zqrry += " AND t_events.etype <> " + ((int)EventTypes.TimeSlotChange);
			// A negative ixDriver returns rows for every active driver.
			if (ixDriver >= 0)
				Zqrry += " AND t_drivers.ix_driver = " + ixDriver;

			// The target DataSet is built with typed columns named after the aliases before
			// RetrieveCommand fills it, so the loop reads a DateTime and an Int64 from each row.
			DataSet test = new DataSet ("driverDriven");
			test.Tables.Add ("sql_join");
			test.Tables[0].Columns.Add ("t_events_edatetime", typeof(DateTime));
			test.Tables[0].Columns.Add ("t_drivers_ix_driver", typeof(Int64));
			new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveCommand (Zqrry, test);
			
			long ixDriver_vv;
			DateTime date12;

			// DISTINCT collapses rows with the same timestamp and driver; several remaining rows
			// on one day just set HasDrive again.
			foreach (DataRow cardRow in test.Tables[0].Rows)
			{
				cntr5++;

				propInfo_a = entityDummy_h.GetType().GetProperty("IxDriver");
				/* IMPORTANT: Do not change AS xxx in this query, otherwise error is triggered. */
				string strTableName_v = Util.GetTableName(propInfo_a);
				string strColumnName_v = Util.GetColumnName(propInfo_a);
				ixDriver_vv	= Convert.ToInt64(cardRow[strTableName_v + "_" + strColumnName_v]);
				
				propInfo_a = ent_event.GetType().GetProperty("DateTime");
				strColumnName_v = Util.GetColumnName(propInfo_a);
				date12 = Convert.ToDateTime(cardRow[tableType + "_" + strColumnName_v]);

				// There is no null check here: the matrix must hold a DayData for each driver and
				// date returned, because a null cell would throw.
				drawMatrix[ixDriver_vv][date12.Date].HasDrive = true;

			}

			/*****************************/
		   /* <<<<<< END ALTERNATIVA EVENTOS PAUSA ********** */
		  /*****************************/

			return drawMatrix;
		}
	}
}
