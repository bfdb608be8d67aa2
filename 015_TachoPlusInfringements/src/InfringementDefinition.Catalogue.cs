using System.Text;

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        /// <summary>
        /// The tariffs built into the program, as GetTarifListbyCode/GetTarifbyCode read them: the
        /// XML of a List&lt;Tarif&gt; in TarifCatalog order (Spain = 1 … Croatia = 15; the code
        /// appends Sweden as 16). Names are the ones the code compares (TarifCatalog names, and
        /// "Italy_DDL_27_06_2007" for the 2007 Italian tariff that option 4001 shows).
        /// Germany, Austria, Belgium, Portugal, Spain, Italy, Croatia and Sweden are priced by
        /// their national rules in this class; the catalogue carries no bands of its own for any
        /// country (none ship with the code), so countries without national rules give no amount.
        /// Plain ASCII without an XML declaration: it is read both as ASCII and as UTF-16 bytes.
        /// </summary>
        private static string GetString()
        {
            string[,] tariffs =
            {
                { "Spain", "EUR" },
                { "Italy_DDL_27_06_2007", "EUR" },
                { "FranceForeign", "EUR" },
                { "FranceNational", "EUR" },
                { "Germany", "EUR" },
                { "Belgium", "EUR" },
                { "Italy", "EUR" },
                { "Rumania", "RON" },
                { "Poland", "PLN" },
                { "Slovenia", "EUR" },
                { "Netherlands", "EUR" },
                { "Switzerland", "CHF" },
                { "Austria", "EUR" },
                { "Portugal", "EUR" },
                { "Croatia", "EUR" }
            };
            var xml = new StringBuilder("<ArrayOfTarif xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
            for (int i = 0; i < tariffs.GetLength(0); i++)
            {
                xml.Append("<Tarif><Name>").Append(tariffs[i, 0]).Append("</Name><Currency>").Append(tariffs[i, 1])
                   .Append("</Currency><Valid_from>0001-01-01T00:00:00</Valid_from><Valid_to>9999-12-31T23:59:59</Valid_to><Infri_type /></Tarif>");
            }
            return xml.Append("</ArrayOfTarif>").ToString();
        }
    }
}
