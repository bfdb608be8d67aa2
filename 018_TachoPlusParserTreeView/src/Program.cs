/*
 * Starts the WinForms application with an empty viewer form, which the user fills by dropping a
 * file onto it. It also holds a console helper that searches .ddd files for a fixed byte sequence
 * from the base type utilities. The helper reports the files where the sequence is not found and
 * counts every file it processes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TachoPlus.Parser;

namespace TachoPlus.ParserTreeView
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ShowTreeView();
        }
        static void ShowTreeView()
        {
            // The cast selects the byte-array overload, and a null buffer skips parsing, so the
            // form opens empty.
            Application.Run(TreeViewForm.GetTreeViewForm((byte[])null, ""));
        }

        /// <summary>
        /// Reads each .ddd file under path and its subdirectories in full and searches from offset
        /// 0 for SequenceEF0501CardGen1. A result of -1 is printed; any other offset is paired with
        /// the file length.
        /// </summary>
        public static void CheckByteSequenceInDir(string path)
        {
            byte[] sequence = DradeVik.Tplus.TachographBaseTypes.BsUtil.SequenceEF0501CardGen1;

            int filesProcessed = 0;
            List<KeyValuePair<int, int>> indexList = new List<KeyValuePair<int, int>>();
            foreach (string file in Directory.EnumerateFiles(path, "*.ddd", SearchOption.AllDirectories))
            {
                FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                byte[] content = new byte[fileStream.Length];
                fileStream.Read(content, 0, (int)fileStream.Length);
                fileStream.Close();
                int index = 0;
                index = DradeVik.Tplus.TachographBaseTypes.BsUtil.FindSequenceVariable(content, index, sequence, 5, 0x01, 0x06);
                if (index == -1)
                {
                    Console.WriteLine("no seq " + file);
                }
                else
                {
                    indexList.Add(new KeyValuePair<int, int>(index, content.Length));
                }
                filesProcessed++;
            }
            Console.WriteLine(string.Format("file processed {0}",filesProcessed));
            indexList.Sort((pair, valuePair) => pair.Key.CompareTo(valuePair.Key));
        }
    }
}
