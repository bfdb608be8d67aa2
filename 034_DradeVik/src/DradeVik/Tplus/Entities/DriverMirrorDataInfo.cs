/*
 * Records collection and vehicle-unit date bounds for a driver and tells whether a given day falls
 * outside collected data.
 */
using System;

namespace DradeVik.Tplus.Entities
{
	public class DriverMirrorDataInfo
	{
        public DateTime FirstCollectionData = DateTime.MinValue;
        public DateTime LastCollection = DateTime.MinValue;
        public DateTime FirstVehicleUnitData = DateTime.MinValue;
        public DateTime LastVehicleUnitData = DateTime.MinValue;

        public bool IsMirrored(DateTime day)
        {
            // True after the last collection when vehicle data runs later, or before the first
            // collection when vehicle data starts earlier.
            return (day >= LastCollection && LastVehicleUnitData > LastCollection)
                    || (day < FirstCollectionData && FirstVehicleUnitData > DateTime.MinValue && FirstVehicleUnitData < FirstCollectionData);
        }
	}
}
