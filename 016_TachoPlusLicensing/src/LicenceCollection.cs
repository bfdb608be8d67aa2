/*
 * Keeps licences in a list, with one shared instance, AllLicences, that the static CheckCount
 * methods and LicenceFlags query. Entries are keyed by type and number: Insert updates a matching
 * entry in place, and Remove only sets its Deleted flag. Lookups either take the first match in
 * list order or combine all valid matches. Option queries go through Licence.GetOptionIfValid, so
 * expired licences add nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace TachoPlus.Licensing
{
    public class LicenceCollection : List<Licence>
    {
        #region static-Licences
        public static LicenceCollection AllLicences = new LicenceCollection();
        #endregion

        /// <summary>
        /// Licence types of the driver-card edition: a FAHRERKARTE licence registers one driver card
        /// (its user slot holds the card holder, see InsertUser and GetFreeUsers, and
        /// LicenceUtils.getNumberOfDrivers counts them), while the full licence
        /// (FAHRERKARTE_LOOKUP) allows every card, as getNumberOfDrivers' unlimited count for type
        /// 11 says.
        /// </summary>
        public enum LICENCES
        {
            FAHRERKARTE_LOOKUP = 11,
            FAHRERKARTE = 12
        }

        /// <summary>
        /// On a match, options, expiry and last access are overwritten, while UserName and Deleted
        /// keep their stored values.
        /// </summary>
        public void Insert(Licence licence)
        {
            foreach (Licence lic in this)
                if (lic.LicenceType == licence.LicenceType && lic.LicenceNumber == licence.LicenceNumber)
                {
                    lic.LicenceOptions = licence.LicenceOptions;
                    lic.ValidUntil = licence.ValidUntil;
                    lic.LastAccess = licence.LastAccess;
                    return;
                }
            Add(licence);
        }

        //Deletemarkierung <- Teil des Verschlüsselten Licence-Strings
        public void Remove(int type, int number)
        {
            // Only the first match is flagged, and the entry stays in the list; GetLicenceStr
            // later turns the flag into the 0000 prefix.
            int i = 0;
            while (i < Count)
            {
                Licence lic = this[i];
                if (lic.LicenceType == type && lic.LicenceNumber == number)
                {
                    lic.Deleted = true;
                    return;
                }
                i++;
            }
        }
        public int CountValidLicencesOfType(int type)
        {
            return this.Count(lic => lic.LicenceType == type && lic.IsValid());
        }

        public bool CheckLicenseNumber(int number)
        {
            return this.Any(lic => lic.LicenceNumber == number && lic.IsValid());
        }

        public bool CheckLicenseTypeAndNumber(int type, int number)
        {
            return this.Any(lic => lic.LicenceType == type && lic.LicenceNumber == number && lic.IsValid());
        }

        /// <summary>
        /// Takes the option of the first valid licence of the type in list order, or 0 when none is
        /// valid. Use GetOROptions or GetOptionAll when several licences of the type may exist.
        /// </summary>
        public int GetOption(int type)
        {
            int result = 0;
            foreach (Licence lic in this)
                if (lic.LicenceType == type && lic.GetOptionIfValid(ref result))
                    break;
            return result;
        }
        /// <summary>
        /// Combines the options of every valid licence of the type with bitwise OR; for example,
        /// options 1 and 4 give 5.
        /// </summary>
        public int GetOROptions(int type)  //kann hilfsweise bei Modulfunktionen (Compile-Modus 2011, 811 ....) eingesetzt werden
        {
            int result = 0;
            int option = 0;
            foreach (Licence lic in this)
                if (lic.LicenceType == type && lic.GetOptionIfValid(ref option))
                    result = option | result;
            return result;
        }

        /// <summary>
        /// Invalid licences are skipped, and the result is sorted in ascending order, so it is
        /// empty when none of the type is valid.
        /// </summary>
        public List<int> GetOptionAll(int type)
        {
            List<int> result = new List<int>();
            foreach (Licence lic in this)
                if (lic.LicenceType == type)
                {
                    int option = 0;
                    if (lic.GetOptionIfValid(ref option))
                        result.Add(option);
                }
            result.Sort();
            return result;
        }

        public static bool CheckCount(int type, int minRegs)
        {
            return CheckCount(type) >= minRegs;
        }
        public static int CheckCount(int type)
        {
            // Yields 0 when AllLicences is null, so every feature check built on it returns false.
            return AllLicences?.CountValidLicencesOfType(type) ?? 0;
        }
        /// <summary>
        /// Takes the first licence of the type whose name starts with 20 dashes, as the padding of
        /// an empty name leaves after a round trip through the licence string. Returns false when
        /// no such slot exists.
        /// </summary>
        public bool InsertUser(int type, string user) // Parameter Benutzer hat 20 Zeichen
        {
            foreach (Licence lic in this)
                if (lic.LicenceType == type && lic.UserName.Length >= 20 && lic.UserName.Substring(0, 20) == "--------------------")
                {
                    lic.UserName = user;
                    return true;
                }
            return false;
        }
        public int GetFreeUsers(int type)
        {
            int result = 0;
            foreach (Licence lic in this)
                if (lic.LicenceType == type && lic.UserName.Length >= 20 && lic.UserName.Substring(0, 20) == "--------------------")
                    result++;
            return result;
        }
        /// <summary>
        /// Returns the first match whether or not it is valid or Deleted, and null when there is
        /// none.
        /// </summary>
        public Licence GetLicence(int type, long number)
        {
            foreach (Licence lic in this)
                if (lic.LicenceType == type && lic.LicenceNumber == number)
                    return lic;
            return null;
        }

    }
}
