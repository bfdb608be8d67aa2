/*
 * Ushort organisation kinds; listed out of numeric order, but each member carries an explicit
 * value.
 */
namespace DradeVik.Tplus
{
    public enum OrgTypes : ushort
    {
        UndefinedOrganisation = 0x00FF,
        Others = 0x00F4,
        NoOrganisation = 0x0000,
        Transport = 0x0001,
        Rental = 0x0002,
        Workshop = 0x0003,
        Control = 0x0004
    }
}
