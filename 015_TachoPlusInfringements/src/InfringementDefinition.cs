/*
 * Prices tachograph infringements from a country tariff. A constructor loads the tariff either
 * from an XML file or from a built-in table. SetInfringementAmount finds the matching band for an
 * infringement's injury value, computes a base-plus-increment amount, and then lets a country
 * routine overwrite amount, kind and reference numbers for selected tariffs. _tarif is the shared
 * state: when it is null, GetCurrency and GetTariffName return empty strings and pricing of a
 * non-zero injury ends as failure. A separate static pass groups speeding infringements into
 * 24-hour windows so that only the first in each window keeps its fine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TachoPlus.Infringements;
using DradeVik.GlobalSetting;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Common.Infringement;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.Calendar;

namespace TachoPlus.Infringements
{
  public partial class InfringementDefinition
  {
    CommonSettings _settings;
    ProgOptions _progOptions;
    /// <summary>
    /// Loaded tariff; it is null when no tariff was loaded, and each lookup below checks for that.
    /// </summary>
    Tarif _tarif;
    /// <summary>
    /// Starts empty and is set only by the path constructor; GetTariffList and the country
    /// constructor use it to choose between the XML and code sources.
    /// </summary>
    string _path = "";
    public InfringementDefinition(CommonSettings settings)
    {
      _settings = settings;
      _progOptions = _settings.ProgOptions;
    }
    /// <summary>
    /// Chains to the settings constructor, which leaves _path at its empty default. It then loads
    /// the country's tariff from XML when a file exists at _path, otherwise from the code table.
    /// </summary>
    public InfringementDefinition(CommonSettings settings, InfringementCountry tarif)
      : this(settings)
    {
      if (XmlExist(_path))
      {
        _tarif = GetTarifbyXML(tarif);
      }
      else
      {
        _tarif = GetTarifbyCode(tarif);
      }
    }
    /// <summary>
    /// Stores only the tariff file path; _progOptions and _tarif are not set here, so GetCurrency
    /// and GetTariffName return empty strings for this instance.
    /// </summary>
    public InfringementDefinition(CommonSettings settings, string tarifFileNamePath)
    {
      _settings = settings;
      _path = tarifFileNamePath;
    }
    public string GetPath()
    {
      return _path;
    }
    /// <summary>
    /// Returns true for the twelve listed countries and false for any other value.
    /// </summary>
    public static bool CountryHasOnlyOneInfringementValue(InfringementCountry country)
    {
      switch (country)
      {
        case InfringementCountry.Denmark:
        case InfringementCountry.Sweden:
        case InfringementCountry.Norwegen:
        case InfringementCountry.Finnland:
        case InfringementCountry.Island:
        case InfringementCountry.Russland:
        case InfringementCountry.OldRussland:
        case InfringementCountry.Luxemburg:
        case InfringementCountry.Netherlands:
        case InfringementCountry.Poland:
        case InfringementCountry.Lithuania:
        case InfringementCountry.Latvia:
          return true;
        default:
          return false;
      }
    }
    /// <summary>
    /// Thin wrapper over File.Exists, so an empty or null path yields false rather than throwing.
    /// </summary>
    public static bool XmlExist(string path)
    {
      return File.Exists(path);
    }
    /// <summary>
    /// Lists tariff names from the XML file at _path when it exists, else from the built-in code
    /// list.
    /// </summary>
    public List<string> GetTariffList()
    {
      if (XmlExist(_path))
      {
        return GetTarifListbyXml();
      }

      return GetTarifListbyCode();
    }
    public String GetCurrency()
    {
      if (_tarif == null)
      {
        return "";
      }
      else
      {
        return _tarif.Currency;
      }
    }
    public String GetTariffName()
    {
      if (_tarif == null)
      {
        return "";
      }
      else
      {
        return _tarif.Name;
      }
    }
    /// <summary>
    /// Prices one infringement in two stages. First comes a generic lookup in _tarif by
    /// infringement number and injury value. Then, for Germany, Austria, Belgium, Portugal, Spain,
    /// Italy, Croatia and Sweden, a country routine replaces that result. An exception during the
    /// lookup leaves the fresh Infri in place with kind failure.
    /// </summary>
    public void SetInfringementAmount<T>(T infri) where T : InfringementBaseWithFines
    {
      Infri i = new Infri();
      try
      {
        if (infri.Number == InfringementNumber.ReturnHome) infri.Infrikind = InfringementKind.Return;
        // A zero injury value is never priced; the kind set here is carried through the empty
        // Infri below, so the amount ends up 0.
        if (infri.InjuryValue == TimeSpan.Zero)
        {
          i.Kind = InfringementKind.KindChange;
        }
        else if (_tarif == null)
        {
          i.Kind = InfringementKind.failure;
        }
        else
        {
          InfringementNumber myNumber = infri.Number;
          if (myNumber == InfringementNumber._56_3In24hoursOr66_4In24hours_1_or_mehr) myNumber = InfringementNumber.MaxWorkingTime56_3In24Hours; // anpassen KBA tarif (56,3 und 66,4 haben gleichen Tarif)
          // SingleOrDefault throws if the tariff lists the same number twice; the catch then
          // records failure.
          Infritype it = _tarif.Infri_type.SingleOrDefault(v => v.InfriNumber == (int)myNumber);
          // Numbers missing from the tariff are treated like a zero injury: KindChange, with no
          // band to price from.
          if (it == null) i.Kind = InfringementKind.KindChange;
          else if (it.Infri.Count > 1 && it.Infri.First().Kind != InfringementKind.KindChange)
          {
            // Bands are lower-exclusive and upper-inclusive, and a null maximum is open-ended. For
            // example, bands 0–60 and 60–null put 60 minutes in the first and 61 in the second.
            // Overlapping bands make SingleOrDefault throw, and no match leaves i empty.
            Infri temp_i = it.Infri.SingleOrDefault(v => (v.Infringement_min < infri.InjuryValue.TotalMinutes) && (v.Infringement_max == null || v.Infringement_max >= infri.InjuryValue.TotalMinutes));
            if (temp_i != null) i = temp_i;
          }
          else
          {
            // A single band, or a list whose first entry is KindChange, uses the first entry
            // whatever the injury value.
            i = it.Infri.First();
          }
        }
      }
      catch
      {
        i.Kind = InfringementKind.failure;
      }
      double amount = 0;
      if (i.Basis_amount != null)
      {
        amount = amount + (double)i.Basis_amount;
      }
      if (i.Increase != null)
      {
        if (i.Increase_amount != null)
        {
          // Adds one Increase_amount per started Increase step above the band minimum. With
          // minimum 60, Increase 30, Increase_amount 10 and 130 minutes, (130−60)/30 = 2.33 rounds
          // up to 3, adding 30.
          amount = amount + (Math.Ceiling((infri.InjuryValue.TotalMinutes - (double)i.Infringement_min) / (double)i.Increase) * (double)i.Increase_amount);
        }
      }
      // The generic result is written first; the country branches below replace parts or all of
      // it, and any other tariff keeps it unchanged.
      infri.InfriAmount = amount;
      infri.Infrikind = i.Kind;
      infri.TBNumber = i.TBNumber;
      if (_tarif != null)
      {
        // Germany is matched on the tariff's ToString(); the other countries compare against Name.
        if (_tarif.ToString() == TarifCatalog.Germany.ToString())
        {
          AddGermanFines(infri);
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Austria.ToString())
        {
          AddAustrianFines(infri);
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Belgium.ToString())
        {
          // Belgium's amount comes from its own calculation, and the kind is forced to Mandatory
          // whatever the tariff said.
          infri.InfriAmount = Belgium(infri);
          infri.Infrikind = InfringementKind.Mandatory;
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Portugal.ToString())
        {
          AddPortugalFines(infri);
          // Portugal, and Croatia below, fill a range in Amount; the single InfriAmount is taken
          // as its lower bound.
          infri.InfriAmount = infri.Amount.Min;
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Spain.ToString())
        {
          AddSpanishFines(infri);
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Italy.ToString())
        {
          AddItalyFines(infri);
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Croatia.ToString())
        {
          AddCroatiaFines(infri);
          infri.InfriAmount = infri.Amount.Min;
          return;
        }
      }
      if (_tarif != null)
      {
        if (_tarif.Name == TarifCatalog.Sweden.ToString())
        {
          // Infringements starting on or after the cutoff use the newer Swedish rules; earlier
          // ones keep the old scale.
          if (infri.Start >= new DateTime(2018, 3, 1))
          {
            AddSwedishFines2018(infri);
          }
          else
          {
            AddSwedishFines(infri);
          }
          infri.InfriAmount = infri.Amount.Min;
          return;
        }
      }
    }
    /// <summary>
    /// Only the two higher speed numbers are overridden, with a fixed criminal fine and no
    /// reference number; every other number keeps the generic tariff result.
    /// </summary>
    private void AddAustrianFines(InfringementBaseWithFines infri)
    {
      switch (infri.Number)
      {
        case InfringementNumber.Speed95To100PlusMargin:
          infri.InfriAmount = 300;
          infri.TBNumber = "";
          infri.Infrikind = InfringementKind.Criminal;
          return;
        case InfringementNumber.Speed100PlusMargin:
          infri.InfriAmount = 300;
          infri.TBNumber = "";
          infri.Infrikind = InfringementKind.Criminal;
          return;
      }
    }
    /// <summary>
    /// Overrides German amounts by infringement number; numbers without a case keep the generic
    /// tariff result. Hourly scales use the whole hours of the excess plus one.
    /// </summary>
    private void AddGermanFines(InfringementBaseWithFines infri)
    {
      switch (infri.Number)
      {
        case InfringementNumber.DailyWorkingTime4_1_Daily:
          infri.InfriAmount = 15;
          infri.Infrikind = InfringementKind.ToLow;
          infri.TBNumber = "F10807;F40806;F50123";
          // Thresholds are strict: an Overtime2 of exactly one hour stays at the flat 15, while
          // 2.5 hours gives 15 × (2 + 1) = 45.
          if (infri.Overtime2.TotalHours > 1)
          {
            infri.InfriAmount = 15 * ((int)infri.Overtime2.TotalHours + 1);
            infri.Infrikind = InfringementKind.Mandatory;
            infri.TBNumber = "F10808;F40807;F50124";
          }
          // Checked after the previous step, so it overrides it: 10.2 hours gives 30 × 11 = 330
          // and the criminal kind.
          if (infri.Overtime2.TotalHours > 9)
          {
            infri.InfriAmount = 30 * ((int)infri.Overtime2.TotalHours + 1);
            infri.Infrikind = InfringementKind.Criminal;
            infri.TBNumber = "F10809;F40808;F50125";
          }
          return;
        case InfringementNumber.DailyWorkingTimeWithDayLimitExceeding:
          infri.InfriAmount = 15;
          infri.Infrikind = InfringementKind.ToLow;
          infri.TBNumber = "F10806;F40804;F50122";
          if (infri.InjuryValue.TotalHours > 3)
          {
            infri.InfriAmount = 30;
            infri.Infrikind = InfringementKind.Mandatory;
            infri.TBNumber = "F10806;F40804;F50122";
          }
          if (infri.InjuryValue.TotalHours > 12)
          {
            infri.InfriAmount = 45;
            infri.Infrikind = InfringementKind.Mandatory;
            infri.TBNumber = "F10806;F40804;F50122";
          }
          // Past a full day the scale switches to whole days plus one: 30 hours is 1.25 days, so
          // 45 × 2 = 90.
          if (infri.InjuryValue.TotalHours > 24)
          {
            infri.InfriAmount = 45 * ((int)infri.InjuryValue.TotalDays + 1);
            infri.Infrikind = InfringementKind.Criminal;
            infri.TBNumber = "F10806;F40804;F50122";
          }
          return;
        case InfringementNumber.DailyWorkingTimeWithoutResting:
          infri.InfriAmount = 50 * ((int)infri.Overtime2.TotalHours + 1);
          infri.Infrikind = InfringementKind.ToLow;
          infri.TBNumber = "-;-;-";
          return;
        case InfringementNumber.BreaksWithoutRestings90_120:
          // Below 45 minutes of Overtime nothing is set here, so the generic values remain.
          if (infri.Overtime.TotalMinutes >= 45)
          {
            infri.InfriAmount = 15;
            infri.Infrikind = InfringementKind.ToLow;
            infri.TBNumber = "F10703;F40703;F50115";
          }
          return;
        case InfringementNumber.WeeklyWorkingTime6_1_Weekly:
          // For example, 4.5 hours of Overtime3 gives (4 + 1) × 30 = 150. Over nine hours the rate
          // doubles, so 9.5 hours gives 10 × 60 = 600.
          infri.InfriAmount = ((int)infri.Overtime3.TotalHours + 1) * 30;
          infri.Infrikind = InfringementKind.ToLow;
          if (infri.Overtime3.TotalHours > 9)
          {
            infri.Infrikind = InfringementKind.Mandatory;
          }
          if (infri.Overtime3.TotalHours > 9)
          {
            infri.InfriAmount = ((int)infri.Overtime3.TotalHours + 1) * 60;
            infri.Infrikind = InfringementKind.Criminal;
          }
          infri.TBNumber = "-;-;-";
          return;
        case InfringementNumber.BreaksIn6_2Hours:
          if (infri.Duration.TotalMinutes <= 10)
          {
            infri.InfriAmount = 15;
          }
          else
          {
            infri.InfriAmount = 37.5;
          }
          infri.Infrikind = InfringementKind.ToLow;
          infri.TBNumber = "-;-;-";
          return;
        case InfringementNumber.Speed90To95PlusMargin:
          infri.InfriAmount = 37.5;
          infri.TBNumber = "F63422;F63422;F63422";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed95Plus:
          infri.InfriAmount = 37.5;
          infri.TBNumber = "F63422;F63422;F63422";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed95Plus_7_5:
          infri.InfriAmount = 37.5;
          infri.TBNumber = "F96342;F63422;F63422";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed90To95PlusMarginModul:
          infri.InfriAmount = 50;
          infri.TBNumber = "-;-;-";
          infri.Infrikind = InfringementKind.Criminal;
          return;
        case InfringementNumber.Speed95To100PlusMargin:
          infri.InfriAmount = 125;
          infri.TBNumber = "F63409;F63409;F63409";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed100PlusMargin:
          infri.InfriAmount = 125;
          infri.TBNumber = "F63409;F63409;F63409";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed95To100PlusMarginModul:
          infri.InfriAmount = 50;
          infri.TBNumber = "-;-;-";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.CardInsertedToLessThan15Minutes:
        case InfringementNumber.MachineUnitDisposable15Minutes:
          // Exactly 15 minutes still counts toward the lower fine.
          if (infri.InjuryValue.TotalMinutes <= 15)
          {
            infri.InfriAmount = 15;
          }
          else
          {
            infri.InfriAmount = 30;
          }
          infri.TBNumber = "F95011;F95011;F95011";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.DriverCardSecurity:
          infri.InfriAmount = 37.5;
          infri.TBNumber = "F96342;F96342;F96342";
          infri.Infrikind = InfringementKind.ToLow;
          break;
      }
    }
    /// <summary>
    /// Only speed numbers are overridden; the default case returns and leaves the generic result.
    /// The module variants set amount 0.
    /// </summary>
    private void AddSpanishFines(InfringementBaseWithFines infri)
    {
      switch (infri.Number)
      {
        default:
          return;
        case InfringementNumber.Speed90To95PlusMargin:
          infri.InfriAmount = 301;
          infri.TBNumber = "BD03.09;BD03.09;BD03.09";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed95Plus:
          infri.InfriAmount = 301;
          infri.TBNumber = "BD03.09;BD03.09;BD03.09";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed90To95PlusMarginModul:
          infri.InfriAmount = 0;
          infri.TBNumber = "-;-;-";
          infri.Infrikind = InfringementKind.DrivingPermitted;
          return;
        case InfringementNumber.Speed95To100PlusMargin:
          infri.InfriAmount = 1001;
          infri.TBNumber = "-;-;-";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed100PlusMargin:
          infri.InfriAmount = 301;
          infri.TBNumber = "BD03.08;BD03.08;BD03.08";
          infri.Infrikind = InfringementKind.ToLow;
          return;
        case InfringementNumber.Speed95To100PlusMarginModul:
          infri.InfriAmount = 0;
          infri.TBNumber = "-;-;-";
          infri.Infrikind = InfringementKind.ToLow;
          return;
      }
    }
    /// <summary>
    /// Coordinates speeding fines within 24-hour windows so that repeated speeding counts once. In
    /// each group, the first infringement opens a window and keeps its fine as Mandatory, and each
    /// later one inside that window is zeroed and marked Coordinated. The high group and the 90–95
    /// group keep separate windows, and other numbers are not touched.
    /// </summary>
    public static void Set_coordinated_fines_and_severity_24hours(List<InfringementBaseWithFines> infringements, LawSettings law, DateTime fromDate, DateTime toDate)
    {
      // Sorts the caller's list in place, even for the tariffs that return right after; the
      // windows below are walked in the resulting order.
      infringements.Sort();
      // Es passiert ein Fehler wenn mehrere Infringements in einer Tabelle angezeigt werden. 
      // Es werden die Fines in einer falschen Reihenfolge zugeordnet
      if(law.TariffName == TarifCatalog.Italy.ToString())
      {
        return;
      }
      if (law.TariffName == TarifCatalog.Sweden.ToString())
      {
        return;
      }
      if (law.TariffName == TarifCatalog.Spain.ToString())
      {
        return;
      }
      // MinValue makes the first in-range infringement of each group always open a window.
      DateTime max_24h = DateTime.MinValue;
      DateTime max_24hmod = DateTime.MinValue;
      foreach (var infri in infringements)
      {
        // Infringements before fromDate are skipped entirely: they neither open a window nor fall
        // into one.
        if (infri.Start < fromDate)
        {
          continue;
        }
        var inriNr = infri.Number;
        if (inriNr == InfringementNumber.Speed95To100PlusMargin ||
            inriNr == InfringementNumber.Speed100PlusMargin)
        {
          #region 95 100
          // The comparison is strict. An infringement at 08:00 opens a window to 08:00 the next
          // day; one at 20:00, or exactly at 08:00 the next day, is coordinated; one at 08:01
          // opens a new window.
          if (infri.Start > max_24h)
          {
            infri.SeverityClass = InfringementSeverity.High;
            infri.Infrikind = InfringementKind.Mandatory;
            max_24h = infri.Start.AddHours(24);
            continue;
          }
          else
          {
            // Amount.Min and Amount.Max are cleared too, so the range kept for the coordinated
            // entry is also zero.
            infri.InfriAmount = 0;
            infri.Amount.Min = 0;
            infri.Amount.Max = 0;
            infri.SeverityClass = InfringementSeverity.NONE;
            infri.Infrikind = InfringementKind.Coordinated;
            continue;
          }
        #endregion 95 100

        }
        if (inriNr == InfringementNumber.Speed90To95PlusMargin ||
            inriNr == InfringementNumber.Speed95Plus ||
            inriNr == InfringementNumber.Speed95Plus_7_5) 
        {
          #region base and high
          // Same windowing as above but with its own end time, so a middle-group infringement
          // never coordinates against a high-group one.
          if (infri.Start > max_24hmod)
          {
            infri.SeverityClass = InfringementSeverity.Middle;
            infri.Infrikind = InfringementKind.Mandatory;
            max_24hmod = infri.Start.AddHours(24);
            continue;
          }
          else
          {
             infri.InfriAmount = 0;
            infri.Amount.Min = 0;
            infri.Amount.Max = 0;
             infri.SeverityClass = InfringementSeverity.NONE;
            infri.Infrikind = InfringementKind.Coordinated;
            continue;
          }
        #endregion base and high
        }
      }
    }
  }
}
