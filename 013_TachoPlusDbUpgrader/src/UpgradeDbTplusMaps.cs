/*
 * Reads, checks and upgrades the version of the maps database against LatestDbTplusMapsVersion.
 * The constructor reads the stored version through DbTmapsUtils and throws if none can be read.
 * DBUpgrade then runs DBUpdate_3 through UpgradeToVersion, which raises OnUpgradeAction, applies
 * the step and records the new version in t_db_version. After that it recreates the
 * uf_DistanceToBorder function. GetDbUpgradeStatus needs no instance: it compares the stored
 * version and the SQL Server version to decide whether an upgrade is due or possible.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus;
using TachoPlus.DbConfigLib;
using TachoPlus.DbConfigLib.DbTmaps;

namespace TachoPlus.DbUpgrader
{
    public class UpgradeDbTplusMaps
    {
        public const int DefaultTimeoutSeconds = 3600;

        /// <summary>
        /// Set by Init. DBUpgrade reads .Value, so it relies on the constructor having completed.
        /// </summary>
        public int? CurrentDbTplusMapsVersion { get; private set; }

        /// <summary>
        /// Target of DBUpgrade and threshold in GetDbUpgradeStatus: a stored version below 3 means
        /// an update is due.
        /// </summary>
        public const int LatestDbTplusMapsVersion = 3;

        public string GetDataBaseConnectionString { get; private set; }

        public UpgradeDbTplusMaps(string connectionStringForMapsDb)
        {
            GetDataBaseConnectionString = connectionStringForMapsDb;       

            // Reading the version here means an unreadable version makes the constructor throw, so
            // no instance exists without one.
            Init();
        }


        private void Init()
        {
            using (SqlConnectionWrapper sqlCW = new SqlConnectionWrapper(GetDataBaseConnectionString, IsolationLevel.Unspecified))
            {
                int? mapsDbVersionNumber = DbTmapsUtils.GetCurrentVersion(sqlCW.Connection, sqlCW.Transaction);

                // A null from GetCurrentVersion is treated as an error, not as version zero.
                if (!mapsDbVersionNumber.HasValue)
                {
                    CurrentDbTplusMapsVersion = null;
                    throw new ApplicationException("Error getting DbMaps version");
                }
                CurrentDbTplusMapsVersion = mapsDbVersionNumber.Value;
            }
        }

        /// <summary>
        /// Return DbStatus and the maps database version (null if Error)
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        /// <param name="geoSupportDatabaseName"></param>
        /// <returns></returns>
        public static Tuple<DbAddonStatus, int?> GetDbUpgradeStatus(SqlConnectionStringBuilder connectionStringBuilder, string geoSupportDatabaseName)
        {
            DbAddonStatus dbStatus = DbAddonStatus.Inexisting;
            int? mapsDbVersionNumber = null;

            // The caller's builder is changed in place: presence is checked from master, and on
            // return the catalog stays set to the maps database if it exists.
            connectionStringBuilder.InitialCatalog = "master";

            if (DbAccessHelper.IsDatabaseAlreadyPresent(connectionStringBuilder.ToString(), geoSupportDatabaseName))
            {
                connectionStringBuilder.InitialCatalog = geoSupportDatabaseName;

                using (SqlConnection sqlConn = new SqlConnectionWrapper(connectionStringBuilder.ToString(), IsolationLevel.Unspecified).Connection)
                {
                    mapsDbVersionNumber = DbTmapsUtils.GetCurrentVersion(sqlConn, null);

                    if (mapsDbVersionNumber.HasValue)
                    {
                        // For example, stored version 2 on server 10.50.1600.1 is below 11.0,
                        // giving NoSupportForUpdate. On 12.0.2000.8 it gives NeedsUpdate. Stored
                        // version 3 or higher gives OK.
                        if (mapsDbVersionNumber < LatestDbTplusMapsVersion)
                        {
                            Version v = MinimumSqlServerMajorVersionForMapsDbVersion(LatestDbTplusMapsVersion);
                            if (new Version(sqlConn.ServerVersion) < v)
                                dbStatus = DbAddonStatus.NoSupportForUpdate;
                            else
                                dbStatus = DbAddonStatus.NeedsUpdate;
                        }
                        else dbStatus = DbAddonStatus.OK;
                    }
                    //else *GetCurrentVersion == null* ; ERROR did not get DbTmaps version
                }
            }

            // Status stays Inexisting when the database is absent, and also when the version
            // could not be read, with a null version in that case.
            return new Tuple<DbAddonStatus, int?>(dbStatus, mapsDbVersionNumber);
        }

        public void DBUpgrade()
        {
            int currentVersion = CurrentDbTplusMapsVersion.Value;

            using (SqlConnectionWrapper sqlCW = new SqlConnectionWrapper(GetDataBaseConnectionString, IsolationLevel.Unspecified))
            {
                // There is a single step: any stored version below 3 goes straight to 3, running
                // DBUpdate_3 and writing one version row. At 3 or above nothing is applied.
                UpgradeToVersion(currentVersion, LatestDbTplusMapsVersion, sqlCW.Connection, DBUpdate_3); //version 3

                using (SqlCommand sqlCmd = sqlCW.Connection.CreateCommand())
                {
                    sqlCmd.CommandTimeout = DefaultTimeoutSeconds;
                    // Runs whether or not a step was applied, so the function is dropped and
                    // rebuilt on every call.
                    CreateProceduresAndFunctions(sqlCmd);
                }
            }

        }

        /// <summary>
        /// Versions 1 and 2 need major version 9. Version 3 and any other value need 11.
        /// </summary>
        private static Version MinimumSqlServerMajorVersionForMapsDbVersion(int version)
        {
            switch (version)
            {
                case 1:
                case 2:
                    return new Version(9, 0);  // 10.0 SQl Server 2008 or 9.0  SQL Server 2005

                case 3:
                    return new Version(11, 0);

                default:
                    return new Version(11, 0);
            }
        }


        /// <summary>
        /// Adds geography copies of the country shapes, one as converted and one reoriented, and
        /// fills them from shape_geometry for every country except the four listed ids.
        /// </summary>
        void DBUpdate_3(SqlConnection sqlConn)
        {
            //upgrade to version 3

            using (SqlCommand sqlCmd = sqlConn.CreateCommand())
            {
                sqlCmd.CommandTimeout = DefaultTimeoutSeconds;

                // Each column is added only when sys.columns lacks it, so rerunning the step does
                // not fail. Both columns are nullable, so existing rows remain valid.
                string sqlCommandText = @"  
IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'shape_geography' AND Object_ID = Object_ID(N'[t_maps_countries]'))
BEGIN
    ALTER TABLE [t_maps_countries] ADD shape_geography GEOGRAPHY NULL
END;

IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'shape_geography_reoriented' AND Object_ID = Object_ID(N'[t_maps_countries]'))
BEGIN

  ALTER table [t_maps_countries]
  ADD shape_geography_reoriented GEOGRAPHY NULL
END;
            ";

                sqlCmd.CommandText = sqlCommandText;
                sqlCmd.ExecuteNonQuery();

                // Sent as a separate batch because SQL Server compiles a whole batch before
                // running it. An UPDATE naming a column added in the same batch would fail to
                // compile. The geometry passes through its well-known text into geography with
                // SRID 4326, then MakeValid.
                sqlCommandText = @"  
UPDATE t_maps_countries
SET shape_geography = GEOGRAPHY::STGeomFromText(shape_geometry.STAsText(), 4326).MakeValid()
FROM t_maps_countries
WHERE id not in ('FJI', 'RUS',  'TUV',   'USA'); --in this countries this conversion fails

";
                sqlCmd.CommandText = sqlCommandText;
                sqlCmd.ExecuteNonQuery();
            }

            // The current database name is kept so the connection can return to it after the
            // update run from master.
            string db = sqlConn.Database;
            sqlConn.ChangeDatabase("master");
            using (SqlCommand sqlCmd = sqlConn.CreateCommand())
            {
                sqlCmd.CommandTimeout = DefaultTimeoutSeconds;


                // The table is reached by a three-part name. Doubling any ']' keeps the bracketed
                // name well formed, e.g. a]b becomes [a]]b].
                string sqlCommandText = @"  
UPDATE [" + db.Replace("]", "]]") + @"].dbo.t_maps_countries 
SET shape_geography_reoriented = GEOGRAPHY::STGeomFromText(shape_geometry.STAsText(), 4326).MakeValid().ReorientObject() 
WHERE id not in ('FJI', 'RUS',  'TUV',   'USA') 

";
                sqlCmd.CommandText = sqlCommandText;
                sqlCmd.ExecuteNonQuery();
            }
            sqlConn.ChangeDatabase(db);
        }

        public static void CreateProceduresAndFunctions(SqlCommand sqlCmd)
        {


            // Drops an existing scalar function of that name first, since CREATE FUNCTION fails
            // when the name is taken.
            string sqlCommandText = (@"IF EXISTS(SELECT * FROM sys.objects WHERE type = 'FN' AND
                    name = 'uf_DistanceToBorder') 
                    DROP FUNCTION uf_DistanceToBorder
                ");

            sqlCmd.CommandText = sqlCommandText;
            sqlCmd.ExecuteNonQuery();

            // Compares full versions, so 11.0.2100.60 ranks above 11.0 because an undefined build
            // counts below any build. On older servers the function is dropped and not recreated.
            if (new Version(sqlCmd.Connection.ServerVersion) > MinimumSqlServerMajorVersionForMapsDbVersion(3))
            {
                //version 3
                sqlCommandText = (@"
CREATE FUNCTION uf_DistanceToBorder (
    @Latitude FLOAT,
    @Longitude FLOAT,
    @CountryId CHAR(3),
    @SRID INT = 4326 --WGS84 standard represents spatial data using longitude and latitude coordinates on the Earth's surface
)
RETURNS FLOAT
AS
BEGIN
    DECLARE @return_value FLOAT;
    DECLARE @pointAsGeometry GEOMETRY;
    DECLARE @pointAsGeography GEOGRAPHY;
	declare @Intersects bit ;
		
    SET @pointAsGeometry = GEOMETRY::Point(@Longitude, @Latitude, @SRID);
    SET @pointAsGeography = GEOGRAPHY::Point(@Latitude, @Longitude, @SRID);

	declare @shape geography , @shapeOriented geography

	Select @Intersects = shape_geometry.STIntersects(@pointAsGeometry) 
	, @shape = shape_geography 
	, @shapeOriented  = shape_geography_reoriented
	FROM dbo.t_maps_countries countries
	WHERE countries.id = @CountryId

	IF (@shape is null)
		RETURN null;

	--needs to reorient object for Point outside of Polygon or  Point inside Polygon (with Envelope angle < 180°) 
	--if Point inside Polygon (with Envelope angle = 180°) no need to reorient
	IF (@Intersects = 0 OR @shape.EnvelopeAngle() < 180) BEGIN	
		IF (@shapeOriented is not null)
			SET @shape = @shapeOriented
		ELSE 
			SET @shape  = @shape.ReorientObject()
	END 

	RETURN  @shape.STDistance(@pointAsGeography)
END

                ");

                // In the function, geometry points take longitude then latitude, while geography
                // points take latitude then longitude. It returns null when the country has no
                // shape_geography, which includes unknown ids and the four skipped ones. Otherwise
                // it returns the distance in metres for SRID 4326, using the stored reoriented
                // shape when present or reorienting on the fly.
                sqlCmd.CommandText = sqlCommandText;
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each completed step adds a new row, holding the version and the local time, rather than
        /// updating an existing one.
        /// </summary>
        static void CommitDBUpdate(SqlConnection sqlConn, int versionNumber)
        {
            using (SqlCommand sqlCmd = sqlConn.CreateCommand())
            {
                sqlCmd.CommandText = string.Format(@"
				insert into t_db_version (db_version, updated) 
                values (@dbversion, @dateUpdated)
			");

                sqlCmd.Parameters.AddWithValue("@dbversion", versionNumber);
                sqlCmd.Parameters.AddWithValue("@dateUpdated", DateTime.Now);
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Called with the target version just before a step runs. When it is null, no notice is
        /// given.
        /// </summary>
        public Action<int> OnUpgradeAction;

        /// <summary>
        /// Applies a step only when current_version is below version: 2 and 3 runs it, while 3 and
        /// 3 does nothing. The version row is written only after upgradeAction returns, so an
        /// exception inside the step leaves the stored version unchanged.
        /// </summary>
        void UpgradeToVersion(int current_version, int version, SqlConnection sqlConn, Action<SqlConnection> upgradeAction)
        {
            if (current_version < version)
            {
                if (OnUpgradeAction != null)
                    OnUpgradeAction(version);

                if (upgradeAction != null)
                    upgradeAction(sqlConn);

                CommitDBUpdate(sqlConn, version);
            }
        }

    }
}
