/*
 * Wraps one DataRow together with the SqlConnection it came from, serving as the item type of the
 * entity tables. It also gathers static helpers for building SQL text and for handling stored
 * values. Def turns null or DBNull into a given default, the date and byte helpers write SQL
 * literals, and StampToLong and LongToStamp convert between an eight-byte array and a 64-bit
 * number, high byte first. ToHHMM and ToByDayHHMM format minute counts as hours and minutes, and
 * ParseHHMMToMt reads such text back through ParseMinutes and StringToDouble, clamped to a range.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace DradeVik.Tplus.Data {
    public class EntityRow {

        readonly private DataRow _row;
        readonly private SqlConnection _sqlc;

        public DataRow Row {
            get { return _row; }
        }

        public SqlConnection Connection {
            get { return _sqlc; }
        }

        public EntityRow(SqlConnection sqlc, DataRow row) {
            _sqlc = sqlc;
            _row = row;
        }

        /// <summary>
        /// Lets an entity be passed where a DataRow is expected; a null entity throws because _row
        /// is read from it.
        /// </summary>
        public static implicit operator DataRow(EntityRow r) {
            return r._row;
        }

        /// <summary>
        /// Marks the row deleted in its table, or removes it at once if it was only added; the
        /// database changes only when the table is updated.
        /// </summary>
        public void Delete() {
            this._row.Delete();
        }

        public static readonly DateTime MINSQLTIME = new DateTime(1753, 1, 2);

        /// <summary>
        /// Unboxes val straight to T, so the stored type must match T exactly, e.g. a boxed int
        /// cannot come back as long; a DBNull with def 0 gives 0.
        /// </summary>
        public static T Def<T>(object val, T def) {
            if (val == null || val.GetType() == typeof(DBNull)) {
                return def;
            } else {
                return (T)val;
            }
        }

        public static DateTime ToSQLDate(DateTime val) {
            // Any earlier date is raised to MINSQLTIME; later dates pass unchanged.
            if (val < MINSQLTIME) val = MINSQLTIME;
            return val;
        }

        public static string ToSQLDateString(DateTime val) {
            // The "s" format gives a sortable year-month-day T hour:minute:second form, wrapped in
            // single quotes with a space on each side.
            return " '" + ToSQLDate(val).ToString("s") + "' ";
        }

        public static string ToSQLDateString(DateTime? val) {
            return (val == null) ? " null " : ToSQLDateString((DateTime)val);
        }


        /// <summary>
        /// Writes the bytes as a hexadecimal SQL binary literal, two upper-case digits per byte,
        /// e.g. {1, 171} gives "0x01AB".
        /// </summary>
        public static string ToSQLByteString(byte[] val) {

            StringBuilder sret = new StringBuilder("0x");
            foreach (byte b in val)
                sret.Append(b.ToString("X2"));

            return sret.ToString();
        }


        
        /// <summary>
        /// Adds b, hours as a double, to a as whole minutes (an a that is no int counts as 0); a b
        /// that is no double leaves a as it is.
        /// </summary>
        public static void HtoMIncr(ref object a, object b) {
            if ((b as double?) == null) return;
            // E.g. a 30 and b 1.5 give 30 + (int)90.0 = 120; the product is truncated toward zero,
            // so 0.01 hours adds nothing.
            a = ((a as int?) ?? 0) + (int) (((b as double?) ?? 0d) * 60d);
        }

        public static void IntIncr(ref object a, object b) {
            // Only a boxed int b is added; an a that is no int counts as 0.
            if ((b as int?) == null) return;
            a = ((a as int?) ?? 0) + ((b as int?) ?? 0);
        }

        public static DateTime Tmin(DateTime a, DateTime b) {
            return (a>=b) ? b : a;
        }


        /// <summary>
        /// Compares the arrays as unsigned big-endian numbers of possibly different length. The
        /// extra leading bytes of the longer array must all be zero for it not to win, and then the
        /// aligned rest is compared byte by byte. E.g. {0, 5} against {5} skips the zero, finds 5
        /// equal and gives 0.
        /// </summary>
        public static int Compare(byte[] a, byte[] b) {
            int i = 0, j = 0, d = a.Length - b.Length;
            for (; i<d; i++) 
                if (a[i] > 0) return 1;

            for (; j<-d; j++) 
                if (b[j] > 0) return -1;

            while (i<a.Length) {
                if (a[i] > b[j]) return 1;
                if (a[i] < b[j]) return -1;
                i++;
                j++;
            }
            return 0;
        }

        /// <summary>
        /// Reads the first eight bytes high byte first, ignoring any after them; a value that is
        /// not a byte array gives def.
        /// </summary>
        public static UInt64 StampToLong(object dbStamp, UInt64 def) {

            if (dbStamp.GetType() != typeof(Byte[]))
                return def;

            Byte[] b = (Byte[])dbStamp;
            UInt64 l; 
            
            l =  (((UInt64)(b[0]))<< 56) | 
                 (((UInt64)(b[1]))<< 48) | 
                 (((UInt64)(b[2]))<< 40) | 
                 (((UInt64)(b[3]))<< 32) | 
                 (((UInt64)(b[4]))<< 24) | 
                 (((UInt64)(b[5]))<< 16) | 
                 (((UInt64)(b[6]))<<  8) |
                  b[7];
            
            return l;
        }

        /// <summary>
        /// Reverse of StampToLong with the highest byte first, so 258 gives six zero bytes, then 1
        /// and 2.
        /// </summary>
        public static Byte[] LongToStamp(UInt64 stamp) {

            return new Byte[] {
                (Byte)(stamp >> 56),
                (Byte)(stamp >> 48),
                (Byte)(stamp >> 40),
                (Byte)(stamp >> 32),
                (Byte)(stamp >> 24),
                (Byte)(stamp >> 16),
                (Byte)(stamp >>  8),
                (Byte)(stamp)
            };
        }



        public static string ToHHMM(int minute) {
            return (ToHHMM(minute, false));
        }


        public static string ToHHMM(int minute, bool align) {
            return ToHHMM(minute, align, false);
        }


        /// <summary>
        /// Hours come from the absolute value and the sign goes in front, so -75 gives "-1:15".
        /// align pads hours to three places and puts a space where no minus is, giving "-  1:15"
        /// and "   1:15" for 75. leading_zero shows at least two hour digits, so 5 gives "00:05".
        /// </summary>
        public static string ToHHMM(int minute, bool align, bool leading_zero) {
            if (leading_zero) {
                if (align) {
                    return String.Format("{0}{1,3:00}:{2,2:00}",
                                         minute < 0 ? "-" : " ", Math.Abs(minute) / 60, Math.Abs(minute) % 60);
                } else {
                    return String.Format("{0}{1:00}:{2,2:00}",
                                         minute < 0 ? "-" : "", Math.Abs(minute) / 60, Math.Abs(minute) % 60);
                }
            } else {
                if (align) {
                    return String.Format("{0}{1,3:0}:{2,2:00}",
                                         minute < 0 ? "-" : " ", Math.Abs(minute) / 60, Math.Abs(minute) % 60);
                } else {
                    return String.Format("{0}{1:0}:{2,2:00}",
                                         minute < 0 ? "-" : "", Math.Abs(minute) / 60, Math.Abs(minute) % 60);
                }
            }
        }


        /// <summary>
        /// Puts markers for days ahead in front ("&gt;" for one, "&gt;&gt;" for two, "+&gt;" for
        /// three or more) and markers for days back after, then shows the time within its day. E.g.
        /// 1500 gives "&gt;1:00" and -100 gives "22:20&lt;". align pads each marker to two
        /// characters.
        /// </summary>
        public static string ToByDayHHMM(int minute, bool align, bool leading_zero) {

            string s = "";

            if (align) {
                if (minute >= 3 * 1440) {
                    s = "+>";
                } else if (minute >= 2 * 1440) {
                    s = ">>";
                } else if (minute >= 1440) {
                    s = " >";
                } else {
                    s = "  ";
                }
            } else {
                if (minute >= 3 * 1440) {
                    s = "+>";
                } else if (minute >= 2 * 1440) {
                    s = ">>";
                } else if (minute >= 1440) {
                    s = ">";
                } else {
                    s = "";
                }
            }


            string s2 = "";

            if (align) {
                if (minute < -2 * 1440) {
                    s2 = "<+";
                } else if (minute < -1 * 1440) {
                    s2 = "<<";
                } else if (minute < 0) {
                    s2 = "< ";
                } else {
                    s2 = "  ";
                }
            } else {
                if (minute < -2 * 1440) {
                    s2 = "<+";
                } else if (minute < -1 * 1440) {
                    s2 = "<<";
                } else if (minute < 0) {
                    s2 = "<";
                } else {
                    s2 = "";
                }
            }


            minute %= 1440;
            // C# % keeps the sign of minute, so -100 stays -100 and moves to 1340 here.
            if (minute < 0) minute += 1440;



            if (leading_zero) {
                if (align)
                    s = String.Format("{0}{1,2:00}:{2,2:00}{3}", s, minute / 60, minute % 60, s2);
                else
                    s = String.Format("{0}{1:00}:{2,2:00}{3}", s, minute / 60, minute % 60, s2);
            } else {
                if (align)
                    s = String.Format("{0}{1,2:0}:{2,2:00}{3}", s, minute / 60, minute % 60, s2);
                else
                    s = String.Format("{0}{1:0}:{2,2:00}{3}",       s, minute / 60, minute % 60, s2);
            }

            return s;
        }


        /// <summary>
        /// Text that cannot be read gives deflt; otherwise the parsed minutes are clamped to
        /// min..max, with max checked first.
        /// </summary>
        public static int ParseHHMMToMt(string str, int min, int max, int deflt) {

            int? ret = ParseMinutes(str);

            if (ret == null) return deflt;

            if (ret > max) return max;

            if (ret < min) return min; // Sonderfall "Negativierung" bei .NET-Strings nicht nutzbar

            return (int)ret;
        }



        /// <summary>
        /// Reads "[days] hours[:minutes]" as minutes; two space-separated parts before the colon
        /// make the first one days. A leading minus negates every part. One unreadable number makes
        /// the whole int? sum null, so the caller falls back to its default.
        /// </summary>
        protected static int? ParseMinutes(string str) {

            if (str == null)
                return null;

            str = str.Trim();

            if (str.Length == 0)
                return null;

            int? dbl = 0;

            bool neg = str.StartsWith("-");

            string[] tokens = str.Split(new char[] { ':' });

            // Tage parsen

            string[] cmp = tokens[0].Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (cmp.Length == 2) {
                dbl += (int?)(1440 * StringToDouble(cmp[0], neg));
            }

            if (cmp.Length > 0) {
                var cmpVal = StringToDouble(cmp[cmp.Length - 1], neg);
                // A single plain number of three or more digits without a separator is read as
                // HHMM, so "130" gives 60 * 1 + 30 = 90. Otherwise it is hours: "1.5" gives 90 and
                // "1 2:30" gives 1440 + 120 + 30 = 1590.
                if (tokens.Length == 1 && cmp[cmp.Length - 1].Length > 2 && !neg && cmp[cmp.Length - 1].IndexOfAny(",.".ToCharArray()) < 0) {
                    dbl += 60 * ((int?)cmpVal / 100) + ((int?)cmpVal % 100);
                } else {
                    dbl += (int?)(60 * cmpVal);
                }
            }

            if (tokens.Length > 1) {
                dbl += (int?)StringToDouble(tokens[1], neg);
            }

            return dbl;
        }




        /// <summary>
        /// A comma is the decimal mark only when no dot is present, so "1,5" is 1.5 and "1,000" is
        /// 1. Apostrophes become commas, which the invariant culture with NumberStyles.Any reads as
        /// group separators. With negate a positive result turns negative, so "-1:30" gives -60 and
        /// -30 in ParseMinutes.
        /// </summary>
        protected static double? StringToDouble(string s, bool negate) {

            if (s.IndexOf('.') < 0 && s.IndexOf(',') > -1) {
                s = s.Replace(',', '.');
            }

            s = s.Replace('\'', ',');

            double d;

            if (!Double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out d)) {
                return null;
            }

            if (negate && d > 0)
                return -d;
            else
                return d;
        }




        /// <summary>
        /// A leading * adds one day. A single token is read as hours in the current culture and
        /// rounded to whole minutes. Two tokens split at a colon or space are hours and minutes,
        /// and a negative hour part, "-0" included, subtracts the minutes, so "-1:30" gives -90.
        /// Three tokens give null.
        /// </summary>
        protected static short? TryParse24hMinutes(string str) {

            str = str.Trim();

            short min = 0;

            if (str[0] == '*') {
                min += 1440;
                str = str.Substring(1);
            }

            string[] toks = str.Split(new char[] { ':', ' ' }, 3);

            if (toks.Length == 1) {

                double d;

                if (!Double.TryParse(toks[0], out d))
                    return null;

                return (short)(min + (int)(Math.Round(d * 60)));
            }

            if (toks.Length == 2) {
                short h, m;

                if (!short.TryParse(toks[0], out h) || !short.TryParse(toks[1], out m))
                    return null;

                if ((h < 0 || toks[0].StartsWith("-")) && m > 0)
                    return (short)(min + h * 60 - m);


                return (short)(min + h * 60 + m);
            }

            return null;
        }


        public static string CutLabel(string label) {
            return CutCenter(label, 30, 13);
        }

        /// <summary>
        /// Keeps pos chars, "..", then the end of the text, length chars in total, e.g. 30
        /// and 13 give 13+2+15.
        /// </summary>
        public static string CutCenter(string txt, int length, int pos) {
            return (txt.Length <= length) ? txt : (txt.Substring(0, pos) + ".." + txt.Substring(txt.Length - (length - (pos + 2))));
        }

    }
}
