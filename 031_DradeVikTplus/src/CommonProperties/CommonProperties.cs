/*
 * Holds shared settings: connection string, IxUser, language code, general settings, law and
 * geometry-database options, with plain properties that do no checks.
 */
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.CommonProperties
{
    public class CommonProperties
    {
        public string ConnectionString { get; set; }

        public long IxUser { get; set; }

        public string CurrentLangCode { get; set; }

        public CommonSettings GSettings { get; set; }

        public Laws Law { get; set; }

        public bool HasSqlServerGeometrySupport { get; set; }

        public bool HasSupportForCalcDistanceToBorder { get; set; }

        public string GeoSupportDatabaseName { get; set; }

        public bool CalculateImpreciseGeoLocationsOnSave { get; set; }
    }
}
