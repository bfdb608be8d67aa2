/*
 * Defines three archive states with explicit codes: Missing, Archived, Partial.
 */
namespace DradeVik.Melrilin.Archive
{
    public enum ArchiveCodes
    {
        Missing = 0,
        Archived = 1,
        Partial = 2
    }
}
