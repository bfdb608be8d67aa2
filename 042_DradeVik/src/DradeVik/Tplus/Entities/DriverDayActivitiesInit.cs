using System;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Entities
{
    public class DriverDayActivitiesInit
    {
        public DriverDayActivitiesInit()
        {
        }

        /// <summary>
        /// Only driver, day and the three balances are set; every other counter starts at zero.
        /// </summary>
        public DriverDayActivitiesInit(long driverid, DateTime day_date, int saldo = 0, int saldo_vacation = 0)
        {
            Driverid = driverid;
            Day_date = day_date;
            Saldo = saldo;
            // The standby balance starts from the same value as the overtime balance; the separate
            // parameter is only used for vacation.
            Saldo_standby = saldo;
            Saldo_vacation = saldo_vacation;
        }

        /// <summary>
        /// D = null ==> Immer
        /// id_driver, day_date, stamp: primary key
        /// </summary>
        public ActionInitTypes InitType { get; set; }

        /// <summary>
        /// Merke das letzte Ändern der Einträge Zeitstempel
        /// </summary>
        public DateTime Store_date { get; set; }

        /// <summary>
        /// Together with driver and day this forms the key, so two rows for the same driver and day
        /// differ only by their stamp.
        /// </summary>
        public byte[] Stamp { get; set; } //timestamp BINARY ?

        public long Driverid { get; set; }

        public DateTime Day_date { get; set; }

        /// <summary>
        ///  Berechnet nach welcher UTC-Zone die Zeitstempel in diesem Satz interpretiert sind
        /// </summary>
        public int Timezone { get; set; }

        /// <summary>
        /// Merke wann diese Aktivität wurde gelöscht wurde
        /// </summary>
        public byte[] To_stamp { get; set; } //nullable

        /// <summary>
        /// Zeit, welche man nach Gesetzt arbeiten muss.
        /// </summary>
        public int Target { get; set; }

        /// <summary>
        /// Soll Zeit Verbrauch am Tag
        /// </summary>
        public int S_target { get; set; }

        /// <summary>
        /// Lenkzeit am Tag
        /// </summary>
        public int S_drive { get; set; }

        /// <summary>
        /// Arbeitszeit am Tag
        /// </summary>
        public int S_work { get; set; }

        /// <summary>
        /// Pause am Tag
        /// </summary>
        public int S_short_pause { get; set; }

        /// <summary>
        /// Bereitschaft am Tag
        /// </summary>
        public int S_standby { get; set; }

        //-----------------------------------------------------------------------------------------------
        /// <summary>
        /// Summe der Lenkzeiten in einer Wochenperiode.
        /// </summary>
        public int S_DriveExternal { get; set; }

        /// <summary>
        /// The External fields follow S_DriveExternal and sum over the same week period, not the
        /// single day.
        /// </summary>
        public int S_WorkExternal { get; set; }

        public int S_StandbyExternal { get; set; }

        public int S_ShortPauseExternal { get; set; }

        //-----------------------------------------------------------------------------------------------
        /// <summary>
        /// Sonstige Zeit am Tag ( CL Berechnung )
        /// </summary>
        public int S_other { get; set; }

        /// <summary>
        /// Sonstige Gesetzte Zeit am Tag ( CL Berechnung )
        /// </summary>
        public int S_other_law { get; set; }

        // ----------------------------- Report Fields -----------------------------

        /// <summary>
        /// Round Count Report-Field
        /// </summary>
        public double S_report_0 { get; set; }

        /// <summary>
        /// Mean Maximum Report-Field
        /// </summary>
        public double S_report_1 { get; set; }

        /// <summary>
        /// Enhanced Times Report-Field
        /// </summary>
        public double S_report_2 { get; set; }

        /// <summary>
        /// Mean Duration Report-Field
        /// </summary>
        public double S_report_3 { get; set; }

        /// <summary>
        /// Optimized Duration Report-Field
        /// </summary>
        public double S_report_4 { get; set; }

        // -------------------------------------------------------------------

        /// <summary>
        /// Überstundensaldo
        /// </summary>
        public int Saldo { get; set; }

        /// <summary>
        /// Bereitschaftsaldo
        /// </summary>
        public int Saldo_standby { get; set; }

        /// <summary>
        /// Urlaubssaldo
        /// </summary>
        public int Saldo_vacation { get; set; }

        /// <summary>
        /// Gesetzliche Überstunden am Tag
        /// </summary>
        public int Saldo_law { get; set; }

        /// <summary>
        /// Gesetzliche Bereitschaft am Tag
        /// </summary>
        public int Saldo_standby_law { get; set; }

        /// <summary>
        /// Erlaubte Überstunden in der Woche
        /// </summary>
        public int Allow_week_law { get; set; }

        /// <summary>
        /// Erlaubte Bereitschaft in der Woche
        /// </summary>
        public int Allow_standby_week_law { get; set; }

        /// <summary>
        /// Es wird nur noch auf 0 gesetzt
        /// Tima Arbeitszeit am Tag
        /// </summary>
        public int S_timawork { get; set; }

        /// <summary>
        /// Es wird nur noch auf 0 gesetzt
        /// Tima KurzArbeitszeit am Tag
        /// </summary>
        public int S_timashortwork { get; set; }

        /// <summary>
        /// Tima Tagesroulaunskonto
        /// </summary>
        public int S_timaroule { get; set; }

        /// <summary>
        /// Tima Wochenroulaunskonto
        /// </summary>
        public int Timarouleweek { get; set; }

        /// <summary>
        /// Tima Wochensummenkonto
        /// </summary>
        public int S_timarouleweek { get; set; }

        /// <summary>
        /// Verletzungszähler
        /// </summary>
        public int S_rule_ctr_0 { get; set; }

        /// <summary>
        /// Verletzungszähler
        /// </summary>
        public int S_rule_ctr_1 { get; set; }

        /// <summary>
        /// Verletzungszähler
        /// </summary>
        public int S_rule_ctr_2 { get; set; }

        /// <summary>
        /// Verletzungszähler
        /// </summary>
        public int S_rule_ctr_3 { get; set; }

        /// <summary>
        /// Verletzungszähler
        /// </summary>
        public int S_rule_ctr_4 { get; set; }

        /// <summary>
        /// Verletzungszähler
        /// </summary>
        public int S_rule_ctr_5 { get; set; }

        // ----------------------------------------------

        /// <summary>
        /// Gibt an, ob von diesem Datensatz noch Timaarbeitstage auf das Zeitkonto gutgeschrieben werden müssen.
        /// Gibt an, ob von diesem Datensatz noch (beliebige) Aktivitäten neu berechnet werden müssen
        /// Das Feld sollte: "" sein wenn nichts mehr anstehen würde
        /// 'D' für einen Timaroulaunstag, der noch gutgeschrieben werden muss
        /// 'C' für Modus Calculating Summenkonten
        /// 'E' für Modus Calculating Summenkonten - der noch weitergreift ( einfluss wegen time diff >= max )
        /// 'Z' Dort wo eine Activity zum Anzeigen für 'heute' gebaut wird ( insbesondere die Balken )
        ///
        /// Calculating or Validation: "DCEZ"
        /// </summary>
        public byte Timapending { get; set; }

        /// <summary>
        /// Einige spezielle Bits / Flags
        /// </summary>
        public ActionInfoFlag Info { get; set; }

        /// <summary>
        /// Kommenntar
        /// </summary>
        public string Comment { get; set; }
    }
}
