/*
 * Plain data holders for a connection string and a language code, with the subclass adding a user
 * index.
 */
namespace DradeVik.Tplus.CommonProperties
{
    public class ConnectionAndLang
    {
        public string ConnectionString { get; set; }
        public string CurrentLangCode { get; set; }
    }

    public class ConnectionAndLangAndUser : ConnectionAndLang
    {
        public long IxUser { get; set; }
        public bool ShowUtc { get; set; }
        public System.TimeZoneInfo TimeZoneInfo { get; set; }
    }
}
