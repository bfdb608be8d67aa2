namespace TPlus.Wrapper.Settings
{
    /// <summary>
    /// One time zone as SettingsWrapper.GetTimeAllZones offers it (written from that caller: Id and display name).
    /// </summary>
    public class TimeZoneInfoViewModel
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
