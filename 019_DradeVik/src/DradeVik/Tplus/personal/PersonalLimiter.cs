/*
 * Limits the number of distinct driver cards to MAXCARDS by keeping a list of card ids with their
 * last use dates. Check loads the list on its first call, matches the card, and either records it
 * or refuses it, saving after every accepted card. The list is stored encrypted in four copies:
 * the settings XML, a file under the common application data folder, and values under the
 * current-user and local-machine registry keys. On load, the file must match the current-user
 * value; otherwise the program counts down five minutes, rewrites all copies from the
 * local-machine value and exits.
 */
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DradeVik.Tplus.personal
{
    public static class PersonalLimiter
    {

        public const int MAXCARDS = 2;
        /// <summary>
        /// Entries last used 70 or more days ago are dropped when the list is loaded, which frees
        /// their slot.
        /// </summary>
        private const int IGNORING_DAYS = 70;
        private const string FILENAME = "\\{90873-32455-21770-88105-34557}.dat";
        private const string REGISTRYNAME1 = "undonetasks";
        private const string REGISTRYNAME2 = "one4all-all4one";
        private const string KEY1 = "<key-placeholder-1>";
        private const string KEY2 = "<key-placeholder-2>";


        /// <summary>
        /// Loaded by the first Check and kept for the life of the process; GetCardIDs needs Check
        /// to have run first.
        /// </summary>
        static List<CardUsage> UseList = null;
        /// <summary>
        /// Form whose title shows the countdown in LoadFromReg; each Check call replaces it.
        /// </summary>
        static Form ParentForm = null;

        /// <summary>
        /// Prüfung, ob Kartenwechsel möglich und gültig ist.
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public static bool Check(string cardID, Form parentForm = null)
        {
            ParentForm = parentForm;
            if (UseList == null)
            {
                UseList = LoadFromReg();
            }
            // Search ignores the last three characters of the given id, so ids that differ only
            // there count as the same card.
            CardUsage cu = Search(cardID);
            if (cu == null) //unbekannte Karte
            {
                // Example: with two cards already stored, a third unknown id returns false and
                // changes nothing.
                if (UseList.Count < MAXCARDS)
                {
                    UseList.Add(new CardUsage(cardID));
                    SaveToReg();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A known card is always accepted, and its refreshed date keeps it from expiring.
                cu.LastUse = System.DateTime.Now;
                SaveToReg();
            }
            return true;
        }

        public static string GetCardIDs()
        {
            string result = "";
            foreach(CardUsage cu in UseList)
            {
                // Example: ids A and B give "Axxx, Bxxx" once the trailing ", " is cut off.
                result += cu.CardID + "xxx, ";
            }
            return result.Substring(0, result.Length - 2);
        }


        private static void SaveToReg()
        {
            string fileName = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + TachoPlus.Properties.MainProperties.ApplicationName + FILENAME;
            string value = "";
            if (UseList != null)
            {
                foreach (CardUsage cu in UseList)
                {
                    // Each card becomes base64 of its UTF-16 id followed by the short date in the
                    // current culture, each ending in ";", which LoadFromReg reads back in pairs.
                    value += (Convert.ToBase64String(Encoding.Unicode.GetBytes(cu.CardID)) + ";");
                    value += cu.LastUse.ToShortDateString() + ";";
                }
                data1 = AesEncrypt.Encrypt(value, KEY1);
            }
            // The same ciphertext goes to all four stores; if UseList is null, the last value held
            // in data1 is written.
            TachoPlus.Properties.MainProperties.GSetting.Main.MDataSection = data1;
            TachoPlus.Properties.MainProperties.GSetting.SaveAllXml();
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.Unicode);
            sw.Write(data1);
            sw.Close();
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, @"SOFTWARE\DradeVik\TachoPlus", REGISTRYNAME1, data1, true);
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"SOFTWARE\DradeVik\TachoPlus", REGISTRYNAME2, data1, true);
        }
        #region -------- Load from Registry --------
        /// <summary>
        /// Laden der Registry-Daten
        /// </summary>
        /// <returns></returns>
        private static List<CardUsage> LoadFromReg()
        {
            List<CardUsage> result = new List<CardUsage>();
            data1 = "";
            try
            {
                StreamReader sr = new StreamReader(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + TachoPlus.Properties.MainProperties.ApplicationName + FILENAME, Encoding.Unicode);
                data1 = sr.ReadToEnd();
                sr.Close();
            }
            catch
            { }
            // The file copy must equal the current-user registry copy.
            if ((string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, @"SOFTWARE\DradeVik\TachoPlus", REGISTRYNAME1, "") != data1) // set by Tacho
            {
                for(int i= 300;i>0;i--)
                {
                    System.Threading.Thread.Sleep(1000); // 300s=5min
                    if (ParentForm != null)
                    {
                        ParentForm.Text = "Driver Licence violation (" + i.ToString() + ")";
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // The local-machine copy replaces the others before the process ends.
                data1 = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"SOFTWARE\DradeVik\TachoPlus", REGISTRYNAME2, "");
                SaveToReg();
                System.Environment.Exit(0);
            }
            if (string.IsNullOrEmpty(data1))
            {
                // Reached only when the file and current-user values agree; if both are empty, the
                // local-machine copy is used.
                data1 = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"SOFTWARE\DradeVik\TachoPlus", REGISTRYNAME2, "");
            }

            string value = "";
            if (data1.Length > 0)
            {
                value = AesEncrypt.Decrypt(data1, KEY1);
            }
            string[] valueA = value.Split(';');
            for (int i = 0; i < valueA.Length; i += 2)
            {
                // The trailing ";" leaves an empty last element, which ends the loop.
                if (string.IsNullOrEmpty(valueA[i])) break;
                // Three characters are appended because the CardUsage constructor removes three.
                string cardID = Encoding.Unicode.GetString(Convert.FromBase64String(valueA[i])) + "000";
                CardUsage cu = new CardUsage(cardID);
                // Parsed in the current culture, matching ToShortDateString in SaveToReg.
                cu.LastUse = DateTime.Parse(valueA[i + 1]);
                if (cu.LastUse.AddDays(IGNORING_DAYS) > DateTime.Now) result.Add(cu);     //nur Datensaetze nehmen, die juenger sind als XY Tage
            }
            return result;
        }
        /// <summary>
        /// suchen einer Card-ID
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns>CardUsage oder NULL</returns>
        private static CardUsage Search(string cardID)
        {
            CardUsage result = null;
            cardID = cardID.Substring(0, cardID.Length - 3);
            if (UseList != null)
            {
                foreach (CardUsage cu in UseList)
                {
                    if (cu.CardID == cardID)
                    {
                        return cu;
                    }
                }
            }
            return result;
        }
        #endregion


        internal class CardUsage
        {
            internal CardUsage(string cardID)
            {
                // Drops the three trailing characters, so ids shorter than three characters throw.
                CardID = cardID.Substring(0, cardID.Length - 3);
                LastUse = System.DateTime.Now;
            }
            internal string CardID;             // nur die reine kartenId ohne index
            internal DateTime LastUse;          // letztes Gueltiigkeits-Datum
        }
        /// <summary>
        /// Ciphertext shared by LoadFromReg and SaveToReg; each load resets it before reading.
        /// </summary>
        static string data1 = "";
    }
}
