/*
 * Byte-wide codes for reference kinds; values 1 to 7, 0xF4 and 0xFF use the same numbers as
 * ActuatorTypes.
 */
namespace DradeVik.Tplus
{
    public enum ReferenceTypes : byte
    {
        Reserved=0,
        DriverCard=1,
        WorkshopCard=2,
        ControlCard=3,
        CompanyCard=4,
        ManufacturingCard=5,
        VehicleUnit=6,
        MotionSensor=7,
        AnalogTachoData=0x21,
        ScannedFormData=0x41,
        FormData=0x61,
        Other=0xF4,
        UndefinedType=0xFF
    }
}
