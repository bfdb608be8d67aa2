/*
 * Ushort codes for vehicle kinds and tachograph kinds; TachographTypes.Others jumps to 244.
 */
namespace DradeVik.Tplus
{
    public enum VehicleTypes : ushort
    {
        Truck = 0,
        Bus = 1,
        Coach = 2,
        Taxi = 3
    }

    public enum TachographTypes : ushort
    {
        Undefined = 0,
        DigitalTacho = 1,
        AnalogTacho = 2,
        Others = 244
    }
}
