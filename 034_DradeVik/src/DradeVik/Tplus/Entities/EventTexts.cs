using DradeVik.Resources;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Turns tachograph event and fault codes and record purposes into display texts via
	/// TextResources. Unmapped values fall back to a generic text or an empty one.
	/// </summary>
	public static class EventTexts
	{
		/// <summary>
		/// Returns the readable text for an event or fault code, followed by its code in hex, for
		/// example "Allgemein: Zeitüberlappung [0x..]".
		/// </summary>
		public static string EventFaultText(EventFaultType faultNumber)
		{
			// Each case pairs a resource id with a German fallback text. The fallback is passed so
			// a text still shows when the id has no entry, and the ids must stay in step with the
			// resource tables.
			string s = faultNumber switch
			{
				EventFaultType.NoFurtherDetails => TextResources.GetText(2946, "Allgemein: Keine weiteren Angaben"),
				EventFaultType.CardInsertionWhileDriving => TextResources.GetText(2947, "Allgemein: Einstecken einer ungültigen Karte"),
				EventFaultType.CardInsertionWithCardOutOfScope => TextResources.GetText(2948, "Allgemein: Kartenkonflikt"),
				EventFaultType.OverlapOfCardTime => TextResources.GetText(2949, "Allgemein: Zeitüberlappung"),
				EventFaultType.DrivingWithoutAppropriateCard => TextResources.GetText(2950, "Allgemein: Lenken ohne geeignete Karte"),
				EventFaultType.CardInsertionWhileDriving2 => TextResources.GetText(2951, "Allgemein: Einstecken der Karte während des Lenkens"),
				EventFaultType.LastCardSessionNotCorrectlyClosed => TextResources.GetText(2952, "Allgemein: Letzter Vorgang nicht korrekt abgeschlossen"),
				EventFaultType.OverSpeeding => TextResources.GetText(2953, "Allgemein: Geschwindigkeitsüberschreitung"),
				EventFaultType.PowerSupplyInterruption => TextResources.GetText(2954, "Allgemein: Unterbrechung der Stromversorgung"),
				EventFaultType.DataDistanceAndSpeeds => TextResources.GetText(2955, "Allgemein: Datenfehler Weg und Geschwindigkeit"),
				EventFaultType.DataConflictVehicleMotion => TextResources.GetText(5573, "Allgemein: Datenkonflikt Fahrzeugbewegung"),
				EventFaultType.GNSTimeConflicitVsVUTime => TextResources.GetText(8395, "Allgemein: Zeitkonflikt GNS vs Fahrzeugzeit"),
				EventFaultType.CommunicationErrorTelematicDevice => TextResources.GetText(8396, "Allgemein: Kommunikationsfehler mit der Fernkommunikationsausrüstung"),
				EventFaultType.MissOfGNSSReceiverPositionData => TextResources.GetText(8397, "Allgemein: Fehlende Positionsdaten des GNSS-Empfängers"),
				EventFaultType.GNSSReceiverCommunicationIssue => TextResources.GetText(8398, "Allgemein: Kommunikationsfehler mit der externen GNSS-Ausrüstung"),
				EventFaultType.GNSSAnomaly => TextResources.GetText(9062, "Allgemein: GNSS-Anomalie"),
				EventFaultType.NoFurtherDetails2 => TextResources.GetText(2956, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Keine weitere Angaben"),
				EventFaultType.FailedAuthenticationVuDM => TextResources.GetText(2957, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Fehlgeschlagene Authentisierung des Weg- und/oder Geschwindigkeitsgebers"),
				EventFaultType.AuthenticationFaultCardTC => TextResources.GetText(2958, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Authentisierungsfehler der Kontrollgerätkarte"),
				EventFaultType.UnauthorizedVuDM => TextResources.GetText(2959, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Unbefugte Veränderung des Weg- und/oder Geschwindigkeitsgebers"),
				EventFaultType.IntegrityVeryfingCD => TextResources.GetText(2960, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Integritätsfehler der Kartendateneingabedaten"),
				EventFaultType.IntegrityVeryfingSavedData => TextResources.GetText(2961, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Integritätsfehler der gespeicherten Benutzerdaten"),
				EventFaultType.InternalVUTransferError => TextResources.GetText(2962, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Interner Datenübertragungsfehler"),
				EventFaultType.UnlawfulAccessToVU => TextResources.GetText(2963, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Unberechtigtes Öffnen des Gehäuses"),
				EventFaultType.HardwareManipulationVU => TextResources.GetText(2964, "Sicherheitsverletztende Versuche an der Fahrzeugeinheit: Hardwaremanipulation"),
				EventFaultType.TampigDetectionEmbded => TextResources.GetText(8399, "Manipulationserkennung beim GNSS"),
				EventFaultType.AuthenticationErrorGNSSReceiver => TextResources.GetText(8400, "Authentisierungsfehler der externen GNSS-Ausrüstung"),
				EventFaultType.ExpiryCertificatGNSSReceiver => TextResources.GetText(8401, "Abgelaufenes Zertifikat der externen GNSS-Ausrüstung"),
				EventFaultType.ExpiryCertificatGNSSReceiver2 => TextResources.GetText(8401, "Abgelaufenes Zertifikat der externen GNSS-Ausrüstung"),
				EventFaultType.NoFurtherDetails3 => TextResources.GetText(2965, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Keine weitere Angaben"),
				EventFaultType.FailedAuthenitcationOfMovementSensor => TextResources.GetText(2966, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Fehlgeschlagene Authentisierung"),
				EventFaultType.DistanceSaveIntegrityError => TextResources.GetText(2967, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Integritätsfehler der Speicherdaten"),
				EventFaultType.InternalMDTransferError => TextResources.GetText(2968, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Interner Datenübertragungsfehler"),
				EventFaultType.UnlawfulAccess => TextResources.GetText(2969, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Unberechtigtes Öffnen des Gehäuses"),
				EventFaultType.HardwareManipulationMD => TextResources.GetText(2970, "Sicherheitsverletzende Versuche Weg- und/oder Geschwindigkeitsgeber: Hardwaremanipulation"),
				EventFaultType.NoFurtherDetails4 => TextResources.GetText(2971, "Störungen Kontrollgerät: Keine weitere Angaben"),
				EventFaultType.FEInternalFaultCondition => TextResources.GetText(2972, "Störungen Kontrollgerät: FE-interne Störung"),
				EventFaultType.PrinterFaultsVU => TextResources.GetText(2973, "Störungen Kontrollgerät: Druckerstörung"),
				EventFaultType.DisplayFaultVU => TextResources.GetText(2974, "Störungen Kontrollgerät: Anzeigestörung"),
				EventFaultType.DownloadingFaultVU => TextResources.GetText(2975, "Störungen Kontrollgerät: Störung beim Herunterladen"),
				EventFaultType.SensorFault => TextResources.GetText(2976, "Störungen Kontrollgerät: Sensorstörung"),
				EventFaultType.IntGNSSReceiver => TextResources.GetText(8402, "Interner GNSS-Empfänger"),
				EventFaultType.ExternalGNSS => TextResources.GetText(8403, "Externe GNSS-Ausrüstung"),
				EventFaultType.TelematicDevice => TextResources.GetText(8404, "Fernkommunikationsausrüstung"),
				EventFaultType.IntelligentSystemInterface => TextResources.GetText(8405, "ITS-Schnittstelle"),
				EventFaultType.SensorInternalFault => TextResources.GetText(9063, "Interner Sensorfehler"),
				EventFaultType.NoFurtherDetails5 => TextResources.GetText(2977, "Kartenstörungen: Keine weitere Angaben"),
				EventFaultType.NoFurtherDetails6 => TextResources.GetText(6715, "Störungen Kontrollgerät: Das zusätzliche unabhängige Bewegungssignal fehlt"),
				_ => TextResources.GetText(5882, "Nicht bekanntes Ereignis Nummer {0} von der Fahrzeugeinheit", faultNumber),
			};
			// The hex suffix is always appended, even for unknown codes. The cast to byte keeps
			// only the low eight bits, so a code of 0x1A prints as "[0x1A]" and a value above 255
			// would show truncated.
			return s + string.Format(" [0x{0:X2}]", (byte)faultNumber);
		}

		/// <summary>
		/// Short label for why a record was stored, meant for narrow columns. EventPurposeText
		/// gives the longer sentence form for the same values.
		/// </summary>
		public static string EventPurposeShortText(EventFaultRecordPurpose number)
		{
			// An unknown purpose yields resource 0 with an empty fallback, so callers can get an
			// empty label instead of an exception.
			return number switch
			{
				EventFaultRecordPurpose.ActiveOrContinuing => TextResources.GetText(3956, "Aktiv oder noch Andauernd"),
				EventFaultRecordPurpose.LastTen => TextResources.GetText(3957, "Eines der jüngsten 10"),
				EventFaultRecordPurpose.LongestFive => TextResources.GetText(3958, "Eines der längsten 5 seit 365 Tagen"),
				EventFaultRecordPurpose.MostSeriousFive => TextResources.GetText(3959, "Eines der 5 schwerwiegendsten seit 365 Tagen"),
				EventFaultRecordPurpose.FirstAfterLastCalibration => TextResources.GetText(3960, "Erstes nach der letzten Kalibrierung"),
				EventFaultRecordPurpose.LastOfTheLast => TextResources.GetText(3961, "Letztes der letzten 10 Tage"),
				EventFaultRecordPurpose.LongestOfTheLast => TextResources.GetText(3962, "Längstes der letzten 10 Tage"),
				EventFaultRecordPurpose.MostSeriousOfLastTen => TextResources.GetText(3963, "Schwerwiegendstes der letzten 10"),
				_ => TextResources.GetText(0, ""),
			};
		}

		/// <summary>
		/// Long wording of the record purpose, written to complete a sentence (lower-case start).
		/// It is kept in the same case order as EventPurposeShortText.
		/// </summary>
		public static string EventPurposeText(EventFaultRecordPurpose number)
		{
			return number switch
			{
				EventFaultRecordPurpose.ActiveOrContinuing => TextResources.GetText(3964, "ein aktives Ereignis oder eine andauernde Störung"),
				EventFaultRecordPurpose.LastTen => TextResources.GetText(3965, "eines der 10 jüngsten Ereignisse oder Störungen"),
				EventFaultRecordPurpose.LongestFive => TextResources.GetText(3966, "eines der 5 längsten Ereignisse in den letzten 365 Tagen"),
				EventFaultRecordPurpose.MostSeriousFive => TextResources.GetText(3967, "eines der 5 schwerwiegendsten Ereignisse in den letzten 365 Tagen"),
				EventFaultRecordPurpose.FirstAfterLastCalibration => TextResources.GetText(3968, "das erste Ereignis oder die erste Störung nach der letzten Kalibrierung"),
				EventFaultRecordPurpose.LastOfTheLast => TextResources.GetText(3969, "das letzte Ereignis an einem der letzten 10 Tage des Auftretens"),
				EventFaultRecordPurpose.LongestOfTheLast => TextResources.GetText(3970, "das längste Ereignis an einem der letzten 10 Tage des Auftretens"),
				EventFaultRecordPurpose.MostSeriousOfLastTen => TextResources.GetText(3971, "das schwerwiegendste Ereignis an einen der letzten 10 Tage des Auftretens"),
				_ => TextResources.GetText(0, ""),
			};
		}
	}
}
