/*
 * Keeps the licences installed on this machine in one shared collection and answers questions
 * about them: which product tiers and option bits are active and how many users and drivers are
 * allowed. On first use the static constructor builds two machine checksums from the system volume
 * serial number and the first processor's id via WMI. It then loads licences from encrypted
 * registry values, keeping only those whose leading digits match both checksums, and merges rows
 * from a database table into the same collection. Every query scans AllLicences and counts only
 * licences inside a validity window. WriteToRegistry turns each licence back into a fixed 78-digit
 * string, encrypts it, stores the strings in order with a terminator value after the last one, and
 * can also copy them into the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DradeVik.Resources;
using DradeVik.Data;
using DradeVik.RegistryUtility;
using System.Data;
using System.Windows.Forms;

namespace DradeVik.Tplus.Licenses.LicenceUtils
{
    /// <summary>
    /// Apart from the constructors and close, every member is static, so all instances share one
    /// licence set; an instance only serves to trigger Init and, through close, to persist.
    /// </summary>
    public class Licenceing
    {
        /// <summary>
        /// Every value except customised is a single bit; AllowOptions tests the requested bit
        /// against the OR of the option fields of type 51 or 61 licences, and handles customised
        /// separately because testing the zero mask would always pass.
        /// </summary>
        public enum OptionCategory
        {
            customised = 0,
            Supplements = 1,
            Shifttimes = 2,
            PublicTraffic = 4,
            Time_calc = 8,
            Statistics = 16,
            Govermental = 32,
            reserved64 = 64,
            reserved128 = 128,
            reserved256 = 256,
            reserved512 = 512,
            reserved1024 = 1024,
            reserved2048 = 2048,
            reserved4096 = 4096
        }

        /// <summary>
        /// Grace period added to ValidUntil by CheckCount, GetOption, GetOROptions and
        /// Licence.GetExtraDays; the CheckRegistred methods do not add it.
        /// </summary>
        public const int EXTRA_DAYS = 28;
        public const int VALIDATION_PERIODE = 3650;
        public const int DEMO_PERIODE = 123;
        private const string cryptKey = "5314829760";

        /// <summary>
        /// Digit sum modulo 100 of the volume serial number, so 0 to 99. It is written as the first
        /// two digits of each licence string that is not deleted, and ReadFromRegistry rejects
        /// strings whose first two digits differ from it.
        /// </summary>
        public static int HarddiskSum;
        /// <summary>
        /// Digit sum modulo 100 of the processor id; it fills digits 2 and 3 of each licence string
        /// and is compared in the same way as HarddiskSum.
        /// </summary>
        public static int ProcessorSum;

        /// <summary>
        /// Stays null until ReadFromRegistry, ReadFromDatabase or ReadDefault creates it; every
        /// query method iterates it without a null check, so Init must have run first.
        /// </summary>
        public static LicenceCollection AllLicences;

        /// <summary>
        /// Runs once before the first static member is used, so the checksums and the loaded
        /// licences are in place before any query.
        /// </summary>
        static Licenceing()
        {
            NEEDS_INIT = true;
            Init();
        }

        private static bool NEEDS_INIT;
        /// <summary>
        /// Fills both machine checksums and then loads the licences. NEEDS_INIT is cleared only
        /// after every step has finished.
        /// </summary>
        private static void Init()
        {
            if (!NEEDS_INIT)
                return;

            // compute the sum for the harddik
            string qry = "win32_logicaldisk.deviceid=\"{0}\"";
            // For example, a system directory under "C:\" yields the root "C:\", trimmed to "C:",
            // which is the DeviceID form that the Win32_LogicalDisk key expects.
            string tmpPath = Path.GetPathRoot(Environment.SystemDirectory);
            string harddiskQry = System.String.Format(qry, tmpPath.TrimEnd(Path.DirectorySeparatorChar));
            System.Management.ManagementObject mo = new System.Management.ManagementObject(harddiskQry);

            string harddiskStr = (string)mo.GetPropertyValue("VolumeSerialNumber");
            // The serial number is read as a hexadecimal string and parsed in base 16 before its
            // digits are summed in decimal.
            Int64 harddisk = System.Convert.ToInt64(harddiskStr, 16);
            HarddiskSum = checkSum(harddisk);

            // compute the sum for the processor
            System.Management.ManagementObject myObject = new System.Management.ManagementObject("Win32_Processor.DeviceID=\"CPU0\"");
            string myProcessorSerialNumber = (string)myObject.GetPropertyValue("ProcessorId");
            // Convert.ToInt64 with base 16 reads a 16-digit value whose top bit is set as a
            // negative number, which is why checkSum takes the absolute value.
            System.Int64 mySerial = System.Convert.ToInt64(myProcessorSerialNumber, 16);
            ProcessorSum = checkSum(mySerial);

            // read the storded licences
            ReadFromRegistry();
            // Runs after the registry read, so for a matching type and number Insert overwrites
            // the registry copy's options and dates with the database values.
            ReadFromDatabase();


            NEEDS_INIT = false;
        }

        public Licenceing()
        {
            if (NEEDS_INIT)
                Init();
        }

        ~Licenceing()
        {
        }

        /// <summary>
        /// Persists the current licences and user names to the registry without touching the
        /// database.
        /// </summary>
        public void close()
        {
            WriteToRegistry();
        }

        /// <summary>
        /// True when at least one licence of any type from 41 to 49 lies inside the validity
        /// window.
        /// </summary>
        public static bool IsEnterprise
        {
            get
            {
                if (CheckCount(41, 1) ||
                   CheckCount(42, 1) ||
                   CheckCount(43, 1) ||
                   CheckCount(44, 1) ||
                   CheckCount(45, 1) ||
                   CheckCount(46, 1) ||
                   CheckCount(47, 1) ||
                   CheckCount(48, 1) ||
                   CheckCount(49, 1))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// True for a valid licence of type 90 or 92.
        /// </summary>
        public static bool IsExpert
        {
            get
            {
                if (CheckCount(90, 1) ||
                    CheckCount(92, 1))
                {
                    return true;
                }
                return false;
            }
        }

        public static bool IsPoliceControl
        {
            get
            {
                if (CheckCount(16, 1))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// True for a valid licence of type 15 or 16, so it also holds whenever IsPoliceControl
        /// holds.
        /// </summary>
        public static bool IsPoliceControlPersonal
        {
            get
            {
                if (CheckCount(15, 1) ||
                    CheckCount(16, 1))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Needs a valid type 16 licence and, from the first valid one, a masked option value of at
        /// least 8.
        /// </summary>
        public static bool IsPoliceControlMEDIUM
        {
            get
            {
                if (CheckCount(16, 1))
                {
                    if (GetOption(16) >= 9 ||
                        GetOption(16) >= 8)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Needs a valid type 16 licence whose first valid option value is 9 or higher.
        /// </summary>
        public static bool IsPoliceControlFULL
        {
            get
            {
                if (CheckCount(16, 1))
                {
                    if (GetOption(16) >= 9)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public static bool IsPersonal
        {
            get
            {
                if (CheckCount(11, 1) ||
                   CheckCount(12, 1))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Covers types 10 and 13 to 16 as well as the enterprise types 41 to 49.
        /// </summary>
        public static bool IsMinArchivePC
        {
            get
            {
                if (CheckCount(10, 1) ||
                   CheckCount(13, 1) ||
                   CheckCount(14, 1) ||
                   CheckCount(15, 1) ||
                   CheckCount(16, 1) ||
                   CheckCount(41, 1) ||
                   CheckCount(42, 1) ||
                   CheckCount(43, 1) ||
                   CheckCount(44, 1) ||
                   CheckCount(45, 1) ||
                   CheckCount(46, 1) ||
                   CheckCount(47, 1) ||
                   CheckCount(48, 1) ||
                   CheckCount(49, 1))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Same as IsMinArchivePC without types 10 and 13.
        /// </summary>
        public static bool IsMinServer
        {
            get
            {
                if (CheckCount(14, 1) ||
                   CheckCount(15, 1) ||
                   CheckCount(16, 1) ||
                   CheckCount(41, 1) ||
                   CheckCount(42, 1) ||
                   CheckCount(43, 1) ||
                   CheckCount(44, 1) ||
                   CheckCount(45, 1) ||
                   CheckCount(46, 1) ||
                   CheckCount(47, 1) ||
                   CheckCount(48, 1) ||
                   CheckCount(49, 1))
                    return true;

                return false;
            }
        }


        /// <summary>
        /// Check wether the customer has allready ordered extra modules or not 
        /// </summary>
        /// <param name="reqestCat"></param>
        /// <returns></returns>
        public static bool AllowOptions(OptionCategory reqestCat)
        {
            // Enterprise installations take their options from types 61 and 62, all others from
            // types 51 and 52.
            if (IsEnterprise)
            {
                if (reqestCat == OptionCategory.customised)
                    return CheckCount(62, 1);

                // Every bit of the request must be set in the OR of all valid option fields. For
                // example, options 22 (bits 2, 4 and 16) with a Statistics request give 22 & 16 =
                // 16, so it is allowed.
                return (GetOROptions(61) & (int)reqestCat) == (int)reqestCat;
            }
            else
            {
                if (reqestCat == OptionCategory.customised)
                    return CheckCount(52, 1);

                return (GetOROptions(51) & (int)reqestCat) == (int)reqestCat;
            }
        }
        /// <summary>
        /// Returns a user count based on the lowest enterprise type from 41 to 49 that has a valid
        /// licence, or 1 when there is none.
        /// </summary>
        public static int getNumberOfUsers()
        {

            int NumberOfUsers = 1;
            // The checks run in ascending type order and stop at the first hit, so holding both 42
            // and 49 yields 5 users.
            if( CheckCount(41) > 0) NumberOfUsers = 3;
            else if( CheckCount(42) > 0) NumberOfUsers = 5;
            else if( CheckCount(43) > 0) NumberOfUsers = 8;
            else if( CheckCount(44) > 0) NumberOfUsers = 12;
            else if( CheckCount(45) > 0) NumberOfUsers = 16;
            else if( CheckCount(46) > 0) NumberOfUsers = 20;
            else if( CheckCount(47) > 0) NumberOfUsers = 30;
            else if( CheckCount(48) > 0) NumberOfUsers = 40;
            else if( CheckCount(49) > 0) NumberOfUsers = 99999;

            return NumberOfUsers;
        }
		/// <summary>
		/// Returns 99999 for any unlimited tier. Otherwise it reads a size code from the option
		/// byte of one licence type and maps that code to a driver count, giving 0 when nothing
		/// matches.
		/// </summary>
		public static int getNumberOfDrivers()
		{
            int NumberOfDrivers = 0;

            int licenceType = 0;
            // The checks are not exclusive, and each later hit overwrites licenceType, so with
            // types 10 and 13 both present, type 13 is used.
            if (CheckCount(10) > 0) licenceType = 10;
            if (CheckCount(14) > 0) licenceType = 14;
            if (CheckCount(13) > 0) licenceType = 13;
            if (CheckCount(31) > 0) licenceType = 31;
            if (CheckCount(32) > 0) licenceType = 32;
            if (CheckCount(33) > 0) licenceType = 33;
            if (CheckCount(34) > 0) licenceType = 34;

            // Any of these tiers returns 99999 at once, before the option byte is read.
            if (CheckCount(15) > 0 ||
                CheckCount(16) > 0 ||
                CheckCount(18) > 0 ||
                CheckCount(19) > 0 ||
                CheckCount(41) > 0 ||
                CheckCount(42) > 0 ||
                CheckCount(43) > 0 ||
                CheckCount(44) > 0 ||
                CheckCount(45) > 0 ||
                CheckCount(46) > 0 ||
                CheckCount(47) > 0 ||
                CheckCount(48) > 0 ||
                CheckCount(49) > 0 
                )
            {
                NumberOfDrivers = 99999;
                return NumberOfDrivers;
            }

            switch (licenceType)
            {
                case 10:
                case 13:
                case 14:
                case 30:
                    // option einlesen und nach grösse in fahrer umrechnen
                    switch (GetOption(licenceType) & 255)
                    {
                        // Only the low byte of the option value counts. For example, type 10 with
                        // options 261 gives 261 & 255 = 5, which maps to 200 drivers.
                        case 30: NumberOfDrivers = 1; break;
                        case 31: NumberOfDrivers = 2; break;
                        case 32: NumberOfDrivers = 3; break;
                        case 33: NumberOfDrivers = 4; break;
                        case 34: NumberOfDrivers = 5; break;
                        case 35: NumberOfDrivers = 6; break;
                        case 36: NumberOfDrivers = 7; break;
                        case 37: NumberOfDrivers = 8; break;
                        case 38: NumberOfDrivers = 9; break;
                        case 39: NumberOfDrivers = 10; break;
                        case 40: NumberOfDrivers = 10; break;
                        case 41: NumberOfDrivers = 35; break;
                        case 42: NumberOfDrivers = 30; break;
                        case 43: NumberOfDrivers = 20; break;
                        case 44: NumberOfDrivers = 40; break;
                        case 45: NumberOfDrivers = 50; break;
                        case 46: NumberOfDrivers = 100; break;
                        // tt4 option lesen und nach grösse in fahrer umrechnen
                        case 0: NumberOfDrivers = 10; break;
                        case 1: NumberOfDrivers = 25; break;
                        case 2: NumberOfDrivers = 55; break;
                        case 3: NumberOfDrivers = 105; break;
                        case 4: NumberOfDrivers = 100; break;
                        case 5: NumberOfDrivers = 200; break;
                        case 6: NumberOfDrivers = 260; break;
                        case 7: NumberOfDrivers = 310; break;
                        case 8: NumberOfDrivers = 410; break;
                        case 9: NumberOfDrivers = 510; break;
                        case 10: NumberOfDrivers = 760; break;
                        case 11: NumberOfDrivers = 1010; break;
                        case 12: NumberOfDrivers = 1260; break;
                        case 13: NumberOfDrivers = 1510; break;
                        case 14: NumberOfDrivers = 2010; break;
                        case 15: NumberOfDrivers = 2510; break;

                        // Codes 20 and up to 46 continue the older table. Byte values with no
                        // case, such as 16 to 19, 21 to 29 or anything above 46, leave the count
                        // at 0.
                        case 20: NumberOfDrivers = 99999; break;
                    }
                    break;
            }
            return NumberOfDrivers;
		}
        /// <summary>
        /// Returns the options of the first licence of the type that is inside the validity window,
        /// in collection order, masked to the low 26 bits; it returns 0 when there is none, so "no
        /// licence" and "options 0" look the same.
        /// </summary>
        public static int GetOption(int type)
        {
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    // A licence counts until 28 days after ValidUntil and only while LastAccess is
                    // not in the future. For example, one that expired 10 days ago still counts,
                    // and one whose LastAccess lies ahead of the current clock does not.
                    if ((l.ValidUntil.AddDays(Licenceing.EXTRA_DAYS)) > DateTime.UtcNow &&
                        l.LastAccess <= DateTime.UtcNow)
                    {
                        // filter unused bit for type numbers below 100
                        return l.LicenceOptions & 0x3ffffff;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Unlike GetOption, it combines the masked options of every valid licence of the type with
        /// a bitwise OR, so bits granted by separate licences add up.
        /// </summary>
        public static int GetOROptions(int type)
        {
            int result = 0;
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if ((l.ValidUntil.AddDays(Licenceing.EXTRA_DAYS)) > DateTime.UtcNow &&
                        l.LastAccess <= DateTime.UtcNow)
                    {
                        result = (l.LicenceOptions & 0x3ffffff) | result;
                    }
                }
            }
            return result;
        }
        public static bool CheckCount(int type, int minRegs)
        {
            return (CheckCount(type) >= minRegs);
        }
        /// <summary>
        /// Counts the licences of the type that are inside the validity window; duplicates by
        /// number cannot occur because LicenceCollection.Insert updates rather than appends.
        /// </summary>
        public static int CheckCount(int type)
        {
            int result = 0;
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if ((l.ValidUntil.AddDays(Licenceing.EXTRA_DAYS)) > DateTime.UtcNow &&
                        l.LastAccess <= DateTime.UtcNow)
                    {
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only the first licence of the type with a number below 80000 decides the result. For
        /// numbers of 80000 and above, a licence must be strictly before ValidUntil, with no grace
        /// period, and have LastAccess not in the future; a licence that fails this is skipped and
        /// the search goes on.
        /// </summary>
        public static bool CheckRegistred(int type)
        {
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (l.LicenceNumber >= 80000)
                    {
                        if ((l.ValidUntil) > DateTime.UtcNow &&
                            l.LastAccess <= DateTime.UtcNow)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // The result is true only when at least 29 days remain before ValidUntil.
                        // For example, 30 days left gives true and 28.5 days gives false;
                        // LastAccess is not checked here.
                        if ((l.ValidUntil - DateTime.UtcNow).TotalDays < 29)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same rules as the single-argument overload, but the options must equal the stored,
        /// unmasked options exactly.
        /// </summary>
        public static bool CheckRegistred(int type, int option)
        {
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type && l.LicenceOptions == option)
                {
                    if (l.LicenceNumber >= 80000)
                    {
                        if ((l.ValidUntil) > DateTime.UtcNow &&
                            l.LastAccess <= DateTime.UtcNow)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if ((l.ValidUntil - DateTime.UtcNow).TotalDays < 29)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any licence of any type is strictly before ValidUntil and has LastAccess
        /// not in the future; the grace period is not applied.
        /// </summary>
        public static bool CheckRegistredAll()
        {
            foreach (Licence l in AllLicences)
            {
                if ((l.ValidUntil) > DateTime.UtcNow &&
                    l.LastAccess <= DateTime.UtcNow)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up by type and number; returns null when there is no match.
        /// </summary>
        public static Licence getLicence(int type, long number)
        {
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type && l.LicenceNumber == number)
                {
                    return l;
                }
            }
            return null;
        }
        /// <summary>
        /// The licence is only flagged Deleted and stays in AllLicences. On the next write its
        /// string carries 0000 instead of the machine checksums, so ReadFromRegistry drops it
        /// unless both checksums are zero.
        /// </summary>
        public static void Remove(int type, int number)
        {
            AllLicences.Remove(type, number);
        }
        /// <summary>
        /// Adds a new licence or updates the options and dates of an existing one with the same
        /// type and number; nothing is persisted until WriteToRegistry runs.
        /// </summary>
        public static void InsertLicence(Licence license)
        {
            AllLicences.Insert(license);
        }

        /// <summary>
        /// Returns the number of the index-th licence of the type in collection order, counting
        /// from 0, or 0 when there are fewer licences; validity is not checked.
        /// </summary>
        public static int getNumber(int type, int index)
        {
            int idx = 0;
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (idx == index)
                    {
                        return l.LicenceNumber;
                    }
                    else
                    {
                        idx++;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Builds a space-separated list of " type.number" for the first licence of each listed
        /// type, for example " 11.1234 49.71001"; when none is found it returns text resource 450.
        /// </summary>
        public static string getLicenseNumbers()
        {
            string result = "";
            result = "";
            if (getNumber(11, 0) > 0)
                result = string.Format(" {0}.{1}", 11, getNumber(11, 0));
            if (getNumber(12, 0) > 0)
                result = result + string.Format(" {0}.{1}", 12, getNumber(12, 0));
            if (getNumber(13, 0) > 0)
                result = result + string.Format(" {0}.{1}", 13, getNumber(13, 0));
            if (getNumber(14, 0) > 0)
                result = result + string.Format(" {0}.{1}", 14, getNumber(14, 0));
            if (getNumber(15, 0) > 0)
                result = result + string.Format(" {0}.{1}", 15, getNumber(15, 0));
            if (getNumber(18, 0) > 0)
                result = result + string.Format(" {0}.{1}", 18, getNumber(18, 0));
            if (getNumber(19, 0) > 0)
                result = result + string.Format(" {0}.{1}", 19, getNumber(19, 0));
            if (getNumber(20, 0) > 0)
                result = result + string.Format(" {0}.{1}", 20, getNumber(20, 0));
            if (getNumber(30, 0) > 0)
                result = result + string.Format(" {0}.{1}", 30, getNumber(30, 0));
            if (getNumber(31, 0) > 0)
                result = result + string.Format(" {0}.{1}", 31, getNumber(31, 0));
            if (getNumber(32, 0) > 0)
                result = result + string.Format(" {0}.{1}", 32, getNumber(32, 0));
            if (getNumber(33, 0) > 0)
                result = result + string.Format(" {0}.{1}", 33, getNumber(33, 0));
            if (getNumber(34, 0) > 0)
                result = result + string.Format(" {0}.{1}", 34, getNumber(34, 0));
            if (getNumber(41, 0) > 0)
                result = result + string.Format(" {0}.{1}", 41, getNumber(41, 0));
            if (getNumber(42, 0) > 0)
                result = result + string.Format(" {0}.{1}", 42, getNumber(42, 0));
            if (getNumber(43, 0) > 0)
                result = result + string.Format(" {0}.{1}", 43, getNumber(43, 0));
            if (getNumber(44, 0) > 0)
                result = result + string.Format(" {0}.{1}", 44, getNumber(44, 0));
            if (getNumber(45, 0) > 0)
                result = result + string.Format(" {0}.{1}", 45, getNumber(45, 0));
            if (getNumber(46, 0) > 0)
                result = result + string.Format(" {0}.{1}", 46, getNumber(46, 0));
            if (getNumber(47, 0) > 0)
                result = result + string.Format(" {0}.{1}", 47, getNumber(47, 0));
            if (getNumber(48, 0) > 0)
                result = result + string.Format(" {0}.{1}", 48, getNumber(48, 0));
            if (getNumber(49, 0) > 0)
                result = result + string.Format(" {0}.{1}", 49, getNumber(49, 0));
            if (getNumber(61, 0) > 0)
                result = result + string.Format(" {0}.{1}", 61, getNumber(61, 0));
            if (getNumber(62, 0) > 0)
                result = result + string.Format(" {0}.{1}", 62, getNumber(62, 0));
            if (getNumber(63, 0) > 0)
                result = result + string.Format(" {0}.{1}", 63, getNumber(63, 0));
            if (getNumber(64, 0) > 0)
                result = result + string.Format(" {0}.{1}", 64, getNumber(64, 0));
            if (getNumber(65, 0) > 0)
                result = result + string.Format(" {0}.{1}", 65, getNumber(65, 0));
            if (getNumber(66, 0) > 0)
                result = result + string.Format(" {0}.{1}", 66, getNumber(66, 0));
            if (getNumber(67, 0) > 0)
                result = result + string.Format(" {0}.{1}", 67, getNumber(67, 0));
            if (getNumber(68, 0) > 0)
                result = result + string.Format(" {0}.{1}", 68, getNumber(68, 0));
            if (getNumber(69, 0) > 0)
                result = result + string.Format(" {0}.{1}", 69, getNumber(69, 0));
            if (getNumber(90, 0) > 0)
                result = result + string.Format(" {0}.{1}", 90, getNumber(90, 0));
            if (result.Length == 0)
                result = TextResources.GetText(450, "Keine Lizenz gefunden");
            if (result.Length < 1)
                result = TextResources.GetText(450, "Keine Lizenz gefunden");

            return result;
        }

        /// <summary>
        /// Prefix match: true when some licence of the type has a user name that starts with the
        /// given user. An empty user therefore matches any licence of the type.
        /// </summary>
        public static bool CheckUser(int type, string user)
        {
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type && l.UserName.Length >= user.Length)
                {
                    if (l.UserName.Substring(0, user.Length) == user)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A slot is free when its user name begins with 20 dashes. A licence read back from a
        /// string whose name field was padded from the default "--" holds 30 dashes, so it counts
        /// as free.
        /// </summary>
        public static int getFreeUsers(int type)
        {
            int freeUsers = 0;
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (l.UserName.Length >= 20 && l.UserName.Substring(0, 20) == "--------------------")
                    {
                        freeUsers++;
                    }
                }
            }
            return freeUsers;
        }
        /// <summary>
        /// Puts the user into the first free slot of the type. Unlike setUserName, it does not
        /// persist the change; it is saved by a later WriteToRegistry or close.
        /// </summary>
        public static bool InsertUser(int type, string user)
        {
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (l.UserName.Length >= 20 && l.UserName.Substring(0, 20) == "--------------------")
                    {
                        l.UserName = user;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the user name of the index-th licence of the type in collection order, or null
        /// when the index is out of range.
        /// </summary>
        public static string getUserName(int type, int index)
        {
            int idx = 0;
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (idx == index)
                    {
                        return l.UserName;
                    }
                    else
                    {
                        idx++;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Renames the index-th licence of the type and writes every licence to the registry at
        /// once; an index out of range does nothing.
        /// </summary>
        public static void setUserName(int type, int index, string userName)
        {
            int idx = 0;
            foreach (Licence l in AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (idx == index)
                    {
                        l.UserName = userName;
                        WriteToRegistry();
                        return;
                    }
                    else
                    {
                        idx++;
                    }
                }
            }
        }

        public static bool WriteToRegistry()
        {
            return WriteToRegistry(false);
        }
        /// <summary>
        /// Writes each licence to the registry value for its position i, then writes "-" to
        /// position n to mark the end. With insertToDatabase, it also copies qualifying licences
        /// into table t_licenseA.
        /// </summary>
        public static bool WriteToRegistry(bool insertToDatabase)
        {
            string sqlkillTable = @"CREATE TABLE [t_licenseA](	[ix_lic] [int] NOT NULL,
																[licenseNr] [varchar](15),
																[licKey] [varchar](99),
																CONSTRAINT [PK_t_licenseA] PRIMARY KEY CLUSTERED([licenseNr] ASC))";
            int i = 0;
            // The same CryptIO key must be used in ReadFromRegistry, or the stored strings will
            // not decrypt.
            CryptIO c = new CryptIO("22388");
            foreach (Licence l in AllLicences)
            {
                string str = l.GetLicenceStr();
                str = c.encryptString(str);
                // The value name embeds the position i, so the collection order decides which slot
                // each licence occupies.
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                                            @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}",
                                            "83651097312" + i.ToString() + "95501",
                                            str, true);
                if (insertToDatabase)
                    if ((l.LicenceType >= 25 && l.LicenceType <= 49) ||
                        (l.LicenceType >= 60 && l.LicenceType <= 95))
                    {
                        // Licences that end within the next two days are not copied.
                        if (l.ValidUntil > DateTime.Today.AddDays(2))
                        {
                            // The CREATE TABLE statement runs at most once per call, before the
                            // first insert; any error, such as the table already existing, is
                            // swallowed, and the string is then emptied so it is not sent again.
                            if (sqlkillTable != "")
                            {
                                try
                                {
                                    DataStoreService.GetInstance(true).ExecNonQuerySql(sqlkillTable);
                                }
                                catch (Exception ex)
                                {
                                }
                                sqlkillTable = "";
                            }

                            // ix_lic stores the registry position and licenseNr stores
                            // "type.number.options". licKey holds the licence string unencrypted,
                            // with single quotes doubled for the SQL literal. A failing insert,
                            // for example a duplicate licenseNr primary key, is ignored.
                            string sql = string.Format(@"INSERT INTO [t_licenseA]([ix_lic],[licenseNr],[licKey]) VALUES ({0},'{1}.{2}.{3}','{4}')",
                                i, l.LicenceType, l.LicenceNumber, l.LicenceOptions, l.GetLicenceStr().Replace("'", "''"));
                            try
                            {
                                DataStoreService.GetInstance(true).ExecNonQuerySql(sql);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                i++;
            }
            // The "-" terminator stops ReadFromRegistry here. Slots left over from an earlier,
            // longer list stay in the registry but are never read.
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                                        @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}",
                                        "83651097312" + i.ToString() + "95501",
                                        "-", true);
            return true;
        }
        /// <summary>
        /// Reads positions 0 to 98 in order and stops at the first missing value or "-" terminator.
        /// It decrypts each value and merges it into AllLicences through Insert.
        /// </summary>
        public static bool ReadFromRegistry()
        {
            if (AllLicences == null)
            {
                AllLicences = new LicenceCollection();
            }
            CryptIO c = new CryptIO("22388");
            for (int i = 0; i < 99; i++)
            {
                string str = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE,
                                                      @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}",
                                                      "83651097312" + i.ToString() + "95501",
                                                      "-");
                if (str == null || str == "-")
                    break;
                Licence l = new Licence();
                str = c.decryptString(str);

                // A valid string has at least 78 characters, and its first two digit pairs must
                // equal HarddiskSum and ProcessorSum; strings written on another machine, or
                // marked deleted, are skipped without stopping the loop.
                if (str.Length >= 78 &&
                    Convert.ToInt32(str.Substring(0, 2)) == HarddiskSum &&
                    Convert.ToInt32(str.Substring(2, 2)) == ProcessorSum)
                {
                    // If the checksum inside the string does not match, SetLicenceFromStr leaves
                    // the new Licence at its defaults, and that default licence is still inserted.
                    l.SetLicenceFromStr(str);
                    AllLicences.Insert(l);
                }
            }

            return true;
        }

        /// <summary>
        /// Adds two fixed licences, type 49 and type 20, valid from yesterday for the next 100
        /// days, through the same Insert merge.
        /// </summary>
        private static bool ReadDefault()
        {
            if (AllLicences == null)
            {
                AllLicences = new LicenceCollection();
            }

            Licence l = new Licence();

            l.LicenceType = 49;
            l.LicenceNumber = 71001;
            l.LicenceOptions = 0;
            l.LastAccess = DateTime.Today.AddDays(-1);
            l.ValidUntil = DateTime.Today.AddDays(100);

            AllLicences.Insert(l);

            l = new Licence();
            l.LicenceType = 20;
            l.LicenceNumber = 71002;
            l.LicenceOptions = 0;
            l.LastAccess = DateTime.Today.AddDays(-1);
            l.ValidUntil = DateTime.Today.AddDays(100);

            AllLicences.Insert(l);

            return true;
        }
        /// <summary>
        /// Sums the decimal digits of the absolute value and keeps the last two digits. For
        /// example, hexadecimal 1A2B is 6699, and 6 + 6 + 9 + 9 = 30.
        /// </summary>
        public static int checkSum(Int64 number)
        {

            int result = 0;
            if (number < 0)
            {
                number = -number;
            }

            while (number != 0)
            {
                result = result + (int)(number % 10);
                number = number / 10;
            }
            return result % 100;
        }
        /// <summary>
        /// Encodes a string of decimal digits. It prefixes two random digits from 01 to 98, then
        /// replaces each digit with the table entry at that digit plus the previous output digit,
        /// so the same input encodes differently each time.
        /// </summary>
        public static string crypt10to10(string input)
        {
            string result = "";
            int act = 0;
            int number;
            // The table is repeated so that an index of up to 9 + 9 = 18 stays inside its 20
            // characters.
            string crypt_table = "5314829760" + "5314829760";
            Random r = new Random();

            input = string.Format("{0:00}", r.Next(1, 99)) + input;

            for (int i = 0; i < input.Length; i++)
            {
                // Each character must be a decimal digit, otherwise Convert.ToInt32 throws.
                number = Convert.ToInt32(input.Substring(i, 1));
                act = Convert.ToInt32(crypt_table.Substring(number + act, 1));
                result += act.ToString();
            }
            return result;

        }
        /// <summary>
        /// Walks the encoding of crypt10to10 backwards: it finds each digit's table position,
        /// taking the second copy when the first lies before the previous digit, and subtracts the
        /// previous digit to recover the plain digit.
        /// </summary>
        public static string encrypt10to10(string input)
        {
            string crypt_table = "5314829760" + "5314829760";
            int old_index, number = 0;
            int index = 0;
            string result = "";
            for (int i = 0; i < input.Length; i++)
            {
                old_index = number;
                number = Convert.ToInt32(input.Substring(i, 1));

                index = crypt_table.IndexOf(number.ToString());
                if (index < old_index)
                    index = crypt_table.IndexOf(number.ToString(), 9); // suche im zweiten String

                index = index - old_index;

                result += index.ToString();
            }
            // The first two recovered digits correspond to the random prefix added by crypt10to10
            // and are dropped; inputs of two digits or fewer give an empty string.
            if (result.Length > 2)
                return result.Substring(2);
            else
                return "";
        }

        /// <summary>
        /// Always returns three digits from 000 to 999, so it fills a fixed-width field at the end
        /// of licence and request strings.
        /// </summary>
        public static string checkSumStr(string str)
        {
            int result = 0;
            for (int i = 0; i < str.Length; i++)
            {
                result += Convert.ToInt32(Convert.ToChar(str.Substring(0, 1)));
            }
            result = result % 1000;
            return string.Format("{0:000}", result);
        }

        /// <summary>
        /// Loads licence rows from t_licenseA. A row is accepted when its ix_lic is between 0 and
        /// 89 and the licence string stored in licKey repeats the type, number and options encoded
        /// in licenseNr.
        /// </summary>
        public static bool ReadFromDatabase()
        {
            string sql1 = @"SELECT ix_lic,licenseNr,licKey FROM t_licenseA";
            string licenseNr = "", licKey = "";
            int ix_lic = 0;
            {
                DataSet dSet = new DataSet();
                dSet.Tables.Add("Query");
                dSet.Tables[0].Columns.Add("ix_lic", typeof(string));
                dSet.Tables[0].Columns.Add("licenseNr", typeof(string));
                dSet.Tables[0].Columns.Add("licKey", typeof(string));
                try
                {
                    // If the query fails, for example because the table does not exist, the
                    // exception is swallowed and the empty table simply yields no licences.
                    DataStoreService.GetInstance(true).RetrieveCommand(sql1, dSet);
                }
                catch
                {
                }
                foreach (DataRow row in dSet.Tables[0].Rows)
                {
                    ix_lic = 0;
                    licenseNr = "";
                    licKey = "";
                    // A row whose fields fail to convert keeps ix_lic at 0 and empty strings, so
                    // it still reaches the range check below.
                    try
                    {
                        ix_lic = Convert.ToInt32(row["ix_lic"]);
                        licenseNr = Convert.ToString(row["licenseNr"]);
                        licKey = Convert.ToString(row["licKey"]);
                    }
                    catch
                    {
                    }
                    if (ix_lic >= 0 && ix_lic <= 89)
                    {
                        // read the LIcence information
                        string[] licInfo = licenseNr.Split(".".ToCharArray(), 3);

                        if (AllLicences == null)
                        {
                            AllLicences = new LicenceCollection();
                        }

                        Licence l = new Licence();
                        // licenseNr has the form written by WriteToRegistry, for example
                        // "49.71001.0", giving type 49, number 71001 and options 0.
                        l.LicenceType = Convert.ToInt32(licInfo[0]);
                        l.LicenceNumber = Convert.ToInt32(licInfo[1]);
                        l.LicenceOptions = Convert.ToInt32(licInfo[2]);
                        // Database licences are given fresh dates each time they are loaded: valid
                        // from yesterday until 30 days from today.
                        l.LastAccess = DateTime.Today.AddDays(-1);
                        l.ValidUntil = DateTime.Today.AddDays(30);

                        Licence lSafe = new Licence();
                        // Only the type, number and options in licKey are compared; its machine
                        // checksums and dates are not used.
                        lSafe.SetLicenceFromStr(licKey);

                        // Data base is save, since the same licence is saved in the registry
                        if (lSafe.LicenceType == l.LicenceType &&
                            lSafe.LicenceNumber == l.LicenceNumber &&
                            lSafe.LicenceOptions == l.LicenceOptions)
                        {
                            AllLicences.Insert(l);
                        }
                    }
                }

            }
            return true;
        }

    }

    /// <summary>
    /// Holds Licence objects. Type and number together act as the key: Insert updates rather than
    /// duplicates, and Remove only flags.
    /// </summary>
    public class LicenceCollection : System.Collections.CollectionBase
    {

        public void Sort()
        {
            this.InnerList.Sort();
        }

        /// <summary>
        /// When type and number match, only options, ValidUntil and LastAccess are copied over, so
        /// the stored UserName and Deleted flag are kept.
        /// </summary>
        public void Insert(Licence licence)
        {
            foreach (object l in this.InnerList)
            {
                if (((Licence)l).LicenceType == licence.LicenceType &&
                    ((Licence)l).LicenceNumber == licence.LicenceNumber)
                // modify the options and the erliator date
                {
                    ((Licence)l).LicenceOptions = licence.LicenceOptions;
                    ((Licence)l).ValidUntil = licence.ValidUntil;
                    ((Licence)l).LastAccess = licence.LastAccess;
                    return;
                }
            }
            this.InnerList.Add(licence);
        }

        /// <summary>
        /// Flags the first licence matching type and number as Deleted without removing it from the
        /// list.
        /// </summary>
        public void Remove(int type, int number)
        {
            for (int i = 0; i < this.InnerList.Count; i++)
            {
                object l = this.InnerList[i];
                if (((Licence)l).LicenceType == type &&
                    ((Licence)l).LicenceNumber == number)
                {
                    ((Licence)l).Deleted = true;
                    return;
                }
            }
        }
    } // Collection



    /// <summary>
    /// One licence record and its fixed-width digit string form, used both for storage and for
    /// request codes.
    /// </summary>
    public class Licence
    {
        public int LicenceType;
        public int LicenceNumber;
        /// <summary>
        /// Read through GetOption and GetOROptions masked to 26 bits, but stored with three digits
        /// in the licence string.
        /// </summary>
        public int LicenceOptions;
        public DateTime ValidUntil;
        public DateTime LastAccess;
        public string UserName;
        public bool Deleted;

        /// <summary>
        /// The default "--" is padded with dashes to 30 characters when written, which later reads
        /// back as a free user slot.
        /// </summary>
        public Licence()
        {
            UserName = "--";
        }

        /// <summary>
        /// Whole days until ValidUntil, truncated toward zero, plus the 28-day grace period. For
        /// example, 10.7 days left gives 10 + 28 = 38, and an expiry 5.2 days ago gives -5 + 28 =
        /// 23.
        /// </summary>
        public int GetExtraDays()
        {
            return (int)(ValidUntil - DateTime.UtcNow).TotalDays + Licenceing.EXTRA_DAYS;
        }

        /// <summary>
        /// The layout is: 2 disk digits, 2 processor digits, 3 type, 7 number, 3 options, 14
        /// LastAccess, 14 ValidUntil, 30 name characters and a 3-digit checksum, 78 characters in
        /// total. These offsets only hold while type and options stay below 1000 and the number
        /// below 10000000.
        /// </summary>
        public string GetLicenceStr()
        {
            // Writing moves LastAccess forward to the current UTC time, so it never goes
            // backwards. The validity checks reject any licence whose LastAccess is later than the
            // clock.
            if (LastAccess < DateTime.UtcNow)
                LastAccess = DateTime.UtcNow;
            string result = "";
            // A deleted licence gets 0000 in place of the machine checksums, which makes
            // ReadFromRegistry drop it when the checksums are not both zero.
            if (Deleted)
            {
                result += "0000";
            }
            else
            {
                result += string.Format("{0:00}", Licenceing.HarddiskSum);
                result += string.Format("{0:00}", Licenceing.ProcessorSum);
            }
            result += string.Format("{0:000}", LicenceType);
            result += string.Format("{0:0000000}", LicenceNumber);
            result += string.Format("{0:000}", LicenceOptions);
            result += string.Format("{0:yyyyMMddHHmmss}", LastAccess);
            result += string.Format("{0:yyyyMMddHHmmss}", ValidUntil);
            // Names longer than 30 characters are cut and shorter ones are padded with dashes,
            // keeping the checksum at position 75.
            result += (UserName + "--------------------------------").Substring(0, 30);
            // The checksum covers the first 75 characters; SetLicenceFromStr recomputes it over
            // the same span.
            result += Licenceing.checkSumStr(result);
            return result;
        }

        /// <summary>
        /// Builds 14 digits (machine checksums, type and number), adds a 3-digit checksum and
        /// encodes them with crypt10to10, which adds two more digits, so a request is 19 digits
        /// long.
        /// </summary>
        public string GetRequestStr()
        {
            string result = "";
            result += string.Format("{0:00}", Licenceing.HarddiskSum);
            result += string.Format("{0:00}", Licenceing.ProcessorSum);
            result += string.Format("{0:000}", LicenceType);
            result += string.Format("{0:0000000}", LicenceNumber);
            result += Licenceing.checkSumStr(result);
            return Licenceing.crypt10to10(result);
        }

        /// <summary>
        /// Accepts a string only when the checksum of its first 75 characters equals characters 75
        /// to 77; otherwise every field stays unchanged. The machine checksums in characters 0 to 3
        /// and the Deleted flag are not restored here.
        /// </summary>
        public void SetLicenceFromStr(string str)
        {
            try
            {
                // Strings shorter than 78 characters make Substring throw, and the catch leaves
                // the licence untouched.
                string sum = Licenceing.checkSumStr(str.Substring(0, 75));
                if (sum == str.Substring(75, 3))
                {
                    // Fields are assigned one by one, so if a later parse fails, the fields
                    // already set keep their new values.
                    LicenceType = Convert.ToInt32(str.Substring(4, 3));
                    LicenceNumber = Convert.ToInt32(str.Substring(7, 7));
                    LicenceOptions = Convert.ToInt32(str.Substring(14, 3));
                    LastAccess = DateTime.ParseExact(str.Substring(17, 14), "yyyyMMddHHmmss",
                                                     System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
                    ValidUntil = DateTime.ParseExact(str.Substring(31, 14), "yyyyMMddHHmmss",
                                                     System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
                    // The name keeps its dash padding, which is what getFreeUsers and InsertUser
                    // look for.
                    UserName = str.Substring(45, 30);
                }
            }
            catch
            {
            }
        }
    }
}
