/*
 * Four add-on states with fixed values, from Inexisting (0) to OK (3).
 */
namespace TachoPlus.DbConfigLib
{
    public enum DbAddonStatus { Inexisting = 0, NeedsUpdate = 1, NoSupportForUpdate = 2, OK = 3 };

}
