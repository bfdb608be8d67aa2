/*
 * Provides a fixed table of nations keyed by short codes that equal the NationNumeric member
 * names, with lookups between those codes, NationNumeric values and three-letter IsoCode3 values.
 * The static constructor builds the code dictionary first, then a name-sorted list from it, then
 * an IsoCode3 dictionary from that list, and only then prepends an empty placeholder nation to the
 * list. Display names come from translated resource text, so the list order follows the language
 * active at startup. The properties return the shared dictionary and list instances directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;
using SysResources = DradeVik.Resources.TextResources;

namespace DradeVik.Tplus.Entities
{
	public static class NationCodes
	{
		/// <summary>
		/// Orders nations by Name using CaseInsensitiveComparer with the current culture, so the
		/// resulting order depends on the translated names.
		/// </summary>
		public class SortNationsByName: IComparer<Nation>
		{
			int System.Collections.Generic.IComparer<Nation>.Compare(Nation x, Nation y)
			{
				return new System.Collections.CaseInsensitiveComparer().Compare(x.Name, y.Name);
			}
		}

		private static readonly Dictionary<string, Nation> _nationsDict;
		/// <summary>
		/// NationListWithEmptyItem returns this same instance, so any change a caller makes is seen
		/// by every later lookup, including the loop in GetIso3Letter and GetEmptyNation.
		/// </summary>
		private static readonly List<Nation> _nationListWithEmptyItem;
		private static readonly Dictionary<string, Nation> _nationsIsoCodeDict;

		static NationCodes()
		{
			// This must come first, because GetNationList reads NationsDict, which returns this
			// field.
			_nationsDict = BuildCountryCodeDictionary();
			_nationListWithEmptyItem = GetNationList();
			// This is built before the placeholder is inserted, so the placeholder never becomes a
			// key here. A duplicate IsoCode3 would make Add throw inside the static constructor.
			_nationsIsoCodeDict = BuildCountryIsoCodeDictionary(_nationListWithEmptyItem);

			var emptyNation = new Nation(string.Empty, string.Empty, null, default(NationNumeric));
			// Inserting at index 0 keeps the placeholder ahead of all the name-sorted entries.
			_nationListWithEmptyItem.Insert(0, emptyNation);
		}

		public static Dictionary<string, Nation> NationsDict
		{
			get { return _nationsDict; }
		}

		public static List<Nation> NationListWithEmptyItem
		{
			get { return _nationListWithEmptyItem; }
		}

		public static bool IsDummyNation(Nation nation)
		{
			return nation.AlphaCode == string.Empty;
		}

		public static Nation GetEmptyNation()
		{
			Nation emptyNation = null;

			// Returns the first placeholder found, normally the one the static constructor
			// inserted at index 0, or null if none is in the list.
			foreach (var n in NationListWithEmptyItem)
			{
				if (IsDummyNation(n))
				{
					emptyNation = n;
					break;
				}
			}

			return emptyNation;
		}

		public static Nation GetNation(NationNumeric nationNumeric)
		{
			// The enum's ToString gives its member name, which matches the dictionary keys; for
			// example, NationNumeric.D gives "D". A value with no named member formats as a
			// number, misses every key and yields null.
			NationsDict.TryGetValue(nationNumeric.ToString(), out Nation nation);
			return nation;
		}

		public static List<Nation> GetNationList()
		{
			// The result never contains the placeholder, since NationsDict holds none, and each
			// call returns a new list.
			var nationList = new List<Nation>(NationsDict.Values.Count);
			foreach (Nation nation in NationsDict.Values)
			{
				nationList.Add(nation);
			}

			// The sort runs on every call, so the order reflects the culture and translations
			// active at that moment.
			nationList.Sort(new SortNationsByName());

			return nationList;
		}

		private static Dictionary<string, Nation> BuildCountryCodeDictionary()
		{
			// The keys must equal the NationNumeric member names, because GetNation and
			// GetIso3Letter(NationNumeric) look entries up by the enum's ToString.
			return new Dictionary<string, Nation>
			{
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
				{"EUR", new Nation(GetTranslatedText(0, "Restliches Europa"), "EUR", "EUR", NationNumeric.EUR)},
			};
		}

		private static Dictionary<string, Nation> BuildCountryIsoCodeDictionary(List<Nation> nationList)
		{
			var newDict = new Dictionary<string, Nation>();
			foreach (var n in nationList)
			{
				newDict.Add(n.IsoCode3, n);
			}
			return newDict;
		}

		static string GetTranslatedText(int id, string originalString)
		{
			// Passes the resource id together with the original text, and the result becomes the
			// nation's Name, which is also the sort key.
			return SysResources.GetText(id, originalString);
		}

		/// <summary>
		/// Looks first by dictionary key, case-insensitively through ToUpper; after that, only
		/// two-letter input is matched against AlphaCode, also through ToUpper. A null
		/// argument throws. Returns null when nothing matches.
		/// </summary>
		public static string GetIso3Letter(string nationAlpha)
		{
			string iso3Letter = null;
			string upperAlpha = nationAlpha.ToUpper();

			// For example, "d" becomes the key "D" and yields "DEU". Keys such as "AL" or "UK" are
			// found here even though they also have two letters.
			if (NationsDict.TryGetValue(upperAlpha, out Nation n))
			{
				iso3Letter = n.IsoCode3;
			}
			else if (nationAlpha.Length == 2)
			{
                //Find by tacho alpha 2 letter code
                foreach (var nation in _nationListWithEmptyItem)
				{
					// For example, "de" is not a key but matches AlphaCode "DE", which yields
					// "DEU". The placeholder at index 0 never matches, because upperAlpha has two
					// characters.
					if (nation.AlphaCode == upperAlpha)
					{
						iso3Letter = nation.IsoCode3;
						break;
					}
				}
			}

			return iso3Letter;
		}

		public static NationNumeric? GetNationNumeric(string iso3Letter)
		{
			if (string.IsNullOrEmpty(iso3Letter))
				return null;

			// The lookup is case-sensitive on IsoCode3, so "DEU" finds an entry while "deu"
			// returns null. On a match, the nation's Id is cast to NationNumeric.
			if (_nationsIsoCodeDict.TryGetValue(iso3Letter, out Nation n))
			{
				return (NationNumeric)n.Id;
			}

			return null;
		}

		public static string GetIso3Letter(NationNumeric nationNumeric)
		{
			// Goes through the string overload so the dictionary-key path applies; for example,
			// NationNumeric.A gives "A" and then "AUT".
			return GetIso3Letter(nationNumeric.ToString());
		}
	}
}
