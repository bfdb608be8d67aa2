using System;
using System.Globalization;
using System.Linq;

namespace DradeVik.Tplus.Utils
{
    public static class TplusConverter
    {
        public static string FormatTimeSpan(this TimeSpan duration, bool doubleDigit = false)
        {
            string sign = string.Empty;
            if (duration == TimeSpan.MinValue)
            {
                duration = TimeSpan.Zero;
            }
            else if (duration < TimeSpan.Zero)
            {
                duration = -duration;
                sign = "-";
            }

            if (doubleDigit)
                return string.Format("{0}{1:00}:{2:00}", sign, (int)duration.TotalHours, duration.Minutes);

            return string.Format("{0}{1:0}:{2:00}", sign, (int)duration.TotalHours, duration.Minutes);
        }

        public static string FormatMinutes(int duration)
        {
            if (duration < 0)
            {
                duration = -duration;
                return string.Format("-{0:0}:{1:00}", duration / 60, duration % 60);
            }
            return string.Format("{0:0}:{1:00}", duration / 60, duration % 60);
        }

        /// <summary>
        /// Convert a time span formatted as [-]hh[:mm] to a TimeSpan object
        /// </summary>
        /// <example>-16:23</example>
        /// <param name="str"></param>
        /// <returns></returns>
        public static TimeSpan ParseTimeSpan(string str)
        {
            return new TimeSpan(0, ParseMinutes(str), 0);
        }

        /// <summary>
        /// Convert to double
        /// Examples: (-) nn.nnn,NN etc and (-) nn'nnn.NN
        /// </summary>
        /// <example>-145.546</example>
        /// <param name="s"></param>
        /// <param name="negate"></param>
        /// <returns></returns>
        private static double StringToDouble(string s, bool negate)
        {
            double retVal;

            if (s.IndexOf('.') < 0 && s.IndexOf(',') > -1) s = s.Replace(',', '.');
            s = s.Replace('\'', ',');
            if (!double.TryParse(s, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retVal))
                return double.NaN;
            if (negate && retVal > 0) return -retVal;
            return retVal;
        }
        /// <summary>
        /// Convert a time span formatted as [-]hh:mm:ss to a value in minutes
        /// If format is not [-]hh:mm or [-]hh: or [-]:mm or [-]:, the function assumes that the time is
        /// formatted as a duration in hours (decimal dot) and converts that to minutes
        /// If defaultOnFail is negative, give negative value on formatting error
        /// </summary>
        /// <example>-16:23</example> 
        /// <param name="str"></param>
        /// <param name="defaultOnFail"></param>
        /// <returns></returns>
        public static int ParseMinutes(string str, int defaultOnFail = 0)
        {
            return CheckedParseMinutes(str) ?? defaultOnFail;
        }
        
        /// <summary>
        /// Convert a time span formatted as [-]hh:mm:ss to a value in minutes
        /// If format is not [-]hh:mm or [-]hh: or [-]:mm or [-]:, the function assumes that the time is
        /// formatted as a duration in hours (decimal dot) and converts that to minutes
        /// Returns null on error.
        /// </summary>
        /// <example>-16:23</example> 
        /// <param name="str"></param>
        /// <returns></returns>
        public static int? CheckedParseMinutes(string str)
        {
            if (str == null)
                return null;
            str = str.Trim();
            if (str.Length == 0)
                return null;

            int? retVal = 0;
            bool negate = str.StartsWith("-");
            string[] parts = str.Split(':');
            string[] hours = parts[0].Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (hours.Length == 2) // Tage mit Tageszahl
            {
                double days = StringToDouble(hours[0], negate);
                retVal = Double.IsNaN(days) ? null : retVal + (int)(24 * 60 * days);
            }
            if (hours.Length > 0)
            {
                double? d = StringToDouble(hours[hours.Length - 1], negate);
                if (d.HasValue && Double.IsNaN(d.Value))
                    retVal = null; // problems parsing this string stem, return null
                else if (parts.Length == 1 && hours[hours.Length - 1].Length > 2 && !negate && hours[hours.Length - 1].IndexOfAny(",.".ToCharArray()) < 0)
                {   // Zahl als hhmm zu interpretieren
                    int? h = 60 * ((int)d / 100);
                    int? m = (int)d % 100;
                    retVal += h + m;
                }
                else
                    retVal += (int)(60 * d);
            }
            if (parts.Length > 1 && parts[1].Trim().Length > 0)
            {
                double mins = StringToDouble(parts[1], negate);
                retVal = Double.IsNaN(mins) ? null : retVal + (int)mins;
            }
            return retVal;

        }

        /// <summary>
        /// Convert to double
        /// Examples: (-) nn.nnn,NN etc and (-) nn'nnn.NN
        /// </summary>
        /// <example>-145.546</example>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double StringToDouble(string s)
        {
            return StringToDouble(s, false);
        }

        /// <summary>Test function for the parsing of time spans</summary>
        public static void TestParseMinutes()
        {
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("1")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-1")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2567.26")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2,567.26")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2'567.26")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2'567,26")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-0.5")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-.75")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("1.25")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-1.5")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-0,5")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-,75")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("1,25")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-1,5")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("0:01")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-0:02")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("0:3")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-0:4")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan(":05")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-:06")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("0:-01")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-0:-02")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("0:-3")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-0:-4")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan(":-05")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-:-06")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("01:01")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-01:02")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("1:3")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-1:4")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("3600:3")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-3600:4")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2 :05")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("-3 0:06")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("4 2:07")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2'567,89 001 : 01")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("2'567,89 001.45 : -01.79 : 47.8")));
            Console.WriteLine(FormatTimeSpan(ParseTimeSpan("dfs 56 sdfds f5.4mcxvn!")));
        }
    }
}
