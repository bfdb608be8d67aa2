/*
 * Passes driver-scoped reads, saves and deletes of licence card driver categories through to one
 * loader built from the connection string. Save turns the count the loader returns into a success
 * flag.
 */
using DradeVik.Tplus.Factories;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Dss
{
    public class DriverLicenseCardDriverCategoriesWrapper
    {
        private readonly DriverLicencecardDriverCategoriesLoader _loader;

        public DriverLicenseCardDriverCategoriesWrapper(string connectionString)
        {
            _loader = new DriverLicencecardDriverCategoriesLoader(connectionString);
        }

        public List<DriverLicencecardDriverCategories> Get(long driverId)
        {
            return _loader.GetByDriverId(driverId);
        }

        public bool Save(long driverId, List<DriverLicencecardDriverCategories> entities)
        {
            var result = _loader.SaveCardDriverCategoriesForDriver(driverId, entities, true);
            // Success means the loader's count equals the list size. For example, three entities
            // with a result of 2 give false.
            return result == entities.Count;
        }

        public bool Delete(long driverId)
        {
            return _loader.DeleteByDriverId(driverId);
        }
    }
}
