/*
 * Names two server library variants, numbered 0 and 1.
 */
namespace GaltaFen.DataContract.Enums
{
    public enum MelrilinServerDllVersion
    {
        MelrilinSQLServer = 0,
        MelrilinSQLServerDotNet4 = 1,
    }
}
