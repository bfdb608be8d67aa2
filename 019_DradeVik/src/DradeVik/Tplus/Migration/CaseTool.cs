/*
 * Holds the fields of an inspection case and reads them from, or writes them to, a line-based text
 * file, handing any personal details to Personalien. SaveCase writes each value behind a label
 * padded to nine characters, and LoadCase strips those nine characters back off. Both methods must
 * therefore keep the same line order: case, case date, card name, card number, then an optional
 * VUName line and a PersID block.
 */
using System;
using DradeVik.Tplus.Entities;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DradeVik.Resources;
using TachoPlus.Personal;

namespace DradeVik.Tplus.Migration
{
    public class CaseTool
    {
        //Import data
        public string ControlCase = "";
        public string ControlDate = "";
        public string CardName = "";
        public string CardIdentNb = "";
        public string VUName = "";

        /// <summary>
        /// LoadCase creates this when the file holds personal details; SaveCase writes its values
        /// only when it is set.
        /// </summary>
        public Personalien FormPersonalien;

        public CaseTool ()
        {
        }

        public bool LoadCase(string path)
        {
            StreamReader sr;
            try
            {
                // Only IOException turns into false, which covers a missing file or folder; other
                // errors, such as denied access, propagate.
                sr = new StreamReader(path);
            }
            catch (System.IO.IOException)
            {
                return false;
            }

            // Counts the lines read; it is passed to getPersValues, which returns the updated
            // count.
            int lineCount = 1;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            System.Text.ASCIIEncoding Acoding = new System.Text.ASCIIEncoding();
            // At end of file ReadLine returns null and Substring throws, so a file that is too
            // short ends in false.
            try   // to supress Exceptions
            {
                ControlCase      = sr.ReadLine().Substring(9);
                lineCount++;
                ControlDate      = sr.ReadLine().Substring(9);
                lineCount++;

                CardName     = sr.ReadLine().Substring(9);
                lineCount++;
                CardIdentNb  = sr.ReadLine().Substring(9);
                lineCount++;

                Actuator actuator = Actuator.CreateDeep(-1);
				actuator.Type = Tplus.TachographBaseTypes.Enums.ActuatorTypes.CardReader;
                actuator.CurrentIdentification = ActuatorsIdentifications.CreateDeep((Actuator)null);
                actuator.CurrentIdentification.Name = CardName;
                actuator.CurrentIdentification.Identification = Acoding.GetBytes(CardIdentNb);

                VUName      = "";
                String s    = sr.ReadLine();
                lineCount++;

                // The VUName line is optional; without it, s already holds the line that follows.
                if (s.StartsWith("VUName"))
                {
                    VUName      = s.Substring(9);
                    s = sr.ReadLine();
                    lineCount++;
                }

                //Persoenliche Information einlesen
                if (s.StartsWith("PersID:"))
                {
                    if (FormPersonalien == null)
                        FormPersonalien = new Personalien();

                    // Personalien continues reading from the same reader.
                    lineCount = FormPersonalien.getPersValues(sr, lineCount);
                    s = sr.ReadLine();
                    lineCount++;
                }
            }
            catch (System.Exception)
            {
                sr.Close();
                return false;
            }

            // close the stream
            sr.Close();
            return true;
        }

        public bool SaveCase(string path)
        {
            StreamWriter sw;
            try
            {
                // false overwrites any existing file.
                sw = new StreamWriter(path, false);
            }
            catch (System.IO.IOException)
            {
                return false;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			sw.WriteLine(String.Format("Case:    {0}", ControlCase));
            sw.WriteLine(String.Format("CaseDat: {0}", ControlDate));
            sw.WriteLine(String.Format("Name:    {0}", CardName));
            sw.WriteLine(String.Format("CardID:  {0}", CardIdentNb));
            sw.WriteLine(String.Format("VUName:  {0}", VUName));
            // This marker is always written, so loading a saved file always enters the
            // personal-details branch.
            sw.WriteLine(String.Format("PersID:  0"));
            if (FormPersonalien != null)
            {
                FormPersonalien.savePersValues(sw);
            }
            sw.WriteLine(String.Format("PersEND:"));
            sw.Close();
            return true;
        }
    }
}
