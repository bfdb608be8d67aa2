/*
 * Names ushort codes for actuator kinds: 0x0001 to 0x0007 run without gaps, while Others and
 * UndefinedActuator sit apart at 0x00F4 and 0x00FF.
 */
using System;

namespace DradeVik.Tplus
{
    [Serializable()]
    public enum ActuatorTypes 
        : ushort
    {
        NoActuator = 0x0000,
        Driver = 0x0001,
        Workshop = 0x0002,
        Control = 0x0003,
        Company = 0x0004,
        Manufacturing = 0x0005,
        Vehicle = 0x0006,
        MotionSensor = 0x0007,
        
        Others = 0x00F4,
        UndefinedActuator = 0x00FF
    }
}
