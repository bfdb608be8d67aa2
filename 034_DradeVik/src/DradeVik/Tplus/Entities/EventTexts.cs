/*
 * Turns tachograph event and fault codes, and the purpose codes of their records, into display
 * text. Every case hands TextResources.GetText a numeric text id together with a German string, so
 * the wording shown comes from that resource lookup. The fault text also gets its raw code
 * appended in hexadecimal. The two purpose methods give short or long phrasing for the same eight
 * purposes. The class holds no state, so the methods can be called in any order.
 */
using DradeVik.Resources;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Static and stateless: each call does its own lookup, and nothing is cached here.
	/// </summary>
	public static class EventTexts
	{
		/// <summary>
		/// Picks one text per known fault type and then adds the numeric code, so two codes that
		/// share a text can still be told apart in the output. Most strings carry a German group
		/// prefix: general events, vehicle-unit security breach attempts, sensor security breach
		/// attempts, vehicle-unit faults and card faults.
		/// </summary>
		public static string EventFaultText(EventFaultType faultNumber)
		{
			// Several Reserved_for_future_use members get real wording here, about GNSS, remote
			// communication and related equipment, rather than a reserved label. Values with no
			// case fall to id 5882, whose string holds a {0} placeholder and is passed faultNumber
			// as an extra argument.
			string s = faultNumber switch
			{
				EventFaultType.General_events_no_details => TextResources.GetText(2946, "Allgemein: Keine weiteren Angaben"),
				EventFaultType.Insertion_of_a_non_valid_card => TextResources.GetText(2947, "Allgemein: Einstecken einer ungültigen Karte"),
				EventFaultType.Card_conflict => TextResources.GetText(2948, "Allgemein: Kartenkonflikt"),
				EventFaultType.Time_overlap => TextResources.GetText(2949, "Allgemein: Zeitüberlappung"),
				EventFaultType.Driving_without_an_appropriate_card => TextResources.GetText(2950, "Allgemein: Lenken ohne geeignete Karte"),
				EventFaultType.Card_insertion_while_driving => TextResources.GetText(2951, "Allgemein: Einstecken der Karte während des Lenkens"),
				EventFaultType.Last_card_session_not_correctly_closed => TextResources.GetText(2952, "Allgemein: Letzter Vorgang nicht korrekt abgeschlossen"),
				EventFaultType.Over_speeding => TextResources.GetText(2953, "Allgemein: Geschwindigkeitsüberschreitung"),
				EventFaultType.Power_supply_interruption => TextResources.GetText(2954, "Allgemein: Unterbrechung der Stromversorgung"),
				EventFaultType.Motion_data_error => TextResources.GetText(2955, "Allgemein: Datenfehler Weg und Geschwindigkeit"),
				EventFaultType.Reserved_for_future_use_0A => TextResources.GetText(5573, "Allgemein: Datenkonflikt Fahrzeugbewegung"),
				EventFaultType.Reserved_for_future_use_0B => TextResources.GetText(8395, "Allgemein: Zeitkonflikt GNS vs Fahrzeugzeit"),
				EventFaultType.Reserved_for_future_use_0C => TextResources.GetText(8396, "Allgemein: Kommunikationsfehler mit der Fernkommunikationsausrüstung"),
				EventFaultType.Reserved_for_future_use_0D => TextResources.GetText(8397, "Allgemein: Fehlende Positionsdaten des GNSS-Empfängers"),
				EventFaultType.Reserved_for_future_use_0E => TextResources.GetText(8398, "Allgemein: Kommunikationsfehler mit der externen GNSS-Ausrüstung"),
				EventFaultType.Reserved_for_future_use_0F => TextResources.GetText(9062, "Allgemein: GNSS-Anomalie"),
				EventFaultType.Vehicle_unit_related_security_breach_attempt_events_No_further_details => TextResources.GetText(2956, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Keine weitere Angaben"),
				EventFaultType.Motion_sensor_authentication_failure => TextResources.GetText(2957, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Fehlgeschlagene Authentisierung des Weg- und/oder Geschwindigkeitsgebers"),
				EventFaultType.Tachograph_card_authentication_failure => TextResources.GetText(2958, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Authentisierungsfehler der Kontrollgerätkarte"),
				EventFaultType.Unauthorised_change_of_motion_sensor => TextResources.GetText(2959, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Unbefugte Veränderung des Weg- und/oder Geschwindigkeitsgebers"),
				EventFaultType.Card_data_input_integrity_error => TextResources.GetText(2960, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Integritätsfehler der Kartendateneingabedaten"),
				EventFaultType.Stored_user_data_integrity_error => TextResources.GetText(2961, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Integritätsfehler der gespeicherten Benutzerdaten"),
				EventFaultType.Internal_data_transfer_error => TextResources.GetText(2962, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Interner Datenübertragungsfehler"),
				EventFaultType.Unauthorised_case_opening => TextResources.GetText(2963, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Unberechtigtes Öffnen des Gehäuses"),
				EventFaultType.Hardware_sabotage => TextResources.GetText(2964, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Hardwaremanipulation"),
				EventFaultType.Reserved_for_future_use_19 => TextResources.GetText(8399, "Manipulationserkennung beim GNSS"),
				EventFaultType.Reserved_for_future_use_1A => TextResources.GetText(8400, "Authentisierungsfehler der externen GNSS-Ausrüstung"),
				EventFaultType.Reserved_for_future_use_1B => TextResources.GetText(8401, "Abgelaufenes Zertifikat der externen GNSS-Ausrüstung"),
				EventFaultType.Reserved_for_future_use_1C => TextResources.GetText(8401, "Abgelaufenes Zertifikat der externen GNSS-Ausrüstung"),
				EventFaultType.Sensor_related_security_breach_attempt_events_no_further_details => TextResources.GetText(2965, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Keine weitere Angaben"),
				EventFaultType.Sensor_authentication_failure => TextResources.GetText(2966, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Fehlgeschlagene Authentisierung"),
				EventFaultType.Sensor_stored_data_integrity_error => TextResources.GetText(2967, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Integritätsfehler der Speicherdaten"),
				EventFaultType.Sensor_Internal_data_transfer_error => TextResources.GetText(2968, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Interner Datenübertragungsfehler"),
				EventFaultType.Sensor_unauthorised_case_opening => TextResources.GetText(2969, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Unberechtigtes Öffnen des Gehäuses"),
				EventFaultType.Sensor_hardware_sabotage => TextResources.GetText(2970, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Hardwaremanipulation"),
				EventFaultType.VU_faults_no_further_details => TextResources.GetText(2971, "Störungen Kontrollgerät: Keine weitere Angaben"),
				EventFaultType.VU_internal_fault => TextResources.GetText(2972, "Störungen Kontrollgerät: FE-interne Störung"),
				EventFaultType.VU_printer_fault => TextResources.GetText(2973, "Störungen Kontrollgerät: Druckerstörung"),
				EventFaultType.VU_display_fault => TextResources.GetText(2974, "Störungen Kontrollgerät: Anzeigestörung"),
				EventFaultType.VU_downloading_fault => TextResources.GetText(2975, "Störungen Kontrollgerät: Störung beim Herunterladen"),
				EventFaultType.VU_Sensor_fault => TextResources.GetText(2976, "Störungen Kontrollgerät: Sensorstörung"),
				EventFaultType.Reserved_for_future_use_36 => TextResources.GetText(8402, "Interner GNSS-Empfänger"),
				EventFaultType.Reserved_for_future_use_37 => TextResources.GetText(8403, "Externe GNSS-Ausrüstung"),
				EventFaultType.Reserved_for_future_use_38 => TextResources.GetText(8404, "Fernkommunikationsausrüstung"),
				EventFaultType.Reserved_for_future_use_39 => TextResources.GetText(8405, "ITS-Schnittstelle"),
				EventFaultType.Reserved_for_future_use_3A => TextResources.GetText(9063, "Interner Sensorfehler"),
				EventFaultType.Card_faults_no_further_details => TextResources.GetText(2977, "Kartenstörungen: Keine weitere Angaben"),
				EventFaultType.Reserved_for_future_use_3B => TextResources.GetText(6715, "Störungen Kontrollgerät: Das zusätzliche unabhängige Bewegungssignal fehlt"),
				_ => TextResources.GetText(5882, "Nicht bekanntes Ereignis Nummer {0} von der Fahrzeugeinheit", faultNumber),
			};
			// The byte cast and X2 format give two uppercase, zero-padded hex digits: a fault
			// value of 10 yields " [0x0A]" and 59 yields " [0x3B]". The suffix is added after
			// every branch, the fallback included.
			return s + string.Format(" [0x{0:X2}]", (byte)faultNumber);
		}

		/// <summary>
		/// Short labels for the record purpose, listed in the same order as EventPurposeText. Any
		/// value outside the eight listed purposes falls to the id-0 lookup, and unlike the fault
		/// text no code is appended.
		/// </summary>
		public static string EventPurposeShortText(EventFaultRecordPurpose number)
		{
			return number switch
			{
				EventFaultRecordPurpose.An_active_or_on_going_event_or_fault => TextResources.GetText(3956, "Aktiv oder noch Andauernd"),
				EventFaultRecordPurpose.One_of_the_10_most_recent_or_last_events_or_faults => TextResources.GetText(3957, "Eines der jüngsten 10"),
				EventFaultRecordPurpose.One_of_the_5_longest_events_over_the_last_365_days => TextResources.GetText(3958, "Eines der längsten 5 seit 365 Tagen"),
				EventFaultRecordPurpose.One_of_the_5_most_serious_events_over_the_last_365_days => TextResources.GetText(3959, "Eines der 5 schwerwiegendsten seit 365 Tagen"),
				EventFaultRecordPurpose.The_first_event_or_fault_having_occurred_after_the_last_calibration => TextResources.GetText(3960, "Erstes nach der letzten Kalibrierung"),
				EventFaultRecordPurpose.The_last_event_for_one_of_the_last_10_days_of_occurrence => TextResources.GetText(3961, "Letztes der letzten 10 Tage"),
				EventFaultRecordPurpose.The_longest_event_for_one_of_the_last_10_days_of_occurrence => TextResources.GetText(3962, "Längstes der letzten 10 Tage"),
				EventFaultRecordPurpose.The_most_serious_event_for_one_of_the_last_10_days_of_occurrence => TextResources.GetText(3963, "Schwerwiegendstes der letzten 10"),
				_ => TextResources.GetText(0, ""),
			};
		}

		/// <summary>
		/// Longer, sentence-style phrasing for the same eight purposes. When a purpose is added,
		/// keep its cases in step with EventPurposeShortText, because neither method reports an
		/// unmatched value except through the id-0 lookup.
		/// </summary>
		public static string EventPurposeText(EventFaultRecordPurpose number)
		{
			return number switch
			{
				EventFaultRecordPurpose.An_active_or_on_going_event_or_fault => TextResources.GetText(3964, "ein aktives Ereignis oder eine andauernde Störung"),
				EventFaultRecordPurpose.One_of_the_10_most_recent_or_last_events_or_faults => TextResources.GetText(3965, "eines der 10 jüngsten Ereignisse oder Störungen"),
				EventFaultRecordPurpose.One_of_the_5_longest_events_over_the_last_365_days => TextResources.GetText(3966, "eines der 5 längsten Ereignisse in den letzten 365 Tagen"),
				EventFaultRecordPurpose.One_of_the_5_most_serious_events_over_the_last_365_days => TextResources.GetText(3967, "eines der 5 schwerwiegendsten Ereignisse in den letzten 365 Tagen"),
				EventFaultRecordPurpose.The_first_event_or_fault_having_occurred_after_the_last_calibration => TextResources.GetText(3968, "das erste Ereignis oder die erste Störung nach der letzten Kalibrierung"),
				EventFaultRecordPurpose.The_last_event_for_one_of_the_last_10_days_of_occurrence => TextResources.GetText(3969, "das letzte Ereignis an einem der letzten 10 Tage des Auftretens"),
				EventFaultRecordPurpose.The_longest_event_for_one_of_the_last_10_days_of_occurrence => TextResources.GetText(3970, "das längste Ereignis an einem der letzten 10 Tage des Auftretens"),
				EventFaultRecordPurpose.The_most_serious_event_for_one_of_the_last_10_days_of_occurrence => TextResources.GetText(3971, "das schwerwiegendste Ereignis an einen der letzten 10 Tage des Auftretens"),
				_ => TextResources.GetText(0, ""),
			};
		}
	}
}
