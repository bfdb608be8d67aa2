namespace TachoPlus.DbConfigLib
{
	/// <summary>
	/// Values are grouped in tens by topic. New codes belong in the reserved gaps of their group so
	/// existing values keep their meaning.
	/// </summary>
	public class ErrorCodes
	{
		public const int NO_ERROR								= 0;   // kein Fehler

		#region general codes
		public const int ERROR_GENERIC							= 1;   // generischer Fehler
		#endregion

		#region connection specific codes
		// 2 ... 19 reserved

		public const int SQL_SERVER_ISREMOTE					= 20;  // Meldung, dass der SQL-Server dezentral läuft, aber erlaubt ist
		public const int SQL_SERVER_ISLOCAL                     = 21;  // Meldung, dass der SQL-Server lokal läuft und erlaubt ist

		// 22 ... 29 reserved

		public const int SQL_SERVER_VERSION_LESS_OR_EQUAL_V2005	= 30;

		public const int SQL_SERVER_VERSION_GREATER_OR_EQUAL_V2008 = 31;

		public const int SQL_SERVER_VERSION_GREATER_OR_EQUAL_V2012 = 32;
		// 33 ... 39 reserved

		public const int DB_TMAPS_NOT_PRESENT					= 40;  // die Datenbank tmaps ist auf dem Server nicht vorhanden
		public const int DB_TMAPS_PRESENT_UP_TO_DATE			= 41;  // die Datenbank tmaps ist auf dem Server bereits vorhanden und auf dem protkkeneuesten Stand
		public const int DB_TMAPS_PRESENT_NEEDS_UPDATE			= 42;  // die Datenbank tmaps ist auf dem Server bereits vorhanden aber veraltet

		/// <summary>
		/// From 100 on the codes mark failures, while 20 to 42 report a detected state.
		/// </summary>
		public const int NO_SQL_CONNECTION						= 100; // es wurde keine Verbindung zum Datenbankmanagementsystem hergestellt. Prüfen Sie, ob das Datenbankmanagementsystem gestartet ist.
		public const int INVALID_SA_LOGIN						= 101; // die hinterlegten Zugangsdaten für Systemuesr SA konnten nicht verifiziert werden.
		public const int INVALID_LOGIN							= 110; // Benutzerame und/oder Passwort wurden nicht erkannt

		public const int SQL_SERVER_GENERIC_ERROR				= 1000;
		#endregion

		
	}
}
