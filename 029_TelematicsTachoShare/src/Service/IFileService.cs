/*
 * Requests one vehicle or card file for a date range. True means every file was written.
 */
using NodaTime;
using System.Threading.Tasks;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare.Service
{
    public interface IFileService
    {
        Task<bool> RequestFile(string vin, LocalDate? from, LocalDate to);
        Task<bool> RequestFile(string cardNumber, byte countryCode, LocalDate? from, LocalDate to);
    }
}
