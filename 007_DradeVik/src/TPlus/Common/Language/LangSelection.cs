using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using DradeVik.Resources;

namespace DradeVik.TPlus.Common.Language
{
    /// <summary>
    /// A language the program knows: its three-letter code (ISO 639-2, upper case, as
    /// TextResources.CurrentLangCode holds it), the id stored for it in the database (driver and
    /// group language, 0 meaning "none set"), its display name and the culture used for dates and
    /// numbers. The static members map between codes, ids and cultures and set the culture of the
    /// current thread from the user interface language.
    /// </summary>
    public class LangSelection
    {
        public LangSelection(long dbId, string code, string cultureName)
        {
            DbId = dbId;
            Code = code;
            Culture = CultureInfo.GetCultureInfo(cultureName);
        }

        public long DbId { get; }

        public string Code { get; }

        public CultureInfo Culture { get; }

        public string Name => Culture.NativeName;

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The languages of the program, in the order of their ids.
        /// </summary>
        public static readonly List<LangSelection> DefinedLangs = new List<LangSelection>
        {
            new LangSelection(1, "DEU", "de-DE"),
            new LangSelection(2, "FRA", "fr-FR"),
            new LangSelection(3, "ITA", "it-IT"),
            new LangSelection(4, "ENG", "en-GB"),
            new LangSelection(5, "SPA", "es-ES"),
        };

        public static string CurrentLangCode => TextResources.CurrentLangCode;

        /// <summary>
        /// Codes of the languages the user can choose for the interface and for documents.
        /// </summary>
        public static List<string> GetActiveLanguages()
        {
            return DefinedLangs.Select(l => l.Code).ToList();
        }

        /// <summary>
        /// The culture of a defined language; another code is looked up among the cultures by its
        /// three-letter ISO name, and an unknown one gives the invariant culture. Only the first
        /// three letters count, in any case ("deu", "DEU", "DEUTSCH").
        /// </summary>
        public static CultureInfo GetCultureInfo(string langCode)
        {
            if (string.IsNullOrEmpty(langCode) || langCode.Length < 3)
                return CultureInfo.InvariantCulture;
            string code = langCode.Substring(0, 3).ToUpperInvariant();
            LangSelection lang = Find(code);
            if (lang != null)
                return lang.Culture;
            CultureInfo culture = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .FirstOrDefault(c => string.Equals(c.ThreeLetterISOLanguageName, code, StringComparison.OrdinalIgnoreCase));
            return culture ?? CultureInfo.InvariantCulture;
        }

        public static CultureInfo GetCurrentCultureInfo()
        {
            return GetCultureInfo(CurrentLangCode);
        }

        /// <summary>
        /// Sets culture and UI culture of the calling thread to the culture of CurrentLangCode.
        /// </summary>
        public static void SetCultureInfo()
        {
            CultureInfo culture = GetCurrentCultureInfo();
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// The code of the language with the id; for 0 (none set) or an unknown id the current
        /// language's code.
        /// </summary>
        public static string GetLangCode(long dbId)
        {
            LangSelection lang = DefinedLangs.FirstOrDefault(l => l.DbId == dbId);
            return lang != null ? lang.Code : CurrentLangCode;
        }

        /// <summary>
        /// The id of the language with the code, 0 for an unknown code.
        /// </summary>
        public static long GetLangIdByCode(string langCode)
        {
            if (string.IsNullOrEmpty(langCode) || langCode.Length < 3)
                return 0;
            LangSelection lang = Find(langCode.Substring(0, 3).ToUpperInvariant());
            return lang != null ? lang.DbId : 0;
        }

        private static LangSelection Find(string code)
        {
            return DefinedLangs.FirstOrDefault(l => l.Code == code);
        }
    }
}
