/*
 * Lists every VehicleTypes value as a VehicleType carrying the enum member's name and its value
 * cast to ushort, in the order Enum.GetValues returns them.
 */
using System.Collections.Generic;
using DradeVik.Tplus;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Vehicle
{
    public class VehicleConvertor 
    {
        public List<VehicleType> GetVehicleTypeTypes()
        {
            var driverLicenceCheckTypes = new List<VehicleType>();
            foreach (VehicleTypes value in
                System.Enum.GetValues(typeof(VehicleTypes)))
                driverLicenceCheckTypes.Add(new VehicleType
                {
                    Text = System.Enum.GetName(typeof(VehicleTypes),value),
                    Value = (ushort)value
                });
            return driverLicenceCheckTypes;
        }

    }
}
