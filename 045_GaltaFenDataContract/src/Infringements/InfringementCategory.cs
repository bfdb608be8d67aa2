/*
 * Selectable law category with a name, an optional translation and a check flag.
 */
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Infringements
{
    #nullable enable
    public class InfringementCategory
    {
        public string Name { get; set; }
        public string? TranslatedName { get; set; }
        
        public LawCategory InfriCategory { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// Returns TranslatedName, not Name, so an untranslated category yields null.
        /// </summary>
        public override string ToString()
        {
            return TranslatedName;
        }
    }
}
