/*
 * Keeps the installed licences of LicenceCollection.AllLicences in the registry. The first use of
 * the class computes the hardware sums (LicenceUtils, WMI; Windows only) into LicenceFlags and reads the stored
 * licences. Each licence is stored as its licence string (Licence.GetLicenceStr), encrypted, under
 * HKLM SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315} in the values 83651097312<i>95501,
 * i counting from 0; the value after the last licence holds "-". A stored licence is taken back
 * only when its first four digits match the hardware sums of this computer. The rules themselves
 * (counts, options, validity) are LicenceCollection's, LicenceFlags' and LicenceUtils'.
 */
using System;
using System.Linq;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Licensing
{
    public class Licenceing
    {
        private const string REGISTRY_KEY = @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}";
        private const string CRYPT_KEY = "22388";

        private static bool NEEDS_INIT;

        static Licenceing()
        {
            NEEDS_INIT = true;
            Init();
        }

        /// <summary>
        /// Constructing an instance repeats the start-up work once SetNeedsInit has asked for it.
        /// </summary>
        public Licenceing()
        {
            if (NEEDS_INIT)
                Init();
        }

        /// <summary>
        /// Makes the next construction compute the hardware sums and read the stored licences again.
        /// </summary>
        public void SetNeedsInit()
        {
            NEEDS_INIT = true;
        }

        private static void Init()
        {
            // WMI: there is none under Mono, so the hardware sums can't be had there and no stored
            // licence is read (the checks see none); the class stays usable.
            if (Type.GetType("Mono.Runtime") != null)
                return;
            LicenceFlags.HarddiskSum = LicenceUtils.GetHardDiskSum();
            LicenceFlags.ProcessorSum = LicenceUtils.GetProcessorSum();

            ReadFromRegistry();
            LicenceUtils.ReadRenewalfromRegistry();

            NEEDS_INIT = false;
        }

        /// <summary>
        /// The test extension stored by LicenceUtils.WriteRenewalToRegistry, or null.
        /// </summary>
        public static Renewal Renewal => Renewal.RenewalObject;

        public static bool WriteToRegistry()
        {
            return WriteToRegistry(false);
        }

        /// <summary>
        /// Writes every licence, deleted ones too (their string starts with 0000, so they are not
        /// read back), and closes the list with "-". insertToDatabase asks for the database copy
        /// of enterprise and server licences as well, which 019's LicenceDB keeps; it is not
        /// written here.
        /// </summary>
        public static bool WriteToRegistry(bool insertToDatabase)
        {
            int i = 0;
            var crypt = new DradeVik.CryptIO(CRYPT_KEY);
            foreach (Licence l in LicenceCollection.AllLicences)
            {
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, REGISTRY_KEY,
                                         ValueName(i), crypt.encryptString(l.GetLicenceStr()), true);
                i++;
            }
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, REGISTRY_KEY, ValueName(i), "-", true);
            return true;
        }

        /// <summary>
        /// Adds the stored licences to AllLicences (Insert updates a licence already there) and
        /// stops at the first missing value or "-". Licences of other hardware are skipped.
        /// </summary>
        public static bool ReadFromRegistry()
        {
            if (LicenceCollection.AllLicences == null)
                LicenceCollection.AllLicences = new LicenceCollection();

            var crypt = new DradeVik.CryptIO(CRYPT_KEY);
            for (int i = 0; i < 99; i++)
            {
                string str = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, REGISTRY_KEY, ValueName(i), "-");
                if (str == null || str == "-")
                    break;

                str = crypt.decryptString(str);
                if (str.Length >= 78 &&
                    Convert.ToInt32(str.Substring(0, 2)) == LicenceFlags.HarddiskSum &&
                    Convert.ToInt32(str.Substring(2, 2)) == LicenceFlags.ProcessorSum)
                {
                    Licence l = new Licence();
                    l.SetLicenceFromStr(str);
                    LicenceCollection.AllLicences.Insert(l);
                }
            }
            return true;
        }

        private static string ValueName(int index)
        {
            return "83651097312" + index.ToString() + "95501";
        }

        public static void InsertLicence(Licence licence)
        {
            LicenceCollection.AllLicences.Insert(licence);
        }

        public static void Remove(int type, int number)
        {
            LicenceCollection.AllLicences.Remove(type, number);
        }

        /// <summary>
        /// The number of the index-th licence of the type in list order (valid or not), 0 when
        /// there is none.
        /// </summary>
        public static int GetNumber(int type, int index = 0)
        {
            int idx = 0;
            foreach (Licence l in LicenceCollection.AllLicences)
            {
                if (l.LicenceType == type)
                {
                    if (idx == index)
                        return l.LicenceNumber;
                    idx++;
                }
            }
            return 0;
        }

        /// <summary>
        /// " type.number" for the first licence of each listed type, or the "no licence" text.
        /// </summary>
        public static string GetLicenseNumbers()
        {
            int[] types = { 11, 12, 13, 14, 15, 18, 19, 20, 30, 31, 32, 33, 34, 41, 42, 43, 44, 45, 46, 47, 48, 49,
                            61, 62, 63, 64, 65, 66, 67, 68, 69, 90 };
            string result = "";
            foreach (int type in types)
                if (GetNumber(type, 0) > 0)
                    result += string.Format(" {0}.{1}", type, GetNumber(type, 0));
            if (result.Length == 0)
                result = TextResources.GetText(450, "Keine Lizenz gefunden");
            return result;
        }

        /// <summary>
        /// True when a licence of the type carries the user name (a licence name starting with
        /// user).
        /// </summary>
        public static bool CheckUser(int type, string user)
        {
            foreach (Licence l in LicenceCollection.AllLicences)
                if (l.LicenceType == type && l.UserName.Length >= user.Length && l.UserName.Substring(0, user.Length) == user)
                    return true;
            return false;
        }

        /// <summary>
        /// True when a licence of one of the types is installed (not deleted) but not registered
        /// (LicenceUtils.CheckRegistred), so the registration dialog has to be shown.
        /// </summary>
        public static bool HasUnregisteredLicenses(int[] types)
        {
            return types.Any(type => LicenceCollection.AllLicences.Any(l => l.LicenceType == type && !l.Deleted)
                                     && !LicenceUtils.CheckRegistred(type));
        }

        /// <summary>
        /// The police (IxvoVia) edition installs its licence from the edition's own delivery, which
        /// is not part of this source; no licence is made here, so nothing is inserted and no
        /// restart is needed.
        /// </summary>
        public static bool InsertIxvoViaLicence()
        {
            return false;
        }
    }
}
