using System;
using System.Text;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    class CommonTypes
    {

        /// <summary>
        /// Gibt das passende Encoding nach der ISO-8859-Tabelle zurück, sonst die Standard-Codepage
        /// </summary>
        /// <param name="codepage">byte, 0 oder (undefined) 255 => Standard-Codepage</param>
        /// <returns>das Encoding, nicht unterstützte ISO Nummern werden auf die Standard-Codepage umgeleitet</returns>
        internal static Encoding EncodingOf(byte codepage)
        {
            if (codepage == 255) codepage = 0;
            if (codepage > 0)
                try
                {
                    return Encoding.GetEncoding("ISO-8859-"+codepage);
                }
                catch (Exception)
                {
                    return Encoding.GetEncoding(0); // steht für die Standard-Codepage
                }
            return Encoding.GetEncoding(0); // steht für die Standard-Codepage
        }

    }
}
