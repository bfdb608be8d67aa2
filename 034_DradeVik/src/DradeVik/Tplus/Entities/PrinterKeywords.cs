/*
 * Holds the text that each bracketed print keyword stands for, one string property per keyword.
 * SetUsername fills the three Auth_ properties from one semicolon-separated login string.
 * GetDescriptions lists the keyword tokens with their localized help texts, so a layout editor can
 * explain each placeholder. The dictionary keys are the property names in square brackets, which
 * is how a token and its value are paired.
 */
using DradeVik.Resources;
using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities
{
    public class PrinterKeywords
    {
        public string Name { get; set; }
        public string Firstname { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string Zipcode { get; set; }
        public string City { get; set; }
        public string Birthdate { get; set; }
        public string Identificationnr { get; set; }
        public string Title { get; set; }
        public string Page { get; set; }
        public string Case { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Datetime { get; set; }
        public string Groupe { get; set; }
        public string Start_date { get; set; }
        public string End_date { get; set; }
        public string Start_calculation { get; set; }
        public string Softwareversion { get; set; }
        public string Auth_name { get; set; }
        public string Auth_area { get; set; }
        public string Auth_id { get; set; }
        public string Cardname { get; set; }
        public string Cardid { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Splits the login string on ';' and assigns its parts by position. For example,
        /// "Muster;Hans;Area;42" gives Auth_name "Muster Hans", Auth_area "Area" and Auth_id "42".
        /// When there are fewer parts, the later properties keep their earlier values, and any
        /// parts after the fourth are ignored. A null username throws on Split.
        /// </summary>
        public void SetUsername(string username)
        {
            String[] authtext = username.Split(';');

            // For a non-null string, Split always returns at least one element, so this branch
            // always runs.
            if (authtext.Length >= 1)
                Auth_name = authtext[0];

            // The second part is joined to the name with a single space, after the first part has
            // been assigned.
            if (authtext.Length >= 2)
                Auth_name += (" " + authtext[1]);

            if (authtext.Length >= 3)
                Auth_area = authtext[2];

            if (authtext.Length >= 4)
                Auth_id = authtext[3];
        }

        /// <summary>
        /// Builds a new dictionary on each call, with 24 entries. Every keyword property has one
        /// except Email. Each text comes from TextResources by number, and the second argument
        /// supplies the German text used when no translation is found.
        /// </summary>
        public static Dictionary<string, string> GetDescriptions()
        {
            return new Dictionary<string, string>()
            {
                { "[Name]", TextResources.GetText(6604, "Der in den Stammdaten unter Fahrer erfasste Name oder die unter Fahrzeug erfasste Fahrzeugnummer") },
                { "[Firstname]", TextResources.GetText(6605, "Der in den Stammdaten unter Fahrer erfasste Vorname oder das unter Fahrzeug erfasste Kennzeichen") },
                { "[Address]", TextResources.GetText(1985, "Die in den Stammdaten unter Fahrer erfasste Adresse") },
                { "[Country]", TextResources.GetText(535, "Das in den Stammdaten unter Fahrer erfasste Land") },
                { "[Zipcode]", TextResources.GetText(536, "Die in den Stammdaten unter Fahrer erfasste Postleitzahl") },
                { "[City]", TextResources.GetText(1986, "Der in den Stammdaten unter Fahrer erfasste Ort") },
                { "[Birthdate]", TextResources.GetText(6606, "Das in den Stammdaten unter Fahrer erfasste Geburtsdatum oder die unter Fahrzeug erfasste Inbetriebsetzung") },
                { "[Identificationnr]", TextResources.GetText(9028, "Die in den Stammdaten unter Fahrer erfasste Ausweisnummer oder die unter Fahrzeug erfasste Fahrgestellnummer") },
                { "[Title]", TextResources.GetText(1497, "Der in den Einstellungen unter <Anzeige> gewählte Titel für die jeweilige Übersicht") },
                { "[Page]", TextResources.GetText(540, "Seitenzahl") },
                { "[Case]", TextResources.GetText(541, "Fallnummer") },
                { "[Date]", TextResources.GetText(542, "Datum des Ausdruckes") },
                { "[Time]", TextResources.GetText(543, "Zeit des Ausdruckes") },
                { "[Datetime]", TextResources.GetText(544, "Datum und Zeit des Ausdruckes") },
                { "[Groupe]", TextResources.GetText(361, "Gruppe") },
                { "[Start_date]", TextResources.GetText(2051, "Eintrittsdatum") },
                { "[End_date]", TextResources.GetText(2052, "Austrittsdatum") },
                { "[Start_calculation]", TextResources.GetText(2053, "Start der Berechnung") },
                { "[Softwareversion]", TextResources.GetText(3651, "Aktuelle Softwareversion") },
                { "[Auth_name]", TextResources.GetText(4006, "Sachbearbeiter Name, von Benutzer Login") },
                { "[Auth_area]", TextResources.GetText(4007, "Dienststelle von Benutzer Login") },
                { "[Auth_id]", TextResources.GetText(4008, "Identifikationsnummer von Benutzer Login") },
                { "[Cardname]", TextResources.GetText(0, "") },
                { "[Cardid]", TextResources.GetText(0, "") }
            };
        }
    }
}
