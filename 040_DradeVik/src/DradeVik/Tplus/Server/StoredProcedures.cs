using Microsoft.SqlServer.Server;
using DradeVik.Tplus;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using GaltaFen.DataContract.Enums;
using GaltaFen.DataContract.TachoGroups;


namespace DradeVik.Tplus.Server
{
    public class StoredProcedures
    {
		#region DLL Installation

		/// <summary>
		/// Every statement is guarded by an existence check, so this can run on a database where
		/// only some of these objects exist, or none. The user types are dropped first.
		/// </summary>
		public static void DropProcedures(SqlConnection sqlConnection, TplusServerDllVersion serverDllVersion)
		{
			var sqlCommandText = @"
-- al005 bugfix removed second schema tplus for al004 helper type
IF  EXISTS (SELECT * FROM sys.assembly_types at INNER JOIN sys.schemas ss on at.schema_id = ss.schema_id WHERE at.name = N'u_eventsubtype')
 DROP TYPE [u_eventsubtype]
-- for debug
IF  EXISTS (SELECT * FROM sys.assembly_types at INNER JOIN sys.schemas ss on at.schema_id = ss.schema_id WHERE at.name = N'u_flag_info')
 DROP TYPE [u_flag_info]

IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_driver_events') AND type in (N'P', N'PC'))
	DROP PROCEDURE s_driver_events
IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_driver_activities') AND type in (N'P', N'PC'))
	DROP PROCEDURE s_driver_activities
IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_update_all_driver_day_saldo') AND type in (N'P', N'PC'))
	DROP PROCEDURE s_update_all_driver_day_saldo;
IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_update_driver_day_saldo') AND type in (N'P', N'PC'))
	DROP PROCEDURE s_update_driver_day_saldo
IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'f_speed_decode') AND type in (N'FS'))
	DROP FUNCTION f_speed_decode
IF EXISTS(SELECT* FROM sys.objects WHERE object_id = OBJECT_ID(N'f_activitydetailflagsname') AND type in (N'FS'))
	DROP FUNCTION f_activitydetailflagsname
IF EXISTS(SELECT* FROM sys.objects WHERE object_id = OBJECT_ID(N'f_eventsubtypesname') AND type in (N'FS'))
	DROP FUNCTION f_eventsubtypesname

IF EXISTS(SELECT* FROM sys.objects WHERE object_id = OBJECT_ID(N'f_GetCountryEntryFromEventValue') AND type in (N'FS'))
	DROP FUNCTION f_GetCountryEntryFromEventValue

if EXISTS(SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'f_IxIdentificationToString') AND type in (N'FS'))
	DROP FUNCTION f_IxIdentificationToString

IF EXISTS(SELECT* FROM sys.objects WHERE object_id = OBJECT_ID(N'ConvertUtcToUserTime') AND type in (N'FS'))
	DROP FUNCTION ConvertUtcToUserTime

IF EXISTS(SELECT* FROM sys.objects WHERE object_id = OBJECT_ID(N'ConvertUserToUtcTime') AND type in (N'FS'))
	DROP FUNCTION ConvertUserToUtcTime
";

			// The whole batch goes out as one command. A failing DROP stops the statements after
			// it.
			using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
			{
				sqlCmd.CommandText = sqlCommandText;
				sqlCmd.ExecuteNonQuery();
			}
		}


		/// <summary>
		/// Each EXTERNAL NAME must match a public static method or type in the assembly by exact
		/// name. Renaming a method here without renaming it in C# makes CREATE fail.
		/// </summary>
		public static void CreateProcedures(SqlConnection sqlConnection, string assemblyName, TplusServerDllVersion serverDllVersion)
		{
			using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
			{
				// ReSharper disable LocalizableElement
				sqlCmd.CommandText =
					string.Format(@"
CREATE PROCEDURE s_update_all_driver_day_saldo
AS EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[s_update_all_driver_day_saldo]
			", assemblyName);
				sqlCmd.ExecuteNonQuery();

				sqlCmd.CommandText =
					string.Format(@"
CREATE PROCEDURE s_update_driver_day_saldo
	@cond [nvarchar](MAX),
	@timezoneinfoid [nvarchar](200) = null, 
	@isUtcTimeZone [bit] = 0
AS EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[s_update_driver_day_saldo]
			", assemblyName);
				sqlCmd.ExecuteNonQuery();

				sqlCmd.CommandText =
					string.Format(@"
CREATE TYPE u_eventsubtype
 EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.SqlEventSubType]
			", assemblyName);
				sqlCmd.ExecuteNonQuery();

				//al003 changed AS to RETURNS Only
				// drop / create helper functions
				// used for debugging with sql and sicsv
				sqlCmd.CommandText =
						  string.Format(@"
CREATE FUNCTION dbo.f_speed_decode(@input nvarchar(max)) RETURNS varbinary(max)
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[DecodeSpeedEvent]
            ", assemblyName);
				sqlCmd.ExecuteNonQuery();

				sqlCmd.CommandText =
						  string.Format(@"
CREATE FUNCTION dbo.f_activitydetailflagsname(@input int) RETURNS nvarchar(100)
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[ActivityDetailFlagsName]
            ", assemblyName);
				sqlCmd.ExecuteNonQuery();

				sqlCmd.CommandText =
						  string.Format(@"
CREATE FUNCTION dbo.f_eventsubtypesname(@input smallint) RETURNS nvarchar(100)
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[EventSubtypesName]
            ", assemblyName);
				sqlCmd.ExecuteNonQuery();

				sqlCmd.CommandText =
						  string.Format(@"
CREATE FUNCTION dbo.f_GetCountryEntryFromEventValue(@eventValue nvarchar(100), @eventType smallint) RETURNS nvarchar(3)
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[GetCountryEntryFromEventValue]
            ", assemblyName);
				sqlCmd.ExecuteNonQuery();

				sqlCmd.CommandText =
						  string.Format(@"
CREATE FUNCTION dbo.f_IxIdentificationToString(@ixIdentification varbinary(100)) RETURNS nvarchar(100)
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[IxIdentificationToString]", assemblyName);
				sqlCmd.ExecuteNonQuery();
			}


			// The time zone conversion functions are created only for the .NET 4 build. For
			// the other build they do not exist in the database.
			if (serverDllVersion == TplusServerDllVersion.TplusSQLServerDotNet4)
			{
				using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
				{
					//aq006: add timezone convert functions to sqlserver
					sqlCmd.CommandText =
						string.Format(@"
CREATE FUNCTION dbo.ConvertUtcToUserTime(@fromDateUtc datetime, @timeZoneId nvarchar(100)) RETURNS datetime
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[ConvertUtcToUserTime]
", assemblyName);
					sqlCmd.ExecuteNonQuery();

					sqlCmd.CommandText =
						string.Format(@"
CREATE FUNCTION dbo.ConvertUserToUtcTime(@fromDate datetime, @originTimeZoneInfoId nvarchar(100)) RETURNS datetime
EXTERNAL NAME [{0}].[DradeVik.Tplus.Server.StoredProcedures].[ConvertUserToUtcTime]
", assemblyName);
					sqlCmd.ExecuteNonQuery();
				}
			}
			// ReSharper restore LocalizableElement
		}

		#endregion DLL Installation

		#region s_update_all_driver_day_saldo

		[SqlProcedure]
        public static int s_update_all_driver_day_saldo()
        {
            int result = -1;

            // The context connection runs inside the caller's session and transaction. Work done
            // here is committed or rolled back with the calling batch.
            using (var conn = new SqlConnection(@"context connection=true"))
            {
                conn.Open();

                // Returns whatever UpdateDBAllTimezones reports. -1 remains only if that call
                // throws before assigning.
                result = new DriverSaldo(conn).UpdateDBAllTimezones();

                conn.Close();
            }

            return result;
        }
        #endregion s_update_all_driver_day_saldo

        #region s_update_driver_day_saldo

        [SqlProcedure]
        public static int s_update_driver_day_saldo(string cond, string timezoneinfoid, bool isUtcTimeZone)
        {
            int result = -1;

            // Runs on the caller's session, the same as the all-timezones procedure.
            using (var conn = new SqlConnection(@"context connection=true"))
            {
                conn.Open();

                result = new DriverSaldo(conn).UpdateDB(cond, new DBTimeZone(conn, timezoneinfoid, isUtcTimeZone), false);
            }

            return result;
        }

        #endregion s_update_driver_day_saldo

        #region Helper Functions

        //al003
        [SqlFunction]
        public static byte[] DecodeSpeedEvent(string speedValue)
        {
            // Takes the third semicolon-separated field and decodes it as Base64. Input with fewer
            // than three fields throws IndexOutOfRangeException, and a field that is not Base64
            // throws FormatException.
            return Convert.FromBase64String(speedValue.Split(';')[2]);
        }


        [SqlFunction]
        public static string ActivityDetailFlagsName(int enumValue)
        {

            return ((ActivityDetailFlags)enumValue).ToString();
        }

        [SqlFunction]
        public static string EventSubtypesName(short enumValue)
        {

            // SQL smallint is signed, so the value is reinterpreted as ushort first. For example,
            // -1 becomes 65535. Values with no matching name come back as their number.
            return ((EventSubtypes)(ushort)enumValue).ToString();
        }

        [SqlFunction]
        public static string GetCountryEntryFromEventValue(string eventValue, short eventType)
        {
            // The smallint passes through ushort here for the same reason as in EventSubtypesName.
            return EventBase.GetCountryIsoCodeFromEventValue(eventValue, (DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes)(ushort)eventType);
        }

        [SqlFunction]
        public static string IxIdentificationToString(byte[] ixIdentification)
        {
            return EventSourceIdentificationUtils.IdToText(ixIdentification, true);
        }

#if TPLUS_SQLSERVER
		// The string-zone conversions are the CLR assembly's TimeUtils (042's copy); the main assembly
		// builds this class for its DLL Installation region, which the database tools run.
		[SqlFunction]
		public static SqlDateTime ConvertUtcToUserTime(SqlDateTime fromDateUtc, string timeZoneId)
		{
			// SqlDateTime.Value throws on SQL NULL, so a NULL date raises an error instead of
			// returning NULL.
			return TimeUtils.ConvertUtcToUserTime(fromDateUtc.Value, timeZoneId);
		}

		[SqlFunction]
		public static SqlDateTime ConvertUserToUtcTime(SqlDateTime fromDate, string originTimeZoneInfoId)
		{
			// Like ConvertUtcToUserTime, a NULL date throws.
			return TimeUtils.ConvertUserToUtcTime(fromDate.Value, originTimeZoneInfoId);
		}

#endif
		#endregion
	}
}
