/*
 * Thin pass-through to the licence card driver category loader, used to list all categories, save
 * one from the web side, and delete one.
 */
using DradeVik.Tplus.Factories;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Dss
{
    public class LicenseCardDriverCategoriesWrapper
    {
        private readonly LicencecardDriverCategoryLoader _loader;
        
        public LicenseCardDriverCategoriesWrapper(string connectionString)
        {
            _loader = new LicencecardDriverCategoryLoader(connectionString);
        }

        public List<LicencecardDriverCategory> GetAll()
        {
            return _loader.GetAll();
        }

        public bool SaveForWeb(LicencecardDriverCategory entity)
        {
            return _loader.SaveForWeb(entity);
        }

        /// <summary>
        /// Categories are removed by their name, not by a numeric Id.
        /// </summary>
        public bool Delete(string name)
        {
            return _loader.Delete(name);
        }
    }
}
