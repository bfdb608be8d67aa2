/*
 * Maps infringement numbers and law categories to display data: a colour and a caption per
 * category, a category per infringement number, and the article text an infringement falls under
 * for a chosen law. GetLawCategory turns an infringement number into a category, which then keys
 * GetLawColor and GetCategoryCaption. GetLawArticle works from either a LawSettings or a bare Laws
 * value. The only shared state is the colour array, which is built on first use and reused by
 * every later call. Lookups without a matching case return Other or null, while GetLawColor
 * indexes its array directly by the category's numeric value.
 */
using System.Drawing;

using GaltaFen.DataContract.Infringements;
using DradeVik.Resources;

namespace TachoPlus.Infringements {
  public static partial class InfractionTexts {
    /// <summary>
    /// Holds ten colours indexed by the integer value of LawCategory. It stays null until
    /// GetLawColors first runs. After that the same array instance is handed to every caller, so a
    /// caller that writes into it changes the colours seen by all later calls.
    /// </summary>
    private static Color[] _lazyLawColors;

    /// <summary>
    /// Casts the category to int and indexes the array, so the category's value must lie between 0
    /// and 9. A negative value, or one of 10 or more, raises IndexOutOfRangeException rather than
    /// falling back the way GetCategoryCaption does.
    /// </summary>
    public static Color GetLawColor(LawCategory category) {
      return GetLawColors()[(int)category];
    }

    public static Color[] GetLawColors() {
      // The array is built only on the first call; later calls skip this branch and return the
      // cached instance.
      if (_lazyLawColors == null) {
        // Entry i serves the category whose integer value is i, so reordering or removing entries
        // changes which colour each category gets. The first five entries are built from RGB
        // components with full alpha, and the rest are predefined named colours.
        _lazyLawColors = new Color[]{
          Color.FromArgb(0xCC, 0, 0),
          Color.FromArgb(0x33, 0x66, 0x99),
          Color.FromArgb(0x72, 0xAE, 0xDF),
          Color.FromArgb(0xA4, 0x75, 0xD1),
          Color.FromArgb(0xAA, 210, 57),
          Color.Gainsboro,
          Color.Aquamarine,
          Color.Beige,
          Color.BlanchedAlmond,
          Color.CornflowerBlue
        };
      }
      return _lazyLawColors;
    }

    #region Titles

    /// <summary>
    /// Returns a category's caption by passing a numeric resource key and a German text to
    /// TextResources.GetText. Each listed category has its own key, while Other and every unlisted
    /// value share key 4922.
    /// </summary>
    public static string GetCategoryCaption(LawCategory category) {
      switch (category) {
        case LawCategory.DriveTimes:
          return TextResources.GetText(7734, "Lenkzeiten");
        case LawCategory.Pauses:
          return TextResources.GetText(7735, "Lenkpausen");
        case LawCategory.DayRestTimes:
          return TextResources.GetText(8453, "Tägl. Ruhezeiten");
        case LawCategory.WeeklyRestTime:
          return TextResources.GetText(8454, "Wöch. Ruhezeiten");
        case LawCategory.WorkTime:
          return TextResources.GetText(8455, "Arbeitszeiten");
        case LawCategory.ExtendedRules:
          return TextResources.GetText(8320, "Erweiterte Regeln");
        case LawCategory.CountryEntries:
          return TextResources.GetText(8456, "Landeingaben");
        case LawCategory.VehicleCheckBeforeDeparture:
          return TextResources.GetText(8457, "Abfahrtskontrollen");
        case LawCategory.TachographManualEntries:
          return TextResources.GetText(8389, "Nachträge");
        case LawCategory.Other:
          return TextResources.GetText(4922, "Andere");
        // Values not named above, such as an integer cast to LawCategory with no matching member,
        // get the same caption as Other.
        default:
          return TextResources.GetText(4922, "Andere");
      }
    }

    /// <summary>
    /// Groups infringement numbers into the categories used for colours and captions, with several
    /// numbers sharing a category through stacked case labels. Any number not listed here, for
    /// example BreakUnknown, WeeklyRestUnknown or CardMissing, falls to Other.
    /// </summary>
    public static LawCategory GetLawCategory(InfringementNumber number) {
      switch (number) {
        case InfringementNumber.CountryA16:
        case InfringementNumber.CountryA19:
        case InfringementNumber.R66Closings:
        case InfringementNumber.R66Data:
        case InfringementNumber.R84Cabinet:
        case InfringementNumber.R84WarningModified:
          return LawCategory.DriveTimes;
        // R84WarningNoActivities counts as a pause, while R84WarningModified above counts as drive
        // time.
        case InfringementNumber.R84WarningNoActivities:
        case InfringementNumber.R84Break:
          return LawCategory.Pauses;
        case InfringementNumber.JourneyNoDailyRest:
        case InfringementNumber.JourneyDailyRestLess9:
        case InfringementNumber.R68DailyRestInAdvance:
        case InfringementNumber.DailyRestUnknown:
        case InfringementNumber.SecondDriverDailyRest:
        case InfringementNumber.DoubleDailyRest:
          return LawCategory.DayRestTimes;
        case InfringementNumber.R70WeeklyRest:
        case InfringementNumber.R70Split:
        case InfringementNumber.R70Without:
        case InfringementNumber.R70SmallWeeklyRestInLast1:
        case InfringementNumber.R70SmallWeeklyRestInLast2:
        case InfringementNumber.R70BiweeklyRestAbroad:
        case InfringementNumber.R70ReducedBiweeklyRestInLast2:
          return LawCategory.WeeklyRestTime;
        case InfringementNumber.AD:
        case InfringementNumber.R83_4:
        case InfringementNumber.R83Week:
        case InfringementNumber.R83CMV:
        case InfringementNumber.R83Minibus:
        case InfringementNumber.E239:
          return LawCategory.WorkTime;
        case InfringementNumber.F02Tacho:
        case InfringementNumber.F03Card:
        case InfringementNumber.F25Company:
          return LawCategory.ExtendedRules;
        case InfringementNumber.ManualEntryLong:
        case InfringementNumber.ManualEntryAmbQuest:
          return LawCategory.TachographManualEntries;
        case InfringementNumber.I33_Vehicle_check_before_departure_missing:
          return LawCategory.VehicleCheckBeforeDeparture;
        case InfringementNumber.CountryA9:
        case InfringementNumber.CountryR15:
        case InfringementNumber.CountryYang:
        case InfringementNumber.CountryA7:
          return LawCategory.CountryEntries;
        default: return LawCategory.Other;
      }
    }

    #endregion

    #region LawArticles

    /// <summary>
    /// Returns false only for AT2013, AT2013K, AT2014 and AT2014K. Every other law gets true,
    /// whether or not it is listed, because the default branch also returns true.
    /// </summary>
    public static bool SeverityIncluded(LawSettings lawSettings) {
      switch (lawSettings.Law) {
        case Laws.DE2008:
        case Laws.DE2013:
        case Laws.DE2013K:
        case Laws.DE2014:
        case Laws.EU:
        case Laws.EU2008:
        case Laws.EU2013:
        case Laws.EU2013K:
        case Laws.EU2014:
        case Laws.EU2014K:
        case Laws.AT2015:
        case Laws.AT2015K:
        case Laws.CH:
        case Laws.CH2015:
        case Laws.NationalCH2015:
          return true;
        case Laws.AT2013:
        case Laws.AT2013K:
        case Laws.AT2014:
        case Laws.AT2014K:
          return false;
        default:
          return true;
      }
    }

    /// <summary>
    /// Reads Law from the settings and delegates to the Laws overload. Because Law is read
    /// directly, lawSettings must not be null.
    /// </summary>
    public static string GetLawArticle(LawSettings lawSettings, InfringementNumber number) {
      return GetLawArticle(lawSettings.Law, number);
    }

    /// <summary>
    /// Resolves the article in two steps: the outer switch picks a group of laws that share one
    /// table, and the inner switch picks the article within that table. A null result means no
    /// article is defined for that number, and Laws.EU and unlisted laws give null for every
    /// number. For example, CountryA16 yields "5.1" under AT2014, "7.1" under AT2015 and "6.1"
    /// under DE2013.
    /// </summary>
    public static string GetLawArticle(Laws law, InfringementNumber number) {
      switch (law) {
        // AT2014 and AT2014K have their own table. Unlike the AT2013/AT2015 group below, it maps
        // CountryA16 and CountryA19 to 5.1, pairs 5.1 with 12.1bis for R84Cabinet, and also covers
        // CountryA7 and CardMissing.
        case Laws.AT2014:
        case Laws.AT2014K:
          switch (number) {
            case InfringementNumber.BreakUnknown:
            case InfringementNumber.R84WarningNoActivities:
            case InfringementNumber.R84Break:
              return "8.1";
            case InfringementNumber.CountryA16:
            case InfringementNumber.CountryA19:
              return "5.1";
            case InfringementNumber.R84Cabinet:
            case InfringementNumber.R84WarningModified:
              return "5.1 + 12.1bis";
            case InfringementNumber.JourneyNoDailyRest:
            case InfringementNumber.JourneyDailyRestLess9:
            case InfringementNumber.R68DailyRestInAdvance:
              return "9.1";
            case InfringementNumber.R66Closings:
              return "7.2";
            case InfringementNumber.R66Data:
            case InfringementNumber.R83_4:
              return "6.2";
            case InfringementNumber.WeeklyRestUnknown:
              return "11.4";
            case InfringementNumber.R70WeeklyRest:
            case InfringementNumber.R70SmallWeeklyRestInLast2:
              return "11";
            case InfringementNumber.DailyRestUnknown:
              return "11";
            case InfringementNumber.CountryA7:
              return "14b";
            case InfringementNumber.CardMissing:
              return "14b.2";
            default:
              return null;
          }
        // These six laws share one table. It differs from the AT2014 table in the cases noted
        // above and returns null for CountryA7 and CardMissing.
        case Laws.AT2013:
        case Laws.AT2015:
        case Laws.CH2015:
        case Laws.NationalCH2015:
        case Laws.AT2015K:
        case Laws.AT2013K:
          switch (number) {
            case InfringementNumber.BreakUnknown:
            case InfringementNumber.R84WarningNoActivities:
            case InfringementNumber.R84Break:
              return "8.1";
            case InfringementNumber.CountryA16:
            case InfringementNumber.CountryA19:
              return "7.1";
            case InfringementNumber.JourneyNoDailyRest:
            case InfringementNumber.JourneyDailyRestLess9:
            case InfringementNumber.R68DailyRestInAdvance:
              return "9.1";
            case InfringementNumber.R66Closings:
              return "7.2";
            case InfringementNumber.R66Data:
            case InfringementNumber.R83_4:
              return "6.2";
            case InfringementNumber.WeeklyRestUnknown:
              return "11.4";
            case InfringementNumber.R70WeeklyRest:
            case InfringementNumber.R70SmallWeeklyRestInLast2:
              return "11";
            case InfringementNumber.DailyRestUnknown:
              return "11";
            case InfringementNumber.R84Cabinet:
            case InfringementNumber.R84WarningModified:
              return "12.1bis";
            default:
              return null;
          }
        // The EU variants and the DE laws share this table, where all seven weekly-rest numbers
        // map to 8.6. The AT tables assign articles only to WeeklyRestUnknown, R70WeeklyRest and
        // R70SmallWeeklyRestInLast2, so R70Without and the others give null there.
        case Laws.EU2008:
        case Laws.EU2013:
        case Laws.EU2013K:
        case Laws.EU2014:
        case Laws.EU2014K:
        case Laws.DE2008:
        case Laws.DE2013:
        case Laws.DE2013K:
        case Laws.DE2014:
          switch (number) {
            case InfringementNumber.BreakUnknown:
            case InfringementNumber.R84WarningNoActivities:
            case InfringementNumber.R84Break:
              return "7";
            case InfringementNumber.CountryA16:
            case InfringementNumber.CountryA19:
              return "6.1";
            case InfringementNumber.R84Cabinet:
            case InfringementNumber.R84WarningModified:
              return "6.1 + 12";
            case InfringementNumber.JourneyNoDailyRest:
            case InfringementNumber.JourneyDailyRestLess9:
            case InfringementNumber.R68DailyRestInAdvance:
              return "8.2";
            case InfringementNumber.R66Closings:
              return "6.2";
            case InfringementNumber.R66Data:
              return "6.3";
            case InfringementNumber.WeeklyRestUnknown:
            case InfringementNumber.R70WeeklyRest:
            case InfringementNumber.R70Without:
            case InfringementNumber.R70SmallWeeklyRestInLast1:
            case InfringementNumber.R70SmallWeeklyRestInLast2:
            case InfringementNumber.R70BiweeklyRestAbroad:
            case InfringementNumber.R70ReducedBiweeklyRestInLast2:
              return "8.6";
            case InfringementNumber.DailyRestUnknown:
              return "8.5";
            case InfringementNumber.CountryA7:
              return "34.7 VO165";
            case InfringementNumber.CardMissing:
              return "34.1 VO165";
            default:
              return null;
          }
        // Laws.CH puts the EU article numbers in parentheses after a 1.2 prefix; for example,
        // R84Break gives "1.2 (7)" where the EU table gives "7". The two VO165 entries get 14b.1
        // and 14b.2 prefixes instead.
        case Laws.CH:
          switch (number) {
            case InfringementNumber.BreakUnknown:
            case InfringementNumber.R84WarningNoActivities:
            case InfringementNumber.R84Break:
              return "1.2 (7)";
            case InfringementNumber.CountryA16:
            case InfringementNumber.CountryA19:
              return "1.2 (6.1)";
            case InfringementNumber.R84Cabinet:
            case InfringementNumber.R84WarningModified:
              return "1.2 (12)";
            case InfringementNumber.JourneyNoDailyRest:
            case InfringementNumber.JourneyDailyRestLess9:
            case InfringementNumber.R68DailyRestInAdvance:
              return "1.2 (8.2)";
            // Only the CH table assigns an article to AD, R83Week and R83CMV; every other group
            // returns null for these numbers.
            case InfringementNumber.AD:
            case InfringementNumber.R83Week:
            case InfringementNumber.R83CMV:
              return "9";
            case InfringementNumber.R66Closings:
              return "1.2 (6.2)";
            case InfringementNumber.R66Data:
              return "1.2 (6.3)";
            case InfringementNumber.WeeklyRestUnknown:
            case InfringementNumber.R70WeeklyRest:
            case InfringementNumber.R70Without:
            case InfringementNumber.R70SmallWeeklyRestInLast1:
            case InfringementNumber.R70SmallWeeklyRestInLast2:
            case InfringementNumber.R70BiweeklyRestAbroad:
            case InfringementNumber.R70ReducedBiweeklyRestInLast2:
              return "1.2 (8.6)";
            case InfringementNumber.DailyRestUnknown:
              return "1.2 (8.5)";
            case InfringementNumber.CountryA7:
              return "14b.1 (34.7 VO165)";
            case InfringementNumber.CardMissing:
              return "14b.2 (34.1 VO165)";
            default:
              return null;
          }
        // Laws.EU shares the default branch, so it returns null for every infringement number.
        case Laws.EU:
        default:
          return null;
      }
    }

    /// <summary>
    /// Forwards the settings' TariffName and false to the four-argument TitleText overload.
    /// </summary>
    public static string TitleText(LawSettings lawSettings, InfringementNumber number) {
      return TitleText(lawSettings, number, lawSettings.TariffName, false);
    }
    #endregion

  }
}
