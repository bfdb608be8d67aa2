/*
 * Configures the display of an Android terminal. Each of four panels (employee, balance, last
 * working hours, holidays) has a translations dictionary, a visibility flag and an
 * AndroidTerminalFormat. One TextScaleFactor applies to the whole display. The property
 * initializers make a newly constructed object show every panel at scale 1.5, and they leave the
 * dictionaries and formats null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using TachoPlus.Telematics.EhFleetWebservice;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    [DataContract]
    public class TerminalConfiguration
    {
        /// <summary>
        /// The translation dictionaries are keyed by strings and have no initializer, so code that
        /// reads them must handle null.
        /// </summary>
        [DataMember(Name = "EmployeeTranslations")]
        public Dictionary<string, string> EmployeeTranslations { get; set; }
        [DataMember(Name = "EmployeeVisible")]
        public bool EmployeeVisible { get; set; } = true;
        [DataMember(Name = "EmployeeFormat")]
        public AndroidTerminalFormat EmployeeFormat { get; set; }
        [DataMember(Name = "SaldoTranslations")]
        public Dictionary<string, string> SaldoTranslations { get; set; }
        [DataMember(Name = "SaldoVisible")]
        public bool SaldoVisible { get; set; } = true;
        [DataMember(Name = "SaldoFormat")]
        public AndroidTerminalFormat SaldoFormat { get; set; }
        [DataMember(Name = "LastWorkHoursTranslations")]
        public Dictionary<string, string> LastWorkHoursTranslations { get; set; }
        [DataMember(Name = "LastWorkHoursVisible")]
        public bool LastWorkHoursVisible { get; set; } = true;
        [DataMember(Name = "LastWorkHoursFormat")]
        public AndroidTerminalFormat LastWorkHoursFormat { get; set; }
        [DataMember(Name = "HolidaysTranslations")]
        public Dictionary<string, string> HolidaysTranslations { get; set; }
        [DataMember(Name = "HolidaysVisible")]
        public bool HolidaysVisible { get; set; } = true;
        [DataMember(Name = "HolidaysFormat")]
        public AndroidTerminalFormat HolidaysFormat { get; set; }
        [DataMember(Name = "TextScaleFactor")]
        public double TextScaleFactor { get; set; } = 1.5;
    }
    /// <summary>
    /// Holds one named format as two separate strings, CSharpFormat and DartFormat. Nothing here
    /// keeps the two consistent. The class has no DataContract attribute of its own.
    /// </summary>
    public class AndroidTerminalFormat
    {
        public string Name { get; set; }
        public string CSharpFormat { get; set; }
        public string DartFormat { get; set; }
    }
}
