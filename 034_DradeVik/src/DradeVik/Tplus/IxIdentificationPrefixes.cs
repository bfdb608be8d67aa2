/*
 * Pads an id with zeros to ten digits and can put a text prefix before it; the result comes back
 * as a string or, through Encoding.Default, as bytes.
 */
using System.Text;

namespace DradeVik.Tplus
{
    /// <summary>
    /// An alias to required marker enumerating Integrated X IxIdentification markers
    /// </summary>
    public class IxIdentificationPrefixes
    {
        public const string TachoDiscs = "TACHODISCS";
        public const string DepartureControl = "DEPARTCTRL";

        public static string FormatIxIdentification(long id)
        {
            return id.ToString("0000000000");
        }

        public static byte[] GetIxIdentification(string prefix, long id)
        {
            // Prefix "DEPARTCTRL" with id 42 gives "DEPARTCTRL0000000042"; ids with more than ten
            // digits are not truncated.
            string ixIdentification = string.Format("{0}{1:0000000000}", prefix, id);
            return System.Text.Encoding.Default.GetBytes(ixIdentification);
        }
    }
}
