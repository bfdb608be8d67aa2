/*
 * Loads an RFID punch CSV into a list of EHFileRow entries, each holding an RFID byte array, a
 * punch date and time, and a host name. The constructor reads and parses the whole file, so the
 * list is complete once construction returns.
 */
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace DradeVik.Tplus.FileParsingTypes
{
    public class FileRfidEh
    {
        /// <summary>
        /// Matches on the extension, case-insensitively, and the case-sensitive name prefix "RFID"
        /// only.
        /// </summary>
        public static bool IsThisType(System.IO.FileInfo file)
        {
            var isThisType = file.Extension.ToUpper() == ".CSV" &&
                     file.Name.StartsWith("RFID");
            return isThisType;
        }
        public List<EHFileRow> RFIDFile { get; set; }
        public FileRfidEh(FileInfo file)
        {
            RFIDFile = new List<EHFileRow>();
            read_lines_from_file(file);
        }
        private void read_lines_from_file(FileInfo file)
        {
            var filelines = System.IO.File.ReadAllLines(file.FullName);
            parse_lines(filelines);
        }

        private void parse_lines(string[] lines)
        {
            foreach (var line in lines)
            {
                var elements = line.Split(';');
                // Only lines with exactly four fields are used; all others, blank lines included,
                // are skipped silently. No header line is skipped and nothing is caught here, so a
                // four-field line whose date or time fails ParseExact throws FormatException out
                // of the constructor.
                if (elements.Length == 4)
                {
                    var row = new EHFileRow();

                    for (int i = 0; i < elements.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                row.RFID = elements[i].HexStringToByteArray();
                                break;
                            case 1:
                                // Column 1 sets the day at midnight and column 2 adds its time of
                                // day, so the loop's index order matters. For example, a date plus
                                // 07:30:15 yields that day at 07:30:15. Passing null as the
                                // provider means the current culture is used.
                                row.DateRFIDPunch = DateTime.ParseExact(elements[i], "dd.MM.yyyy", null).Date;
                                break;
                            case 2:
                                TimeSpan ts = DateTime.ParseExact(elements[i], "HH:mm:ss", null).TimeOfDay;
                                row.DateRFIDPunch = row.DateRFIDPunch.Add(ts);
                                break;
                            case 3:
                                row.HostnameDLT = elements[i];
                                break;
                            default:
                                break;
                        }
                    }
                    RFIDFile.Add(row);
                }
            }
        }
    }

    public class EHFileRow
    {
        public byte[] RFID { get; set; }
        public DateTime DateRFIDPunch { get; set; }
        public string HostnameDLT { get; set; }
        public EHFileRow()
        {

        }
    }


}
