/*
 * Two enums, driver extension kinds and supplement modes, each with zero (notValid, notUsed) as
 * its default member.
 */
namespace DradeVik.Tplus.Entities.Org.Extensions
{
    public enum DriverExtTypes
    {
        notValid = 0,
        Absence = 1,
        Work = 2,
        Expence = 3,
        Remark = 4
    }

    public enum SupplementModes
    {
        notUsed = 0,
        ValueSet = 1,
        FillFull = 2,
        FillHalf = 3
    }
}
