/*
 * Provides the licence machinery: hardware fingerprint sums, decimal-digit checksums, a reversible
 * digit-substitution encoding, registry storage of the renewal record, and permission and capacity
 * queries over LicenceCollection.AllLicences and LicenceFlags. A renewal is written by building
 * its digit string in Renewal.GetReleaseStr, encoding it with Crypt10to10_v2, encrypting it with
 * CryptIO and storing it in the registry. ReadRenewalfromRegistry reverses those steps and hands
 * the result to Renewal.SetRenewalFromStr, which decodes it with EnCrypt10to10_v2. Both registry
 * methods share the static Renewal.RenewalObject. The option and driver queries depend on
 * LicenceCollection already holding the loaded licences.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using System.Security;

using System.Linq;

namespace TachoPlus.Licensing
{
    /// <summary>
    /// All members are static and hold no state of their own. Anything shared lives in
    /// LicenceCollection, LicenceFlags or Renewal.RenewalObject.
    /// </summary>
    public class LicenceUtils
    {

        /// <summary>
        /// The lookup table in Crypt10to10_v2 and EnCrypt10to10_v2 is this ten-digit key written
        /// twice.
        /// </summary>
        private const string cryptKey_v2 = "1482976035";
        /// <summary>
        /// The lookup table in crypt10to10 and encrypt10to10 is this ten-digit key written twice.
        /// </summary>
        private const string cryptKey = "5314829760";


        /// <summary>
        /// Returns a number from 0 to 99 taken from the serial number of the volume that holds the
        /// Windows system directory.
        /// </summary>
        public static int GetHardDiskSum()
        {

            // GetPathRoot returns the root with a trailing separator, such as "C:\", and the trim
            // turns it into "C:", which is the form the Win32_LogicalDisk DeviceID key uses.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + Path.GetPathRoot(Environment.SystemDirectory).TrimEnd(Path.DirectorySeparatorChar) + "\"");

            // WMI reports the serial as hexadecimal text, so it is parsed in base 16; for example
            // "1A" becomes 26 before the digit sum is taken.
            long j = Convert.ToInt64((string)disk.GetPropertyValue("VolumeSerialNumber"), 16);

            return CheckSum(j);
        }

        /// <summary>
        /// Returns a number from 0 to 99 taken from the ProcessorId of the processor whose DeviceID
        /// is CPU0.
        /// </summary>
        public static int GetProcessorSum()
        {
            ManagementObject cpu = new ManagementObject("Win32_Processor.DeviceID=\"CPU0\"");

            // Parsing sixteen hex digits in base 16 can set the top bit and yield a negative long,
            // which CheckSum turns positive before summing.
            long j = Convert.ToInt64((string)cpu.GetPropertyValue("ProcessorId"), 16);

            return CheckSum((long)j);
        }


     
      

        /// <summary>
        /// Sums the decimal digits of the number and keeps the last two digits of that sum. For
        /// example, 12345 gives 15 and 9876543210 gives 45. Zero gives 0.
        /// </summary>
        public static int CheckSum(long number)
        {
            int n = 0;

            // Make the number positive
            if (number < 0)
                number = -number;

            // Each pass adds the lowest decimal digit and then drops it, until no digits are left.
            while (number != 0)
            {
                n += (int)(number % 10);
                number /= 10;
            }

            // Reducing mod 100 keeps the value in 0 to 99, even though a long can have a digit sum
            // of up to 171.
            return n % 100;
        }

        /// <summary>
        /// Every pass reads the first character only, so the result is that character's code times
        /// the string length, mod 1000. For example, "AB" gives 65 × 2 = 130, which is returned as
        /// "130". An empty string gives "000".
        /// </summary>
        [Obsolete("This method has a big error. Use for new things checkSumStrCorrect")]
        public static string CheckSumStr(string str)
        {
            int checksum = 0;
            for (int i = 0; i < str.Length; i++)
            {
                checksum += Convert.ToInt32(Convert.ToChar(str.Substring(0, 1)));
            }
            // Reducing mod 1000 and formatting with "000" always gives exactly three digits for a
            // non-negative sum; for example, 42 becomes "042".
            checksum = checksum % 1000;

            return String.Format("{0:000}", checksum);
        }

        /// <summary>
        /// Adds the UTF-16 code of each character and returns the sum mod 1000 as three zero-padded
        /// digits. For example, "AB" gives 65 + 66 = 131, which becomes "131". An empty string
        /// gives "000".
        /// </summary>
        public static string CheckSumStrCorrect(string str)
        {
            int checksum = 0;
            for (int i = 0; i < str.Length; i++)
            {
                checksum += Convert.ToInt32(Convert.ToChar(str.Substring(i, 1)));
            }
            checksum = checksum % 1000;

            return String.Format("{0:000}", checksum);
        }

        /// <summary>
        /// The value of V2 is never read; the extra argument only selects this overload. It takes
        /// the first-character checksum and subtracts 500. For a 13-digit string starting with '2',
        /// that is 50 × 13 = 650, and 650 − 500 = 150, returned as "150". Results below zero are
        /// formatted with a leading minus sign.
        /// </summary>
        public static string CheckSumStr(string str, bool V2)
        {
            int checksum = 0;
            checksum = Convert.ToInt32(CheckSumStr(str));

            checksum -= 500;

            return String.Format("{0:000}", checksum);
        }

        /// <summary>
        /// Encodes a string of decimal digits. Inputs longer than seven digits first swap their
        /// second and fourth digits. A random two-digit salt is then put in front, and each digit
        /// is replaced by a table digit chosen from its own value plus the previous output digit.
        /// The output is two digits longer than the input, and the same input encodes differently
        /// on each call. EnCrypt10to10_v2 reverses it.
        /// </summary>
        public static string Crypt10to10_v2(string input)
        {

            string output = "";
            // Starting at 0 means the first digit is looked up at its own value as index.
            int lastnum = 0;
            int j;
            // The table is written twice because the index j + lastnum can reach 9 + 9 = 18.
            string s = "14829760351482976035";
            Random r = new Random();
            // Swapping positions 1 and 3 turns "12345678" into "14325678". EnCrypt10to10_v2 undoes
            // this after removing the salt, using the same length test.
            if (input.Length > 7)
            {
                StringBuilder SBinput = new StringBuilder();

                SBinput.Append(input[0].ToString() + input[3].ToString() + input[2].ToString() + input[1].ToString());
                SBinput.Append(input.Substring(4));
                input = SBinput.ToString();
            }


            // Next(1, 99) returns 1 to 98, and "{0:00}" pads it to two characters, so "5" becomes
            // "05"; the decoder always drops exactly these two leading digits.
            input = String.Format("{0:00}", r.Next(1, 99)) + input;

            for (int i = 0; i < input.Length; i++)
            {

                // Any character that is not a decimal digit makes Convert.ToInt32 throw a
                // FormatException.
                j = Convert.ToInt32(input.Substring(i, 1));
                // Chaining on the previous output digit makes each output digit depend on all
                // digits before it, including the salt.
                lastnum = Convert.ToInt32(s.Substring(j + lastnum, 1));
                output += lastnum.ToString();

            }


            return output;
        }

        /// <summary>
        /// Decodes the output of Crypt10to10_v2. Each encoded digit sits in the table at the
        /// original digit plus the previous encoded digit, so its position minus the previous
        /// encoded digit gives back the original digit. The result then drops the two salt digits
        /// and reverses the swap of positions 1 and 3.
        /// </summary>
        public static string EnCrypt10to10_v2(string input)
        {

            string s = "14829760351482976035";
            int j, lastnum = 0;
            int num3;
            string output = "";

            for (int i = 0; i < input.Length; i++)
            {
                // j is the previous encoded digit, which the encoder added to the index.
                j = lastnum;
                lastnum = Convert.ToInt32(input.Substring(i, 1));
                num3 = s.IndexOf(lastnum.ToString());
                // If the first occurrence lies before j, the encoder's index must have passed the
                // end of the first ten, so the search continues from index 9 into the repeated
                // copy.
                if (num3 < j)
                    num3 = s.IndexOf(lastnum.ToString(), 9);

                // Either branch yields a value from 0 to 9, so each decoded digit is exactly one
                // character.
                num3 = num3 - j;

                output += num3.ToString();

            }

            // Input of two digits or fewer holds nothing but salt, so the method returns an empty
            // string.
            if (output.Length > 2)
            {
                output = output.Substring(2);
                // Swapping positions 1 and 3 is its own inverse. This test runs on the unsalted
                // length, just as the encoder tests its input before salting, so both sides swap
                // for the same lengths.
                if (output.Length > 7)
                {
                    StringBuilder SBinput = new StringBuilder();

                    SBinput.Append(output[0].ToString() + output[3].ToString() + output[2].ToString() + output[1].ToString());
                    SBinput.Append(output.Substring(4));
                    output = SBinput.ToString();
                }

            }
            else
                output = string.Empty;

            return output;


        }


        /// <summary>
        /// Unlike GetOROptions, this makes no null check on AllLicences before delegating.
        /// </summary>
        public static bool CheckLicenseNumber(int number)
        {

            return LicenceCollection.AllLicences.CheckLicenseNumber (number);
        }

        /// <summary>
        /// Joins the two hardware sums with no padding or separator; for example, 12 and 45 give
        /// "1245", and 7 and 45 give "745". Renewal compares this text with the four-digit hardware
        /// field of a renewal.
        /// </summary>
        public static string GetHWNumber()
        {
            return LicenceFlags.HarddiskSum.ToString
                () + LicenceFlags.ProcessorSum.ToString();
        }

        /// <summary>
        /// Decodes the same way as EnCrypt10to10_v2, but with the other table and without swapping
        /// positions 1 and 3.
        /// </summary>
        public static string encrypt10to10(string input)
        {

            string s = "53148297605314829760";
            int j, lastnum = 0;
            int num3;
            string output = "";

            for (int i = 0; i < input.Length; i++)
            {
                j = lastnum;
                lastnum = Convert.ToInt32(input.Substring(i, 1));
                num3 = s.IndexOf(lastnum.ToString());
                if (num3 < j)
                    num3 = s.IndexOf(lastnum.ToString(), 9);

                num3 = num3 - j;

                output += num3.ToString();

            }

            // Removes the two salt digits that crypt10to10 puts in front.
            if (output.Length > 2)
                return output.Substring(2);
            else
                return "";


        }

        /// <summary>
        /// Encodes the same way as Crypt10to10_v2, but with the other table and without swapping
        /// positions 1 and 3.
        /// </summary>
        public static string crypt10to10(string input)
        {

            string output = "";
            int lastnum = 0;
            int j;
            string s = "53148297605314829760";
            Random r = new Random();

            input = String.Format("{0:00}", r.Next(1, 99)) + input;

            for (int i = 0; i < input.Length; i++)
            {

                j = Convert.ToInt32(input.Substring(i, 1));
                lastnum = Convert.ToInt32(s.Substring(j + lastnum, 1));
                output += lastnum.ToString();

            }


            return output;
        }

        /// <summary>
        /// Loads the stored renewal into the shared Renewal.RenewalObject. It returns true only
        /// when the value exists, decrypts, and passes the checksum and hardware checks in
        /// SetRenewalFromStr. If the stored string fails those checks, RenewalObject still exists
        /// but its fields are not updated from it.
        /// </summary>
        public static bool ReadRenewalfromRegistry()
        {
            DradeVik.CryptIO cr = new DradeVik.CryptIO("CRYPTIO_KEY_PLACEHOLDER");
            // csum is always 0, so the value name is the same fixed string that
            // WriteRenewalToRegistry uses.
            int csum = 0;
            string Renewalstr = (string) DradeVik.Tplus.Utils.RegistryUtils.ReadValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}",
                                        "93651097312" + csum.ToString() + "96601", "-");

            if (Renewalstr == null) return false;
            // "-" is the default passed to ReadValue, so it means the value is absent.
            if (Renewalstr == "-") return false;
            // This must use the same CryptIO key as encryptString in WriteRenewalToRegistry, or
            // the decoded string will not pass SetRenewalFromStr.
            Renewalstr = cr.decryptString(Renewalstr);

            if (Renewal.RenewalObject == null)
                Renewal.RenewalObject = new Renewal();

            if (Renewal.RenewalObject.SetRenewalFromStr(Renewalstr)) return true;

            return false;

        }

        /// <summary>
        /// Makes renew the shared renewal and persists it. The stored string is built for this
        /// machine's hardware, because GetReleaseStr() fills in GetHWNumber. Encoding then happens
        /// in two layers: Crypt10to10_v2 first, then CryptIO. The method returns true whenever no
        /// exception escapes, and the result of WriteValue is not checked.
        /// </summary>
        public static bool WriteRenewalToRegistry(Renewal renew)
        {
            int csum = 0;
            DradeVik.CryptIO cr = new DradeVik.CryptIO("CRYPTIO_KEY_PLACEHOLDER");
            // The in-memory renewal is replaced before the string is built or written, so it stays
            // set even if the write throws.
            Renewal.RenewalObject = renew;
            string renewalstr = renew.GetReleaseStr();
            renewalstr = cr.encryptString(renewalstr);

            DradeVik.Tplus.Utils.RegistryUtils.WriteValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}",
                                                            "93651097312" + csum.ToString() + "96601", renewalstr, true);

            return true;
        }

        /// <summary>
        /// Decides whether a category is allowed. Basics is always allowed. ExpertOrEnterprise is
        /// allowed for expert or enterprise editions. Other categories are checked against OR'd
        /// option masks: types 61 and 81 for enterprise, 51 and 71 otherwise. A mask allows a
        /// category only if it contains every bit of it; for example, mask 6 allows category 4 but
        /// not 12.
        /// </summary>
        public static bool AllowOptions(Licence.OptionCategory reqestCat)
        {
            if (reqestCat == Licence.OptionCategory.basics) return true;

            if (reqestCat == Licence.OptionCategory.ExpertOrEnterprise)
            {
                if ((LicenceFlags.IsEnterprise) || (LicenceFlags.IsExpert)) return true;

            }

            // Only police-control or expert editions asking for Govermental enter here; any other
            // request falls through to the edition checks below.
            if ((LicenceFlags.IsPoliceControl) || (LicenceFlags.IsExpert))
                if (reqestCat == Licence.OptionCategory.Govermental)
                {
                    if (reqestCat == 0)
                    {
                        return LicenceCollection.CheckCount(52, 1);
                    }
                    else
                    {
                        // The outcome depends only on the enum value of Govermental, tested
                        // against bit 32.
                        return ((32 & (int)reqestCat) == (int)reqestCat);
                    }

                }

            if (LicenceFlags.IsEnterprise)
            {

                // Category 0 is answered by a count check on type 62 rather than by a mask,
                // because a zero mask test would always pass.
                if (reqestCat == 0)
                {
                    return LicenceCollection.CheckCount(62, 1);


                }

                else
                {
                    if (((GetOROptions(61) & (int)reqestCat) == (int)reqestCat)) return true;

                    // TIMA editions also get Time_calc and whatever the type 81 mask grants.
                    if (LicenceFlags.IsTIMA)
                    {
                        if (reqestCat == Licence.OptionCategory.Time_calc) return true;
                        if (((GetOROptions(81) & (int)reqestCat) == (int)reqestCat)) return true;
                    }
                }

            }
            else
            {
                // Editions that are not enterprise use the counterparts 52, 51 and 71.
                if (reqestCat == 0)
                {
                    return LicenceCollection.CheckCount(52, 1);

                }

                else
                {
                    if (((GetOROptions(51) & (int)reqestCat) == (int)reqestCat)) return true;

                    if (LicenceFlags.IsTIMA)
                    {

                        if (reqestCat == Licence.OptionCategory.Time_calc) return true;
                        if (((GetOROptions(71) & (int)reqestCat) == (int)reqestCat)) return true;
                    }
                }
            }

            // Reached when no edition rule or mask grants the category.
            return false;

        }


        /// <summary>
        /// Returns the OR of all options for the given licence type, or 0 when no collection is
        /// loaded. With a mask of 0, AllowOptions' subset test passes only for category 0.
        /// </summary>
        public static int GetOROptions(int type)
        {

            int res = 0;
            if (LicenceCollection.AllLicences != null) res = LicenceCollection.AllLicences.GetOROptions(type);

            return res;
        }


        /// <summary>
        /// Delegates without the null guard that GetOROptions has.
        /// </summary>
        public static int GetOption(int type)
        {
            return LicenceCollection.AllLicences.GetOption(type);
        }

        public static bool CheckLicense(int type, int number)
        {
            return LicenceCollection.AllLicences.CheckLicenseTypeAndNumber(type, number);
        }

        /// <summary>
        /// Maps a licence type to a user count, where 99999 stands for unlimited. Type 31 reads its
        /// options from the loaded licences. Types 40 to 49, 95 and 96 are fixed tiers. Every other
        /// type keeps the default of 1.
        /// </summary>
        public static int getNumberOfUsers(int lic_type, int lic_option)
        {
            int numberOfUsers = 1;

            switch (lic_type)
            {
                case 31:
                    // The count check ensures the option list has at least one element before
                    // lst[0] is read.
                    if ((LicenceCollection.CheckCount(31) > 0))
                    {
                        List<int> lst = LicenceCollection.AllLicences.GetOptionAll(31);
                        // Only the first option is tested for 0 (unlimited); otherwise the last
                        // option in GetOptionAll's order is the count.
                        if (lst[0] == 0) numberOfUsers = 99999;
                        else
                            numberOfUsers = (lst[lst.Count - 1]);
                    }
                    break;
                case 40:
                    numberOfUsers = 1;
                    break;
                case 41:
                    numberOfUsers = 3;
                    break;
                case 42:
                    numberOfUsers = 5;
                    break;
                case 43:
                    numberOfUsers = 10;
                    break;
                case 44:
                    numberOfUsers = 12;
                    break;
                case 45:
                    numberOfUsers = 16;
                    break;
                case 46:
                    numberOfUsers = 20;
                    break;
                case 47:
                    numberOfUsers = 30;
                    break;
                case 48:
                    numberOfUsers = 40;
                    break;
                case 49:
                    numberOfUsers = 99999;
                    break;
                case 95:
                    numberOfUsers = 99999;
                    break;
                case 96:
                    numberOfUsers = 99999;
                    break;
                // Types 32 to 39 are listed but set nothing, so they keep the default of 1.
                case 32:
                    break;
                case 33:
                    break;
                case 34:
                    break;
                case 35:
                    break;
                case 36:
                    break;
                case 37:
                    break;
                case 38:
                    break;
                case 39:
                    break;
            }

            return numberOfUsers;

        }

        /// <summary>
        /// Maps a licence type and option code to a driver limit. Types in Licence.EnterpriseTypes
        /// use a short table in which any unlisted code means 99999. Types 10, 13, 14 and 30 use a
        /// longer table in which unlisted codes give 0. All other types give 0.
        /// </summary>
        public static int GetNumberOfDriversSpecific(int type, int option)
        {
            bool isEnterpriste = false;
            int nod = 0;
            // The loop only tests membership; it does not stop at the first match.
            foreach (int entType in Licence.EnterpriseTypes)
            {
                if (type == entType ) isEnterpriste = true;

            }


            if (isEnterpriste)
            {
                switch (option)
                {
                    case 0:
                        nod = 99999;
                        break;
                    case 1:
                        nod = 50;
                        break;
                    case 3:
                        nod = 100;
                        break;
                    case 4:
                        nod = 150;
                        break;
                    case 5:
                        nod = 200;
                        break;
                    case 9:
                        nod = 500;
                        break;
                    case 10:
                        nod = 10;
                        break;
                    case 20:
                        nod = 20;
                        break;
                    case 30:
                        nod = 30;
                        break;
                    case 35:
                        nod = 35;
                        break;
                    case 40:
                        nod = 40;
                        break;
                    case 99:
                        nod = 99999;
                        break;

                    // Unlisted enterprise options, such as 2 or 6, count as unlimited.
                    default:
                        nod = 99999;
                        break;

                }

                return nod;
            }
                switch (type)
                {
                    case 10:
                    case 13:
                    case 14:
                    case 30:
                          // Codes 0 to 16 are stepped tiers, 30 to 39 give 1 to 10, and 50 to 58
                          // give 11 to 19.
                          switch (option)
                            {
                                case 0:
                                    nod = 10;
                                    break;
                                case 1:
                                    nod = 20;
                                    break;

                                case 2:
                                    nod = 50;
                                    break;
                                case 3:
                                    nod = 100;
                                    break;
                                case 4:
                                    nod = 150;
                                    break;
                                case 5:
                                    nod = 200;
                                    break;
                                case 6:
                                    nod = 250;
                                    break;
                                case 7:
                                    nod = 300;
                                    break;
                                case 8:
                                    nod = 400;
                                    break;
                                case 9:
                                    nod = 500;
                                    break;
                                case 10:
                                    nod = 750;
                                    break;
                                case 11:
                                    nod = 1000;
                                    break;
                                case 12:
                                    nod = 1250;
                                    break;
                                case 13:
                                    nod = 1500;
                                    break;
                                case 14:
                                    nod = 2000;
                                    break;
                                case 15:
                                    nod = 2500;
                                    break;
                                case 16:
                                    // A build flag raises this tier from 2500 to 3000.
                                    if (DradeVik.Tplus.CompilationFlags.IsObrebex)
                                        nod = 3000;
                                    else
                                        nod = 2500;
                                    break;
                                case 20:
                                    nod = 99999;
                                    break;
                                case 30:
                                    nod = 1;
                                    break;
                                case 31:
                                    nod = 2;
                                    break;
                                case 32:
                                    nod = 3;
                                    break;
                                case 33:
                                    nod = 4;
                                    break;
                                case 34:
                                    nod = 5;
                                    break;
                                case 35:
                                    nod = 6;
                                    break;
                                case 36:
                                    nod = 7;
                                    break;
                                case 37:
                                    nod = 8;
                                    break;
                                case 38:
                                    nod = 9;
                                    break;
                                case 39:
                                    nod = 10;
                                    break;
                                case 40:
                                    nod = 10;
                                    break;
                                case 41:
                                    nod = 35;
                                    break;
                                case 42:
                                    nod = 30;
                                    break;
                                case 43:
                                    nod = 20;
                                    break;
                                case 44:
                                    nod = 40;
                                    break;
                                case 45:
                                    nod = 50;
                                    break;
                                case 46:
                                    nod = 100;
                                    break;


                            case 50:
                                nod = 11;
                                break;
                            case 51:
                                nod = 12;
                                break;
                            case 52:
                                nod = 13;
                                break;
                            case 53:
                                nod = 14;
                                break;
                            case 54:
                                nod = 15;
                                break;
                            case 55:
                                nod = 16;
                                break;
                            case 56:
                                nod = 17;
                                break;
                            case 57:
                                nod = 18;
                                break;
                            case 58:
                                nod = 19;
                                break;


                            }

                        break;


                }
            // Types outside both tables, or options not in the table, return 0.
            return nod;
        }

        /// <summary>
        /// Finds the driver limit from the loaded licences in a fixed order of precedence. A type
        /// 12 licence count wins outright. Next, any of types 11, 15, 16, 18, 19 or 99 means
        /// unlimited. Then come types 95 and 96, then the first enterprise type present, and last
        /// the base type recorded below.
        /// </summary>
        public static int getNumberOfDrivers()
        {
            int numberOfUsers = 0;
            int numberOfUserslicense = 0;


            // The number of type 12 licences is itself the limit; for example, three such licences
            // allow three drivers.
            if ((LicenceCollection.CheckCount(12) > 0))
            {
                numberOfUsers = LicenceCollection.CheckCount(12);
                return numberOfUsers;
            }



         // Each later check overwrites the earlier one, so the last type present in this sequence
         // is recorded. The switch at the end maps only 10, 13, 14 and 30, so if the recorded type
         // is 31 to 34 the result stays 0 unless an earlier return fires.
         if ((LicenceCollection.CheckCount(10) > 0))
                  numberOfUserslicense = 10;

			if ((LicenceCollection.CheckCount(14) > 0))
                numberOfUserslicense = 14;

			if ((LicenceCollection.CheckCount(13) > 0))
				numberOfUserslicense = 13;

			if ((LicenceCollection.CheckCount(31) > 0))
				numberOfUserslicense = 31;

			if ((LicenceCollection.CheckCount(32) > 0))
                numberOfUserslicense = 32;

         if ((LicenceCollection.CheckCount(33) > 0))
				  numberOfUserslicense = 33;

         if ((LicenceCollection.CheckCount(34) > 0))
             numberOfUserslicense = 34;

         // These types end the search with 99999 before the recorded base type is used.
         if ((LicenceCollection.CheckCount(11) > 0) || (LicenceCollection.CheckCount(15) > 0) ||
             (LicenceCollection.CheckCount(16) > 0) || (LicenceCollection.CheckCount(99) > 0) ||
             (LicenceCollection.CheckCount(18) > 0) || (LicenceCollection.CheckCount(19) > 0))
         {
             numberOfUsers = 99999;
             return numberOfUsers;
         }

         if ((LicenceCollection.CheckCount(95) > 0))
         {
             // For type 95 the highest option wins; for example, options 5 and 20 give 20.
             return LicenceCollection.AllLicences.GetOptionAll(95).Max();
         }

         if ((LicenceCollection.CheckCount(96) > 0))
         {
             List<int> tl = LicenceCollection.AllLicences.GetOptionAll(96);
             // For type 96 any option of 0 means unlimited; otherwise the options add up, so 5 and
             // 20 give 25.
             if (tl.Any(option => option == 0)) return 99999;

             return tl.Sum();
         }

         // The first enterprise type in EnterpriseTypes order that has a licence decides the
         // limit.
         foreach (int entType in Licence.EnterpriseTypes)
         {
             if (LicenceCollection.CheckCount(entType) > 0)
             {
                 return GetNumberOfDriversSpecific(entType, LicenceCollection.AllLicences.GetOption(entType));
             }
             
         }

         switch (numberOfUserslicense)
         {

             case 10:
             case 13:
             case 14:
             case 30:
                 // Only the low byte of the option is the tier code; for example, option 0x0103
                 // becomes 3, which gives 100 drivers.
                 numberOfUsers = GetNumberOfDriversSpecific(numberOfUserslicense, LicenceCollection.AllLicences.GetOption(numberOfUserslicense) & 0xff);
                 break;


         }
			 

            return numberOfUsers ;



         
        }

        /// <summary>
        /// The first licence of the given type decides the result. Numbers from 80000 to 9999899
        /// are never accepted. Numbers of 9999900 and above need at least 29 days of validity left.
        /// Numbers below 80000 also need 29 days, or only 2 for an auto-reporter licence. A missing
        /// collection or no matching licence gives false.
        /// </summary>
        public static bool CheckRegistred(int type)
        {

            if (LicenceCollection.AllLicences == null) return false;


            bool res = false;
            {

                foreach (Licence l in LicenceCollection.AllLicences)
                {
                    if ((l.LicenceType == type))
                    {
                        if (l.LicenceNumber >= 80000)
                        {
                            if (l.LicenceNumber >= 9999900)
                            {
                                TimeSpan ts = l.ValidUntil - DateTime.UtcNow;
                                // For example, ValidUntil 30 days ahead passes, but 28.5 days
                                // ahead fails, because TotalDays is compared as a fraction.
                                if (ts.TotalDays < 29) res = false;
                                else
                                    res = true;
                            }
                            else
                                res = false;
                        }
                        else
                        {
                            int days= 29;

                            // With 10 days left, an auto-reporter licence passes here while any
                            // other licence fails.
                            if (l.IsAutoReporter) days = 2;

                            TimeSpan ts = l.ValidUntil - DateTime.UtcNow;
                            if (ts.TotalDays < days) res = false;
                            else
                                res = true;
                        }
                        // Stopping at the first match means later licences of the same type are
                        // never considered.
                        break;
                    }



                }
            }
            return res;
        }

        /// <summary>
        /// Matches on both type and option. Here the upper number range starts above 9999900, so
        /// exactly 9999900 is rejected, while the single-argument overload accepts it. Every
        /// licence below 80000 needs 29 days, with no auto-reporter exception. There is no null
        /// check on AllLicences.
        /// </summary>
        public static bool CheckRegistred(int type, int option)
        {

            {
                bool res = false;
                foreach (Licence l in LicenceCollection.AllLicences)
                {
                    if (((l.LicenceType == type) &&
                        (l.LicenceOptions == option)))
                    {
                        if (l.LicenceNumber >= 80000)
                        {
                            if (l.LicenceNumber > 9999900)
                            {
                                TimeSpan ts = l.ValidUntil - DateTime.UtcNow;
                                if (ts.TotalDays < 29) res = false;
                                else
                                    res = true;
                            }
                            else
                                res = false;
                        }
                        else
                        {
                            TimeSpan ts = l.ValidUntil - DateTime.UtcNow;
                            if (ts.TotalDays < 29) res = false;
                            else
                                res = true;
                        }
                        break;
                    }



                }
                return res;
            }
        }

        /// <summary>
        /// Returns true as soon as any licence is still valid and its LastAccess is not in the
        /// future. An empty collection gives false.
        /// </summary>
        public static bool CheckRegistredAll()
        {

            foreach (Licence l in LicenceCollection.AllLicences)
            {
                if (l.ValidUntil > DateTime.UtcNow && l.LastAccess <= DateTime.UtcNow)
                {
                    return true;
                }

            }

            return false;



        }


    }
}
