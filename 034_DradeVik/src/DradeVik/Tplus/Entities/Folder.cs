namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// A folder entity; 023's SendEmailControl names it (an alias) and uses no member of it.
    /// </summary>
    public class Folder
    {
    }
}
