/*
 * Reads two kinds of import files into row lists: semicolon-separated supplement-time files with
 * per-day booking times, and fixed-width RFID sign-off files. Each reader has a static IsThisType
 * test on extension and name prefix, so a caller can pick the class before building it. The
 * constructor then reads the whole file and fills the list. The supplement reader skips and counts
 * rows it cannot parse, while the RFID reader has no per-line recovery, so one bad line makes its
 * constructor throw.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Utils;
using System.Globalization;


namespace DradeVik.Tplus.FileParsingTypes
{
    public class FileJbmV6
    {

        /// <summary>
        /// The extension test ignores case; the name prefix test does not.
        /// </summary>
        public static bool IsThisType(FileInfo file)
        {
            return file.Extension.ToUpper()==".CSV" && file.Name.StartsWith("JBMv6_SupplPTG");
        }

        #region Public Properties
        public List<JBMv6Row> JBMv6File { get; set; }
        public int CountErrorRows{get;set;}
        public int CountRows { get; set; }

        public DateTime FileDate
        {
            get
            {
                return _fileDate;
            }
            set
            {
                _fileDate = value;
            }
        }
        #endregion

        public FileJbmV6(FileInfo file)
        {
            JBMv6File = new List<JBMv6Row>();
            read_lines_from_file(file);
        }

        private DateTime _fileDate;

        #region Private Methods

        private void read_lines_from_file(FileInfo file)
        {
            try
            {
                var fileLines = File.ReadAllLines(file.FullName);
                // Index 15 is one past the 14-character prefix, so the ten characters after it
                // must read as yyyy-MM-dd; a bad name throws before any line is parsed.
                ReadDateTimeInFilename(file.Name, 15, out _fileDate);
                parse_lines(fileLines);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Substring runs first, so a name shorter than startIndex plus the format length throws
        /// ArgumentOutOfRangeException instead of the ArgumentException below.
        /// </summary>
        public static void ReadDateTimeInFilename(string name, int startIndex, out DateTime result, string dateFormat = "yyyy-MM-dd")
        {
            if (!DateTime.TryParseExact(name.Substring(startIndex, dateFormat.Length), dateFormat, new CultureInfo("en-US"), DateTimeStyles.None, out result))
                throw new ArgumentException("Impossible to parse Date from file name");
        }

        private void parse_lines(string[] lines)
        {
            // Counts every line, including short ones and the first line, so it does not equal
            // added rows plus errors.
            CountRows = lines.Length;
            int i = -1;
            foreach (var line in lines)
            {
                i++;
                string[] row = line.Split(';');
                // Lines with three or fewer fields are skipped without being counted; with exactly
                // four fields the second supplement code stays null and its duration zero.
                if (row.Length > 3)
                {
                    try
                    {
                        var fileRow = new JBMv6Row();
                        for (int x = 0; x < row.Length; x++)
                        {

                            switch (x)
                            {
                                case 0:
                                    fileRow.PersonalNr = row[x];
                                    break;
                                case 1:
                                    fileRow.Date = DateTime.Parse(row[x]);
                                    break;
                                case 2:
                                    fileRow.Supplement1Code = row[x];
                                    break;
                                case 3:
                                    fileRow.Supplement1Duration = TplusConverter.ParseTimeSpan(row[x]);
                                    break;
                                case 4:
                                    fileRow.Supplement2Code = row[x];
                                    break;
                                case 5:
                                    fileRow.Supplement2Duration = TplusConverter.ParseTimeSpan(row[x]);
                                    break;
                                // Each field from index 6 on is a booking time on Date. Example: a
                                // plus sign and a time the converter reads as 1:30 give the next
                                // day at 01:30, and a minus sign gives the previous day; empty
                                // fields, such as those from trailing separators, add nothing.
                                default:
                                    if (!string.IsNullOrEmpty(row[x]))
                                    {
                                        var bookingDate = fileRow.Date;

                                        if (row[x].StartsWith("+"))
                                        {
                                            bookingDate = bookingDate.AddDays(1);
                                            row[x] = row[x].Replace("+", "");
                                        }
                                        else if (row[x].StartsWith("-"))
                                        {
                                            bookingDate = bookingDate.AddDays(-1);
                                            row[x] = row[x].Replace("-", "");
                                        }


                                        TimeSpan bookTime = TplusConverter.ParseTimeSpan(row[x]);
                                        // Taking .Date drops any time of day that came from the
                                        // date field, so the booking is midnight plus bookTime.
                                        bookingDate = bookingDate.Date.Add(bookTime);
                                        fileRow.Bookings.Add(bookingDate);
                                    }
                                    break;
                            }
                        }

                        // Reached only if every field parsed, so one bad field discards the whole
                        // row.
                        this.JBMv6File.Add(fileRow);
                    }
                    catch (FormatException)
                    {
                        // Only FormatException is caught; other exceptions propagate and end
                        // parsing. A failure on the first line is not counted, so a title line
                        // does not register as an error.
                        if (i != 0)
                        {
                            this.CountErrorRows++;
                        }
                    }
                }
            }
        }
        #endregion
    }

    public class JBMv6Row
    {
        public string PersonalNr { get; set; }
        public DateTime Date { get; set; }

        public string Supplement1Code { get; set; }

        public TimeSpan Supplement1Duration { get; set; }

        public string Supplement2Code { get; set; }

        public TimeSpan Supplement2Duration { get; set; }

        public List<DateTime> Bookings { get; set; }

        public JBMv6Row()
        {
            this.Bookings = new List<DateTime>();
        }
    }


    public class FileRfidQuarirex
    {
        public static bool IsThisType(FileInfo file)
        {
            return file.Extension.ToUpper() == ".EDK" && file.Name.StartsWith("R_");
        }

        public List<FileRfidQuarirexRow> RFIDFile { get; set; }

        public FileRfidQuarirex(FileInfo file)
        {
            RFIDFile = new List<FileRfidQuarirexRow>();
            ReadFile(file);
        }

        /// <summary>
        /// No line is skipped: an empty or short line throws from Substring and aborts
        /// construction.
        /// </summary>
        private void ReadFile(FileInfo file)
        {
            foreach (string line in File.ReadAllLines(file.FullName))
                RFIDFile.Add(FileRfidQuarirexRow.ParseLine(line));
        }

    }

    public class FileRfidQuarirexRow
    {
        //  BYTE	RFUIDAN[7];		// RFID des Fahrers
        public byte[] RFID { get; set; }

        // unsigned short	RFDLTHN;		// Hostname of DLT109 ()
        public string HostnameDLT { get; set; }

        //  CHAR	FAHRERIN[20];		// Kartennummer des Fahrers
        public string DriverCardNumber { get; set; }

        //  CHAR	FVNA[18];		// Vorname des Fahrers
        public string DriverFirstName { get; set; }

        // CHAR	FNNA[33];		// Nachname des Fahrers
        public string DriverLastName { get; set; }

        // SYSTEMTIME	RFDATUM;		// Zeitpunkt des Abmelden am Leitstand
        public DateTime DateRFIDPunch { get; set; }

        /// <summary>
        /// Fixed-width layout, each field trimmed: characters 0–13 hold the RFID in hex, 14–25 the
        /// hostname, 30–49 the card number and 54–89 the first name, while 26–29 and 50–53 are not
        /// read. The 14 hex characters give 7 bytes, stored in reverse order.
        /// </summary>
        public static FileRfidQuarirexRow ParseLine(string line)
        {
            var result = new FileRfidQuarirexRow
            {
                RFID = StringUtils.HexStringToByteArray(line.Substring(0, 14).Trim()).Reverse().ToArray(),
                HostnameDLT = line.Substring(14, 12).Trim(),
                DriverCardNumber = line.Substring(30, 20).Trim(),
                DriverFirstName = line.Substring(54, 36).Trim(),
            };

            // The rest splits on double spaces with empty parts dropped: exactly two parts are
            // last name then timestamp; any other count leaves the last name empty and reads the
            // timestamp from the first part.
            var parts = line.Substring(90).Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
            result.DriverLastName = parts.Length == 2 ? parts[0].Trim() : "";
            // The timestamp holds HHmm in characters 0–3 and ddMMyyyy in 4–11; the date is parsed
            // first, then the time added, so a token starting 0745 gives 07:45 on the encoded day.
            result.DateRFIDPunch = DateTime.ParseExact(parts[parts.Length == 2 ? 1 : 0].Trim().Substring(4, 8), "ddMMyyyy", null).Date;
            var time = DateTime.ParseExact(parts[parts.Length == 2 ? 1 : 0].Trim().Substring(0, 4), "HHmm", null).TimeOfDay;
            result.DateRFIDPunch = result.DateRFIDPunch.Add(time);

            return result;
        }

  

    }
}
