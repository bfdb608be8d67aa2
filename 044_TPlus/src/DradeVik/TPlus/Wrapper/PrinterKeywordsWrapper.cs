/*
 * Returns the string dictionary from the static PrinterKeywords.GetDescriptions unchanged; the
 * class holds no state of its own.
 */
using System.Collections.Generic;

namespace DradeVik.TPlus.Wrapper
{
    public class PrinterKeywordsWrapper
    {
        public Dictionary<string, string> GetPrinterKeywords()
        {
            return DradeVik.Tplus.Entities.PrinterKeywords.GetDescriptions();
        }
    }
}
