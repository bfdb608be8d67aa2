using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.StoredProcedures;
using DradeVik.Tplus.Tima;
using DradeVik.Tplus.Utils;
using TachoPlus.DbConfigLib.DbCreator.Version2._9._10;
using TachoPlus.DbConfigLib.Maintenance;
using TachoPlus.DbConfigLib.Maintenance.StoredProcedures;
using TachoPlus.Properties;
using Tplus.Server;
using Tplus.Server.DBEntities.SqlLoaders;
using Tplus.Server.DbMaintenance;
using GaltaFen.DataContract.Enums;
using GaltaFen.DataContract.Message;
using ClrAssemblies = Tplus.Server.DbMaintenance.ClrAssemblies;
using Step = GaltaFen.DataContract.Message.Step;

namespace TachoPlus.DbUpgrader
{
	/// <summary>
	/// The step methods are private instance methods named DBUpdate_major_minor_build.
	/// GetLatestVersionInCode finds them by reflection, so the name is part of how they work.
	/// DBUpgrade only runs a step that it calls explicitly. Adding a step therefore needs both a
	/// correctly named method and a matching UpgradeToVersion call in DBUpgrade, placed in version
	/// order.
	/// </summary>
	public class UpgradeDb
	{
		/// <summary>
		/// Static, so one source is shared by every UpgradeDb instance. Abort cancels it, disposes
		/// it and installs a fresh one, so later callers start from an uncancelled source.
		/// </summary>
		private static CancellationTokenSource _cancelSource = new CancellationTokenSource();

		/// <summary>
		/// Used only by DBUpgrade, which hands it to UpdateStoredProcedures. There it reaches
		/// CreateMaintenanceProcedures as a connection string instead of the shared command.
		/// </summary>
		private readonly string _connectionString;

		private readonly long _userId;

		protected Log _log;

		/// <summary>
		/// UpgradeToVersion and DBUpgrade send their progress messages through SendEventInfo on
		/// this public field: one at the start of each executed step and one at each part of the
		/// finishing phase.
		/// </summary>
		public DbUgraderEvents Db_Upgrader_Events;

		/// <summary>
		/// Set by both GetCurrentDBVersion and LoadDBVersion from the current_ver column of the
		/// t_db_version row with the highest stamp.
		/// </summary>
		public Version Db_current_ver { get; private set; }

		/// <summary>
		/// Filled together with Db_current_ver from the compatible_ver column. LoadDBVersion
		/// reports Incompatible when this exceeds the requested target version.
		/// </summary>
		public Version Db_compatible_ver { get; private set; }

		/// <summary>
		/// Only LoadDBVersion sets this: it takes the requested version and forces its revision to
		/// 1, so 4.0.90 becomes 4.0.90.1.
		/// </summary>
		public Version Db_updateTo_ver { get; private set; }

		public UpgradeDb(string connectionString, long userId = 0L)
		{
			_connectionString = connectionString;
			_userId = userId;
			Db_Upgrader_Events = new DbUgraderEvents();
			_log = new Log(this);
		}

		/// <summary>
		/// Reads the t_db_version row with the highest stamp and stores both of its versions in the
		/// properties. Unlike LoadDBVersion, this query has no fallback row. The code therefore
		/// expects the table to exist and hold at least one row before it indexes
		/// Tables[0].Rows[0].
		/// </summary>
		public Version GetCurrentDBVersion(SqlConnection sqlc)
		{
			string cmdText = "\r\n\t\t\t\tIF\tEXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_db_version') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n\t\t\t\t\t select top 1 * from t_db_version order by stamp desc;\r\n\t\t\t";
			DataSet dataSet = new DataSet();
			// SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards,
			// so sqlc does not have to be open for this read.
			new SqlDataAdapter(cmdText, sqlc).Fill(dataSet, "vacation");
			// new Version(string) needs two to four dot-separated numeric parts. A stored "3.1.1"
			// gets revision -1 rather than 0, which matters for the comparisons in
			// UpgradeToVersion.
			Db_current_ver = new Version((string)dataSet.Tables[0].Rows[0]["current_ver"]);
			Db_compatible_ver = new Version((string)dataSet.Tables[0].Rows[0]["compatible_ver"]);
			return Db_current_ver;
		}

		/// <summary>
		/// Derives the newest version from method names alone, without calling any step. Example:
		/// DBUpdate_3_5_03 splits on '_' into four parts, and short.Parse("03") gives 3, so the
		/// method yields 3.5.3. The largest match wins, here DBUpdate_4_0_90, and the result is
		/// returned with revision 1, i.e. 4.0.90.1.
		/// </summary>
		public static Version GetLatestVersionInCode()
		{
			// NonPublic | Instance matches the private instance DBUpdate methods. A step declared
			// public or static would not be counted here.
			IEnumerable<MethodInfo> allMethods = ReflectionUtils.GetAllMethods(typeof(UpgradeDb), BindingFlags.Instance | BindingFlags.NonPublic);
			Version version = null;
			foreach (MethodInfo item in allMethods)
			{
				// A case-insensitive prefix test. Other private members such as
				// UpdateViewVBaseTree fail it and are skipped.
				if (!(item.Name.ToLower().StartsWith("dbupdate")))
				{
					continue;
				}
				string[] array = item.Name.Split('_');
				// A name with fewer than three parts after the prefix is ignored, and parts beyond
				// the fourth are never read. A non-numeric part, or one beyond the range of short,
				// makes short.Parse throw.
				if (array.Length >= 4)
				{
					Version version2 = new Version(short.Parse(array[1]), short.Parse(array[2]), short.Parse(array[3]));
					if (version == null || version2.CompareTo(version) > 0)
					{
						version = version2;
					}
				}
			}
			return new Version(version.Major, version.Minor, version.Build, 1);
		}

		/// <summary>
		/// Runs every pending step, then a finishing phase that executes on each call even when no
		/// step ran. current_ver decides which steps run. compatible_ver is written into every
		/// t_db_version row. updateTo_ver is recorded at the end unless the last step in code is
		/// newer. The method returns only when DBReloadAssembly gave the zero status, because any
		/// other status throws first.
		/// </summary>
		public ReloadAssemblyStatus DBUpgrade(SqlConnection sqlc, string assemblyFileBasepath, Version current_ver, Version updateTo_ver, Version compatible_ver, TplusServerDllVersion serverDllVersion)
		{
			Version version = compatible_ver;
			ReloadAssemblyStatus result;
			// Disposing the command at the end leaves sqlc to the caller. The connection must
			// already be open, since ExecuteNonQuery, unlike a data adapter, does not open it.
			using (SqlCommand sqlCommand = sqlc.CreateCommand())
			{
				// Each statement on the shared command may run for up to an hour. Steps such as
				// DBUpdate_3_1_9 and DBUpdate_3_1_38 update every row of large tables.
				sqlCommand.CommandTimeout = 3600;
				Version version2 = new Version(3, 1, 1, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_1);
				version2 = new Version(3, 1, 2, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_2);
				version2 = new Version(3, 1, 3, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_3);
				version2 = new Version(3, 1, 5, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_5);
				version2 = new Version(3, 1, 7, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_7);
				version2 = new Version(3, 1, 8, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_8);
				version2 = new Version(3, 1, 9, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_9);
				version2 = new Version(3, 1, 10, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_10);
				version2 = new Version(3, 1, 12, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_12);
				version2 = new Version(3, 1, 16, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_16);
				version2 = new Version(3, 1, 17, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_17);
				version2 = new Version(3, 1, 18, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_18);
				version2 = new Version(3, 1, 21, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_21);
				version2 = new Version(3, 1, 22, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_22);
				version2 = new Version(3, 1, 23, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_23);
				version2 = new Version(3, 1, 24, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_24);
				version2 = new Version(3, 1, 25, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_25);
				version2 = new Version(3, 1, 26, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_26);
				version2 = new Version(3, 1, 27, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_27);
				version2 = new Version(3, 1, 28, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_28);
				version2 = new Version(3, 1, 29, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_29);
				version2 = new Version(3, 1, 31, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_31);
				version2 = new Version(3, 1, 32, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_32);
				version2 = new Version(3, 1, 33, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_33);
				version2 = new Version(3, 1, 34, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_34);
				version2 = new Version(3, 1, 35, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_35);
				version2 = new Version(3, 1, 37, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_37);
				version2 = new Version(3, 1, 38, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_38);
				version2 = new Version(3, 1, 39, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_39);
				version2 = new Version(3, 1, 41, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_41);
				version2 = new Version(3, 1, 42, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_42);
				version2 = new Version(3, 1, 43, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_43);
				version2 = new Version(3, 1, 44, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_44);
				version2 = new Version(3, 1, 45, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_45);
				version2 = new Version(3, 1, 46, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_46);
				version2 = new Version(3, 1, 48, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_48);
				version2 = new Version(3, 1, 49, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_1_49);
				version2 = new Version(3, 3, 1, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_1);
				version2 = new Version(3, 3, 4, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_4);
				version2 = new Version(3, 3, 5, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_5);
				version2 = new Version(3, 3, 6, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_6);
				version2 = new Version(3, 3, 7, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_7);
				version2 = new Version(3, 3, 9, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_9);
				version2 = new Version(3, 3, 10, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_10);
				version2 = new Version(3, 3, 12, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_12);
				version2 = new Version(3, 3, 13, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_13);
				version2 = new Version(3, 3, 14, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_14);
				version2 = new Version(3, 3, 15, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_15);
				version2 = new Version(3, 3, 16, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_16);
				version2 = new Version(3, 3, 17, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_17);
				version2 = new Version(3, 3, 19, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_19);
				version2 = new Version(3, 3, 20, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_20);
				version2 = new Version(3, 3, 21, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_21);
				version2 = new Version(3, 3, 22, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_22);
				version2 = new Version(3, 3, 23, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_23);
				version2 = new Version(3, 3, 24, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_24);
				version2 = new Version(3, 3, 25, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_25);
				version2 = new Version(3, 3, 29, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_29);
				version2 = new Version(3, 3, 31, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_31);
				version2 = new Version(3, 3, 32, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_32);
				version2 = new Version(3, 3, 34, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_34);
				version2 = new Version(3, 3, 35, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_35);
				version2 = new Version(3, 3, 37, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_37);
				version2 = new Version(3, 3, 39, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_39);
				version2 = new Version(3, 3, 40, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_40);
				version2 = new Version(3, 3, 43, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_43);
				version2 = new Version(3, 3, 44, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_44);
				version2 = new Version(3, 3, 45, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_3_45);
				version2 = new Version(3, 5, 3, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_03);
				version2 = new Version(3, 5, 4, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_04);
				version2 = new Version(3, 5, 5, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_05);
				version2 = new Version(3, 5, 6, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_06);
				version2 = new Version(3, 5, 7, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_07);
				version2 = new Version(3, 5, 10, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_10);
				version2 = new Version(3, 5, 11, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_11);
				version2 = new Version(3, 5, 13, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_13);
				version2 = new Version(3, 5, 14, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_14);
				version2 = new Version(3, 5, 16, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_16);
				version2 = new Version(3, 5, 18, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_18);
				version2 = new Version(3, 5, 20, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_20);
				version2 = new Version(3, 5, 21, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_21);
				version2 = new Version(3, 5, 22, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_22);
				version2 = new Version(3, 5, 25, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_25);
				version2 = new Version(3, 5, 27, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_27);
				version2 = new Version(3, 5, 28, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_28);
				version2 = new Version(3, 5, 30, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_30);
				version2 = new Version(3, 5, 31, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_31);
				version2 = new Version(3, 5, 32, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_32);
				version2 = new Version(3, 5, 35, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_35);
				version2 = new Version(3, 5, 36, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_36);
				version2 = new Version(3, 5, 42, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_42);
				version2 = new Version(3, 5, 43, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_43);
				version2 = new Version(3, 5, 45, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_45);
				version2 = new Version(3, 5, 46, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_46);
				version2 = new Version(3, 5, 47, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_47);
				version2 = new Version(3, 5, 48, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_48);
				version2 = new Version(3, 5, 49, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_49);
				version2 = new Version(3, 5, 50, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_50);
				version2 = new Version(3, 5, 51, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_5_51);
				version2 = new Version(3, 7, 2, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_7_02);
				version2 = new Version(3, 7, 3, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_7_03);
				version2 = new Version(3, 7, 8, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_7_08);
				version2 = new Version(3, 7, 10, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_7_10);
				version2 = new Version(3, 7, 11, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_3_7_11);
				version2 = new Version(4, 0, 8, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_8);
				version2 = new Version(4, 0, 9, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_9);
				version2 = new Version(4, 0, 14, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_14);
				version2 = new Version(4, 0, 15, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_15);
				version2 = new Version(4, 0, 81, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_81);
				version2 = new Version(4, 0, 84, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_84);
				version2 = new Version(4, 0, 85, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_85);
				version2 = new Version(4, 0, 86, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_86);
				version2 = new Version(4, 0, 87, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_87);
				version2 = new Version(4, 0, 88, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_88);
				version2 = new Version(4, 0, 89, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_89);
				version2 = new Version(4, 0, 90, 0);
				UpgradeToVersion(current_ver, version2, version, sqlCommand, DBUpdate_4_0_90);
				sqlCommand.CommandTimeout = 3600;
				TachoMessage message = new TachoMessage
				{
					Version = version2,
					Message = TextResources.GetText(5160, "Sichten aktualiseren"),
					Step = Step.Start
				};
				Db_Upgrader_Events.SendEventInfo(message);
				// Called on every DBUpgrade, so the server assembly under assemblyFileBasepath is
				// reloaded for serverDllVersion even when no step was pending.
				result = ClrAssemblies.DBReloadAssembly(sqlCommand, assemblyFileBasepath, serverDllVersion);
				if (result != 0)
				{
					// Throws for any nonzero status. Views, triggers, procedures and the final
					// version row are then left untouched.
					HandleReloadAssemblyImpossibility(result);
				}
				else
				{
					message = new TachoMessage
					{
						Version = version2,
						Message = TextResources.GetText(6453, "Server Assembly aktualisieren"),
						Step = Step.Next
					};
					Db_Upgrader_Events.SendEventInfo(message);
				}
				// Views are rebuilt after all steps because their definitions select columns by
				// name that steps add, for example in DBUpdate_3_3_7, DBUpdate_3_5_45 and
				// DBUpdate_4_0_86. A view created before those columns existed would fail.
				UpdateViews(sqlCommand);
				// The trigger copies rows from v_base_tree_loader, so it is recreated only after
				// UpdateViews has rebuilt that view with its current column list.
				UpdateTriggers(sqlCommand);
				message = new TachoMessage
				{
					Version = version2,
					Message = TextResources.GetText(6545, "Gespeicherte Prozeduren aktualiseren"),
					Step = Step.Next
				};
				Db_Upgrader_Events.SendEventInfo(message);
				UpdateStoredProcedures(sqlCommand, _connectionString);
				if (version2 > updateTo_ver)
				{
					updateTo_ver = version2;
				}
				// CommitDBUpdate skips the insert when this version is already stored, so a
				// repeated DBUpgrade with the same target adds no duplicate row.
				CommitDBUpdate(sqlCommand, updateTo_ver, version);
			}
			return result;
		}

		/// <summary>
		/// Turns a failed reload status into an ApplicationException and never returns normally.
		/// The two listed statuses get a message text; any other value gets an empty message.
		/// </summary>
		private static void HandleReloadAssemblyImpossibility(ReloadAssemblyStatus reloadAssemblyStatus)
		{
			string message;
			switch (reloadAssemblyStatus)
			{
			case ReloadAssemblyStatus.DBNotSafeError:
				message = TextResources.GetText(0, "Die Berechtigung 'UNSAFE ASSEMBLY' fehlt auf den Datenbankbenutzer");
				break;
			case ReloadAssemblyStatus.ServerNoAssemblyFoundError:
				message = TextResources.GetText(5160, "Server Assembly nicht gefunden");
				break;
			default:
				message = "";
				break;
			}
			throw new ApplicationException(message);
		}

		public static void CommitDBUpdate(SqlCommand sqlCmd, Version ver, Version compatible_ver)
		{
			// The command is shared by every step and loader. Clearing removes any parameters an
			// earlier user of the command added, since this statement takes none.
			sqlCmd.Parameters.Clear();
			sqlCmd.CommandText = string.Format("\r\n\t\t\t\tinsert into t_db_version (current_ver,compatible_ver) select N'{0}',N'{1}' \r\n\t\t\t\t\twhere not exists (select * from t_db_version where current_ver = N'{0}')\r\n\t\t\t", ver, compatible_ver);
			sqlCmd.ExecuteNonQuery();
		}

		public void UpgradeToVersion(Version current_ver, Version version, Version lastCompatibleVersion, SqlCommand sqlCmd, Action<SqlCommand> upgradeAction)
		{
			if (current_ver.CompareTo(version) < 0)
			{
				TachoMessage message = new TachoMessage
				{
					Version = version,
					Message = "1",
					Step = Step.Start
				};
				Db_Upgrader_Events.SendEventInfo(message);
				// The null-conditional call lets a null action still record its version. Every
				// entry in DBUpgrade passes a method group, so there the action is never null.
				upgradeAction?.Invoke(sqlCmd);
				CommitDBUpdate(sqlCmd, version, lastCompatibleVersion);
			}
		}

		public DbUpgradeStatus LoadDBVersion(SqlConnection sqlc, Version updateToVersion)
		{
			Version serverVersion = null;
			// An optional appSettings key. When it is absent, serverVersion stays null and the
			// comparison further down evaluates false, so it cannot force NeedsUpdate. A malformed
			// value makes Version.Parse throw.
			string value = ConfigurationManager.AppSettings["DbVersion"];
			if (value != null)
			{
				serverVersion = Version.Parse(value);
			}
			// The fallback SELECT returns the same three columns as the normal case. The lock
			// check below still tests for the locked column, so a result without it is handled.
			string cmdText = "\r\n\t\t\t\tIF\tEXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_db_version') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n\t\t\t\t\tIF EXISTS (SELECT * FROM t_db_version)\r\n\t\t\t\t\t    select top 1 * from t_db_version order by stamp desc;\r\n                    ELSE\r\n                        select '1.20.0.0' as current_ver, '1.20.0.0' as compatible_ver, 0 as locked;\r\n\t\t\t\tELSE\r\n\t\t\t\t\tselect '1.20.0.0' as current_ver, '1.20.0.0' as compatible_ver, 0 as locked;\r\n\t\t\t";
			DataSet dataSet = new DataSet();
			new SqlDataAdapter(cmdText, sqlc).Fill(dataSet, "vacation");
			Db_current_ver = new Version((string)dataSet.Tables[0].Rows[0]["current_ver"]);
			Db_compatible_ver = new Version((string)dataSet.Tables[0].Rows[0]["compatible_ver"]);
			if (Db_compatible_ver.CompareTo(updateToVersion) > 0)
			{
				return DbUpgradeStatus.Incompatible;
			}
			// Revision 1 makes a database whose newest row came from a per-step commit (revision
			// 0) count as older. A database finished by DBUpgrade's final commit with this value
			// counts as current.
			Db_updateTo_ver = new Version(updateToVersion.Major, updateToVersion.Minor, updateToVersion.Build, 1);
			if (Db_current_ver.CompareTo(Db_updateTo_ver) < 0)
			{
				// The locked flag only blocks an upgrade that is actually pending. An up-to-date
				// locked database still reports UpToDate.
				if (dataSet.Tables[0].Columns.Contains("locked") && (int)dataSet.Tables[0].Rows[0]["locked"] > 0)
				{
					return DbUpgradeStatus.IsLocked;
				}
				return DbUpgradeStatus.NeedsUpdate;
			}
			if (serverVersion > Db_current_ver)
			{
				return DbUpgradeStatus.NeedsUpdate;
			}
			return DbUpgradeStatus.UpToDate;
		}

		/// <summary>
		/// Drops and recreates v_vehicles_tree and v_vehicles_base_tree. CREATE VIEW must be alone
		/// in its batch, so it runs through sp_executesql, and any quote inside the view text would
		/// need doubling for that N'...' literal. The first branch gives vehicles through their
		/// home group in v_groups_tree. The second adds groups linked through t_vehicle_group: user
		/// and path columns come from the linked group, inherited values from the home group's
		/// t_base_tree row.
		/// </summary>
		private void UpdateViewVVehiclesTree(SqlCommand sqlCmd)
		{
			// The inheritance rule: 0 on the vehicle (-1 for the salary columns) means unset, so
			// nullif turns it into NULL and coalesce falls back to the group's inherited value.
			// Example: a.law 0 with group inh_law 3 gives 3, while a.law 2 gives 2.
			// country_establishment has no nullif, so only NULL falls back. In the linked branch,
			// link_access is the link's access, or 0 when that is NULL.
			string cmdText = "\r\n\t\t\t\tif\tEXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_vehicles_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_vehicles_tree\r\n\t\t\t\t;\r\n\t\t\t\tEXEC sp_executesql @statement = N'CREATE VIEW v_vehicles_tree as\r\n\t\t\t\t\t   SELECT a.*,  \r\n\t\t\t\t\t\t\tb.ix_user,b.ix_group,b.fullpath,b.parentlist,\r\n\t\t\t\t\t\t\tb.link_access,\r\n\t\t\t\t\t\t\t-- case when a.stamp > coalesce(b.inh_stamp,0x0000000000000000) then a.stamp else b.inh_stamp end as inh_stamp, -- al041\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, --al037\r\n\t\t\t        -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, \r\n                    --\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.law, 0), b.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4, \r\n                            --country establishment priority for t_vehicles table\r\n                            coalesce(a.country_establishment, b.inh_country_establishment_vehicles) as inh_country_establishment_vehicle\r\n\t\t\t\t\t\tFROM t_vehicles AS a\r\n\t\t\t\t\t\t\tinner join v_groups_tree AS b on a.groupid = b.ix_group\r\n\t\t\t\t\tunion all\r\n\t\t\t\t\t   SELECT a.*,  \r\n\t\t\t\t\t\t\tc.ix_user,c.ix_group,c.fullpath,c.parentlist,\r\n\t\t\t\t\t\t\tcoalesce(vg.access,0) as link_access,\r\n\t\t\t\t\t\t\t-- case when a.stamp > coalesce(b.inh_stamp,0x0000000000000000) then a.stamp else b.inh_stamp end as inh_stamp, -- al041\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, --al037\r\n\t\t\t        -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, \r\n                    --\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.law, 0), b.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4, \r\n                            --country establishment priority for t_vehicles table\r\n                            coalesce(a.country_establishment, b.inh_country_establishment_vehicles) as inh_country_establishment_vehicle\r\n\t\t\t\t\t\tFROM t_vehicles AS a\r\n\t\t\t\t\t\t\tinner join t_base_tree AS b on a.groupid = b.ix_group\r\n\t\t\t\t\t\t\tinner join t_vehicle_group AS vg on a.ix_vehicle = vg.vehicleid\r\n\t\t\t\t\t\t\tinner join v_groups_tree AS c on vg.groupid = c.ix_group\r\n\t\t\t\t';\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// The base variant has no user or link columns. It gives one row per vehicle, with its
			// home group's inherited values taken directly from t_base_tree.
			cmdText = "\r\n\t\t\t\tif\tEXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_vehicles_base_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_vehicles_base_tree\r\n\t\t\t\t;\r\n\t\t\t\tEXEC sp_executesql @statement = N'CREATE VIEW v_vehicles_base_tree as\r\n\t\t\t\t\t   SELECT a.*,  \r\n\t\t\t\t\t\t\tb.ix_group,b.fullpath,b.parentlist,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, --al037\r\n\t\t\t        -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, \r\n                    --\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.law, 0), b.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4, \r\n                            --country establishment priority for t_vehicles table\r\n                            coalesce(a.country_establishment, b.inh_country_establishment_vehicles) as inh_country_establishment_vehicle\r\n\t\t\t\t\t\tFROM t_vehicles AS a\r\n\t\t\t\t\t\t\tinner join t_base_tree AS b on a.groupid = b.ix_group\r\n\t\t\t\t';\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// The left outer join keeps company cards whose groupid matches no row in v_groups_tree;
		/// they appear once with NULL user, group and inherited columns. Unlike drivers and
		/// vehicles, cards take the group's inherited values as they are, with no own override.
		/// </summary>
		private void UpdateViewVCompanyCardsTree(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n\t\t\t\tif\tEXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_company_cards_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_company_cards_tree\r\n\t\t\t\t;\r\n\t\t\t\tEXEC sp_executesql @statement = N'CREATE VIEW v_company_cards_tree as\r\n\t\t\t\t\t   SELECT a.*,  \r\n\t\t\t\t\t\t\tb.ix_user,b.ix_group,b.fullpath,b.parentlist,\r\n\t\t\t\t\t\t\tb.link_access,\r\n\t\t\t\t\t\t\tb.inh_lang, b.inh_law, \r\n\t\t\t\t\t\t\tb.inh_prop0, b.inh_prop1, b.inh_prop2, b.inh_prop3, b.inh_prop4\r\n\t\t\t\t\t\tFROM t_company_cards AS a\r\n\t\t\t\t\t\t\tleft outer join v_groups_tree AS b on a.groupid = b.ix_group\r\n\t\t\t\t';\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Recreates v_drivers_tree and v_drivers_base_tree. Both string.Format calls insert
		/// inhStampExpression as {0}. That text ends up inside the N'...' literal passed to
		/// sp_executesql, so it must not contain single quotes. Any braces added to the view text
		/// would need doubling for string.Format.
		/// </summary>
		private void UpdateViewVDriversTree(SqlCommand sqlCmd)
		{
			// Builds inh_stamp as the largest of three stamps: the effective tariff stamp, the
			// effective time-model stamp, and {2}, the newest t_drivers_to_update stamp whose
			// flag_reason has any bit in 0x0000FFF0. The effective tariff stamp is the driver's
			// own flag_reason 1 stamp when the driver has tariffmodel above 0 or that stamp beats
			// the group's inh_tariff_stamp; otherwise it is the group's. Time works alike with
			// flag_reason 2. Example: 0x..10, 0x..20 and 0x..15 give 0x..20.
			string inhStampExpression = string.Format("\r\n   \t\t\t\t\t\t\tcase when\r\n\t\t\t\t\t\t\t\tcase when\r\n\t\t\t\t\t\t\t\t\tcase when coalesce(a.tariffmodel, 0) > 0 or {0} > grp.inh_tariff_stamp then {0} else grp.inh_tariff_stamp end\r\n\t\t\t\t\t\t\t\t\t> case when coalesce(a.id_timamodel, 0) > 0 or {1} > grp.inh_tima_stamp then {1} else grp.inh_tima_stamp end\r\n\t\t\t\t\t\t\t\tthen\r\n\t\t\t\t\t\t\t\t\tcase when coalesce(a.tariffmodel, 0) > 0 or {0} > grp.inh_tariff_stamp then {0} else grp.inh_tariff_stamp end\r\n\t\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t\t\tcase when coalesce(a.id_timamodel, 0) > 0 or {1} > grp.inh_tima_stamp then {1} else grp.inh_tima_stamp end\r\n\t\t\t\t\t\t\t\tend\r\n\t\t\t\t\t\t\t\t> {2}\r\n\t\t\t\t\t\t\tthen\r\n\t\t\t\t\t\t\t\tcase when\r\n\t\t\t\t\t\t\t\t\tcase when coalesce(a.tariffmodel, 0) > 0 or {0} > grp.inh_tariff_stamp then {0} else grp.inh_tariff_stamp end\r\n\t\t\t\t\t\t\t\t\t> case when coalesce(a.id_timamodel, 0) > 0 or {1} > grp.inh_tima_stamp then {1} else grp.inh_tima_stamp end\r\n\t\t\t\t\t\t\t\tthen\r\n\t\t\t\t\t\t\t\t\tcase when coalesce(a.tariffmodel, 0) > 0 or {0} > grp.inh_tariff_stamp then {0} else grp.inh_tariff_stamp end\r\n\t\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t\t\tcase when coalesce(a.id_timamodel, 0) > 0 or {1} > grp.inh_tima_stamp then {1} else grp.inh_tima_stamp end\r\n\t\t\t\t\t\t\t\tend\r\n\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t\t{2}\r\n\t\t\t\t\t\t\tend\r\n\t\t\t\t\t\t\t\r\n            ", "coalesce((select h.stamp from t_drivers_to_update h where h.ix_driver = a.ix_driver and h.flag_reason = 1), 0x0000000000000000)", "coalesce((select h.stamp from t_drivers_to_update h where h.ix_driver = a.ix_driver and h.flag_reason = 2), 0x0000000000000000)", "coalesce((select max(h.stamp) from t_drivers_to_update h where h.ix_driver = a.ix_driver and h.flag_reason & 0x0000FFF0 > 0), 0x0000000000000000)");
			// The first branch gives home-group rows per user from v_groups_tree. The second adds
			// groups linked through t_driver_group, taking inherited values from the home group in
			// t_base_tree and ix_user, ix_group, fullpath and parentlist from the linked group.
			// The time model follows the same nullif-0 inheritance as the tariff model, so a
			// driver with 0 takes the group's.
			string cmdText = string.Format("\r\n\t\t\t\tif EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_drivers_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_drivers_tree\r\n\t\t\t\t;\r\n\t\t\t\tEXEC sp_executesql @statement = N'CREATE VIEW v_drivers_tree as\r\n\t\t\t\t\t   SELECT a.*,\r\n\t\t\t\t\t\t\tgrp.ix_user,grp.ix_group,grp.fullpath,grp.parentlist,\r\n\t\t\t\t\t\t\tgrp.link_access,\r\n                            {0} as inh_stamp,\r\n                            coalesce(nullif(a.tariffmodel, 0), grp.inh_tariffmodel) as inh_tariffmodel, -- al037\r\n\t\t\t\t-- al070 Time Management:\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.id_timamodel, 0), grp.inh_id_timamodel) as inh_id_timamodel,\r\n\t\t\t    -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_base_salary_cent, -1), grp.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_min_salary_cent, -1), grp.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_flags, 0), grp.inh_milog_flags) as inh_milog_flags, \r\n\t\t\t\t--\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.lang, 0), grp.inh_lang) as inh_lang,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.law, 0), grp.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop0, 0), grp.inh_prop0) as inh_prop0,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop1, 0), grp.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop2, 0), grp.inh_prop2) as inh_prop2,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop3, 0), grp.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop4, 0), grp.inh_prop4) as inh_prop4, \r\n                            --priority for the country of establishment in the driver table\r\n                            --country_establishment comes in the select due tothe a.* \r\n                            coalesce(a.country_establishment, grp.inh_country_establishment_drivers) as inh_country_establishment_driver\r\n\t\t\t\t\t\tFROM t_drivers AS a\r\n\t\t\t\t\t\t\tinner join v_groups_tree AS grp on a.groupid = grp.ix_group\r\n\t\t\t\t\tunion all\r\n\t\t\t\t\t   SELECT a.*,\r\n\t\t\t\t\t\t\tc.ix_user,c.ix_group,c.fullpath,c.parentlist,\r\n\t\t\t\t\t\t\tcoalesce(dg.access,0) as link_access,\r\n                            {0} as inh_stamp,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.tariffmodel, 0), grp.inh_tariffmodel) as inh_tariffmodel, --al037\r\n\t\t\t\t-- al070 Time Management:\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.id_timamodel, 0), grp.inh_id_timamodel) as inh_id_timamodel,\r\n\t\t\t    -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_base_salary_cent, -1), grp.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_min_salary_cent, -1), grp.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_flags, 0), grp.inh_milog_flags) as inh_milog_flags, \r\n                --\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.lang, 0), grp.inh_lang) as inh_lang,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.law, 0), grp.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop0, 0), grp.inh_prop0) as inh_prop0,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop1, 0), grp.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop2, 0), grp.inh_prop2) as inh_prop2,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop3, 0), grp.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop4, 0), grp.inh_prop4) as inh_prop4, \r\n                            --priority for the country of establishment in the driver table\r\n                            --country_establishment comes in the select due tothe a.* \r\n                            coalesce(a.country_establishment, grp.inh_country_establishment_drivers) as inh_country_establishment_driver\r\n\t\t\t\t\t\tFROM t_drivers AS a\r\n\t\t\t\t\t\t\tinner join t_base_tree AS grp on a.groupid = grp.ix_group\r\n\t\t\t\t\t\t\tinner join t_driver_group AS dg on a.ix_driver = dg.driverid\r\n\t\t\t\t\t\t\tinner join v_groups_tree AS c on dg.groupid = c.ix_group\r\n\t\t\t\t';\r\n            ", inhStampExpression);
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// The base variant has one row per driver, taken only from the home group. It carries
			// the same inh_stamp expression but no user or link columns.
			cmdText = string.Format("\r\n\t\t\t\tif EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_drivers_base_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_drivers_base_tree\r\n\t\t\t\t;\r\n\t\t\t\tEXEC sp_executesql @statement = N'CREATE VIEW v_drivers_base_tree as\r\n\t\t\t\t\t   SELECT a.*,\r\n\t\t\t\t\t\t\tgrp.ix_group,grp.fullpath,grp.parentlist,\r\n                            {0} as inh_stamp,\r\n                            coalesce(nullif(a.tariffmodel, 0), grp.inh_tariffmodel) as inh_tariffmodel, -- al037\r\n\t\t\t\t-- al070 Time Management:\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.id_timamodel, 0), grp.inh_id_timamodel) as inh_id_timamodel,\r\n\t\t\t    -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_base_salary_cent, -1), grp.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_min_salary_cent, -1), grp.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(a.milog_flags, 0), grp.inh_milog_flags) as inh_milog_flags, \r\n\t\t\t\t--\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.lang, 0), grp.inh_lang) as inh_lang,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.law, 0), grp.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop0, 0), grp.inh_prop0) as inh_prop0,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop1, 0), grp.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop2, 0), grp.inh_prop2) as inh_prop2,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop3, 0), grp.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(a.prop4, 0), grp.inh_prop4) as inh_prop4, \r\n                            --priority for the country of establishment in the driver table\r\n                            --country_establishment comes in the select due tothe a.* \r\n                            coalesce(a.country_establishment, grp.inh_country_establishment_drivers) as inh_country_establishment_driver\r\n\t\t\t\t\t\tFROM t_drivers AS a\r\n\t\t\t\t\t\t\tinner join t_base_tree AS grp on a.groupid = grp.ix_group\r\n\t\t\t\t';\r\n            ", inhStampExpression);
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// v_driver_tariffs reads v_drivers_tree, so UpdateViews calls this after
		/// UpdateViewVDriversTree. A driver whose inherited tariff model is 0 or NULL is mapped to
		/// model 1. For each tariff of the model, validto is the next validfrom within the same
		/// model, or the far-future literal when none follows. Example: validfrom values A &lt; B
		/// give the rows A to B and B to that literal.
		/// </summary>
		private void UpdateViewsForDrivers(SqlCommand sqlCmd)
		{
			// In v_driver_day_activities, each report column i from 0 to 4 adds its value times
			// addition_balance of t_reportcolumns id i; a missing id makes its subquery NULL and
			// so the sum NULL. shift_duration adds whole shifts within the day, the part of a
			// shift ending that day after midnight, and the part of one starting that day before
			// the next midnight. Shifts with flag bit 0x1000 are ignored. Example: 22:00–06:00,
			// 08:00–12:00 and 20:00–04:00 give 360+240+240=840 minutes.
			string cmdText = "\r\n\t\t\t\t-- tariffmodel of a given driver\r\n\t\t\t\tif EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'v_driver_tariffs') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_driver_tariffs\r\n\t\t\t\t;\r\n\t\t\t\t-- al038 return tariffmodel 0 if none defined \r\n\t\t\t\tEXEC sp_executesql @statement = N'CREATE VIEW v_driver_tariffs as\r\n\t\t\t\tselect a.ix_driver, a.ix_user, a.ix_group, a.fullpath,\r\n\t\t\t\t\ttm.id as tariffmodelid,\r\n\t\t\t\t\ttm.label as tarifmodel,\r\n\t\t\t\t\tt.id as tariffid,\r\n\t\t\t\t\tt.label as tariff,\r\n\t\t\t\t\ttmt.validfrom,\r\n\t\t\t\t\t(select coalesce(min(tmt2.validfrom),''21000101'') from t_tariffmodel_tariffs tmt2 \r\n\t\t\t\t\t\twhere tm.id = tmt2.tariffmodelid  and  tmt.validfrom < tmt2.validfrom) AS validto\r\n\t\t\t\t\tfrom v_drivers_tree a\r\n\t\t\t\t\tinner join t_tariffmodels tm on coalesce(nullif(a.inh_tariffmodel,0),1) = tm.id \r\n\t\t\t\t\tinner join t_tariffmodel_tariffs tmt on tm.id = tmt.tariffmodelid\r\n\t\t\t\t\tinner join t_tariffs t on tmt.tariffid = t.id\r\n\t\t\t\t';\r\n\t\t\t\t-- al064 add reportcolumn to saldo is configured \r\n\t\t\t\tif EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'v_driver_day_activities') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_driver_day_activities\r\n\t\t\t\t;\r\n\t\t\t\tEXEC dbo.sp_executesql @statement = N'CREATE VIEW v_driver_day_activities as\r\n\t    \t\t\tSELECT\ta.*\r\n\t\t\t\t\t\t, [saldo]\r\n\t\t\t\t\t\t\t+ [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)\r\n\t\t\t\t\t\t\t+ [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)\r\n\t\t\t\t\t\t\t+ [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)\r\n\t\t\t\t\t\t\t+ [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)\r\n\t\t\t\t\t\t\t+ [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)\r\n\t\t\t\t\t\t\tas [saldo_report]\r\n\t\t\t\t\t\t,[saldo_standby]\r\n\t\t\t\t\t\t\t+ [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)\r\n\t\t\t\t\t\t\t+ [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)\r\n\t\t\t\t\t\t\t+ [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)\r\n\t\t\t\t\t\t\t+ [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)\r\n\t\t\t\t\t\t\t+ [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)\r\n\t\t\t\t\t\t\tas [saldo_report_standby]\r\n\t\t\t\t\t\t,\t0.0\r\n                            + [report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)\r\n\t\t\t\t\t\t\t+ [report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)\r\n\t\t\t\t\t\t\t+ [report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)\r\n\t\t\t\t\t\t\t+ [report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)\r\n\t\t\t\t\t\t\t+ [report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)\r\n\t\t\t\t\t\t\tas [report_addition_balance]\r\n\t\t\t\t\r\n\t\t\t\t\t\t,\t0 \r\n\t\t\t\t\t\t\t+ coalesce((select sum(datediff(minute,s1.start_date,s1.end_date)) from t_driver_day_shifts s1 where \r\n                                                              s1.flag_info & 0x1000 = 0 and s1.timezone = a.timezone and s1.id_driver = a.driverid and s1.start_day = a.day_date and s1.end_day = a.day_date),0)\r\n\t\t\t\t\t\t\t+ coalesce(datediff(minute,a.day_date, s0.end_date),0)\r\n\t\t\t\t\t\t\t+ coalesce(datediff(minute,s2.start_date, dateadd(day,1, a.day_date)),0)\r\n\t\t\t\t\t\t\tas shift_duration\r\n\r\n    \t\t        from t_driver_day_activities a\r\n\t\t\t\t\tleft outer join t_driver_day_shifts s0 on s0.flag_info & 0x1000 = 0 and s0.timezone = a.timezone and s0.id_driver = a.driverid and s0.start_day < a.day_date and s0.end_day = a.day_date\r\n\t\t\t\t\tleft outer join t_driver_day_shifts s2 on s2.flag_info & 0x1000 = 0 and s2.timezone = a.timezone and s2.id_driver = a.driverid and s2.start_day = a.day_date and s2.end_day > a.day_date\r\n\t\t\t\t';\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Recreates v_base_tree_loader, the recursive source that r_group_insert_delete copies
		/// into t_base_tree. The drop runs as its own command because CREATE VIEW must start its
		/// batch. The CREATE is then sent directly rather than through sp_executesql.
		/// </summary>
		private void UpdateViewVBaseTreeLoader(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n\t\t\t\tif exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_base_tree_loader]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_base_tree_loader\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// A recursive CTE starting at group 0. The anchor replaces NULL models with 1, NULL
			// salary columns with -1 and the rest with 0. A child keeps its own value unless it is
			// 0 (-1 for salaries), in which case it takes its parent's. fullpath appends '.' plus
			// the first 50 name characters; parentlist appends id and comma. Example: root 0 "R",
			// child 7 "A", grandchild 12 "B" give "R.A.B" and "0,7,12,". ix_group != 0 keeps the
			// root out of the recursion, and SQL Server's default 100-level limit applies.
			cmdText = "\r\n                    CREATE VIEW v_base_tree_loader\r\n\t\t\t\t\tAS\r\n\t\t\t\t\tWITH grouptree as\r\n\t\t\t\t\t( \r\n\t\t\t\t\t-- Anchor member definition\r\n\t\t\t\t\t\tSELECT\r\n\t\t\t\t\t\t\te.[ix_group], e.[parent], e.[name], e.[tariffmodel], e.[id_timamodel], e.[lang], e.[law], \r\n\t\t\t\t\t\t\te.[prop0], e.[prop1], e.[prop2], e.[prop3], e.[prop4], \r\n\t\t\t\t\t\t\te.[milog_base_salary_cent], e.[milog_min_salary_cent], e.[milog_flags], e.[stamp],\r\n\t\t\t\t\t\t\tcoalesce((select h.stamp from t_groups_to_update h where h.ix_group = e.ix_group and h.flag_reason = 1), 0x0000000000000000) as inh_tariff_stamp,\r\n\t\t\t\t\t\t\tcoalesce((select h.stamp from t_groups_to_update h where h.ix_group = e.ix_group and h.flag_reason = 2), 0x0000000000000000) as inh_tima_stamp,\r\n\t\t\t\t\t\t\tcoalesce(e.tariffmodel, 1) as inh_tariffmodel, -- al037\r\n\t\t\t        -- al070 Time Management:\r\n\t\t\t\t\t\t\tcoalesce(e.id_timamodel, 1) as inh_id_timamodel, -- al037\r\n\t\t\t        -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(e.milog_base_salary_cent, -1) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(e.milog_min_salary_cent, -1) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(e.milog_flags, 0) as inh_milog_flags, \r\n\t\t\t        --\r\n\t\t\t\t\t\t\tcoalesce(e.lang, 0) as inh_lang, \r\n\t\t\t\t\t\t\tcoalesce(e.law, 0) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(e.prop0, 0) as inh_prop0, \r\n\t\t\t\t\t\t\tcoalesce(e.prop1, 0) as inh_prop1, \r\n\t\t\t\t\t\t\tcoalesce(e.prop2, 0) as inh_prop2, \r\n\t\t\t\t\t\t\tcoalesce(e.prop3, 0) as inh_prop3, \r\n\t\t\t\t\t\t\tcoalesce(e.prop4, 0) as inh_prop4,\r\n\t\t\t\t\t\t\tconvert(nvarchar(500),e.name) as fullpath, \r\n\t\t\t\t\t\t\tconvert(varchar(500),ltrim(str(e.ix_group)) + ',') as parentlist\r\n                            , e.country_establishment_drivers \r\n                            , e.country_establishment_drivers as inh_country_establishment_drivers\r\n                            , e.country_establishment_vehicles \r\n                            , e.country_establishment_vehicles as inh_country_establishment_vehicles\r\n                            , e.last_changed_by\r\n                            , e.last_changed_on\r\n                            , e.timaterminaldisplay_id\r\n\t\t\t\t\t\tFROM t_groups AS e WHERE  e.ix_group = 0\r\n\t\t\t\t\t\tUNION ALL\r\n\t\t\t\t\t-- Recursive member definition\r\n\t\t\t\t\t\tSELECT\r\n\t\t\t\t\t\t\te.[ix_group], e.[parent], e.[name], e.[tariffmodel], e.[id_timamodel], e.[lang], e.[law], \r\n\t\t\t\t\t\t\te.[prop0], e.[prop1], e.[prop2], e.[prop3], e.[prop4], \r\n\t\t\t\t\t\t\te.[milog_base_salary_cent], e.[milog_min_salary_cent], e.[milog_flags], e.[stamp],\r\n\t\t\t\t\t\t\tcase when coalesce(e.tariffmodel, 0) > 0 or coalesce((select h.stamp from t_groups_to_update h where h.ix_group = e.ix_group and h.flag_reason = 1), 0x0000000000000000) > d.inh_tariff_stamp\r\n\t\t\t\t\t\t\t\tthen coalesce((select h.stamp from t_groups_to_update h where h.ix_group = e.ix_group and h.flag_reason = 1), 0x0000000000000000) else d.inh_tariff_stamp end as inh_tariff_stamp, \r\n\t\t\t\t\t\t\tcase when  coalesce(e.id_timamodel, 0) > 0 or coalesce((select h.stamp from t_groups_to_update h where h.ix_group = e.ix_group and h.flag_reason = 2), 0x0000000000000000) > d.inh_tima_stamp\r\n\t\t\t\t\t\t\t\tthen coalesce((select h.stamp from t_groups_to_update h where h.ix_group = e.ix_group and h.flag_reason = 2), 0x0000000000000000) else d.inh_tima_stamp end as inh_tima_stamp, \r\n\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.tariffmodel, 0), d.inh_tariffmodel) as inh_tariffmodel, \r\n\t\t\t        -- al070 Time Management:\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.id_timamodel, 0), d.inh_id_timamodel) as inh_id_timamodel, \r\n\t\t\t        -- Mindestlohngesetz MiLoG\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.milog_base_salary_cent, -1), d.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(e.milog_min_salary_cent, -1), d.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, \r\n\t\t\t\t\t\t\tcoalesce(nullif(e.milog_flags, 0), d.inh_milog_flags) as inh_milog_flags, \r\n\t\t\t        --\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.lang, 0), d.inh_lang) as inh_lang, \r\n\t\t\t\t\t\t\tcoalesce(nullif(e.law, 0), d.inh_law) as inh_law,\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.prop0, 0), d.inh_prop0) as inh_prop0, \r\n\t\t\t\t\t\t\tcoalesce(nullif(e.prop1, 0), d.inh_prop1) as inh_prop1,\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.prop2, 0), d.inh_prop2) as inh_prop2, \r\n\t\t\t\t\t\t\tcoalesce(nullif(e.prop3, 0), d.inh_prop3) as inh_prop3,\r\n\t\t\t\t\t\t\tcoalesce(nullif(e.prop4, 0), d.inh_prop4) as inh_prop4,\r\n\t\t\t\t\t\t\tconvert(nvarchar(500),fullpath + '.' + substring(e.name,1,50)) as fullpath, \r\n\t\t\t\t\t\t\tconvert(varchar(500), d.parentlist + ltrim(str(e.ix_group)) + ',' ) as parentlist\r\n\r\n                            , e.country_establishment_drivers \r\n                            , coalesce(e.country_establishment_drivers, d.inh_country_establishment_drivers) as inh_country_establishment_drivers\r\n                            , e.country_establishment_vehicles \r\n                            , coalesce(e.country_establishment_vehicles, d.inh_country_establishment_vehicles) as inh_country_establishment_vehicles\r\n                            , e.last_changed_by\r\n                            , e.last_changed_on\r\n                            , e.timaterminaldisplay_id\r\n\t\t\t\t\t\tFROM t_groups  AS e \r\n\t\t\t\t\t\t\tINNER JOIN grouptree  AS d ON e.parent = d.ix_group AND e.ix_group != 0\r\n\t\t\t\t\t)\r\n\t\t\t\t\tSELECT * FROM grouptree\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// v_base_tree is a plain projection of t_base_tree, so readers hit the table the trigger
		/// fills instead of rerunning the recursive loader.
		/// </summary>
		private void UpdateViewVBaseTree(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n\t\t\t\tif exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_base_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_base_tree\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// Every column named here must exist in t_base_tree. For example,
			// timaterminaldisplay_id is only there after DBUpdate_4_0_86; without it this CREATE
			// fails.
			cmdText = "\r\n                CREATE VIEW [v_base_tree]\r\n                AS\r\n                SELECT\t[ix_group], [parent], [name], [tariffmodel], [id_timamodel], [lang], [law], [prop0], [prop1], [prop2], [prop3], [prop4]\r\n                            , [milog_base_salary_cent], [milog_min_salary_cent], [milog_flags], [stamp], [inh_tariff_stamp]\r\n                            , [inh_tima_stamp], [inh_tariffmodel], [inh_id_timamodel], [inh_milog_base_salary_cent], [inh_milog_min_salary_cent], [inh_milog_flags]\r\n                            , [inh_lang], [inh_law], [inh_prop0], [inh_prop1], [inh_prop2], [inh_prop3], [inh_prop4], [fullpath], [parentlist]\r\n                            , country_establishment_drivers, inh_country_establishment_drivers\r\n                            , country_establishment_vehicles, inh_country_establishment_vehicles\r\n                            , last_changed_by\r\n                            , last_changed_on\r\n                            , timaterminaldisplay_id\r\n\r\n                FROM  [t_base_tree]\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Builds per-user group visibility in three branches. ix_user 0 sees every group. Active
		/// users with role bit 0x10000 see every group. Other active users see each group linked
		/// through t_user_group plus its descendants, matched by parentlist prefix. The trailing
		/// comma makes the prefix exact: a link to "0,7," matches "0,7,12," but not "0,71,". root
		/// is the linked group id, or 0 in the first two branches. Overlapping links repeat shared
		/// descendants.
		/// </summary>
		private void UpdateViewVGroupsTree(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n\t\t\t\tif EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_groups_tree]') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_groups_tree\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			cmdText = "\r\n\t\t\t\tCREATE VIEW v_groups_tree as\r\n\t\t\t\t\t-- unrestricted group access (user 0)\r\n\t\t\t\t\tselect 0 as ix_user,\r\n\t\t\t\t\t\tg.[ix_group], g.[parent], g.[name], g.[tariffmodel], g.[id_timamodel], g.[lang], g.[law], g.[prop0], g.[prop1], g.[prop2], g.[prop3], g.[prop4], \r\n\t\t\t\t\t\tg.[milog_base_salary_cent], g.[milog_min_salary_cent], g.[milog_flags], g.[stamp], g.[inh_tariff_stamp], g.[inh_tima_stamp], \r\n\t\t\t\t\t\tg.[inh_tariffmodel], g.[inh_id_timamodel], g.[inh_milog_base_salary_cent], g.[inh_milog_min_salary_cent], g.[inh_milog_flags], \r\n\t\t\t\t\t\tg.[inh_lang], g.[inh_law], g.[inh_prop0], g.[inh_prop1], g.[inh_prop2], g.[inh_prop3], g.[inh_prop4], g.[fullpath], g.[parentlist],\r\n\t\t\t\t\t\t-1 as link_access,\r\n\t\t\t\t\t\t0 as root, \r\n                        g.country_establishment_drivers, g.inh_country_establishment_drivers, \r\n                        g.country_establishment_vehicles, g.inh_country_establishment_vehicles,\r\n                        g.last_changed_by, g.last_changed_on, g.timaterminaldisplay_id\r\n\t\t\t\t\t\tFROM t_base_tree g\r\n\t\t\t\t\tUNION ALL\r\n\t\t\t\t\t-- root group access users\r\n\t\t\t\t\tselect u.ix_user,\r\n\t\t\t\t\t\tg.[ix_group], g.[parent], g.[name], g.[tariffmodel], g.[id_timamodel], g.[lang], g.[law], g.[prop0], g.[prop1], g.[prop2], g.[prop3], g.[prop4], \r\n\t\t\t\t\t\tg.[milog_base_salary_cent], g.[milog_min_salary_cent], g.[milog_flags], g.[stamp], g.[inh_tariff_stamp], g.[inh_tima_stamp], \r\n\t\t\t\t\t\tg.[inh_tariffmodel], g.[inh_id_timamodel], g.[inh_milog_base_salary_cent], g.[inh_milog_min_salary_cent], g.[inh_milog_flags], \r\n\t\t\t\t\t\tg.[inh_lang], g.[inh_law], g.[inh_prop0], g.[inh_prop1], g.[inh_prop2], g.[inh_prop3], g.[inh_prop4], g.[fullpath], g.[parentlist],\r\n\t\t\t\t\t\t-1 as link_access,\r\n\t\t\t\t\t\t0 as root, \r\n                        g.country_establishment_drivers, g.inh_country_establishment_drivers, \r\n                        g.country_establishment_vehicles, g.inh_country_establishment_vehicles,\r\n                        g.last_changed_by, g.last_changed_on, g.timaterminaldisplay_id\r\n\t\t\t\t\t\tFROM t_users u\r\n\t\t\t\t\t\tinner join t_base_tree g on 1=1\r\n\t\t\t\t\t\twhere u.is_activ > 0 and (u.role & 0x10000) > 0\r\n\t\t\t\t\tUNION ALL\r\n\t\t\t\t\t-- linked groups access users\r\n\t\t\t\t\tSELECT u.ix_user,\r\n\t\t\t\t\t\tg.[ix_group], g.[parent], g.[name], g.[tariffmodel], g.[id_timamodel], g.[lang], g.[law], g.[prop0], g.[prop1], g.[prop2], g.[prop3], g.[prop4], \r\n\t\t\t\t\t\tg.[milog_base_salary_cent], g.[milog_min_salary_cent], g.[milog_flags], g.[stamp], g.[inh_tariff_stamp], g.[inh_tima_stamp], \r\n\t\t\t\t\t\tg.[inh_tariffmodel], g.[inh_id_timamodel], g.[inh_milog_base_salary_cent], g.[inh_milog_min_salary_cent], g.[inh_milog_flags], \r\n\t\t\t\t\t\tg.[inh_lang], g.[inh_law], g.[inh_prop0], g.[inh_prop1], g.[inh_prop2], g.[inh_prop3], g.[inh_prop4], g.[fullpath], g.[parentlist],\r\n\t\t\t\t\t\t-1 as link_access,\r\n\t\t\t\t\t\tug.groupid as root, \r\n                        g.country_establishment_drivers, g.inh_country_establishment_drivers, \r\n                        g.country_establishment_vehicles, g.inh_country_establishment_vehicles,\r\n                        g.last_changed_by, g.last_changed_on, g.timaterminaldisplay_id\r\n\t\t\t\t\t\tFROM t_users u\r\n\t\t\t\t\t\tINNER JOIN t_user_group ug on u.ix_user = ug.userid\r\n\t\t\t\t\t\tINNER JOIN t_base_tree g1 on g1.ix_group = ug.groupid \r\n\t\t\t\t\t\tINNER JOIN t_base_tree g on g.parentlist like g1.parentlist + '%'\r\n\t\t\t\t\t\tWHERE u.is_activ > 0 and (u.role & 0x10000) = 0 \r\n\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Recreates v_vehicles_refs and v_vehicle_day_activities. string.Format fills {0} with 6
		/// as the reftype filter and {1} with 2 as the parse_state filter, so any other braces
		/// would need doubling. v_vehicles_refs keeps references whose lastdtime year is after
		/// 1970. Its GROUP BY folds the ignored-data rows into one row per reference, with
		/// lastMissingDay being their latest non-null day, or NULL when there are none.
		/// </summary>
		private void UpdateViewVVehiclesRef(SqlCommand sqlCmd)
		{
			string cmdText = string.Format("\r\n\t\t\t\t-- al116 add vehicle view for todo pefrormance\r\n\t\t\t\tif EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'v_vehicles_refs') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_vehicles_refs\r\n\t\t\t\t;\r\n\t\t\t\tEXEC dbo.sp_executesql @statement = N'\r\n                CREATE VIEW v_vehicles_refs as\r\n                SELECT eventsource\r\n                    , source_id\r\n                    , ix_reference\r\n                    , firstdtime\r\n                    , lastdtime\r\n                    , collection_dtime\r\n                    , r.generation\r\n                    , max(ignoredRef.[day]) as lastMissingDay\r\n                FROM t_evntsources_ids ev\r\n\t            INNER JOIN t_references r ON r.source_id = ev.ix_identification AND r.reftype = {0} \r\n\t                                        AND YEAR(r.lastdtime) > 1970 AND r.parse_state = {1}\r\n                LEFT JOIN t_references_ignored_data ignoredRef ON r.ix_reference = ignoredRef.reference_id \r\n\t\t\t\t\t                                            AND ignoredRef.[day] IS NOT NULL\r\n\r\n                GROUP BY \t\tev.eventsource, r.source_id, r.generation, r.ix_reference, r.firstdtime, r.lastdtime, r.collection_dtime\r\n\r\n\r\n\t\t\t\t';\r\n\t\t\t\t-- al121 add vehicle lock view\r\n\t\t\t\tif EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'v_vehicle_day_activities') AND OBJECTPROPERTY(id, N'IsView') = 1)\r\n\t\t\t\t\tdrop view v_vehicle_day_activities\r\n\t\t\t\t;\r\n\t\t\t\tEXEC dbo.sp_executesql @statement = N'\r\n                    CREATE VIEW v_vehicle_day_activities as\r\n                        select ev.eventsource as vehicleid, da.*\r\n\t\t                    ,r.source_id, r.collection_dtime, r.ix_reference\r\n\t\t                    ,dd.eventsourceid as deventsourceid, dd.esubtype, dd.startdate, dd.enddate, dd.reference as dreference, dd.edata\r\n                            ,r.generation\r\n                        from t_evntsources_ids ev\r\n\t\t                    inner join [t_vu_day_activities] da on da.eventsourceid = ev.ix_identification\r\n\t\t                    inner join [t_references] r on r.ix_reference = da.reference\r\n\t\t                    left outer join [t_vu_day_activity_details] dd on dd.id = da.detail_id\r\n\t\t\t\t';\r\n\t\t\t", 6, 2);
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Replaces the trigger on t_groups. After any insert, update or delete, it truncates
		/// t_base_tree and refills it from v_base_tree_loader between BEGIN and COMMIT TRANSACTION,
		/// however few rows changed. A column added to the tree must be added together to
		/// t_base_tree, v_base_tree_loader, both lists here, v_base_tree and v_groups_tree.
		/// </summary>
		private void CreateTriggerForBaseTree(SqlCommand sqlCmd)
		{
			// Dropped in its own command because CREATE TRIGGER must be the first statement of its
			// batch.
			string cmdText = "\r\n\t\t\t\tif Exists(select name from sysobjects where type='tr' and name='r_group_insert_delete') \r\n\t\t\t\t\tdrop trigger r_group_insert_delete\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// The INSERT and SELECT column lists are matched by position, so any column added to
			// one list has to go into the other at the same place.
			cmdText = "\r\n                    CREATE TRIGGER r_group_insert_delete\r\n                    ON t_groups\r\n                    AFTER INSERT, UPDATE, DELETE \r\n                    AS\r\n                \t\tSET TRANSACTION ISOLATION LEVEL READ COMMITTED\r\n\t\t                BEGIN TRANSACTION\r\n\t\t                --DROP INDEX ix_base_tree ON [t_base_tree]\r\n\t\t                TRUNCATE TABLE [t_base_tree] ;\r\n\t\t                INSERT INTO [t_base_tree] (\r\n\t\t\t                [ix_group], [parent], [name], [tariffmodel], [id_timamodel], [lang], [law], [prop0], [prop1], [prop2], [prop3], [prop4], \r\n\t\t\t                [milog_base_salary_cent], [milog_min_salary_cent], [milog_flags], [stamp],[inh_tariff_stamp], [inh_tima_stamp], \r\n\t\t\t                [inh_tariffmodel], [inh_id_timamodel], [inh_milog_base_salary_cent], [inh_milog_min_salary_cent], [inh_milog_flags], \r\n\t\t\t                [inh_lang], [inh_law], [inh_prop0], [inh_prop1], [inh_prop2], [inh_prop3], [inh_prop4], [fullpath], [parentlist], \r\n                            country_establishment_drivers, inh_country_establishment_drivers\r\n                            , country_establishment_vehicles, inh_country_establishment_vehicles\r\n                            , last_changed_by, last_changed_on, timaterminaldisplay_id\r\n\t\t                ) select \r\n\t\t\t                [ix_group], [parent], [name], [tariffmodel], [id_timamodel], [lang], [law], [prop0], [prop1], [prop2], [prop3], [prop4], \r\n\t\t\t                [milog_base_salary_cent], [milog_min_salary_cent], [milog_flags], [stamp], [inh_tariff_stamp], [inh_tima_stamp], \r\n\t\t\t                [inh_tariffmodel], [inh_id_timamodel], [inh_milog_base_salary_cent], [inh_milog_min_salary_cent], [inh_milog_flags], \r\n\t\t\t                [inh_lang], [inh_law], [inh_prop0], [inh_prop1], [inh_prop2], [inh_prop3], [inh_prop4], [fullpath], [parentlist], \r\n                            country_establishment_drivers, inh_country_establishment_drivers\r\n                            , country_establishment_vehicles, inh_country_establishment_vehicles\r\n                            , last_changed_by, last_changed_on, timaterminaldisplay_id\r\n\t\t                from [v_base_tree_loader];\r\n\t\t                COMMIT TRANSACTION\r\n\t\t                --CREATE UNIQUE INDEX ix_base_tree ON [t_base_tree] ([ix_group])         \r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Rebuilds every view defined in this class plus those created by
		/// DriverDayShiftItemLoader, DriverDayShiftCorrectionLoader and EventsModified. DBUpgrade
		/// runs it on each upgrade after all steps.
		/// </summary>
		public void UpdateViews(SqlCommand sqlCmd)
		{
			// Goes first because the trigger recreated afterwards reads it. v_base_tree and
			// v_groups_tree read t_base_tree only.
			UpdateViewVBaseTreeLoader(sqlCmd);
			UpdateViewVBaseTree(sqlCmd);
			// Must precede the driver, vehicle and company-card views, which all join
			// v_groups_tree.
			UpdateViewVGroupsTree(sqlCmd);
			UpdateViewVDriversTree(sqlCmd);
			DriverDayShiftItemLoader.CreateViews(sqlCmd);
			// Comes after UpdateViewVDriversTree because v_driver_tariffs selects from
			// v_drivers_tree.
			UpdateViewsForDrivers(sqlCmd);
			UpdateViewVVehiclesTree(sqlCmd);
			UpdateViewVVehiclesRef(sqlCmd);
			UpdateViewVCompanyCardsTree(sqlCmd);
			DriverDayShiftCorrectionLoader.CreateViews(sqlCmd);
			EventsModified.CreateDebugViews(sqlCmd);
		}

		public void UpdateTriggers(SqlCommand sqlCmd)
		{
			CreateTriggerForBaseTree(sqlCmd);
		}

		/// <summary>
		/// Recreates stored procedures and functions through the listed classes on the shared
		/// command. CreateMaintenanceProcedures is given the connection string instead. The GNSS
		/// place procedures receive a database name: MainProperties.GeoSupportDatabaseName, or the
		/// default name when that is null or empty.
		/// </summary>
		public static void UpdateStoredProcedures(SqlCommand sqlCmd, string connectionString)
		{
			SpInsertEvent.CreateStoredProcedure(sqlCmd);
			SpInsertEventsource.CreateStoredProcedure(sqlCmd);
			SpInsertReference.CreateStoredProcedure(sqlCmd);
			SpInsertDrivingLicensesChecks2.CreateStoredProcedure(sqlCmd);
			SpInsertDrivingLicensesChecks.CreateStoredProcedure(sqlCmd);
			SpSpeedPreload.CreateStoredProcedure(sqlCmd);
			FcSpeedDistribution.CreateStoredProcedure(sqlCmd);
			FcSpeedDistributionSummary.CreateStoredProcedure(sqlCmd);
			SpInfriRecalculateFrom.CreateStoredProcedure(sqlCmd);
			SpChangeInternalStatusOfVehicles.CreateStoredProcedure(sqlCmd);
			CreateMaintenanceProcedures.CreateStoredProcedures(connectionString, false);
			string geoSupportDbName = string.IsNullOrEmpty(MainProperties.GeoSupportDatabaseName) ? MainProperties.DefaultGeoSupportDatabaseName : MainProperties.GeoSupportDatabaseName;
			EventGnssPlacesLoader.CreateProcedures(sqlCmd, geoSupportDbName);
		}

		internal static void InitDbBasic(int timeout = 60, string connectionstring = null)
		{
			try
			{
				using (SqlConnection sqlConnection = new DataStoreService(connectionstring, true).GetSqlConnection(timeout))
				{
					using (SqlCommand sqlCommand = new SqlCommand(string.Format("\r\n                if not exists (select 1 from sys.databases where name = @dbName and snapshot_isolation_state = 1)\r\n                \tALTER DATABASE [{0}] SET ALLOW_SNAPSHOT_ISOLATION ON\r\n                ", sqlConnection.Database.Replace("]", "]]")), sqlConnection))
					{
						sqlCommand.Parameters.AddWithValue("@dbName", sqlConnection.Database);
						sqlCommand.CommandTimeout = 60;
						sqlCommand.ExecuteNonQuery();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Cancels the shared source, disposes it and installs a new one, so an Abort affects only
		/// tokens taken from the source before the call.
		/// </summary>
		internal static void Abort()
		{
			if (_cancelSource != null)
			{
				_cancelSource.Cancel();
				_cancelSource.Dispose();
				_cancelSource = new CancellationTokenSource();
			}
		}

		/// <summary>
		/// The step bodies follow, each called from DBUpgrade under the version in its name. A step
		/// runs again only if its t_db_version row is missing and the stored version is older. Most
		/// SQL steps guard each change with an existence check, so a repeated run leaves existing
		/// objects alone.
		/// </summary>
		private void DBUpdate_3_1_1(SqlCommand sqlCmd)
		{
			LicencecardDriverCategoryLoader.TableChange_3_1_1(sqlCmd);
			DriverLicencecardDriverCategoriesLoader.TableChange_3_1_1(sqlCmd);
		}

		private void DBUpdate_3_1_2(SqlCommand sqlCmd)
		{
			// Drops the uk_t_vehicles_id_plate constraint only when INFORMATION_SCHEMA lists it,
			// so a database without that constraint passes unchanged.
			string cmdText = "  \r\n                if exists(SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS where constraint_name = 'uk_t_vehicles_id_plate')\r\n\t                ALTER TABLE t_vehicles DROP CONSTRAINT uk_t_vehicles_id_plate\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Widens drvlicnr to nvarchar(100) without a guard, then creates its index only when
		/// sys.indexes lacks it. Finally it stores the default licence-card categories through
		/// LicencecardDriverCategoryLoader.
		/// </summary>
		private void DBUpdate_3_1_3(SqlCommand sqlCmd)
		{
			string cmdText = "  ALTER TABLE t_drivers ALTER COLUMN drvlicnr nvarchar(100) NULL;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			cmdText = "  \r\n            if not exists (SELECT * FROM sys.indexes WHERE name='IX_t_drivers_drvlicnr' AND object_id = OBJECT_ID('t_drivers') ) begin \r\n\r\n\t            CREATE NONCLUSTERED INDEX [IX_t_drivers_drvlicnr] ON [t_drivers](\t[drvlicnr] ASC )\r\n\t            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n\r\n            end\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			LicencecardDriverCategoryLoader.CreateDefaultCategories(LicencecardDriverCategoryLoader.GetDefaultCategoriesList(), sqlCmd);
		}

		private void DBUpdate_3_1_5(SqlCommand sqlCmd)
		{
			EventGnssPlacesLoader.TableUpdateConstraints(sqlCmd);
			EventVehicleUnitsUsedLoader.TableUpdateConstraints(sqlCmd);
		}

		/// <summary>
		/// Deletes t_infri_set_weeks rows that have no matching set_id and week_start in
		/// t_infri_store and whose to_stamp is newer than the earliest qualifying t_db_version
		/// stamp. It relies on dbo.f_sortable_version, which DBUpdate_3_1_42 drops and recreates.
		/// </summary>
		private void DBUpdate_3_1_7(SqlCommand sqlCmd)
		{
			string cmdText = "  \r\n                delete from w from t_infri_set_weeks w\r\n                where w.to_stamp > (select min(stamp) from t_db_version where dbo.f_sortable_version(current_ver) >= '000002.000017.000002.000000')\r\n                and not exists (select 1 from t_infri_store s where w.set_id = s.set_id and w.week_start = s.week_start)\r\n\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_8(SqlCommand sqlCmd)
		{
			ControlCardLoader.TableCreate(sqlCmd);
			ControlCardActivityLoader.TableCreate(sqlCmd);
		}

		/// <summary>
		/// Only a column with a fixed maximum is converted, because information_schema reports -1
		/// for varbinary(max). The conversion adds techdata_tmp as varbinary(max), copies the data,
		/// drops the old column and renames the new one into place; the copy must run before the
		/// drop or the data is lost. The int cast of ExecuteScalar needs the column to exist.
		/// </summary>
		private void DBUpdate_3_1_9(SqlCommand sqlCmd)
		{
			string cmdText = "  \r\n               select character_maximum_length\r\n                \t from information_schema.columns  \r\n\t\t             where table_name = 't_references'\r\n\t\t             and column_name = 'techdata' ;\r\n            ";
			sqlCmd.CommandText = cmdText;
			int techdataMaxLength = (int)sqlCmd.ExecuteScalar();
			if (techdataMaxLength > 0)
			{
				cmdText = "  \r\n                    alter table t_references add techdata_tmp varbinary(max) null;\r\n                ";
				sqlCmd.CommandText = cmdText;
				sqlCmd.ExecuteNonQuery();
				cmdText = "  \r\n                    update t_references \r\n                    set techdata_tmp = techdata \r\n                ";
				sqlCmd.CommandText = cmdText;
				sqlCmd.ExecuteNonQuery();
				cmdText = "  \r\n                    alter table t_references drop column techdata;\r\n                ";
				sqlCmd.CommandText = cmdText;
				sqlCmd.ExecuteNonQuery();
				cmdText = "  \r\n                    EXEC sp_rename 't_references.[techdata_tmp]', 'techdata', 'COLUMN'\r\n                ";
				sqlCmd.CommandText = cmdText;
				sqlCmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Creates the supplement-rule tables through SupplementRulesLoader first, because
		/// t_tariff_supplement_rules gets a foreign key to t_supplement_rules. Its two foreign keys
		/// are added WITH CHECK and then enabled. Each added table, column and index is guarded by
		/// an existence check, and the three triggers are recreated last.
		/// </summary>
		private void DBUpdate_3_1_10(SqlCommand sqlCmd)
		{
			SupplementRulesLoader.CreateTable(sqlCmd);
			SupplementRulesLoader.CreateTableRulesConditions(sqlCmd);
			string cmdText = "\r\n--[t_tariff_supplement_rules]\r\nIF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariff_supplement_rules') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\nbegin \r\n\tCREATE TABLE [t_tariff_supplement_rules](\r\n\t\t[tariff_id] [int] NOT NULL,\r\n\t\t[supplement_rules_id] [int] NOT NULL,\r\n\t CONSTRAINT [PK_t_tariff_supplement_rules] PRIMARY KEY CLUSTERED \r\n\t(\r\n\t\t[tariff_id] ASC,\r\n\t\t[supplement_rules_id] ASC\r\n\t)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n\t) ON [PRIMARY]\r\n\t;\r\n\r\n\tALTER TABLE [t_tariff_supplement_rules]  WITH CHECK ADD  CONSTRAINT [FK_t_tariff_supplement_rules_t_supplement_rules] FOREIGN KEY([supplement_rules_id])\r\n\tREFERENCES [t_supplement_rules] ([id])\r\n\t;\r\n\r\n\tALTER TABLE [t_tariff_supplement_rules] CHECK CONSTRAINT [FK_t_tariff_supplement_rules_t_supplement_rules]\r\n\t;\r\n\r\n\tALTER TABLE [t_tariff_supplement_rules]  WITH CHECK ADD  CONSTRAINT [FK_t_tariff_supplement_rules_t_tariffs] FOREIGN KEY([tariff_id])\r\n\tREFERENCES [t_tariffs] ([id])\r\n\t;\r\n\r\n\tALTER TABLE [t_tariff_supplement_rules] CHECK CONSTRAINT [FK_t_tariff_supplement_rules_t_tariffs]\r\n\t;\r\nend \r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_system_entry' AND Object_ID = Object_ID(N't_driver_supplement'))\r\nBEGIN\r\n\talter table [t_driver_supplement]\r\n\tadd is_system_entry bit not null default 0 \r\n\t;\r\nEND\r\n\r\n\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'expense_value' AND Object_ID = Object_ID(N't_driver_supplement'))\r\nBEGIN\r\n\talter table [t_driver_supplement]\r\n\tadd expense_value float null \r\n\t;\r\nEND\r\n\r\n--This index is here because it is used in EventLoader.PreUpdateCheck everytime there a call to Driversaldo \r\n--the idea is that all operations with system created supplements should not influence the driver saldo, so it should not trigger recalc\r\nIF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE Name = N'IX_t_driver_supplement_is_system_entry' AND Object_ID = Object_ID(N't_driver_supplement'))\r\nBEGIN\r\n\tCREATE NONCLUSTERED INDEX [IX_t_driver_supplement_is_system_entry] ON [t_driver_supplement]\r\n\t(\r\n\t\t[is_system_entry] ASC\r\n\t)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n\r\nEND \r\n\r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'supplement_rules_id' AND Object_ID = Object_ID(N't_tariff_history'))\r\nBEGIN\r\n\talter table [t_tariff_history]\r\n\tadd supplement_rules_id int null\r\n\t;\r\nEND\r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			Triggers.CreateTriggerSupplementRulesChanged(sqlCmd);
			Triggers.CreateTriggerTariffSupplementRulesChanged(sqlCmd);
			Triggers.UpdateTriggerDriverSupplementDeleted(sqlCmd);
		}

		/// <summary>
		/// Widens t_driver_supplement.remarks to nvarchar(200) when information_schema reports a
		/// maximum length below 200.
		/// </summary>
		private void DBUpdate_3_1_12(SqlCommand sqlCmd)
		{
			SupplementRulesLoader.UpdateTable1(sqlCmd);
			string cmdText = "\r\n            declare @length int\r\n            select @length = character_maximum_length    \r\n            from information_schema.columns  \r\n            where table_name = 't_driver_supplement' AND column_name = 'remarks' ;\r\n            IF @length < 200\r\n            BEGIN\r\n                ALTER TABLE [t_driver_supplement] ALTER COLUMN remarks NVARCHAR (200) ;\r\n            END\r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_16(SqlCommand sqlCmd)
		{
			ReportConfigLoader.TableCreate(sqlCmd);
		}

		private void DBUpdate_3_1_17(SqlCommand sqlCmd)
		{
			DriverNotesLoader.UpdateTable(sqlCmd);
		}

		private void DBUpdate_3_1_18(SqlCommand sqlCmd)
		{
		}

		private void DBUpdate_3_1_21(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'ix_user' AND Object_ID = Object_ID(N't_references'))\r\nBEGIN\r\n    alter table t_references add ix_user bigint null;\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_22(SqlCommand sqlCmd)
		{
			ExportColumnLoader.CreateTable(sqlCmd);
			ExportConfigurationLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_1_23(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update1(sqlCmd);
		}

		/// <summary>
		/// Adds CustomerDatabaseId to t_job_plans here and, when a database named db_tplus_base
		/// exists, there too through dynamic SQL with USE; quotes inside that text are doubled. A
		/// USE inside EXEC only lasts for that EXEC, so the shared command stays on its own
		/// database.
		/// </summary>
		private void DBUpdate_3_1_24(SqlCommand sqlCmd)
		{
			string cmdText = "IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'CustomerDatabaseId' AND [object_id] = Object_ID(N't_job_plans'))\r\nBEGIN\r\n    ALTER TABLE [t_job_plans] ADD [CustomerDatabaseId] UNIQUEIDENTIFIER NULL;\r\nEND;\r\nIF DB_ID('db_tplus_base') IS NOT NULL\r\nBEGIN\r\n\tDECLARE @sqlCommand varchar(max);\r\n\tSET @sqlCommand = '\r\n\tUSE db_tplus_base;\r\n\tIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N''CustomerDatabaseId'' AND [object_id] = Object_ID(N''t_job_plans''))\r\n\tBEGIN\r\n\t\tALTER TABLE [t_job_plans] ADD [CustomerDatabaseId] UNIQUEIDENTIFIER NULL;\r\n\tEND;'\r\n\r\n\tEXEC(@sqlCommand)\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_25(SqlCommand sqlCmd)
		{
			ReferenceLoader.UpdateTable1(sqlCmd);
		}

		private void DBUpdate_3_1_26(SqlCommand sqlCmd)
		{
			ReferenceLoader.UpdateTable2(sqlCmd);
		}

		/// <summary>
		/// Adds three columns to t_job_results, each only when sys.columns does not list it, so a
		/// partly applied earlier run can finish.
		/// </summary>
		private void DBUpdate_3_1_27(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'adhocjob_object' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [adhocjob_object] [varbinary](max) NULL;\r\nEND;\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'ix_user' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [ix_user] BIGINT NULL;\r\nEND;\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'CustomerDatabaseId' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [CustomerDatabaseId] UNIQUEIDENTIFIER NULL;\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_28(SqlCommand sqlCmd)
		{
			EventsModified.CreateTableAndTriggers(sqlCmd);
		}

		private void DBUpdate_3_1_29(SqlCommand sqlCmd)
		{
			Tima.DBUpdateTima_3_1_29(sqlCmd);
		}

		private void DBUpdate_3_1_31(SqlCommand sqlCmd)
		{
			NotificationGroupLoader.CreateTable(sqlCmd);
			NotificationGroupItemLoader.CreateTable(sqlCmd);
			NotificationTemplateLoader.CreateTable(sqlCmd);
			NotificationTemplateItemLoader.CreateTable(sqlCmd);
			GroupNotificationGroupLoader.CreateTable(sqlCmd);
		}

		/// <summary>
		/// Builds #nopower from the matching t_events rows. starttime is the day before the event.
		/// endtime is the event time plus N seconds plus 86400, where N is the text from position 5
		/// up to the next ';'. Example: evalue '8;0;3600;' gives N=3600, so endtime is 90000
		/// seconds after the event. Values that are not numeric or fall outside 0..2147000000 keep
		/// the event time. The UPDATE then sets enum_lock 120 on matching day activities locked
		/// 211–213.
		/// </summary>
		private void DBUpdate_3_1_32(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nselect eventsourceid\r\n,DATEADD(day,-1,edatetime) as starttime\r\n,case \r\n\twhen ISNUMERIC(SUBSTRING(evalue,5,CHARINDEX(';',evalue,5)-5)) = 0 then edatetime\r\n\twhen SUBSTRING(evalue,5,CHARINDEX(';',evalue,5)-5) like '%[^-+ 0-9]%' then edatetime\r\n\twhen cast(SUBSTRING(evalue,5,CHARINDEX(';',evalue,5)-5) as numeric(38,0)) not between 0 and  2147000000. then edatetime\r\n\telse\r\n\t\tDATEADD(second,CAST(SUBSTRING(evalue,5,CHARINDEX(';',evalue,5)-5) as int) + 86400, edatetime)\r\n end as endtime\r\ninto #nopower\r\nfrom t_events where esubtype = 24832 and SUBSTRING(evalue,1,2) = '8;' -- no power event\r\n\r\nupdate va set va.enum_lock = 120 --no power enum\r\n--SELECT * \r\nFROM t_vu_day_activities va\r\ninner join #nopower np on va.eventsourceid = np.eventsourceid and va.day_date >= np.starttime and va.day_date <= np.endtime \r\nwhere \r\n\tva.enum_lock in (211,212,213) -- gaps no odo\r\n\r\n";
			sqlCmd.CommandText = cmdText;
			try
			{
				sqlCmd.ExecuteNonQuery();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Creates t_job_notifications with its foreign key to t_job_plans here and, when
		/// db_tplus_base exists, in that database too, using the same dynamic USE pattern as
		/// DBUpdate_3_1_24.
		/// </summary>
		private void DBUpdate_3_1_33(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_job_notifications]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\nBEGIN\r\n\tCREATE TABLE [t_job_notifications](\r\n\t\t[Id] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t\t[Stamp] [timestamp] NOT NULL,\r\n\t\t[plan_id] [bigint] NOT NULL,\r\n\t\t[NotificationObject] [varbinary](max) NOT NULL,\r\n\t\tCONSTRAINT [PK_t_job_notifications] PRIMARY KEY CLUSTERED ([id])\r\n\t)\r\n\r\n\tALTER TABLE [t_job_notifications] WITH CHECK ADD CONSTRAINT [FK_t_job_notifications_t_job_plans] FOREIGN KEY([plan_id]) REFERENCES [t_job_plans] ([id])\r\n\tALTER TABLE [t_job_notifications] CHECK CONSTRAINT [FK_t_job_notifications_t_job_plans]\r\nEND;\r\nIF DB_ID('db_tplus_base') IS NOT NULL\r\nBEGIN\r\n\tDECLARE @sqlCommand varchar(max);\r\n\tSET @sqlCommand = '\r\n\tUSE db_tplus_base;\r\n    IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N''[t_job_notifications]'') AND OBJECTPROPERTY(id, N''IsUserTable'') = 1) \r\n    BEGIN\r\n\t    CREATE TABLE [t_job_notifications](\r\n\t\t    [Id] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t\t    [Stamp] [timestamp] NOT NULL,\r\n\t\t    [plan_id] [bigint] NOT NULL,\r\n\t\t    [NotificationObject] [varbinary](max) NOT NULL,\r\n\t\t    CONSTRAINT [PK_t_job_notifications] PRIMARY KEY CLUSTERED ([id])\r\n\t    )\r\n\r\n\t    ALTER TABLE [t_job_notifications] WITH CHECK ADD CONSTRAINT [FK_t_job_notifications_t_job_plans] FOREIGN KEY([plan_id]) REFERENCES [t_job_plans] ([id])\r\n\t    ALTER TABLE [t_job_notifications] CHECK CONSTRAINT [FK_t_job_notifications_t_job_plans]\r\n    END;'\r\n\r\n\tEXEC(@sqlCommand)\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_34(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update2(sqlCmd);
		}

		private void DBUpdate_3_1_35(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'OriginSource' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [OriginSource] [smallint] NULL;\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_37(SqlCommand sqlCmd)
		{
			NotificationTemplateItemLoader.FixNotificationTypeColumn(sqlCmd);
		}

		/// <summary>
		/// Trims listed columns and converts them to nvarchar(200). COL_LENGTH counts bytes, and
		/// nvarchar uses two per character, hence 2*200. Example: nvarchar(100) reports 200 and is
		/// converted, while nvarchar(200) reports 400 and is left alone. Any other length,
		/// including larger ones and max (-1), becomes exactly 200 characters, and CONVERT cuts
		/// longer values. Each table block runs only when its table exists.
		/// </summary>
		private void DBUpdate_3_1_38(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[t_drivers]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\nBEGIN\r\n\tIF (COL_LENGTH('[t_drivers]', 'name_card') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [name_card] = (CONVERT([nvarchar](200),ltrim(rtrim([name_card]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [name_card] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'fname') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [fname] = (CONVERT([nvarchar](200),ltrim(rtrim([fname]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [fname] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'surname') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [surname] = (CONVERT([nvarchar](200),ltrim(rtrim([surname]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [surname] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'id_personal') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [id_personal] = (CONVERT([nvarchar](200),ltrim(rtrim([id_personal]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [id_personal] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'phone') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [phone] = (CONVERT([nvarchar](200),ltrim(rtrim([phone]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [phone] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'mobile') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [mobile] = (CONVERT([nvarchar](200),ltrim(rtrim([mobile]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [mobile] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'email') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [email] = (CONVERT([nvarchar](200),ltrim(rtrim([email]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [email] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'address1') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [address1] = (CONVERT([nvarchar](200),ltrim(rtrim([address1]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [address1] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'countrycode') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [countrycode] = (CONVERT([nvarchar](200),ltrim(rtrim([countrycode]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [countrycode] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'postalcode') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [postalcode] = (CONVERT([nvarchar](200),ltrim(rtrim([postalcode]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [postalcode] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'locality') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [locality] = (CONVERT([nvarchar](200),ltrim(rtrim([locality]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [locality] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_drivers]', 'drvlicissuer') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_drivers] SET [drvlicissuer] = (CONVERT([nvarchar](200),ltrim(rtrim([drvlicissuer]))))\r\n\t\tALTER TABLE [t_drivers] ALTER COLUMN [drvlicissuer] nvarchar(200)\r\n\tEND\r\nEND\r\n\r\n\r\nIF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[t_vehicles]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\nBEGIN\r\n\tIF (COL_LENGTH('[t_vehicles]', 'label') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_vehicles] SET [label] = (CONVERT([nvarchar](200),ltrim(rtrim([label]))))\r\n\t\tALTER TABLE [t_vehicles] ALTER COLUMN [label] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_vehicles]', 'group_name') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_vehicles] SET [group_name] = (CONVERT([nvarchar](200),ltrim(rtrim([group_name]))))\r\n\t\tALTER TABLE [t_vehicles] ALTER COLUMN [group_name] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_vehicles]', 't_model') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_vehicles] SET [t_model] = (CONVERT([nvarchar](200),ltrim(rtrim([t_model]))))\r\n\t\tALTER TABLE [t_vehicles] ALTER COLUMN [t_model] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_vehicles]', 't_superstructure') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_vehicles] SET [t_superstructure] = (CONVERT([nvarchar](200),ltrim(rtrim([t_superstructure]))))\r\n\t\tALTER TABLE [t_vehicles] ALTER COLUMN [t_superstructure] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_vehicles]', 't_startup') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_vehicles] SET [t_startup] = (CONVERT([nvarchar](200),ltrim(rtrim([t_startup]))))\r\n\t\tALTER TABLE [t_vehicles] ALTER COLUMN [t_startup] nvarchar(200)\r\n\tEND\r\n\t\r\n\tIF (COL_LENGTH('[t_vehicles]', 't_startupkm') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_vehicles] SET [t_startupkm] = (CONVERT([nvarchar](200),ltrim(rtrim([t_startupkm]))))\r\n\t\tALTER TABLE [t_vehicles] ALTER COLUMN [t_startupkm] nvarchar(200)\r\n\tEND\r\nEND\r\n\r\n\r\nIF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[t_actuators_ids]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\nBEGIN\r\n\tIF (COL_LENGTH('[t_actuators_ids]', 'id_name') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_actuators_ids] SET [id_name] = (CONVERT([nvarchar](200),ltrim(rtrim([id_name]))))\r\n\t\tALTER TABLE [t_actuators_ids] ALTER COLUMN [id_name] nvarchar(200)\r\n\tEND\r\nEND\r\n\r\n\r\nIF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[t_base_tree]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\nBEGIN\r\n\tIF (COL_LENGTH('[t_base_tree]', 'name') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_base_tree] SET [name] = (CONVERT([nvarchar](200),ltrim(rtrim([name]))))\r\n\t\tALTER TABLE [t_base_tree] ALTER COLUMN [name] nvarchar(200)\r\n\tEND\r\nEND\r\n\r\n\r\nIF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[t_groups]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\nBEGIN\r\n\tIF (COL_LENGTH('[t_groups]', 'name') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_groups] SET [name] = (CONVERT([nvarchar](200),ltrim(rtrim([name]))))\r\n\t\tALTER TABLE [t_groups] ALTER COLUMN [name] nvarchar(200)\r\n\tEND\r\nEND\r\n\r\n\r\nIF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[t_evntsources]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\nBEGIN\r\n\tIF (COL_LENGTH('[t_evntsources]', 'ename') <> 2*200)\r\n\tBEGIN\r\n\t\tUPDATE [t_evntsources] SET [ename] = (CONVERT([nvarchar](200),ltrim(rtrim([ename]))))\r\n\t\tALTER TABLE [t_evntsources] ALTER COLUMN [ename] nvarchar(200)\r\n\tEND\r\nEND\r\n;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Recreates the EventsModified table and triggers, as DBUpdate_3_1_28 and DBUpdate_3_5_04
		/// also do. It then adds a t_driver_day_rests index and replaces a t_log index with a
		/// variant that includes to_stamp. Each drop and create is guarded.
		/// </summary>
		private void DBUpdate_3_1_39(SqlCommand sqlCmd)
		{
			EventsModified.CreateTableAndTriggers(sqlCmd);
			string cmdText = "\r\n                IF NOT EXISTS (SELECT 1 FROM dbo.sysindexes WHERE id = OBJECT_ID(N't_driver_day_rests') AND name = N'is_driver_day_rests_id_driver_start_date')\r\n\t                CREATE INDEX is_driver_day_rests_id_driver_start_date ON t_driver_day_rests (id_driver,\tstart_date) INCLUDE (end_date);\r\n\r\n                IF EXISTS (SELECT 1 FROM dbo.sysindexes WHERE id = OBJECT_ID(N't_log') AND name = N'ix_log_driverid_enum_type_date_from_date_to')\r\n\t                DROP INDEX ix_log_driverid_enum_type_date_from_date_to ON t_log;\r\n\r\n                IF NOT EXISTS (SELECT 1 FROM dbo.sysindexes WHERE id = OBJECT_ID(N't_log') AND name = N'ix_log_driverid_enum_type_date_from_date_to_stamp')\r\n\t\t\t\t\tCREATE NONCLUSTERED INDEX ix_log_driverid_enum_type_date_from_date_to_stamp ON t_log ([driverid], [enum_type], [date_from], [date_to]) INCLUDE ([to_stamp]);\r\n                ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Recreates r_actuators_ids_moved on t_actuators_ids. For rows whose actuator changed, it
		/// deletes queued 0x00001000 entries of the old driver and 0x00002000 entries of the new
		/// one in t_drivers_to_update, then inserts fresh entries. affectedfrom is the later of the
		/// earliest matching event time and the driver's date_start. Only events with esubtype from
		/// 0x0400 up to, but not including, 0x04ff count; a row without such events inserts
		/// nothing.
		/// </summary>
		private void DBUpdate_3_1_41(SqlCommand sqlCmd)
		{
			string cmdText = "  \r\n                if Exists(select name from sysobjects where type = 'tr' and name = 'r_actuators_ids_moved')\r\n                     drop trigger r_actuators_ids_moved\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// coalesce(…, -1) treats a row with no counterpart, as in a plain insert or delete, as
			// a changed actuator. A plain delete therefore queues the former driver under
			// 0x00001000.
			cmdText = "\r\n                CREATE TRIGGER r_actuators_ids_moved\r\n                ON t_actuators_ids\r\n                AFTER INSERT, UPDATE, DELETE \r\n                AS\r\n                    -- remove old entries from list\r\n\t                delete from t_drivers_to_update where (flag_reason = 0x00001000 and ix_driver in (select d.ix_driver\r\n\t\t                from deleted a\r\n\t\t\t                inner join t_drivers d on a.actuator = d.ix_driver\r\n\t\t\t                where a.actuator <> coalesce((select b.actuator from inserted b where b.id = a.id),-1)\r\n\t                ))\r\n\t                or (flag_reason = 0x00002000 and ix_driver in (select d.ix_driver\r\n\t\t                from inserted a \r\n\t\t\t                inner join t_drivers d on a.actuator = d.ix_driver\r\n\t\t\t                where a.actuator <> coalesce((select b.actuator from deleted b where b.id = a.id),-1)\r\n\t                ))\r\n                    -- log new location info including stamp\r\n\t                insert into t_drivers_to_update (ix_driver, id_actuators_ids, affectedfrom, flag_reason)\r\n\t\t                select d.ix_driver, a.id\r\n\t\t\t\t\t\t\t,case when min(e.edatetime) > d.date_start then min(e.edatetime)  else d.date_start end\r\n\t\t\t                ,0x00001000\r\n\t\t                from deleted a\r\n\t\t\t                inner join t_drivers d on a.actuator = d.ix_driver\r\n\t\t\t\t\t\t\tinner join t_events e on a.id = e.actuator_id\r\n\t\t\t                where a.actuator <> coalesce((select b.actuator from inserted b where b.id = a.id),-1)\r\n\t\t\t\t\t\t\tand e.esubtype >= 0x0400 and e.esubtype < 0x04ff\r\n\t\t\t\t\t\t\tgroup by d.ix_driver, a.id, d.date_start\r\n\t                union \r\n\t\t                select d.ix_driver, a.id\r\n\t\t\t\t\t\t\t,case when min(e.edatetime) > d.date_start then min(e.edatetime)  else d.date_start end\r\n\t\t\t                ,0x00002000\r\n\t\t                from inserted a \r\n\t\t\t                inner join t_drivers d on a.actuator = d.ix_driver\r\n\t\t\t\t\t\t\tinner join t_events e on a.id = e.actuator_id\r\n\t\t\t                where a.actuator <> coalesce((select b.actuator from deleted b where b.id = a.id),-1)\r\n\t\t\t\t\t\t\tand e.esubtype >= 0x0400 and e.esubtype < 0x04ff\r\n\t\t\t\t\t\t\tgroup by d.ix_driver, a.id, d.date_start\r\n                ;\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// value_minutes is a persisted computed column over the schema-bound f_suppl_minutes. SQL
		/// Server refuses to drop such a function while a column still uses it, so the column is
		/// dropped first and re-added after the function is recreated. DBUpdate_3_3_25 runs this
		/// whole method again.
		/// </summary>
		private void DBUpdate_3_1_42(SqlCommand sqlCmd)
		{
			string cmdText = "  \r\n                if exists(select object_NAME(object_id), * from sys.columns where object_NAME(object_id) = N't_driver_supplement' and name = N'value_minutes')\r\n\t                alter table t_driver_supplement drop column value_minutes\r\n\r\n                IF OBJECT_ID(N'f_suppl_minutes', N'FN') IS NOT NULL\r\n\t                DROP FUNCTION dbo.f_suppl_minutes;\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// f_suppl_minutes examples: '1 02:30' gives 1440 + 30 + 120 = 1590. '-1:30' is
			// rewritten to '-01:30' and gives -30 - 60 = -90. '1,5' becomes '1.5' and gives 90. A
			// leading '-' sets @negate, which subtracts positive day and minute parts, while the
			// hour part keeps its own sign.
			cmdText = "\r\n                CREATE FUNCTION [dbo].[f_suppl_minutes](@value varchar(30)) RETURNS int\r\n                WITH SCHEMABINDING\r\n                AS\r\n                BEGIN\r\n\t                declare @negate int;\r\n\t                declare @stmp varchar(30);\r\n\t                declare @vtmp real;\r\n\t                declare @pos int;\r\n\t                declare @minutes int;\r\n\t                set @negate = 0;\r\n\t                set @minutes = 0;\r\n\r\n\t                set @value = RTRIM(LTRIM(@value));\r\n\t                set @value = REPLACE(@value,',','.');\r\n\r\n\t                set @pos = charindex('-',@value);\r\n\t                if (@pos = 1) -- negatve value \r\n\t\t\t\t\tbegin\r\n\t\t                set @negate = 1;\r\n\t\t\t\t\t\t-- add 0 so cast will not complain -:30 or -.50\r\n\t\t\t\t\t\tset @value = '-0' + substring(@value,2,30);\r\n\t\t\t\t\tend\r\n\t\t\t\t\t \r\n\t                set @pos = charindex(' ',@value);\r\n\t                if (@pos > 0) -- days in the form dd\r\n\t                begin\r\n\t\t                set @stmp = substring(@value,1,@pos-1);\r\n\t\t                set @value =  substring(@value,@pos+1,30);\r\n\t\t                if(isnumeric(@stmp) = 1)\r\n\t\t                begin\r\n\t\t\t                set @vtmp =  cast(@stmp as real);\r\n\t\t\t                if (@negate > 0 and @vtmp > 0)\r\n\t\t\t\t                set @minutes = @minutes - @vtmp * 1440;\r\n\t\t\t                else\r\n\t\t\t\t                set @minutes = @minutes + @vtmp * 1440;\r\n\t\t                end\r\n\t                end\r\n\r\n\t                set @pos = charindex(':',@value);\r\n\t                if (@pos > 0) -- day in the fom hh:mm\r\n\t                begin\r\n\t\t                set @stmp =  substring(@value,@pos+1,30);\r\n\t\t                set @value = substring(@value,1,@pos-1);\r\n\t\t                if(isnumeric(@stmp) = 1)\r\n\t\t                begin\r\n\t\t\t                set @vtmp =  cast(@stmp as real);\r\n\t\t\t                if (@negate > 0 and @vtmp > 0)\r\n\t\t\t\t                set @minutes = @minutes - @vtmp;\r\n\t\t\t                else\r\n\t\t\t\t                set @minutes = @minutes + @vtmp;\r\n\t\t                end\r\n\t                end\r\n\t\t\t\t\t \r\n\t                if(isnumeric(@value) = 1)\r\n\t                begin\r\n\t\t                set @vtmp =  cast(@value as real);\r\n\t\t                if (@negate > 0 and @vtmp > 0)\r\n\t\t\t                set @minutes = @minutes - @vtmp * 60;\r\n\t\t                else\r\n\t\t\t                set @minutes = @minutes + @vtmp * 60;\r\n\t                end\r\n\t                RETURN @minutes\r\n                END\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			// Makes dbo the owner of the tplus schema if it is not already. The computed column is
			// re-added only when t_driver_supplement exists.
			cmdText = "\r\n                if not ((select USER_NAME([principal_id]) from sys.schemas where name = N'tplus') = N'dbo')\r\n\t                ALTER AUTHORIZATION ON SCHEMA::[tplus] TO [dbo]\r\n\r\n                if exists(select * from sys.tables where name = N't_driver_supplement')\r\n\t                ALTER table t_driver_supplement add [value_minutes]  AS [dbo].[f_suppl_minutes]([value]) persisted\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			cmdText = "  \r\n                IF OBJECT_ID(N'f_sortable_version', N'FN') IS NOT NULL\r\n\t                DROP FUNCTION [dbo].[f_sortable_version]\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
			cmdText = "\r\n\t\t\t\tCREATE FUNCTION [dbo].[f_sortable_version](@value varchar(25)) RETURNS varchar(45)\r\n\t\t\t\tAS\r\n\t\t\t\tBEGIN\r\n\t\t\t\t\tRETURN cast( cast(parsename(@value,4) as bigint)* 1000000000000 + cast(parsename(@value,3) as bigint)* 100000000 + cast(parsename(@value,2) as bigint)* 10000 + cast(parsename(@value,1) as bigint) as varchar(45))\r\n\t\t\t\tEND\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_43(SqlCommand sqlCmd)
		{
			DriverNotesLoader.UpdateTable2(sqlCmd);
		}

		/// <summary>
		/// COL_LENGTH returns -1 for a max column, so t_settings.value is altered to nvarchar(max)
		/// only when it is not one already.
		/// </summary>
		private void DBUpdate_3_1_44(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                if exists(select 1 from sys.columns where object_NAME(object_id) = 't_settings' and name = 'value')\r\n\t                IF (COL_LENGTH('[t_settings]', 'value') > -1)\r\n\t\t                alter table t_settings alter column value nvarchar(max)\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_45(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update3(sqlCmd);
		}

		private void DBUpdate_3_1_46(SqlCommand sqlCmd)
		{
			VehicleLoader.Update1(sqlCmd);
		}

		private void DBUpdate_3_1_48(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_drivers' AND name = 'UniqueId')\r\n\t\t                ALTER TABLE t_drivers ADD UniqueId uniqueidentifier NULL\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_1_49(SqlCommand sqlCmd)
		{
			DriverRestTimeLoader.UpdateTable1(sqlCmd);
		}

		private void DBUpdate_3_3_1(SqlCommand sqlCmd)
		{
			TelematicsModulonLoader.CreateTables(sqlCmd);
		}

		private void DBUpdate_3_3_4(SqlCommand sqlCmd)
		{
			InfringementBaseLoader.CreateTablesUpdate6(sqlCmd);
		}

		private void DBUpdate_3_3_5(SqlCommand sqlCmd)
		{
			CreateMaintenanceProcedures.CreateStoredProcedures(sqlCmd, false);
		}

		/// <summary>
		/// Replaces two foreign keys to t_drivers with ON DELETE CASCADE variants. The new names
		/// carry a _cascaded suffix, which lets the existence checks tell old keys from new ones.
		/// WITH CHECK validates existing rows when each key is added.
		/// </summary>
		private void DBUpdate_3_3_6(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF EXISTS (SELECT 1  FROM sys.foreign_keys  WHERE object_id = OBJECT_ID(N'FK_t_driver_professional_driver_qualifications_header_t_drivers')\r\n                   AND parent_object_id = OBJECT_ID(N't_driver_professional_driver_qualifications_header')\r\n                )\r\n                  ALTER TABLE [t_driver_professional_driver_qualifications_header] DROP CONSTRAINT [FK_t_driver_professional_driver_qualifications_header_t_drivers]\r\n\r\n                IF NOT EXISTS (SELECT 1  FROM sys.foreign_keys  WHERE object_id = OBJECT_ID(N'FK_t_driver_professional_driver_qualifications_header_t_drivers_cascaded')\r\n                   AND parent_object_id = OBJECT_ID(N't_driver_professional_driver_qualifications_header')\r\n                )\r\n\t                ALTER TABLE [t_driver_professional_driver_qualifications_header]  WITH CHECK ADD  CONSTRAINT [FK_t_driver_professional_driver_qualifications_header_t_drivers_cascaded] FOREIGN KEY([driver_id])\r\n\t\t                REFERENCES [t_drivers] ([ix_driver]) ON DELETE CASCADE\r\n\r\n                IF EXISTS (SELECT 1  FROM sys.foreign_keys  WHERE object_id = OBJECT_ID(N'FK_t_driver_professional_driver_qualifications_t_drivers')\r\n                   AND parent_object_id = OBJECT_ID(N't_driver_professional_driver_qualifications')\r\n                )\r\n                  ALTER TABLE [t_driver_professional_driver_qualifications] DROP CONSTRAINT [FK_t_driver_professional_driver_qualifications_t_drivers]\r\n\r\n                IF NOT EXISTS (SELECT 1  FROM sys.foreign_keys  WHERE object_id = OBJECT_ID(N'FK_t_driver_professional_driver_qualifications_t_drivers_cascaded')\r\n                   AND parent_object_id = OBJECT_ID(N't_driver_professional_driver_qualifications')\r\n                )\r\n\t                ALTER TABLE [t_driver_professional_driver_qualifications]  WITH CHECK ADD  CONSTRAINT [FK_t_driver_professional_driver_qualifications_t_drivers_cascaded] FOREIGN KEY([driver_id])\r\n\t\t                REFERENCES [t_drivers] ([ix_driver]) ON DELETE CASCADE\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Adds country-of-establishment columns to t_drivers and t_groups, plus matching columns
		/// to t_base_tree. r_group_insert_delete fills t_base_tree from v_base_tree_loader by these
		/// names, and those views are rebuilt only after all steps.
		/// </summary>
		private void DBUpdate_3_3_7(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_drivers') AND name = 'country_establishment')\r\n                    ALTER TABLE t_drivers ADD country_establishment tinyint NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_groups') AND name = 'country_establishment_drivers')\r\n                    ALTER TABLE t_groups ADD country_establishment_drivers tinyint NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_groups') AND name = 'country_establishment_vehicles')\r\n                    ALTER TABLE t_groups ADD country_establishment_vehicles tinyint NULL;\r\n\r\n                --update to t_base_tree (this is a copy table of t_groups )\r\n                IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N't_base_tree') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) BEGIN\r\n                    IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_base_tree') \r\n                                    AND name = 'country_establishment_drivers')\r\n                        ALTER TABLE [t_base_tree] ADD country_establishment_drivers tinyint NULL;\r\n    \r\n                    IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_base_tree') \r\n                                    AND name = 'country_establishment_vehicles')\r\n                        ALTER TABLE [t_base_tree] ADD country_establishment_vehicles tinyint NULL;\r\n                END\r\n                ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_3_9(SqlCommand sqlCmd)
		{
			// SQL Server fills a timestamp column for existing rows itself, so adding it as NOT
			// NULL needs no default.
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_supplement_base_types') AND name = 'stamp')\r\n                    ALTER TABLE t_supplement_base_types ADD stamp timestamp NOT NULL;\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_3_10(SqlCommand sqlCmd)
		{
			ScheduleItemLoader.UpdateTable_3_3_10(sqlCmd);
		}

		private void DBUpdate_3_3_12(SqlCommand sqlCmd)
		{
			StatisticJobPlannerRequestLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_3_13(SqlCommand sqlCmd)
		{
			StatisticJobPlannerRequestLoader.CreateTableWithItemType(sqlCmd);
		}

		private void DBUpdate_3_3_14(SqlCommand sqlCmd)
		{
			InfringementBaseLoader.CreateTablesUpdate7(sqlCmd);
		}

		private void DBUpdate_3_3_15(SqlCommand sqlCmd)
		{
			ReferenceLoader.UpdateTableAddImportSource(sqlCmd);
		}

		private void DBUpdate_3_3_16(SqlCommand sqlCmd)
		{
			TelematicPlanLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_3_17(SqlCommand sqlCmd)
		{
			ReferenceImportInfoLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_3_19(SqlCommand sqlCmd)
		{
			DBTimeZone.DBUpdate_TimeZoneInfoId(sqlCmd);
		}

		private void DBUpdate_3_3_20(SqlCommand sqlCmd)
		{
		}

		private void DBUpdate_3_3_21(SqlCommand sqlCmd)
		{
			ReportConfigLoader.TableUpdate1(sqlCmd);
		}

		private void DBUpdate_3_3_22(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update4(sqlCmd);
		}

		private void DBUpdate_3_3_23(SqlCommand sqlCmd)
		{
		}

		private void DBUpdate_3_3_24(SqlCommand sqlCmd)
		{
			TelematicPlanLoader.TableIncreaseColumnSize(sqlCmd);
		}

		/// <summary>
		/// Reruns the 3.1.42 body. That method drops before it creates, so a second run rebuilds
		/// f_suppl_minutes, value_minutes and f_sortable_version.
		/// </summary>
		private void DBUpdate_3_3_25(SqlCommand sqlCmd)
		{
			DBUpdate_3_1_42(sqlCmd);
		}

		private void DBUpdate_3_3_29(SqlCommand sqlCmd)
		{
			EventLoader.FixEventSourceAssignmentCardInsertWithdrawal(sqlCmd);
		}

		private void DBUpdate_3_3_31(SqlCommand sqlCmd)
		{
			SupplementBaseTypesLoader.UpdateTable1(sqlCmd);
		}

		private void DBUpdate_3_3_32(SqlCommand sqlCmd)
		{
			ServiceLogLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_3_34(SqlCommand sqlCmd)
		{
			SupplementBaseTypesLoader.UpdateTable2(sqlCmd);
		}

		private void DBUpdate_3_3_35(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS(SELECT* FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_groups') AND name = 'external_id')\r\n                    ALTER TABLE t_groups ADD external_id varchar(30) NULL;\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_3_37(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update5(sqlCmd);
		}

		/// <summary>
		/// Recomputes refcount, disccount and lastCollectionDateTime on t_actuators_ids from
		/// t_references rows of reftype 1 or 33. Example: three reftype-1 and two reftype-33 rows
		/// give refcount 5 and disccount 2. Because of the inner join, identifications without any
		/// such reference keep their old values.
		/// </summary>
		private void DBUpdate_3_3_39(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                update tact\r\n                    set refcount = t2.calcrefcount, disccount = t2.calcdisccount,  lastCollectionDateTime = t2.maxlastCollectionDateTime\r\n                    from t_actuators_ids tact\r\n                inner join (SELECT source_id\r\n                        , sum(case when(reftype = 1 or reftype = 33) then 1 else 0 end) as calcrefcount  --all references\r\n\t\t                , sum(case when reftype = 33 then 1 else 0 end) as calcdisccount    --only discs\r\n\t\t                , max(r.collection_dtime) as maxlastCollectionDateTime\r\n                    FROM t_references r\r\n                        WHERE(reftype = 1 OR reftype = 33)\r\n                     group by r.source_id ) t2 \r\n                on t2.source_id = tact.ix_identification\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Adding a NOT NULL column to a table with rows needs the named DEFAULT, which fills
		/// existing rows with 0.
		/// </summary>
		private void DBUpdate_3_3_40(SqlCommand sqlCmd)
		{
			string cmdText = "IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'WebDefault' AND [object_id] = Object_ID(N't_job_plans'))\r\nBEGIN\r\n    ALTER TABLE t_job_plans ADD WebDefault bit NOT NULL CONSTRAINT DF_t_job_plans_WebDefault DEFAULT (0);\r\nEND;\r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_3_43(SqlCommand sqlCmd)
		{
			EventVuCardIWRecordsLoader.TableUpdateConstraints(sqlCmd);
		}

		private void DBUpdate_3_3_44(SqlCommand sqlCmd)
		{
			TelematicPlanLoader.TableAddIsExecutingColumn(sqlCmd);
		}

		private void DBUpdate_3_3_45(SqlCommand sqlCmd)
		{
			CompanyCardLoader.AddGenerationColumn(sqlCmd);
		}

		private void DBUpdate_3_5_03(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'OutputType' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [OutputType] int NOT NULL CONSTRAINT DF_t_job_triggers_output_type DEFAULT 0\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_04(SqlCommand sqlCmd)
		{
			EventsModified.CreateTableAndTriggers(sqlCmd);
		}

		private void DBUpdate_3_5_05(SqlCommand sqlCmd)
		{
			SupplementRulesLoader.UpdateTable2(sqlCmd);
		}

		/// <summary>
		/// Adds action, log_level and module to t_log with defaults. DBUpdate_3_5_46 later drops
		/// these same columns again before renaming the table.
		/// </summary>
		private void DBUpdate_3_5_06(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = 'action')\r\n                begin\r\n                    alter table t_log add action smallint  null default 0 ;\r\n                end;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = 'log_level')\r\n                begin\r\n                    alter table t_log add log_level smallint null default 0;\r\n                end\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = 'module')\r\n                begin\r\n                    alter table t_log add module nvarchar(500) null default '-' ;\r\n                end\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_07(SqlCommand sqlCmd)
		{
			SupplementRulesLoader.UpdateTable3(sqlCmd);
		}

		private void DBUpdate_3_5_10(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'RecipientList' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [RecipientList] nvarchar(MAX) NULL\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_11(SqlCommand sqlCmd)
		{
			DriverProfessionalDriverQualificationsHeaderLoader.AddCardExpirationToTable(sqlCmd);
		}

		private void DBUpdate_3_5_13(SqlCommand sqlCmd)
		{
			// t_base_tree needs both inherited country columns because r_group_insert_delete
			// copies them from v_base_tree_loader by name.
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'inh_country_establishment_drivers' AND Object_ID = Object_ID(N't_base_tree'))\r\nBEGIN\r\n    ALTER TABLE [t_base_tree] ADD [inh_country_establishment_drivers] tinyint NULL\r\nEND;\r\n\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'inh_country_establishment_vehicles' AND Object_ID = Object_ID(N't_base_tree'))\r\nBEGIN\r\n    ALTER TABLE [t_base_tree] ADD [inh_country_establishment_vehicles] tinyint NULL\r\nEND;\r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_14(SqlCommand sqlCmd)
		{
			EventGnssPlacesLoader.TableUpdate2(sqlCmd);
		}

		private void DBUpdate_3_5_16(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update6(sqlCmd);
		}

		private void DBUpdate_3_5_18(SqlCommand sqlCmd)
		{
			SupplementBaseTypesLoader.UpdateTable3(sqlCmd);
		}

		private void DBUpdate_3_5_20(SqlCommand sqlCmd)
		{
			JobLogLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_5_21(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_vehicles' AND name = 'UniqueId')\r\n\t\t                ALTER TABLE t_vehicles ADD UniqueId uniqueidentifier NULL\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_22(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update7(sqlCmd);
		}

		private void DBUpdate_3_5_25(SqlCommand sqlCmd)
		{
			JobLogLoader.ChangeDateTimeOffsetToDateTime(sqlCmd);
		}

		private void DBUpdate_3_5_27(SqlCommand sqlCmd)
		{
			ReferenceLoader.UpdateTable3(sqlCmd);
		}

		private void DBUpdate_3_5_28(SqlCommand sqlCmd)
		{
			CompanyCardLoader.TableUpdate2(sqlCmd);
		}

		private void DBUpdate_3_5_30(SqlCommand sqlCmd)
		{
			// As with other timestamp columns, SQL Server fills existing rows itself, so NOT NULL
			// is accepted without a default.
			string cmdText = "\r\n                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_vehicles' AND name = 'stamp')\r\n\t\t                ALTER TABLE t_vehicles ADD stamp timestamp NOT NULL\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_31(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS where constraint_name = 'uk_t_users_name')\r\n\t                ALTER TABLE t_users DROP CONSTRAINT uk_t_users_name\r\n            ;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_32(SqlCommand sqlCmd)
		{
			TelematicsWebfleetLoader.CreateTable(sqlCmd);
		}

		private void DBUpdate_3_5_35(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF EXISTS (SELECT 1 FROM dbo.sysindexes WHERE id = OBJECT_ID(N't_events_base') AND name = N'ix_events_edatetime')\r\n                    DROP INDEX [ix_events_edatetime] ON [t_events_base]";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_36(SqlCommand sqlCmd)
		{
			ExportConfigurationLoader.Update8(sqlCmd);
		}

		private void DBUpdate_3_5_42(SqlCommand sqlCmd)
		{
			ActuatorsIdentificationsLoader.DbUpdate1(sqlCmd);
		}

		private void DBUpdate_3_5_43(SqlCommand sqlCmd)
		{
			// SummaryRead is added only together with SummaryInfo. A table that already has
			// SummaryInfo but not SummaryRead stays without it.
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'SummaryInfo' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [SummaryInfo] nvarchar(MAX) NULL\r\n    ALTER TABLE [t_job_results] ADD [SummaryRead] bit NOT NULL CONSTRAINT DF_t_job_results_ReportRead DEFAULT (0);\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_45(SqlCommand sqlCmd)
		{
			// Adds last_changed_by and last_changed_on to six tables. t_groups and t_base_tree
			// both get them because the tree trigger copies them from v_base_tree_loader.
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_drivers') AND name = 'last_changed_by')\r\n                    ALTER TABLE t_drivers ADD last_changed_by bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_drivers') AND name = 'last_changed_on')\r\n                    ALTER TABLE t_drivers ADD last_changed_on datetime NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_vehicles') AND name = 'last_changed_by')\r\n                    ALTER TABLE t_vehicles ADD last_changed_by bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_vehicles') AND name = 'last_changed_on')\r\n                    ALTER TABLE t_vehicles ADD last_changed_on datetime NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_users') AND name = 'last_changed_by')\r\n                    ALTER TABLE t_users ADD last_changed_by bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_users') AND name = 'last_changed_on')\r\n                    ALTER TABLE t_users ADD last_changed_on datetime NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_groups') AND name = 'last_changed_by')\r\n                    ALTER TABLE t_groups ADD last_changed_by bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_groups') AND name = 'last_changed_on')\r\n                    ALTER TABLE t_groups ADD last_changed_on datetime NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_base_tree') AND name = 'last_changed_by')\r\n                    ALTER TABLE t_base_tree ADD last_changed_by bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_base_tree') AND name = 'last_changed_on')\r\n                    ALTER TABLE t_base_tree ADD last_changed_on datetime NULL;\r\n\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_company_cards') AND name = 'last_changed_by')\r\n                    ALTER TABLE t_company_cards ADD last_changed_by bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_company_cards') AND name = 'last_changed_on')\r\n                    ALTER TABLE t_company_cards ADD last_changed_on datetime NULL;\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_46(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_ack_log') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n                begin \r\n                    DECLARE @ConstraintName nvarchar(200)\r\n                    IF EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = 'action')\r\n                    begin\r\n                        SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS\r\n                            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_log')\r\n                                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns\r\n                            WHERE NAME = N'action'\r\n                            AND object_id = OBJECT_ID(N't_log'))\r\n                        IF @ConstraintName IS NOT NUll\r\n                            EXEC('ALTER TABLE t_log DROP CONSTRAINT ' + @ConstraintName)\r\n                        ALTER TABLE t_log DROP COLUMN action\r\n                        SET @ConstraintName = NULL\r\n                    end;\r\n                    IF EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = 'log_level')\r\n                    begin\r\n                        SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS\r\n                            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_log')\r\n                                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns\r\n                            WHERE NAME = N'log_level'\r\n                            AND object_id = OBJECT_ID(N't_log'))\r\n                        IF @ConstraintName IS NOT NUll\r\n                            EXEC('ALTER TABLE t_log DROP CONSTRAINT ' + @ConstraintName)\r\n                        ALTER TABLE t_log DROP COLUMN log_level\r\n                        SET @ConstraintName = NULL\r\n                    end\r\n                    IF EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = 'module')\r\n                    begin\r\n                        SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS\r\n                            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_log')\r\n                                AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns\r\n                            WHERE NAME = N'module'\r\n                            AND object_id = OBJECT_ID(N't_log'))\r\n                        IF @ConstraintName IS NOT NUll\r\n                            EXEC('ALTER TABLE t_log DROP CONSTRAINT ' + @ConstraintName)\r\n                        ALTER TABLE t_log DROP COLUMN module\r\n                    end\r\n                    EXEC sp_rename 't_log', 't_ack_log'\r\n                end\r\n\t\t\t";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_3_5_47(SqlCommand sqlCommand)
		{
			LogLoader.CreateTable(sqlCommand);
		}

		private void DBUpdate_3_5_48(SqlCommand sqlCommand)
		{
			LogLoader.AddColumnGroupIdAndGroupName(sqlCommand);
		}

		private void DBUpdate_3_5_49(SqlCommand sqlCommand)
		{
			LogLoader.FixNVarchar1Length(sqlCommand);
		}

		private void DBUpdate_3_5_50(SqlCommand sqlCommand)
		{
			LogLoader.AddColumnAffectedEntityType(sqlCommand);
		}

		private void DBUpdate_3_5_51(SqlCommand sqlCommand)
		{
			ReferenceLoader.UpdateTable4(sqlCommand);
		}

		/// <summary>
		/// Two renames in this order. An existing t_log becomes t_log_activities when that name is
		/// free, which frees t_log for t_ack_log. Reversed, the second check would still see t_log
		/// and skip. Both guards make a repeated run a no-op.
		/// </summary>
		private void DBUpdate_3_7_02(SqlCommand sqlCommand)
		{
			string cmdText = "\r\n                IF EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) AND NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log_activities') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n                BEGIN\r\n                    EXEC sp_rename 't_log', 't_log_activities';\r\n                END\r\n                IF EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_ack_log') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) AND NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n                BEGIN\r\n                    EXEC sp_rename 't_ack_log', 't_log';\r\n                END\r\n\t\t\t";
			sqlCommand.CommandText = cmdText;
			sqlCommand.ExecuteNonQuery();
		}

		private void DBUpdate_3_7_03(SqlCommand sqlCommand)
		{
			ExportColumnLoader.UpdateTable1(sqlCommand);
		}

		private void DBUpdate_3_7_08(SqlCommand sqlCommand)
		{
			// Same timestamp pattern as above: existing rows are filled by SQL Server, so NOT NULL
			// needs no default.
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_actuators_ids') AND name = 'stamp')\r\n                BEGIN\r\n                    ALTER TABLE t_actuators_ids ADD stamp TIMESTAMP NOT NULL;\r\n                END\r\n            ";
			sqlCommand.CommandText = cmdText;
			sqlCommand.ExecuteNonQuery();
		}

		private void DBUpdate_3_7_10(SqlCommand sqlCommand)
		{
			EventGnssPlacesLoader.TableUpdate3(sqlCommand);
			EventBorderCrossingLoader.TableCreate(sqlCommand);
			EventLoadUnloadOperationLoader.TableCreate(sqlCommand);
			EventLoadTypeEntryLoader.TableCreate(sqlCommand);
		}

		private void DBUpdate_3_7_11(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'ExportDate' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [ExportDate] datetime NULL;\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_4_0_8(SqlCommand sqlCmd)
		{
			EventGnssPlacesLoader.TableUpdate4(sqlCmd);
		}

		private void DBUpdate_4_0_9(SqlCommand sqlCmd)
		{
			VehicleLoader.Update3(sqlCmd);
			DriverDayActivityDetailsLoader.DbUpdateTable(sqlCmd);
			DriverDayActivityLoader.Update2(sqlCmd);
			DriverDayActivitiesInitLoaderClr.Update2(sqlCmd);
			DriverDayShiftCorrectionLoader.UpdateTable2(sqlCmd);
		}

		private void DBUpdate_4_0_14(SqlCommand sqlCmd)
		{
			GroupCompanyCardLoader.TableCreate(sqlCmd);
		}

		private void DBUpdate_4_0_15(SqlCommand sqlCmd)
		{
			string cmdText = "\r\nIF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'GroupId' AND Object_ID = Object_ID(N't_job_results'))\r\nBEGIN\r\n    ALTER TABLE [t_job_results] ADD [GroupId] BIGINT NULL;\r\nEND;";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Creates supplement base type 45 as a copy of type 15 with a new explanation, using
		/// IDENTITY_INSERT to set the id. The existing texts of 15 move to 45, 15 moves to position
		/// 4 and gets new texts in four languages, and tariff 0 is linked to 45. A second block
		/// covers a database where 45 sits at position 4: it rewrites 15's texts and moves 45 to
		/// position 1. The C# strings go into SQL literals, so a quote added there must be doubled.
		/// </summary>
		private void DBUpdate_4_0_81(SqlCommand sqlCmd)
		{
			string row45Explanation = "Korrektur: Saldokorrektur";
			string deuShort = "AK";
			string deuLongText = "Arbeitszeit-Korr.";
			string deuExplanation = "Saldokorrektur durch Änderung der Arbeitszeit";
			string engShort = "WC";
			string engLongText = "Work balance corr.";
			string engExplanation = "Balance correction by change of the working hours";
			string fraShort = "CT";
			string fraLongText = "Corr. solde travail";
			string fraExplanation = "Correction du solde par modification des heures de travail";
			string itaShort = "CL";
			string itaLongText = "Corr. bilan. lavoro";
			string itaExplanation = "Correzione del bilancio tramite modifica delle ore di lavoro";
			string cmdText = "\r\nif not exists (select * from t_supplement_base_types where id = 45)\r\nbegin\r\n\tset identity_insert t_supplement_base_types on;\r\n\t\tinsert into t_supplement_base_types\r\n\t\t\t\t(id,\tstpTyp,\tstpPosition,\tstpShort,\tstpLText,\t\t\tstpExplanation,\t   stpColor,\tstpAcountFlag,\tstpLawFlag,\tstpAttest, stpValue)\r\n\t\tselect\t 45,\t5,\t\t1,\t\t\t\tstpShort,\tstpLText,\t\t\t'" + row45Explanation
				+ "',\t1,\t\t\t0,\t\t\t\t0,\t\t\t0,\t\t\t0\r\n\t\t\tfrom t_supplement_base_types where id = 15\r\n\tset identity_insert t_supplement_base_types off;\r\n\r\n    update t_supplement_texts set baseid = 45 where baseid = 15 --reuse text of old previous correction\r\n\tupdate t_supplement_base_types set stpPosition = 4\twhere id = 15 -- move to top\r\n\r\n\tinsert into t_supplement_texts\t(baseid, lang, stpShort, stpLText, stpExplanation)\r\n\t\tvalues\t\t\t\t\t\t(15,\t 'DEU','" + deuShort + "',\t'" + deuLongText + "',\t'" + deuExplanation
				+ "');\r\n\tinsert into t_supplement_texts\t(baseid, lang, stpShort, stpLText, stpExplanation)\r\n\t\tvalues\t\t\t\t\t\t(15,\t 'ENG','" + engShort + "',\t'" + engLongText + "',\t'" + engExplanation
				+ "');\r\n\tinsert into t_supplement_texts\t(baseid, lang, stpShort, stpLText, stpExplanation)\r\n\t\tvalues\t\t\t\t\t\t(15,\t 'FRA','" + fraShort + "',\t'" + fraLongText + "',\t'" + fraExplanation
				+ "');\r\n\tinsert into t_supplement_texts\t(baseid, lang, stpShort, stpLText, stpExplanation)\r\n\t\tvalues\t\t\t\t\t\t(15,\t 'ITA','" + itaShort + "',\t'" + itaLongText + "',\t'" + itaExplanation
				+ "');\r\n\r\n\tinsert into t_tariff_supplements (tariffid, supplid) values (0, 45);\r\nend;\r\n\r\n-- update intermediate stored text and order\r\nif exists (select * from t_supplement_base_types where id = 45 and stpPosition = 4)\r\nbegin\r\n\tupdate t_supplement_base_types set stpShort = '" + deuShort + "', stpLText = '" + deuLongText + "',\tstpExplanation = '" + deuExplanation
				+ "', stpPosition = 4\r\n\t\twhere id = 15\r\n\tupdate t_supplement_texts set stpShort = '" + deuShort + "', stpLText = '" + deuLongText + "',\tstpExplanation = '" + deuExplanation
				+ "'\r\n\t\twhere baseid = 15 and lang = 'DEU'\r\n\tupdate t_supplement_texts set stpShort = '" + engShort + "', stpLText = '" + engLongText + "',\tstpExplanation = '" + engExplanation
				+ "'\r\n\t\twhere baseid = 15 and lang = 'ENG'\r\n\tupdate t_supplement_texts set stpShort = '" + fraShort + "', stpLText = '" + fraLongText + "',\tstpExplanation = '" + fraExplanation
				+ "'\r\n\t\twhere baseid = 15 and lang = 'FRA'\r\n\tupdate t_supplement_texts set stpShort = '" + itaShort + "', stpLText = '" + itaLongText + "',\tstpExplanation = '" + itaExplanation
				+ "'\r\n\t\twhere baseid = 15 and lang = 'ITA'\r\n\tupdate t_supplement_base_types set stpPosition = 1\r\n\t\twhere id = 45\r\nend\r\n";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_4_0_84(SqlCommand sqlCmd)
		{
		}

		private void DBUpdate_4_0_85(SqlCommand sqlCmd)
		{
			TimaTerminalDisplayLoader.AddStampColumn(sqlCmd);
		}

		/// <summary>
		/// Adds timaterminaldisplay_id to t_drivers, t_groups and t_base_tree. The tree views and
		/// r_group_insert_delete select it by name, so all three tables need it before UpdateViews
		/// and UpdateTriggers run after the steps.
		/// </summary>
		private void DBUpdate_4_0_86(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_drivers') AND name = 'timaterminaldisplay_id')\r\n                    ALTER TABLE t_drivers ADD timaterminaldisplay_id bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_groups') AND name = 'timaterminaldisplay_id')\r\n                    ALTER TABLE t_groups ADD timaterminaldisplay_id bigint NULL;\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_base_tree') AND name = 'timaterminaldisplay_id')\r\n                    ALTER TABLE t_base_tree ADD timaterminaldisplay_id bigint NULL;\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_4_0_87(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_timaterminals') AND name = 'lang')\r\n                    ALTER TABLE t_timaterminals ADD lang nvarchar(10) NULL;\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_4_0_88(SqlCommand sqlCmd)
		{
			// Creates the covering index on ix_driver with date_creation included only when
			// sys.indexes does not list it.
			string cmdText = "\r\n                IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'ix_t_driving_licenses_checks_dateCreation' AND object_id = OBJECT_ID('t_driving_licenses_checks'))\r\n                BEGIN\r\n                    CREATE NONCLUSTERED INDEX [ix_t_driving_licenses_checks_dateCreation]\r\n                    ON [t_driving_licenses_checks] ([ix_driver])\r\n                    INCLUDE ([date_creation])\r\n                END\r\n\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		private void DBUpdate_4_0_89(SqlCommand sqlCmd)
		{
			string cmdText = "\r\n                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_license_monitor') AND name = 'windows_user')\r\n                    ALTER TABLE t_license_monitor ADD windows_user nvarchar(200) NULL;\r\n            ";
			sqlCmd.CommandText = cmdText;
			sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// The last step in code. A newer step must be named by the same pattern, for
		/// GetLatestVersionInCode, and added after this one in the DBUpgrade list.
		/// </summary>
		private void DBUpdate_4_0_90(SqlCommand sqlCmd)
		{
			EmailTemplateLoader.CreateTable(sqlCmd);
		}
	}
}
