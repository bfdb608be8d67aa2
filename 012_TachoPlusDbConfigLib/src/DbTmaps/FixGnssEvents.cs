/*
 * Fills in country, province and city data for GNSS event places that still lack a country, in one
 * SQL batch on its own connection. Unresolved, known-position places go into the session temp
 * table #locationsTable, along with any country-entry code taken from their event values. A stored
 * procedure in the named maps database then fills the temp table's location columns. Those values
 * are then written back to t_event_gnss_places. This relies on temp tables created in the batch
 * staying visible to procedures it calls. So the insert, the exec and the update must stay in this
 * order within one batch.
 */
using DradeVik.Tplus;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib.DbTmaps
{
    class FixGnssEvents
    {
        public async static Task<Int64> FixEmptyEventGnssPlaces(string connectionString, string dbTplusMapsName)
        {
            // @rowsaffected is read right after the insert, because @@ROWCOUNT is reset by the
            // next statement. The count returned is rows collected, not rows updated. The place
            // description joins the non-empty parts: country "AUT", province empty and city "C"
            // give "AUT, C".
            string query = @" 

            DECLARE @databaseName varchar(100) = @dbTplusMapsName
			DECLARE @rowsaffected bigint

			IF OBJECT_ID('tempdb..#locationsTable') IS NOT NULL 
				DROP TABLE #locationsTable

		    create table #locationsTable 
		    (
		    id bigint Primary Key 

		    ,latitude float
		    ,longitude float

		    ,countryId CHAR(3)
		    ,countryName nvarchar(max)
		    ,countrylocal_name nvarchar(max)

		    ,provinceId int
		    ,provinceName nvarchar(max)
		    ,provincelocal_name nvarchar(max)

		    ,cityId int
		    ,cityName nvarchar(max)
		    ,cityLatitude float
		    ,cityLongitude float

		    ,distanceToCity float
		    ,isPrecise bit default(0)
		    ,distinctCountryIdList varchar(max)  --list of possible countries if calculation is imprecise
		    ,shortestDistanceToBorder float
		
		    ,countryEntryIsoCode varchar(10)
		    ) 

		    declare @command nvarchar(4000)

		    insert into #locationsTable (id, latitude, longitude, countryEntryIsoCode) 
		    select places.event_id, places.latitude, places.longitude, 
		    case when eventValues.value is not null 
			    then dbo.f_GetCountryEntryFromEventValue(eventValues.value, eventBase.etype)
			    else null 
		    end 
		    from t_event_gnss_places places
		    left join t_event_values eventValues on eventValues.event_id = places.event_id
		    left join t_events_base eventBase on eventBase.ix_event = eventValues.event_id
		    where maps_countries_id is null
			AND is_unknown_position = 0
		
		    set @rowsaffected = @@ROWCOUNT

		    set @command = 'exec ' + QUOTENAME(@databaseName) + '.dbo.usp_FillGpsLocationsTempTable '
		    EXECUTE sp_executesql @command

		    UPDATE t_event_gnss_places 
		    SET [maps_countries_id] = temp.countryId
		    , [maps_provinces_id] = temp.provinceId
		    , [maps_cities_id] = temp.cityId 
		    , place_description = 
			    case when len(countryId) > 0 then countryId else '' end +
			    case when len(provinceName) > 0 then ', ' + provinceName  else '' end +
			    case when len(cityName) > 0 then ', ' + cityName else '' end 
		    , distance_to_city = temp.distanceToCity
		    , is_precise = temp.isPrecise
		    FROM #locationsTable temp
		    INNER join t_event_gnss_places places on places.event_id = temp.id
		    WHERE event_id = temp.id 

			SELECT @rowsaffected
        ";

            using (var conn = new SqlConnectionWrapper(connectionString).Connection)
            using (var cmd = new SqlCommandWrapper(query, conn).Command)
            {
                // The value is in seconds, so one hour. The batch scans and updates every
                // unresolved place row.
                cmd.CommandTimeout = 3600;
                // A null name is swapped for a value so the parameter is always supplied.
                cmd.Parameters.AddWithValue("@dbTplusMapsName", dbTplusMapsName ?? string.Empty);
                // SELECT @rowsaffected yields a bigint, which arrives boxed as a long, so the cast
                // unboxes it directly.
                return (Int64) await cmd.ExecuteScalarAsync();
            }
        }
    }
}
