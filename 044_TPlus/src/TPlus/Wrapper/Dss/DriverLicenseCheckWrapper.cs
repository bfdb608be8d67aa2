/*
 * Records driver licence checks. Get lists a driver's checks newest first, and Save stores one
 * check after filling the binary RFID from its hex text. FromDataPusher resolves a pushed check's
 * RFID to a driver and returns the existing Id when the latest check of certain types falls on the
 * same calendar day; otherwise it saves the check. Two loaders share the connection string: one
 * for checks and one for RFID-to-driver lookups.
 */
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Utils;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Dss
{
    public class DriverLicenseCheckWrapper
    {
        private readonly DriverLicenseCheckLoader _driverLicenseCheckLoader;
        private readonly DriverLicenseRfidLoader _driverLicenseRfidLoader;

        public DriverLicenseCheckWrapper(string connectionString)
        {
            _driverLicenseCheckLoader = new DriverLicenseCheckLoader(connectionString);
            _driverLicenseRfidLoader = new DriverLicenseRfidLoader(connectionString);
        }

        public IEnumerable<DriverLicenseCheck> Get(long driverId)
        {
            // Newest-first order matters, because FromDataPusher takes the first matching entry as
            // the most recent check.
            return _driverLicenseCheckLoader.Get(driverId)
                .OrderByDescending(x => x.DateCreation);
        }

        public long Save(DriverLicenseCheck driverLicenseCheck)
        {
            // The byte form is filled only when it is missing, so a caller-supplied Rfid takes
            // precedence over RfidString.
            if (driverLicenseCheck.Rfid == null && !string.IsNullOrWhiteSpace(driverLicenseCheck.RfidString))
            {
                driverLicenseCheck.Rfid = StringUtils.HexStringToByteArray(driverLicenseCheck.RfidString);
            }


            // Returns 0 on failure; on success it returns whatever Id the entity holds after the
            // loader's Save.
            if (!_driverLicenseCheckLoader.Save(driverLicenseCheck))
            {
                return 0;
            }

            return driverLicenseCheck.Id;
        }

        public long FromDataPusher(DriverLicenseCheck driverLicenseCheck)
        {
            if (driverLicenseCheck.Rfid == null && !string.IsNullOrWhiteSpace(driverLicenseCheck.RfidString))
            {
                driverLicenseCheck.Rfid = StringUtils.HexStringToByteArray(driverLicenseCheck.RfidString);
            }

            // Both forms are made consistent before the lookup (hex to bytes, then bytes to hex),
            // so either one arriving alone is enough.
            if (string.IsNullOrWhiteSpace(driverLicenseCheck.RfidString) && driverLicenseCheck.Rfid != null)
            {
                driverLicenseCheck.RfidString = StringUtils.ByteArrayToHexString(driverLicenseCheck.Rfid);
            }

            var driverLicenseRfid = _driverLicenseRfidLoader.Get(driverLicenseCheck.Rfid);

            if (driverLicenseRfid == null)
            {
                // -1 marks an RFID with no known driver, which keeps it apart from a failed save,
                // which returns 0.
                return -1;
            }

            driverLicenseCheck.DriverId = driverLicenseRfid.DriverId;

            // Because Get sorts newest first, this is the latest check of type 1, 3, 4, 5 or 6;
            // checks of other types are ignored.
            var license = Get(driverLicenseCheck.DriverId)
                .FirstOrDefault(x => x.Type == 1 || x.Type == 3 || x.Type == 4 || x.Type == 5 || x.Type == 6);

            // A match on the calendar date makes the pushed check a duplicate. For example, an
            // existing check at 08:10 and a pushed one at 17:45 on the same day return the
            // existing Id without saving.
            if (license != null && license.DateCreation.Date.Equals(driverLicenseCheck.DateCreation.Date))
            {
                return license.Id;
            }

            // An undated check gets the local current time only after the same-day test above,
            // which ran on the undated value.
            if (driverLicenseCheck.DateCreation.Equals(System.DateTime.MinValue))
            {
                driverLicenseCheck.DateCreation = System.DateTime.Now;
            }

            return Save(driverLicenseCheck);
        }

        public bool Delete(long driverId, long checkId)
        {
            return _driverLicenseCheckLoader.Delete(driverId, checkId);
        }
    }
}
