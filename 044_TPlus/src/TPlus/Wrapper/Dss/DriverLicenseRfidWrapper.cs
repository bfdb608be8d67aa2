/*
 * Wraps the driver RFID loader. Save chooses update when the record already has a positive Id and
 * insert otherwise; both paths return the record's Id on success or 0 on failure.
 */
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Dss
{
    public class DriverLicenseRfidWrapper
    {
        private readonly DriverLicenseRfidLoader _loader;

        public DriverLicenseRfidWrapper(string connectionString)
        {
            _loader = new DriverLicenseRfidLoader(connectionString);
        }

        public DriverLicenseRfid Get(long driverId)
        {
            return _loader.Get(driverId);
        }

        public long Save(DriverLicenseRfid driverLicenseRfid)
        {
            // An Id of 0 or below counts as new; for example, Id 0 goes to Insert.
            if (driverLicenseRfid.Id > 0)
            {
                return Update(driverLicenseRfid);
            }

            return Insert(driverLicenseRfid);
        }

        public long Insert(DriverLicenseRfid driverLicenseRfid)
        {
            if (!_loader.Insert(driverLicenseRfid))
            {
                return 0;
            }

            return driverLicenseRfid.Id;
        }

        public long Update(DriverLicenseRfid driverLicenseRfid)
        {
            // Only Update converts RfidString hex into bytes when Rfid is missing; Insert passes
            // the record on exactly as given.
            if(driverLicenseRfid.Rfid == null && driverLicenseRfid.RfidString != null) {
                driverLicenseRfid.Rfid = StringUtils.HexStringToByteArray(driverLicenseRfid.RfidString);
            }
            if (!_loader.Update(driverLicenseRfid))
            {
                return 0;
            }

            return driverLicenseRfid.Id;
        }


        public bool Delete(long driverId)
        {
            return _loader.Delete(driverId);
        }
    }
}
