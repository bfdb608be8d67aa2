/*
 * Maps tachograph event types, event subtypes, loading operations and infringement types to the
 * bitmaps shown next to them, all taken from Resources.ImageLists. Each method is a plain lookup
 * with no state. Values without an image return null, so callers must handle a missing picture.
 * SubtypePict for an Event first checks for a load or unload operation and otherwise falls back to
 * the subtype lookup.
 */
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus
{
	public static class EventPicts
	{
		/// <summary>
		/// Bereitstellung der Bilder für die BaseEvent Typen:
		///	#define EVENTTYPE_UNKNOWN					0
		///	#define EVENTTYPE_CARD						1
		///	#define EVENTTYPE_VEHICLEUNIT				2
		/// #define EVENTTYPE_BINARY					3
		/// #define EVENTTYPE_ANALOG					4
		///	#define EVENTTYPE_TIMESCALE					5
		///	#define EVENTTYPE_DAYRANGE					6
		///	#define EVENTTYPE_JUST_MANUEL_INPUT			7
		///	#define EVENTTYPE_PRINTEROUTPUT				8
		///	#define EVENTTYPE_INPUTERRORS				9
		/// </summary>
		public static Bitmap TypePict(EventTypes t)
		{
			// Types not listed below, such as the unknown type, leave res null. EVT_DISC_BINARY
			// and EVT_DISC share the disc chart, and EVT_TIMESCALE and EVT_DAYRANGE share the hand
			// picture.
			Bitmap res = null;
			switch(t)
			{
				case EventTypes.EVT_VEHICLECARD:
					res = global::Resources.ImageLists.Card;
					break;
				case EventTypes.EVT_DISC_BINARY:
					res = global::Resources.ImageLists.DiscChart;
					break;
                case EventTypes.TachoDisc:
					res = global::Resources.ImageLists.DiscChart;
					break;
				case EventTypes.Vehicle:
					res = global::Resources.ImageLists.VehicleUnit;
					break;
                case EventTypes.EVT_INPUTERRORS:
					res = global::Resources.ImageLists.Chart;
					break;
                case EventTypes.EVT_TIMESCALE:
					res = global::Resources.ImageLists.Hand;
					break;
					
                case EventTypes.EVT_DAYRANGE:
					res = global::Resources.ImageLists.Hand;
					break;
                case EventTypes.EVT_PRINTEROUTPUT:
					// Printer output events share the time stamp picture with PRI_STAMP subtypes.
					res = global::Resources.ImageLists.TimaStamp;
					break;
			}
			return res;
		}

		public static Bitmap GetOperationTypePic(OperationType operationType)
		{
			// Any other operation type yields null.
			Bitmap pic = null;
			switch (operationType)
			{
				case OperationType.Load:
					pic = global::Resources.ImageLists.TruckLoad;
					break;
				case OperationType.Unload:
					pic = global::Resources.ImageLists.TruckUnLoad;
					break;
				case OperationType.LoadAndUnload:
					pic = global::Resources.ImageLists.TruckLoadUnload;
					break;
			}
			return pic;
		}

		public static Bitmap SubtypePict(Event evnt)
		{
			// A null event yields null instead of throwing.
			if (evnt == null)
				return null;

			// A load or unload event with operation details gets the picture for its specific
			// operation. Without those details, the subtype lookup gives the combined loading and
			// unloading picture.
			if(evnt.EventSubType == EventSubtypes.VU_LOAD_UNLOAD && evnt.LoadUnloadOperation != null)
				return GetOperationTypePic(evnt.LoadUnloadOperation.OperationType);

			return SubtypePict(evnt.EventSubType);
		}

		public static Bitmap SubtypePict(EventSubtypes eventSubtype)
		{
			Bitmap res = null;

			// The activity checks come first and are tried in this order, so a subtype matching
			// more than one predicate gets the image of the first one. Only subtypes outside all
			// four reach the switch.
			if (EventBase.IsDriveSubType(eventSubtype))
			{
				res = global::Resources.ImageLists.Drive;
			}
			else if (EventBase.IsWorkSubType(eventSubtype))
			{
				res = global::Resources.ImageLists.Work;
			}
			else if (EventBase.IsStandbySubType(eventSubtype))
			{
				res = global::Resources.ImageLists.Standby;
			}
			else if (EventBase.IsPauseSubType(eventSubtype))
			{
				res = global::Resources.ImageLists.Rest;
			}
			else
			{
				// Subtypes not named in the switch leave res null.
				switch (eventSubtype)
				{
					case EventSubtypes.STAMP_VEHICLE_START: // #define VEHICLE_START					0x0500
						res = global::Resources.ImageLists.Vehicle;
						break;
					case EventSubtypes.STAMP_VEHICLE_STOP: //	#define VEHICLE_END						0x0501
					case EventSubtypes.STAMP_VEHICLE_STOP_MANUAL:
						res = global::Resources.ImageLists.VehicleEnd;
						break;

					case EventSubtypes.CardInsertionSlot1:
					case EventSubtypes.CardInsertionSlot2:
						res = global::Resources.ImageLists.Card;
						break;
					case EventSubtypes.CardWithdrawalSlot1:
					case EventSubtypes.CardWithdrawalSlot2:
						res = global::Resources.ImageLists.CardEnd;
						break;
					// All four technical fault levels show the same warning picture.
					case EventSubtypes.TECH_FAULT_3:
					case EventSubtypes.TECH_FAULT_4:
						res = global::Resources.ImageLists.Warning;
						break;

					case EventSubtypes.TECH_FAULT_2:
						res = global::Resources.ImageLists.Warning;
						break;

					case EventSubtypes.TECH_FAULT_1:
						res = global::Resources.ImageLists.Warning;
						break;

					case EventSubtypes.SYS_TIMEDIFF_A:
                    case EventSubtypes.SYS_TIMEDIFF_B:
						res = global::Resources.ImageLists.TimeOverlap;
						break;
					case EventSubtypes.OUT_EXIT:
						res = global::Resources.ImageLists.OutBegin;
						break;
					case EventSubtypes.OUT_ENTRY:
						res = global::Resources.ImageLists.OutEnd;
						break;
					case EventSubtypes.FerryTrainPassageBegin:
						res = global::Resources.ImageLists.Schiff;
						break;
					case EventSubtypes.FerryTrainPassageEnd:
						res = global::Resources.ImageLists.SchiffEnd;
						break;
					case EventSubtypes.MANUAL_FERRY_START:
						res = global::Resources.ImageLists.ManualFerryBegin;
						break;
					case EventSubtypes.MANUAL_FERRY_END:
						res = global::Resources.ImageLists.ManualFerryDelete;
						break;

					case EventSubtypes.DEBUG_STAMP_SU_A:
						res = global::Resources.ImageLists.RegisterMidnight;
						break;
					case EventSubtypes.DEBUG_STAMP_SU_C:
						res = global::Resources.ImageLists.RegisterFollow;
						break;
                    case EventSubtypes.DEBUG_STAMP_SU_B:
						res = global::Resources.ImageLists.UnregMidnight;
						break;
					case EventSubtypes.DEBUG_STAMP_SU_D:
						res = global::Resources.ImageLists.UnregFollow;
						break; 
					case EventSubtypes.PLACE_ENTRY: // #define EVENT_PLACE_ENTERING_SU			0x0604
                    // The power supply interruption shares the place-entry picture.
                    case EventSubtypes.SYS_POWERSUPPLY_INTERRUPT:
						res = global::Resources.ImageLists.PlaceEntry;	
						break;
					case EventSubtypes.BorderCrossing:
						res = global::Resources.ImageLists.BorderCrossing;
						break;
					case EventSubtypes.VU_LOAD_UNLOAD:
						res = global::Resources.ImageLists.TruckLoadUnload;
						break;
                    case EventSubtypes.CARD_FUEL:
						res = global::Resources.ImageLists.FuelData;
						break;
                    case EventSubtypes.TimaStamp:
						res = global::Resources.ImageLists.TimaStamp;
						break;
                    case EventSubtypes.TimaDeletedStamp:
						res = global::Resources.ImageLists.TimaDeletedStamp;
						break;
				}
			}
			return res;
		}

		public static Bitmap InfringementTypePicture(InfringementType type, bool isSpeedOf, bool isManipulationOff, bool isTechnicalOff)
		{
			// Starts from the warning picture, which DL, TimeOut and every unlisted type keep.
			Bitmap res = global::Resources.ImageLists.Warning;

			switch (type) {
				case InfringementType.DailyInfringement:
				case InfringementType.WeeklyInfringement:
                    res = global::Resources.ImageLists.Warning;
					break;

                // Each of the three flags switches off only its own type, which then returns null
                // instead of a picture. For example, Speed with isSpeedOf true gives null, while
                // Speed with only isManipulationOff true still gives InfringmentSpeed.
                case InfringementType.SpeedInfringement:
					if (!isSpeedOf)
					{
						res = global::Resources.ImageLists.InfringmentSpeed;
					}
					else
					{
						res = null;
					}
					break;

                // Manipulation and Technic share the TechnicalFault picture, so the icon alone
                // does not tell them apart.
                case InfringementType.ManipulationIndications:
					if (!isManipulationOff) 
					{
						res = global::Resources.ImageLists.TechnicalFault;
					}
					else
					{
						res = null;
					}
					break;

                case InfringementType.Technical:
					if (!isTechnicalOff) 
					{
						res = global::Resources.ImageLists.TechnicalFault;
					}
					else
					{
						res = null;
					}
					break;

				default:
                    // Sonstige
					res = global::Resources.ImageLists.Warning;
					break;
			}
			return res;
		}
	}
}
