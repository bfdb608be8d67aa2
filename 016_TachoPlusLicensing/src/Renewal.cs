/*
 * Holds one renewal record: an expiry date, a hardware number and the last three digits of a
 * licence number. SetRenewalFromStr fills it from a 16-digit string after decoding it and checking
 * the checksum and hardware. GetReleaseStr builds and encodes that string. LicenceUtils reads and
 * writes the static RenewalObject when it loads or stores the record.
 */
using System;
using System.Globalization;


namespace TachoPlus.Licensing
{
    public class Renewal
    {

        public static Renewal RenewalObject;
        public DateTime ValidUntil;
        public int LicenceNumber;
        public string last3DigitLicenceNumber;
        public int HardwareNumber ;
        public string UserName;
        public bool Deleted;

        /// <summary>
        /// The decoded layout is yyMMdd in digits 0 to 5, hardware in 6 to 9, licence digits in 10
        /// to 12 and the checksum in 13 to 15. Any parse or substring exception is caught and
        /// yields false.
        /// </summary>
        public bool SetRenewalFromStr(string str)
        {
            bool res = false;

            try
            {
                str = LicenceUtils.EnCrypt10to10_v2(str);
                if (LicenceUtils.CheckSumStr(str.Substring(0, 13), true) == str.Substring(13, 3))
                {
                    // Converting to int drops leading zeros, so a field of "0745" matches a
                    // hardware number of "745".
                    if (LicenceUtils.GetHWNumber() == Convert.ToInt32(str.Substring(6, 4)).ToString())
                    {
                        // The date is parsed with the current culture's formats; the pattern
                        // itself is all digits.
                        ValidUntil = DateTime.ParseExact(str.Substring(0, 6), "yyMMdd", CultureInfo.CurrentCulture.DateTimeFormat);
                        HardwareNumber = Convert.ToInt32(str.Substring(6, 4));
                        last3DigitLicenceNumber = Convert.ToInt32(str.Substring(10, 3)).ToString();

                        res = true;

                    }
                }
            }
            catch
            {
                return res;
            }



            return res;
        }




        /// <summary>
        /// An empty Hardwarecode is replaced with this machine's GetHWNumber, and the three-digit
        /// checksum is appended before encoding.
        /// </summary>
        public string GetReleaseStr(string Hardwarecode)
        {
            if (Hardwarecode == "") Hardwarecode = LicenceUtils.GetHWNumber();

            string res = string.Format("{0}", ValidUntil.Date.ToString("yyMMdd")) + string.Format("{0:0000}", Hardwarecode) + string.Format("{0:000}", last3DigitLicenceNumber);
            return LicenceUtils.Crypt10to10_v2(res + LicenceUtils.CheckSumStr(res, true));
        }

        public string GetReleaseStr()
        {
            return GetReleaseStr("");
        }

    }
}
