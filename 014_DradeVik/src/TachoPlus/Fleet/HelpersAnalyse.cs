/*
 * Static helpers that work on an EventsCollection through its Filter and its cursor (MoveFirst,
 * GetActual, GetNext, GetPrevious, Remove). FindNearest swaps in the widest driver filter, finds
 * the event closest to a local time, then puts the caller's filter back. RemoveBetween narrows the
 * collection with SetFilter and UTC date bounds, then walks the cursor and deletes entries. It
 * leaves that filter and those bounds set on the collection. The internal properties each build a
 * new Activity filter over a different set of subtypes on every read.
 */
using System;
using System.Windows.Forms;

using DradeVik;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Collections;
using Microsoft.Win32;
namespace TachoPlus.Fleet {
	/// <summary>
	/// Analyse und Filterfunktionen
	/// </summary>
	public class HelpersAnalyse {
		/// <summary>
		/// Findet denjenigen Zeitpunkt, in dem ein Eintrag am nächsten am genommenen
		/// Ist unabhängig von den angewendeten Filtern
		/// </summary>
		/// <param name="anfang">DateTime</param>
		/// <param name="events">EventsCollection</param>
		/// <returns>DateTime</returns>
		public static DateTime FindNearest(DateTime anfang, EventsCollection events) {
			// This is returned unchanged when no event can be reached.
			DateTime dt = DateTime.MinValue;
			// The caller's filter is saved here and restored before the return. The cursor
			// position is not restored.
			EventsCollectionFilter oldFilter = events.Filter;
			events.Filter = HelpersAnalyse.EventsFilterDriverAll;

			// Collection times are UTC and the argument is local, so it is converted for
			// positioning; results are converted back to local.
			events.MoveFirst(anfang.ToUniversalTime());
			DradeVik.Tplus.Entities.Event eve = events.GetActual();
			// When no current event exists after positioning, the result falls back to the entry
			// reached by MoveLast and then GetPrevious.
			if(eve == null) {
					events.MoveLast();
					eve = events.GetPrevious();
					if(eve != null) {
						dt = eve.DateTime.ToLocalTime();
					}
			}else{
				// ts is the distance from the wanted time to the current event, and ts2 (below) is
				// the distance back to the previous event. Example: wanted 10:00, current 10:05,
				// previous 09:50 gives ts=5 min and ts2=10 min, so the GetNext branch is taken.
				TimeSpan ts = eve.DateTime.ToLocalTime()-anfang;
				eve = events.GetPrevious();
				// With no previous entry, the first entry reached by MoveFirst and then GetNext is
				// used.
				if(eve == null) {
					events.MoveFirst();
					eve = events.GetNext();
					if(eve != null) {
						dt = eve.DateTime.ToLocalTime();
					}
				} else {
					TimeSpan ts2 = anfang - eve.DateTime.ToLocalTime();
					// On equal distances the entry that is current after GetPrevious wins.
					if(ts<ts2) {
						eve = events.GetNext();
					} else {
						eve = events.GetActual();
					}
					if(eve!=null) {
						dt = eve.DateTime.ToLocalTime();
					}
				}
			}
			events.Filter = oldFilter;
			return dt;
		}

		/// <summary>
		/// Entfernt Ereignisse zwischen den angegebenen Zeitpunkten
		/// </summary>
		/// <param name="anfang">Systemzeit in der Ortszeit</param>
		/// <param name="ende">Systemzeit in der Ortszeit</param>
		/// <param name="events">Ereignisse</param>
		public static void RemoveBetween(DateTime anfang, DateTime ende, EventsCollection events) {
			// Deletion works only on Activity entries of these subtypes.
			events.SetFilter(EventTypes.Activity, new EventSubtypes[]{EventSubtypes.driverCardOut,
																		  EventSubtypes.driverCardIn,
																		  EventSubtypes.wrongDriverCardIn,
																		  EventSubtypes.driverActive,
																		  EventSubtypes.noCardDriverCardIn,
																		  EventSubtypes.noCardDriverCardOut,
																		  EventSubtypes.noCardWrongDriverCardIn});
			// The bounds are written in UTC before Sort, so the sort and the walk work on the
			// narrowed range.
			events._fromDate = anfang.ToUniversalTime();
			events._toDate   = ende.ToUniversalTime();
			events.Sort();
			events.MoveFirst();
			events.GetNext();

			// Entries at exactly the end time stop the loop and are kept.
			while(events.GetActual()!=null && events.GetActual().DateTime<(ende.ToUniversalTime())) {
				// An entry stamped exactly at the start time is kept and skipped.
				if(events.GetActual().DateTime!=anfang.ToUniversalTime()) {
					// Anything that is neither a driver-card nor a co-driver entry is removed. The
					// loop does not advance after Remove, so it reads the current entry again.
					if(events.GetActual().EventType!=EventTypes.DriverCard && 
						events.GetActual().EventType!=EventTypes.Beifahrer) 
					{
						events.Remove();
					} else {
						if(events.GetActual().EventType==EventTypes.DriverCard) {
							// Matches a UTC time of exactly midnight through an invariant
							// HH:mm:ss string of the entry's time.
							if(events.GetActual().DateTime.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).EndsWith("00:00:00")) {
							if(	events.GetActual().EventSubType == EventSubtypes.noCardDriverCardIn ||
								events.GetActual().EventSubType == EventSubtypes.noCardDriverCardOut ||
								events.GetActual().EventSubType == EventSubtypes.noCardWrongDriverCardIn ||
								events.GetActual().EventSubType == EventSubtypes.noCardDriverActive) {
								// continue skips the GetNext below, as with the other Remove.
								events.Remove();
								continue;
							}
							}
						}
						// Only kept entries advance the cursor.
						events.GetNext();
					}
				} else {
					events.GetNext();
				}
			}
		}

		/// <summary>
		/// First-driver card-in, card-out, wrong-card and active subtypes only.
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverSingle {
			get {
				EventSubtypes[] types = { 
											EventSubtypes.driverCardIn,
											EventSubtypes.driverCardOut,
											EventSubtypes.wrongDriverCardIn,
											EventSubtypes.driverActive
											};
				return new EventsCollectionFilter(EventTypes.Activity, types);
			}
		}

		/// <summary>
		/// EventsFilterDriverWithNocard
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverWithNocard {
			// The single-driver set plus its four no-card counterparts.
			get {
				EventSubtypes[] types = { 
											EventSubtypes.driverCardIn,
											EventSubtypes.driverCardOut,
											EventSubtypes.wrongDriverCardIn,
											EventSubtypes.driverActive,
											EventSubtypes.noCardDriverCardIn,
											EventSubtypes.noCardDriverCardOut,
											EventSubtypes.noCardWrongDriverCardIn,
											EventSubtypes.noCardDriverActive
											};
				return new EventsCollectionFilter(EventTypes.Activity, types);
			}
		}

		/// <summary>
		/// EventsFilterDriverSingleWithManual
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverSingleWithManual {
			// The single-driver set plus the four manual entry subtypes.
			get {
				EventSubtypes[] types = { 
											EventSubtypes.driverCardIn,
											EventSubtypes.driverCardOut,
											EventSubtypes.wrongDriverCardIn,
											EventSubtypes.driverActive,
											EventSubtypes.manualDriverCardIn,
											EventSubtypes.manualDriverCardOut,
											EventSubtypes.manualWrongDriverCardIn,
											EventSubtypes.manualDriverActive
											};
				return new EventsCollectionFilter(EventTypes.Activity, types);
			}
		}

		/// <summary>
		/// EventsFilterDriverAll
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverAll {
			// Used by FindNearest. It covers both drivers, the no-card subtypes and the manual
			// entries.
			get {
				EventSubtypes[] types = { 
											EventSubtypes.driverCardIn,
											EventSubtypes.driverCardOut,
											EventSubtypes.wrongDriverCardIn,
											EventSubtypes.driverActive,
											EventSubtypes.noCardDriverCardIn,
											EventSubtypes.noCardDriverCardOut,
											EventSubtypes.noCardWrongDriverCardIn,
											EventSubtypes.noCardDriverActive,
											EventSubtypes.driverCardIn2,
											EventSubtypes.driverCardOut2,
											EventSubtypes.wrongDriverCardIn2,
											EventSubtypes.driverActive2,
											EventSubtypes.noCardDriverCardIn,
											EventSubtypes.noCardDriverCardOut,
											EventSubtypes.noCardWrongDriverCardIn,
											EventSubtypes.noCardWrongDriverCardIn,
											// Manuelle
											EventSubtypes.manualDriverCardIn,
											EventSubtypes.manualDriverCardOut,
											EventSubtypes.manualWrongDriverCardIn,
											EventSubtypes.manualDriverActive
											};
				return new EventsCollectionFilter(EventTypes.Activity, types);
			}
		}
		/// <summary>
		/// EventsFilterDriverAllNoManual
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverAllNoManual {
			// Same idea as EventsFilterDriverAll, but without the manual entry subtypes.
			get {

				EventSubtypes[] types = { 
											EventSubtypes.driverActive,
											EventSubtypes.wrongDriverCardIn,
											EventSubtypes.driverCardIn,
											EventSubtypes.driverCardOut,
											EventSubtypes.noCardDriverCardIn,
											EventSubtypes.noCardDriverActive,
											EventSubtypes.noCardDriverCardOut,
											EventSubtypes.noCardWrongDriverCardIn,
											EventSubtypes.driverCardIn2,
											EventSubtypes.driverActive2,
											EventSubtypes.driverCardOut2,
											EventSubtypes.wrongDriverCardIn2,
											EventSubtypes.noCardDriverCardIn,
											EventSubtypes.noCardDriverCardOut,
											EventSubtypes.noCardWrongDriverCardIn,
											EventSubtypes.noCardWrongDriverCardIn
											};
				return new EventsCollectionFilter(EventTypes.Activity, types);
			}
		}

		/// <summary>
		/// EventsFilterDriverVisualizable
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverVisualizable {
			// The broadest set: driver, no-card, manual and second-driver subtypes, plus status
			// subtypes and the midnight and next-day registration start/end subtypes.
			get {

				EventSubtypes[] types = { 
											EventSubtypes.driverCardOut,
											EventSubtypes.driverCardIn,
											EventSubtypes.wrongDriverCardIn,
											EventSubtypes.driverActive,
											EventSubtypes.noCardDriverCardOut,
											EventSubtypes.noCardDriverCardIn,
											EventSubtypes.noCardWrongDriverCardIn,
											EventSubtypes.noCardDriverActive,
											EventSubtypes.manualDriverCardOut,
											EventSubtypes.manualDriverCardIn,
											EventSubtypes.manualWrongDriverCardIn,
											EventSubtypes.manualDriverActive,
											EventSubtypes.driverCardOut2,
											EventSubtypes.driverCardIn2,
											EventSubtypes.wrongDriverCardIn2,
											EventSubtypes.driverActive2,
											EventSubtypes.druck,
											EventSubtypes.keineKarte,
											EventSubtypes.nichtZugelassen,
											EventSubtypes.karteEntnehmen,
											EventSubtypes.bereit,
											EventSubtypes.karteEinlegen,

											EventSubtypes.MidnightRegStart,
											EventSubtypes.TomorowRegStart,
											EventSubtypes.MidnightRegEnd,
											EventSubtypes.TomorowRegEnd,
											EventSubtypes.driverManualWork,
											EventSubtypes.coDriverManualWork,
											EventSubtypes.restZeit
											};
				return new EventsCollectionFilter(EventTypes.Activity, types);
			}
		}
	}
}
