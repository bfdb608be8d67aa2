/*
 * Converts parsed JSON arrays into lists of HieplerDddFile and HieplerDriver objects.
 * ParseDddFilesData walks a dynamic collection, turns millisecond Unix timestamps into UTC
 * DateTime values through GetUnixTimeFromJsonProperty, and decodes base64 file contents.
 * ParseDriverCardsData reads typed fields from each JObject. When the "899" or "7010" property
 * holds an object as its first child, it also builds a licence card or a driver card that copies
 * GPID, MID and TSUpDoc from the driver. In both methods a failing element is logged through the
 * optional Log and left out, so the returned list may be shorter than the input.
 */
using Newtonsoft.Json.Linq;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;

namespace TachoPlus.Telematics.HieplerTypes
{
    static class HieplerParseJson
    {
        internal static List<HieplerDddFile> ParseDddFilesData(dynamic dynObj, Log log)
        {
            List<HieplerDddFile> result = new List<HieplerDddFile>();

            foreach (var item in dynObj)
            {
                HieplerDddFile obj = new HieplerDddFile();

                try
                {

                    obj.DocumentTime = GetUnixTimeFromJsonProperty(item.documentTime);
                    obj.FileType = item.fileType;
                    obj.QualiId = item.qualiId;
                    obj.ScannerId = item.scannerId;
                    obj.TsInsert = GetUnixTimeFromJsonProperty(item.tsInsert);
                    // The value must be a string holding valid base64. Otherwise the decode on the
                    // next line throws and the whole entry is skipped, even though the earlier
                    // fields were already set.
                    string fileDataBase64 = item.fileData.Value;
                    obj.FileData = Convert.FromBase64String(fileDataBase64);
                }
                catch (Exception ex)
                {
                    log?.Error($"Error parsing entry ParseDddFilesData msg:{ex.Message} {ex.StackTrace}");
                    continue;
                }

                // An entry is added only if it was read without an exception. Otherwise it is
                // logged and left out.
                result.Add(obj);
            }


            return result;
        }

        /// <summary>
        /// Reads a JSON millisecond Unix timestamp as UTC. For example, 60000 gives one minute
        /// after the epoch. A null token value falls back to the current UTC time rather than
        /// failing.
        /// </summary>
        private static DateTime GetUnixTimeFromJsonProperty(dynamic value)
        {
            DateTime result;
            if (value.Value != null)
            {
                // A value that cannot be converted to long throws here. The exception reaches the
                // caller's catch, which drops the entry.
                long unixTime = (long)value.Value;
                result = DateTimeOffset.FromUnixTimeMilliseconds(unixTime).UtcDateTime;
            }
            else
                result = DateTime.Now.ToUniversalTime();

            return result;
        }


        internal static List<HieplerDriver> ParseDriverCardsData(JArray array, Log log)
        {
            List<HieplerDriver> result = new List<HieplerDriver>();

            foreach (var item in array)
            {
                // Properties are read with exact-case keys, except for "name", which is looked up
                // case-insensitively.
                JObject jsObj = (JObject)item;
                try
                {

                    // Each explicit nullable cast gives null for a missing key, but it throws for
                    // a value of the wrong type. That exception drops the driver.
                    HieplerDriver driver = new HieplerDriver()
                    {
                        GPID = (long?)jsObj["GPID"],
                        Status = (int?)jsObj["Status"],
                        GeburtsDatum = (DateTime?)jsObj["GeburtsDatum"],
                        GeburtsOrt = (string)jsObj["GeburtsOrt"],
                        Name = jsObj.GetValue("name", StringComparison.OrdinalIgnoreCase)?.Value<string>(),
                        Vorname = (string)jsObj["Vorname"],
                        MID = (int?)jsObj["MID"],
                        TSUpBP = (DateTime?)jsObj["TSUpBP"],
                        TSUpDoc = (DateTime?)jsObj["TSUpDoc"]
                    };

                    if (jsObj["899"] != null)
                    {
                        // First is the first child token. For an array of objects this is the
                        // first object. For a plain object it is a JProperty, so the "as" cast
                        // gives null and no licence card is built.
                        JObject driverLicenceCard = jsObj["899"].First as JObject;

                        if (driverLicenceCard != null)
                        {
                            driver.DriverLicenceCard = new HieplerDriverLicenceCard();

                            driver.DriverLicenceCard.GPID = driver.GPID;
                            driver.DriverLicenceCard.MID = driver.MID;
                            driver.DriverLicenceCard.TSUpDoc = driver.TSUpDoc;


                            driver.DriverLicenceCard.DokumentenNummer = driverLicenceCard.GetValue("2-Dokumenten Nummer", StringComparison.OrdinalIgnoreCase)?.Value<string>();
                            driver.DriverLicenceCard.DokumentenTyp = (string)driverLicenceCard["DokumentenTyp"];
                            driver.DriverLicenceCard.LetzteKontrolle = (DateTime?)driverLicenceCard["LetzteKontrolle"];
                            driver.DriverLicenceCard.NaechsteKontrolle = (DateTime?)driverLicenceCard["NächsteKontrolle"];
                            driver.DriverLicenceCard.FSKlassen = (string)driverLicenceCard["20-FS-Klassen"];
                            driver.DriverLicenceCard.SpecialBeschrankung = (string)driverLicenceCard["Special Beschränkung"];



                            foreach (var child in driverLicenceCard)
                            {
                                // A key is passed on only when "fs-klasse " appears after at least
                                // its first character. For example, "21-FS-Klasse B" matches at
                                // index 3, but a key that starts with "FS-Klasse " gives 0 and is
                                // skipped.
                                if (child.Key.IndexOf("fs-klasse ", StringComparison.InvariantCultureIgnoreCase) > 0)
                                    HieplerDriverLicenceClass.SetLicenceClassValues(child.Key, child.Value, driver.DriverLicenceCard.ClassList);
                            }

                            // This runs after the per-key loop and receives the same ClassList.
                            // FSKlassen may be null if the "20-FS-Klasse" key was absent.
                            HieplerDriverLicenceClass.ParseFsklassenProperty(driver.DriverLicenceCard.FSKlassen, driver.DriverLicenceCard.ClassList);

                        }
                    }


                    //7010
                    if (jsObj["7010"] != null)
                    {
                        JObject driverCard = jsObj["7010"].First as JObject;

                        if (driverCard != null)
                        {
                            driver.DriverCard = new HieplerDriverCard();

                            driver.DriverCard.GPID = driver.GPID;
                            driver.DriverCard.MID = driver.MID;
                            driver.DriverCard.TSUpDoc = driver.TSUpDoc;

                            driver.DriverCard.DokumentenNummer = driverCard.GetValue("2-Dokumenten Nummer", StringComparison.OrdinalIgnoreCase)?.Value<string>();
                            driver.DriverCard.LetzteKontrolle = (DateTime?)driverCard["LetzteKontrolle"];
                            driver.DriverCard.FuehrerscheinNummerFahrerKarte = driverCard.GetValue("459-Führerschein Nummer", StringComparison.OrdinalIgnoreCase)?.Value<string>();
                            driver.DriverCard.DokumentGueltigBis = (DateTime?)driverCard["DokumentGueltigBis"];
                            driver.DriverCard.AusstellenderStaat = (string)driverCard["38 - Austellender Staat"];

                            // Ausgestellt stays unset when the key is missing or the text does not
                            // parse under the current culture.
                            if (DateTime.TryParse((string)driverCard["4-Ausstellungsdatum"], out DateTime ausgestellt))
                                driver.DriverCard.Ausgestellt = ausgestellt;

                        }
                    }

                    // The driver is added only when every field above was read without throwing.
                    result.Add(driver);

                }
                catch (Exception ex)
                {
                    log?.Error($"Error parsing entry HieplerDriver msg:{ex.Message} {ex.StackTrace}");
                }
            }

            return result;
        }
    }
}
