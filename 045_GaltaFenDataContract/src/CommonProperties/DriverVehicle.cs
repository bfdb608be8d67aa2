/*
 * Tells whether a record concerns a driver, vehicle or group.
 */
namespace GaltaFen.DataContract.CommonProperties
{
    public enum DriverVehicle
    {
        Driver = 0,
        Vehicle = 1,
        Group = 2
    }
}
