/*
 * Connection states with fixed values: errors take 1 to 5, and success variants take 6 to 9.
 */
namespace TachoPlus.DbConfigLib
{
    public enum DbStatus
    {
        NotConnected = 0,
        NoServer = 1,
        SqlConnError = 2,
        SQLVersionError = 3,
        SqlDBConnError = 4,
        TplusDBError = 5,
        OK = 6,
        OK_2000 = 7,
        OK_Limited = 8,
        OK_Full = 9
    };
}
