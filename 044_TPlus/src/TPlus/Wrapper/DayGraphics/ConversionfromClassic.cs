/*
 * Builds display text for the events of a tachograph day graphic and finds where a rest ends
 * within a given day. SubtypeName turns an event subtype, or a load/unload operation, into a label
 * looked up by TextResources.GetText with a numeric key and a German fallback. EventCommentText
 * splits the event's semicolon-separated Value and formats it in a way that depends on the subtype
 * or event type. It carries state between calls through two ref arguments owned by the caller: an
 * insertion's odometer reading, used by the next withdrawal to show driven distance, and the last
 * source identity shown, so repeated names are suppressed. ComputeResttime works on its own from
 * infringement rule periods and rests.
 */
using System;
using System.Linq;
using TachoPlus.Infringements.DriverRules;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using TachoPlus.Licensing;
using TPlus.Wrapper.EventRules;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper.DayGraphics
{
	/// <summary>
	/// Holds no state of its own; anything that must survive from one event to the next is kept in
	/// the ref arguments of EventCommentText.
	/// </summary>
	public static class ConversionfromClassic
	{
		/// <summary>
		/// A null event yields an empty string rather than an exception. Subtype 1556 is labelled
		/// by its operation type only when a load/unload record is attached; without the record, or
		/// for any other subtype, the enum-based overload decides.
		/// </summary>
		public static String SubtypeName (Event evnt)
		{
			if (evnt == null)
				return "";
			if ((int)evnt.EventSubType == 1556 && evnt.LoadUnloadOperation != null)  {
				return GetOperationTypeName(evnt.LoadUnloadOperation.OperationType);
			}
			return SubtypeName (evnt.EventSubType);
		}

		/// <summary>
		/// Only Load, Unload and LoadAndUnload have labels; any other operation value leaves retVal
		/// at its initial empty string because the switch has no default branch.
		/// </summary>
		public static string GetOperationTypeName(GaltaFen.DataContract.TachographBaseTypes.Enums.OperationType operationType)
		{
			string retVal = ""; 
			switch (operationType){
				case GaltaFen.DataContract.TachographBaseTypes.Enums.OperationType.Load:
					retVal = TextResources.GetText(9082, "Beladen");
					break;
				case GaltaFen.DataContract.TachographBaseTypes.Enums.OperationType.Unload:
					retVal = TextResources.GetText(9083, "Entladen");
				break;
				case GaltaFen.DataContract.TachographBaseTypes.Enums.OperationType.LoadAndUnload:
					retVal = TextResources.GetText(9059, "Be- Entladen");
				break;
			}
			return retVal;
		}
				
		/// <summary>
		/// Maps each known subtype to one text key with a German fallback. Some keys are shared:
		/// VuOdometerUncomplete and VuOdometerUncompleteValue both use 7714, and the four vendor
		/// entry subtypes all use 5604.
		/// </summary>
		public static String SubtypeName (EventSubtypes subtype)
		{
			string retVal = "";
			switch (subtype) {
				case EventSubtypes.DriverDrive:
					retVal = TextResources.GetText (100, "Fahrt");
					break;
				case EventSubtypes.DriverWork:
					retVal = TextResources.GetText (80, "Arbeit");
					break;
				case EventSubtypes.DriverStandby:
					retVal = TextResources.GetText (101, "Bereitschaft");
					break;
				case EventSubtypes.DriverPause:
					retVal = TextResources.GetText (102, "Pause");
					break;
				case EventSubtypes.TeamDrive:
					retVal = TextResources.GetText (802, "Team-Fahrt");
					break;
				case EventSubtypes.TeamWork:
					retVal = TextResources.GetText (803, "Team-Arbeit");
					break;
				case EventSubtypes.TeamStandby:
					retVal = TextResources.GetText (804, "Team-Bereitschaft");
					break;
				case EventSubtypes.TeamPause:
					retVal = TextResources.GetText (805, "Team-Pause");
					break;
				case EventSubtypes.CoDriverDrive:
					retVal = TextResources.GetText (103, "Beifahrer Fahrt");
					break;
				case EventSubtypes.CoDriverWork:
					retVal = TextResources.GetText (104, "Beifahrer Arbeit");
					break;
				case EventSubtypes.CoDriverStandby:
					retVal = TextResources.GetText (4251, "Beifahrer Bereitsch.");
					break;
				case EventSubtypes.CoDriverPause:
					retVal = TextResources.GetText (106, "Beifahrer Pause");
					break;
				case EventSubtypes.CoDriverTeamDrive:
					retVal = TextResources.GetText (4252, "Beifahrer Team-Fahrt");
					break;
				case EventSubtypes.CoDriverTeamWork:
					retVal = TextResources.GetText (2726, "Beifahrer Team-Arbeit");
					break;
				case EventSubtypes.CoDriverTeamStandby:
					retVal = TextResources.GetText (4253, "Beif. Team-Bereitsch.");
					break;
				case EventSubtypes.CoDriverTeamPause:
					retVal = TextResources.GetText (2728, "Beifahrer Team-Pause");
					break;
				case EventSubtypes.NoCardDrive:
					retVal = TextResources.GetText (107, "Fahrt ohne Karte");
					break;
				case EventSubtypes.NoCardWork:
					retVal = TextResources.GetText (108, "Arbeit ohne Karte");
					break;
				case EventSubtypes.NoCardStandby:
					retVal = TextResources.GetText (109, "Bereitschaft o.K.");
					break;
				case EventSubtypes.NoCardPause:
					retVal = TextResources.GetText (110, "Pause ohne Karte");
					break;
				case EventSubtypes.CoDriverNoCardDrive:
					retVal = TextResources.GetText (111, "Beifahrer Fahrt o.K.");
					break;
				case EventSubtypes.CoDriverNoCardWork:
					retVal = TextResources.GetText (112, "Beifahrer Arbeit o.K.");
					break;
				case EventSubtypes.CoDriverNoCardStandby:
					retVal = TextResources.GetText (113, "Beif. Bereitsch. o.K.");
					break;
				case EventSubtypes.CoDriverNoCardPause:
					retVal = TextResources.GetText (114, "Beifahrer Pause o.K.");
					break;
				case EventSubtypes.ManualDrive:
					retVal = TextResources.GetText (884, "Handeing. Fahrt");
					break;
				case EventSubtypes.ManualPause:
					retVal = TextResources.GetText (885, "Handeing. Pause");
					break;
				case EventSubtypes.ManualStandby:
					retVal = TextResources.GetText (886, "Hde. Bereitschaft");
					break;
				case EventSubtypes.ManualWork:
					retVal = TextResources.GetText (887, "Handeing. Arbeit");
					break;
				case EventSubtypes.CoDriverManualDrive:
					retVal = TextResources.GetText (4294, "Beif. Hde. Fahrt");
					break;
				case EventSubtypes.CoDriverManualPause:
					retVal = TextResources.GetText (4295, "Beif. Hde. Pause");
					break;
				case EventSubtypes.CoDriverManualStandby:
					retVal = TextResources.GetText (4296, "Beif. Hde. Bereitsch.");
					break;
				case EventSubtypes.CoDriverManualWork:
					retVal = TextResources.GetText (4297, "Beif. Hde. Arbeit");
					break;
				case EventSubtypes.DayDistance:
					retVal = TextResources.GetText (9084, "Gefahrene Tages-Km");
					break;
				case EventSubtypes.VuOdometerUncomplete:
					retVal = TextResources.GetText (7714, "Teilweise Km Stand");
					break;
				case EventSubtypes.VehicleFirstUse:
					retVal = TextResources.GetText (115, "Fahrzeug Beginn");
					break;
				case EventSubtypes.VehicleLastUse:
					retVal = TextResources.GetText (116, "Fahrzeug Ende");
					break;
				case EventSubtypes.VehicleEndWithoutChanging:
					retVal = TextResources.GetText (6351, "Fahrzeug Ende ohne Fahrzeugwechsel");
					break;
				case EventSubtypes.CardInsertionSlot1:
					retVal = TextResources.GetText (117, "Karte Anmelden Leser 1");
					break;
				case EventSubtypes.CardInsertionSlot2:
					retVal = TextResources.GetText (118, "Karte Anmelden Leser 2");
					break;
				case EventSubtypes.CardWithdrawalSlot1:
					retVal = TextResources.GetText (119, "Karte Abmelden Leser 1");
					break;
				case EventSubtypes.CardWithdrawalSlot2:
					retVal = TextResources.GetText (120, "Karte Abmelden Leser 2");
					break;

					//vu tachodata
				case EventSubtypes.VuOdometerValue:
					retVal = TextResources.GetText (1199, "Km Stand am Tagesende");
					break;
				case EventSubtypes.VuOdometerUncompleteValue:
					retVal = TextResources.GetText (7714, "Teilweise Km Stand");
					break;
				// Automatic and manual border-crossing begins share one label, and the end cases
				// below share another; only the forced manual variants get their own texts.
				case EventSubtypes.VuBorderCrossingBegin:
				case EventSubtypes.VuManualBorderCrossingBegin:
					retVal = TextResources.GetText (6699, "Landeingabe Beginn");
					break;
				case EventSubtypes.VuBorderCrossingEnd:
				case EventSubtypes.VuManualBorderCrossingEnd:
					retVal = TextResources.GetText (6700, "Landeingabe Ende");
					break;
				case EventSubtypes.VuManualForcedBorderCrossingBegin:
					retVal = TextResources.GetText (6702, "Handeing. Landeingabe Beginn");
					break;
				case EventSubtypes.VuManualForcedBorderCrossingEnd:
					retVal = TextResources.GetText (6703, "Handeing. Landeingabe Ende");
					break;
				case EventSubtypes.VuGNSS:
					retVal = TextResources.GetText (7715, "GNSS-Position");
					break;
				case EventSubtypes.BorderCrossing:
					retVal = TextResources.GetText (9085, "Autom. Grenzübertritt");
					break;
				case EventSubtypes.VuLoading:
					retVal = TextResources.GetText (9086, "Be-/Entladen");
					break;
				case EventSubtypes.VuOperationmode:
					retVal = TextResources.GetText (9087, "Art der Ladung Eintrag");
					break;
				case EventSubtypes.DriversCardVehicleUnitsUsed:
					retVal = TextResources.GetText (7716, "Gefahrenen Fahrzeugeinheiten");
					break;

				// evetntdata
				case EventSubtypes.FaultsEntry:
					retVal = TextResources.GetText (123, "Fehlermeldung");
					break;
				case EventSubtypes.EventsEntry:
					retVal = TextResources.GetText (124, "Ereignismeldung");
					break;
				case EventSubtypes.VuFaultsEntry:
					retVal = TextResources.GetText (123, "Fehlermeldung");
					break;
				case EventSubtypes.VehiclePowerSupplyInterruption:
					retVal = TextResources.GetText (1945, "Zeitüberlappung Beginn");
					break;
				case EventSubtypes.VehiclePowerSupplyInterruptionEnd:
					retVal = TextResources.GetText (1946, "Zeitüberlappung Ende");
					break;
				case EventSubtypes.OverSpeend:
					retVal = TextResources.GetText (806, "Geschwindigkeitsmeldung");
					break;
				case EventSubtypes.VuEvntCounterEntry:
					retVal = TextResources.GetText (2304, "Fahrzeug Ereignismeldung");
					break;
				case EventSubtypes.VuFltCounterEntry:
					retVal = TextResources.GetText (2294, "Fahrzeug Fehlermeldung");
					break;
				case EventSubtypes.BeginMidnight:
					retVal = TextResources.GetText (1766, "Beginn Mitternacht");
					break;
				case EventSubtypes.BeginMidnightNextDay:
					retVal = TextResources.GetText (1767, "Beginn Mitternacht Folgetag");
					break;
				case EventSubtypes.EndMidnight:
					retVal = TextResources.GetText (1768, "Ende Mitternacht");
					break;
				case EventSubtypes.EndMidnightNextDay:
					retVal = TextResources.GetText (1769, "Ende Mitternacht Folgetag");
					break;
				case EventSubtypes.ControlDeviceNotRequiredBegin:
					retVal = TextResources.GetText (1582, "Kontrollgerät nicht erforderlich Anfang");
					break;
				case EventSubtypes.ControlDeviceNotRequiredEnd:
					retVal = TextResources.GetText (1583, "Kontrollgerät nicht erforderlich Ende");
					break;
				case EventSubtypes.FerryTrainPassageBegin:
					retVal = TextResources.GetText (1584, "Fährueberfahrt oder Zugfahrt");
					break;
				case EventSubtypes.FerryTrainPassageEnd:
					retVal = TextResources.GetText (7717, "Fährueberfahrt oder Zugfahrt Ende");
					break;
				case EventSubtypes.FerryTrainManualBegin:
					retVal = TextResources.GetText (7196, "Handeing. Fährueberfahrt oder Zugfahrt");
					break;
				case EventSubtypes.FerryTrainManualEnd:
					retVal = TextResources.GetText (7197, "Handeing. Fährueberfahrt oder Zugfahrt Entfernen");
					break;
				// ControlActivity and NowControlActivity deliberately fall into the same label.
				case EventSubtypes.ControlActivity:
				case EventSubtypes.NowControlActivity:
					retVal = TextResources.GetText (3946, "Kontrolltätigkeit");
					break;
				case EventSubtypes.UnkOatOverSpeend:
					retVal = TextResources.GetText (2858, "Tankereignis");
					break;
				case EventSubtypes.TAManualWorktime:
					retVal = TextResources.GetText (3478, "Zeitbuchung");
					break;
				case EventSubtypes.TAManualBreak:
					retVal = TextResources.GetText (6033, "Pausebuchung");
					break;
				case EventSubtypes.TAManualWork:
					retVal = TextResources.GetText (6034, "Arbeitsbuchung");
					break;
				case EventSubtypes.TAPresenceWork:
					retVal = TextResources.GetText (6035, "Zeiterfassungsarbeit");
					break;
				case EventSubtypes.TADeletedEntry:
					retVal = TextResources.GetText (6651, "Buchung gelöscht");
					break;
				case EventSubtypes.OverSpeedBeforeStop:
					retVal = TextResources.GetText (5600, "Herstellerspezifische Geschw. vor Stillstand");
					break;
				case EventSubtypes.OverSpeedAfterStop:
					retVal = TextResources.GetText (5601, "Herstellerspezifische Geschw. nach Stillstand");
					break;
				case EventSubtypes.OverSpeedBeforeToleranceReduce:
					retVal = TextResources.GetText (5602, "Herstellerspezifische Geschw. vor hoher Beschl.");
					break;
				case EventSubtypes.OverSpeedAfterToleranceReduce:
					retVal = TextResources.GetText (5603, "Herstellerspezifische Geschw. nach hoher Beschl.");
					break;
				case EventSubtypes.VuEntry:
					retVal = TextResources.GetText (5604, "Herstellerspezifische Eingangsdaten");
					break;
				case EventSubtypes.CardVuEntry:
					retVal = TextResources.GetText (5604, "Herstellerspezifische Eingangsdaten");
					break;
				case EventSubtypes.VuEntryStart:
					retVal = TextResources.GetText (5604, "Herstellerspezifische Eingangsdaten");
					break;
				case EventSubtypes.CardVuEntryStart:
					retVal = TextResources.GetText (5604, "Herstellerspezifische Eingangsdaten");
					break;
				case EventSubtypes.SvaSpeedProfile:
					retVal = TextResources.GetText (5605, "Herstellerspezifisches Geschwindigkeitsprofil");
					break;
				case EventSubtypes.SvaRevolutionProfile:
					retVal = TextResources.GetText (7255, "Herstellerspezifisches Motordrehzahlprofil");
					break;
				case EventSubtypes.VuTREP16:
					retVal = TextResources.GetText (5606, "Herstellerspezifischer TREP16 Wert");
					break;
				case EventSubtypes.CardVuEntryInput:
					retVal = TextResources.GetText (5868, "Zusatzeingabe Übertretung");
					break;

				case EventSubtypes.InspectionMode:
					retVal = TextResources.GetText (8388, "Abfahrtskontrolle");
					break;
				// An unlisted subtype falls back to the enum's ToString, so a member without a
				// case shows its identifier, and a value with no member at all shows its number.
				default:
					retVal = subtype.ToString();
					break;
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns text only under an Expert or PoliceControl licence and an empty string
		/// otherwise. The result is the subtype value text from Event.SubtypeValueText followed by
		/// a space and the returned key; the type output is not used.
		/// </summary>
		public static String SubtypeValueText(Event eve)
		{
			if(LicenceFlags.IsExpert ||
				LicenceFlags.IsPoliceControl)
			{
				string type;
				string key;
				return Event.SubtypeValueText(eve.EventSubType, eve.Value, out key, out type) + " "+key;
			}
			return "";
		}

		/// <summary>
		/// Branches are tested in order and the first match wins, so for example a LocationInserted
		/// event with subtype 1552 goes through the 1552 branch. kmStandFirst set to -1 means no
		/// insertion reading is pending. If no branch assigns text, the result is an empty string.
		/// </summary>
		public static string EventCommentText(Event currentEv, bool isVehicleView, ref long kmStandFirst, ref string lastActuatorIdentity, TimeZoneInfo timezoneInfo = null) 
		{
			string retVal = "";
			char[] sep = {';'};
			// Split always returns at least one element, so values[0] exists; how many more fields
			// there are depends on what the subtype stored in Value.
			string[] values = currentEv.Value.Split(sep);
			// Card insertion, either as raw subtype 1280 or as slot 1 or slot 2 insertion. This
			// branch stores the reading in kmStandFirst for the withdrawal that follows.
			if((int)currentEv.EventSubType == 1280 ||
				currentEv.EventSubType == EventSubtypes.CardInsertionSlot1 || 
				currentEv.EventSubType == EventSubtypes.CardInsertionSlot2 )
			{
				if(currentEv.VuCardIWRecord != null)
				{
					// The card insertion record carries the odometer at insertion. When it is
					// present, it takes precedence over the first field of Value. An unparsable
					// value shows 0 and leaves no reading for the next withdrawal.
					kmStandFirst = currentEv.VuCardIWRecord.VehicleOdometerValueAtInsertion;
				}
				else if(!long.TryParse(values[0], out kmStandFirst))
					kmStandFirst = -1;
				
				// The source name defaults to the event's source. A non-empty second Value field
				// replaces it, and in vehicle view the actuator's name plus formatted
				// identification replaces both.
				string sourceName = currentEv.EventSourceName;
				if(values.Length > 1 && !string.IsNullOrEmpty(values[1]))
					sourceName = values[1];
				if(isVehicleView)
					sourceName = currentEv.ActuatorIdentity.Name+ " " + currentEv.ActuatorIdentity.IdentificationFormattedString ;
								
				// A missing reading (-1) is shown as 0. For example, a Value of "abc;" with no
				// insertion record gives "<source>: Km 0" and leaves kmStandFirst at -1.
				retVal = string.Format("{0}: Km {1}",
					sourceName,
					kmStandFirst == -1 ? 0 : kmStandFirst);
				// When an insertion record exists, a second line names the previous vehicle and
				// its card withdrawal time, converted from UTC to user time with the given zone.
				if(currentEv.VuCardIWRecord != null)
					retVal += Environment.NewLine + 
						TextResources.GetText(7712, "Vorheriges Fahrzeug: {0} Entnahme: {1}", 
							currentEv.VuCardIWRecord.PreviousVehicleRegistrationIdentification, 
							TimeUtils.ConvertUtcToUserTime(currentEv.VuCardIWRecord.PreviousVehicleCardWithdrawalTime, timezoneInfo));
			}
			else if((int)currentEv.EventSubType == 1281 ||
				currentEv.EventSubType == EventSubtypes.CardWithdrawalSlot1 || 
				currentEv.EventSubType == EventSubtypes.CardWithdrawalSlot2)
			{
				// Withdrawal branch: raw subtype 1281 or either slot's withdrawal. An unparsable
				// first field counts as 0 km.
				long kmStandBegin;
				if(!long.TryParse(values[0], out kmStandBegin))
					kmStandBegin = 0;

				string overlapping = null;
				if(values.Length > 1)
				{
					// An overlap timestamp in the second field is read only for the slot
					// withdrawal subtypes, not for raw 1281. It must match "yyyyMMdd HH:mm:ss"
					// exactly after trimming; a null format provider means the current culture,
					// and a failed parse simply drops the overlap note.
					if(currentEv.EventSubType == EventSubtypes.CardWithdrawalSlot1 || currentEv.EventSubType == EventSubtypes.CardWithdrawalSlot2 )
					{
						DateTime date;
						if(!string.IsNullOrEmpty(values[1]) && DateTime.TryParseExact(
							values[1].Trim(), 
							"yyyyMMdd HH:mm:ss",
							null, 
							System.Globalization.DateTimeStyles.None,
							out date))
						{
							// The parsed timestamp is treated as UTC and shifted to user time
							// before it is formatted.
							DateTime time = TimeUtils.ConvertUtcToUserTime(date, timezoneInfo);
							
							overlapping = string.Format("{0} {1: dd.MM.yyyy HH:mm}", TextResources.GetText(9211, "Zeitüberlappungen"), time);
						}
					}
				}
								
				string sourceName = currentEv.EventSourceName;
				if(isVehicleView && currentEv.ActuatorIdentity != null)
					sourceName = currentEv.ActuatorIdentity.Name + "  " + currentEv.ActuatorIdentity.IdentificationFormattedString;			
				
				// Distance is shown only when an insertion reading is pending and the withdrawal
				// reading is greater. For example, insertion 120000 and withdrawal 120350 give
				// "<source>: Km 120350  s = 350 Km". An equal or lower reading shows only the
				// withdrawal km.
				if(kmStandFirst != -1 && kmStandBegin > kmStandFirst)
					retVal = TextResources.GetText(125, "{0}: Km {1}  s = {2} Km", 
						sourceName, kmStandBegin, kmStandBegin - kmStandFirst);
				else
					retVal = string.Format("{0}: Km {1}",
						sourceName, kmStandBegin);
				// Clearing the pending reading makes a second withdrawal without a new insertion
				// show only its own km instead of a distance measured from a stale reading.
				kmStandFirst = -1;
				if(overlapping != null)
					retVal += "; " + overlapping;
			}
			else if((int)currentEv.EventSubType == 1536 ||
					(int)currentEv.EventSubType == 1537 ||
					(int)currentEv.EventSubType == 1538 ||
					(int)currentEv.EventSubType == 1539 )
			{
				// p is never filled, so the place placeholder of text 696 stays blank; any
				// location comes from the GNSS text appended below.
				string p = "";
				string sourceName = currentEv.EventSourceName;
				// For subtypes 1536 to 1539 the source name may come from the third field, while
				// the km reading is always the first field, with 0 when unparsable.
				if(values.Length > 2 && !string.IsNullOrEmpty(values[2]))
					sourceName = values[2];
				long kmStand = 0;
				if(!long.TryParse(values[0], out kmStand))
					kmStand = 0;
				retVal = TextResources.GetText(696, "{0}: Km {1}  Ort: {2}",
					sourceName,	kmStand, p);
				if(currentEv.GnssPlaces != null)
					retVal += " " + EventGnssPlacesRules.GetString(currentEv.GnssPlaces);
			}
			else if((int)currentEv.EventSubType == 1554)
			{
				// Subtype 1554 produces text only when a border-crossing record is attached: left
				// country, entered country, then the driver or vehicle name chosen by
				// GetDriverVehicleText.
				if(currentEv.BorderCrossing != null)
					retVal = TextResources.GetText(9088, " ({0}) -> ({1})", currentEv.BorderCrossing.CountryLeft, currentEv.BorderCrossing.CountryEntered)+ " " + GetDriverVehicleText(currentEv, isVehicleView);
			}
			else if((int)currentEv.EventSubType == 1540 ||	(int)currentEv.EventSubType == 1541)
			{
				// With exactly two fields, the first is the km and the second the place. Otherwise
				// the first two fields form the place and the third is the km, so "A;B;12" gives
				// "Ort: A B Km: 12".
				if(values.Length == 2)
					retVal = TextResources.GetText(2945, "Ort: {0} Km: {1}", 
					                               values[1],
					                               values[0]);
				else
					retVal = TextResources.GetText(2305, "Ort: {0} {1} Km: {2}", 
					                               values[0],
					                               values[1],
					                               values[2]);
				if(currentEv.GnssPlaces != null)
					retVal += " " + EventGnssPlacesRules.GetString(currentEv.GnssPlaces);
			}
			else if((int)currentEv.EventSubType == 1552) //GNSS Daten
			{
				// Subtype 1552 shows either a fixed unknown-position text or latitude and
				// longitude to six decimals, followed by the odometer value and the place
				// description.
				if(currentEv.GnssPlaces.IsUnknownPosition)
					retVal = TextResources.GetText(9181, "Unbekannte Position");
				else
				{
					retVal = string.Format("{0: 0.000000}, {1: 0.000000} ", 
					                       currentEv.GnssPlaces.Latitude, 
					                       currentEv.GnssPlaces.Longitude) + 
						                        TextResources.GetText(7713, "Km: {0} Ort: {1}",
					                               currentEv.GnssPlaces.VehicleOdometer.Value,
					                               currentEv.GnssPlaces.PlaceDescription);
				}
			} 
			else if(currentEv.EventType == EventTypes.LocationInserted &&
					currentEv.GnssPlaces != null)
			{
				// Inserted locations use the same coordinate format as subtype 1552 but show no
				// odometer value.
				if(currentEv.GnssPlaces.IsUnknownPosition)
					retVal = TextResources.GetText(9181, "Unbekannte Position");
				else
				{
					retVal = string.Format("{0: 0.000000}, {1: 0.000000} ", 
					                       currentEv.GnssPlaces.Latitude, 
					                       currentEv.GnssPlaces.Longitude) + 
						TextResources.GetText(8463, "Ort: {0}", currentEv.GnssPlaces.PlaceDescription);
				}
				
			}
			else if((int)currentEv.EventSubType == 1298)
			{
				// Subtype 1298 is rendered by EventVehicleUnitsUsedRules when the record is
				// present, and is empty otherwise.
				if(currentEv.VehicleUnitsUsed != null)
				    retVal = EventVehicleUnitsUsedRules.GetString(currentEv.VehicleUnitsUsed);
			}
			else if((int)currentEv.EventSubType == 30720)
			{
				// Subtype 30720 shows the raw Value unchanged, including any semicolons.
				retVal = currentEv.Value;
			}
			else if((int)currentEv.EventSubType == 9153)
				retVal = "";
			else if(currentEv.EventType == EventTypes.VuCommunicationAddOn)
				retVal = currentEv.Comment + " " + GetDriverVehicleText(currentEv, isVehicleView);
			else if((int)currentEv.EventSubType == 25600)
				retVal = TextResources.GetText(808, "{0} Kmh", values[3]);
			else if((int)currentEv.EventSubType == 25088)
			{
				// For subtype 25088, each parsed fault or event type becomes its text and the
				// texts are joined with commas. A null parse result gives an empty string.
				var list = Event.ParseVehicleFaultAndEventString(values);
				if (list != null)
					retVal = string.Join(", ", list.Select(x => EventTexts.EventFaultText(x.FaultType)));
				else 
					retVal = "";
			}
			else if((int)currentEv.EventSubType == 24832)
			{
				// For subtype 24832, each entry shows its purpose, duration in seconds and fault
				// text, and entries are separated by semicolons rather than commas.
				var list = Event.ParseVehicleFaultAndEventString(values);
				if (list != null)
					retVal = string.Join("; ", list.Select(x => string.Format("{0}, {1} sec, {2}", x.FaultPurpose, x.DurationSeconds, EventTexts.EventFaultText(x.FaultType))));
				else 
					retVal = "";
			}
			else if ((int)currentEv.EventSubType == 512 || (int)currentEv.EventSubType == 768)
			{
				// Driver card faults and events (512 and 768) pass the subtype to the parser so
				// that it can tell the two kinds apart.
				var list = Event.ParseDriverCardFaultAndEventString(currentEv.EventSubType, values);
				retVal = string.Join(", ", list.Select(x => EventTexts.EventFaultText(x.FaultType)));
			}
			else if(currentEv.IsVuOdometerValue || currentEv.IsDayDistance)
				retVal = "Km" + " " + values[0];
			else if ((int)currentEv.EventSubType == 30976)
			{
				// For subtype 30976, the first field is litres. With one more field the km
				// follows; with exactly three fields a comma is inserted and the third field
				// trails. For example, "45;120000;X" gives " 45 l, 120000 Km X" and "45;120000"
				// gives " 45 l 120000 Km".
				retVal = " "+values[0]+" l";
				// Testing for a ';' in Value is the same as testing that the split produced more
				// than one field.
				if(currentEv.Value.IndexOf(';') != -1)
				{
					if(values.Length == 3)
						retVal += ", "+values[1] + " Km " + values[2];
					else
						retVal += " "+values[1] + " Km";
				}
			}
			else if(currentEv.IsActivityOrDatastandards || 
			        currentEv.IsScope ||
					(int)currentEv.EventSubType == 29697 ||
					(int)currentEv.EventSubType == 18177 || (int)currentEv.EventSubType == 18178 ||
					(int)currentEv.EventSubType == 8707 || (int)currentEv.EventSubType == 8708 ||
					(int)currentEv.EventSubType == 8709 || (int)currentEv.EventSubType == 8710 ||
					(int)currentEv.EventSubType == 9152) 
			{ //TA Only vu source changed
				// For activity-like events, a name is shown only when the identity differs from
				// lastActuatorIdentity, so a run of events from one source shows the name once.
				// Driver view tracks the event source and skips manual and no-card activities.
				// Vehicle view tracks the actuator and skips no-card activities. Skipped events
				// leave lastActuatorIdentity unchanged.
				if (!isVehicleView)
				{
					if (currentEv.EventsourceIdentity != null && lastActuatorIdentity != currentEv.EventsourceIdentity.IdentificationStr 
					    && !currentEv.IsManualActivity && !currentEv.IsNoCardActivity)
					{
						retVal = currentEv.EventsourceIdentity.EventSource.Name;
						lastActuatorIdentity = currentEv.EventsourceIdentity.IdentificationStr;
					}
				}
				else if (currentEv.ActuatorIdentity != null && lastActuatorIdentity != currentEv.ActuatorIdentity.IdentificationStr && !currentEv.IsNoCardActivity)
				{
					retVal = currentEv.ActuatorIdentity.Name + " " +currentEv.ActuatorIdentity.IdentificationFormattedString;
					lastActuatorIdentity = currentEv.ActuatorIdentity.IdentificationStr;
				}
			}
			else if((int)currentEv.EventSubType == 29713)
			{
				// Subtype 29713 shows the first, third and fifth fields, so Value needs at least
				// five fields.
				retVal = values[0]+" ; "+values[2]+" "+values[4];
			}
			else if((int)currentEv.EventSubType == 32752) // Kontrollaufruf
			{
			}
			else
			{
				// Fallback for every other event: a driver part and a vehicle part, each omitted
				// when the name equals CommonValues.UnknownName, then the licence-dependent value
				// text.
				string s = "";
				
				if(currentEv.Actuator != null && currentEv.Actuator.Name != CommonValues.UnknownName)
					s += TextResources.GetText(1129, "Fahrer: {0}", currentEv.Actuator.Name);
				
				if(currentEv.EventSource != null && currentEv.EventSource.Name != CommonValues.UnknownName)
					s += "  " + TextResources.GetText(1130, "Fhz: {0}", currentEv.EventSourceName); 
				
				s += "  " + SubtypeValueText(currentEv);
				
				// Line breaks are turned into spaces so the comment stays on a single line in the
				// graphic.
				retVal = s.Replace("\n" ," ");
			}
			return retVal;
		}
		/// <summary>
		/// Vehicle view names the driver unless the actuator identity is a dummy; driver view names
		/// the vehicle unless the source identity is a dummy. The border-crossing and communication
		/// add-on branches use it.
		/// </summary>
		private static string GetDriverVehicleText (Event currentEv, bool isVehicleView)
		{
			string retVal = "";
			if(isVehicleView)
			{
				if(currentEv != null && !currentEv.ActuatorIdentity.IsThisDummy())
					retVal = TextResources.GetText(1129, "Fahrer: {0}", currentEv.ActuatorIdentity.Name);
			}
			else
			{
				if(!currentEv.EventsourceIdentity.IsThisDummy())
					retVal = TextResources.GetText(1130, "Fhz: {0}", currentEv.EventSourceName); 
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns null for null rules, when no matching period or rest is found, or when the
		/// computed end falls outside the day. Period starts are compared with day directly, while
		/// rests are matched against the period start after ToUtctime, and the rest end goes
		/// through ToDisplaytime. So periods and day are treated as display time and rests as UTC.
		/// </summary>
		public static DayRestEnd ComputeResttime(DriverInfringementRules rules, DateTime day, TimeZoneInfo timeZoneInfo){
			if(rules == null)
				return null;

			// FindLast takes the last period in list order whose start lies in the 30 hours up to
			// and including day.
			var previousPeriod = rules.Periods.FindLast(f=>f.Start <= day && f.Start >= day.AddHours(-30.00));//shorted than 30hours/20period
			if(previousPeriod != null)
			{
			    // Find takes the first rest in list order that starts after the chosen period's
			    // start.
			    var nextResting = rules.Rests.Find(f=>f.Start > previousPeriod.Start.ToUtctime(false, timeZoneInfo));//the next resting is usually the right one
			    if(nextResting != null)
				{
				   	DateTime sepEndTime = nextResting.End.ToDisplaytime(false, timeZoneInfo);
				    // The end is the earlier of the rest's own end and the period start plus
				    // PeriodDuration hours. For example, a period starting 18 hours before day
				    // with PeriodDuration 24 gives 6 hours into day; a rest ending 9 hours into
				    // day loses, so 6 hours is used.
				    DateTime endWithPeriod = previousPeriod.Start.AddHours(nextResting.PeriodDuration);
				    DateTime periodOfDay = sepEndTime < endWithPeriod ? sepEndTime:endWithPeriod;
				    // The end must fall after the day's start and no later than one day later; an
				    // end exactly at day's start is excluded, and one exactly at the next midnight
				    // is accepted.
				    if(periodOfDay > day && periodOfDay <= day.AddDays(1))
				        return new DayRestEnd{
							End = periodOfDay,
						    Duration= nextResting.NettoInRangeDuration,
                            PeriodDuration = nextResting.PeriodDuration
						}	;
			    }
			}
				
			return null;
		}
	}
}
