using System;
using System.Linq;

namespace DradeVik.Resources
{
    /// <summary>
    /// The program's texts. Every call carries its German default text; the translation tables are
    /// not part of this source, so the default text (formatted with the arguments) is what is
    /// returned, in every language.
    /// </summary>
    public static class TextResources
    {
        private static string _currentLangCode = "DEU";

        /// <summary>Three-letter upper-case code of the user interface language (DEU, FRA, ITA, ENG, …).</summary>
        public static string CurrentLangCode
        {
            get { return _currentLangCode; }
            set { if (!string.IsNullOrEmpty(value)) _currentLangCode = value; }
        }

        /// <summary>Codes of the languages offered to the user.</summary>
        public static string[] LANGS { get; set; } = { "DEU", "FRA", "ITA", "ENG" };

        /// <summary>Base name of the resource tables the texts are looked up in.</summary>
        public static string BaseName { get; set; }

        public static string Email
        {
            get { return GetText("Email", "E-Mail"); }
        }

        public static bool IsLangCodeValid(string langCode)
        {
            return !string.IsNullOrEmpty(langCode) && langCode.Length >= 3
                && LANGS.Any(l => string.Equals(l.Substring(0, 3), langCode.Substring(0, 3), StringComparison.OrdinalIgnoreCase));
        }

        public static string GetText(int id, string defaultText, params object[] args)
        {
            return Format(defaultText, args);
        }

        public static string GetText(string key, string defaultText, params object[] args)
        {
            return Format(defaultText, args);
        }

        public static string GetText(string resourceBaseName, int id, string defaultText)
        {
            return defaultText;
        }

        // Without arguments the text is returned as it stands, so braces in it need no escaping.
        private static string Format(string text, object[] args)
        {
            if (text == null || args == null || args.Length == 0)
                return text;
            return string.Format(text, args);
        }
    }
}
