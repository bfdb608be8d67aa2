/*
 * Gives work and leave categories fixed numeric codes, from Work at 0 to WorkNoDrive at 6.
 */
namespace DradeVik.Tplus.Archive
{
    public enum WorkCodes
    {
        Work = 0,
        NoWork = 1,
        LeaveSick = 2,
        LeaveAnnual = 3,
        LeaveOther = 4,
        PublicHoliday = 5,
        WorkNoDrive = 6
    }
}
