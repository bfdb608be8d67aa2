using System;
using System.Collections;
using System.IO;
using TachoPlus.Properties;

namespace TachoPlus.Fleet.Tools.ExternalPrograms
{
	/// <summary>
	/// The external programs the user configured (ExternalConfig) in conf\externals.conf under the
	/// application data folder, one per line "type;path args;caption;db" (type 0: main menu, 1:
	/// extended menu; db 1: the database parameters are appended). Creating it reads the file anew.
	/// </summary>
	public class Externals
	{
		public enum MenuType
		{
			MAIN_MENU = 0,
			EXTENDED_MENU = 1
		}

		/// <summary>
		/// The valid programs of the file, as last read; null before the first read or without file.
		/// </summary>
		public static ArrayList ExternalCollection;

		/// <summary>
		/// Set when the configuration changed, so the menus that show the programs are built anew.
		/// </summary>
		public static bool ExternalsNeedUpdate;

		public Externals()
		{
			string configFile = Path.Combine(Path.Combine(FleetProperties.AppDataDir.FullName, "conf"), "externals.conf");
			if (!File.Exists(configFile))
			{
				ExternalCollection = null;
				return;
			}
			ArrayList externals = new ArrayList();
			foreach (string line in File.ReadAllLines(configFile))
			{
				if (line.StartsWith("#") || "".Equals(line))
					continue;
				ExternalProg prog = new ExternalProg(line, ';');
				if (prog.Valid)
					externals.Add(prog);
			}
			ExternalCollection = externals;
		}

		/// <summary>
		/// One line of the file. The path is the part of the second field up to ".exe", the
		/// arguments the rest of it.
		/// </summary>
		public class ExternalProg
		{
			public MenuType Type;
			public string ExecutablePath = "";
			public string Arguments = "";
			public string MenuCaption = "";
			public bool WithDBParameters;
			public bool Valid;

			public ExternalProg(string line, char separator)
			{
				string[] fields = line.Split(separator);
				if (fields.Length < 4)
					return;
				Type = fields[0].Trim() == "0" ? MenuType.MAIN_MENU : MenuType.EXTENDED_MENU;
				string command = fields[1].Trim();
				int end = command.ToLower().IndexOf(".exe");
				ExecutablePath = end < 0 ? command : command.Substring(0, end + 4);
				Arguments = end < 0 ? "" : command.Substring(end + 4).Trim();
				MenuCaption = fields[2];
				WithDBParameters = fields[3].Trim() == "1";
				Valid = end >= 0 && File.Exists(ExecutablePath);
			}
		}
	}
}
