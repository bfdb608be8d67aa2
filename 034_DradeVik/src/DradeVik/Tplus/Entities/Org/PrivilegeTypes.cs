/*
 * Privilege kinds with fixed stored values 0, 1 and 2.
 */
namespace DradeVik.Tplus.Entities.Org
{
    public enum PrivilegeTypes
    {
        AlterData = 0,
        EnterData = 1,
        ViewData = 2,
    }
}
