/*
 * The driver's particulars as the police infringement report prints them in its header: name,
 * surname, date of birth (DateTime.MinValue: not known) and country ("" when not known).
 */
using System;

namespace TachoPlus.Personal
{
    public class PoliceInfringementExport
    {
        public string driver_name { get; set; } = "";

        public string driver_surname { get; set; } = "";

        public DateTime driver_dateofbirth { get; set; } = DateTime.MinValue;

        public string driver_country { get; set; } = "";
    }
}
