namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    public enum ActuatorTypes : ushort
    {
        NoActuator = 0,
        Driver = 1,
        Workshop = 2,
        Control = 3,
        Company = 4,
        Manufacturing = 5,
        Vehicle = 6,
        MotionSensor = 7,
        DrvLicenseCheck = 8,
        Others = 244,
        UndefinedActuator = 255
    }

    /// <summary>
    /// Stored as ushort; 99 marks Undefined, apart from the running numbering.
    /// </summary>
    public enum EventTypes : ushort
    {
        NoOperation = 0,
        DriverCard = 1,
        Vehicle = 2,
        TachoDisc = 3,
        TachoMan = 4,
        AutomaticCorrection = 5,
        ManualCorrection = 6,
        CompanyCard = 7,
        Tima = 8,
        SvaVehicle = 9,
        DrvLicenseCheck = 10,
        EhFleetFuhrPark = 11,
        Undefined = 99
    }
}
