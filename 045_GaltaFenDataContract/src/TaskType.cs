/*
 * Lists task kinds with default numbers 0 to 8 in declared order, e.g. DataGap is 7, so reordering
 * changes stored numbers.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    public enum TaskType
    {
        DriverRead,
        DriverCardExpiration,
        DriverLicenseExpiration,
        DriverLicenseControl,
        VehicleRead,
        VehicleCalibration,
        VehicleCompanyLock,
        DataGap,
        ReadCompany
    }
}
