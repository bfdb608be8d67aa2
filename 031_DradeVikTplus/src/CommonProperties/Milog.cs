/*
 * Reads the minimum hourly wage setting and packs three tri-state calculation flags into an int.
 * Each flag takes two bits at offsets 0, 2 and 4. The static get/set pairs shift and mask those
 * bits and never touch the other flags. The instance members read through the GlobalSettings
 * object given at construction. CommonSettings creates a new Milog on every access, so each read
 * reflects the current setting.
 */
using System;
using System.Globalization;

namespace DradeVik.Tplus.CommonProperties
{
    public class Milog
    {
        /// <summary>
        /// A public static field, not a constant, used as the default text for the "wage_floor"
        /// key.
        /// </summary>
        public static string MiLoGDegfaultWageFloor = "9,6";

        /// <summary>
        /// Each value is a bit offset, and each flag occupies that bit and the one above it.
        /// </summary>
        public enum MilogFlagPos : byte { ExcludeSupplements = 0, IncludeAbsences = 2, IncludeStandby = 4 }
        /// <summary>
        /// Only 0, 1 and 3 are defined, and all fit in two bits. A cast value above 3 would spill
        /// into the neighbouring flag when shifted.
        /// </summary>
        public enum MilogFlagState : byte { Undefined = 0, Off = 1, On = 3 }

        private GlobalSetting.GlobalSettings _gSettings;

        public Milog(GlobalSetting.GlobalSettings gSettings)
        {
            _gSettings = gSettings;
        }

        /// <summary> Mindeststundnlohn (Untergrenze) </summary>
        public decimal MiLoGDefaultWageFloor
        {
            get
            {
                decimal wf;
                // The stored text has '.' replaced by ',' and is then parsed with de-DE rules,
                // where ',' is the decimal separator, so "9.60" becomes 9.60. If parsing fails,
                // 9.50 is returned. MilogMinSalaryCentDefault multiplies the result by 100 and
                // truncates, giving 960 for the default "9,6".
                if (decimal.TryParse((_gSettings.GetParam("pane_infringements", "wage_floor", MiLoGDegfaultWageFloor, GlobalSetting.STypes.UserGlobal).Replace('.', ',')), NumberStyles.Number, CultureInfo.GetCultureInfo("de-DE"), out wf))
                    return wf;
                else
                    return 9.50m;
            }
        }

        /// <summary> Zuschläge ohne Berücksichtigung von “Sonn- und Feiertagen, Nachtarbeit, Nachtarbeits-Voraussetzungen auf EU- oder nationalem Recht, Ruhezeitverletzungen, Ferier-und Feiertage” oder mit Bewilligung separat ausweisen? </summary>
        public static MilogFlagState GetExcludeSupplements(int milogFlags)
        {
            return GetBitState(milogFlags, MilogFlagPos.ExcludeSupplements);
        }

        /// <summary> Auch Absenzen bei der Berechnung der Mindestentlöhnung miteinbeziehen? </summary>
        public static MilogFlagState GetIncludeAbsences(int milogFlags)
        {
            return GetBitState(milogFlags, MilogFlagPos.IncludeAbsences);
        }

        /// <summary> Soll die Verfügbarkeit zur Berechnung der Mindestentlöhnung miteinbezogen werden? </summary>
        public static MilogFlagState GetIncludeStandby(int milogFlags)
        {
            return GetBitState(milogFlags, MilogFlagPos.IncludeStandby);
        }

        /// <summary> Zuschläge ohne Berücksichtigung von “Sonn- und Feiertagen, Nachtarbeit, Nachtarbeits-Voraussetzungen auf EU- oder nationalem Recht, Ruhezeitverletzungen, Ferier-und Feiertage” oder mit Bewilligung separat ausweisen? </summary>
        public static int SetExcludeSupplements(MilogFlagState set, int milogFlags)
        {
            return SetBitState(set, milogFlags, MilogFlagPos.ExcludeSupplements);
        }

        /// <summary> Auch Absenzen bei der Berechnung der Mindestentlöhnung miteinbeziehen? </summary>
        public static int SetIncludeAbsences(MilogFlagState set, int milogFlags)
        {
            return SetBitState(set, milogFlags, MilogFlagPos.IncludeAbsences);
        }

        /// <summary> Soll die Verfügbarkeit zur Berechnung der Mindestentlöhnung miteinbezogen werden? </summary>
        public static int SetIncludeStandby(MilogFlagState set, int milogFlags)
        {
            return SetBitState(set, milogFlags, MilogFlagPos.IncludeStandby);
        }

        private static MilogFlagState GetBitState(int milogFlags, MilogFlagPos shift)
        {
            // Shifts the flag's pair down and keeps two bits. For flags 12 and IncludeAbsences,
            // (12 >> 2) & 3 = 3, which is On.
            var state = (milogFlags >> (byte)shift) & 0x3;
            // Pattern binary 10 is read as On, so a lone high bit still counts as set.
            if (state == 0x2) state = 0x3; // bitfield 10 not defined but should be true
            return (MilogFlagState)state;
        }

        private static int SetBitState(MilogFlagState state, int milogFlags, MilogFlagPos shift)
        {
            // The mask zeroes exactly the two bits of this flag, so setting Undefined clears them.
            var mask = ~(0x3 << (byte)shift); // Clear which bit we are going to handle
            var flags = ((byte)state) << ((byte)shift);  // Set bit value
            // Starting from 0, SetIncludeAbsences(On) gives 3 << 2 = 12, which is the value
            // MilogFlagsDefault returns. Reading ExcludeSupplements from 12 then yields Undefined.
            return (milogFlags & mask) | flags;
        }

        /// <summary> Default-SOLL-Lohn in Rappen (Milog: MilogBaseSalaryCentDefault?) </summary>
        public int MilogBaseSalaryCentDefault { get { return 0; } }

        /// <summary> Default-Untergrenze-Lohn in Rappen (Milog: MilogMinSalaryCentDefault?) </summary>
        public int MilogMinSalaryCentDefault { get { return (int)(this.MiLoGDefaultWageFloor * 100); } }

        /// <summary> Default-Flags, die beim Kommandozeilenaufruf von "Milog" für die Berechnung benutzt werden</summary>
        public int MilogFlagsDefault { get { return (SetIncludeAbsences(MilogFlagState.On, 0)); } }

    }
}
