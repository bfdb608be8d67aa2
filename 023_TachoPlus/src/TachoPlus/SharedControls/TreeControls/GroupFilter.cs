using System.Collections.Generic;
using System.Threading.Tasks;
using AsyncBridge;
using DradeVik.Tplus;
using DradeVik.Tplus.Queries;
using GaltaFen.DataContract;
using TachoPlus.Properties;

namespace TachoPlus.SharedControls.TreeControls
{
    /// <summary>
    /// The groups the logged-in user may see (GroupItemSet over the program's connection), as the
    /// tree controls list them; kept after the first load for that user (and name of the
    /// all-groups entry) until a reload is asked for.
    /// </summary>
    public static class GroupFilter
    {
        private static List<EntityFilter> _groups;
        private static long _groupsUserId;
        private static string _groupsAllName;

        public static List<EntityFilter> GetGroupFilter(string allName = null, bool reload = false)
        {
            List<EntityFilter> ret = null;
            using (var wait = AsyncHelper.Wait)
                wait.Run(GetGroupFilterAsync(allName, reload), result => ret = result);
            return ret;
        }

        public static async Task<List<EntityFilter>> GetGroupFilterAsync(string allName = null, bool reload = false)
        {
            if (reload || _groups == null || _groupsUserId != MainProperties.UserId || _groupsAllName != allName)
            {
                using (var wrapper = new SqlConnectionWrapper(MainProperties.ConnectionString))
                    _groups = await GroupItemSet.GetGroupFilterAsync(MainProperties.UserId, allName, wrapper.Connection);
                _groupsUserId = MainProperties.UserId;
                _groupsAllName = allName;
            }
            return new List<EntityFilter>(_groups);
        }
    }
}
