/*
 * Provides the base row wrapper and shared conversion helpers for the typed table classes.
 * EntityRow holds a DataRow and its SqlConnection, exposes both, converts implicitly to the
 * DataRow and deletes through it. Derived rows read columns with Def and store dates through
 * ToSQLDate. The static helpers build SQL literal fragments for dates and byte arrays, compare and
 * pack 8-byte stamps, and add boxed minute counts. They also format and parse times as hours and
 * minutes, including times beyond one day, and none of them touch the database.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Data {
	public class EntityRow {
		/// <summary>
		/// Lower bound that ToSQLDate clamps dates to; the date setters of the derived rows never
		/// store anything earlier.
		/// </summary>
		public static readonly DateTime MINSQLTIME = new DateTime(1753, 1, 2);
		
		private DataRow _row;
		private SqlConnection _sqlc;
		
		public DataRow Row {
			get { return _row; }
		}
		
		public SqlConnection Connection {
			get { return _sqlc; }
		}
		
		public EntityRow(SqlConnection sqlc, DataRow row) {
			_sqlc=sqlc; _row=row;
		}
		
		/// <summary>
		/// Lets an EntityRow be passed wherever a DataRow is expected; a null EntityRow throws
		/// NullReferenceException here.
		/// </summary>
		public static implicit operator DataRow(EntityRow r) {
			return r._row;
		}
		
		public void Delete() {
			// DataRow.Delete marks the row deleted, or removes it from its table outright if it
			// was added and never accepted.
			_row.Delete();
		}
		
		public static T Def<T>(object val, T def) {
			// Null and DBNull both give def. Any other value is unboxed with (T), which needs the
			// exact type, so a boxed int read as long throws InvalidCastException.
			if(val == null || val.GetType() == typeof(System.DBNull)) {
				return def;
			} else {
				return (T)val;
			}
		}
		
		public static DateTime ToSQLDate(DateTime val) {
			if(val < MINSQLTIME) {
				val = MINSQLTIME;
			}
			return val;
		}
		
		public static string ToSQLDateString(DateTime val) {
			// Uses the sortable "s" pattern inside quotes and padding spaces, so default(DateTime)
			// gives " '1753-01-02T00:00:00' " after clamping.
			return " '"+ToSQLDate(val).ToString("s")+"' ";
		}
		
		public static string ToSQLDateString(DateTime? val) {
			// A missing value becomes the unquoted literal " null ".
			return val.HasValue ? ToSQLDateString(val.Value) : " null ";
		}
		
		public static string ToSQLByteString(byte[] val) {
			// Each byte becomes two uppercase hex digits after 0x: {0x0A, 0xFF} gives "0x0AFF",
			// and an empty array gives just "0x".
			StringBuilder sb = new StringBuilder("0x");
			foreach(byte b in val) {
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		public static void HtoMIncr(ref object a, object b) {
			// Only a boxed double in b counts; any other type, or null, leaves a unchanged.
			if(!(b as double?).HasValue) {
				return;
			}
			// b is hours, turned into whole minutes truncated toward zero and added to a. a counts
			// as a boxed int, or as 0 when it is not one: a = 30 and b = 1.5 give 120, and a boxed
			// long in a is treated as 0.
			a = (a as int?).GetValueOrDefault(0) + (int)((b as double?).GetValueOrDefault(0) * 60 );
		}
		
		public static void IntIncr(ref object a, object b) {
			// Same pattern for int: b must be a boxed int, and a counts as 0 unless it is one.
			if(!(b as int?).HasValue) {
				return;
			}
			a = (a as int?).GetValueOrDefault(0) + (b as int?).GetValueOrDefault(0);
		}
		
		public static DateTime Tmin(DateTime a, DateTime b) {
			// Equal values return b, which is the same instant.
			if(a < b) {
				return a;
			} else {
				return b;
			}
		}
		
		/// <summary>
		/// Compares two byte arrays as unsigned big-endian numbers of any length. A nonzero byte in
		/// the extra leading part of the longer array decides first; then the aligned tails are
		/// compared byte by byte. For a = {0,1,2} and b = {1,3}, the first loop finds a[0] zero and
		/// the second runs zero times. Then 1 equals 1, and 2 &lt; 3 gives -1.
		/// </summary>
		public static int Compare(byte[] a, byte[] b) {
			int i, j;
			
			for(i = 0, j = 0; i < a.Length - b.Length; i++) {
				if(a[i] > 0) {
					return 1;
				}
			}
			for(; j < b.Length - a.Length; j++) {
				if(b[j] > 0) {
					return -1;
				}
			}
			// i and j now point at the first aligned bytes of a and b, so both tails have the same
			// remaining length.
			for(; i < a.Length; i++, j++) {
				if(a[i] > b[j]) {
					return 1;
				}
				if(a[i] < b[j]) {
					return -1;
				}
			}
			return 0;
		}
		
		public static ulong StampToLong(object dbStamp, ulong def) {
			// Anything other than a byte array, DBNull included, returns def; dbStamp must not be
			// null, since GetType on null throws.
			if(dbStamp.GetType() != typeof(byte[])) {
				return def;
			}
			byte[] bStamp = (byte[])dbStamp;
			// Reads the first eight bytes big-endian, the first byte highest; fewer than eight
			// bytes throw IndexOutOfRangeException, and bytes after the eighth are ignored.
			return (ulong)bStamp[0] << 56 | (ulong)bStamp[1] << 48 | (ulong)bStamp[2] << 40 | (ulong)bStamp[3] << 32 | 
						(ulong)bStamp[4] << 24 | (ulong)bStamp[5] << 16 | (ulong)bStamp[6] << 8 | bStamp[7];
		}
		
		public static byte[] LongToStamp(ulong stamp) {
			// Inverse of StampToLong: 1 gives seven zero bytes and then 1, so Compare orders
			// stamps made here the same way as their ulong values.
			return new byte[] {(byte)(stamp >> 56), (byte)(stamp >> 48), (byte)(stamp >> 40), (byte)(stamp >> 32), 
											   (byte)(stamp >> 24), (byte)(stamp >> 16), (byte)(stamp >> 8), (byte)stamp};
		}
		
		#region Local time <-> HH:MM converters
		
		public static string ToHHMM(int minute) {
			return ToHHMM(minute, false);
		}
		
		public static string ToHHMM(int minute, bool align) {
			return ToHHMM(minute, align, false);
		}
		
		/// <summary>
		/// Hours are Math.Abs(minute) / 60 and minutes the remainder, with the sign printed once in
		/// front: -90 gives "-1:30" and 1500 gives "25:00". align pads the hours to three places
		/// and puts a space where no minus goes, so 90 becomes "   1:30". leading_zero prints at
		/// least two hour digits, so 90 becomes "01:30". int.MinValue makes Math.Abs throw
		/// OverflowException.
		/// </summary>
		public static string ToHHMM(int minute, bool align, bool leading_zero) {
			if(leading_zero) {
				if(align) {
					return string.Format("{0}{1,3:00}:{2,2:00}", (minute < 0 ? "-" : " "), Math.Abs(minute) / 60, Math.Abs(minute) % 60);
				}
				return string.Format("{0}{1:00}:{2,2:00}", (minute < 0 ? "-" : ""), Math.Abs(minute) / 60, Math.Abs(minute) % 60);
			}
			if(align) {
				return string.Format("{0}{1,3:0}:{2,2:00}", (minute < 0 ? "-" : " "), Math.Abs(minute) / 60, Math.Abs(minute) % 60);
			}
			return string.Format("{0}{1:0}:{2,2:00}", (minute < 0 ? "-" : ""), Math.Abs(minute) / 60, Math.Abs(minute) % 60);
		}
		
		/// <summary>
		/// Shows a time of day with markers for overflow into later days (prefix) or earlier days
		/// (suffix). With align and leading_zero, 1500 gives " &gt;01:00" followed by two spaces,
		/// and -90 gives "22:30&lt; ".
		/// </summary>
		public static string ToByDayHHMM(int minute, bool align, bool leading_zero) {
			string prevDay;
			// Whole days ahead choose the prefix: 1440 and up gives one marker, 2880 and up two,
			// and 4320 and up "+>"; align pads every case to two characters.
			if(align) {
				if(minute >= 4320) {
					prevDay = "+>";
				} else if(minute >= 2880) {
					prevDay = ">>";
				} else if(minute >= 1440) {
					prevDay = " >";
				} else {
					prevDay = "  ";
				}
			} else if(minute >= 4320) {
				prevDay = "+>";
			} else if(minute >= 2880) {
				prevDay = ">>";
			} else if(minute >= 1440) {
				prevDay = ">";
			} else {
				prevDay = "";
			}
			string nextDay;
			// Negative minutes choose the suffix the same way, but the bounds are strict: -1440
			// still gets one marker, -1441 gets two.
			if(align) {
				if(minute < -2880) {
					nextDay = "<+";
				} else if(minute < -1440) {
					nextDay = "<<";
				} else if(minute < 0) {
					nextDay = "< ";
				} else {
					nextDay = "  ";
				}
			} else if(minute < -2880) {
				nextDay = "<+";
			} else if(minute < -1440) {
				nextDay = "<<";
			} else if(minute < 0) {
				nextDay = "<";
			} else {
				nextDay = "";
			}
			// The C# remainder keeps the sign, so negatives need the extra 1440 to land in
			// 0..1439. For example 3000 becomes 120, giving ">>2:00" with neither flag.
			minute = minute % 1440;
			if(minute < 0) {
				minute += 1440;
			}
			
			string result;
			if(leading_zero) {
				if(align) {
					result = string.Format("{0}{1,2:00}:{2,2:00}{3}", prevDay, minute / 60, minute % 60, nextDay );
				}
				else {
					result = string.Format("{0}{1:00}:{2,2:00}{3}", prevDay, minute / 60, minute % 60, nextDay );
				}
			} else if(align) {
				result = string.Format("{0}{1,2:0}:{2,2:00}{3}", prevDay, minute / 60, minute % 60, nextDay);
			} else {
				result = string.Format("{0}{1:0}:{2,2:00}{3}", prevDay, minute / 60, minute % 60, nextDay);
			}
			return result;
		}

		public static int ParseHHMMToMt(string str, int min, int max, int deflt) {
			// A null result, from empty text or an unparseable part, gives deflt; otherwise the
			// value is clamped, with max checked before min.
			int? d = ParseMinutes(str);
			if(!d.HasValue) {
				return deflt;
			}
			if(d.Value > max) {
				return max;
			}
			if(d.Value < min) {
				return min;
			}
			return d.Value;
		}
		
		protected static int? ParseMinutes(string str) {
			if(str == null) {
				return null;
			}
			str = str.Trim();
			if(str.Length == 0) {
				return null;
			}

			// mn is nullable, so one failed StringToDouble makes the whole sum null, which
			// ParseHHMMToMt turns into its default.
			int? mn = 0;
			// A leading minus makes every part negative, so "-1:30" gives -60 + -30 = -90.
			bool neg = str.StartsWith("-");
			string[] hp = str.Split(new char[] {':'});
			string[] hps = hp[0].Trim().Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			// parse day
			if(hps.Length == 2) { // day present
				// With two space-separated words before the colon, the first one is days: "2 1:30"
				// gives 2880 + 60 + 30 = 2970.
				mn = mn + (int?)(1440*StringToDouble(hps[0], neg));
			}
			// parse hour
			if(hps.Length > 0) {
				double? wrk = StringToDouble(hps[hps.Length - 1], neg);
				// check if in hhmm format
				if(hp.Length == 1 && hps[hps.Length - 1].Length > 2 && !neg
					&& hps[hps.Length - 1].IndexOfAny(",.".ToCharArray()) < 0  ) {
					// Without a colon, a sign or a decimal separator, three or more digits are
					// read as hhmm: "130" gives 60 * 1 + 30 = 90. Two digits or fewer stay hours,
					// so "45" gives 2700.
					mn = mn + (60*((int?)wrk / 100) + (int?)wrk % 100);
				} else {
					// Hours may be fractional and are truncated to whole minutes: "1.5" gives 90.
					mn = mn + (int?)(60d*wrk);
				}
			}
			if(hp.Length > 1) {
				// parse minute
				mn = mn + (int?)StringToDouble(hp[1], neg);
			}
			return mn;
		}
		
		protected static double? StringToDouble(string s, bool negate) {
			// replace , => . if . not present
			if(s.IndexOf('.') < 0 && s.IndexOf(',') > -1) {
				s = s.Replace(',', '.');
			}
			// default . separator
			s = s.Replace('\'', ',');
			double wrk;
			if ( !double.TryParse(s, System.Globalization.NumberStyles.Any, 
					System.Globalization.NumberFormatInfo.InvariantInfo, out wrk)
				) {
				return null;
			}
			if ( negate ) {
				// negate forces a result of zero or less: "30" and "-30" both give -30.
				return (wrk > 0) ? -wrk : wrk;
			}
			return wrk;
		}

		protected static short? TryParse24hMinutes(string str) {
			str = str.Trim();
			short mn = 0;
			// A leading * adds one day: "*4:30" gives 1440 + 270 = 1710. A null string throws at
			// Trim, and a blank one throws here because str[0] does not exist.
			if(str[0] == '*') {
				mn += 1440;
				str = str.Substring(1);
			}
			// Splits into at most three parts on colon or space; a third part means no result.
			string[] s = str.Split(new char[] {':', ' '}, 3);
			if(s.Length == 1) {
				double d;
				// A single part is decimal hours, parsed with the current culture and rounded to
				// the nearest minute: "1.5" gives 90 where the dot is the decimal separator.
				if(!double.TryParse(s[0], out d)) {
					return null;
				}
				return (short)(mn + (int)Math.Round(d * 60));
			} else if(s.Length == 2) {
				short h, m;
				if(!short.TryParse(s[0], out h) || !short.TryParse(s[1], out m)) {
					return null;
				}
				// The minus test on the text also catches "-0:15", whose hour parses as 0, giving
				// -15.
				if((h < 0 || s[0].StartsWith("-")) && m > 0) {
					// -4:30 => -270
					return (short)(mn + h*60 - m);
				} else {
					return (short)(mn + h*60 + m);
				}
			} else {
				return null;
			}
		}


		#endregion Local time <-> HH:MM converters
		
		public static string CutLabel(string label) {
			return CutCenter(label, 30, 13);
		}
		
		/// <summary>
		/// Text longer than length keeps characters 0..pos-1, then "..", then the end of the text,
		/// so the result is exactly length long. For the label defaults that is 13 + 2 + 15 = 30.
		/// </summary>
		public static string CutCenter(string txt, int length, int pos) {
			// Text at or under the limit comes back as it is. txt must not be null, and pos + 2
			// must not exceed length, or the tail Substring starts past the end and throws.
			if(txt.Length <= length) {
				return txt;
			} else {
				return txt.Substring(0, pos)+".."+txt.Substring(txt.Length - (length - (pos + 2)));
			}
		}
	}
}
