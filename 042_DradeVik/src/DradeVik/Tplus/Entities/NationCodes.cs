/*
 * Holds a fixed table of nations keyed by plate code and converts between plate codes, two-letter
 * alpha codes, three-letter ISO codes and NationNumeric values. The static constructor fills three
 * shared collections in order: the plate-code dictionary, then a list sorted by name with a blank
 * dummy nation put first, then a dictionary keyed by three-letter code. GetIso3Letter looks in the
 * plate-code dictionary first and, for two-letter input, falls back to scanning the list.
 * GetNationNumeric uses the three-letter dictionary. The enum overloads turn a NationNumeric into
 * its member name and reuse the string lookups.
 */
using System.Collections;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities {
  public static class NationCodes {
    /// <summary>
    /// Keyed by plate code such as "D" or "RUS". Each key equals the name of the NationNumeric
    /// member passed with it, which is what lets the enum overloads find entries by name.
    /// </summary>
    private static readonly Dictionary<string, Nation> _nationsDict;

    /// <summary>
    /// Sorted by name, with the dummy nation at index 0 once the static constructor finishes.
    /// </summary>
    private static readonly List<Nation> _nationListWithEmptyItem;

    /// <summary>
    /// Keyed by three-letter code. It uses the default case-sensitive comparer, so "DEU" matches
    /// and "deu" does not.
    /// </summary>
    private static readonly Dictionary<string, Nation> _nationsIsoCodeDict;

    static NationCodes() {
      _nationsDict = BuildCountryCodeDictionary();
      _nationListWithEmptyItem = GetNationList();
      // This dictionary is built before the dummy is inserted, so the dummy never becomes a key.
      _nationsIsoCodeDict = BuildCountryIsoCodeDictionary(_nationListWithEmptyItem);
      var nationDummyEmptyNation = new Nation("", "", null, NationNumeric.UNK);
      // The dummy is inserted after sorting so it stays first and is not moved by the name order.
      _nationListWithEmptyItem.Insert(0, nationDummyEmptyNation);
    }

    public static Dictionary<string, Nation> NationsDict {
      // Returns the shared instance itself, so any change a caller makes is seen by every lookup
      // that uses it.
      get { return _nationsDict; }
    }

    public static List<Nation> NationListWithEmptyItem {
      get { return _nationListWithEmptyItem; }
    }

    public static bool IsDummyNation(Nation nation) {
      // Only the dummy built in the static constructor has an empty AlphaCode. A null nation
      // throws here.
      return nation.AlphaCode == "";
    }

    public static Nation GetEmptyNation() {
      Nation result = null;
      // The constructor puts the dummy at index 0, so the loop normally stops on its first pass.
      foreach (Nation nation in NationListWithEmptyItem) {
        if (IsDummyNation(nation)) {
          result = nation;
          break;
        }
      }
      return result;
    }

    public static Nation GetNation(NationNumeric nationNumeric) {
      // The key is the enum member's name, not its value. This returns null when no plate-code key
      // has that name, as for NationNumeric.UNK.
      NationsDict.TryGetValue(nationNumeric.ToString(), out Nation nation);
      return nation;
    }

    public static List<Nation> GetNationList() {
      // The list holds the dictionary's own Nation objects in a new list on each call, and it
      // never contains the dummy.
      var nationList = new List<Nation>(NationsDict.Values.Count);

      foreach (Nation nation in NationsDict.Values) {
        nationList.Add(nation);
      }

      // Sorting uses the Name values, which are the German texts returned by GetTranslatedText.
      nationList.Sort(new SortNationsByName());
      return nationList;
    }

    private static Dictionary<string, Nation> BuildCountryCodeDictionary() {
      // The collection initializer throws on a duplicate key, so each plate code may appear only
      // once.
      return new Dictionary<string, Nation> {
          {"A", new Nation(GetTranslatedText(5585, "Österreich"), "AT", "AUT", NationNumeric.A)},
          {"AL", new Nation(GetTranslatedText(8406, "Albanien"), "AL", "ALB", NationNumeric.AL)},
          {"AND", new Nation(GetTranslatedText(8407, "Andorra"), "AD", "AND", NationNumeric.AND)},
          {"ARM", new Nation(GetTranslatedText(8408, "Armenien"), "AM", "ARM", NationNumeric.ARM)},
          {"AZ", new Nation(GetTranslatedText(8409, "Aserbaidschan"), "AZ", "AZE", NationNumeric.AZ)},
          {"B", new Nation(GetTranslatedText(2505, "Belgien"), "BE", "BEL", NationNumeric.B)},
          {"BG", new Nation(GetTranslatedText(8410, "Bulgarien"), "BG", "BGR", NationNumeric.BG)},
          {"BIH", new Nation(GetTranslatedText(8411, "Bosnien und Herzegowina"), "BA", "BIH", NationNumeric.BIH)},
          {"BY", new Nation(GetTranslatedText(8412, "Weißrussland"), "BY", "BLR", NationNumeric.BY)},
          {"CH", new Nation(GetTranslatedText(5586, "Schweiz"), "CH", "CHE", NationNumeric.CH)},
          {"CY", new Nation(GetTranslatedText(8413, "Zypern"), "CY", "CYP", NationNumeric.CY)},
          {"CZ", new Nation(GetTranslatedText(8414, "Tschechien"), "CZ", "CZE", NationNumeric.CZ)},
          {"D", new Nation(GetTranslatedText(2235, "Deutschland"), "DE", "DEU", NationNumeric.D)},
          {"DK", new Nation(GetTranslatedText(8415, "Dänemark"), "DK", "DNK", NationNumeric.DK)},
          {"E", new Nation(GetTranslatedText(2236, "Spanien"), "ES", "ESP", NationNumeric.E)},
          {"EC", new Nation(GetTranslatedText(0, "Europäische Gemeinschaft"), "EC", "CEE", NationNumeric.EC)},
          {"EST", new Nation(GetTranslatedText(8416, "Estland"), "EE", "EST", NationNumeric.EST)},
          {"F", new Nation(GetTranslatedText(2234, "Frankreich"), "FR", "FRA", NationNumeric.F)},
          {"FIN", new Nation(GetTranslatedText(8417, "Finnland"), "FI", "FIN", NationNumeric.FIN)},
          {"FL", new Nation(GetTranslatedText(8418, "Liechtenstein"), "FL", "LIE", NationNumeric.FL)},
          {"FO", new Nation(GetTranslatedText(8419, "Färöer Inseln"), "FO", "FRO", NationNumeric.FO)},
          {"UK", new Nation(GetTranslatedText(8420, "Vereinigtes Königreich"), "UK", "GBR", NationNumeric.UK)},
          {"GE", new Nation(GetTranslatedText(8421, "Georgia"), "GE", "GEO", NationNumeric.GE)},
          {"GR", new Nation(GetTranslatedText(8422, "Griechenland"), "GR", "GRC", NationNumeric.GR)},
          {"H", new Nation(GetTranslatedText(8423, "Ungarn"), "HU", "HUN", NationNumeric.H)},
          {"HR", new Nation(GetTranslatedText(6469, "Kroatien"), "HR", "HRV", NationNumeric.HR)},
          {"I", new Nation(GetTranslatedText(8424, "Italien"), "IT", "ITA", NationNumeric.I)},
          {"IRL", new Nation(GetTranslatedText(8425, "Irland"), "IE", "IRL", NationNumeric.IRL)},
          {"IS", new Nation(GetTranslatedText(8426, "Island"), "IS", "ISL", NationNumeric.IS)},
          {"KZ", new Nation(GetTranslatedText(8427, "Kasachstan"), "KZ", "KAZ", NationNumeric.KZ)},
          {"L", new Nation(GetTranslatedText(8428, "Luxemburg"), "LU", "LUX", NationNumeric.L)},
          {"LT", new Nation(GetTranslatedText(8429, "Litauen"), "LT", "LTU", NationNumeric.LT)},
          {"LV", new Nation(GetTranslatedText(8430, "Lettland"), "LV", "LVA", NationNumeric.LV)},
          {"M", new Nation(GetTranslatedText(8431, "Malta"), "MT", "MLT", NationNumeric.M)},
          {"MC", new Nation(GetTranslatedText(8432, "Monaco"), "MC", "MCO", NationNumeric.MC)},
          {"MD", new Nation(GetTranslatedText(8433, "Republik Moldawien"), "MD", "MDA", NationNumeric.MD)},
          {"MK", new Nation(GetTranslatedText(8434, "Mazedonien"), "MK", "MKD", NationNumeric.MK)},
          {"N", new Nation(GetTranslatedText(8435, "Norwegen"), "N", "NOR", NationNumeric.N)},
          {"NL", new Nation(GetTranslatedText(4078, "Niederlande"), "NL", "NLD", NationNumeric.NL)},
          {"P", new Nation(GetTranslatedText(6335, "Portugal"), "PT", "PRT", NationNumeric.P)},
          {"PL", new Nation(GetTranslatedText(3032, "Polen"), "PL", "POL", NationNumeric.PL)},
          {"RO", new Nation(GetTranslatedText(2918, "Rumänien"), "RO", "ROU", NationNumeric.RO)},
          {"RUS", new Nation(GetTranslatedText(8437, "Russische Föderation"), "RU", "RUS", NationNumeric.RUS)},
          {"S", new Nation(GetTranslatedText(7080, "Schweden"), "SE", "SWE", NationNumeric.S)},
          {"SK", new Nation(GetTranslatedText(8438, "Slowakei"), "SK", "SVK", NationNumeric.SK)},
          {"SLO", new Nation(GetTranslatedText(3271, "Slowenien"), "SI", "SVN", NationNumeric.SLO)},
          {"RSM", new Nation(GetTranslatedText(8436, "San Marino"), "SM", "SMR", NationNumeric.RSM)},
          {"TM", new Nation(GetTranslatedText(8439, "Turkmenistan"), "TM", "TKM", NationNumeric.TM)},
          {"TR", new Nation(GetTranslatedText(8440, "Türkei"), "TR", "TUR", NationNumeric.TR)},
          {"UA", new Nation(GetTranslatedText(8441, "Ukraine"), "UA", "UKR", NationNumeric.UA)},
          {"V", new Nation(GetTranslatedText(8442, "Vatikanstadt"), "VA", "VAT", NationNumeric.V)},
          {"MNE", new Nation(GetTranslatedText(8443, "Montenegro"), "ME", "MNE", NationNumeric.MNE)},
          {"SRB", new Nation(GetTranslatedText(8444, "Serbien"), "RS", "SRB", NationNumeric.SRB)},
          {"UZ", new Nation(GetTranslatedText(8445, "Usbekistan"), "UZ", "UZB", NationNumeric.UZ)},
          {"TJ", new Nation(GetTranslatedText(8446, "Tadschikistan"), "TJ", "TJK", NationNumeric.TJ)},
          {"WLD", new Nation(GetTranslatedText(0, "Rest der Welt"), "WD", "WLD", NationNumeric.WLD)},
          {"EUR", new Nation(GetTranslatedText(0, "Restliches Europa"), "EUR", "EUR", NationNumeric.EUR)}
      };
    }

    private static Dictionary<string, Nation> BuildCountryIsoCodeDictionary(List<Nation> nationList) {
      var result = new Dictionary<string, Nation>();
      foreach (Nation nation in nationList) {
        // Add throws on a duplicate or null key. Each three-letter code in the table is distinct.
        result.Add(nation.IsoCode3, nation);
      }
      return result;
    }

    private static string GetTranslatedText(int id, string originalString) {
      // The id is ignored, so every Name is the given German text.
      return originalString;
    }

    /// <summary>
    /// A null nationAlpha throws on ToUpper. Plate-code keys are matched case-insensitively via
    /// ToUpper. The two-letter fallback also compares AlphaCode via ToUpper, so "DE" and "de" both
    /// give "DEU".
    /// </summary>
    public static string GetIso3Letter(string nationAlpha) {
      string result = null;
      string upperAlpha = nationAlpha.ToUpper();
      // For example, "a" becomes "A", which is a key, and gives "AUT". "AL" is both a key and an
      // alpha code, and the key match wins.
      if (NationsDict.TryGetValue(upperAlpha, out Nation nation)) {
        result = nation.IsoCode3;
      }
      else if (nationAlpha.Length == 2) {
        foreach (Nation n in _nationListWithEmptyItem) {
          // The dummy's empty AlphaCode can never equal a two-character string.
          if (n.AlphaCode == upperAlpha) {
            result = n.IsoCode3;
            break;
          }
        }
      }
      return result;
    }

    public static NationNumeric? GetNationNumeric(string iso3Letter) {
      // Null is caught here because TryGetValue would throw on a null key.
      if (string.IsNullOrEmpty(iso3Letter)) {
        return null;
      }
      if (_nationsIsoCodeDict.TryGetValue(iso3Letter, out Nation nation)) {
        // For example, "DEU" finds the entry stored under "D", and its Id is cast back to the
        // enum.
        return (NationNumeric)nation.Id;
      }
      else {
        return null;
      }
    }

    public static string GetIso3Letter(NationNumeric nationNumeric) {
      // ToString gives the member name. NationNumeric.D becomes "D" and gives "DEU".
      // NationNumeric.UNK becomes "UNK", which is not a key and has three letters, so the result
      // is null.
      return GetIso3Letter(nationNumeric.ToString());
    }

    public class SortNationsByName : IComparer<Nation> {
      int IComparer<Nation>.Compare(Nation x, Nation y) {
        // CaseInsensitiveComparer's default constructor compares using the current culture, so the
        // order of names such as "Österreich" can differ from one culture to another.
        var caseInsensitiveComparer = new CaseInsensitiveComparer();
        return caseInsensitiveComparer.Compare(x.Name, y.Name);
      }
    }
  }
}
