/*
 * Byte codes telling the driver card slot (0) from the co-driver card slot (1).
 */
namespace DradeVik.Tplus
{
    public enum CardSlotNumber : byte
    {
        DriverSlot = 0x00,
        CoDriverSlot = 0x01
    }
}
