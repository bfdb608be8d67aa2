/*
 * Exposes telematic plan operations on top of one TelematicPlanLoader created from the connection
 * string given to the constructor. Most methods pass straight through and turn loader sequences
 * into lists. Saving a ModulonExport plan first writes that export's group entities, taken from
 * the plan's configuration JSON, through a separate loader on the plan's own connection string.
 * Only then is the plan itself saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract.Telematic;
using Newtonsoft.Json;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.Telematic.Enums;


namespace TPlus.Wrapper.Telematic
{
    public class TelematicWrapper
    {
        private readonly TelematicPlanLoader _loader;

        public TelematicWrapper(string connectionString) {
            _loader = new TelematicPlanLoader(connectionString);
        }

        public List<TelematicPlan> GetTelematicPlans(Guid customerDatabaseId)
        {
            return _loader.GetAll(customerDatabaseId).ToList();
        }

        public List<TelematicPlanAmount> GetTelematicPlanAmounts()
        {
            return _loader.GetTelematicPlanAmounts().ToList();
        }

        public TelematicPlan GetTelematicPlan(long telematicPlanId)
        {
            return _loader.GetById(telematicPlanId);
        }

        public long SaveTelematicPlan(TelematicPlan telematicPlan)
        {
            if (telematicPlan.TelematicType == TelematicType.ModulonExport)
            {
                var modulonExportEntities = new List<TelematicsModulonExportEntities>();
                var emptyTelematicsModulonExportConfig = new
                {
                    GroupIds = new List<long>(),
                };
                var telematicsConfiguration = JsonConvert.DeserializeAnonymousType(telematicPlan.ConfigurationJson, emptyTelematicsModulonExportConfig);

                // A JSON null yields a null result, which falls back to the empty group list. Each
                // group gets one entity with no driver and subgroups included. The resulting list,
                // even if empty, is handed to DeleteAllAndSaveEntities.
                foreach (var groupId in telematicsConfiguration?.GroupIds ?? emptyTelematicsModulonExportConfig.GroupIds)
                    modulonExportEntities.Add(new TelematicsModulonExportEntities()
                    {
                        DriverId = null,
                        GroupId = groupId,
                        IncludeSubGroups = true // default value
                    });

                var telematicsModulonLoader = new TelematicsModulonLoader(telematicPlan.ConnectionString);
                telematicsModulonLoader.DeleteAllAndSaveEntities(modulonExportEntities);
            }

            bool saveOk = _loader.Save(telematicPlan);
            // Returns the plan's Id on success and 0 on failure. The next execution is still set
            // when OverrideNextExecution is on, whatever the save result.
            long result = saveOk ? telematicPlan.Id : 0;
            if (telematicPlan.OverrideNextExecution)
            {
                _loader.SetNextExecution(telematicPlan);
            }
            return result;
        }

        public bool DeleteTelematicPlan(long telematicPlanId)
        {
            // Only Id is filled in on the plan passed for deletion.
            return _loader.Delete(new TelematicPlan()
            {
                Id = telematicPlanId
            });
        }

        public bool SetNextExecution(TelematicPlan telematicPlan)
        {
            return _loader.SetNextExecution(telematicPlan);
        }

        public bool CustomerDataDelete(Guid customerDatabaseId)
        {
            bool state = true;

            var telematicPlans = _loader.GetAll(customerDatabaseId).ToList();
            foreach (var telematicPlan in telematicPlans)
            {
                // &= keeps deleting after a failure. The result is false if any delete failed, and
                // true when every delete succeeded or there are no plans.
                state &= _loader.Delete(telematicPlan);
            }

            return state;
        }
    }
}
