/*
 * Turns internal country keys into localised display names, one TextResources id per key.
 */
using DradeVik.Resources;

namespace DradeVik.Tplus.Utils
{
    public class TranslationUtils
    {
        public static string TranslateCountry(string countryName)
        {
            // Matching is exact and case-sensitive; France and FranceForeign are separate keys
            // with separate texts, as are Italy and Italy_DDL_26_07_2007.
            switch (countryName)
            {
                case "Belgium":
                    return TextResources.GetText(2505, "Belgien");
                case "FranceForeign":
                    return TextResources.GetText(3270, "Frankreich Fremdfahrer");
                case "France":
                    return TextResources.GetText(2234, "Frankreich");
                case "Germany":
                    return TextResources.GetText(2235, "Deutschland");
                case "Italy_DDL_26_07_2007":
                    return TextResources.GetText(2917, "Italien 2007");
                case "Italy":
                    return TextResources.GetText(2237, "Italien 2013");
                case "Rumania":
                    return TextResources.GetText(2918, "Rumänien");
                case "Spain":
                    return TextResources.GetText(2236, "Spanien");
                case "Slovenia":
                    return TextResources.GetText(3271, "Slowenien");
                case "Poland":
                    return TextResources.GetText(3032, "Polen");
                case "Netherlands":
                    return TextResources.GetText(4079, "Holland");
                case "Austria":
                    return TextResources.GetText(5585, "Österreich"); //OEsterreich
                case "Switzerland":
                    return TextResources.GetText(5586, "Schweiz");
                case "Undefined":
                    return TextResources.GetText(2919, "Undefiniert"); // sollte eigentlich nie auftreten
                default:
                    // Unknown keys, null included, are returned unchanged.
                    return countryName;
            }
        }
    }
}
