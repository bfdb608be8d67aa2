/*
 * Calls to the sharing service: list vehicles or drivers, and fetch one vehicle's or card's file
 * for a date range in a chosen format.
 */
using System.Threading.Tasks;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare
{
    public interface ITachoShareClient
    {
        Task<VehiclesList> GetVehicles();

        Task<ExportableTachoFile> GetVehicleFile(string vin, NodaTime.LocalDate? from, NodaTime.LocalDate? to, Model.FileFormat format);

        Task<DriversList> GetDrivers();

        Task<ExportableTachoFile> GetDriverFile(string cardNumber, byte countryCode, NodaTime.LocalDate? from, NodaTime.LocalDate? to, Model.FileFormat format);        
    }
}
