namespace DradeVik.Tplus
{
    /// <summary>
    /// Type of the company activity
    /// </summary>
    public enum CompanyActivityType : byte
    {
        CardDownloading = 1,
        VuDownloading = 2,
        VuLockIn = 3,
        VuLockOut = 4
    }
}
