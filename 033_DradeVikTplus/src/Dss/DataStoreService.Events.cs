using DradeVik.Tplus.Queries;

namespace DradeVik.Tplus
{
    /// <summary>
    /// Event loading on this store's database.
    /// </summary>
    public partial class DataStoreService
    {
        /// <summary>
        /// An event loader for the user's time zone and UTC display setting.
        /// </summary>
        public LoadEvents CreateLoadEvents(string timeZone, bool showUtc)
        {
            return new LoadEvents(this, timeZone, showUtc);
        }

        /// <summary>
        /// An event loader for the local time zone.
        /// </summary>
        public LoadEvents CreateLoadEvents()
        {
            return CreateLoadEvents(null, false);
        }
    }
}
