namespace TachoPlus.DbConfigLib
{
	#region
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Windows.Forms;
	using DradeVik.Tplus.Common;
	using DradeVik.Tplus.Logger;
    using TachoPlus.Properties;

    #endregion

    public class DbUpgrader
	{
		//---
		// ab Version 0.8.0.0 wird die Datenbankversion im Schema geführt, da ja nicht immer lediglich die Software geändert wird.
		//
		// Wichtig: man sollte nie ohne ausdrückliche Erlaubnis den Major-Teil erhöhen, da sonst neuere Clients u.U. 
		//   nicht mehr auf eine noch nicht gelöschte ältere Release-Datenbank zugreifen können.

		public static readonly Version DB_COMPATIBLE_VER = new Version(3, 0, 23, 0); // letzter unkompatibler Versionssprung ordentlich verwaltet wird

		//---

		public Version Db_current_ver { get; private set; }
		/// <summary>
		/// Null until LoadDBVersion runs. Db_updateTo_ver also stays null when the result is
		/// Incompatible.
		/// </summary>
		public Version Db_compatible_ver { get; private set; }
		public Version Db_updateTo_ver { get; private set; }

		public bool IsDbVersionOk(SqlConnection sqlc, Version currentVersion)
		{			
            return LoadDBVersion(sqlc, currentVersion) == DbUpgradeStatus.OK;
		}

        public DbUpgradeStatus LoadDBVersion(SqlConnection sqlc, Version ver)
        {
            string sql = @"
				IF	EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_db_version') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
					IF EXISTS (SELECT * FROM t_db_version)
					    select top 1 * from t_db_version order by stamp desc;
                    ELSE
                        select '1.20.0.0' as current_ver, '1.20.0.0' as compatible_ver, 0 as locked;
				ELSE
					select '1.20.0.0' as current_ver, '1.20.0.0' as compatible_ver, 0 as locked;
			";

            DataSet ds = new DataSet();
            SqlDataAdapter sda = new SqlDataAdapter(sql, sqlc);
            sda.Fill(ds, "vacation");

            // The casts need string version columns and an int locked column, as the default row
            // supplies.
            Db_current_ver = new Version((string)ds.Tables[0].Rows[0]["current_ver"]);
            Db_compatible_ver = new Version((string)ds.Tables[0].Rows[0]["compatible_ver"]);

            if (Db_compatible_ver.CompareTo(ver) > 0) // incompatible db version, needs manual upgrade
            {
                return DbUpgradeStatus.Incompatible;
            }

            // update db version to software version for better distinction of db versions and easier updating
            Db_updateTo_ver = new Version(ver.Major, ver.Minor, ver.Build, 1);

            if (Db_current_ver.CompareTo(Db_updateTo_ver) < 0)
            {
                // The lock matters only when an update is due.
                if (ds.Tables[0].Columns.Contains("locked"))
                {
                    if ((int)ds.Tables[0].Rows[0]["locked"] > 0)
                    {
                        return DbUpgradeStatus.Locked;
                    }
                }

                return DbUpgradeStatus.NeedsUpdate;
            }

            return DbUpgradeStatus.OK;
        }
    }
}
