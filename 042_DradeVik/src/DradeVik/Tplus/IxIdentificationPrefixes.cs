/*
 * Builds identification values by joining a prefix with an id written as at least ten digits,
 * returned either as text or as bytes in the system's default encoding.
 */
#region Using directives

using System.Text;
using Tplus;
using DradeVik.Tplus.Utils;

#endregion

namespace DradeVik.Tplus
{
    public class IxIdentificationPrefixes
    {
        public const string TachoDiscs = "TACHODISCS";
        public const string DepartureControl = "DEPARTCTRL";
        public static string FormatIxIdentification(long id)
        {
            // Pads with leading zeros to ten digits, e.g. 42 becomes 0000000042; an id with more
            // digits is written in full.
            return id.ToString("0000000000");
        }

        public static byte[] GetIxIdentification(string prefix, long id)
        {
            string s = string.Format("{0}{1:0000000000}", prefix, id);
            return System.Text.Encoding.Default.GetBytes(s);
        }
    }
}
