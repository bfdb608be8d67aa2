/*
 * Returns the legal wording that a report shows for an infringement, chosen in three steps. The
 * rule set in lawSettings.Law picks a branch, the language code picks a block within it, and the
 * infringement kind picks the text; for some EU kinds the German tariff name swaps in national
 * wording. Each rule set handles language in its own way: the agreement texts use German for "DEU"
 * and English otherwise, the EU texts switch on "DEU", "ENG" and "ITA", the Swiss ordinances test
 * "FRA" and "ITA" and fall back to German, and the working-time act and ASTRA texts ignore the
 * language. Results without legal wording come back as one of four markers, an empty string, "--",
 * "---" or "-", and which one a caller gets depends on the rule set as well as on the kind. The
 * method calls only itself, from the ARV2 record-sheet case with the law switched to CH_ARV1_2011,
 * and a null lawSettings throws a NullReferenceException on the first read, before any branch.
 */
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
  /// <summary>
  /// Maps an infringement kind to the legal text shown for it. The text depends on the rule set in
  /// LawSettings.Law, the report language and, for the EU rule sets, the tariff name. There is no
  /// state of its own; only the ARV2 record-sheet branch changes the LawSettings it is given, and
  /// it puts the change back.
  /// </summary>
  public static partial class InfractionTexts
  {


    /// <summary>
    /// Texts für Gesetze.
    /// </summary>
    public static string ExtededLawText(LawSettings lawSettings, InfringementNumber number, string language)
    {
      // Read once, here, so that every tariff check below compares the same value. A null
      // TariffName never equals the Germany name, so it takes the non-German branch.
      string tariffname = lawSettings.TariffName;
      // Each rule set has its own switch, and every section ends in a return, so no case falls
      // through into the next rule set. Unknown laws reach the outer default and return an empty
      // string.
      switch (lawSettings.Law)
      {
        // The international agreement and the national-country setting share one set of texts; the
        // legal wording is the same for both.
        case Laws.ECAETR:
        case Laws.NationalCountry:
          // Only the exact code "DEU" selects German. Any other value, including null, "ITA" and
          // "FRA", falls through to the English block below. This group has no Italian or French
          // texts.
          if (language == "DEU")
          {
            #region Deutsch
            // Every section returns, so when the language is "DEU" control never reaches the
            // English switch after this if-block.
            switch (number)
            {
              // "No infringement" maps to an empty string, so a report shows no legal text.
              // Callers can tell it apart from "--" and "---".
              case InfringementNumber.I0_NoInfri:
                // Every rule set except ArbZG_DE returns this empty string for I0_NoInfri. The
                // working-time act switch has no case for that kind, so under ArbZG_DE the same
                // kind reaches its default and yields "---". Code that reads an empty result as
                // "nothing to show" therefore sees two different results for I0_NoInfri, depending
                // only on the rule set.
                return "";
              // "Chip" returns "--" rather than a text, which keeps it apart from both the empty
              // "no infringement" value and the "---" used for unmapped kinds.
              case InfringementNumber.NOT_TESTED1:
                // The other rule sets handle NOT_TESTED1 differently. The EU and ASTRA branches
                // also return "--". ARV1 returns an article on operating the tachograph. ARV2
                // returns such an article in German but an empty string for "FRA" and "ITA".
                // ArbZG_DE has no case for it and returns "---".
                return "--";
              // The normal, extended and one-hour or two-hour exception variants of daily driving
              // time all cite the same paragraph. This rule set has no separate exception wording.
              case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
              case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
              case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
              case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                // The text opens with a heading line, "Lenkzeiten", then "\r\n". The texts in this
                // method separate lines with "\r\n", so a display that splits on "\n" alone keeps
                // a "\r" at the end of each line. The same heading opens the two weekly driving
                // texts further down, which quote paragraphs 2 and 3 of the same article.
                return "Lenkzeiten\r\n" +
                "1. Die Tageslenkzeit im Sinne von Artikel 1 Buchstabe s dieses Übereinkommens darf 9 Stunden nicht überschreiten." +
                "Sie darf höchstens zweimal pro Woche auf maximal 10 Stunden verlängert werden.";
              // The split-break variant uses the same text, because paragraph 2 of the quoted
              // article covers the 15 + 30 minute split. Together the two parts equal the
              // 45-minute break.
              case InfringementNumber.I4_Driving_break_after_driving_not_observed:
              case InfringementNumber.KeineOderZuwenigePause_Geteilt:
                // Quotes paragraphs 1 to 4 of the breaks article. Worked case from paragraphs 1
                // and 2: after 4.5 hours of driving the driver needs one break of 45 minutes, or
                // 15 minutes followed by 30 minutes, both placed so that paragraph 1 is kept.
                // Paragraph 3 lets waiting time on a ferry or train count as a break, and
                // paragraph 4 says no break counts as daily rest.
                return "Unterbrechungen\r\n" +
                "1. Nach einer Lenkzeit von viereinhalb Stunden muss der Fahrer eine ununterbrochene Pause von mindestens 45 Minuten einlegen, sofern er keine Ruhezeit nimmt.\r\n" +
                "2. Diese Unterbrechung im Sinne von Artikel 1 Buchstabe n dieses Übereinkommens kann durch eine Unterbrechung von 15 Minuten, gefolgt von einer Unterbrechung von mindestens 30 Minuten, ersetzt werden. Jede dieser beiden Unterbrechungen ist in die Lenkzeit oder unmittelbar danach so einzufügen, dass die Bestimmungen von Absatz 1 eingehalten werden.\r\n" +
                "3. Für die Anwendung dieses Artikels gelten die Wartezeit und die Nicht-Lenkzeit, die in einem fahrenden Fahrzeug, auf einer Fähre oder in einem Zug verbracht werden, nicht als «andere Aufgaben» im Sinne Artikel 1 Buchstabe q dieses Übereinkommens und können als «Unterbrechungen» betrachtet werden.\r\n" +
                "4. Nach diesem Artikel eingelegte Unterbrechungen dürfen nicht als tägliche Ruhezeit betrachtet werden.";
              // Daily, weekly and reduced rest shortfalls share the rest-period paragraphs 1 to 5.
              case InfringementNumber.I6_Daily_rest_insufficient:
              case InfringementNumber.I14_Week_rest_insufficient:
              case InfringementNumber.I5_Too_many_short_weekly_rests:
                // I5_Too_many_short_weekly_rests shares this text, and the only count limit the
                // text states is paragraph 5: at most three reduced daily rests between two weekly
                // rests. Worked case from paragraph 2: if 10 hours of a rest fall inside the
                // 24-hour window, the rest is at least 9 but under 11 hours, so it counts as
                // reduced and uses one of those three.
                return "Ruhezeiten\r\n" +
                "1.Der Fahrer muss tägliche und wöchentliche Ruhezeiten im Sinne von Artikel 1 Buchstaben o und p einhalten.\r\n" +
                "2.Innerhalb von vierundzwanzig Stunden nach dem Ende seiner vorangegangenen täglichen oder wöchentlichen Ruhezeit muss der Fahrer eine neue tägliche Ruhezeit genommen haben.\r\n" +
                "Beträgt der Teil der täglichen Ruhezeit, der in diesen 24 - Stunden - Zeitraum fällt, mindestens 9 Stunden, jedoch weniger als 11 Stunden, so gilt diese tägliche Ruhezeit als reduzierte tägliche Ruhezeit.\r\n" +
                "3.In Abweichung von Absatz 2 muss ein Fahrer, der Teil einer Mehrfachbesatzung eines Fahrzeugs ist, innerhalb von 30 Stunden nach dem Ende einer täglichen oder wöchentlichen Ruhezeit eine neue tägliche Ruhezeit von mindestens 9 Stunden genommen haben.\r\n" +
                "4.Eine tägliche Ruhezeit kann verlängert werden, sodass sich eine regelmässige wöchentliche Ruhezeit oder eine reduzierte wöchentliche Ruhezeit ergibt.\r\n" +
                "5.Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzierte tägliche Ruhezeiten einlegen. ";
              // The names differ from the rules: "ZweiWochen" cites the 56-hour weekly limit, and
              // "ZweiWochen2" cites the 90-hour limit over two weeks. Keep this pairing the same
              // in every language block.
              case InfringementNumber.I11_Exceeded_double_week_drive_time:
                return "Lenkzeiten\r\n" +
                "2. Die wöchentliche Lenkzeit im Sinne von Artikel 1 Buchstabe t dieses Übereinkommens darf 56 Stunden nicht überschreiten.";
              // Together with the 56-hour text above, this 90-hour limit bounds adjacent weeks.
              // Worked case: a week with 56 hours of driving leaves at most 90 − 56 = 34 hours for
              // the week before it and for the week after it. Each week is checked against 56 on
              // its own, but any pair of consecutive weeks is checked against 90.
              case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
                return "Lenkzeiten\r\n" +
                "3. Die während zwei aufeinander folgenden Wochen summierte Gesamtlenkzeit darf 90 Stunden nicht überschreiten.";
              // Both weekly-rest kinds cite paragraph 6(a) and 6(c), the rules for two consecutive
              // weeks.
              case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
              case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
                // Worked case from paragraph 6(a): a weekly rest must start by the end of six
                // 24-hour periods, that is 6 × 24 = 144 hours after the previous weekly rest
                // ended. Paragraph 6(c) sets the multi-manning weekly rest at 45 hours, reducible
                // to 24, and paragraph 9 stops one rest that spans a week boundary from counting
                // for both weeks.
                return "Ruhezeiten\r\n" +
                "1. Der Fahrer muss tägliche und wöchentliche Ruhezeiten im Sinne von Artikel 1 Buchstaben o und p einhalten.\r\n" +
                "6. a) In zwei jeweils aufeinander folgenden Wochen hat der Fahrer mindestens folgende Ruhezeiten einzuhalten:\r\n" +
                "     i) zwei regelmässige wöchentliche Ruhezeiten; oder\r\n" +
                "     ii) eine regelmässige wöchentliche Ruhezeit und eine reduzierte wöchentliche Ruhezeit von mindestens 24 Stunden. Dabei ist die Reduzierung jedoch durch eine gleichwertige und ununterbrochene Ruhezeit innerhalb der folgenden drei Wochen auszugleichen.\r\n" +
                "     Eine wöchentliche Ruhezeit muss spätestens am Ende von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit beginnen.\r\n" +
                "   c) Abweichend von Absatz 6 Buchstabe a muss jeder Fahrer, der Teil einer Mehrfachbesatzung ist, eine wöchentliche Ruhezeit von mindestens 45 Stunden nehmen. Diese Ruhezeit kann auf ein Minimum von 24 Stunden reduziert werden (reduzierte wöchentliche Ruhezeit). Jede solche Reduzierung muss jedoch durch eine gleichwertige und ununterbrochene Ruhezeit innerhalb der folgenden drei Wochen ausgeglichen werden.\r\n" +
                "Eine wöchentliche Ruhezeit muss spätestens nach Abschluss von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit beginnen.\r\n" +
                "7. Jede Ruhezeit, die als Ausgleich für eine reduzierte wöchentliche Ruhezeit eingelegt wird, ist an eine andere Ruhezeit von mindestens 9 Stunden anzuhängen.\r\n" +
                "9. Eine wöchentliche Ruhezeit, die in einer Woche beginnt und in die folgende Woche hineinreicht, kann der einen oder der anderen, nicht aber beiden Wochen zugerechnet werden.";
              // The multi-manning kind cites paragraphs 2, 3 and 5, the 30-hour window for a new
              // rest of at least 9 hours. It leaves out paragraph 4 and the two-week weekly-rest
              // rules.
              case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
                // Paragraphs 1, 2, 3 and 5 here repeat the wording of the shared rest text above.
                // The two literals are independent strings, so a wording change has to be made in
                // each of them, and in the English counterpart further down.
                return "Ruhezeiten\r\n" +
                "1.Der Fahrer muss tägliche und wöchentliche Ruhezeiten im Sinne von Artikel 1 Buchstaben o und p einhalten.\r\n" +
                "2.Innerhalb von vierundzwanzig Stunden nach dem Ende seiner vorangegangenen täglichen oder wöchentlichen Ruhezeit muss der Fahrer eine neue tägliche Ruhezeit genommen haben.\r\n" +
                "Beträgt der Teil der täglichen Ruhezeit, der in diesen 24 - Stunden - Zeitraum fällt, mindestens 9 Stunden, jedoch weniger als 11 Stunden, so gilt diese tägliche Ruhezeit als reduzierte tägliche Ruhezeit.\r\n" +
                "3.In Abweichung von Absatz 2 muss ein Fahrer, der Teil einer Mehrfachbesatzung eines Fahrzeugs ist, innerhalb von 30 Stunden nach dem Ende einer täglichen oder wöchentlichen Ruhezeit eine neue tägliche Ruhezeit von mindestens 9 Stunden genommen haben.\r\n" +
                "5.Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzierte tägliche Ruhezeiten einlegen.";
              // Postponed weekly rest, its compensation, reduced weekly rest and night driving
              // share one text. Paragraph 6(b) holds the postponement conditions, and condition iv
              // covers driving between 22:00 and 06:00.
              case InfringementNumber.Wochenruhezeit_Verschoben:
              case InfringementNumber.I16_Compensated_weekly_rest:
              case InfringementNumber.I30_Weekly_rest_insufficient:
              case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                // This text holds the 6(a), 6(c), 7 and 9 paragraphs of the two-week text above
                // and inserts 6(b), the postponement rule, between 6(a) and 6(c). Worked case from
                // 6(b): postponement allows up to twelve 24-hour periods, 12 × 24 = 288 hours,
                // against the normal six periods of 144 hours. A change to a shared paragraph has
                // to be made in both literals.
                return "Ruhezeiten\r\n" +
                "1. Der Fahrer muss tägliche und wöchentliche Ruhezeiten im Sinne von Artikel 1 Buchstaben o und p einhalten.\r\n" +
                "6. a) In zwei jeweils aufeinander folgenden Wochen hat der Fahrer mindestens folgende Ruhezeiten einzuhalten:\r\n" +
                "i) zwei regelmässige wöchentliche Ruhezeiten; oder\r\n" +
                "ii) eine regelmässige wöchentliche Ruhezeit und eine reduzierte wöchentliche Ruhezeit von mindestens 24 Stunden. Dabei ist die Reduzierung jedoch durch eine gleichwertige und ununterbrochene Ruhezeit innerhalb der folgenden drei Wochen auszugleichen.\r\n" +
                "     Eine wöchentliche Ruhezeit muss spätestens am Ende von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit beginnen.\r\n" +
                "b) Abweichend von Absatz 6 Buchstabe a darf ein Fahrer im grenzüberschreitenden Personenverkehr für eine einzelne Personentransportfahrt, nicht aber für den Linienverkehr, seine wöchentliche Ruhezeit auf bis zu zwölf 24-Stunden-Zeiträume nach dem Ende der vorangegangenen wöchentlichen Ruhezeit verschieben, sofern folgende Voraussetzungen erfüllt sind:\r\n" +
                "i) die Fahrt dauert mindestens 24 aufeinander folgende Stunden im Hoheitsgebiet\r\n" +
                "einer Vertragspartei oder eines anderen Staats als desjenigen,\r\n" +
                "in dem die Fahrt begonnen wurde; und\r\n" +
                "ii) der Fahrer bezieht nach Verschiebung der wöchentlichen Ruhezeit die\r\n" +
                "folgenden Ruhezeiten:\r\n" +
                "    a. entweder zwei regelmässige wöchentliche Ruhezeiten,\r\n" +
                "    b. oder eine regelmässige wöchentliche Ruhezeit und eine reduzierte wöchentliche Ruhezeit von mindestens 24 Stunden. Die Reduzierung ist durch eine gleichwertige und ununterbrochene Ruhezeit innerhalb der folgenden drei Wochen auszugleichen;\r\n" +
                "und\r\n" +
                "iii) das Fahrzeug wird innerhalb von vier Jahren nach Einführung des digitalen Fahrtschreibers durch das Land, in dem das Fahrzeug zugelassen ist, mit einem Kontrollgerät in Übereinstimmung mit Anlage 1B des Anhangs zu diesem Übereinkommen ausgerüstet; und\r\n" +
                "iv) das Fahrzeug wird nach dem 1. Januar 2014 bei Fahrten zwischen 22.00 Uhr und 06.00 Uhr mit einer Mehrfachbesatzung ausgestattet oder die in Artikel 7 erwähnte Lenkzeit wird auf drei Stunden verkürzt.\r\n" +
                "c) Abweichend von Absatz 6 Buchstabe a muss jeder Fahrer, der Teil einer Mehrfachbesatzung ist, eine wöchentliche Ruhezeit von mindestens 45 Stunden nehmen. Diese Ruhezeit kann auf ein Minimum von 24 Stunden reduziert werden (reduzierte wöchentliche Ruhezeit). Jede solche Reduzierung muss jedoch durch eine gleichwertige und ununterbrochene Ruhezeit innerhalb der folgenden drei Wochen ausgeglichen werden.\r\n" +
                "Eine wöchentliche Ruhezeit muss spätestens nach Abschluss von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit beginnen.\r\n" +
                "7. Jede Ruhezeit, die als Ausgleich für eine reduzierte wöchentliche Ruhezeit eingelegt wird, ist an eine andere Ruhezeit von mindestens 9 Stunden anzuhängen.\r\n" +
                "9. Eine wöchentliche Ruhezeit, die in einer Woche beginnt und in die folgende Woche hineinreicht, kann der einen oder der anderen, nicht aber beiden Wochen zugerechnet werden.";
              // In this German block the two-reduced-weekly-rests kind has its own text. In the
              // English block of this rule set it shares the postponement text instead.
              case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                // Worked case from the quoted derogation: across four consecutive weeks the driver
                // needs at least four weekly rests, at least two of them regular. With exactly
                // four rests, at most two may be reduced, and two reduced rests may follow each
                // other only when both begin outside the state of establishment and the driver's
                // home country. Unlike the other texts in this block, this one ends with a line
                // break.
                return "Ruhezeiten\r\n" +
                "1. Der Fahrer muss tägliche und wöchentliche Ruhezeiten im Sinne von Artikel 1 Buchstaben o und p einhalten.\r\n" +
                "6 a). In zwei jeweils aufeinander folgenden Wochen hat der Fahrer mindestens folgende Ruhezeiten einzuhalten:\r\n" +
                "    a) zwei regelmäßige wöchentliche Ruhezeiten oder\r\n" +
                "    b) eine regelmäßige wöchentliche Ruhezeit und eine reduzierte wöchentliche Ruhezeit von mindestens 24 Stunden.\r\n" +
                "Eine wöchentliche Ruhezeit beginnt spätestens am Ende von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit.\r\n" +
                "Abweichend von Unterabsatz 1 kann ein im grenzüberschreitenden Güterverkehr tätiger Fahrer außerhalb des Mitgliedstaats der Niederlassung zwei aufeinanderfolgende reduzierte wöchentliche Ruhezeiten einlegen, sofern der Fahrer in vier jeweils aufeinanderfolgenden Wochen mindesten vier wöchentliche Ruhezeiten einlegt, von denen mindestens zwei regelmäßige wöchentliche Ruhezeiten sein müssen.\r\n" +
                "Für die Zwecke dieses Absatzes gilt ein Fahrer als im grenzüberschreitenden Verkehr tätig, wenn der Fahrer die zwei aufeinanderfolgenden reduzierten wöchentlichen Ruhezeiten außerhalb des Mitgliedstaats der Niederlassung des Arbeitgebers und des Landes des Wohnsitzes des Fahrers beginnt\r\n\r\n" +
                "6 b).  Jede Reduzierung der wöchentlichen Ruhezeit ist durch eine gleichwertige Ruhepause auszugleichen, die ohne Unterbrechung vor dem Ende der dritten Woche nach der betreffenden Woche zu nehmen ist.\r\n" +
                "Wurden zwei reduzierte wöchentliche Ruhezeiten gemäß Absatz 6 Unterabsatz 3 nacheinander eingelegt, ist die nächste Ruhezeit — als Ausgleich für diese zwei reduzierten wöchentlichen Ruhezeiten — vor der darauffolgenden wöchentlichen Ruhezeit einzulegen.\r\n";
              // All country-symbol, card, manual-entry, operating-safety, night-work and
              // record-sheet kinds cite the record-sheet use paragraph and paragraph 5bis
              // together. The agreement text gives no narrower paragraph for them.
              case InfringementNumber.I31_Country_entry_shift_start_missing:
              case InfringementNumber.I32_Country_entry_shift_end_missing:
              case InfringementNumber.KeinLandessymbol:
              case InfringementNumber.I33_Vehicle_check_before_departure_missing:
              case InfringementNumber.I34_Manual_tachograph_entry_missing:
              case InfringementNumber.FahrerkarteNichtEingesteckt:
              case InfringementNumber.I36_Night_worktime_exceeded:
              case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
              case InfringementNumber.I55_Tachodisk_departure_time_missing:
              case InfringementNumber.I53_Tachodisk_place_departure_missing_:
              case InfringementNumber.I57_Tachodisk_licence_plate_missing:
              case InfringementNumber.I59_Tachodisk_start_km_missing:
              case InfringementNumber.I58_Tachodisk_end_km_missing:
              case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
              case InfringementNumber.I61_Tachodisk_damaged:
              case InfringementNumber.Schaublatt_Beschaedigt:
              case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
              case InfringementNumber.Schaublatt_FalscheZeit:
              case InfringementNumber.Schaublatt_KeineLeerblaetter:
              case InfringementNumber.I65_Tachodisk_not_present:
              case InfringementNumber.Schaublatt_Mehrfahrer:
              case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
              case InfringementNumber.Schaublatt_Entnommen:
              case InfringementNumber.Schaublatt_FalscheFahrerkarte:
              case InfringementNumber.I66_Custom_tachodisk_fault:
                // The returned text has two sections, the record-sheet paragraph 2 and paragraph
                // 5bis on country symbols, separated by an empty line ("\r\n\r\n"). All these
                // kinds share one string, so a report cannot tell them apart by this text; only
                // the kind itself distinguishes them.
                return "Absatz 2\r\n" +
                "a) Die Fahrer benutzen für jeden Tag, an dem sie lenken, ab dem Zeitpunkt, an dem sie das Fahrzeug übernehmen, Einlageblätter oder Fahrerkarten. Das Einlageblatt oder die Fahrerkarte wird erst nach der täglichen Arbeitszeit entfernt, es sei denn, eine Entnahme ist auf andere Weise zulässig. Kein Einlageblatt oder Fahrerkarte darf über den festgelegten Zeitraum hinaus verwendet werden.\r\n" +
                "Befindet sich an Bord eines mit einem Kontrollgerät gemäss Anlage 1B ausgestatteten Fahrzeugs mehr als ein Fahrer, so stellt jeder Fahrer sicher, dass seine Fahrerkarte in den richtigen Schlitz im Fahrtschreiber eingeschoben wird.\r\n" +
                "b) Wenn die Fahrer sich nicht im Fahrzeug aufhalten und daher nicht in der Lage sind, das in das Fahrzeug eingebaute Gerät zu betätigen, müssen die in Absatz 3 zweiter Gedankenstrich Buchstaben b, c und d genannten Zeiträume:\r\n" +
                "    i)  wenn das Fahrzeug mit einem Kontrollgerät gemäss Anlage 1 des Anhangs ausgestattet ist: von Hand, durch automatische Aufzeichnung oder auf andere Weise lesbar und ohne Beschmutzung des Einlageblatts eingetragen werden; oder\r\n" +
                "    ii) wenn das Fahrzeug mit einem Kontrollgerät gemäss Anlage 1B des Anhangs ausgestattet ist: mittels der manuellen Eingabevorrichtung des Kontrollgeräts auf der Fahrerkarte eingetragen werden;\r\n\r\n" +
                "Absastz 5bis\r\n" +
                "Der Fahrer gibt in das Kontrollgerät gemäss Anlage 1B das Symbol des Landes, in dem er seinen Arbeitstag beginnt, und das Symbol des Landes ein, in dem er seinen Arbeitstag beendet.\r\n" +
                "Die Eingaben der vorgenannten Daten werden vom Fahrer vorgenommen; sie können entweder völlig manuell oder, wenn das Kontrollgerät an ein satellitengestütztes Standortbestimmungssystem angeschlossen ist, automatisch sein.";

              // Kinds without a German text here (for example the working-time kinds) get "---".
              // That marks "no legal text mapped", as distinct from "no infringement".
              default:
                return "---";
            }
            #endregion
          }

          #region Englisch
          // Reached for every language except "DEU", including null. Each section returns, so
          // nothing flows into the ArbZG case below.
          switch (number)
          {
            // The markers for I0_NoInfri and NOT_TESTED1 match the German block above. Under this
            // rule set, the marker a report shows for these two kinds is therefore the same
            // whatever the language.
            case InfringementNumber.I0_NoInfri:
              return "";
            case InfringementNumber.NOT_TESTED1:
              return "--";
            // The same four daily-driving kinds are grouped as in the German block. The English
            // block follows each German grouping except for
            // I37_Weekly_rest_in_international_transport_insufficient. A kind added to one block's
            // case list is not added to the other's by itself; both lists have to be edited.
            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
              // The doubled spaces inside this literal are part of the stored text and appear as
              // they are in the report.
              return "Driving periods\r\n1. The daily driving time, as defined in article 1, paragraph (s), of this Agreement, shall " +
                     " not  exceed  9  hours.  It  may  be  extended  to  at most  10  hours  not  more  than  twice during the week";
            // The same pair as in the German block: the 45-minute break and its 15 + 30 minute
            // split share one text of paragraphs 1 to 4. Worked case from paragraph 2: 15 minutes
            // after two hours of driving and 30 minutes at four and a half hours together replace
            // the single 45-minute break.
            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
            case InfringementNumber.KeineOderZuwenigePause_Geteilt:
              return "Breaks\r\n" +
                "1. After a driving period of four and a half hours, a driver shall take an uninterrupted break of not less than 45 minutes, unless he begins a rest period.\r\n" +
                "2. This break, as defined in article 1, paragraph (n), of this Agreement, may be replaced by a break of at least 15 minutes followed by a break of at least 30 minutes each distributed over the driving period or immediately after this period in such a way as to comply with the provisions of paragraph 1.\r\n" +
                "3. For the purposes of this article, the waiting time and time not devoted to driving spent in a vehicle in motion, a ferryboat or a train shall not be regarded as ‘other work’, as defined in article 1, paragraph (q), of this Agreement, and will be able to be qualified as a “break”. \r\n" +
                "4. The breaks observed under this article may not be regarded as daily rest periods.";
            // The same three kinds as in the German block. Here, however, paragraph 2 ends after
            // the new daily rest and has no sentence on the 9-to-11-hour reduced rest that the
            // German text includes. Paragraphs 3 to 5 carry the same rules as the German ones.
            case InfringementNumber.I6_Daily_rest_insufficient:
            case InfringementNumber.I14_Week_rest_insufficient:
            case InfringementNumber.I5_Too_many_short_weekly_rests:
              return "Rest periods \r\n" +
                "1. A driver shall take daily and weekly rest periods as defined in article 1, paragraphs (o) and (p). \r\n" +
                "2. Within each period of 24 hours after the end of the previous daily rest period or weekly rest period, a driver shall have taken a new daily rest period.\r\n" +
                "3. By way of derogation from paragraph 2, within 30 hours of the end of a daily or weekly rest period, a driver engaged in multi-manning must have taken a new daily rest period of at least 9 hours.\r\n" +
                "4. A daily rest period may be extended to make a regular weekly rest period or a reduced weekly rest period. \r\n" +
                "5. A driver may have at most three reduced daily rest periods between any two weekly rest periods.";
            // Cites only paragraph 2 of the driving-periods article. Paragraph 1 appears in the
            // daily-driving text and paragraph 3 in the case below. Worked case: four days at 9
            // hours and two at 10 hours, the most the daily rule allows in six days, come to 36 +
            // 20 = 56 hours, exactly the weekly limit.
            case InfringementNumber.I11_Exceeded_double_week_drive_time:
              return "Driving periods\r\n" +
              "2. The weekly driving time, as defined in article 1, paragraph (t), of this Agreement, shall not exceed 56 hours.";
            // Cites paragraph 3 only. Worked case: two weeks of 45 hours each reach the 90-hour
            // ceiling exactly, even though each week stays well below the 56-hour weekly limit.
            case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
              return "Driving periods\r\n" +
              "3. The total accumulated driving time during any two consecutive weeks shall not exceed 90 hours.";
            // The same two kinds as in the German block, with paragraphs 1, 6(a), 6(c), 7 and 9.
            // Worked case from 6(c): a multi-manned driver's 45-hour weekly rest cut to 24 hours
            // leaves 45 − 24 = 21 hours to make up en bloc before the end of the third week
            // following.
            case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
              return "Rest periods \r\n" +
              "1. A driver shall take daily and weekly rest periods as defined in article 1, paragraphs (o) and (p).\r\n" +
              "6. (a) In any two consecutive weeks, a driver shall take at least: \r\n" +
              "      (i) Two regular weekly rest periods; or \r\n" +
              "      (ii) One regular weekly rest period and one reduced weekly rest period of at least 24 hours.  \r\n" +
              "      However, the reduction shall be compensated by an equivalent period of rest taken en bloc before the end of the third week following he week in question. A weekly rest period shall start no later than at the end of six 24-hour periods from the end of the previous weekly rest period. \r\n" +
              "   (c) By  way  of  derogation  from  paragraph  6  (a),  drivers  who  are  engaged  in  multi manning  shall  take  each  week  a  regular  weekly  rest period  of  at  least  45  hours.  This period  may  be  reduced  to  a  minimum  of  24  hours  (reduced  weekly  rest  period). However, each reduction shall be compensated by an equivalent period of rest taken en bloc before the end of the third week following the week in question.  A weekly rest period shall start no later than at the end of six 24-hour periods from the end of the previous weekly rest period. \r\n" +
              "7. Any  rest  taken  as  compensation  for  a  reduced  weekly  rest  period  shall  be attached to another rest period of at least 9 hours. \r\n" +
              "9. A weekly rest period that falls in two weeks may be counted in either week, but not in both.";
            // Unlike the shared English rest text above, paragraph 2 here keeps the sentence that
            // makes a rest of 9 to under 11 hours within the window a reduced daily rest. Worked
            // case from paragraph 3: in multi-manning a new 9-hour rest must be complete within 30
            // hours, so it must begin no later than 30 − 9 = 21 hours after the previous rest
            // ended.
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
              return "Rest periods \r\n" +
                "1. A  driver  shall  take  daily  and  weekly  rest  periods  as  defined  in  article  1, paragraphs (o) and (p).\r\n" +
                "2. Within each period of 24 hours after the end of the previous daily rest period or weekly rest period, a driver shall have taken a new daily rest period. If  the  portion  of  the  daily  rest  period  which  falls  within  that  24-hour  period  is  at least 9 hours  but  less  than  11  hours,  then  the  daily  rest  period  in  question  shall  be regarded as a reduced daily rest period.\r\n" +
                "3. By way of derogation from paragraph 2, within 30 hours of the end of a daily or weekly rest period, a driver engaged in multi-manning must have taken a new daily rest period of at least 9 hours.\r\n" +
                "5. A  driver  may  have  at  most  three  reduced  daily  rest  periods  between  any  two weekly rest periods.";
            // The English postponement text quotes 6(a), (b), (c) and 7 and stops there; unlike
            // the German block, it has no paragraph 9. Worked case from (b)(iv): a drive between
            // 22:00 and 06:00 needs multi-manning, or a driving period cut to three hours.
            case InfringementNumber.Wochenruhezeit_Verschoben:
            case InfringementNumber.I16_Compensated_weekly_rest:
            case InfringementNumber.I30_Weekly_rest_insufficient:
            // Unlike the German block above, the two-reduced-weekly-rests kind shares the
            // postponement text here.
            case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
            case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
              return "Rest periods \r\n" +
                "1. A  driver  shall  take  daily  and  weekly  rest  periods  as  defined  in  article  1, paragraphs (o) and (p).\r\n" +
                "6. (a) In any two consecutive weeks, a driver shall take at least: \r\n" +
                "      (i) Two regular weekly rest periods; or \r\n" +
                "      (ii) One regular weekly rest period and one reduced weekly rest period of at least 24 hours.  \r\n" +
                "      However, the reduction shall be compensated by an equivalent period of rest taken en bloc before the end of the third week following he week in question. A weekly rest period shall start no later than at the end of six 24-hour periods from the end of the previous weekly rest period. \r\n" +
                "    (b) By way of derogation from paragraph 6 (a), a driver engaged in a single service of  international  carriage  of  passengers,  other  than  a  regular  service,  may  postpone  the weekly  rest  period  for  up  to  twelve  consecutive  24-hour  periods  following  a  previous regular weekly rest period, provided that:\r\n" +
                "      (i) the service lasts at least 24 consecutive hours  in a Contracting Party or a third country other than the one in which the service started, and \r\n" +
                "      (ii) the driver takes after the use of the derogation: \r\n" +
                "          a. either two regular weekly rest periods, or \r\n" +
                "          b. one regular weekly rest period and one reduced weekly rest period of  at  least  24  hours.  However,  the  reduction  shall be  compensated  by  an equivalent  period  of  rest  taken en  bloc  before  the  end  of  the  third  week following the end of the derogation period, and\r\n" +
                "      (iii) four  years  after  the  country  of  registration  has  implemented  the  digital tachograph, the vehicle is equipped with recording equipment in accordance with the requirements of Appendix 1B of the Annex, and\r\n" +
                "      (iv) after 1 January 2014, in case of  driving  during the period from 22:00 to 06:00, the vehicle is multi-manned or the driving period referred to in Article 7 is reduced to three hours. \r\n" +
                "    (c) By way of derogation from paragraph 6 (a), drivers who are engaged in multi manning shall take each week a regular weekly rest period of at least 45 hours. This period may be reduced to a minimum of 24 hours (reduced weekly rest period). However, each reduction shall be compensated by an equivalent period of rest taken en bloc before the end of the third week following the week in question.  A weekly rest period shall start no later than at the end of six 24-hour periods from the end of the previous weekly rest period. \r\n" +
                "7. Any  rest  taken  as  compensation  for  a  reduced  weekly  rest  period  shall  be attached to another rest period of at least 9 hours.";
            // The same record-sheet and entry kinds as the German list above. Schaublatt_Plombe,
            // I43_Missing_Border_Crossing_Place_Entry, I62_Tachograph_not_used_for_work_and_pause
            // and I47_Ferry_symbol_entered_too_late are absent from both lists, so under this rule
            // set they return "---" in either language.
            case InfringementNumber.I31_Country_entry_shift_start_missing:
            case InfringementNumber.I32_Country_entry_shift_end_missing:
            case InfringementNumber.KeinLandessymbol:
            case InfringementNumber.I33_Vehicle_check_before_departure_missing:
            case InfringementNumber.I34_Manual_tachograph_entry_missing:
            case InfringementNumber.FahrerkarteNichtEingesteckt:
            case InfringementNumber.I36_Night_worktime_exceeded:
            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
            case InfringementNumber.I55_Tachodisk_departure_time_missing:
            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
            case InfringementNumber.I59_Tachodisk_start_km_missing:
            case InfringementNumber.I58_Tachodisk_end_km_missing:
            case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
            case InfringementNumber.I61_Tachodisk_damaged:
            case InfringementNumber.Schaublatt_Beschaedigt:
            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
            case InfringementNumber.Schaublatt_FalscheZeit:
            case InfringementNumber.Schaublatt_KeineLeerblaetter:
            case InfringementNumber.I65_Tachodisk_not_present:
            case InfringementNumber.Schaublatt_Mehrfahrer:
            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
            case InfringementNumber.Schaublatt_Entnommen:
            case InfringementNumber.Schaublatt_FalscheFahrerkarte:
            case InfringementNumber.I66_Custom_tachodisk_fault:
              // Two sections, paragraph 2 and paragraph 5bis, separated by a single line break
              // rather than the empty line used in the German version. The text covers record
              // sheets and driver cards, manual entries and country symbols, so one string serves
              // the whole group.
              return "Paragraph 2.\r\n" +
              "(a) Drivers shall use the record sheets or driver card every day on which they are driving, starting from the moment they take over the vehicle. The record sheet or driver card shall not be withdrawn before the end of the daily working period unless its withdrawal is otherwise authorized. No record sheet or driver card may be used to cover a period longer than that for which it is intended. When there is more than one driver on board a vehicle fitted with a control device in conformity with Appendix 1B, each driver shall ensure that his driver card is inserted in the correct slot in the tachograph. \r\n" +
              "(b) When,  as  a  result  of  being  away  from  the  vehicle,  a  driver  is  unable  to  use  the control device fitted to the vehicle, the periods of time indicated in paragraph 3, second indent, (b), (c) and (d), below shall: \r\n" +
              "    (i)  If the vehicle is fitted with a control device in conformity with Appendix 1,  be  entered  on  the  record  sheet,  either  manually,  by  automatic  recording  or other means, legibly and without dirtying the sheet; or \r\n" +
              "    (ii) If the vehicle is fitted with a control device in conformity with Appendix 1B, be entered on the driver card using the manual entry facility provided in the recording equipment.\r\n" +
              "Paragraph 5bis\r\n" +
              "The driver shall enter in the control device in conformity with Appendix 1B the symbols of the countries in which he begins and ends his daily work period.\r\n" +
              "The  above  data entries shall  be activated  by  the  driver, and  may  be  entirely  manual  or automatic if the control device is linked to a satellite tracking system.";
            // Unmapped kinds return "---", matching the German block.
            default:
              return "---";
          }
          #endregion

        // The working-time act texts exist only in German, so the language argument is ignored for
        // this rule set.
        case Laws.ArbZG_DE:
          // Only the working-time kinds below are mapped. Every other kind reaches the default,
          // I0_NoInfri and NOT_TESTED1 included.
          switch (number)
          {
            // The average-working-time kind is grouped with the break kinds here, so it shows the
            // break paragraph and not an averaging rule.
            case InfringementNumber.I8_Too_much_work_without_pause:
            case InfringementNumber.I17_Work_pause_30_min_incomplete:
            case InfringementNumber.I18_Work_pause_45_min_incomplete:
            case InfringementNumber.I27_Week_average_exceeded:
              // Worked case from the quoted rule: 9.5 hours of work need 45 minutes of breaks in
              // total, which may be three parts of 15 minutes; 7 hours need 30 minutes, for
              // example two parts of 15. In either case no stretch longer than 6 hours may pass
              // without a break.
              return "Ruhepausen\r\n" +
                "Die Arbeit ist durch im voraus feststehende Ruhepausen von mindestens 30 Minuten bei einer Arbeitszeit von mehr als sechs bis zu neun Stunden und 45 Minuten bei einer Arbeitszeit von mehr als neun Stunden insgesamt zu unterbrechen. \r\n" +
                "Die Ruhepausen nach Satz 1 können in Zeitabschnitte von jeweils mindestens 15 Minuten aufgeteilt werden.\r\n" +
                "Länger als sechs Stunden hintereinander dürfen Arbeitnehmer nicht ohne Ruhepause beschäftigt werden.";
            // Weekly and daily working-time kinds both cite the 8-hour daily limit, which may be
            // extended to 10 hours. The extension holds only if the average stays at 8 hours over
            // 6 months or 24 weeks.
            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
            case InfringementNumber.I19_Work_time_in_day_exceeded:
              // Worked case from the quoted text: five 10-hour working days in one week are
              // allowed only if other days bring the average over six calendar months or 24 weeks
              // back to 8 hours per working day.
              return "Die werktägliche Arbeitszeit der Arbeitnehmer darf acht Stunden nicht überschreiten.\r\n" +
                "Sie kann auf bis zu zehn Stunden nur verlängert werden, wenn innerhalb von sechs Kalendermonaten oder innerhalb von 24 Wochen im Durchschnitt acht Stunden werktäglich nicht überschritten werden.";
            // This cites the 11-hour minimum rest. The quoted exception allows up to 1 hour less
            // in listed sectors, balanced by raising another rest to at least 12 hours.
            case InfringementNumber.KeineOderNichtGenuegend_taegige_Ruhezeit:
              return "Ruhezeit\r\n" +
                "(1) Die Arbeitnehmer müssen nach Beendigung der täglichen Arbeitszeit eine ununterbrochene Ruhezeit von mindestens elf Stunden haben.\r\n" +
                "(2) Die Dauer der Ruhezeit des Absatzes 1 kann in Krankenhäusern und anderen Einrichtungen zur Behandlung, Pflege und Betreuung von Personen, (...) in Verkehrsbetrieben, (...) sowie in der Landwirtschaft und in der Tierhaltung um bis zu eine Stunde verkürzt werden, wenn jede Verkürzung der Ruhezeit innerhalb eines Kalendermonats oder innerhalb von vier Wochen durch Verlängerung einer anderen Ruhezeit auf mindestens zwölf Stunden ausgeglichen wird.";
            // Kinds not mapped for this act return "---", including all driving-time kinds.
            default:
              return "---";
          }

        // All EU country variants share one set of texts. Within them, country-specific wording is
        // chosen only by the tariff name, never by the law value.
        case Laws.EU_561_2006:
        case Laws.FPVOiVEU561_DE:
        case Laws.EU561_Austria:
        case Laws.EU561_Italy:
        case Laws.EU561_France:
        case Laws.EU561_Netherlands:
        case Laws.EU561_Belgium:
        case Laws.EU561_Luxembourg:
          // Only "DEU", "ENG" and "ITA" have text here. Any other code, including "FRA" and null,
          // reaches the default and returns an empty string, not "---".
          switch (language)
          {
            // Each inner switch returns from every section, so the #endregion markers sit after
            // code that cannot be reached and no case falls into the next language.
            case "DEU":
              #region Deutsch
              // German EU block. The three language blocks use the same kind groupings in most
              // places, but their case lists differ. English and Italian have no
              // I19_Work_time_in_day_exceeded, Italian has no I47_Ferry_symbol_entered_too_late or
              // I43_Missing_Border_Crossing_Place_Entry, and only this block maps
              // I28_Drive_pauses_insufficient and I29_Drive_pause_insufficient. A kind missing
              // from a block returns "---" for that language.
              switch (number)
              {
                // These two markers match the agreement blocks and are the same in all three EU
                // language blocks. No tariff check applies to them.
                case InfringementNumber.I0_NoInfri:
                  return "";
                case InfringementNumber.NOT_TESTED1:
                  return "--";
                // Every daily-driving variant, including the Art. 12 one-hour and two-hour
                // exceptions, gets one combined text in German and English. The Italian block
                // splits them in two.
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                  // Worked case from the quoted Art. 12 paragraph (3): with a 30-minute break
                  // taken just before, the 9-hour daily limit may be exceeded by up to two hours,
                  // to 11 hours, to reach the operational centre or home for a regular weekly
                  // rest. Paragraph (4) asks for the reason to be noted by hand, and paragraph (5)
                  // requires the extra time to be made up by the end of the third following week.
                  return "Die tägliche Lenkzeit darf 9 Stunden nicht überschreiten.\r\n" +
                    "Die tägliche Lenkzeit darf jedoch höchstens zweimal in der Woche auf höchstens 10 Stunden verlängert werden.\r\n" +
                    "(Art. 12:) (2) Sofern die Sicherheit im Straßenverkehr nicht gefährdet wird, kann der Fahrer unter außergewöhnlichen Umständen auch von Artikel 6 Absätze 1 und 2 und von Artikel 8 Absatz 2 abweichen, indem er die tägliche und die wöchentliche Lenkzeit um bis zu eine Stunde überschreitet, um die Betriebsstätte des Arbeitgebers oder den Wohnsitz des Fahrers zu erreichen, um eine wöchentliche Ruhezeit einzulegen.\r\n" +
                    "(3) Unter den gleichen Bedingungen kann der Fahrer die tägliche und die wöchentliche Lenkzeit um bis zu zwei Stunden überschreiten, sofern eine ununterbrochene Fahrtunterbrechung von 30 Minuten eingelegt wurde, die der zusätzlichen Lenkzeit zur Erreichung der Betriebsstätte des Arbeitgebers oder des Wohnsitzes des Fahrers, um dort eine regelmäßige wöchentliche Ruhezeit einzulegen, unmittelbar vorausgeht.\r\n" +
                    "(4) Der Fahrer hat Art und Grund dieser Abweichung spätestens bei Erreichen des Bestimmungsorts oder des geeigneten Halteplatzes handschriftlich auf dem Schaublatt des Kontrollgeräts, einem Ausdruck aus dem Kontrollgerät oder im Arbeitszeitplan zu vermerken.\r\n" +
                    "(5) Jede Lenkzeitverlängerung wird durch eine gleichwertige Ruhepause ausgeglichen, die zusammen mit einer beliebigen Ruhezeit ohne Unterbrechung bis zum Ende der dritten Woche nach der betreffenden Woche genommen werden muss.";
                // The same pair as in the agreement texts, without paragraph numbers. Worked case
                // from the second sentence: a 15-minute break followed later by a 30-minute break,
                // both placed so that the first rule is kept, replaces the single 45-minute break.
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                case InfringementNumber.KeineOderZuwenigePause_Geteilt:
                  return "Nach einer Lenkdauer von viereinhalb Stunden hat ein Fahrer eine ununterbrochene Fahrtunterbrechung von wenigstens 45 Minuten einzulegen, sofern er keine Ruhezeit einlegt.\r\n" +
                    "Diese Unterbrechung kann durch eine Unterbrechung von mindestens 15 Minuten, gefolgt von einer Unterbrechung von mindestens 30 Minuten, ersetzt werden, die in die Lenkzeit so einzufügen sind, dass die Bestimmungen des Absatzes 1 eingehalten werden.";
                // The EU text numbers the rest paragraphs (1) to (4), where the agreement uses 1
                // to 5, and has no multi-manning paragraph; that rule appears only in the text for
                // KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos below. Worked case from (4):
                // a fourth reduced daily rest between two weekly rests exceeds the limit of three.
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.I14_Week_rest_insufficient:
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                  return "(1) Der Fahrer muss tägliche und wöchentliche Ruhezeiten einhalten." +
                    "\r\n(2) Innerhalb von 24 Stunden nach dem Ende der vorangegangenen täglichen oder wöchentlichen Ruhezeit muss der Fahrer eine neue tägliche Ruhezeit genommen haben." +
                    "\r\nBeträgt der Teil der täglichen Ruhezeit, die in den 24 - Stunden - Zeitraum fällt, mindestens 9 Stunden, jedoch weniger als 11 Stunden, so ist die fragliche tägliche Ruhezeit als reduzierte tägliche Ruhezeit anzusehen.\r\n(3) Eine tägliche Ruhezeit kann verlängert werden, so dass sich eine regelmäßige wöchentliche Ruhezeit oder eine reduzierte wöchentliche Ruhezeit ergibt.\r\n(4) Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzierte tägliche Ruhezeiten einlegen.";
                // For the German tariff the text cites the working-time act §4 and the fine
                // provision §22. Every other tariff gets the directive article on breaks. The
                // comparison is an exact, case-sensitive string match against the enum name.
                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: §4 on rest breaks, followed by §22 item 2, which
                    // makes it an offence for an employer not to grant those breaks. Worked case
                    // from §4: 6.5 hours of work need 30 minutes in total, for example two parts
                    // of 15 minutes.
                    return "§ 4 Ruhepausen\r\n" +
                    "Die Arbeit ist durch im voraus feststehende Ruhepausen von mindestens 30 Minuten bei einer Arbeitszeit von mehr als sechs bis zu neun Stunden und 45 Minuten bei einer Arbeitszeit von mehr als neun Stunden insgesamt zu unterbrechen. " +
                    "\r\nDie Ruhepausen nach Satz 1 können in Zeitabschnitte von jeweils mindestens 15 Minuten aufgeteilt werden. Länger als sechs Stunden hintereinander dürfen Arbeitnehmer nicht ohne Ruhepause beschäftigt werden." +
                    "\r\n\r\n§ 22 Bußgeldvorschriften\r\n" +
                    "(1) Ordnungswidrig handelt, wer als Arbeitgeber vorsätzlich oder fahrlässig" +
                    "\r\n2. entgegen § 4 Ruhepausen nicht, nicht mit der vorgeschriebenen Mindestdauer oder nicht rechtzeitig gewährt.";
                  }
                  else
                  {
                    // Non-German tariffs get the directive wording, which names a regulation and
                    // the agreement as the protection level it builds on. Worked case: 10 hours of
                    // work need at least 45 minutes of breaks, for example three periods of 15
                    // minutes, and no stretch over 6 hours may be worked without one.
                    return "Ruhepausen\r\n" +
                    "(1) Unbeschadet des Schutzes, der durch die Verordnung (EWG)Nr. 3820 / 85 oder ansonsten durch das AETR - Übereinkommen gewährleistet wird," +
                    " treffen die Mitgliedstaaten die erforderlichen Maßnahmen, damit Personen, die Fahrtätigkeiten im Bereich des Straßentransports ausüben," +
                    " unbeschadet der Bestimmungen von Artikel 2 Absatz 1 auf keinen Fall länger als sechs Stunden hintereinander ohne Ruhepausen arbeiten." +
                    "\r\nDie Arbeit ist durch eine Ruhepause von mindestens 30 Minuten bei einer Gesamtarbeitszeit von sechs bis neun Stunden" +
                    " und von mindestens 45 Minuten bei einer Gesamtarbeitszeit von mehr als neun Stunden zu unterbrechen.\r\n(2) Die Ruhepausen können in Pausen " +
                    "von einer Mindestdauer von je 15 Minuten aufgeteilt werden.";
                  }
                // "ZweiWochen" cites the 56-hour weekly limit and "ZweiWochen2" the 90-hour
                // two-week limit. Both add paragraph 4, so driving in third countries is counted
                // too.
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                  // Cites paragraphs 2 and 4. The 56-hour week is tied to the directive's weekly
                  // working-time maximum as well, so a week may stay under 56 hours of driving and
                  // still conflict with the working-time rule.
                  return "2) Die wöchentliche Lenkzeit darf 56 Stunden nicht überschreiten und nicht dazu führen, dass die in der Richtlinie 2002/15/EG festgelegte wöchentliche Höchstarbeitszeit überschritten wird." +
                    "\r\n(4) Die tägliche und die wöchentliche Lenkzeit umfassen alle Lenkzeiten im Gebiet der Gemeinschaft oder im Hoheitsgebiet von Drittstaaten.";
                case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
                  // Worked case from paragraph (3): 50 hours of driving in one week leaves at most
                  // 40 hours in either adjacent week, since 50 + 40 = 90.
                  return "(3) Die summierte Gesamtlenkzeit während zweier aufeinander folgender Wochen darf 90 Stunden nicht überschreiten." +
                    "\r\n(4) Die tägliche und die wöchentliche Lenkzeit umfassen alle Lenkzeiten im Gebiet der Gemeinschaft oder im Hoheitsgebiet von Drittstaaten.";
                // For the German tariff, weekly and daily working-time kinds both cite the 8-hour
                // daily rule and §22. For other tariffs they cite the 48-hour average, with a
                // maximum of 60 hours over 4 months.
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                case InfringementNumber.I19_Work_time_in_day_exceeded:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: §3 on the 8-hour working day, followed by §22 item 1,
                    // the employer offence for exceeding working-time limits. Worked case: a
                    // 10-hour working day is covered only if the average over six calendar months
                    // or 24 weeks stays at 8 hours.
                    return "§3\r\n" +
                    "Die werktägliche Arbeitszeit der Arbeitnehmer darf acht Stunden nicht überschreiten. " +
                    "Sie kann auf bis zu zehn Stunden nur verlängert werden, wenn innerhalb von sechs Kalendermonaten oder innerhalb von 24 Wochen im Durchschnitt acht Stunden werktäglich nicht überschritten werden.\r\n" +
                    "§ 22 Bußgeldvorschriften\r\n" +
                    "(1) Ordnungswidrig handelt, wer als Arbeitgeber vorsätzlich oder fahrlässig" +
                    "\r\n1. entgegen §§ 3, 6 Abs. 2 oder § 21a Abs. 4, jeweils auch in Verbindung mit § 11 Abs. 2, einen Arbeitnehmer über die Grenzen der Arbeitszeit hinaus beschäftigt,";
                  }
                  else
                  {
                    // Worked case from the quoted article: a 60-hour week is allowed if the weeks
                    // around it keep the four-month average at 48 hours. For example, 60 hours one
                    // week and 36 hours the next average (60 + 36) / 2 = 48.
                    return "Wöchentliche Höchstarbeitszeit\r\n" +
                    "Die Mitgliedstaaten treffen die erforderlichen Maßnahmen, damit Folgendes gewährleistet ist:\r\n" +
                    "a) Die durchschnittliche wöchentliche Arbeitszeit darf 48 Stunden nicht überschreiten." +
                    "\r\nDie wöchentliche Höchstarbeitszeit kann bis zu 60 Stunden betragen, sofern der Wochendurchschnitt in einem Zeitraum von vier Monaten 48 Stunden nicht übersteigt." +
                    "\r\nArtikel 6 Absatz 1 Unterabsätze 4 und 5 der Verordnung (EWG)Nr. 3820 / 85 oder erforderlichenfalls Artikel 6 Absatz 1 Unterabsatz 4 des AETR - Übereinkommens haben Vorrang vor den Bestimmungen dieser Richtlinie, sofern die betroffenen Fahrer eine durchschnittliche Arbeitszeit von 48 Stunden pro Woche in einem Zeitraum von vier Monaten nicht überschreiten.";
                  }
                // Two-reduced-weekly-rests shares this text, because paragraph 6 here includes the
                // subparagraph on two consecutive reduced rests in international goods transport.
                case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
                case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
                case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                  // Three kinds share this text, and the English block groups them the same way.
                  // Paragraph (6) asks for two regular rests, or one regular and one reduced of at
                  // least 24 hours, in any two consecutive weeks. The derogation allows two
                  // consecutive reduced rests only outside the state of establishment and only
                  // with four weekly rests, two of them regular, in any four consecutive weeks.
                  return "(1) Der Fahrer muss tägliche und wöchentliche Ruhezeiten einhalten." +
                    "\r\n(6) In zwei jeweils aufeinander folgenden Wochen hat der Fahrer mindestens folgende Ruhezeiten einzuhalten:" +
                    "\r\n— zwei regelmäßige wöchentliche Ruhezeiten oder" +
                    "\r\n— eine regelmäßige wöchentliche Ruhezeit und eine reduzierte wöchentliche Ruhezeit von mindestens 24 Stunden. Dabei wird jedoch die Reduzierung durch eine gleichwertige Ruhepause ausgeglichen, die ohne Unterbrechung vor dem Ende der dritten Woche nach der betreffenden Woche genommen werden muss." +
                    "\r\nEine wöchentliche Ruhezeit beginnt spätestens am Ende von sechs 24- Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit." +
                    "\r\nAbweichend von Unterabsatz 1 kann ein im grenzüberschreitenden Güterverkehr tätiger Fahrer außerhalb des Mitgliedstaats der Niederlassung zwei aufeinanderfolgende reduzierte wöchentliche Ruhezeiten einlegen, sofern der Fahrer in vier jeweils aufeinanderfolgenden Wochen mindesten vier wöchentliche Ruhezeiten einlegt, von denen mindestens zwei regelmäßige wöchentliche Ruhezeiten sein müssen." +
                    "\r\nFür die Zwecke dieses Absatzes gilt ein Fahrer als im grenzüberschreitenden Verkehr tätig, wenn der Fahrer die zwei aufeinanderfolgenden reduzierten wöchentlichen Ruhezeiten außerhalb des Mitgliedstaats der Niederlassung des Arbeitgebers und des Landes des Wohnsitzes des Fahrers beginnt.";
                case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
                  // The EU text numbers the multi-manning rule (5), where the agreement uses 3,
                  // and quotes (2) without the reduced-rest sentence. Worked case: a single driver
                  // must have a new daily rest within 24 hours, a driver in multi-manning within
                  // 30, so multi-manning gives 30 − 24 = 6 more hours.
                  return "(1) Der Fahrer muss tägliche und wöchentliche Ruhezeiten einhalten." +
                    "\r\n(2) Innerhalb von 24 Stunden nach dem Ende der vorangegangenen täglichen oder wöchentlichen Ruhezeit muss der Fahrer eine neue tägliche Ruhezeit genommen haben.\r\n(5) Abweichend von Absatz 2 muss ein im Mehrfahrerbetrieb eingesetzter Fahrer innerhalb von 30 Stunden nach dem Ende einer täglichen oder wöchentlichen Ruhezeit eine neue tägliche Ruhezeit von mindestens 9 Stunden genommen haben.";
                // The German-tariff branch only adds the preamble linking rest to EU and agreement
                // rules. After that it repeats the same paragraphs 1 to 4 as the other branch.
                case InfringementNumber.KeineOderNichtGenuegend_taegige_Ruhezeit:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    return "Die Ruhezeiten bestimmen sich nach den Vorschriften der Europäischen Gemeinschaften für Kraftfahrer und Beifahrer sowie nach dem AETR. " +
                    "\r\nDies gilt auch für Auszubildende und Praktikanten." +
                    "\r\n(1) Der Fahrer muss tägliche und wöchentliche Ruhezeiten einhalten." +
                    "\r\n(2) Innerhalb von 24 Stunden nach dem Ende der vorangegangenen täglichen oder wöchentlichen Ruhezeit muss der Fahrer eine neue tägliche Ruhezeit genommen haben." +
                    "\r\nBeträgt der Teil der täglichen Ruhezeit, die in den 24 - Stunden - Zeitraum fällt, mindestens 9 Stunden, jedoch weniger als 11 Stunden, so ist die fragliche tägliche Ruhezeit als reduzierte tägliche Ruhezeit anzusehen.\r\n(3) Eine tägliche Ruhezeit kann verlängert werden, so dass sich eine regelmäßige wöchentliche Ruhezeit oder eine reduzierte wöchentliche Ruhezeit ergibt.\r\n(4) Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzierte tägliche Ruhezeiten einlegen.";
                  }
                  else
                  {
                    return "(1) Der Fahrer muss tägliche und wöchentliche Ruhezeiten einhalten." +
                    "\r\n(2) Innerhalb von 24 Stunden nach dem Ende der vorangegangenen täglichen oder wöchentlichen Ruhezeit muss der Fahrer eine neue tägliche Ruhezeit genommen haben." +
                    "\r\nBeträgt der Teil der täglichen Ruhezeit, die in den 24 - Stunden - Zeitraum fällt, mindestens 9 Stunden, jedoch weniger als 11 Stunden, so ist die fragliche tägliche Ruhezeit als reduzierte tägliche Ruhezeit anzusehen.\r\n(3) Eine tägliche Ruhezeit kann verlängert werden, so dass sich eine regelmäßige wöchentliche Ruhezeit oder eine reduzierte wöchentliche Ruhezeit ergibt.\r\n(4) Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzierte tägliche Ruhezeiten einlegen.";
                  }
                // Night driving is grouped with postponed weekly rest. Condition d) of paragraph
                // 6a is the 22:00 to 06:00 rule with a three-hour driving limit.
                case InfringementNumber.Wochenruhezeit_Verschoben:
                case InfringementNumber.I16_Compensated_weekly_rest:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                  // Worked case from (6a): postponement allows up to 12 consecutive 24-hour
                  // periods, 288 hours, after a regular weekly rest, against six periods, 144
                  // hours, under paragraph (6). The text then quotes (7), which attaches
                  // compensating rest to another rest of at least 9 hours, and (9), which counts a
                  // rest spanning two weeks in only one of them.
                  return "(6a) Abweichend von Absatz 6 darf ein Fahrer, der für einen einzelnen Gelegenheitsdienst im grenzüberschreitenden Personenverkehr im Sinne der Verordnung (EG)Nr. 1073 / 2009 des Europäischen Parlaments und des Rates vom 21.Oktober 2009 über gemeinsame Regeln für den Zugang zum Markt des grenzüberschreitenden Personenkraftverkehrs(1) eingesetzt wird, die wöchentliche Ruhezeit auf bis zu 12 aufeinander folgende 24 - Stunden - Zeiträume nach einer vorhergehenden regelmäßigen wöchentlichen Ruhezeit unter folgenden Voraussetzungen verschieben:" +
                    "\r\n    a) der Dienst dauert mindestens 24 aufeinander folgende Stunden in einem anderen Mitgliedstaat oder unter diese Verordnung fallenden Drittstaat als demjenigen, in dem jeweils der Dienst begonnen wurde;" +
                    "\r\n    b) nach der Inanspruchnahme der Ausnahmeregelung nimmt der Fahrer" +
                    "\r\n        i) entweder zwei regelmäßige wöchentliche Ruhezeiten oder" +
                    "\r\n        ii) eine regelmäßige wöchentliche Ruhezeit und eine reduzierte wöchentliche Ruhezeit von mindestens 24 Stunden.Dabei wird jedoch die Reduzierung durch eine gleichwertige Ruhepause ausgeglichen, die ohne Unterbrechung vor dem Ende der dritten Woche nach dem Ende des Ausnahmezeitraums genommen werden muss;" +
                    "\r\n    c) ab dem 1.Januar 2014 ist das Fahrzeug mit einem Kontrollgerät entsprechend den Anforderungen des Anhangs IB der Verordnung (EWG)Nr. 3821 / 85 ausgestattet und" +
                    "\r\n    d) ab dem 1. Januar 2014, sofern das Fahrzeug bei Fahrten während des Zeitraums von 22.00 Uhr bis 6.00 Uhr mit mehreren Fahrern besetzt ist oder die Lenkdauer nach Artikel 7 auf drei Stunden vermindert wird." +
                    "\r\n(7) Jede Ruhepause, die als Ausgleich für eine reduzierte wöchentliche Ruhezeit eingelegt wird, ist an eine andere Ruhezeit von mindestens 9 Stunden anzuhängen." +
                    "\r\n(9) Eine wöchentliche Ruhezeit, die in zwei Wochen fällt, kann für eine der beiden Wochen gezählt werden, nicht aber für beide.";
                // For the German tariff the text combines the national 8-hour and 10-hour rule
                // with the directive's 48-hour and 60-hour rule. For other tariffs it gives the
                // directive text alone.
                case InfringementNumber.I27_Week_average_exceeded:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording. After the national 8-hour rule and the directive's 48
                    // and 60 hours, it quotes paragraph (6), under which collective agreements may
                    // set working time differently within a six-month average of 48 hours. Worked
                    // case: 60, 48, 36 and 48 hours in four weeks add up to 192, an average of 48.
                    return "Arbeitszeit der Arbeitnehmer" +
                    "\r\nDie werktägliche Arbeitszeit der Arbeitnehmer darf acht Stunden nicht überschreiten." +
                    "\r\nSie kann auf bis zu zehn Stunden nur verlängert werden, wenn innerhalb von sechs Kalendermonaten oder innerhalb von 24 Wochen im Durchschnitt acht Stunden werktäglich nicht überschritten werden." +
                    "\r\n\r\nArt. 4 RL 2002/15/EG:\r\n(4) Die Arbeitszeit darf 48 Stunden wöchentlich nicht überschreiten. Sie kann auf bis zu 60 Stunden verlängert werden, wenn innerhalb von vier Kalendermonaten oder 16 Wochen im Durchschnitt 48 Stunden wöchentlich nicht überschritten werden." +
                    "\r\n(5) Die Ruhezeiten bestimmen sich nach den Vorschriften der Europäischen Gemeinschaften für Kraftfahrer und Beifahrer sowie nach dem AETR. Dies gilt auch für Auszubildende und Praktikanten." +
                    "\r\n(6) In einem Tarifvertrag oder auf Grund eines Tarifvertrags in einer Betriebs-oder Dienstvereinbarung kann zugelassen werden," +
                    "\r\n    1. nähere Einzelheiten zu den in Absatz 3 Satz 1 Nr. 1, 2 und Satz 2 genannten Voraussetzungen zu regeln," +
                    "\r\n    2. abweichend von Absatz 4 sowie den §§ 3 und 6 Abs. 2 die Arbeitszeit festzulegen, wenn objektive, technische oder arbeitszeitorganisatorische Gründe vorliegen. Dabei darf die Arbeitszeit 48 Stunden wöchentlich im Durchschnitt von sechs Kalendermonaten nicht überschreiten." +
                    "\r\n§ 7 Abs. 1 Nr. 2 und Abs. 2a gilt nicht. § 7 Abs. 3 gilt entsprechend.";
                  }
                  else
                  {
                    // Non-German tariffs get only subparagraph a) of the directive. Worked case: a
                    // 60-hour week followed by three 44-hour weeks gives (60 + 132) / 4 = 48 hours
                    // on average over those four weeks.
                    return "a) Die durchschnittliche wöchentliche Arbeitszeit darf 48 Stunden nicht überschreiten." +
                    "\r\nDie wöchentliche Höchstarbeitszeit kann bis zu 60 Stunden betragen, sofern der Wochendurchschnitt in einem Zeitraum von vier Monaten 48 Stunden nicht übersteigt." +
                    "\r\nArtikel 6 Absatz 1 Unterabsätze 4 und 5 der Verordnung (EWG)Nr. 3820 / 85 oder erforderlichenfalls Artikel 6 Absatz 1 Unterabsatz 4 des AETR - Übereinkommens haben Vorrang vor den Bestimmungen dieser Richtlinie, sofern die betroffenen Fahrer eine durchschnittliche Arbeitszeit von 48 Stunden pro Woche in einem Zeitraum von vier Monaten nicht überschreiten";
                  }
                // Both tariff branches return the same text, so the tariff has no effect on this
                // kind for now.
                case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    return
                    "Die Fahrer benutzen für jeden Tag, an dem sie lenken, ab dem Zeitpunkt, an dem sie das Fahrzeug übernehmen, Schaublätter oder Fahrerkarten. " +
                    "\r\nDas Schaublatt oder die Fahrerkartewird nicht vor dem Ende der täglichen Arbeitszeit entnommen, es sei denn, eine Entnahme ist anderweitig zulässig. " +
                    "\r\nSchaublätter oder Fahrerkarten dürfen nicht über den Zeitraum, für den sie bestimmt sind, hinaus verwendet werden.";
                  }
                  else
                  {
                    return
                    "Die Fahrer benutzen für jeden Tag, an dem sie lenken, ab dem Zeitpunkt, an dem sie das Fahrzeug übernehmen, Schaublätter oder Fahrerkarten. " +
                    "\r\nDas Schaublatt oder die Fahrerkartewird nicht vor dem Ende der täglichen Arbeitszeit entnommen, es sei denn, eine Entnahme ist anderweitig zulässig. " +
                    "\r\nSchaublätter oder Fahrerkarten dürfen nicht über den Zeitraum, für den sie bestimmt sind, hinaus verwendet werden.";
                  }
                // Tachograph seal (Plombe) appears among the record-sheet kinds only in the EU
                // blocks. The agreement and Swiss blocks send it to their default.
                case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                case InfringementNumber.I55_Tachodisk_departure_time_missing:
                case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                case InfringementNumber.I59_Tachodisk_start_km_missing:
                case InfringementNumber.I58_Tachodisk_end_km_missing:
                case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
                case InfringementNumber.I61_Tachodisk_damaged:
                case InfringementNumber.Schaublatt_Beschaedigt:
                case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                case InfringementNumber.Schaublatt_FalscheZeit:
                case InfringementNumber.Schaublatt_KeineLeerblaetter:
                case InfringementNumber.I65_Tachodisk_not_present:
                case InfringementNumber.Schaublatt_Mehrfahrer:
                case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                case InfringementNumber.Schaublatt_Entnommen:
                case InfringementNumber.Schaublatt_FalscheFahrerkarte:
                case InfringementNumber.Schaublatt_Plombe:
                case InfringementNumber.I66_Custom_tachodisk_fault:
                  // Quotes paragraphs (1), (2), (5) a) and (6) of the record-sheet rules.
                  // Paragraph (6) lists the analogue-tachograph entries: name, date and place at
                  // start and end, the registration number, the odometer readings and the time of
                  // any vehicle change.
                  return
                  "(1) Die Fahrer benutzen für jeden Tag, an dem sie lenken, ab dem Zeitpunkt, an dem sie das Fahrzeug übernehmen, Schaublätter oder Fahrerkarten. Das Schaublatt oder die Fahrerkarte wird nicht vor dem Ende der täglichen Arbeitszeit entnommen, es sei denn, eine Entnahme ist anderweitig zulässig. Schaublätter oder Fahrerkarten dürfen nicht über den Zeitraum, für den sie bestimmt sind, hinaus verwendet werden." +
                  "\r\n(2) Die Fahrer müssen die Schaublätter oder Fahrerkarten angemessen schützen und dürfen keine angeschmutzten oder beschädigten Schaublätter oder Fahrerkarten verwenden." +
                  "\r\n(5) Die Fahrer" +
                  "\r\n    a) achten darauf, dass die Zeitmarkierung auf dem Schaublatt mit der gesetzlichen Zeit des Landes übereinstimmt, in dem das Fahrzeug zugelassen ist," +
                  "\r\n(6) Jeder Fahrer eines mit einem analogen Fahrtenschreiber ausgestatteten Fahrzeugs trägt auf dem Schaublatt folgende Angaben ein:" +
                  "\r\n    a) bei Beginn der Benutzung des Schaublatts: seinen Namen und Vornamen," +
                  "\r\n    b) bei Beginn und am Ende der Benutzung des Schaublatts: den Zeitpunkt und den Ort," +
                  "\r\n    c) das amtliche Kennzeichen des Fahrzeugs, das dem Fahrer zugewiesen ist, und zwar vor der ersten auf dem Schaublatt verzeichneten Fahrt und in der Folge im Falle des Fahrzeugwechsels während der Benutzung des Schaublatts," +
                  "\r\n    d) den Stand des Kilometerzählers:" +
                  "\r\n      i) vor der ersten auf dem Schaublatt verzeichneten Fahrt," +
                  "\r\n      ii) am Ende der letzten auf dem Schaublatt verzeichneten Fahrt," +
                  "\r\n      iii) im Falle des Fahrzeugwechsels während des Arbeitstags den Zählerstand des ersten Fahrzeugs, das dem Fahrer zugewiesen war, und den Zählerstand des nächsten Fahrzeugs," +
                  "\r\n    e) gegebenenfalls die Uhrzeit des Fahrzeugwechsels.";
                // The border-crossing symbol kind is included here. The quoted text covers
                // entering the country symbol at the first stop after a border.
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                case InfringementNumber.KeinLandessymbol:
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: the national offence text, item 10, for a symbol that
                    // is missing or entered wrongly, followed by the quoted Art. 34(7). The quoted
                    // part also lets drivers skip the entries when the tachograph records location
                    // data by itself.
                    return "(2) Ordnungswidrig im Sinne des § 8 Abs. 1 Nr. 2 Buchstabe b des Fahrpersonalgesetzes handelt, wer als Fahrer gegen die Verordnung 165/2014 verstößt, indem er vorsätzlich oder fahrlässig" +
                    "\r\n10. entgegen Artikel 15 Abs. 5a Unterabs. 1 Satz 1 ein Symbol nicht oder nicht richtig eingibt." +
                    "\r\nArt.34.7 VO(EU)165/2014:" +
                    "\r\nDer Fahrer gibt in den digitalen Fahrtenschreiber das Symbol des Landes ein, in dem er seine tägliche Arbeitszeit beginnt, und das Symbol des Landes, in dem er seine tägliche Arbeitszeit beendet. Ein Mitgliedstaat kann jedoch den Fahrern von Fahrzeugen, die einen innerstaatlichen Transport in seinem Hoheitsgebiet durchführen, vorschreiben, dem Symbol des Landes genauere geografische Angaben hinzuzufügen (...)." +
                    "\r\nAb dem 2. Februar 2022 gibt der Fahrer auch das Symbol des Landes ein, in das er nach Überqueren einer Grenze eines Mitgliedstaats einreist, und zwar zu Beginn seines ersten Halts in diesem Mitgliedstaat. Der erste Halt erfolgt auf dem nächstmöglichen Halteplatz an oder nach der Grenze. Wird die Grenze eines Mitgliedstaats mit dem Fährschiff oder der Eisenbahn überquert, so gibt er das Symbol des Landes im Ankunftshafen oder -bahnhof ein." +
                    "\r\nDie Mitgliedstaaten können den Fahrern von Fahrzeugen, die einen innerstaatlichen Transport in ihrem Hoheitsgebiet durchführen, vorschreiben, dem Symbol des Landes genauere geografische Angaben hinzuzufügen, sofern die betreffenden Mitgliedstaaten diese genaueren geografischen Angaben der Kommission vor dem 1. April 1998 mitgeteilt hatten." +
                    "\r\nDie Fahrer brauchen die Angaben nach Unterabsatz 1 nicht zu machen, wenn der Fahrtenschreiber Standortdaten gemäß Artikel 8 automatisch aufzeichnet.";
                  }
                  else
                  {
                    // Other tariffs get the quoted paragraph (7) without the offence text. It
                    // covers the start and end country symbols, the symbol entered at the first
                    // stop after a border, and the optional finer geographic detail.
                    return "(7) Der Fahrer gibt in den digitalen Fahrtenschreiber das Symbol des Landes ein, in dem er seine tägliche Arbeitszeit beginnt, und das Symbol des Landes, in dem er seine tägliche Arbeitszeit beendet. Ein Mitgliedstaat kann jedoch den Fahrern von Fahrzeugen, die einen innerstaatlichen Transport in seinem Hoheitsgebiet durchführen, vorschreiben, dem Symbol des Landes genauere geografische Angaben hinzuzufügen (...)." +
                    "\r\nAb dem 2. Februar 2022 gibt der Fahrer auch das Symbol des Landes ein, in das er nach Überqueren einer Grenze eines Mitgliedstaats einreist, und zwar zu Beginn seines ersten Halts in diesem Mitgliedstaat. Der erste Halt erfolgt auf dem nächstmöglichen Halteplatz an oder nach der Grenze. Wird die Grenze eines Mitgliedstaats mit dem Fährschiff oder der Eisenbahn überquert, so gibt er das Symbol des Landes im Ankunftshafen oder -bahnhof ein." +
                    "\r\nDie Mitgliedstaaten können den Fahrern von Fahrzeugen, die einen innerstaatlichen Transport in ihrem Hoheitsgebiet durchführen, vorschreiben, dem Symbol des Landes genauere geografische Angaben hinzuzufügen, sofern die betreffenden Mitgliedstaaten diese genaueren geografischen Angaben der Kommission vor dem 1. April 1998 mitgeteilt hatten." +
                    "\r\nDie Fahrer brauchen die Angaben nach Artikel 1 Unterabsatz 1 nicht zu machen, wenn der Fahrtenschreiber Standortdaten gemäß Artikel 8 automatisch aufzeichnet.";
                  }
                // Ferry/train cites the switch-mechanism paragraph on the ferry/train sign. The
                // German tariff adds the fine provision in front of it.
                case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: the same item-10 offence text as the country-symbol
                    // case, then the quoted Art. 34(5)(b)(v) on recording rest aboard a ferry or
                    // train under the ferry/train sign.
                    return "(2) Ordnungswidrig im Sinne des § 8 Abs. 1 Nr. 2 Buchstabe b des Fahrpersonalgesetzes handelt, wer als Fahrer gegen die Verordnung 165/2014 verstößt, indem er vorsätzlich oder fahrlässig" +
                    "\r\n10. entgegen Artikel 15 Abs. 5a Unterabs. 1 Satz 1 ein Symbol nicht oder nicht richtig eingibt." +
                    "\r\nArt.34.5 VO(EU)165/2014:" +
                    "\r\nDie Fahrer (b) betätigen die Schaltvorrichtung des Kontrollgeräts so, dass folgende Zeiten getrennt und unterscheidbar aufgezeichnet werden:" +
                    "\r\nv) unter dem Zeichen für „Fähre/Zug“: Zusätzlich zu dem Zeichen \"Ruhezeit\" die Ruhezeiten an Bord eines Fährschiffs oder Zuges gemäß Artikel 9 der Verordnung (EG) Nr. 561/2006";
                  }
                  else
                  {
                    // Other tariffs get only paragraph (5)(b)(v). The escaped quotes around
                    // "Ruhezeit" are part of the returned text.
                    return "(5) Die Fahrer (b) betätigen die Schaltvorrichtung des Kontrollgeräts so, dass folgende Zeiten getrennt und unterscheidbar aufgezeichnet werden:" +
                    "\r\nv) unter dem Zeichen für „Fähre/Zug“: Zusätzlich zu dem Zeichen \"Ruhezeit\" die Ruhezeiten an Bord eines Fährschiffs oder Zuges gemäß Artikel 9 der Verordnung (EG) Nr. 561/2006";
                  }
                // Missing manual entry and a driver card that was not inserted share the
                // manual-entry text for periods spent away from the vehicle.
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                case InfringementNumber.FahrerkarteNichtEingesteckt:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: §23 of the national ordinance, item 7 of paragraph
                    // (2), on entries that are missing or wrong, then the quoted Art. 34(3)(b) on
                    // entering time away from the vehicle on the driver card.
                    return "§23 FPersV Zuwiderhandlungen gegen die VO(EU)165/2014" +
                    "\r\n(2) Ordnungswidrig im Sinne des § 8 Absatz 1 Nummer 2 Buchstabe b des Fahrpersonalgesetzes handelt, wer als Fahrer gegen die Verordnung (EU) Nr. 165/2014 verstößt, indem er vorsätzlich oder fahrlässig" +
                    "\r\n7. entgegen Artikel 34 Absatz 3 Unterabsatz 1, Absatz 4 Unterabsatz 2 oder Absatz 6 Buchstabe e eine Eintragung oder eine Änderung nicht, nicht richtig, nicht vollständig, nicht in der vorgeschriebenen Weise oder nicht vor Fahrtantritt vornimmt" +
                    "\r\n\r\nArt.34.3b VO(EU)165/2014:" +
                    "\r\nWenn der Fahrer sich nicht im Fahrzeug aufhält und daher nicht in der Lage ist, den in das Fahrzeug eingebauten Fahrtenschreiber zu betätigen, werden die in Absatz 5 Buchstabe b Ziffern ii, iii und iv genannten Zeiträume," +
                    "\r\nb) wenn das Fahrzeug mit einem digitalen Fahrtenschreiber ausgerüstet ist, mittels der manuellen Eingabevorrichtung des Fahrtenschreibers auf der Fahrerkarte eingetragen." +
                    "\r\nDie Mitgliedstaaten dürfen von den Fahrern nicht die Vorlage von Formularen verlangen, mit denen die Tätigkeit der Fahrer, während sie sich nicht im Fahrzeug aufhalten, bescheinigt wird.";
                  }
                  else
                  {
                    // Other tariffs get only the Art. 34(3)(b) wording, including the sentence
                    // that member states may not demand forms that attest activities away from the
                    // vehicle.
                    return "Wenn der Fahrer sich nicht im Fahrzeug aufhält und daher nicht in der Lage ist, den in das Fahrzeug eingebauten Fahrtenschreiber zu betätigen, werden die in Absatz 5 Buchstabe b Ziffern ii, iii und iv genannten Zeiträume," +
                      "\r\nb) wenn das Fahrzeug mit einem digitalen Fahrtenschreiber ausgerüstet ist, mittels der manuellen Eingabevorrichtung des Fahrtenschreibers auf der Fahrerkarte eingetragen." +
                      "\r\nDie Mitgliedstaaten dürfen von den Fahrern nicht die Vorlage von Formularen verlangen, mit denen die Tätigkeit der Fahrer, während sie sich nicht im Fahrzeug aufhalten, bescheinigt wird.";
                  }
                // For the German tariff the text adds the national driver-duties paragraph ahead
                // of the activity-recording rules. Other tariffs get only the recording rules.
                case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: a national paragraph on other duties of drivers,
                    // covering view, load, plates and lighting, then Art. 34(5)(b) with the four
                    // activity signs for driving, other work, availability, and breaks or rest.
                    // The long run of spaces before i) and ii) is part of the returned string and
                    // shows as indentation.
                    return "Sonstige Pflichten von Fahrzeugführenden" +
                    "\r\n(1) Wer ein Fahrzeug führt, ist dafür verantwortlich, dass seine Sicht und das Gehör nicht durch die Besetzung, Tiere, die Ladung, Geräte oder den Zustand des Fahrzeugs beeinträchtigt werden. Wer ein Fahrzeug führt, hat zudem dafür zu sorgen, dass das Fahrzeug, der Zug, das Gespann sowie die Ladung und die Besetzung vorschriftsmäßig sind und dass die Verkehrssicherheit des Fahrzeugs durch die Ladung oder die Besetzung nicht leidet. Ferner ist dafür zu sorgen, dass die vorgeschriebenen Kennzeichen stets gut lesbar sind. Vorgeschriebene Beleuchtungseinrichtungen müssen an Kraftfahrzeugen und ihren Anhängern auch am Tage vorhanden und betriebsbereit sein. " +
                    "\r\nArt.34 VO(EU)165/2014:" +
                    "\r\n(5) Die Fahrer" +
                    "\r\nb) betätigen die Schaltvorrichtung des Kontrollgeräts so, dass folgende Zeiten getrennt und unterscheidbar aufgezeichnet werden:" +
                    "\r\n                                    i) unter dem Zeichen 'Lenken': die Lenkzeiten," +
                    "\r\n                                    ii) unter dem Zeichen 'Arbeit': „andere Arbeiten“, das sind alle anderen Tätigkeiten als die Lenktätigkeit im Sinne von Artikel 3 Buchstabe a der Richtlinie 2002 / 15 / EG sowie jegliche Arbeit für denselben oder einen anderen Arbeitgeber, sei es innerhalb oder außerhalb des Verkehrssektors," +
                    "\r\n    iii) unter dem Zeichen 'Bereitschaft': „Bereitschaftszeit“ im Sinne von Artikel 3 Buchstabe b der Richtlinie 2002 / 15 / EG," +
                    "\r\n    iv) unter dem Zeichen 'Pause': Arbeitsunterbrechungen oder Ruhezeiten";
                  }
                  else
                  {
                    // Other tariffs get only the (5)(b) list of the four activity signs, with the
                    // same wording as the second half of the German-tariff text.
                    return "(5) Die Fahrer" +
                    "\r\nb) betätigen die Schaltvorrichtung des Kontrollgeräts so, dass folgende Zeiten getrennt und unterscheidbar aufgezeichnet werden:" +
                    "\r\n    i) unter dem Zeichen 'Lenken': die Lenkzeiten," +
                    "\r\n    ii) unter dem Zeichen 'Arbeit': „andere Arbeiten“, das sind alle anderen Tätigkeiten als die Lenktätigkeit im Sinne von Artikel 3 Buchstabe a der Richtlinie 2002/15/EG sowie jegliche Arbeit für denselben oder einen anderen Arbeitgeber, sei es innerhalb oder außerhalb des Verkehrssektors," +
                    "\r\n    iii) unter dem Zeichen 'Bereitschaft': „Bereitschaftszeit“ im Sinne von Artikel 3 Buchstabe b der Richtlinie 2002/15/EG," +
                    "\r\n    iv) unter dem Zeichen 'Pause': Arbeitsunterbrechungen oder Ruhezeiten";
                  }
                // For the German tariff the text cites the national night-work limit: 8 hours,
                // extendable to 10 if the average over 1 month or 4 weeks stays at 8. Other
                // tariffs get the directive's 10 hours per 24-hour period.
                case InfringementNumber.I36_Night_worktime_exceeded:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // Worked case from (2): a night worker may have 10-hour days only if the
                    // average falls back to 8 hours within one calendar month or four weeks. That
                    // window is shorter than the six months quoted for ordinary working days.
                    return "Nacht- und Schichtarbeit (1) Die Arbeitszeit der Nacht- und Schichtarbeitnehmer ist nach den gesicherten arbeitswissenschaftlichen Erkenntnissen über die menschengerechte Gestaltung der Arbeit festzulegen." +
                    "\r\n(2) Die werktägliche Arbeitszeit der Nachtarbeitnehmer darf acht Stunden nicht überschreiten. Sie kann auf bis zu zehn Stunden nur verlängert werden, wenn abweichend von § 3 innerhalb von einem Kalendermonat oder innerhalb von vier Wochen im Durchschnitt acht Stunden werktäglich nicht überschritten werden." +
                    "\r\nFür Zeiträume,in denen Nachtarbeitnehmer im Sinne des § 2 Abs. 5 Nr. 2 nicht zur Nachtarbeit herangezogen werden, findet § 3 Satz 2 Anwendung.";
                  }
                  else
                  {
                    // Worked case from the directive text: a 12-hour day that includes night work
                    // exceeds the 10 hours allowed in each 24-hour period, whatever the weekly
                    // total.
                    return "Die Mitgliedstaaten treffen die erforderlichen Maßnahmen, damit Folgendes gewährleistet ist:" +
                    "\r\n— Wenn Nachtarbeit geleistet wird, darf die tägliche Arbeitszeit in einem Zeitraum von jeweils 24 Stunden zehn Stunden nicht überschreiten.";
                  }
                // The two regular-service kinds exist only in German and ignore the tariff. "Kurz"
                // cites the rule for an average stop distance of at most 3 km: work interruptions
                // count only if they total at least one sixth of planned driving. For example, 6
                // hours of driving needs at least 60 minutes of such interruptions.
                case InfringementNumber.I28_Drive_pauses_insufficient:
                  return "(3) Abweichend von Absatz 1 in Verbindung mit Artikel 7 der VO(EG)561 / 2006 haben Fahrer von Kraftomnibussen im Linienverkehr mit einer Linienlänge bis zu 50 Kilometern Fahrtunterbrechungen nach Maßgabe der folgenden Vorschriften einzuhalten:" +
                    "\r\n2. Beträgt der durchschnittliche Haltestellenabstand nicht mehr als drei Kilometer, sind als Fahrtunterbrechungen auch Arbeitsunterbrechungen ausreichend, soweit diese nach den Dienst- und Fahrplänen in der Arbeitsschicht enthalten sind (z. B. Wendezeiten). Voraussetzung hierfür ist, dass die Gesamtdauer der Arbeitsunterbrechungen mindestens ein Sechstel der vorgesehenen Lenkzeit beträgt. Nach einer ununterbrochenen Lenkzeit von viereinhalb Stunden ist eine Fahrtunterbrechung von mindestens 45 Minuten erforderlich. Arbeitsunterbrechungen unter zehn Minuten werden bei der Berechnung der Gesamtdauer nicht berücksichtigt. Durch Tarifvertrag kann vereinbart werden, dass Arbeitsunterbrechungen von mindestens acht Minuten berücksichtigt werden können, wenn ein Ausgleich vorgesehen ist, der die ausreichende Erholung des Fahrers erwarten lässt. Für Fahrer, die nicht in einem Arbeitsverhältnis stehen, kann die nach Landesrecht zuständige Behörde entsprechende Abweichungen bewilligen.";
                case InfringementNumber.I29_Drive_pause_insufficient:
                  return "(3) Abweichend von Absatz 1 in Verbindung mit Artikel 7 der VO(EG)561/2006 haben Fahrer von Kraftomnibussen im Linienverkehr mit einer Linienlänge bis zu 50 Kilometern Fahrtunterbrechungen nach Maßgabe der folgenden Vorschriften einzuhalten:" +
                    "\r\n1.\u00A0Beträgt der durchschnittliche Haltestellenabstand mehr als drei Kilometer, so ist nach einer Lenkzeit von viereinhalb Stunden eine Fahrtunterbrechung von mindestens 30 zusammenhängenden Minuten einzulegen. Diese Fahrtunterbrechung kann durch zwei Teilunterbrechungen von jeweils mindestens 20 zusammenhängenden Minuten oder drei Teilunterbrechungen von jeweils mindestens 15 Minuten ersetzt werden. Die Teilunterbrechungen müssen innerhalb der Lenkzeit von höchstens viereinhalb Stunden oder teils innerhalb dieser Zeit und teils unmittelbar danach liegen.";
                // Kinds with no German EU text return "---".
                default:
                  return "---";
              }
            #endregion

            // English EU texts. Several kinds that check the tariff in German do not check it
            // here, so the German tariff gets the generic English text for them.
            case "ENG":
              #region Englisch
              // English EU block. Its case list matches the German one except that
              // I19_Work_time_in_day_exceeded and the two regular-service kinds have no case here.
              switch (number)
              {
                // The same two markers as in the German and Italian EU blocks.
                case InfringementNumber.I0_NoInfri:
                  return "";
                case InfringementNumber.NOT_TESTED1:
                  return "--";
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                  // The same content as the German EU text for these four kinds: 9 hours, 10 hours
                  // at most twice a week, and Art. 12 paragraphs (2) to (5) on exceeding by one or
                  // two hours to reach the operational centre or home.
                  return "(1) The daily driving time shall not exceed nine hours." +
                    "\r\nHowever, the daily driving time may be extended to at most 10 hours not more than twice during the week." +
                    "\r\n(Art. 12 (2) Provided that road safety is not thereby jeopardised, in exceptional circumstances, the driver may also depart from Article 6(1) and (2) and Article 8(2) by exceeding the daily and weekly driving time by up to one hour in order to reach the employer’s operational centre or the driver’s place of residence to take a weekly rest period." +
                    "\r\n(3) Under the same conditions, the driver may exceed the daily and weekly driving time by up to two hours, provided that an uninterrupted break of 30 minutes was taken immediately prior to the additional driving in order to reach the employer’s operational centre or the driver’s place of residence for taking a regular weekly rest period." +
                    "\r\n(4) The driver shall indicate the reason for such departure manually on the record sheet of the recording equipment, or on a printout from the recording equipment or in the duty roster, at the latest on arrival at the destination or the suitable stopping place." +
                    "\r\n(5) Any period of extension shall be compensated by an equivalent period of rest taken en bloc with any rest period, by the end of the third week following the week in question.";
                // The 45-minute break and the 15 + 30 split share one text, as in the other
                // blocks.
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                case InfringementNumber.KeineOderZuwenigePause_Geteilt:
                  return "After a driving period of four and a half hours a driver shall take an uninterrupted break of not less than 45 minutes, unless he takes a rest period." +
                    "\r\nThis break may be replaced by a break of at least 15 minutes followed by a break of at least 30 minutes each distributed over the period in such a way as to comply with the provisions of the first paragraph.";
                // Paragraphs (1) to (4) with the reduced-rest sentence, matching the German EU
                // text in content.
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.I14_Week_rest_insufficient:
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                  return "(1) A driver shall take daily and weekly rest periods. " +
                    "\r\n(2) Within each period of 24 hours after the end of the previous daily rest period or weekly rest period a driver shall have taken a new daily rest period." +
                    "\r\nIf the portion of the daily rest period which falls within that 24 hour period is at least nine hours but less than 11 hours, then the daily rest period in question shall be regarded as a reduced daily rest period." +
                    "\r\n(3) A daily rest period may be extended to make a regular weekly rest period or a reduced weekly rest period." +
                    "\r\n(4) A driver may have at most three reduced daily rest periods between any two weekly rest periods.";
                // The German-tariff branch gives an English rendering of the break rule without
                // directive references. The other branch quotes the directive.
                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording in English: the break rule without the directive's
                    // references. Worked case: 9 hours 30 minutes of work need at least 45
                    // minutes, in periods of at least 15 minutes.
                    return "Work rest times" +
                    "\r\nIn no circumstances work for more than six consecutive hours without a break. Working time shall be interrupted by a break of at least 30 minutes, if working hours total between six and nine hours, and of at least 45 minutes, if working hours total more than nine hours." +
                    "\r\nBreaks may be subdivided into periods of at least 15minutes each.";
                  }
                  else
                  {
                    // Non-German tariffs get the directive wording with paragraphs (1) and (2).
                    // The Italian block returns the Italian rendering of the same text for
                    // non-German tariffs.
                    return "Breaks" +
                    "\r\n(1) Member States shall take the measures necessary to ensure that, without prejudice to the level of protection provided by Regulation (EEC) No 3820/85 or, failing that, by the AETRAgreement, persons performing mobile road transport activities, without prejudice to Article 2(1), in no circumstances work for more than six consecutive hours without a break. Working time shall be interrupted by a break of at least 30 minutes, if working hours total between six and nine hours, and of at least 45 minutes, if working hours total more than nine hours." +
                    "\r\n(2) Breaks may be subdivided into periods of at least 15minutes each.";
                  }
                // Paragraphs (2) and (4): the 56-hour week, tied to the directive's working-time
                // maximum, with driving in third countries counted.
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                  return "(2) The weekly driving time shall not exceed 56 hours and shall not result in the maximum weekly working time laid down in Directive 2002/15/EC being exceeded." +
                    "\r\n(4) Daily and weekly driving times shall include all driving time on the territory of the Community or of a third country.";
                // Worked case: 46 and 44 hours of driving in two consecutive weeks add up to
                // exactly the 90-hour ceiling.
                case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
                  return "(3) The total accumulated driving time during any two consecutive weeks shall not exceed 90 hours." +
                    "\r\n(4) Daily and weekly driving times shall include all driving time on the territory of the Community or of a third country.";
                // Only the weekly kind is mapped in English. The daily working-time kind falls to
                // the default "---" in this block.
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    // German-tariff wording: an 8-hour working day extendable to 10, followed by
                    // the directive's 48-hour average and 60-hour maximum over four months. Unlike
                    // the German-language branch, it carries no §22 offence text.
                    return "The working time of the employees may not exceed eight hours. It can only be extended to up to ten hours." +
                    "\r\nThe average weekly working time may not exceed 48 hours. The maximum weekly working time may be extended to 60 hours only if, over four months, an average of 48 hours a week is not exceeded. The fourth and fifth subparagraphs of Article 6(1) of Regulation (EEC) No 3820/85 or, where necessary, the fourth subparagraph of Article 6(1) of the AET Ragreement shall take precedence over this Directive, in so far as the drivers concerned do not exceed an average working time of 48 hours a week over four months.";
                  }
                  else
                  {
                    // Non-German tariffs get the directive heading and subparagraph a). Worked
                    // case: 60 hours in one week needs later weeks light enough that the
                    // four-month average stays at 48.
                    return "Maximum weekly working time" +
                    "\r\nMember States shall take the measures necessary to ensure that:" +
                    "\r\na) the average weekly working time may not exceed 48 hours. The maximum weekly working time may be extended to 60 hours only if, over four months, an average of 48 hours a week is not exceeded. The fourth and fifth subparagraphs of Article 6(1) of Regulation (EEC) No 3820/85 or, where necessary, the fourth subparagraph of Article 6(1) of the AET Ragreement shall take precedence over this Directive, in so far as the drivers concerned do not exceed an average working time of 48 hours a week over four months;";
                  }
                // The same three kinds as in the German EU block,
                // I37_Weekly_rest_in_international_transport_insufficient included, with (1), (6)
                // and the derogation for two consecutive reduced rests.
                case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
                case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
                case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                  return "(1) A driver shall take daily and weekly rest periods." +
                    "\r\n(6) In any two consecutive weeks a driver shall take at least:" +
                    "\r\n— two regular weekly rest periods, or" +
                    "\r\n— one regular weekly rest period and one reduced weekly rest period of at least 24 hours. However, the reduction shall be compensated by an equivalent period of rest taken en bloc before the end of the third week following the week in question." +
                    "\r\nA weekly rest period shall start no later than at the end of six 24 - hour periods from the end of the previous weekly rest period." +
                    "\r\nBy way of derogation from the first subparagraph, a driver engaged in international transport of goods may, outside the Member State of establishment, take two consecutive reduced weekly rest periods provided that the driver in any four consecutive weeks takes at least four weekly rest periods, of which at least two shall be regular weekly rest periods." +
                    "\r\nFor the purpose of this paragraph, a driver shall be considered to be engaged in international transport where the driver starts the two consecutive reduced weekly rest periods outside the Member State of the employer’s establishment and the country of the drivers’ place of residence.";
                // Multi-manning text with (1), (2) and (5). As in the German EU text, (2) has no
                // reduced-rest sentence.
                case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
                  return "(1) A driver shall take daily and weekly rest periods." +
                    "\r\n(2) Within each period of 24 hours after the end of the previous daily rest period or weekly rest period a driver shall have taken a new daily rest period." +
                    "\r\n(5) By way of derogation from paragraph 2, within 30 hours of the end of a daily or weekly rest period, a driver engaged in multi-manning must have taken a new daily rest period of at least nine hours.";
                // Both tariff branches return identical text.
                case InfringementNumber.KeineOderNichtGenuegend_taegige_Ruhezeit:
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    return "(1) A driver shall take daily and weekly rest periods." +
                    "\r\n(2) Within each period of 24 hours after the end of the previous daily rest period or weekly rest period a driver shall have taken a new daily rest period." +
                    "\r\nIf the portion of the daily rest period which falls within that 24 hour period is at least nine hours but less than 11 hours, then the daily rest period in question shall be regarded as a reduced daily rest period." +
                    "\r\n(3) A daily rest period may be extended to make a regular weekly rest period or a reduced weekly rest period." +
                    "\r\n(4) A driver may have at most three reduced daily rest periods between any two weekly rest periods.";
                  }
                  else
                  {
                    return "(1) A driver shall take daily and weekly rest periods." +
                    "\r\n(2) Within each period of 24 hours after the end of the previous daily rest period or weekly rest period a driver shall have taken a new daily rest period." +
                    "\r\nIf the portion of the daily rest period which falls within that 24 hour period is at least nine hours but less than 11 hours, then the daily rest period in question shall be regarded as a reduced daily rest period." +
                    "\r\n(3) A daily rest period may be extended to make a regular weekly rest period or a reduced weekly rest period." +
                    "\r\n(4) A driver may have at most three reduced daily rest periods between any two weekly rest periods.";
                  }
                // Four kinds share the postponement text (6a), followed by (7) and (9).
                // I37_Weekly_rest_in_international_transport_insufficient is grouped with the
                // two-week text above instead. Worked case: up to 12 consecutive 24-hour periods,
                // 288 hours, may pass after a regular weekly rest before the next one.
                case InfringementNumber.Wochenruhezeit_Verschoben:
                case InfringementNumber.I16_Compensated_weekly_rest:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                  return "(6a) By way of derogation from paragraph 6, a driver engaged in a single occasional service of international carriage of passengers, as defined in Regulation (EC) No 1073/2009 of the European Parliament and of the Council of 21 October 2009 on common rules for access to the international market for coach and bus services (14), may postpone the weekly rest period for up to 12 consecutive 24-hour periods following a previous regular weekly rest period, provided that:" +
                    "\r\n    a) the service lasts at least 24 consecutive hours in a Member State or a third country to which this Regulation applies other than the one in which the service started;" +
                    "\r\n    b) the driver takes after the use of the derogation:" +
                    "\r\n        i)  either two regular weekly rest periods; or" +
                    "\r\n        ii) one regular weekly rest period and one reduced weekly rest period of at least 24 hours. However, the reduction shall be compensated by an equivalent period of rest taken en bloc before the end of the third week following the end of the derogation period;" +
                    "\r\n    c) after 1 January 2014, the vehicle is equipped with recording equipment in accordance with the requirements of Annex IB to Regulation (EEC) No 3821/85; and" +
                    "\r\n    d) after 1 January 2014, if driving during the period from 22,00 to 06,00, the vehicle is multi-manned or the driving period referred to in Article 7 is reduced to three hours." +
                    "\r\n(7) Any rest taken as compensation for a reduced weekly rest period shall be attached to another rest period of at least nine hours." +
                    "\r\n(9) A weekly rest period that falls in two weeks may be counted in either week, but not in both.";
                // The English average-working-time text is the same for every tariff.
                case InfringementNumber.I27_Week_average_exceeded:
                  return "a) the average weekly working time may not exceed 48 hours. " +
                    "\r\nThe maximum weekly working time may be extended to 60 hours only if, over four months, an average of 48 hours a week is not exceeded. The fourth and fifth subparagraphs of Article 6(1) of Regulation (EEC) No 3820/85 or, where necessary, the fourth subparagraph of Article 6(1) of the AETR Agreement shall take precedence over this Directive, in so far as the drivers concerned do not exceed an average working time of 48 hours a week over four months;";
                // One paragraph on using record sheets or driver cards every driving day. The
                // German block tests the tariff for this kind but returns the same text in both
                // branches, so no language block varies this kind by tariff.
                case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                  return "Drivers shall use record sheets or driver cards every day on which they are driving, starting from the moment they take over the vehicle. The record sheet or driver card shall not be withdrawn before the end of the daily working period unless its withdrawal is otherwise authorised. No record sheet or driver card may be used to cover a period longer than that for which it is intended.";
                // The same list as the German EU block, Schaublatt_Plombe included, with
                // paragraphs (1), (2), (5) a) and (6).
                case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                case InfringementNumber.I55_Tachodisk_departure_time_missing:
                case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                case InfringementNumber.I59_Tachodisk_start_km_missing:
                case InfringementNumber.I58_Tachodisk_end_km_missing:
                case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
                case InfringementNumber.I61_Tachodisk_damaged:
                case InfringementNumber.Schaublatt_Beschaedigt:
                case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                case InfringementNumber.Schaublatt_FalscheZeit:
                case InfringementNumber.Schaublatt_KeineLeerblaetter:
                case InfringementNumber.I65_Tachodisk_not_present:
                case InfringementNumber.Schaublatt_Mehrfahrer:
                case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                case InfringementNumber.Schaublatt_Entnommen:
                case InfringementNumber.Schaublatt_FalscheFahrerkarte:
                case InfringementNumber.Schaublatt_Plombe:
                case InfringementNumber.I66_Custom_tachodisk_fault:
                  return "(1) Drivers shall use record sheets or driver cards every day on which they are driving, starting from the moment they take over the vehicle. The record sheet or driver card shall not be withdrawn before the end of the daily working period unless its withdrawal is otherwise authorised. No record sheet or driver card may be used to cover a period longer than that for which it is intended." +
                    "\r\n(2) Drivers shall adequately protect the record sheets or driver cards, and shall not use dirty or damaged record sheets or driver cards." +
                    "\r\n(5) Drivers shall:" +
                    "\r\n    a) ensure that the time recorded on the record sheet corresponds to the official time in the country of registration of the vehicle;" +
                    "\r\n(6) Each driver of a vehicle fitted with an analogue tachograph shall enter the following information on his record sheet:" +
                    "\r\n    a) on beginning to use the record sheet — his surname and first name;" +
                    "\r\n    b) the date and place where use of the record sheet begins and the date and place where such use ends;" +
                    "\r\n    c) the registration number of each vehicle to which the driver is assigned, both at the start of the first journey recorded on the record sheet and then, in the event of a change of vehicle, during use of the record sheet;" +
                    "\r\n    d) the odometer reading:" +
                    "\r\n      i) at the start of the first journey recorded on the record sheet," +
                    "\r\n      ii) at the end of the last journey recorded on the record sheet," +
                    "\r\n      iii) in the event of a change of vehicle during a working day, the reading on the first vehicle to which the driver was assigned and the reading on the next vehicle;" +
                    "\r\n    e) the time of any change of vehicle.";
                // Includes I43_Missing_Border_Crossing_Place_Entry, as the German block does, but
                // with no tariff check. Every tariff gets paragraph (7) without the offence
                // wording that the German tariff gets in German.
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                case InfringementNumber.KeinLandessymbol:
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                  return "(7)  The driver shall enter in the digital tachograph the symbols of the countries in which the daily working period started and finished." +
                    "\r\nFrom 2 February 2022 the driver shall also enter the symbol of the country that the driver enters after crossing a border of a Member State at the beginning of the driver’s first stop in that Member State. That first stop shall be made at the nearest possible stopping place at or after the border. Where the crossing of the border of a Member State takes place on a ferry or train, the driver shall enter the symbol of the country at the port or station of arrival." +
                    "\r\nMember States may require drivers of vehicles engaged in transport operations inside their territory to add more detailed geographic specifications to the country symbol, provided that those Member States have notified those detailed geographic specifications to the Commission before 1 April 1998." +
                    "\r\nIt shall not be necessary for drivers to enter the information referred to in the first subparagraph if the tachograph is automatically recording location data in accordance with Article 8.";
                // Paragraph (5)(b)(v) only, for every tariff. The German-tariff offence wording
                // exists only in the German block.
                case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                  return "(5)  Drivers shall: (b) operate the switch mechanisms enabling the following periods of time to be recorded separately and distinctly:" +
                    "\r\nv) under the sign for \"ferry/train\": In addition to the sign \"rest time\" the rest period spent on a ferry or train as required by Article 9 of Regulation (EC) No 561/2006.";
                // Manual entry of time away from the vehicle, for every tariff, without the §23
                // text that the German tariff gets in German.
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                case InfringementNumber.FahrerkarteNichtEingesteckt:
                  return "When, as a result of being away from the vehicle, a driver is unable to use the tachograph fitted to the vehicle, the periods of time referred to in points (ii), (iii) and (iv) of paragraph 5(b) shall:" +
                    "\r\nb) if the vehicle is fitted with a digital tachograph, be entered onto the driver card using the manual entry facility provided for in the tachograph." +
                    "\r\nMember States shall not impose on drivers a requirement to present forms attesting to their activities while away from the vehicle.";
                // This English text quotes (5)(a), on the time recorded on the record sheet, as
                // well as (5)(b). Both German branches quote (b) without (a).
                case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                  return "5. Drivers shall:" +
                    "\r\n(a) ensure that the time recorded on the record sheet corresponds to the official time in the country of registration of the vehicle;" +
                    "\r\n(b) operate the switch mechanisms enabling the following periods of time to be recorded separately and distinctly:" +
                    "\r\n    (i) under the sign : driving time," +
                    "\r\n    (ii) under the sign : ‘other work’, which means any activity other than driving, as defined in point (a) of Article 3 of Directive 2002/15/EC, and also any work for the same or another employer within or outside of the transport sector," +
                    "\r\n    (iii) under the sign : ‘availability’, as defined in point (b) of Article 3 of Directive 2002/15/EC," +
                    "\r\n    (iv) under the sign : breaks or rest.";
                // Worked case: under this text, night work caps working time at 10 hours in each
                // 24-hour period for every tariff. The national 8-hour night rule appears only in
                // the German block.
                case InfringementNumber.I36_Night_worktime_exceeded:
                  return "1. Member States shall take the measures necessary to ensure that — if night work is performed, the daily working time does not exceed ten hours in each 24 period.";
                // Kinds without English EU text, for example the regular-service kinds, return
                // "---".
                default:
                  return "---";
              }
            #endregion

            // Italian EU texts. The German-tariff branches below return English text, because the
            // Italian block has no German-tariff wording of its own.
            case "ITA":
              #region Italian
              // Italian EU block. Its case list is narrower than the German one:
              // I19_Work_time_in_day_exceeded, I28_Drive_pauses_insufficient,
              // I29_Drive_pause_insufficient, I43_Missing_Border_Crossing_Place_Entry and
              // I47_Ferry_symbol_entered_too_late have no case here and return "---".
              switch (number)
              {
                // The same two markers as in the German and English EU blocks.
                case InfringementNumber.I0_NoInfri:
                  return "";
                case InfringementNumber.NOT_TESTED1:
                  return "--";
                // Italian splits daily driving in two: normal and extended kinds get Art. 6 only,
                // while the exception kinds below also get Art. 12.
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                  return "(1) Il periodo di guida giornaliero non deve superare 9 ore." +
                   "\r\nIl periodo di guida giornaliero può tuttavia essere esteso fino a 10 ore, non più di due volte nell'arco della settimana.";
                // The one-hour and two-hour exceptions add the Art. 12 paragraphs to the base
                // limit.
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                  return "(1) Il periodo di guida giornaliero non deve superare 9 ore." +
                    "\r\nIl periodo di guida giornaliero può tuttavia essere esteso fino a 10 ore, non più di due volte nell'arco della settimana." +
                    "\r\n(Art.12) (2) A condizione di non compromettere la sicurezza stradale, in circostanze eccezionali, il conducente può altresì derogare alle disposizioni dell’articolo 6, paragrafi 1 e 2, e dell’articolo 8, paragrafo 2, superando di un’ora al massimo il periodo di guida giornaliero e settimanale al fine di raggiungere la sede di attività del datore di lavoro o il proprio luogo di residenza per effettuare un periodo di riposo settimanale." +
                    "\r\n(3) Alle stesse condizioni, il conducente può superare di due ore al massimo il periodo di guida giornaliero e settimanale, a condizione di aver osservato un’interruzione di 30 minuti consecutivi subito prima del periodo di guida aggiuntivo al fine di raggiungere la sede di attività del datore di lavoro o il proprio luogo di residenza per effettuare un periodo di riposo settimanale regolare." +
                    "\r\n(3) Il conducente indica a mano sul foglio di registrazione dell’apparecchio di controllo, nel tabulato dell’apparecchio di controllo, o nel registro di servizio il motivo della deroga a dette disposizioni al più tardi nel momento in cui raggiunge la destinazione o il punto di sosta appropriato." +
                    "\r\n(4) Ogni eventuale periodo di estensione è compensato da un periodo di riposo equivalente effettuato interamente assieme ad altri eventuali periodi di riposo entro la fine della terza settimana successiva alla settimana in questione.";
                // The 45-minute break and the 15 + 30 split, in Italian, without paragraph
                // numbers, as in the German EU text.
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                case InfringementNumber.KeineOderZuwenigePause_Geteilt:
                  return "Dopo un periodo di guida di quattro ore e mezza, il conducente osserva un'interruzione di almeno 45 minuti consecutivi, a meno che non inizi un periodo di riposo." +
                    "\r\nQuesta interruzione può essere sostituita da un'interruzione di almeno 15 minuti, seguita da un'interruzione di almeno 30 minuti: le due interruzioni sono intercalate nel periodo di guida in modo da assicurare l'osservanza delle disposizioni di cui al primo comma.";
                // Paragraphs (1) to (4), with the sentence on the 9-to-11-hour reduced rest under
                // (2).
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.I14_Week_rest_insufficient:
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                  return "(1) I conducenti rispettano i periodi di riposo giornalieri e settimanali." +
                    "\r\n(2) I conducenti devono aver effettuato un nuovo periodo di riposo giornaliero nell'arco di 24 ore dal termine del precedente periodo di riposo giornaliero o settimanale." +
                    "\r\nSe la parte di periodo di riposo giornaliero effettuata entro le previste 24 ore è di almeno 9 ore ma inferiore a 11, tale periodo di riposo è considerato un riposo giornaliero ridotto." +
                    "\r\n(3) Un periodo di riposo giornaliero può essere prolungato e convertito in un periodo di riposo settimanale regolare o un periodo di riposo settimanale ridotto." +
                    "\r\n(4) I conducenti non possono effettuare più di tre periodi di riposo giornaliero ridotto tra due periodi di riposo settimanale.";
                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                  // For the German tariff this returns the English break text, not Italian.
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    return "Work rest times" +
                    "\r\nIn no circumstances work for more than six consecutive hours without a break. Working time shall be interrupted by a break of at least 30 minutes, if working hours total between six and nine hours, and of at least 45 minutes, if working hours total more than nine hours." +
                    "\r\nBreaks may be subdivided into periods of at least 15minutes each.";
                  }
                  else
                  {
                    // Non-German tariffs get the directive's break rule in Italian, paragraphs (1)
                    // and (2): at most six consecutive hours of work, 30 minutes for six to nine
                    // hours, 45 for more, and parts of at least fifteen minutes.
                    return "Riposi intermedi" +
                    "\r\n(1) Gli Stati mernbri prendono tutte le misure necessarie affinche, fermo restando il livello di tutela previsto dal regolamento (CEE)n.3820/85 owero, in difetto .dall'accordo AETR, le persone che effettuano operazioni rnobili di autotrasporto, senza pregiudizio dell'articolo 2,paragrafo 1,non lavorino in nessun caso per piu di sei ore consecutive senza un riposo interrnedio. L'orario di lavoro deve essere interrotto da riposi intermedi di almeno trenta minuti se il totale delle ore di lavoro compreso fra sei e nove ore, di almeno quarantacinque minuti se supera le nove ore." +
                    "\r\n(2) I riposl intermedi possono essere suddivisi in periodi non inferiori a quindici minuti ciascuno.";
                  }
                // Paragraphs (2) and (4): the 56-hour week tied to the directive's working-time
                // maximum, with driving in third countries counted.
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                  return "(2) Il periodo di guida settimanale non deve superare 56 ore e non deve superare l'orario di lavoro massimo di cui alla direttiva 2002/15/CE." +
                    "\r\n(4) I periodi di guida giornalieri e settimanali comprendono tutti i periodi passati alla guida sia nella Comunità che nei paesi terzi.";
                // Paragraphs (3) and (4): 90 hours over two consecutive weeks. Worked case: 56
                // hours in one week leaves 34 for the next.
                case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
                  return "(3) Il periodo di guida complessivamente accumulato in un periodo di due settimane consecutive non deve superare 90 ore" +
                    "\r\n(4) I periodi di guida giornalieri e settimanali comprendono tutti i periodi passati alla guida sia nella Comunità che nei paesi terzi.";
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                  // For the German tariff this returns the English working-time text, not Italian.
                  if (tariffname == TarifCatalog.Germany.ToString())
                  {
                    return "The working time of the employees may not exceed eight hours. It can only be extended to up to ten hours." +
                    "\r\nThe average weekly working time may not exceed 48 hours. The maximum weekly working time may be extended to 60 hours only if, over four months, an average of 48 hours a week is not exceeded. The fourth and fifth subparagraphs of Article 6(1) of Regulation (EEC) No 3820/85 or, where necessary, the fourth subparagraph of Article 6(1) of the AET Ragreement shall take precedence over this Directive, in so far as the drivers concerned do not exceed an average working time of 48 hours a week over four months.";
                  }
                  else
                  {
                    // Non-German tariffs get the directive heading and subparagraph a) in Italian:
                    // a 48-hour average and a 60-hour maximum over four months.
                    return "Durata massima settimanale della prestazione di lavoro" +
                    "\r\nGli Stati membri provvedono affinché:" +
                    "\r\na) la durata media della settimana lavorativa non superi le quarantotto ore. La durata massima della settimana lavorativa può essere estesa a sessanta ore solo se su un periodo di quattro mesi la media delle ore di lavoro non supera il limite di quarantotto ore settimanali." +
                    "\r\nL'articolo 6, paragrafo 1, quarto e quinto comma, del regolamento (CEE) n. 3820/85 e, se del caso, l'articolo 6, paragrafo 1, quarto comma dell'accordo AETR, prevalgono sulle disposizioni della presente direttiva, purché il personale interessato non superi la media di quarantotto ore di lavoro settimanali su un periodo di quattro mesi;";
                  }
                // Italian gives these kinds only paragraph 6 without the two-reduced-rests
                // subparagraph. That is why two-reduced-rests is grouped with the postponement
                // text below.
                case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
                case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
                  return "(1) I conducenti rispettano i periodi di riposo giornalieri e settimanali." +
                    "\r\n(6) Nel corso di due settimane consecutive i conducenti effettuano almeno:" +
                    "\r\n— due periodi di riposo settimanale regolare, oppure" +
                    "\r\n— un periodo di riposo settimanale regolare ed un periodo di riposo settimanale ridotto di almeno 24 ore. La riduzione è tuttavia compensata da un tempo di riposo equivalente preso entro la fine della terza settimana successiva alla settimana in questione." +
                    "\r\nIl periodo di riposo settimanale comincia al più tardi dopo sei periodi di 24 ore dal termine del precedente periodo di riposo settimanale.";
                // The Italian multi-manning text keeps the reduced-rest sentence under (2), which
                // the German and English EU texts leave out; it closes with (5), the 30-hour
                // window.
                case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
                  return "(1) I conducenti rispettano i periodi di riposo giornalieri e settimanali." +
                    "\r\n(2) I conducenti devono aver effettuato un nuovo periodo di riposo giornaliero nell'arco di 24 ore dal termine del precedente periodo di riposo giornaliero o settimanale." +
                    "\r\nSe la parte di periodo di riposo giornaliero effettuata entro le previste 24 ore è di almeno 9 ore ma inferiore a 11, tale periodo di riposo è considerato un riposo giornaliero ridotto." +
                    "\r\n(5)  In deroga alle disposizioni del paragrafo 2, in caso di multipresenza i conducenti devono aver effettuato un nuovo periodo di riposo giornaliero di almeno 9 ore nell'arco di 30 ore dal termine di un periodo di riposo giornaliero o settimanale";
                // No tariff check here: every tariff gets the Italian text with (1) to (4). The
                // German block adds a preamble for the German tariff, and the English block tests
                // the tariff but returns the same text either way.
                case InfringementNumber.KeineOderNichtGenuegend_taegige_Ruhezeit:
                  return "(1) I conducenti rispettano i periodi di riposo giornalieri e settimanali." +
                    "\r\n(2) I conducenti devono aver effettuato un nuovo periodo di riposo giornaliero nell'arco di 24 ore dal termine del precedente periodo di riposo giornaliero o settimanale." +
                    "\r\nSe la parte di periodo di riposo giornaliero effettuata entro le previste 24 ore è di almeno 9 ore ma inferiore a 11, tale periodo di riposo è considerato un riposo giornaliero ridotto." +
                    "\r\n(3) Un periodo di riposo giornaliero può essere prolungato e convertito in un periodo di riposo settimanale regolare o un periodo di riposo settimanale ridotto." +
                    "\r\n(4) I conducenti non possono effettuare più di tre periodi di riposo giornaliero ridotto tra due periodi di riposo settimanale.";
                // Five kinds share the postponement text,
                // I37_Weekly_rest_in_international_transport_insufficient among them. Worked case
                // from (6 bis): the weekly rest may be pushed back by up to twelve 24-hour
                // periods, 288 hours.
                case InfringementNumber.Wochenruhezeit_Verschoben:
                case InfringementNumber.I16_Compensated_weekly_rest:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                  return "(6 bis) In deroga alle disposizioni del paragrafo 6, il conducente che effettua un singolo servizio occasionale di trasporto internazionale di passeggeri, quale definito nel regolamento (CE) n. 1073/2009 del Parlamento europeo e del Consiglio, del 21 ottobre 2009, che fissa norme comuni per l’accesso al mercato internazionale dei servizi di trasporto effettuati con autobus, può rinviare il suo periodo di riposo settimanale di dodici periodi di 24 ore consecutivi al massimo a partire dal precedente periodo di riposo settimanale regolare, a condizione che:" +
                    "\r\n  a) il servizio abbia una durata di almeno 24 ore consecutive in uno Stato membro o in un paese terzo a cui si applica il presente regolamento diverso da quello in cui il servizio ha avuto inizio;" +
                    "\r\n  b) dopo il ricorso alla deroga il conducente usufruisca di:" +
                    "\r\n    i)  due regolari periodi di riposo settimanale; oppure" +
                    "\r\n    ii) un periodo regolare di riposo settimanale ed un periodo ridotto di riposo settimanale di almeno 24 ore. La riduzione è tuttavia compensata da un equivalente periodo di riposo ininterrotto entro la fine della terza settimana successiva al termine del periodo di deroga;" +
                    "\r\n  c) dopo il 1o gennaio 2014, il veicolo sia munito di un apparecchio di controllo conformemente ai requisiti dell’allegato I B del regolamento (CEE) n. 3821/85; nonché" +
                    "\r\n  d) dopo il 1o gennaio 2014, in caso di guida tra le 22:00 e le 6:00, vi siano più conducenti a bordo del veicolo oppure il periodo di guida di cui all’articolo 7 sia ridotto a tre ore." +
                    "\r\n(7) Qualsiasi riposo preso a compensazione di un periodo di riposo settimanale ridotto è attaccato a un altro periodo di riposo di almeno 9 ore." +
                    "\r\n(9) Un periodo di riposo settimanale che cade in due settimane può essere conteggiato in una delle due, ma non in entrambe.";
                // The Italian text adds subparagraph b), under which working time for several
                // employers is the sum of all hours worked; the German and English texts quote
                // only a). No tariff check applies.
                case InfringementNumber.I27_Week_average_exceeded:
                  return "a) la durata media della settimana lavorativa non superi le quarantotto ore. La durata massima della settimana lavorativa può essere estesa a sessanta ore solo se su un periodo di quattro mesi la media delle ore di lavoro non supera il limite di quarantotto ore settimanali." +
                    "\r\nL'articolo 6, paragrafo 1, quarto e quinto comma, del regolamento (CEE) n. 3820/85 e, se del caso, l'articolo 6, paragrafo 1, quarto comma dell'accordo AETR, prevalgono sulle disposizioni della presente direttiva, purché il personale interessato non superi la media di quarantotto ore di lavoro settimanali su un periodo di quattro mesi;" +
                    "\r\nb) la durata della prestazione lavorativa per conto di più datori di lavoro sia pari alla somma di tutte le ore di lavoro effettuate. Il datore di lavoro chiede per iscritto al lavoratore mobile il numero di ore di lavoro prestate ad un altro datore di lavoro. Il lavoratore mobile fornisce tali informazioni per iscritto.";
                // The one paragraph on daily use of record sheets or driver cards, in Italian, for
                // every tariff.
                case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                  return "I conducenti utilizzano i fogli di registrazione o le carte del conducente per ciascun giorno in cui guidano, a partire dal momento in cui prendono in consegna il veicolo. Il foglio di registrazione o la carta del conducente sono ritirati solo alla fine del periodo di lavoro giornaliero, a meno che il loro ritiro sia autorizzato diversamente. Nessun foglio di registrazione o carta del conducente deve essere utilizzato per un periodo più lungo di quello per il quale era destinato.";
                // The same list as the German EU block, Schaublatt_Plombe included, with
                // paragraphs (1), (2), (5) a) and (6).
                case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                case InfringementNumber.I55_Tachodisk_departure_time_missing:
                case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                case InfringementNumber.I59_Tachodisk_start_km_missing:
                case InfringementNumber.I58_Tachodisk_end_km_missing:
                case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
                case InfringementNumber.I61_Tachodisk_damaged:
                case InfringementNumber.Schaublatt_Beschaedigt:
                case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                case InfringementNumber.Schaublatt_FalscheZeit:
                case InfringementNumber.Schaublatt_KeineLeerblaetter:
                case InfringementNumber.I65_Tachodisk_not_present:
                case InfringementNumber.Schaublatt_Mehrfahrer:
                case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                case InfringementNumber.Schaublatt_Entnommen:
                case InfringementNumber.Schaublatt_FalscheFahrerkarte:
                case InfringementNumber.Schaublatt_Plombe:
                case InfringementNumber.I66_Custom_tachodisk_fault:
                  return "(1) I conducenti utilizzano i fogli di registrazione o le carte del conducente per ciascun giorno in cui guidano, a partire dal momento in cui prendono in consegna il veicolo. Il foglio di registrazione o la carta del conducente sono ritirati solo alla fine del periodo di lavoro giornaliero, a meno che il loro ritiro sia autorizzato diversamente. Nessun foglio di registrazione o carta del conducente deve essere utilizzato per un periodo più lungo di quello per il quale era destinato." +
                    "\r\n(2) I conducenti proteggono adeguatamente i fogli di registrazione e le carte del conducente e non utilizzano fogli di registrazione o carte del conducente sporchi o deteriorati." +
                    "\r\n(5) I conducenti:" +
                    "\r\n    a) assicurano la concordanza tra la registrazione dell’ora sul foglio di registrazione e l’ora ufficiale nel paese di immatricolazione del veicolo;" +
                    "\r\n(6) Ciascun conducente di un veicolo munito di tachigrafo analogico deve apportare sul foglio di registrazione le seguenti indicazioni:" +
                    "\r\n    a) all’inizio dell’utilizzazione del foglio di registrazione, cognome e nome;" +
                    "\r\n    b) data e luogo in cui hanno luogo l’inizio e la fine dell’utilizzazione del foglio;" +
                    "\r\n    c) numero della targa del veicolo al quale è assegnato il conducente prima del primo viaggio registrato sul foglio di registrazione e, in seguito, in caso di cambiamento di veicolo, nel corso dell’utilizzazione del foglio di registrazione;" +
                    "\r\n    d) la lettura del contachilometri:" +
                    "\r\n      i)   prima del primo viaggio registrato sul foglio di registrazione;" +
                    "\r\n      ii)  alla fine dell’ultimo viaggio registrato sul foglio di registrazione;" +
                    "\r\n      iii) in caso di cambio di veicolo durante la giornata di servizio, la lettura effettuata sul primo veicolo al quale è stato assegnato e quella effettuata sul veicolo al quale è assegnato successivamente;" +
                    "\r\n    e) se del caso, l’ora del cambio di veicolo";
                // The border-crossing symbol kind is not listed here, so in Italian it returns
                // "---".
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                case InfringementNumber.KeinLandessymbol:
                  return "(7) Il conducente introduce nel tachigrafo digitale il simbolo del paese in cui inizia il suo periodo di lavoro giornaliero e il simbolo del paese in cui lo termina. Uno Stato membro può tuttavia imporre ai conducenti di veicoli che effettuano un trasporto interno nel proprio territorio di aggiungere al simbolo del paese una specifica geografica più particolareggiata, a condizione di averla notificata alla Commissione anteriormente al 1o aprile 1998." +
                    "\r\nNon è necessario che i conducenti inseriscano le informazioni di cui al primo inciso del primo comma se il tachigrafo registra automaticamente i dati sull’ubicazione in conformità dell’articolo 8.";
                // Manual entry of time away from the vehicle, paragraph (3)(b), for every tariff.
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                case InfringementNumber.FahrerkarteNichtEingesteckt:
                  return "(3) Quando i conducenti si allontanano dal veicolo e non sono pertanto in grado di utilizzare il tachigrafo installato sul veicolo stesso, i periodi di tempo di cui al paragrafo 5, lettera b), punti ii), iii) e iv):" +
                    "\r\nb) se il veicolo è munito di tachigrafo digitale, sono inseriti sulla carta del conducente mediante il dispositivo di inserimento di dati manuale del tachigrafo." +
                    "\r\nGli Stati membri non impongono ai conducenti l’obbligo di presentazione di moduli che attestino le loro attività mentre sono lontani dal veicolo.";
                // Like the English text, this quotes (5)(a) on the record-sheet time as well as
                // (5)(b) with the four activity symbols.
                case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                  return "5. I conducenti:" +
                    "\r\na) assicurano la concordanza tra la registrazione dell’ora sul foglio di registrazione e l’ora ufficiale nel paese di immatricolazione del veicolo;" +
                    "\r\nb) azionano i dispositivi di commutazione che consentono di registrare separatamente e distintamente i seguenti periodi di tempo:" +
                    "\r\n    i)   sotto il simbolo GUIDA: il tempo di guida;" +
                    "\r\n    ii)  sotto il simbolo LAVORO: «altre mansioni», vale a dire attività diverse dalla guida, secondo la definizione di cui all’articolo 3, lettera a), della direttiva 2002/15/CE, e anche altre attività per lo stesso o per un altro datore di lavoro, all’interno o al di fuori del settore dei trasporti;" +
                    "\r\n    iii) sotto il simbolo DISPO: «i tempi di disponibilità», secondo la definizione di cui all’articolo 3, lettera b), della direttiva 2002/15/CE;" +
                    "\r\n    iv)  sotto il simbolo RIPOSA: le interruzioni di guida e i periodi di riposo.";
                // Besides the 10-hour cap on night-work days, the Italian text quotes a second
                // indent on paying for night work, which the German and English texts leave out.
                case InfringementNumber.I36_Night_worktime_exceeded:
                  return "1. Gli Stati membri provvedono affinché: " +
                    "\r\n- qualora sia svolto lavoro notturno l'orario di lavoro giornaliero non superi le dieci ore per ciascun periodo di ventiquattro ore, " +
                    "\r\n- il lavoro notturno sia indennizzato conformemente alla normativa nazionale, ai contratti collettivi, agli accordi tra parti sociali ovvero alle consuetudini nazionali, sempreché il metodo di indennizzazione prescelto sia tale da non compromettere la sicurezza stradale.";
                // Kinds without Italian EU text return "---".
                default:
                  return "---";

              }
            #endregion

            // Languages other than "DEU", "ENG" and "ITA" get an empty string for EU rule sets, so
            // a report shows nothing instead of "---".
            default:
              return "";
          }

        // The Swiss ordinance for digital and analogue tachographs. Each case checks "FRA" and
        // then "ITA", and anything else, including null and "ENG", gets German. Unlike the EU rule
        // sets, there is no English text here.
        case Laws.ARV1_Digital:
        case Laws.CH_ARV1_2011:
          // Each case tests "FRA", then "ITA", then falls back to German. The string comparisons
          // are ordinal and case-sensitive, so "fra", "ENG" and null all get German.
          switch (number)
          {
            // I0_NoInfri returns an empty string for every language, before any language test.
            case InfringementNumber.I0_NoInfri:
              return "";
            // This rule set returns the tachograph-operation article for "Chip" instead of the
            // "--" marker used by the other rule sets.
            case InfringementNumber.NOT_TESTED1:
              if (language == "FRA")
              {
                return "(1)Pendant son activité professionnelle, le conducteur doit maintenir le tachygraphe continuellement en fonction aussi longtemps qu'il se trouve dans le véhicule ou à proximité, et s'en servir de telle manière que la durée de la conduite, des autres travaux, de la disponibilité et des pauses soit clairement indiquée. Lorsque l'équipage est multiple, les conducteurs doivent utiliser le tachygraphe de façon que l'appareil enregistre ces indications de manière distincte, pour chaque conducteur." +
                  "\r\n(2) L'employeur et le conducteur veillent au fonctionnement irréprochable et à l'utilisation et à la manipulation réglementaire du tachygraphe.";
              }
              // Reached only when the language is not "FRA". The two tests never both match, so
              // their order does not change any result.
              if (language == "ITA")
              {
                return "(1) Finché si trova nel veicolo o nelle sue vicinanze, il conducente deve, durante la sua attività, tenere costantemente in funzione il tachigrafo e utilizzarlo in modo che siano registrati puntualmente i periodi di guida, gli altri periodi di lavoro, il tempo di disponibilità e le pause. In caso di equipaggio multiplo, i conducenti utilizzano il tachigrafo in modo che questi dati siano differenziati dall'apparecchio per ciascun conducente." +
                  "\r\n(2) Il datore di lavoro e il conducente provvedono al funzionamento ineccepibile e all'uso corretto del tachigrafo.";
              }
              // The German fallback for NOT_TESTED1: (1) on keeping the tachograph running while
              // in or near the vehicle, and (2) on the joint duty of employer and driver to keep
              // it working and used correctly.
              return "(1) Während der beruflichen Tätigkeit muss der Führer oder die Führerin, solange er oder sie sich im Fahrzeug oder in dessen Nähe befindet, den Fahrtschreiber ständig in Betrieb halten und so bedienen, dass die Lenkzeit, die übrige Arbeitszeit, die Bereitschaftszeit und die Pausen zeitgerecht aufgezeichnet werden. Bei Mehrfachbesatzung haben sie den Fahrtschreiber so zu bedienen, dass diese Angaben unterscheidbar für jeden von ihnen vom Gerät aufgezeichnet werden." +
                "\r\n(2) Der Arbeitgeber und der Führer oder die Führerin sorgen für das einwandfreie Funktionieren und die ordnungsgemässe Benutzung und Bedienung des Fahrtschreibers.";
            // Normal and extended daily driving cite the 9-hour limit, which may rise to 10 hours
            // twice a week. The exception kinds below add the Art. 12 paragraphs 1bis and 1ter.
            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
              if (language == "FRA")
              {
                return "(1) La durée de conduite entre deux temps de repos journaliers consécutifs ou entre un temps de repos journalier et un temps de repos hebdomadaire ne doit pas excéder neuf heures. Deux fois par semaine, elle peut totaliser dix heures.";
              }
              if (language == "ITA")
              {
                return "(1) Il periodo di guida tra un periodo di riposo giornaliero e quello immediatamente successivo o tra un periodo di riposo giornaliero e un periodo di riposo settimanale non può superare 9 ore. Può essere esteso a 10 ore due volte in una settimana.";
              }
              // The German fallback for normal and extended daily driving. Worked case: two
              // 10-hour days and four 9-hour days in a week fit the rule of at most two
              // extensions, 20 + 36 = 56 hours.
              return "(1) Die Lenkzeit zwischen einer täglichen Ruhezeit und der darauf folgenden täglichen Ruhezeit oder zwischen einer täglichen und einer wöchentlichen Ruhezeit darf 9 Stunden nicht überschreiten.Sie darf zweimal pro Woche auf 10 Stunden ausgedehnt werden.";
            // Worked case from (1bis) b.: after a 30-minute break taken just before, the 9-hour
            // limit may be exceeded by up to two hours, to 11, to reach the company site or home
            // for a regular weekly rest. Under (1ter), those two hours must be made up together
            // with a rest by the end of the third following week.
            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
              if (language == "FRA")
              {
                return "(1) La durée de conduite entre deux temps de repos journaliers consécutifs ou entre un temps de repos journalier et un temps de repos hebdomadaire ne doit pas excéder neuf heures. Deux fois par semaine, elle peut totaliser dix heures." +
                  "\r\n(Art. 12) (1bis) À condition de ne pas compromettre la sécurité routière, le conducteur peut, dans des circonstances exceptionnelles, déroger aux art. 5, al. 1 et 2, et 9, al. 1, et dépasser la durée de conduite journalière et hebdomadaire :" +
                  "\r\n    a. d’une heure au maximum, pour atteindre le lieu d’établissement de l’entreprise ou son propre domicile afin de prendre un temps de repos hebdomadaire ;" +
                  "\r\n    b. de deux heures au maximum, pour atteindre le lieu d’établissement de l’entreprise ou son propre domicile afin de prendre un temps de repos hebdomadaire normal, s’il a pris une pause ininterrompue de 30 minutes immédiatement avant la durée de conduite supplémentaire." +
                  "\r\n(1ter) Toute prolongation de la durée de conduite doit être compensée par un temps de repos équivalent. Le conducteur devra prendre ce dernier en bloc avec un temps de repos journalier ou hebdomadaire ininterrompu d’ici la fin de la troisième semaine suivant celle au cours de laquelle la durée de conduite a été prolongée.";
              }
              if (language == "ITA")
              {
                return "(1) Il periodo di guida tra un periodo di riposo giornaliero e quello immediatamente successivo o tra un periodo di riposo giornaliero e un periodo di riposo settimanale non può superare 9 ore. Può essere esteso a 10 ore due volte in una settimana." +
                  "\r\n(Art.12) (1bis) Nella misura in cui la sicurezza della circolazione stradale lo consente, in circostanze eccezionali il conducente può derogare agli articoli 5 capoversi 1 e 2 e 9 capo-verso 1 e superare il periodo di guida giornaliero e settimanale fino a:" +
                  "\r\n    a. un’ora, al fine di raggiungere la sede dell’impresa o il proprio domicilio per effettuare un periodo di riposo settimanale;" +
                  "\r\n    b. due ore, al fine di raggiungere la sede dell’impresa o il proprio domicilio per effettuare un periodo di riposo settimanale regolare, a condizione di aver osservato una pausa di 30 minuti consecutivi subito prima del periodo di guida aggiuntivo." +
                  "\r\n(1ter) Ogni eventuale estensione del tempo di guida deve essere compensata da un periodo di riposo equivalente. Quest’ultimo deve essere effettuato assieme a un periodo di riposo giornaliero o settimanale senza interruzione entro la fine della terza settimana successiva alla settimana in questione.";
              }
              return "(1) Die Lenkzeit zwischen einer täglichen Ruhezeit und der darauf folgenden täglichen Ruhezeit oder zwischen einer täglichen und einer wöchentlichen Ruhezeit darf 9 Stunden nicht überschreiten.Sie darf zweimal pro Woche auf 10 Stunden ausgedehnt werden." +
                "\r\n(Art. 12) (1bis) Sofern es die Verkehrssicherheit erlaubt, kann der Führer oder die Führerin unter aussergewöhnlichen Umständen von Artikel 5 Absätze 1 und 2 sowie 9 Absatz 1 abweichen und die tägliche und die wöchentliche Lenkzeit um bis zu:" +
                "\r\n    a. einer Stunde überschreiten, um den Unternehmensstandort oder seinen oder ihren Wohnsitz zu erreichen, um eine wöchentliche Ruhezeit einzulegen;" +
                "\r\n    b. zwei Stunden überschreiten, um den Unternehmensstandort oder seinen oder ihren Wohnsitz zu erreichen, um eine regelmässige wöchentliche Ruhezeit einzulegen, sofern der zusätzlichen Lenkzeit eine ununterbrochene Fahrtunterbrechung von 30 Minuten unmittelbar vorausgeht." +
                "\r\n(1ter) Jede Lenkzeitverlängerung ist durch eine gleichwertige Ruhezeit auszugleichen. Diese ist zusammen mit einer täglichen oder wöchentlichen Ruhezeit ohne Unterbrechung bis zum Ende der dritten Woche nach der Woche mit der Lenkzeitverlängerung einzulegen.";
            // The Swiss break text says the pause falls away when a daily or weekly rest starts
            // right after the driving. The split allowed under (2) is 15 minutes followed by 30,
            // placed so that (1) is kept.
            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
            case InfringementNumber.KeineOderZuwenigePause_Geteilt:
              if (language == "FRA")
              {
                return "(1) Après 4 heures et demie de conduite, le conducteur doit respecter une pause d'au moins 45 minutes. Cette pause disparaît lorsqu'il entame, immédiatement après, une période de repos quotidien ou un repos hebdomadaire." +
                  "\r\n(2) La pause au sens de l'al. 1 peut être remplacée par une pause d'au moins quinze minutes, suivie d'une autre d'au moins 30 minutes; ces pauses doivent être prises de manière à respecter l'al. 1.";
              }
              if (language == "ITA")
              {
                return "(1) Dopo un periodo di guida di 4 ore e mezzo il conducente deve osservare una pausa di almeno 45 minuti. La pausa decade se inizia immediatamente dopo un periodo di riposo giornaliero o settimanale." +
                  "\r\n(2) La pausa di cui al capoverso 1 può essere suddivisa in una pausa di almeno 15 minuti, seguita da una pausa di almeno 30 minuti; queste pause vanno effettuate in modo da assicurare l'osservanza del capoverso 1.";
              }
              return "(1) Der Führer oder die Führerin hat nach einer Lenkzeit von 4.5 Stunden eine Pause von mindestens 45 Minuten einzulegen. Diese Pause entfällt, sofern direkt anschliessend eine tägliche oder wöchentliche Ruhezeit begonnen wird. " +
                "\r\n(2) Die Pause nach Absatz 1 kann unterteilt werden in eine Pause von mindestens 15 Minuten, gefolgt von einer Pause von mindestens 30 Minuten; diese Pausen sind so zu nehmen, dass Absatz 1 eingehalten ist.";
            // The Swiss text allows a split daily rest of at least 12 hours in total, taken as 3 +
            // 9 hours. It counts any rest under 11 hours within the 24-hour window as reduced,
            // with a floor of 9 hours.
            case InfringementNumber.I6_Daily_rest_insufficient:
            case InfringementNumber.I14_Week_rest_insufficient:
            case InfringementNumber.I5_Too_many_short_weekly_rests:
              if (language == "FRA")
              {
                return "(1) Le conducteur doit avoir pris un temps de repos journalier dans les 24 heures suivant la fin d'un temps de repos journalier ou hebdomadaire." +
                  "\r\n(2) Le temps de repos journalier doit durer au moins onze heures. Il peut être pris en deux tranches, si sa durée totale est de douze heures au moins. La première tranche doit être une période ininterrompue d'au moins trois heures et la seconde une période ininterrompue d'au moins neuf heures." +
                  "\r\n(3)  Le conducteur ne peut pas prendre plus de trois temps de repos journaliers réduits entre deux temps de repos hebdomadaires. Un temps de repos journalier réduit dure au moins neuf heures." +
                  "\r\n(4) Si la partie du temps de repos journalier qui tombe dans la période de 24 heures est de moins de onze heures, ce temps de repos journalier est considéré comme un temps de repos journalier réduit.";
              }
              if (language == "ITA")
              {
                return "(1) Entro 24 ore dalla fine del periodo di riposo giornaliero o settimanale precedente, il conducente deve effettuare un nuovo periodo di riposo giornaliero." +
                  "\r\n(2) Il periodo di riposo giornaliero deve essere di almeno 11 ore. Se di una durata complessiva di almeno 12 ore, può essere suddiviso in due parti. La prima deve essere di una durata ininterrotta di almeno 3 ore e la seconda di una durata ininterrotta di almeno 9 ore." +
                  "\r\n(3) Il conducente non può effettuare più di tre periodi di riposo giornaliero ridotto tra due periodi di riposo settimanale. La durata minima di un periodo di riposo giornaliero ridotto è di 9 ore." +
                  "\r\n(4) Se la parte di periodo di riposo giornaliero effettuata entro le previste 24 ore è inferiore a 11 ore, tale periodo di riposo è considerato un periodo di riposo giornaliero ridotto.";
              }
              // Worked case from (2): a 3-hour part and a 9-hour part total 12 hours and meet the
              // split rule; two parts of 6 hours do not, because the second part must be at least
              // 9 hours.
              return "(1) Der Führer oder die Führerin muss innerhalb von 24 Stunden nach dem Ende der vorangegangenen täglichen oder wöchentlichen Ruhezeit eine neue tägliche Ruhezeit genommen haben. " +
                "\r\n(2) Die tägliche Ruhezeit muss mindestens 11 Stunden umfassen. Sie kann in zwei Teile unterteilt werden, wenn sie insgesamt mindestens 12 Stunden umfasst. Der erste Teil muss einen ununterbrochenen Zeitraum von mindestens 3 Stunden und der zweite Teil einen ununterbrochenen Zeitraum von mindestens 9 Stunden umfassen. " +
                "\r\n(3) Der Führer oder die Führerin darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzierte tägliche Ruhezeiten einlegen.Eine reduzierte tägliche Ruhezeit muss mindestens 9 Stunden umfassen. " +
                "\r\n(4) Beträgt der Teil der täglichen Ruhezeit, der in den 24-Stunden-Zeitraum fällt, weniger als 11 Stunden, so gilt diese tägliche Ruhezeit als reduzierte tägliche Ruhezeit.";
            // The general break kind also cites paragraph 4 (no professional work during breaks).
            // The 6-hour and 9-hour kinds below leave it out.
            case InfringementNumber.I8_Too_much_work_without_pause:
              if (language == "FRA")
              {
                return "(3) Le salarié ne doit pas travailler plus de six heures sans pause. Si la durée totale du temps de travail se situe entre six et neuf heures, la pause sera d'au moins 30 minutes; si elle excède neuf heures, la pause sera d'au moins 45 minutes. Les temps de pause peuvent être répartis en plages d'au moins quinze minutes chacune." +
                  "\r\n(4)  Le conducteur ne peut exercer aucune activité professionnelle durant les pauses visées aux al. 1 à 3.";
              }
              if (language == "ITA")
              {
                return "(3) I lavoratori non possono lavorare più di 6 ore senza effettuare una pausa. Se la durata complessiva del lavoro è di 6 - 9 ore la pausa deve essere di almeno 30 minuti, se supera le 9 ore la pausa deve essere di almeno 45 minuti. Le pause possono essere suddivise in periodi di almeno 15 minuti ciascuno.2" +
                  "\r\n(4) Durante le pause di cui ai capoversi 1-3, il conducente non può esercitare alcuna attività professionale.";
              }
              // The German fallback for I8_Too_much_work_without_pause. Worked case from (3): 9.5
              // hours of work need 45 minutes in parts of at least 15, and (4) forbids
              // professional activity during those breaks.
              return "(3) Arbeitnehmer und Arbeitnehmerinnen dürfen nicht länger als 6 Stunden hintereinander ohne Pause arbeiten. Die Arbeit ist durch eine Pause von mindestens 30 Minuten bei einer Gesamtarbeitszeit von 6–9 Stunden und von mindestens 45 Minuten bei einer Gesamtarbeitszeit von mehr als 9 Stunden zu unterbrechen.Die Pausen können in Pausen von je mindestens 15 Minuten unterteilt werden." +
                "\r\n(4) Während der Pausen nach den Absätzen 1–3 darf der Führer oder die Führerin keine berufliche Tätigkeit ausüben.";
            // Paragraph (2) alone, the 56-hour weekly driving limit, in each language.
            case InfringementNumber.I11_Exceeded_double_week_drive_time:
              if (language == "FRA")
              {
                return "(2) La durée de conduite hebdomadaire ne doit pas dépasser 56 heures.";
              }
              if (language == "ITA")
              {
                return "(2) Il periodo di guida settimanale non può superare 56 ore.";
              }
              return "(2) Die wöchentliche Lenkzeit darf 56 Stunden nicht überschreiten.";
            // Paragraph (3) alone, 90 hours over two consecutive weeks. Worked case: 56 in one
            // week leaves 34 for the next.
            case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
              if (language == "FRA")
              {
                return "(3) La durée totale de conduite ne doit pas dépasser 90 heures en l'espace de deux semaines consécutives.";
              }
              if (language == "ITA")
              {
                return "(3) Il periodo complessivo di guida sull'arco di due settimane consecutive non può superare 90 ore.";
              }
              return "(3) Die Gesamtlenkzeit während zweier aufeinander folgender Wochen darf 90 Stunden nicht überschreiten.";
            // The Swiss averaging period is 26 weeks, against 4 months in the EU texts: at most 48
            // hours on average, with a maximum of 60.
            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
              if (language == "FRA")
              {
                return "(1) Le temps de travail hebdomadaire du salarié ne doit pas excéder 48 heures en moyenne sur une période de 26 semaines. Il peut atteindre 60 heures au maximum.";
              }
              if (language == "ITA")
              {
                return "(1) La durata media della settimana lavorativa del lavoratore non può superare 48 ore in un periodo di 26 settimane. La durata massima della settimana lavorativa può essere estesa a 60 ore";
              }
              // Worked case from (1): over the 26-week window the 48-hour average allows 26 × 48 =
              // 1248 hours in total, and no single week may go past 60.
              return "(1) Die wöchentliche Arbeitszeit des Arbeitnehmers oder der Arbeitnehmerin darf in einem Zeitraum von 26 Wochen einen Wochendurchschnitt von 48 Stunden nicht überschreiten. Die wöchentliche Höchstarbeitszeit kann bis zu 60 Stunden betragen.";
            // The Swiss two-week kind cites only (1) and (3): two weekly rests of at least 45
            // hours within two weeks, each starting no later than six 24-hour periods after the
            // previous one. Worked case: 2 × 45 = 90 hours of weekly rest in two weeks.
            case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
              if (language == "FRA")
              {
                return "(1) En l'espace de deux semaines, le conducteur doit observer deux temps de repos hebdomadaires de 45 heures chacun." +
                  "\r\n(3) Un temps de repos hebdomadaire commence au plus tard à la fin de six périodes de 24 heures à compter du temps de repos hebdomadaire précédent.";
              }
              if (language == "ITA")
              {
                return "(1) Nel corso di due settimane il conducente deve effettuare due periodi di riposo settimanale ciascuno di almeno 45 ore." +
                  "\r\n(3) Un periodo di riposo settimanale deve cominciare al più tardi dopo sei periodi di 24 ore dalla fine del precedente periodo di riposo settimanale.";
              }
              return "(1) Der Führer oder die Führerin muss innerhalb von zwei Wochen zwei wöchentliche Ruhezeiten von je mindestens 45 Stunden einhalten." +
                "\r\n(3) Eine wöchentliche Ruhezeit muss spätestens am Ende von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit beginnen.";
            // The Swiss text for KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos combines (2),
            // the 11-hour daily rest that may be split 3 + 9, with (6), the 30-hour window for a
            // 9-hour rest in multi-manning.
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
              if (language == "FRA")
              {
                return "(2) Le temps de repos journalier doit durer au moins onze heures. Il peut être pris en deux tranches, si sa durée totale est de douze heures au moins. La première tranche doit être une période ininterrompue d'au moins trois heures et la seconde une période ininterrompue d'au moins neuf heures." +
                  "\r\n(6) S'agissant de la conduite en équipage, le conducteur doit avoir pris un temps de repos journalier d'au moins neuf heures dans les 30 heures suivant la fin d'un temps de repos journalier ou hebdomadaire.";
              }
              if (language == "ITA")
              {
                return "(2) Il periodo di riposo giornaliero deve essere di almeno 11 ore. Se di una durata complessiva di almeno 12 ore, può essere suddiviso in due parti. La prima deve essere di una durata ininterrotta di almeno 3 ore e la seconda di una durata ininterrotta di almeno 9 ore." +
                  "\r\n(6) In caso di equipaggio multiplo, il conducente deve effettuare un nuovo periodo di riposo giornaliero di almeno 9 ore entro 30 ore dalla fine di un periodo di riposo giornaliero o settimanale.";
              }
              return "(2) Die tägliche Ruhezeit muss mindestens 11 Stunden umfassen. Sie kann in zwei Teile unterteilt werden, wenn sie insgesamt mindestens 12 Stunden umfasst. Der erste Teil muss einen ununterbrochenen Zeitraum von mindestens 3 Stunden und der zweite Teil einen ununterbrochenen Zeitraum von mindestens 9 Stunden umfassen. " +
                "\r\n(6) Bei Mehrfachbesatzung muss der Führer oder die Führerin innerhalb von 30 Stunden nach dem Ende einer täglichen oder wöchentlichen Ruhezeit eine neue tägliche Ruhezeit von mindestens 9 Stunden genommen haben.";
            // I17 and I18 get paragraph (3) alone; the I8 case above returns its own literal that
            // also carries (4). Worked case from (3): 8 hours of work need at least 30 minutes,
            // which may be two periods of 15.
            case InfringementNumber.I17_Work_pause_30_min_incomplete:
            case InfringementNumber.I18_Work_pause_45_min_incomplete:
              if (language == "FRA")
              {
                return "(3) Le salarié ne doit pas travailler plus de six heures sans pause. Si la durée totale du temps de travail se situe entre six et neuf heures, la pause sera d'au moins 30 minutes; si elle excède neuf heures, la pause sera d'au moins 45 minutes. Les temps de pause peuvent être répartis en plages d'au moins quinze minutes chacune.";
              }
              if (language == "ITA")
              {
                return "(3) I lavoratori non possono lavorare più di 6 ore senza effettuare una pausa. Se la durata complessiva del lavoro è di 6 - 9 ore la pausa deve essere di almeno 30 minuti, se supera le 9 ore la pausa deve essere di almeno 45 minuti. Le pause possono essere suddivise in periodi di almeno 15 minuti ciascuno.";
              }
              return "(3) Arbeitnehmer und Arbeitnehmerinnen dürfen nicht länger als 6 Stunden hintereinander ohne Pause arbeiten. Die Arbeit ist durch eine Pause von mindestens 30 Minuten bei einer Gesamtarbeitszeit von 6–9 Stunden und von mindestens 45 Minuten bei einer Gesamtarbeitszeit von mehr als 9 Stunden zu unterbrechen.Die Pausen können in Pausen von je mindestens 15 Minuten unterteilt werden.";
            // Postponement is limited to 12 periods of 24 hours, for a single international round
            // trip of at least 24 hours abroad, in a vehicle with a digital tachograph.
            case InfringementNumber.Wochenruhezeit_Verschoben:
            case InfringementNumber.I16_Compensated_weekly_rest:
              if (language == "FRA")
              {
                return "(1)En dérogation à l'art. 11, al. 3, le conducteur peut repousser le début de son repos hebdomadaire de douze périodes de 24 heures consécutives au maximum à compter de la fin du précédent temps de repos hebdomadaire normal, si:" +
                  "\r\n    a. le conducteur effectue un seul circuit de transport international de personnes (art. 8, al. 1, let. f, de l'O du 4 nov. 2009 sur le transport de voyageurs2);" +
                  "\r\n    b. le transport se déroule dans un autre Etat que celui où il a commencé durant au moins 24 heures consécutives; et" +
                  "\r\n    c. le véhicule est équipé d'un tachygraphe numérique.";
              }
              if (language == "ITA")
              {
                return "(1) In deroga all'articolo 11 capoverso 3, il conducente può rinviare l'inizio del periodo di riposo settimanale fino a un massimo di dodici periodi di 24 ore consecutivi a partire dalla fine del precedente periodo di riposo settimanale regolare se:" +
                  "\r\n    a. effettua un'unica corsa circolare transfrontaliera di persone (art. 8 cpv. 1 lett. f dell'O del 4 nov. 20092 sul trasporto di viaggiatori);" +
                  "\r\n    b. la corsa circolare ha una durata di almeno 24 ore consecutive in uno Stato diverso da quello in cui la corsa ha avuto inizio; e" +
                  "\r\n    c. il veicolo è equipaggiato con un tachigrafo3 digitale.";
              }
              return "(1) Abweichend von Artikel 11 Absatz 3 darf der Führer oder die Führerin den Beginn der wöchentlichen Ruhezeit auf bis zu zwölf aufeinander folgende 24-Stunden-Zeiträume nach dem Ende der vorangegangenen regelmässigen wöchentlichen Ruhezeit verschieben, wenn: " +
                "\r\n    a. der Führer oder die Führerin im grenzüberschreitenden Personenverkehr für eine einzelne Rundfahrt (Art. 8 Abs. 1 Bst. f der V vom 4. Nov. 2009 über die Personenbeförderung) eingesetzt wird; " +
                "\r\n    b. die Fahrt mindestens 24 aufeinander folgende Stunden in einem anderen Staat als in dem Staat, in dem sie begonnen wurde, dauert; und " +
                "\r\n    c. das Fahrzeug mit einem digitalen Fahrtschreiber ausgerüstet ist.";
            // I27_Week_average_exceeded gets the same 26-week wording as I12 above, in each
            // language, but from its own literals, so a change to one case does not reach the
            // other.
            case InfringementNumber.I27_Week_average_exceeded:
              if (language == "FRA")
              {
                return "(1) Le temps de travail hebdomadaire du salarié ne doit pas excéder 48 heures en moyenne sur une période de 26 semaines. Il peut atteindre 60 heures au maximum.";
              }
              if (language == "ITA")
              {
                return "(1) La durata media della settimana lavorativa del lavoratore non può superare 48 ore in un periodo di 26 settimane. La durata massima della settimana lavorativa può essere estesa a 60 ore.";
              }
              return "(1) Die wöchentliche Arbeitszeit des Arbeitnehmers oder der Arbeitnehmerin darf in einem Zeitraum von 26 Wochen einen Wochendurchschnitt von 48 Stunden nicht überschreiten. Die wöchentliche Höchstarbeitszeit kann bis zu 60 Stunden betragen.";
            // Reduced weekly rest and two-reduced-rests share paragraphs 1, 2, 7 and 8. Paragraph
            // 7 allows both rests to be cut to 24 hours in international goods transport, with
            // paragraph 8 setting the compensation that follows.
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
            case InfringementNumber.I30_Weekly_rest_insufficient:
            case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
              if (language == "FRA")
              {
                return "(1) En l'espace de deux semaines, le conducteur doit observer deux temps de repos hebdomadaires de 45 heures chacun." +
                  "\r\n(2) Un des temps de repos peut être ramené à 24 heures (temps de repos hebdomadaire réduit). La réduction doit être compensée par une période de repos équivalente prise en bloc dans les trois semaines qui suivent." +
                  "\r\n(7) En dérogation à l’al. 2, les deux temps de repos peuvent être réduits à 24 heures :" +
                  "\r\na. si le conducteur effectue des transports internationaux de choses ;" +
                  "\r\nb. si les deux temps de repos hebdomadaires réduits consécutifs commencent en dehors du pays de domicile du conducteur et du pays d’établissement de l’em-ployeur ; et" +
                  "\r\nc. si, au cours de quatre semaines consécutives, le conducteur prend au minimum quatre temps de repos hebdomadaires, dont au moins deux sont des temps de repos hebdomadaires normaux." +
                  "\r\n(8) Si deux temps de repos hebdomadaires réduits consécutifs ont été pris conformément à l’al. 7, le temps de repos hebdomadaire normal suivant est précédé d’un temps de repos en guise de compensation de ces deux temps de repos hebdomadaires réduits. Ce temps de repos compensatoire et le temps de repos hebdomadaire normal suivant doivent être pris consécutivement.";
              }
              if (language == "ITA")
              {
                return "(1) Nel corso di due settimane il conducente deve effettuare due periodi di riposo settimanale ciascuno di almeno 45 ore." +
                  "\r\n(2) Uno dei due periodi di riposo può essere ridotto fino a un minimo di 24 ore (periodo di riposo settimanale ridotto). La riduzione deve essere compensata da un periodo di riposo equivalente e ininterrotto nel corso delle seguenti tre settimane." +
                  "\r\n(7) In deroga al capoverso 2, i due periodi di riposo possono essere ridotti a 24 ore se:" +
                  "\r\na. il conducente effettua trasporti internazionali di cose;" +
                  "\r\nb. i due periodi di riposo settimanale ridotti consecutivi iniziano al di fuori dello Stato di domicilio del conducente e della sede dell’impresa; e" +
                  "\r\nc. nel corso di quattro settimane consecutive sono effettuati almeno quattro pe-riodi di riposo settimanale, di cui almeno due regolari." +
                  "\r\n(8) Laddove siano stati effettuati consecutivamente due periodi di riposo settimanale ridotti di cui al capoverso 7, il successivo periodo di riposo settimanale regolare deve essere preceduto da un periodo di riposo a compensazione dei due suddetti periodi ridotti. Il periodo a compensazione e il successivo periodo di riposo settimanale rego-lare devono essere presi in una sola volta.";
              }
              // Worked case from (7) and (8): both weekly rests may be cut to 24 hours only in
              // international goods transport, with both starting outside the home country and the
              // company site, and with four weekly rests, two regular, in four weeks. Each cut
              // falls 45 − 24 = 21 hours short, 42 for two, and (8) puts the compensating rest
              // directly before the next regular weekly rest.
              return "(1) Der Führer oder die Führerin muss innerhalb von zwei Wochen zwei wöchentliche Ruhezeiten von je mindestens 45 Stunden einhalten. " +
                "\r\n(2) Eine der beiden Ruhezeiten darf bis auf 24 Stunden reduziert werden(reduzierte wöchentliche Ruhezeit). Die Reduzierung ist durch eine gleichwertige und ununterbrochene Ruhezeit innerhalb der folgenden drei Wochen auszugleichen." +
                "\r\n(7) In Abweichung von Absatz 2 können beide Ruhezeiten auf 24 Stunden reduziert werden, wenn:" +
                "\r\n    a. der Führer oder die Führerin im grenzüberschreitenden Sachentransport tätig ist;" +
                "\r\n    b. die zwei aufeinanderfolgenden reduzierten wöchentlichen Ruhezeiten ausserhalb des Landes des Wohnsitzes des Führers oder der Führerin und des Unternehmensstandortes beginnen; und" +
                "\r\n    c. in vier aufeinanderfolgenden Wochen mindestens vier wöchentliche Ruhezeiten eingelegt werden, von denen mindestens zwei regelmässige wöchentliche Ruhezeiten sind." +
                "\r\n(8) Wurden zwei aufeinanderfolgende reduzierte wöchentliche Ruhezeiten nach Absatz 7 eingelegt, ist vor der nächsten regelmässigen wöchentlichen Ruhezeit eine Ruhezeit als Ausgleich für diese beiden reduzierten wöchentlichen Ruhezeiten einzulegen. Der Ausgleich für die beiden reduzierten wöchentlichen Ruhezeiten und die anschliessende regelmässige wöchentliche Ruhezeit sind am Stück zu beziehen.";
            // Night driving here cites the Swiss reduction of driving time to 3 hours between
            // 22:00 and 06:00, unless the vehicle is multi-manned.
            case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
              if (language == "FRA")
              {
                return "(2) Lors de transports effectués entre 22 h 00 et 6 h 00, la durée de conduite selon l'art. 8, al. 1, est réduite à trois heures, sauf en cas de conduite en équipage.";
              }
              if (language == "ITA")
              {
                return "(2) In caso di guida tra le 22.00 e le 6.00, il periodo di guida di cui all'articolo 8 capoverso 1 deve essere ridotto a 3 ore, tranne che in presenza di equipaggio multiplo.";
              }
              return "(2) Bei Fahrten zwischen 22.00 Uhr und 06.00 Uhr ist die Lenkzeit nach Artikel 8 Absatz 1 auf drei Stunden zu verkürzen, ausser bei Mehrfachbesatzung.";
            // This is the German record-sheet text for ARV1. The ARV2 branch further down reaches
            // this case through a recursive call.
            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
            case InfringementNumber.I55_Tachodisk_departure_time_missing:
            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
            case InfringementNumber.I59_Tachodisk_start_km_missing:
            case InfringementNumber.I58_Tachodisk_end_km_missing:
            case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
            case InfringementNumber.I61_Tachodisk_damaged:
            case InfringementNumber.Schaublatt_Beschaedigt:
            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
            case InfringementNumber.Schaublatt_FalscheZeit:
            case InfringementNumber.Schaublatt_KeineLeerblaetter:
            case InfringementNumber.I65_Tachodisk_not_present:
            case InfringementNumber.Schaublatt_Mehrfahrer:
            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
            case InfringementNumber.Schaublatt_Entnommen:
            case InfringementNumber.Schaublatt_FalscheFahrerkarte:
            case InfringementNumber.I66_Custom_tachodisk_fault:
              // The French record-sheet text quotes (1), (2), (4), (5) and (6) without (3), as the
              // Italian and German versions do.
              if (language == "FRA")
              {
                return "(1) Le conducteur porte les inscriptions suivantes sur le disque d'enregistrement:" +
                  "\r\na. avant d'introduire le disque d'enregistrement:" +
                  "\r\n    1. son nom et son prénom ainsi que le numéro de la plaque d'immatriculation du véhicule utilisé," +
                  "\r\n    2. le kilométrage avant le début de la course;" +
                  "\r\nb. avant d'introduire et après avoir retiré le disque d'enregistrement: la date et le lieu;" +
                  "\r\nc. après avoir retiré le disque, au terme de la dernière course de la journée: le nouveau kilométrage et le total des kilomètres parcourus;" +
                  "\r\nd. en cas de changement de véhicule pendant la journée: le relevé du compteur kilométrique auquel il a été affecté et de celui auquel il va être affecté;" +
                  "\r\ne. le cas échéant, l'heure du changement de véhicule." +
                  "\r\n(2)  Lorsque, par suite de son éloignement du véhicule, le conducteur ne peut utiliser le tachygraphe, il porte au fur et à mesure les indications relatives à la durée du travail, de la disponibilité et du repos, de façon lisible sur le disque, manuellement ou par un autre moyen approprié. Les inscriptions manuelles ne doivent pas compromettre les enregistrements de l'appareil." +
                  "\r\n(4) Aucun disque d'enregistrement ne peut être utilisé pour une période plus longue que celle pour laquelle il a été destiné." +
                  "\r\n(5) Le conducteur emporte dans son véhicule suffisamment de disques d'enregistrement vierges, appropriés au tachygraphe. Il ne peut utiliser des disques d'enregistrement souillés ou endommagés, et il doit protéger les disques d'enregistrement de manière adéquate. En cas d'endommagement d'un disque qui contient des enregistrements, le conducteur doit joindre le disque endommagé au disque de réserve utilisé pour le remplacer." +
                  "\r\n(6)  L'employeur délivre les disques d'enregistrement gratuitement au salarié et lui remet, sur demande, une copie des disques utilisés.";
              }
              if (language == "ITA")
              {
                return "(1) Il conducente deve apportare sul disco le seguenti indicazioni:" +
                  "\r\na. Prima di inserire il disco:" +
                  "\r\n    1. cognome e nome nonché numero di targa del veicolo impiegato," +
                  "\r\n    2. stato del contachilometri prima della corsa;" +
                  "\r\nb. prima dell'inserimento del disco e dopo la sua estrazione: data e luogo;" +
                  "\r\nc. dopo l'estrazione del disco, terminata l'ultima corsa della giornata: il nuovo stato del contachilometri e il totale dei chilometri percorsi;" +
                  "\r\nd. in caso di cambio di veicolo durante la giornata: i chilometri percorsi con il veicolo precedente e con il nuovo veicolo;" +
                  "\r\ne. eventualmente l'ora del cambio di veicolo." +
                  "\r\n(2) Se non è in grado di utilizzare il tachigrafo poiché non si trova nelle vicinanze del veicolo, il conducente deve iscrivere costantemente sul disco i dati relativi ai periodi di lavoro e di riposo e ai tempi di disponibilità, a mano o in altro modo idoneo, in maniera leggibile. Le iscrizioni fatte a mano non devono pregiudicare le registrazioni dell'apparecchio." +
                  "\r\n(4) Nessun disco deve essere utilizzato per un periodo più lungo di quello per il quale è destinato." +
                  "\r\n(5) Il conducente deve tenere nel veicolo un numero sufficiente di dischi vuoti omologati per lil tachigrafo pertinente. Non può utilizzare dischi sporchi o danneggiati; i dischi devono essere adeguatamente protetti. Se è danneggiato, il disco contenente registrazioni deve essere accluso al disco di riserva utilizzato per la sostituzione." +
                  "\r\n(6) Il datore di lavoro deve mettere gratuitamente a disposizione del lavoratore i dischi e, a richiesta, consegnargli una copia dei dischi utilizzati.";
              }
              // The German fallback. The ARV2 record-sheet case below reaches this return as well,
              // through its recursive call with the law set to CH_ARV1_2011.
              return "(1) Der Führer oder die Führerin hat auf dem Einlageblatt folgende Angaben einzutragen: " +
                "\r\na.vor dem Einlegen des Einlageblattes:" +
                "\r\n  1. seinen oder ihren Namen und Vornamen sowie die Kontrollschildnummer des benutzten Fahrzeugs, " +
                "\r\n  2. den Kilometerstand vor Beginn der Fahrt;" +
                "\r\nb.vor dem Einlegen und nach Herausnahme des Einlageblattes: das Datum und den Ort;" +
                "\r\nc.nach Herausnahme des Blattes nach der letzten Fahrt des Tages: den neuen Kilometerstand und das Total der gefahrenen Kilometer;" +
                "\r\nd.bei einem Fahrzeugwechsel während des Tages: den Kilometerstand des vorherigen und des neuen Fahrzeugs;" +
                "\r\ne.gegebenenfalls die Zeit des Fahrzeugwechsels." +
                "\r\n(2) Befindet sich der Führer oder die Führerin nicht in der Nähe des Fahrzeugs und ist dadurch nicht in der Lage, den Fahrtschreiber zu bedienen, so hat er oder sie laufend die Angaben über die Arbeits-, Bereitschafts- und Ruhezeiten von Hand oder auf andere geeignete Weise leserlich auf dem Einlageblatt einzutragen. Die handschriftlichen Eintragungen dürfen die Aufzeichnungen des Gerätes nicht beeinträchtigen." +
                "\r\n(4) Kein Einlageblatt darf über den Zeitraum hinaus verwendet werden, für den es bestimmt ist." +
                "\r\n(5) Der Führer oder die Führerin muss auf dem Fahrzeug genügend leere Einlageblätter mitführen, die für den betreffenden Fahrtschreiber zugelassen sind. Er oder sie darf keine beschmutzten oder beschädigten Einlageblätter verwenden und muss die Einlageblätter sachgemäss schützen. Wird ein Einlageblatt, das bereits Aufzeichnungen aufweist, beschädigt, ist dieses dem ersatzweise verwendeten Einlageblatt beizufügen." +
                "\r\n(6) Der Arbeitgeber hat dem Arbeitnehmer oder der Arbeitnehmerin die Einlageblätter unentgeltlich zur Verfügung zu stellen und ihnen auf Verlangen eine Kopie der benützten Blätter auszuhändigen.";
            // ARV1 includes I43_Missing_Border_Crossing_Place_Entry. Its text asks for the country
            // entered at the first possible stop after a border, a sentence that the ARV2 text for
            // these kinds does not contain.
            case InfringementNumber.I31_Country_entry_shift_start_missing:
            case InfringementNumber.I32_Country_entry_shift_end_missing:
            case InfringementNumber.KeinLandessymbol:
            case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
              if (language == "FRA")
              {
                return "Utilisation du tachygraphe numérique" +
                  "\r\n(1) Le conducteur saisit le pays du début et de la fin de l’activité professionnelle dans le tachygraphe. Il saisit en outre, au début du prochain arrêt possible après le franchisse-ment de la frontière nationale, le pays dans lequel il est entré. Ces manipulations ne sont pas nécessaires si le tachygraphe est relié à un service de positionnement reposant sur un système de navigation par satellite et enregistre automatiquement ces données.";
              }
              if (language == "ITA")
              {
                return "Uso del tachigrafo digitale" +
                  "\r\n(1) Il conducente deve inserire nel tachigrafo il Paese d’inizio e di fine dell’attività pro-fessionale. All’inizio della prima sosta utile dopo aver attraversato il confine di Stato, deve inoltre inserire il Paese in cui è entrato. L’inserimento non è necessario se il tachigrafo è collegato a un servizio di posizionamento satellitare e registra automati-camente queste informazioni.";
              }
              return "Bedienung des digitalen Fahrtschreibers " +
                "\r\n(1) Der Führer oder die Führerin hat das Land des Beginns und des Endes der beruflichen Tätigkeit in den Fahrtschreiber einzugeben. Ferner hat er oder sie zu Beginn des nächstmöglichen Halts nach Überqueren der Landesgrenze das Land einzugeben, in das eingereist wurde. Diese Eingaben sind nicht erforderlich, wenn der Fahrtschreiber mit einem Positionsbestimmungsdienst auf der Basis eines Satellitennavigationssys-tems verbunden ist und diese Angaben automatisch aufzeichnet.";
            // Ferry/train here cites the combined-transport rule: rest may be interrupted at most
            // twice, for no more than 1 hour in total.
            case InfringementNumber.I47_Ferry_symbol_entered_too_late:
              if (language == "FRA")
              {
                return "Utilisation du tachygraphe numérique" +
                  "\r\n(2)  Si le conducteur prend le temps passé en transport combiné comme temps de repos journalier normal ou comme temps de repos hebdomadaire réduit, il peut interrompre le temps de repos deux fois au maximum, pour autant que la durée des interruptions ne dépasse pas une heure au total.";
              }
              if (language == "ITA")
              {
                return "Uso del tachigrafo digitale" +
                  "\r\n(2) Se il tempo trascorso durante il trasporto combinato è conteggiato come periodo di riposo giornaliero regolare o settimanale ridotto, il conducente può interromperlo al massimo due volte se la durata complessiva delle interruzioni non supera l’ora.";
              }
              return "Bedienung des digitalen Fahrtschreibers " +
                "\r\n(2)  Nimmt der Führer oder die Führerin die Zeit während des kombinierten Transports als regelmässige tägliche Ruhezeit oder als reduzierte wöchentliche Ruhezeit, so darf er oder sie die Ruhezeit höchstens zweimal unterbrechen, wenn die Dauer der Unterbrechungen insgesamt eine Stunde nicht überschreitet.";
            // Paragraph (2) keeps both cards inserted through the whole working activity, and (3)
            // asks for manual entry of time away from the vehicle before driving on. ARV2 returns
            // the same three texts from its own literals.
            case InfringementNumber.I34_Manual_tachograph_entry_missing:
            case InfringementNumber.FahrerkarteNichtEingesteckt:
              if (language == "FRA")
              {
                return "(2) La carte du conducteur et celle du passager doivent rester insérées pendant toute la durée de l'activité professionnelle. En introduisant et en retirant la carte de conducteur, le conducteur doit répondre par oui ou par non aux ordres de saisie donnés par l'appareil.3" +
                  "\r\n(3) Lorsque, par suite de son éloignement du véhicule, le conducteur ne peut pas utiliser le tachygraphe, il saisit manuellement dans l'appareil les informations concernant la durée du travail, de la disponibilité et du repos avant de poursuivre le trajet.";
              }
              if (language == "ITA")
              {
                return "(2) Le carte del conducente e del secondo conducente devono rimanere inserite nell'apparecchio durante l'intera durata dell'attività professionale. Nell'inserire e nell'estrarre la carta, il conducente deve rispondere «sì» o «no» alle richieste di input dell'apparecchio." +
                  "\r\n(3) Se non è in grado di utilizzare il tachigrafo poiché non si trova nelle vicinanze del veicolo, il conducente deve, prima di riprendere la corsa, inserire manualmente nell'apparecchio i dati relativi ai periodi di lavoro e di riposo e ai tempi di disponibilità.4";
              }
              return "(2) Die Fahrer- und die Beifahrerkarte müssen während der gesamten beruflichen Tätigkeit eingesteckt bleiben. Beim Einstecken und bei der Entnahme der Fahrerkarte muss der Führer oder die Führerin die Eingabeaufforderungen des Fahrtschreibers mit Ja oder Nein beantworten." +
                "\r\n(3) Befindet sich der Führer oder die Führerin nicht in der Nähe des Fahrzeugs und ist dadurch nicht in der Lage, den Fahrtschreiber zu bedienen, so hat er oder sie die Angaben über die Arbeits-, Bereitschafts- und Ruhezeiten vor der Weiterfahrt manuell in das Gerät einzugeben.";
            // An operating-safety article with a heading in each language. ARV2 returns the same
            // wording from its own literals.
            case InfringementNumber.I33_Vehicle_check_before_departure_missing:
              if (language == "FRA")
              {
                return "Garanties de sécurité" +
                  "\r\nLes véhicules ne peuvent circuler que s'ils sont en parfait état de fonctionnement et répondent aux prescriptions. Ils doivent être construits et entretenus de manière que les règles de la circulation puissent être observées, que le conducteur, les passagers et les autres usagers de la route ne soient pas mis en danger et que la chaussée ne subisse aucun dommage.";
              }
              if (language == "ITA")
              {
                return "Garanzie di sicurezza" +
                  "\r\nI veicoli possono circolare soltanto se sono in perfetto stato di sicurezza e conformi alle prescrizioni. Essi devono essere costruiti e tenuti in modo che le norme della circolazione possano essere osservate, che il conducente, i passeggeri e gli altri utenti della strada non siano messi in pericolo e che la strada non venga danneggiata.";
              }
              return "Betriebssicherheit" +
                "\r\nFahrzeuge dürfen nur in betriebssicherem und vorschriftsgemässem Zustand verkehren. Sie müssen so beschaffen und unterhalten sein, dass die Verkehrsregeln befolgt werden können und dass Führer, Mitfahrende und andere Strassenbenützer nicht gefährdet und die Strassen nicht beschädigt werden.";
            // Night work has only a German text, returned for every language.
            case InfringementNumber.I36_Night_worktime_exceeded:
              return "Bei Nachtarbeit darf die tägliche Arbeitszeit für den einzelnen Arbeit-nehmenden max. 9 Stunden in einem Zeitraum von 10 Stunden betragen.";
            // Kinds not mapped for ARV1, including the border-crossing variants' neighbours such
            // as regular-service kinds, return "---".
            default:
              return "---";
          }

        // Swiss ordinance 2, also used for taxis. Only German texts exist. French and Italian
        // return an empty string for most kinds, and any other language gets German.
        case Laws.CH_ARV2_98:
        case Laws.CH_ARV2_98_100pTaxi:
          // Kinds with no case here, among them I30_Weekly_rest_insufficient,
          // I37_Weekly_rest_in_international_transport_insufficient, I27_Week_average_exceeded,
          // I39_Night_drive_exceeded_international_person_transport and
          // I36_Night_worktime_exceeded, reach the default for every language.
          switch (number)
          {
            case InfringementNumber.I0_NoInfri:
              return "";
            case InfringementNumber.NOT_TESTED1:
              // NOT_TESTED1 returns an empty string for "FRA" and "ITA", and German text for any
              // other language.
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // German text: paragraphs (1) to (3) on running the tachograph, private trips in
              // pause position, and opening the device at most once a day. The same three
              // paragraphs appear again inside the Art. 15 part of the record-sheet text below.
              return "(1) Solange sich ein Führer im Fahrzeug oder in dessen Nähe befindet, muss er den Fahrtschreiber während seiner beruflichen Tätigkeit ständig in Betrieb halten und so bedienen, dass die Lenkzeit, die übrige Arbeitszeit und die Pausen richtig aufgezeichnet werden und für jeden einzelnen Führer zweifelsfrei ersichtlich sind. " +
                "\r\n(2) Werden mit dem Fahrzeug Privatfahrten ausgeführt, so ist der Fahrtschreiber ständig in Betrieb zu halten; dabei ist die Pausenstellung (Stellung «0» oder «Stuhl») zu wählen. Lässt die Pausenstellung keine eindeutige Unterscheidung zwischen privaten und berufsmässigen Fahrten zu, so führt der Führer eine fortlaufende Kontrolle über die von ihm getätigten Privatfahrten." +
                "\r\n(3) Der Führer muss den Fahrtschreiber auf Verlangen der Vollzugsbehörde öffnen und die notwendigen Auskünfte erteilen. Er darf ihn unterwegs für die Funktionskontrolle öffnen, jedoch höchstens einmal im Tag.";
            // ARV2 has a single 9-hour daily limit. The extended kind below returns an empty
            // string, not "---", for every language.
            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // German text: a single 9-hour limit between two consecutive daily rests, with no
              // twice-a-week extension, unlike ARV1.
              return "(1) Die Lenkzeit zwischen zwei aufeinander folgenden täglichen Ruhezeiten (Art. 9) darf 9 Stunden nicht überschreiten.";
            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
              return "";
            // The break kinds return an empty string for "FRA" and "ITA".
            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
            case InfringementNumber.KeineOderZuwenigePause_Geteilt:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // The ARV2 break rule differs from ARV1: 45 minutes after 4.5 hours, or 30 minutes
              // or 2 × 20 minutes if the break is taken earlier.
              return "Der Führer hat nach einer Lenkzeit von 4½ Stunden eine Pause von mindestens 45 Minuten einzulegen, sofern er nicht direkt anschliessend eine tägliche Ruhezeit oder einen wöchentlichen Ruhetag beginnt. Legt der Führer die Pause vor Ablauf von 4.5 Stunden Lenkzeit ein, genügen eine Pause von 30 Minuten oder zwei Pausen von je 20 Minuten. Während der Pausen darf der Führer kein Fahrzeug lenken.";
            // I6 and I14 share the daily-rest text, and I5 has its own case further down with the
            // same German wording. Worked case from (2): a rest split 8 + 2 + 2 hours meets all
            // three conditions, 12 hours in total, one part of at least 8 and none under 1.
            case InfringementNumber.I6_Daily_rest_insufficient:
            case InfringementNumber.I14_Week_rest_insufficient:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // ARV2 daily rest is 11 of the preceding 24 hours, which may drop to 9 hours three
              // times a week. It may be split into at most 3 parts if one part is at least 8
              // hours, none is under 1 hour, and the total is at least 12 hours.
              return "(1) Der Führer muss zu jedem Zeitpunkt seiner beruflichen Tätigkeit 11 der vorangegangenen 24 Stunden als zusammenhängende Ruhezeit verbracht haben. Diese darf dreimal je Woche bis auf 9 Stunden verkürzt werden." +
                "\r\n(2) Der Führer darf innerhalb von 24 Stunden die tägliche Ruhezeit in höchstens drei Teile unterteilen, sofern: " +
                "\r\na. einer der Zeitabschnitte mindestens 8 Stunden beträgt; " +
                "\r\nb. kein Zeitabschnitt weniger als 1 Stunde beträgt; und " +
                "\r\nc. die Ruhezeit insgesamt mindestens 12 Stunden beträgt";
            // ARV2 work breaks are tiered by daily working time: up to 7 hours needs 20 minutes;
            // over 7 and up to 9 hours needs 30 or 2 × 20 minutes; over 9 hours needs 60, 2 × 30
            // or 3 × 20 minutes. No more than 5.5 hours of work may lie between breaks.
            case InfringementNumber.I8_Too_much_work_without_pause:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // Worked case from (3): 8 hours of work need 30 minutes or two breaks of 20; 10
              // hours need an hour, two of 30 or three of 20. Under (4), no more than 5.5 hours of
              // work may lie between breaks, so a 10-hour day needs a break before hour 5.5.
              return "(2) Der Arbeitnehmer hat spätestens nach einer Arbeitszeit von 5½ Stunden eine Arbeitspause einzulegen, sofern er nicht direkt anschliessend eine tägliche oder wöchentliche Ruhezeit beginnt. Während der Arbeitspausen darf der Arbeitnehmer keine berufliche Tätigkeit ausüben. " +
                "\r\n(3) Arbeitspausen sind wie folgt einzulegen: " +
                "\r\na. bei einer täglichen Arbeitszeit bis zu 7 Stunden: eine Pause von mindestens 20 Minuten; " +
                "\r\nb. bei einer täglichen Arbeitszeit über 7 Stunden höchstens aber 9 Stunden: eine Pause von mindestens 30 Minuten oder zwei Pausen von je mindestens 20 Minuten; " +
                "\r\nc. bei einer täglichen Arbeitszeit über 9 Stunden: eine Pause von mindestens einer Stunde oder zwei Pausen von mindestens je 30 Minuten oder drei Pausen von mindestens je 20 Minuten. " +
                "\r\n(4) Der Arbeitnehmer muss die Pausen nach Absatz 3 so verteilen, dass zwischen zwei " +
                "\r\nArbeitspausen oder zwischen einer Arbeitspause und einer täglichen oder wöchentlichen Ruhezeit nicht mehr als 5½ Stunden Arbeitszeit fallen.";
            // A separate case with the same German wording as the daily-rest case above. The two
            // literals are independent, so a change to one does not reach the other.
            case InfringementNumber.I5_Too_many_short_weekly_rests:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              return "(1) Der Führer muss zu jedem Zeitpunkt seiner beruflichen Tätigkeit 11 der vorangegangenen 24 Stunden als zusammenhängende Ruhezeit verbracht haben. Diese darf dreimal je Woche bis auf 9 Stunden verkürzt werden." +
                "\r\n(2) Der Führer darf innerhalb von 24 Stunden die tägliche Ruhezeit in höchstens drei Teile unterteilen, sofern: " +
                "\r\na. einer der Zeitabschnitte mindestens 8 Stunden beträgt; " +
                "\r\nb. kein Zeitabschnitt weniger als 1 Stunde beträgt; und " +
                "\r\nc. die Ruhezeit insgesamt mindestens 12 Stunden beträgt";
            // Paragraph (3) says the daily and weekly driving maximums hold even with overtime;
            // the text gives no hour figures of its own.
            case InfringementNumber.I11_Exceeded_double_week_drive_time:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              return "(3) Die tägliche und die wöchentliche Höchstlenkzeit darf auch bei Überzeitarbeit (Art. 6) nicht überschritten werden.";
            // The two-week driving kind and the weekly working-time kind share the 48-hour weekly
            // maximum (53 hours for taxi operations) and the overtime reporting rule.
            case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // Worked case from the quoted text: the weekly maximum is 48 hours, 53 in taxi
              // operations, 5 hours more. A week with more than 4 overtime hours must be reported
              // each quarter, within 14 days of its end.
              return "(5.1) Die wöchentliche Höchstarbeitszeit des Arbeitnehmers beträgt 48 Stunden und in Taxibetrieben 53 Stunden." +
                "\r\n(6.2) Wurden in einer Woche mehr als 4 Überstunden geleistet, so meldet der Arbeitgeber dies der Vollzugsbehörde vierteljährlich, und zwar innerhalb von 14 Tagen nach Quartalsende.";
            // ARV2 weekly rest is one rest day of at least 24 hours per week. Self-employed
            // drivers need two per two weeks, with at most 12 working days between them.
            case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
            // Unlike most ARV2 cases, these kinds have French and Italian texts. Paragraph (1)
            // ties the rest day to a Sunday or public holiday except in the cases of paragraph 2,
            // and (5) forbids professional activity on it.
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
              if (language == "FRA")
              {
                return "(1) Chaque semaine, le salarié doit observer un repos d’au moins 24 heures consécutives. Le repos quotidien(art. 9) précédera ou suivra immédiatement le repos hebdomadaire.Sauf dans les cas prévus à l’al. 2, le jour de repos hebdomadaire doit coïncider avec un dimanche ou un jour férié; le salarié devrait pouvoir le passer à son domicile." +
                  "\r\n(4) Le conducteur indépendant observera, en l’espace de deux semaines, deux jours de repos, chacun de 24 heures consécutives au moins. Entre deux jours de repos, il peut exercer son activité professionnelle pendant douze jours au maximum." +
                  "\r\n(5) Durant le jour de repos (al. 1 et 4), il n’est pas permis d’exercer une activité professionnelle.";
              }
              if (language == "ITA")
              {
                return "(1) Ogni settimana, il lavoratore deve osservare un giorno di riposo di almeno 24 ore consecutive. Il riposo quotidiano (art. 9) deve precedere o seguire immediatamente il riposo settimanale. Eccetto nei casi previsti al capoverso 2, il giorno di riposo settimanale deve coincidere con una domenica o con un giorno festivo; il lavoratore deve poterlo trascorrere a domicilio." +
                  "\r\n(4) Il conducente indipendente deve osservare, nel corso di due settimane, due giorni di riposo, ciascuno di almeno 24 ore consecutive. Tra due giorni di riposo, egli può esercitare la sua attività professionale durante al massimo 12 giorni." +
                  "\r\n(5) Durante il giorno di riposo (cpv. 1 e 4) non può essere esercitata nessuna attività professionale.";
              }
              return "(1) Jede Woche hat der Arbeitnehmer einen Ruhetag von mindestens 24 zusammenhängenden Stunden einzuhalten. Die tägliche Ruhezeit (Art. 9) muss unmittelbar vorausgehen oder folgen. Der Ruhetag muss, abgesehen von den Ausnahmen nach Absatz 2, auf einen Sonntag oder Feiertag fallen; er soll am Wohnort zugebracht werden können." +
                "\r\n(4) Der selbständigerwerbende Führer hat innert zweier Wochen zwei Ruhetage von mindestens je 24 zusammenhängenden Stunden einzuhalten. Zwischen zwei Ruhetagen dürfen höchstens zwölf Tage mit beruflicher Tätigkeit liegen." +
                "\r\n(5) Am Ruhetag (Abs. 1 und 4) darf keine berufliche Tätigkeit ausgeübt werden.";
            case InfringementNumber.I17_Work_pause_30_min_incomplete:
            case InfringementNumber.I18_Work_pause_45_min_incomplete:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // I17 and I18 return their own literal, with the same paragraphs (2) to (4) as the
              // I8 case above. A change to one case does not reach the other.
              return "(2) Der Arbeitnehmer hat spätestens nach einer Arbeitszeit von 5½ Stunden eine Arbeitspause einzulegen, sofern er nicht direkt anschliessend eine tägliche oder wöchentliche Ruhezeit beginnt. Während der Arbeitspausen darf der Arbeitnehmer keine berufliche Tätigkeit ausüben. " +
                "\r\n(3) Arbeitspausen sind wie folgt einzulegen: " +
                "\r\na. bei einer täglichen Arbeitszeit bis zu 7 Stunden: eine Pause von mindestens 20 Minuten; " +
                "\r\nb. bei einer täglichen Arbeitszeit über 7 Stunden höchstens aber 9 Stunden: eine Pause von mindestens 30 Minuten oder zwei Pausen von je mindestens 20 Minuten; " +
                "\r\nc. bei einer täglichen Arbeitszeit über 9 Stunden: eine Pause von mindestens einer Stunde oder zwei Pausen von mindestens je 30 Minuten oder drei Pausen von mindestens je 20 Minuten. " +
                "\r\n(4) Der Arbeitnehmer muss die Pausen nach Absatz 3 so verteilen, dass zwischen zwei Arbeitspausen oder zwischen einer Arbeitspause und einer täglichen oder wöchentlichen Ruhezeit nicht mehr als 5.5 Stunden Arbeitszeit fallen. werden können.";
            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
            case InfringementNumber.I55_Tachodisk_departure_time_missing:
            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
            case InfringementNumber.I59_Tachodisk_start_km_missing:
            case InfringementNumber.I58_Tachodisk_end_km_missing:
            case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
            case InfringementNumber.I61_Tachodisk_damaged:
            case InfringementNumber.Schaublatt_Beschaedigt:
            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
            case InfringementNumber.Schaublatt_FalscheZeit:
            case InfringementNumber.Schaublatt_KeineLeerblaetter:
            case InfringementNumber.I65_Tachodisk_not_present:
            case InfringementNumber.Schaublatt_Mehrfahrer:
            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
            case InfringementNumber.Schaublatt_Entnommen:
            case InfringementNumber.Schaublatt_FalscheFahrerkarte:
            case InfringementNumber.I66_Custom_tachodisk_fault:
              if (language == "FRA")
              {
                return "";
              }
              if (language == "ITA")
              {
                return "";
              }
              // ARV2 refers to ARV1 Art. 14a for analogue tachograph use. The law is switched to
              // ARV1 so that the recursive call below returns the ARV1 record-sheet text for the
              // same kind. Without the switch the call would come back into this same case and
              // recurse without end. The language is already known not to be "FRA" or "ITA" here,
              // so the appended part is the German ARV1 text.
              Laws previousLaw = lawSettings.Law;
              lawSettings.Law = Laws.CH_ARV1_2011;
              // The ARV2 part quotes Art. 14 on means of control, Art. 15 on operating the
              // tachograph, Art. 16 on record sheets, and Art. 16a, which points to ARV1 articles
              // for certain tachographs. The heading "(Art. 14a ARV 1)" then introduces the text
              // that the recursive call returns.
              string text = "(Art. 14 ARV 2) Kontrollmittel" +
                "\r\nZur Kontrolle der Einhaltung der Arbeits-, Lenk- und Ruhezeit (Art. 5–12) dienen namentlich: " +
                "\r\na. die Aufzeichnungen des Fahrtschreibers (Art. 15 bis 16a); " +
                "\r\nb. die Eintragungen im Arbeitsbuch (Art. 17 und 18), in betriebsinternen Tagesrapporten (Art. 19 Abs. 1) oder in Kontrollkarten (Art. 25 Abs. 4); " +
                "\r\nc. die Eintragungen in der Aufstellung über die Arbeits-, Lenk- und Ruhezeit (Art. 21). " +
                "\r\n\r\n(Art. 15) Bedienung des Fahrtschreibers " +
                "\r\n(1) Solange sich ein Führer im Fahrzeug oder in dessen Nähe befindet, muss er den Fahrtschreiber während seiner beruflichen Tätigkeit ständig in Betrieb halten und so bedienen, dass die Lenkzeit, die übrige Arbeitszeit und die Pausen richtig aufgezeichnet werden und für jeden einzelnen Führer zweifelsfrei ersichtlich sind. " +
                "\r\n(2) Werden mit dem Fahrzeug Privatfahrten ausgeführt, so ist der Fahrtschreiber ständig in Betrieb zu halten; dabei ist die Pausenstellung (Stellung «0» oder «Stuhl») zu wählen. Lässt die Pausenstellung keine eindeutige Unterscheidung zwischen privaten und berufsmässigen Fahrten zu, so führt der Führer eine fortlaufende Kontrolle über die von ihm getätigten Privatfahrten." +
                "\r\n(3) Der Führer muss den Fahrtschreiber auf Verlangen der Vollzugsbehörde öffnen und die notwendigen Auskünfte erteilen. Er darf ihn unterwegs für die Funktionskontrolle öffnen, jedoch höchstens einmal im Tag. " +
                "\r\n\r\n(Art. 16) Einlageblätter des Fahrtschreibers " +
                "\r\n(1) Auf dem Fahrzeug sind genügend leere, zum Fahrtschreiber passende Einlageblätter bzw. Wochenbündel mitzuführen; war der Vortag ein Arbeitstag, so ist auch das beschriebene Einlageblatt dieses Tages oder eine Kopie davon mitzuführen. Es dürfen nur typengeprüfte Einlageblätter verwendet werden, die für das betreffende Gerät zugelassen sind. Der Führer hat die Blätter sorgfältig aufzubewahren. " +
                "\r\n(2) Für jedes Fahrzeug ist je Tag nur ein Einlageblatt zu verwenden; jedes Einlageblatt darf nur einmal benützt werden. Leisten mehr als zwei Führer ihre gesamte Tagesarbeit auf dem gleichen, mit einem Eintage-Fahrtschreiber ausgerüsteten Fahrzeug (Schichtbetrieb), so kann die Vollzugsbehörde jedem Führer die Verwendung eines separaten Einlageblattes gestatten, wenn auf diesem die gesamte Tagesarbeit des Führers aufgezeichnet wird und dadurch eine wirksamere Kontrolle ermöglicht wird. Die Bewilligung wird auf ein Jahr befristet; dem ASTRA ist eine Kopie zuzustellen. Das ASTRA kann in besonderen Fällen weitere Ausnahmen gestatten. " +
                "\r\n(3) Der Führer muss jeden Tag vor der Übernahme des Fahrzeugs auf dem Einlageblatt des Eintage-Fahrtschreibers seinen Namen und gegebenenfalls den des zweiten Führers in lesbarer Schrift vermerken, ferner Datum, Kontrollschildnummer des Fahrzeugs und Kilometerstand vor Beginn der Fahrt. Spätestens bei Arbeitsende ist der neue Kilometerstand und das Total der gefahrenen Kilometer zu vermerken; die Namen der Führer sind zu berichtigen, wenn Änderungen eingetreten sind. " +
                "\r\n(4) Beim Wochen-Fahrtschreiber ist das vollständige Wochenbündel vor der Übernahme des Fahrzeugs am ersten Arbeitstag der Woche einzulegen; das erste Blatt muss nach Absatz 3 beschriftet sein. Am Ende der laufenden Woche nimmt der Führer das vollständige Bündel aus dem Fahrtschreiber heraus und trägt auf dem ersten Blatt des Bündels den neuen Kilometerstand und das Total der gefahrenen Kilometer ein. Gleichzeitig trägt er die Namen auf den übrigen Blättern ein. " +
                "\r\n(5) Spezielle Einzel-Einlageblätter dürfen in dafür geeigneten Wochen-Fahrtschreibern verwendet werden; sie sind nach Absatz 3 zu beschriften. Die Vollzugsbehörde kann jedoch im Einzelfall vorschreiben, dass Wochenbündel verwendet werden, sofern der Gebrauch einzelner Einlageblätter zu einer unzulänglichen Kontrolle führt. Eine solche Verfügung ist dem Betroffenen schriftlich mitzuteilen und zu begründen; dem ASTRA ist eine Kopie zuzustellen. " +
                "\r\n(6) Wird das Fahrzeug am gleichen Tag von mehr als zwei Führern gelenkt, müssen die weiteren Führer ihren Namen, entsprechend der von ihnen benützten Position «1» bzw. «2» am Fahrtschreiber, neben dem Namen des Führers 1 oder 2 eintragen; sie können ihren Namen mit der zutreffenden Angabe «1» bzw. «2» auch im nicht grafierten Feld des Einlageblattes eintragen. " +
                "\r\n(7) Freiwillige Vermerke auf den Einlageblättern dürfen die Auswertung nicht erschweren. " +
                "\r\n(8) Die gebrauchten Einlageblätter und Wochenbündel sind dem Arbeitgeber spätestens am ersten Arbeitstag der folgenden Woche abzugeben, bei Fahrten im Ausland nach der Rückkehr in die Schweiz. Das einzelne Wochenbündel muss geheftet werden. Einlageblätter und Wochenbündel sind in zeitlicher Reihenfolge und nach Fahrzeugen geordnet aufzubewahren (Art. 23 Abs. 3)." +
                "\r\n\r\n(Art. 16a) Fahrtenschreiber nach Art. 100 Abs. 2 bis 4 VTS" +
                "\r\nIst das Fahrzeug mit einem Fahrtschreiber nach Artikel 100 Absätze 2 bis 4 VTS oder einem vom Bundesrat als gleichwertig anerkannten Fahrtschreiber (Art. 222 Abs. 9 Bst. c zweiter Satz VTS) ausgerüstet, so gelten anstelle der Artikel 14, 15 Absätze 1 und 3, 16, 17, 18, 23 und 28 Absatz 2 der vorliegenden Verordnung die Artikel 13–15, 16a, 18, 21 Absatz 2 und 24 Absätze 3–5 ARV 1." +
                "\r\n\r\n(Art. 14a ARV 1) Bedienung des analogen Fahrtenschreibers\r\n" + ExtededLawText(lawSettings, number, language);
              // Restore the caller's law, because lawSettings is the caller's object and later
              // lookups or callers would otherwise see ARV1. The restore happens only after the
              // recursive call has returned normally.
              lawSettings.Law = previousLaw;
              // The result is the ARV2 articles followed by the German ARV1 record-sheet text,
              // joined by the line break after that heading.
              return text;
            // The border-crossing kind is not listed here, so ARV2 returns "---" for it. The ARV2
            // text covers only the start and end country entries.
            case InfringementNumber.I31_Country_entry_shift_start_missing:
            case InfringementNumber.I32_Country_entry_shift_end_missing:
            case InfringementNumber.KeinLandessymbol:
              if (language == "FRA")
              {
                return "Utilisation du tachygraphe numérique" +
                  "\r\n(1) Le conducteur saisit le pays du début et de la fin de l'activité professionnelle dans le tachygraphe. Cette manipulation n'est pas nécessaire si le tachygraphe est relié à un service de positionnement reposant sur un système de navigation par satellite et enregistre automatiquement ces données.";
              }
              if (language == "ITA")
              {
                return "Uso del tachigrafo digitale" +
                  "\r\n(1) Il conducente deve inserire nel tachigrafo il Paese d'inizio e di fine dell'attività professionale. L'inserimento non è necessario se il tachigrafo è collegato a un servizio di posizionamento satellitare e registra automaticamente queste informazioni.";
              }
              return "Bedienung des digitalen Fahrtschreibers " +
                "\r\n(1) Der Führer oder die Führerin hat das Land des Beginns und des Endes der beruflichen Tätigkeit in den Fahrtschreiber einzugeben. Diese Eingabe ist nicht erforderlich, wenn der Fahrtschreiber mit einem Positionsbestimmungsdienst auf der Basis eines Satellitennavigationssystems verbunden ist und diese Angaben automatisch aufzeichnet.";
            // The same card and manual-entry texts as ARV1, held in ARV2's own literals.
            case InfringementNumber.I34_Manual_tachograph_entry_missing:
            case InfringementNumber.FahrerkarteNichtEingesteckt:
              if (language == "FRA")
              {
                return "(2) La carte du conducteur et celle du passager doivent rester insérées pendant toute la durée de l'activité professionnelle. En introduisant et en retirant la carte de conducteur, le conducteur doit répondre par oui ou par non aux ordres de saisie donnés par l'appareil.3" +
                  "\r\n(3) Lorsque, par suite de son éloignement du véhicule, le conducteur ne peut pas utiliser le tachygraphe, il saisit manuellement dans l'appareil les informations concernant la durée du travail, de la disponibilité et du repos avant de poursuivre le trajet.";
              }
              if (language == "ITA")
              {
                return "(2) Le carte del conducente e del secondo conducente devono rimanere inserite nell'apparecchio durante l'intera durata dell'attività professionale. Nell'inserire e nell'estrarre la carta, il conducente deve rispondere «sì» o «no» alle richieste di input dell'apparecchio." +
                  "\r\n(3) Se non è in grado di utilizzare il tachigrafo poiché non si trova nelle vicinanze del veicolo, il conducente deve, prima di riprendere la corsa, inserire manualmente nell'apparecchio i dati relativi ai periodi di lavoro e di riposo e ai tempi di disponibilità.4";
              }
              return "(2) Die Fahrer- und die Beifahrerkarte müssen während der gesamten beruflichen Tätigkeit eingesteckt bleiben. Beim Einstecken und bei der Entnahme der Fahrerkarte muss der Führer oder die Führerin die Eingabeaufforderungen des Fahrtschreibers mit Ja oder Nein beantworten." +
                "\r\n(3) Befindet sich der Führer oder die Führerin nicht in der Nähe des Fahrzeugs und ist dadurch nicht in der Lage, den Fahrtschreiber zu bedienen, so hat er oder sie die Angaben über die Arbeits-, Bereitschafts- und Ruhezeiten vor der Weiterfahrt manuell in das Gerät einzugeben.";
            // The same operating-safety texts as ARV1, held in ARV2's own literals.
            case InfringementNumber.I33_Vehicle_check_before_departure_missing:
              if (language == "FRA")
              {
                return "Garanties de sécurité" +
                  "\r\nLes véhicules ne peuvent circuler que s'ils sont en parfait état de fonctionnement et répondent aux prescriptions. Ils doivent être construits et entretenus de manière que les règles de la circulation puissent être observées, que le conducteur, les passagers et les autres usagers de la route ne soient pas mis en danger et que la chaussée ne subisse aucun dommage.";
              }
              if (language == "ITA")
              {
                return "Garanzie di sicurezza" +
                  "\r\nI veicoli possono circolare soltanto se sono in perfetto stato di sicurezza e conformi alle prescrizioni. Essi devono essere costruiti e tenuti in modo che le norme della circolazione possano essere osservate, che il conducente, i passeggeri e gli altri utenti della strada non siano messi in pericolo e che la strada non venga danneggiata.";
              }
              return "Betriebssicherheit" +
                "\r\nFahrzeuge dürfen nur in betriebssicherem und vorschriftsgemässem Zustand verkehren. Sie müssen so beschaffen und unterhalten sein, dass die Verkehrsregeln befolgt werden können und dass Führer, Mitfahrende und andere Strassenbenützer nicht gefährdet und die Strassen nicht beschädigt werden.";
            // Unmapped ARV2 kinds, including night driving and ferry/train, return "---".
            default:
              return "---";
          }

        // These are summary texts in German only; the language argument is ignored. Unmapped kinds
        // return "-" here instead of the "---" used by the other rule sets.
        case Laws.ASTRA:
        case Laws.ASTRA_Backup:
          switch (number)
          {
            // I0_NoInfri and NOT_TESTED1 keep the markers "" and "--" used by the agreement and EU
            // rule sets. Here "-" comes only from the night-work case and the default.
            case InfringementNumber.I0_NoInfri:
              return "";
            case InfringementNumber.NOT_TESTED1:
              return "--";
            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
              // The same Art. 12 paragraphs (2) to (5) as the EU German text, after a first
              // sentence that also names the interval between a daily and a weekly rest.
              return "Die tägliche Lenkzeit zwischen zwei täglichen Ruhezeiten oder zwischen einer täglichen und einer wöchentlichen Ruhezeit darf 9 Stunden nicht überschreiten. Die tägliche Lenkzeit darf jedoch höchstens zweimal in der Woche auf höchstens 10 Stunden verlängert werden." +
                "\r\n(Art. 12:) (2) Sofern die Sicherheit im Straßenverkehr nicht gefährdet wird, kann der Fahrer unter außergewöhnlichen Umständen auch von Artikel 6 Absätze 1 und 2 und von Artikel 8 Absatz 2 abweichen, indem er die tägliche und die wöchentliche Lenkzeit um bis zu eine Stunde überschreitet, um die Betriebsstätte des Arbeitgebers oder den Wohnsitz des Fahrers zu erreichen, um eine wöchentliche Ruhezeit einzulegen." +
                "\r\n(3) Unter den gleichen Bedingungen kann der Fahrer die tägliche und die wöchentliche Lenkzeit um bis zu zwei Stunden überschreiten, sofern eine ununterbrochene Fahrtunterbrechung von 30 Minuten eingelegt wurde, die der zusätzlichen Lenkzeit zur Erreichung der Betriebsstätte des Arbeitgebers oder des Wohnsitzes des Fahrers, um dort eine regelmäßige wöchentliche Ruhezeit einzulegen, unmittelbar vorausgeht." +
                "\r\n(4) Der Fahrer hat Art und Grund dieser Abweichung spätestens bei Erreichen des Bestimmungsorts oder des geeigneten Halteplatzes handschriftlich auf dem Schaublatt des Kontrollgeräts, einem Ausdruck aus dem Kontrollgerät oder im Arbeitszeitplan zu vermerken." +
                "\r\n(5) Jede Lenkzeitverlängerung wird durch eine gleichwertige Ruhepause ausgeglichen, die zusammen mit einer beliebigen Ruhezeit ohne Unterbrechung bis zum Ende der dritten Woche nach der betreffenden Woche genommen werden muss.";
            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
            case InfringementNumber.KeineOderZuwenigePause_Geteilt:
              // Worked case: 4.5 hours of driving need 45 minutes, or 15 minutes followed by 30.
              return "Nach einer Lenkdauer von viereinhalb Stunden hat ein Fahrer eine ununterbrochene Fahrtunterbrechung von wenigstens 45 Minuten einzulegen, sofern er keine Ruhezeit einlegt. " +
                "\r\nDiese Unterbrechung kann durch eine Unterbrechung von mindestens 15 Minuten, gefolgt von einer Unterbrechung von mindestens 30 Minuten, ersetz werde, die in die Lenkzeit so einzufügen sind, dass die Bestimmungen des Absatz 1 eingehalten werden.";
            case InfringementNumber.I6_Daily_rest_insufficient:
            case InfringementNumber.I14_Week_rest_insufficient:
            case InfringementNumber.I5_Too_many_short_weekly_rests:
              // Summary definitions rather than quoted paragraphs. Worked case: a 10-hour rest is
              // at least 9 but under 11 hours, so it counts as reduced, and a fourth such rest
              // between two weekly rests goes past the limit of three.
              return "Regelmässige tägliche Ruhezeit" +
                "\r\nist eine Ruhepause von mindestens 11 Stunden. Diese regelmässige tägliche Ruhezeit kann auch in zwei Teilen genommen werden, wobei der erste Teil einen ununterbrochenen Zeitraum von mindestens 3 Stunden und der zweite Teil einen ununterbrochenen Zeitraum von mindestens 9 Stunden umfassen muss (Total somit 12 Stunden)." +
                "\r\nReduzierte tägliche Ruhezeit " +
                "\r\nist eine Ruhepause von mindestens 9 Stunden, aber weniger als 11 Stunden. Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzerte tägliche Ruhezeiten einlegen.";
            case InfringementNumber.I8_Too_much_work_without_pause:
            case InfringementNumber.I17_Work_pause_30_min_incomplete:
            case InfringementNumber.I18_Work_pause_45_min_incomplete:
              // Worked case: 10 hours of total work need at least 45 minutes, in parts of at least
              // 15. The last sentence lets a driving break count as a work break and the reverse.
              return "Das Fahrpersonal hat nach einer Arbeitszeit von sechs Sunden eine Ruhepause von mindestens 30 Minuten einzulegen." +
                "\r\nBei einer Gesamtarbeitszeit von mehr als neun Stunden beträgt die Ruhepause mindestens 45 Minutein." +
                "\r\nDie Ruhepausen können in Pausen von einer Minestdauer von 15 Minuten aufgeteilt werden." +
                "\r\nLenkpause kann gleichzeitig auch Arbeitspause sein und umgekehrt.";
            case InfringementNumber.I11_Exceeded_double_week_drive_time:
              // "ZweiWochen" cites the 56-hour weekly limit, worked as 4 × 9 + 2 × 10 = 56 hours.
              // "ZweiWochen2" below cites the 90-hour two-week limit.
              return "Die wöchentliche Lenkzeit darf 56 Stunden (4x9 und 2x10 Std.) nicht überschreiten und nicht dazu führen, dass die in der Richtlinie 2002/15/EG bzw. ARV Art. 8 Abs. 1 (Umsetzung Richtlinie) festgelegte wöchentliche Höchstarbeitszeit überschritten wird. ";
            case InfringementNumber.ZuvieleLenkzeit_ZweiWochen2:
              // Worked case: 46 and 44 hours of driving in two consecutive weeks reach exactly 90.
              return "Sie summierte Gesamtlenkzeit während zweier aufeinander folgender Wochen darf 90 Stunden nicht überschreiten.";
            // I12 and I27 share the 48-hour average with a 60-hour maximum over four months.
            // Worked case: 60 hours in one week and 36 in the next average 48.
            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
            case InfringementNumber.I27_Week_average_exceeded:
              return "Die durchschnittliche wöchentliche Arbeitszeit des Fahrpersonals darf 48 Stunden nicht überschreiten.  Die wöchentliche Höchstarbeitszeit kann bis zu 60 Stunden betragen, sofern der Wochendurchschnitt in einem Zeitraum von vier Monaten 48 Stunden nicht übersteigt. ";
            case InfringementNumber.KeineOderNichtGenuegendRuhezeit_ZweiWochen:
              // Only the rule on when a weekly rest must start, six 24-hour periods or 144 hours
              // after the previous one ended. The text itself sets aside the passenger-transport
              // exception.
              return "Eine wöchentliche Ruhezeit (Gütertransport oder 'normaler' Personenverkehr bzw. nicht unter die Ausnahme VO EG 561/2006 Art. 8  Abs. 6a fallend) beginnt spätestens am Ende von sechs 24-Stunden-Zeiträumen nach dem Ende der vorangegangenen wöchentlichen Ruhezeit.";
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit_zweiKomandos:
              // Combines the regular and reduced daily rest definitions with the 30-hour
              // multi-manning window. Worked case: a 9-hour rest must begin no later than 30 − 9 =
              // 21 hours after the previous rest ended.
              return "Regelmässige tägliche Ruhezeit eine Ruhepause von mindestens 11 Stunden. Diese regelmässige tägliche Ruhezeit kann auch in zwei Teilen genommen werden, wobei der erste Teil einen ununterbrochenen Zeitraum von mindestens 3 Stunden und der zweite Teil einen ununterbrochenen Zeitraum von mindestens 9 Stunden umfassen muss (Total somit 12 Stunden)." +
                "\r\nReduzierte tägliche Ruhezeit  eine Ruhepase von mindestens 9 Stunden, aber weniger als 11 Stunden. Der Fahrer darf zwischen zwei wöchentlichen Ruhezeiten höchstens drei reduzerte tägliche Ruhezeiten einlegen." +
                "\r\nAbweichend muss ein im Mehrfahrerbetrieb eingesetzter Fahrer innerhalb von 30 Stunden (anstatt 24 Stunden) nach dem Ende einer täglichen oder wöchentlichen Ruhezeit eine neue tägliche Ruhezeit von mindestens 9 Stunden genommen haben (VO EG 561/2006 Art. 8 Abs. 5 / AETR Art. 8 Abs. 3).";
            // Unlike the other rule sets, KeineOderNichtGenuegendeWochenruhezeit is grouped with
            // the postponement kinds here, while KeineOderNichtGenuegendRuhezeit_ZweiWochen keeps
            // its own text above.
            case InfringementNumber.KeineOderNichtGenuegendeWochenruhezeit:
            case InfringementNumber.Wochenruhezeit_Verschoben:
            case InfringementNumber.I16_Compensated_weekly_rest:
            case InfringementNumber.I30_Weekly_rest_insufficient:
            case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
              return "Regelmässige 45 Stunden - einschliesslich einer täglichen Ruhezeit." +
                "\r\nReduzierung auf 24 Stunden möglich, unabhängig ob am Standort oder unterwegs. In zwei jeweils aufeinander folgende Wochen: zwei regelmässige Ruhezeiten oder eine regelmässige und eine Reduzierte. Eine Reduzierte muss durch eine gleichwertige Ruhepause ausgeglichen werden, die ohne Unterbrechung vor dem Ende der dritten Woche nach der betreffenden Woche genommen werden muss." +
                "\r\nFahrer die im Gelegenheitsdienst im grenzüberschreitenden Personenverkehr eingesetzt werden können unter gewissen Voraussetzungen die wöchentliche Ruhezeit auf bis zu  12 (Tage somit) aufeinander folgende 24-Stunden-Zeiträume verschieben (VO EG 561/2006 Art. 8 Abs. 6a / AETR Art. 8 Abs. 6 Bst. b ff). .";
            // The record-sheet kinds get one summary on the time marking and on switching between
            // activities, plus the multi-manning sentence. Schaublatt_Plombe has no case here and
            // returns "-".
            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
            case InfringementNumber.I55_Tachodisk_departure_time_missing:
            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
            case InfringementNumber.I59_Tachodisk_start_km_missing:
            case InfringementNumber.I58_Tachodisk_end_km_missing:
            case InfringementNumber.Schaublatt_KeinFahrzeugwechsel:
            case InfringementNumber.I61_Tachodisk_damaged:
            case InfringementNumber.Schaublatt_Beschaedigt:
            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
            case InfringementNumber.Schaublatt_FalscheZeit:
            case InfringementNumber.Schaublatt_KeineLeerblaetter:
            case InfringementNumber.I65_Tachodisk_not_present:
            case InfringementNumber.Schaublatt_Mehrfahrer:
            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
            case InfringementNumber.Schaublatt_Entnommen:
            case InfringementNumber.Schaublatt_FalscheFahrerkarte:
            case InfringementNumber.I66_Custom_tachodisk_fault:
              return "Die Fahrer achten darauf, dass die Zeitmarkierung auf dem Schaublatt mit der gesetzlichen Zeit des Landes übereinstimmt, in " +
                "dem das Fahrzeug zugelassen ist, betätigen die Schaltvorrichtung des Kontrollgeräts so, dass folgende Zeiten (Lenkzeit, andere Arbeiten, " +
                "Bereitschaftszeit und Arbeitszeit) getrennt und unterscheidbar aufgezeichnet werden.\r\n" +
                "Bei Mehrfachbesatzung haben sie den Fahrtschreiber so zu bedienen, dass diese Angaben unterscheidbar für jeden von ihnen vom Gerät aufgezeichnet werden.";
            // Country-symbol, operating-safety, manual-entry and card kinds all show the
            // manual-entry text for periods spent away from the vehicle.
            case InfringementNumber.I31_Country_entry_shift_start_missing:
            case InfringementNumber.I32_Country_entry_shift_end_missing:
            case InfringementNumber.KeinLandessymbol:
            case InfringementNumber.I33_Vehicle_check_before_departure_missing:
            case InfringementNumber.I34_Manual_tachograph_entry_missing:
            case InfringementNumber.FahrerkarteNichtEingesteckt:
              // The shared text covers both tachograph types: analogue entries go on the record
              // sheet, digital entries on the driver card through the manual entry facility.
              return
                "(Wenn der Fahrer sich nicht im Fahrzeug aufhält und daher nicht in der Lage ist, den in das Fahrzeug eingebauten Fahrtenschreiber zu betätigen, werden die in Absatz 5 Buchstabe b Ziffern II, III und IV genannten Zeiträume," +
                "\r\n-wenn das Fahrzeug mit einem analogen Fahrenschreiber ausgerüstet ist, von Hand, durch automatische Aufzeichnung oder auf andere Weise lesbar und ohne Verschmutzung des Schaublatts auf dem Schaublatt eingetragen," +
                "\r\n- wenn das Fahrzeug mit einem digitalen Fahrtenschreiber ausgerüstet ist, mittels er manuellen Eingabevorrichtung des Fahrtschreibers auf der Fahrerkarte eingetragen.";
            // Night work has no summary text and returns the same "-" as the default.
            case InfringementNumber.I36_Night_worktime_exceeded:
              return "-";
            default:
              return "-";
          }
        // A law value with no branch returns an empty string, so a report shows no legal text for
        // it.
        default:
          return "";
      }
    }
  }
}
