/*
 * Severity classes and fine tariffs for infringements. SetSverityClass reads an infringement's
 * number and measured time values and sets its severity class from fixed threshold bands. The
 * remaining methods handle tariff lists stored as XML. They load the lists from the file at _path
 * or from the text returned by GetString, pick a tariff by country, list tariff names, write the
 * current _tarif to a semicolon-separated file, save and load lists, and compare two lists field
 * by field. Tariffs built from GetString also get a Sweden entry appended as the last element, so
 * it is not part of the serialized data.
 */
using System;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.Calendar;
using System.Collections.Generic;
using System.Text;
using DradeVik.Tplus.Common.Infringement;
using System.IO;
using System.Xml.Serialization;
using DradeVik.GlobalSetting;

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        /// <summary>
        /// Clears the class first, then picks threshold bands by the infringement number. Each band
        /// chain tests the most severe limit first, so the first true test wins. A value that
        /// passes no test keeps the cleared default, and so does any number not listed.
        /// </summary>
        public static void SetSverityClass(Infringement infri)
        {
            // Without this reset, running the method again on an infringement that no longer
            // crosses any band would keep the class from the earlier run.
            infri.SeverityClass = default(InfringementSeverity);

            // The engine's EU 561 numbers share the cases whose thresholds measure the same values
            // (the day's or week's driving, the driving without a break, the rest taken, the week's length).
            switch (infri.Number)
            {

                // Strict "greater than" tests: 58 h gives Orange, while exactly 56 h or less keeps
                // the default.
                case InfringementNumber.x561_c:
                    if (infri.Overtime.TotalHours > 60)
                    {
                        infri.SeverityClass = InfringementSeverity.Red;
                    }
                    else if (infri.Overtime.TotalHours > 56)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    break;

                // Same scheme with limits 70 and 65: 67 h gives Orange, and exactly 65 h keeps the
                // default.
                case InfringementNumber.x561_c_2:
                    if (infri.Overtime.TotalHours > 70)
                    {
                        infri.SeverityClass = InfringementSeverity.Red;
                    }
                    else if (infri.Overtime.TotalHours > 65)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    break;


                    // Here smaller Overtime minutes are more severe. When Overtime2 is exactly 30
                    // minutes, the bands are under 10 for Red and 10 to 20 for Orange. Otherwise
                    // they are under 20 for Red and 20 to 30 for Orange. Example: Overtime2 45 min
                    // and Overtime 25 min take the else branch and give Orange. At 31 min or more
                    // the default stays.
                    case InfringementNumber.x481_1_3___7:
                case InfringementNumber.x481_2_3___7:
                    if (infri.Overtime2.TotalMinutes == 30)
                    {
                        if (infri.Overtime.TotalMinutes < 10)
                        {
                            infri.SeverityClass = InfringementSeverity.Red;
                        }
                        else if (infri.Overtime.TotalMinutes <= 20)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                    }
                    else
                    {
                        if (infri.Overtime.TotalMinutes < 20)
                        {
                            infri.SeverityClass = InfringementSeverity.Red;
                        }
                        else if (infri.Overtime.TotalMinutes <= 30)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                    }
                    break;
                // Overtime4 up to and including 9 h selects the lower pair of limits on Over
                // (under 10 Red, up to 20 Orange). Above 9 h the limits become 20 and 30. Smaller
                // Over is more severe in both pairs.
                case InfringementNumber.x27_8__1_und_2:
                    if (infri.Overtime4.TotalHours <= 9)
                    {
                        if (infri.Over < 10)
                        {
                            infri.SeverityClass = InfringementSeverity.Red;
                        }
                        else if (infri.Over <= 20)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                    }
                    else
                    {
                        if (infri.Over < 20)
                        {
                            infri.SeverityClass = InfringementSeverity.Red;
                        }
                        else if (infri.Over <= 30)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                    }
                    break;
                // 12 h gives Orange and 14 h gives Red. Exactly 11 h or less keeps the default.
                case InfringementNumber.x38_1_3___7:
                    if (infri.Overtime.TotalHours > 13)
                    {
                        infri.SeverityClass = InfringementSeverity.Red;
                    }
                    else if (infri.Overtime.TotalHours > 11)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    break;

                // Four bands on Overtime2. Example: 1.5 h is above 1 but not above 2, so it gives
                // Orange. Zero or a negative span keeps the default.
                case InfringementNumber.x26_1_3___7:
                    if (infri.Overtime2.TotalHours > 4.5)
                    {
                        infri.SeverityClass = InfringementSeverity.RedSeriousInfringementCar;
                    }
                    else if (infri.Overtime2.TotalHours > 2)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime2.TotalHours > 1)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime2.TotalHours > 0)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                case InfringementNumber.x22_1_3___7:
                case InfringementNumber.x21_1_3___7:
                case InfringementNumber.x23_1_3___10___11:
                // The engine's daily driving numbers: Overtime the day's driving, Over the hours allowed.
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    // With Over equal to 9 the limits are fixed. Example: Overtime 10.5 h is above
                    // 10 but not above 11, so it gives Orange.
                    if (infri.Over == 9)
                    {
                        if (infri.Overtime.TotalHours > 13.5)
                        {
                            infri.SeverityClass = InfringementSeverity.RedSerious;
                        }
                        else if (infri.Overtime.TotalHours > 11)
                        {
                            infri.SeverityClass = InfringementSeverity.RedBig;
                        }
                        else if (infri.Overtime.TotalHours > 10)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                        else if (infri.Overtime.TotalHours > 9)
                        {
                            infri.SeverityClass = InfringementSeverity.Yellow;
                        }
                    }
                    else
                    {

                        // overhalf moves every limit up by the whole hours of Over beyond 10; the
                        // cast to int drops any fractional part. Example: Over 11 gives overhalf
                        // 1, so the limits become 16/13/12/11, and Overtime 12.5 h gives Orange.
                        // Over of 10 or less, other than 9, leaves overhalf at 0.
                        int overhalf = 0;
                        if (infri.Over > 10)
                        {
                            //Zeitanteil bei mehr als 10 h Lenkzeit
        
                            overhalf =  (int)infri.Over -10;
                        }

                        // All tests are strict. With overhalf 0, exactly 10 h keeps the default,
                        // and exactly 15 h is still RedBig, not RedSerious.
                        if (infri.Overtime.TotalHours > 15 + overhalf)
                        {
                            infri.SeverityClass = InfringementSeverity.RedSerious;
                        }
                        else if (infri.Overtime.TotalHours > 12 + overhalf)
                        {
                            infri.SeverityClass = InfringementSeverity.RedBig;
                        }
                        else if (infri.Overtime.TotalHours > 11 + overhalf)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                        else if (infri.Overtime.TotalHours > 10 + overhalf)
                        {
                            infri.SeverityClass = InfringementSeverity.Yellow;
                        }
                    }
                    break;
                // Weekly bands, with the two red levels in their car variants. Example: 62 h is
                // above 60 but not above 65, so it gives Orange. 56 h or less keeps the default.
                case InfringementNumber.x23_4___8___9:
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    if (infri.Overtime.TotalHours > 70)
                    {
                        infri.SeverityClass = InfringementSeverity.RedSeriousInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 65)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 60)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours > 56)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                // Example: 102 h is above 100 but not above 105, so it gives Orange. 90 h or less
                // keeps the default. The top band starts above 112.5 h.
                case InfringementNumber.x24_4___8___9:
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    if (infri.Overtime.TotalHours > 112.5)
                    {
                        infri.SeverityClass = InfringementSeverity.RedSeriousInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 105)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 100)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours > 90)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                // These numbers are graded on BigPausTime, not on Overtime. Example: 5.2 h gives
                // Orange, and 4.5 h or less keeps the default.
                case InfringementNumber.x23_5__2b:
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    if (infri.BigPausTime.TotalHours > 6)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.BigPausTime.TotalHours > 5)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.BigPausTime.TotalHours > 4.5)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                // Same limits as the case above, but measured on Overtime.
                case InfringementNumber.x23_2a___2c:
                case InfringementNumber.I7_Too_much_drive_without_pause:
                    if (infri.Overtime.TotalHours > 6)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 5)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours > 4.5)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                // Here shorter values are more severe. Under 8.5 h gives RedBig, 8.5 up to under
                // 10 gives Orange, and 10 up to under 11 gives Yellow. Example: 9.5 h gives
                // Orange; 11 h or more keeps the default.
                case InfringementNumber.x23_3___11:
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                    if (infri.Overtime.TotalHours < 8.5)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours < 10)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours < 11)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                // Shorter is more severe here as well. Example: 7.5 h is not under 7 but is under
                // 8, so it gives Orange. 9 h or more keeps the default.
                case InfringementNumber.x23_6___10___11__2d:
                case InfringementNumber.x23_9___11:
                case InfringementNumber.I6_Daily_rest_insufficient:
                    if (infri.Overtime.TotalHours < 7)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours < 8)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours < 9)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                case InfringementNumber.x15_9_2___11:
                case InfringementNumber.x27_2_3___93_2__11:
                case InfringementNumber.x38_Verstoße:
                    // A positive Overtime3 selects the 36/42/45 bands. Zero or negative takes the
                    // 20/22/24 bands. In both sets smaller Overtime is more severe. Example:
                    // Overtime3 zero and Overtime 21 h give Orange.
                    if (infri.Overtime3 > TimeSpan.Zero)
                    {
                        //Ausfall
                        if (infri.Overtime.TotalHours < 36)
                        {
                            infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                        }
                        else if (infri.Overtime.TotalHours < 42)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                        else if (infri.Overtime.TotalHours < 45)
                        {
                            infri.SeverityClass = InfringementSeverity.Yellow;
                        }

                    }
                    else
                    {
                        if (infri.Overtime.TotalHours < 20)
                        {
                            infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                        }
                        else if (infri.Overtime.TotalHours < 22)
                        {
                            infri.SeverityClass = InfringementSeverity.Orange;
                        }
                        else if (infri.Overtime.TotalHours < 24)
                        {
                            infri.SeverityClass = InfringementSeverity.Yellow;
                        }
                    }
                    break;
                // Example: 295 h is above 291 but not above 300, so it gives Orange. 288 h or less
                // keeps the default.
                case InfringementNumber.x33_2_Doppelwochensaldo:
                    if (infri.Overtime.TotalHours > 300)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 291)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours > 288)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;

                // Example: 150 h gives Orange. Exactly 144 h keeps the default, and above 156 h
                // gives RedBig.
                case InfringementNumber.x33_1_Doppelwochensaldo:
                case InfringementNumber.I13_Exceeded_week_duration:
                    if (infri.Overtime.TotalHours > 156)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 147)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    else if (infri.Overtime.TotalHours > 144)
                    {
                        infri.SeverityClass = InfringementSeverity.Yellow;
                    }
                    break;
                // Only two bands: under 65 h gives RedBig and 65 up to under 67 gives Orange. 67 h
                // or more keeps the default, because there is no Yellow band.
                case InfringementNumber.x33_6_Wochensaldo:
                    if (infri.Overtime.TotalHours < 65)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours < 67)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    break;
                // Example: 4 h gives Orange. 3 h or less keeps the default.
                case InfringementNumber.x28_Schubleistung:
                    if (infri.Overtime.TotalHours > 4.5)
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    else if (infri.Overtime.TotalHours > 3)
                    {
                        infri.SeverityClass = InfringementSeverity.Orange;
                    }
                    break;
                // These numbers get a fixed class; no measured value is read.
                case InfringementNumber.x32_1_1a_und_1b:
                case InfringementNumber.x32_1_1c:
                case InfringementNumber.AETRInfringementClassBNew:
                    infri.SeverityClass = InfringementSeverity.Orange;
                    break;
                // Fixed class without reading any value. AETRInfringementClassCNew below maps to
                // the same class in its own case.
                case InfringementNumber.AETRInfringementClassDNew:
                case InfringementNumber.AETRInfringementClassDeatailsNew:
                    infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    break;
                case InfringementNumber.AETRInfringementClassCNew:
                    infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    break;

                case InfringementNumber.x33_Fahrerkarte_oder_Fahrzeugeinheit:
                    // Strictly longer than 10 minutes; a duration of exactly 10 minutes keeps the
                    // default.
                    if (infri.Duration > new TimeSpan(0, 10, 0))
                    {
                        infri.SeverityClass = InfringementSeverity.RedBigInfringementCar;
                    }
                    break;
                // Listed on their own, but they keep the default from the reset, exactly like the
                // default branch.
                case InfringementNumber.x25_3_Es_fehlen_wichtige_Unterlagen:
                case InfringementNumber.x25_4_Tageskontrollblatt_fehlt:
                case InfringementNumber.x25_5_Fahrerkarte_oder_Fahrzeugeinheit_fehlt:
                case InfringementNumber.x25_6_Ausdrucke_und_eingegebene_Daten_fehlen:
                case InfringementNumber.x28_1__2_Fahrerkarte_oder_Fahrzeugeinheit_nicht_vorhanden:
                case InfringementNumber.x29_Unterlagen__besondere_Dokumente:
                case InfringementNumber.x41_Sonstige_Pflichten_des_Fahrers:
                case InfringementNumber.x42_Sonstige_Pflichten_des_Unternehmens:
                case InfringementNumber.x43_Pflichten_des_Verkehrsunternehmens:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Writes one line per Infri of the current _tarif. Types 1, 9 and 20 are skipped, and so
        /// is any type numbered above 30. Each line holds
        /// number;name;min;max;basis;increase;increase_amount followed by the parts of TBNumber,
        /// and every field ends with ';'. iText is indexed by the infringement number to supply the
        /// name.
        /// </summary>
        public void WriteToCsv(string path, string[] iText)
        {
            // append false means an existing file is overwritten. The text is written as UTF-16.
            StreamWriter sr = new StreamWriter(path, false, System.Text.Encoding.Unicode);
            try
            {
            // asText holds the name written for the previous line, across all types. It starts
            // empty, so the first line always shows its name.
            string asText = "";
            string newline="";

                foreach (var itype in _tarif.Infri_type)
                {
                   int  infriNumber = itype.InfriNumber;
                    switch (infriNumber)
                    {
                        case 1:
                        case 9:
                        case 20:
                            break;
                        default:
                            if (infriNumber <= 30)
                            {
                                foreach (Infri infri in itype.Infri)
                                {
                                    // Each ';'-separated part of TBNumber becomes its own trailing
                                    // column, so lines can have different column counts.
                                    string[] tbnumber = infri.TBNumber.Split(';');
                                    // Absent values fall back to defaults: min 0, max 9999, basis
                                    // 0.00, increase 0 and increase_amount 0.00. The int casts
                                    // drop any fractional part.
                                    int min = 0;

                                    if (infri.Infringement_min.HasValue) min = (int)infri.Infringement_min.Value;
                                    int max = 9999;

                                    if (infri.Infringement_max.HasValue) max = (int)infri.Infringement_max.Value;

                                    double basis = 0.0;
                                    if (infri.Basis_amount.HasValue) basis = (double)infri.Basis_amount.Value;
                                    int increase = 0;

                                    if (infri.Increase.HasValue) increase = (int)infri.Increase.Value;


                                    double increase_amount = 0.0;
                                    if (infri.Increase_amount.HasValue) increase_amount = (double)infri.Increase_amount.Value;

                                    string kind = infri.Kind.ToString();

                                    newline = infriNumber + ";";

                                    string asName = "----";
                                    // A number past the end of iText gets the placeholder "----"
                                    // instead of failing on the index.
                                    if (infriNumber < iText.Length)
                                    {
                                        // Text for AS
                                        asName = iText[infriNumber];
                                    }

                                    // A name equal to the previous line's name is replaced by "
                                    // .". Example: two Infri of type 5 in a row show the name
                                    // once, then "  .".
                                    if (asName != asText)
                                    {
                                        newline += asName + ";";
                                    }
                                    else
                                    {
                                        newline += "  .;";
                                    }

                                    // Updated even when the name is the placeholder, so a run of
                                    // missing names also collapses to "  .".
                                    asText = asName;
                                    newline += min + ";";
                                    newline += max + ";";
                                    // The "0.00" format uses the current culture's decimal
                                    // separator.
                                    newline += basis.ToString("0.00") + ";";
                                    newline += increase + ";";
                                    newline += increase_amount.ToString("0.00") + ";";

                                    foreach (string tn in tbnumber)
                                    {
                                        newline += tn + ";";
                                    }

                                    sr.WriteLine(newline);

                                }
                            }
                            break;
                    }
                }
            }
            finally
            {
                // The writer is closed here, also when an exception occurs inside the loop.
                sr.Close();
            }
        }

        /// <summary>
        /// Returns the tariff names from the XML file at _path in file order. Italy_DDL_27_06_2007
        /// is left out when the Law_Italy2007_4001 option is off. FileMode.Open throws if the file
        /// does not exist.
        /// </summary>
        public List<string> GetTarifListbyXml()
        {
            List<string> tarifList = new List<string>();
            XmlSerializer test1 = new XmlSerializer(typeof(List<Tarif>));
            FileStream reader = new FileStream(_path,FileMode.Open);
            List<Tarif>  l;
            // The finally block closes the file even when deserialization throws; the exception
            // still reaches the caller.
            try
            {
                l  = (List<Tarif>)test1.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }

            // Order is kept, so with the Italy option on, a name's position matches its position
            // in the deserialized list.
            foreach (Tarif tarif in l)
            {
                // Italy 4.2007 nicht dabei
                if ((_progOptions.Law_Italy2007_4001 == false) && (tarif.Name == "Italy_DDL_27_06_2007"))
                {
                    continue;
                }
                tarifList.Add(tarif.Name);
            }
            return tarifList;
        }

        /// <summary>
        /// Same name list, but built from the text of GetString, encoded as ASCII, and with a
        /// Sweden entry appended last. Sweden is therefore always the final name.
        /// </summary>
        public List<string> GetTarifListbyCode()
        {
            List<string> tarifList = new List<string>();
            XmlSerializer test1 = new XmlSerializer(typeof(List<Tarif>));
            MemoryStream reader = new MemoryStream(Encoding.ASCII.GetBytes(GetString()));
            List<Tarif> l = (List<Tarif>)test1.Deserialize(reader);
            reader.Close();
            // The Sweden entry uses currency "SKR", is valid from DateTime.MinValue to
            // DateTime.MaxValue, and gets null as its last constructor argument.
            l.Add(new Tarif("Sweden", "SKR", DateTime.MinValue, DateTime.MaxValue, null));

            foreach (Tarif tarif in l)
            {
                // Italy 4.2007 nicht dabei
                if ((_progOptions.Law_Italy2007_4001 == false) && (tarif.Name == "Italy_DDL_27_06_2007"))
                {
                    continue;
                }
                tarifList.Add(tarif.Name);
            }
            return tarifList;
        }

        /// <summary>
        /// Loads the list from _path and returns the entry at the country's enum value minus one.
        /// Example: value 1 returns the first tariff.
        /// </summary>
        public Tarif GetTarifbyXML(InfringementCountry tarifindex)
        {
            XmlSerializer test1 = new XmlSerializer(typeof(List<Tarif>));
            List<Tarif> tarif;
            FileStream reader = new FileStream(_path, FileMode.Open);
            try
            {
                tarif = (List<Tarif>)test1.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }

            // Any exception from the indexing is swallowed. A value of 0, or a value past the
            // file's list, yields null instead of an exception.
            try
            {
                return tarif[(int)tarifindex - 1];
            }
            catch
            {
                return null; // reading error or schwede 
            }
        }

        public Tarif GetTarifbyCode(InfringementCountry tarifindex)
        {
            // tarifindex is the country itself (LawSettings.TarifCountry has already mapped the
            // settings-list position past the Italy 2007 entry that GetTarifListbyCode may leave out).
            XmlSerializer test1 = new XmlSerializer(typeof(List<Tarif>));
            List<Tarif> tarif;
            // GetString's text is encoded as UTF-16 before the serializer reads it.
            MemoryStream reader = new MemoryStream(Encoding.Unicode.GetBytes(GetString()));
            tarif = (List<Tarif>)test1.Deserialize(reader);
            reader.Close();
            // Sweden is appended after parsing, so the enum value one past the parsed count maps
            // to it.
            tarif.Add(new Tarif("Sweden", "SKR", DateTime.MinValue, DateTime.MaxValue, null));


            // Example: with 10 parsed tariffs plus Sweden, value 11 gives index 10, which is
            // Sweden. Value 0 or 12 gives null.
            int index = (int)tarifindex - 1;
            if ((index >= 0) && (index < tarif.Count))
            {
                return tarif[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one before the list is
        /// written.
        /// </summary>
        public static void SerializeXML(List<Tarif> tarif, string path)
        {
            XmlSerializer test1 = new XmlSerializer(typeof(List<Tarif>));
            FileStream writer = new FileStream(path, FileMode.Create);
            test1.Serialize(writer, tarif);
            writer.Close();

        }

        /// <summary>
        /// Returns null when no file exists at path. A file that exists but cannot be deserialized
        /// throws after the stream has been closed.
        /// </summary>
        public static List<Tarif> DeserializeXML(string path)
        {
            
            if (File.Exists(path))
            {
                XmlSerializer test1 = new XmlSerializer(typeof(List<Tarif>));
                FileStream reader = new FileStream(path, FileMode.Open);
                List<Tarif> tarif;
                try
                {
                    tarif = (List<Tarif>)test1.Deserialize(reader);
                }
                finally
                {
                    reader.Close();
                }

                return tarif;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// compares two lists 
        /// </summary>
        public static bool Compare(List<Tarif> A, List<Tarif> B)
        {
            // q, m and i walk B in step with A's tarif, type and Infri. Entries are matched by
            // position, so the same content in another order compares unequal.
            int q=0, m=0, i=0;

            // Checking counts at every level first keeps each B[q], Infri_type[m] and Infri[i]
            // index in range. Either list being null throws here.
            if (A.Count != B.Count) return false;

            foreach (Tarif tA in A)
            {
                if (tA.Infri_type.Count != B[q].Infri_type.Count) return false;
                // Header fields of each tariff must match. Valid_from and Valid_to are compared
                // with DateTime inequality.
                if (tA.Currency != B[q].Currency ||
                    tA.Name != B[q].Name ||
                    tA.Valid_from!=B[q].Valid_from ||
                    tA.Valid_to!=B[q].Valid_to
                ) return false;

                foreach (Infritype tType in tA.Infri_type)
                {
                    if (tType.Infri.Count != B[q].Infri_type[m].Infri.Count) return false;
                    // Each type must match on number and TatbestandNr before its entries are
                    // checked.
                    if (tType.InfriNumber != B[q].Infri_type[m].InfriNumber ||
                        tType.TatbestandNr != B[q].Infri_type[m].TatbestandNr
                   ) return false;

                    foreach (Infri infri in tType.Infri)
                    {

                        // On the nullable fields, two nulls count as equal, and null against a
                        // value counts as different.
                        if (

                            infri.Basis_amount != B[q].Infri_type[m].Infri[i].Basis_amount ||
                            infri.Increase != B[q].Infri_type[m].Infri[i].Increase ||
                            infri.Increase_amount != B[q].Infri_type[m].Infri[i].Increase_amount ||
                            infri.Infringement_max != B[q].Infri_type[m].Infri[i].Infringement_max ||
                            infri.Infringement_min != B[q].Infri_type[m].Infri[i].Infringement_min ||
                            infri.Kind != B[q].Infri_type[m].Infri[i].Kind
                            ) return false;
                        i++;
                        
                    }
                    // i restarts for the next type and m restarts for the next tariff. Without
                    // these resets, later entries would be compared at shifted positions.
                    i = 0;
                m++;
                }
            m = 0;
            q++;
            }
            
            // Reached only when every level matched; two empty lists count as equal.
            return true;
        }



    }
}
