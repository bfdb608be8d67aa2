/*
 * Represents one installed licence and converts it to and from a fixed-width digit string closed
 * by a checksum from LicenceUtils. GetLicenceStr writes the hardware sums, type, number, options,
 * last access, expiry and a 30-character user name, and SetLicenceFromStr reads the same positions
 * back once the checksum matches. A licence is valid while its expiry plus the grace days from
 * GetExtraDays lies ahead and its last access does not lie in the future. GetOptionIfValid hands
 * out the options only for a valid licence.
 */
using System;
using System.Globalization;
using DradeVik.Tplus;

namespace TachoPlus.Licensing
{
    public class Licence
    {
        /// <summary>
        /// Two dashes are shorter than the 20-dash marker that LicenceCollection.InsertUser looks
        /// for, so a fresh Licence is not a free user slot. After GetLicenceStr pads the name and
        /// SetLicenceFromStr reads it back, it reads as 30 dashes and becomes one.
        /// </summary>
        public Licence()
        {
            UserName = "--";
        }

        public int LicenceType;

        //digital[7] = Lizenz-Nummer
        public int LicenceNumber;

        //digital[3] = zusätzliche Optionen als Flags (siehe: Licence.OptionCategory )
        public int LicenceOptions;

        public DateTime ValidUntil;

        public DateTime LastAccess;

        public string UserName;

        public bool Deleted;

        public const int EXTRA_DAYS = 28;


        public bool IsEnterprise
        {
            get
            {
                foreach (int i in EnterpriseTypes)
                {
                    if (i == LicenceType)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }

        public static int[] EnterpriseTypes = { 96, 49, 48, 47, 46, 45, 44, 43, 42, 41, 40 };
        /// <summary>
        /// Needs type 11 and options exactly 50; any other option value on type 11 gives false.
        /// </summary>
        public bool IsAutoReporter
        {
            get { return LicenceType == 11 && LicenceOptions == 50; }
        }

        public int NumberOfConcurrentUsers
        {
            get
            {
                return LicenceUtils.getNumberOfUsers(LicenceType, LicenceOptions);
            }
        }

        /// <summary>
        /// Returns the larger of two values: the whole days left until ValidUntil plus EXTRA_DAYS,
        /// and the days left until Renewal.RenewalObject.ValidUntil, which is 0 when there is no
        /// renewal object. For example, an expiry 10 days ahead gives 38, a renewal 60 days ahead
        /// raises that to 60, and an expiry 5 days past gives 23.
        /// </summary>
        public int GetExtraDays()
        {
            var renewestValidUntil = new TimeSpan();

            if (Renewal.RenewalObject != null)
            {
                renewestValidUntil = Renewal.RenewalObject.ValidUntil - DateTime.Now;
            }

            return ((int)(ValidUntil -DateTime.UtcNow).TotalDays + EXTRA_DAYS > renewestValidUntil.Days)
                       ? (int)(ValidUntil - DateTime.UtcNow).TotalDays + EXTRA_DAYS
                       : renewestValidUntil.Days;
        }

        /// <summary>
        /// For an invalid licence, option is left untouched and the method returns false, so
        /// callers keep their default of 0. Otherwise option receives LicenceOptions masked with
        /// 67108863.
        /// </summary>
        public bool GetOptionIfValid(ref int option)
        {
            bool result = false;

            if (IsValid())
            {
                option = LicenceOptions & 67108863;
                result = true;
            }
            return result;
        }

        #region enum OptionCategory
        public enum OptionCategory
        {
            basics = -1, //Basis Preis, Standard inklsuive Script Tools: ohne Option

            customised = 0,
            Supplements = 1,            //Zuschläge
            Shifttimes = 2,             //Schichtzeiten
            PublicTraffic = 4,           //Öffentlicher Verkehr
            Time_calc = 8,              //Zeitberechnung
            DriverLicenseCheck = 16,     //Fahrerlizenz-Check
            Govermental = 32,            //Hoheitlich
            Statistics = 64,              //Statistiken
            reserved128 = 128,            //reserviert
            reserved256 = 256,            //reserviert
            reserved512 = 512,            //reserviert
            reserved1024 = 1024,           //reserviert
            reserved2048 = 2048,           //reserviert

            ExpertOrEnterprise = 4096,        //Expert eigene Bezeichnung
        }
        #endregion
        #region GetLicence usw.
        /// <summary>
        /// The grace shrinks after expiry. At 5 days past ValidUntil the grace is 23 days, so the
        /// cut-off falls 18 days after expiry and the licence is still valid. Without a renewal,
        /// validity ends about 14 days after ValidUntil.
        /// </summary>
        public bool IsValid()
        {
            return ValidUntil.AddDays(GetExtraDays()) > DateTime.UtcNow && LastAccess <= DateTime.UtcNow;
        }

        /// <summary>
        /// Layout: 4 hardware digits (0000 when Deleted), 3 type, 7 number, 3 options, 14 last
        /// access, 14 expiry and 30 name characters, which make the 75 characters covered by the
        /// checksum. LastAccess only moves forward here.
        /// </summary>
        public string GetLicenceStr()
        {
            if (LastAccess < DateTime.UtcNow)
                LastAccess = DateTime.UtcNow;

            string str = "";

            if (Deleted)
            {
                str += "0000";
            }
            else
            {
                str += string.Format("{0:00}", LicenceFlags.HarddiskSum);
                str += string.Format("{0:00}", LicenceFlags.ProcessorSum);
            }
            str += string.Format("{0:000}", LicenceType);
            str += string.Format("{0:0000000}", LicenceNumber);
            str += string.Format("{0:000}", LicenceOptions);
            str += string.Format("{0:yyyyMMddHHmmss}", LastAccess);
            str += string.Format("{0:yyyyMMddHHmmss}", ValidUntil);
            str += (UserName + "--------------------------------").Substring(0, 30);
            str += LicenceUtils.CheckSumStr(str);

            return str;
        }
        /// <summary>
        /// The 14 digits of hardware sums, type and number get a checksum computed with the second
        /// flag set and then pass through Crypt10to10_v2.
        /// </summary>
        public string GetRequestStr()
        {
            string str = string.Format("{0:00}", LicenceFlags.HarddiskSum);
            str += string.Format("{0:00}", LicenceFlags.ProcessorSum);
            str += string.Format("{0:000}", LicenceType);
            str += string.Format("{0:0000000}", LicenceNumber);

            return LicenceUtils.Crypt10to10_v2(str + LicenceUtils.CheckSumStr(str, true));
        }
        public void SetLicenceFromStr(string str)
        {
            //Hdd + Prozessor + CheckSum[3]: unverändert, Removalflag gibt es bereits auf der Server-Seite
            //erst nach Verschlüsselung eingefügt
            try
            {
                // Fields are read only when the checksum over the first 75 characters equals the
                // next three; the four hardware digits are not read back. A short string, a
                // non-digit field or a bad date throws and is swallowed. Fields assigned before
                // the failing one keep their new values.
                if (LicenceUtils.CheckSumStr(str.Substring(0, 75)) == str.Substring(75, 3))
                {
                    LicenceType = Convert.ToInt32(str.Substring(4, 3));
                    LicenceNumber = Convert.ToInt32(str.Substring(7, 7));
                    LicenceOptions = Convert.ToInt32(str.Substring(14, 3));
                    LastAccess = DateTime.ParseExact(str.Substring(17, 14), "yyyyMMddHHmmss", CultureInfo.CurrentCulture.DateTimeFormat);
                    ValidUntil = DateTime.ParseExact(str.Substring(31, 14), "yyyyMMddHHmmss", CultureInfo.CurrentCulture.DateTimeFormat);
                    UserName = str.Substring(45, 30);
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion
    }

}
