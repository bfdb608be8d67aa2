/*
 * Records driver licence checks for drivers identified by RFID tag bytes. IsRFIDAssigned finds the
 * driver linked to a tag by filtering the RFID table with the hex literal from GetRfidString. The
 * RFID-based save resolves the driver first and does nothing when no row matches. The driver-id
 * save loads that driver's checks newest first and skips inserting when the newest one has the
 * same creation time as the new check. Otherwise it adds a row and writes it, opening a connection
 * of its own only when none is passed and closing only that one.
 */
using DradeVik.Tplus.Data;
using System;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Queries
{
    public class DriverLicenceCheckQueries
    {
        public string ConnectionString { get; private set; }

        public DriverLicenceCheckQueries(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public long? IsRFIDAssigned(byte[] rfid, SqlConnection conn)
        {
            long? driverId = null;
            // The filter is built as text: a tag of bytes 0x0A, 0x1B becomes "RFID = 0x0A1B".
            Driving_licenses_RFIDTbl drivingLicenceCheckTbl = new Driving_licenses_RFIDTbl(conn, "RFID = " + GetRfidString(rfid));
            if (drivingLicenceCheckTbl.Count > 0)
            {
                // If several rows carry the tag, only the first item's driver is returned; no
                // match leaves the result null.
                driverId = drivingLicenceCheckTbl.GetFirstItem().Ix_driver;
            }
            return driverId;
        }

        public void SaveDriverLicenceCheck(byte[] rfid, DateTime controlDate, Enum_rfid_checks_types rfidType, string remarks, SqlConnection conn = null)
        {
            long? driverId = IsRFIDAssigned(rfid, conn);
            // An unassigned tag records nothing and gives the caller no signal.
            if (driverId != null)
            {
                SaveDriverLicenceCheck(driverId.Value, controlDate, rfid, rfidType, remarks, conn);

            }
        }

        public bool SaveDriverLicenceCheck(long driverId, DateTime controlDate, byte[] rfid, Enum_rfid_checks_types rfidType, string remarks = "", SqlConnection conn = null)
        {
            // Tracks ownership so the finally block closes only a connection created here, never
            // one the caller passed in.
            bool isInternallyOpened = false;

            if (conn == null)
            {
                conn = new SqlConnectionWrapper(ConnectionString, System.Data.IsolationLevel.Unspecified).Connection;
                isInternallyOpened = true;
            }

            try
            {
                // Ordering by date_creation descending puts the newest check at index 0, the only
                // row the duplicate test looks at.
                Driving_licenses_checksTbl tbl = new Driving_licenses_checksTbl(conn, string.Format("ix_driver = {0}", driverId), " order by date_creation desc");
                if (tbl.Count > 0)
                {
                    // Only the newest check is compared, through EqualsIgnoreMillis. A check
                    // matching an older record's time is still inserted.
                    if (tbl[0].Date_creation.EqualsIgnoreMillis(controlDate))
                    {
                        // record already exists
                        return true;
                    }
                }

                Driving_licenses_checkRow row = tbl.NewItem();
                row.Type = (int)rfidType;
                row.Date_creation = controlDate;
                row.Remarks = remarks;
                row.Ix_driver = driverId;
                row.RFID = rfid;

                tbl.Add(row);

                // Reports success only when Update says at least one row was written.
                return tbl.Update() > 0;
            }
            finally
            {
                if (isInternallyOpened)
                {
                    conn.Close();
                }
            }
        }

        public bool SaveRfidAssigned(long driverId, byte[] rfid, string remarks = "", SqlConnection conn = null)
        {
            // Stamps the assignment with local DateTime.Now at call time, so repeated calls
            // normally get distinct times and each adds a row.
            return SaveDriverLicenceCheck(driverId, DateTime.Now, rfid, Enum_rfid_checks_types.assigned_RFID, remarks, conn);
        }

        public static string GetRfidString(byte[] rfid)
        {
            // BitConverter.ToString yields "0A-1B" and the dashes are removed, giving "0x0A1B"; an
            // empty array gives just "0x".
            return "0x" + BitConverter.ToString(rfid).Replace("-", string.Empty);
        }
    }
}
