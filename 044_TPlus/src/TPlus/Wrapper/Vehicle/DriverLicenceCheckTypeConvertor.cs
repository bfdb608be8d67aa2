/*
 * Turns every Enum_rfid_checks_types value into a DriverLicenceCheckType. Its text comes from
 * Driving_licenses_checkRow.GetCheckTypeText and its value is the enum value cast to ushort.
 */
using System.Collections.Generic;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Vehicle
{
    public class DriverLicenceCheckTypeConvertor
    {
        public List<DriverLicenceCheckType> GetDriverLicenceCheckTypes()
        {
            var driverLicenceCheckTypes = new List<DriverLicenceCheckType>();
            foreach (Enum_rfid_checks_types value in
                System.Enum.GetValues(typeof (Enum_rfid_checks_types)))
                driverLicenceCheckTypes.Add(new DriverLicenceCheckType
                {
                    Text = Driving_licenses_checkRow.GetCheckTypeText(value),
                    Value = (ushort)value
                });
            return driverLicenceCheckTypes;
        }

    }
}
